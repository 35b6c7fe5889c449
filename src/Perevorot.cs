/*
 * While this object touches objects tagged Zeml9, a 1.5-second timer runs down; at zero, Update
 * calls Perevorot on Mob's BackDrive and rearms the timer.
 */
using UnityEngine;

public class Perevorot : MonoBehaviour {
	public GameObject Mob;
	public float ASASASAS = 1.5f;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if (ASASASAS <= 0) {
			Mob.GetComponent<BackDrive>().Perevorot ();
			ASASASAS = 1.5f;
		}
	}
	void OnCollisionStay (Collision Col){
		Debug.Log (Col.gameObject.tag);
		if (Col.gameObject.tag == "Zeml9") {
			ASASASAS -= Time.deltaTime;
		}
	}
	void OnCollisionExit(Collision Col){

		// Breaking contact restarts the countdown from full.
		if (Col.gameObject.tag == "Zeml9") {
			ASASASAS = 1.5f;
		}
	}
}
