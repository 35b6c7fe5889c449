/*
 * A scoring prop. On its first collision with an object tagged Player while A is 1, it raises the
 * static bonus counters on Player, recalculates the score and plays the hit sound.
 * MethodForSphereTrigger hands its rigidbody over to physics and gravity.
 */
using UnityEngine;

public class props : MonoBehaviour
{
	public AudioClip _AudioHit;

    /// <summary>
    /// Set after the first scoring hit, so each prop scores at most once.
    /// </summary>
    private bool ScoreTransfer;
    private Rigidbody Rig;
	/// <summary>
	/// Only the value 1 allows scoring; any other value turns it off.
	/// </summary>
	public int A = 1;
	

	void Start ()  
    {
        Rig = this.gameObject.GetComponent<Rigidbody>();
    }
       

	void Update ()
    {
        
    }

    public void MethodForSphereTrigger()
    {
        // Turning off kinematic and turning on gravity lets the rigidbody fall and react to hits.
        Rig.isKinematic = false;
        Rig.useGravity = true;
    }

    void OnCollisionEnter(Collision Col)
    {
        if (Col.gameObject.tag == "Player" && ScoreTransfer == false && A == 1)
        {
            Player.isPlusBonus = true;
            Player.Combo += 1;
            Player.ScoreModification += 1;

            Player.PodschetScore();
            ScoreTransfer = true;
            SoundPlayer.Instance.Play(_AudioHit, 1);
        }
    }
}
