using UnityEngine;

public class Props2 : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{	
		
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
	void	OnTriggerEnter (Collider Col)
	{		
		// Only objects tagged Walls2 are expected to carry a props component. Without one,
		// GetComponent returns null and the call throws.
		if(Col.gameObject.tag=="Walls2")
		{
			Col.gameObject.GetComponent<props>().MethodForSphereTrigger();
		}
	}
	
}
