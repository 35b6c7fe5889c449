/*
 * Counts lifetime down every frame and destroys the object at zero.
 */
using UnityEngine;

public class Iskri : MonoBehaviour {

	public float lifetime = 1f;

	void  Start () 
	{
	
	}
	
	void  Update () 
	{
		lifetime -= Time.deltaTime;
		if (lifetime <= 0) {
			Destroy(this.gameObject);		
		}
	}
}
