using UnityEngine;

/// <summary>
/// Keeps the projector 3.5 units above the player and pointing straight down, with yaw fixed, so
/// the shadow does not spin with the kart.
/// </summary>
public class ProjectorControl : MonoBehaviour
{
	public GameObject _Player;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		transform.position=new Vector3(_Player.transform.position.x,_Player.transform.position.y+3.5f,_Player.transform.position.z);
		transform.rotation=Quaternion.Euler(90,0,0);
	}
}
