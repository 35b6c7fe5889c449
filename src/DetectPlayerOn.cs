using UnityEngine;

public class DetectPlayerOn : MonoBehaviour
{
	RaycastHit hit;

	// Use this for initialization
	void Start () 
	{	
	
	}	
	
	// Update is called once per frame
	void Update () 
	{	
		// Casts straight down; any other tag, or no hit, leaves the flag unchanged.
		if(Physics.Raycast(transform.position, -Vector3.up, out hit))
		{
			if(hit.transform.tag == "NotTrack")
			{
				Player.isPlayerOnTrack = false;
			}

			if(hit.transform.tag == "Track")
			{
				Player.isPlayerOnTrack = true;
			}
		}

		// For Task6, each frame also sets CountCompl: 1 while over NotTrack, 0 while over Track.
		if(MenuSelectControl.NumberSelectTask == DataTasksType.Task6)
		{
			if(Physics.Raycast(transform.position, -Vector3.up, out hit))
			{
				if(hit.transform.tag == "NotTrack")
				{
					Player.CountCompl = 1;
					Player.isPlayerOnTrack = false;
				}
				
				if(hit.transform.tag == "Track")
				{
					Player.CountCompl = 0;
					Player.isPlayerOnTrack = true;
				}
			}
		}
	}
}
