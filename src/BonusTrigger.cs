/*
 * Collects a bonus when the player's kart enters it: plays a sound, adds 5 to the score and one to
 * the completion counter, shows the gain, then hides itself so it counts once.
 */
using UnityEngine;

public class BonusTrigger : MonoBehaviour
{
    const int SCORE_BONUS = 5;

	void Start ()
    {
            	
	}
	
	void Update ()
    {
	
	}

    void OnTriggerEnter(Collider col)
    {
        if( col.transform.tag== "Player")
        {
            SoundPlayer.Instance.Play("compl", 1f);

            Player.CountCompl++;
            Player.isPlusBonus = true;
            Player.Score += SCORE_BONUS;

            GUIController.Inst.ShowPlusScores(SCORE_BONUS);

            gameObject.SetActive(false);
        }
    }
}
