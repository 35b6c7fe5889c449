using UnityEngine;

public class FireLight : MonoBehaviour 
{
		
	private float rnd;
 	private bool burning = true;
		
	// Use this for initialization
	void Start () 
	{
		// Random start point in the noise, so several fires sampled at the same time do not
		// flicker in sync.
		rnd = Random.value * 100;		
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Perlin noise is about 0 to 1, so intensity stays near 0 to 2 and each offset axis near
		// -0.5 to 0.5 around one unit up.
		if (burning)
		{
			//Gets a random value for intensity changes according to given parameters
			GetComponent<Light>().intensity = 2 * Mathf.PerlinNoise(rnd + Time.time, rnd + 1 + Time.time * 1);
			// Get a random value for localoffset
			var offsetX = Mathf.PerlinNoise(rnd + Time.time * 2, rnd + 1 + Time.time * 2) - 0.5f;
			var offsetY = Mathf.PerlinNoise(rnd + 2 + Time.time * 2, rnd + 3 + Time.time * 2) - 0.5f;
			var offsetZ = Mathf.PerlinNoise(rnd + 4 + Time.time * 2, rnd + 5 + Time.time * 2) - 0.5f;
			// Add moving pivots for moving the light
			transform.localPosition = Vector3.up + new Vector3(offsetX, offsetY, offsetZ) * 1;		
		}
	}
	
	//Don't call this unless necessary!
	public void Extinguish()
	{
		// Nothing sets this back to true, so extinguishing is permanent for this instance.
		burning = false;
		GetComponent<Light>().enabled = false;
	}	
	

}
