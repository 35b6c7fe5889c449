using UnityEngine;

public class SmokeParticles : MonoBehaviour 
{	
	public AudioClip[] extinguishSounds;	//Sounds to be played when fire is extinguished.
	
	void Start () 
	{
		// The int upper bound is exclusive, so every index is valid; an empty array throws here.
		GetComponent<AudioSource>().clip = extinguishSounds[Random.Range(0,extinguishSounds.Length)];
		GetComponent<AudioSource>().Play();	
	}
	

}
