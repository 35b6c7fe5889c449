using UnityEngine;

public class StrelkaTuda : MonoBehaviour 
{
	public GameObject Vertuxa;
	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Rotates this object's forward axis toward Vertuxa every frame.
		transform.LookAt(Vertuxa.transform);
	}
}
