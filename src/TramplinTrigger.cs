using UnityEngine;

/// <summary>
/// Slows time to 0.3 when the player enters the jump trigger. Only the first Player or AICar1 entry
/// counts.
/// </summary>
public class TramplinTrigger : MonoBehaviour
{
    private GameObject Play;
    private bool Poleteli;
	private float SlowTimer = 0.5f;
	private int NumberEntry = 1;
 

	void Start () 
    {
        Play = GameObject.FindWithTag("Player");
    }
	

	void LateUpdate () 
    {
        if(Poleteli)
        {
            Time.timeScale = 0.3f;
			// deltaTime is scaled, so 0.5 s at scale 0.3 lasts about 1.7 real seconds.
			SlowTimer -= Time.deltaTime;
        }

		if(SlowTimer <= 0)
		{
			Poleteli = false;
			SlowTimer = 0.5f;
			VKLTimeScale();
		}
    }

    private void OnTriggerEnter(Collider Col)
    {

		if(Col.tag == "Player" && NumberEntry == 1)
		{
			Poleteli = true;
			NumberEntry++;
		}

		if(Col.tag == "AICar1" && NumberEntry == 1)
		{
			NumberEntry++;
		}

    }

	private void VKLTimeScale()
	{
		Time.timeScale = 1;
	}
}
