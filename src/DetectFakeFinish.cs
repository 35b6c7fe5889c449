/*
 * Records in the static isFakeFinish flag whether the Player-tagged collider entered a fake-finish
 * trigger: true when InOut is set, false otherwise.
 */
using UnityEngine;

public class DetectFakeFinish : MonoBehaviour 
{
	public bool InOut;
	private bool FL_isTrigger = false;

	/// <summary>
	/// Попали в триггер ложного финиша
	/// </summary>
	public static bool isFakeFinish = false;

	void Start () 
	{
	
	}
	
	void Update () 
	{
	
	}

	void OnTriggerEnter(Collider Col)
	{
		if(Col.gameObject.tag == "Player")
		{
			if(FL_isTrigger == false)
			{
				if(InOut)//если сам вышел
				{
					isFakeFinish = true;

				}else{
					
					isFakeFinish = false;
				}

				// Stops further enters from changing the flag until OnTriggerExit clears this.
				FL_isTrigger = true;
			}
		}
	}

	void OnTriggerExit(Collider Col)
	{
		if(Col.gameObject.tag == "Player")
		{
			if(FL_isTrigger == true)
			{
				FL_isTrigger = false;
			}
		}
	}
}
