using UnityEngine;

public class MovementArrowDirect : MonoBehaviour
{
	/// <summary>
	/// The texture offset scrolls from 0.92 down to -0.92 and then wraps back, which gives a
	/// looping arrow motion.
	/// </summary>
	const float StartMove = -0.92f;
	const float EndMove = 0.92f;
	float StepMove;
	public float CoefStep = 0.5f;

	// Use this for initialization
	void Start ()
	{
		
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (NGameMenu.Instance.State != NGameMenu.NGameMenuState.Pause) {
			if ((StepMove <= StartMove)) {
				StepMove = EndMove;	
			} else {
				// This uses the frame time, so the scroll speed per second is the same at any frame
				// rate.
				StepMove -= Time.deltaTime * CoefStep;	
			}
		
			GetComponent<Renderer> ().material.SetTextureOffset ("_MainTex", new Vector2 (StepMove, 0));
		}
	}
}
