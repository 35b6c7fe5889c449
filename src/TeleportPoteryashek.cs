/*
 * Each frame while the player's BackDrive reports vpililsya, copies this object's position and
 * rotation onto the object tagged "Player".
 */
using UnityEngine;

public class TeleportPoteryashek : MonoBehaviour
{
	private GameObject PlayerTarget;  
    private BackDrive Back;
	// Use this for initialization
	void Start () 
	{
		PlayerTarget=GameObject.FindWithTag("Player");
      	// Assumes an object tagged "Player" with a BackDrive component already exists when Start
      	// runs.
      	Back=PlayerTarget.GetComponent<BackDrive>();			
	}
	
	// Update is called once per frame
	void Update () 
	{	
		var Distans_Player=Vector3.Distance(PlayerTarget.transform.position,transform.position);
		
		if(Back.vpililsya)
		{
			PlayerTarget.transform.position=gameObject.transform.position;
			PlayerTarget.transform.rotation=gameObject.transform.rotation;   
		}
	}
}
