using UnityEngine;

public class RemoveBonuses : MonoBehaviour 
{
	// Use this for initialization
	void Start () 
	{
		// Stops and removes every ParticleSystem component under this object once, when it starts.
		ParticleSystem[] ps = GetComponentsInChildren<ParticleSystem>();        
        for (int i = 0; i < ps.Length; i++)
        {
            ps[i].Stop();
            Destroy(ps[i]);
        }
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
}
