using UnityEngine;

public class CheackPoint : MonoBehaviour
{
    const int SCORE_CHPOINT = 5;

    public static bool isCheckOn;
    public static int NumberCheckPoint = 0;
    public int _Number;//Номер чекпоинта в порядке возрастания

	/// <summary>
	/// Every instance resets the shared static counter, so counting starts from 0 on each scene
	/// load.
	/// </summary>
	void Start ()
    {
        NumberCheckPoint = 0;
        isCheckOn = false;
	}
	
	void Update ()
    {
        
	}

    void OnTriggerEnter(Collider Col)
    {
        // Either the kart or its coloured part counts, and only for the next number in order.
        if ((Col.gameObject.tag == "Player" || Col.gameObject.tag == "PartKartForColor") &&
            NumberCheckPoint + 1 == _Number)//если номер чекпоинта = порядковому
        {
            NumberCheckPoint++;//прибавляем к цифре прохождения

            if (TrackControl.Inst.ListTracks[MenuSelectControl.NumberSelectTrack].TypeTrack == TrackControl.TypeTrack_Sprint)
            {
                Player.CPScore++;
                GUIController.Inst.ShowPlusScores(SCORE_CHPOINT);
                Player.Score += SCORE_CHPOINT;
                CamRotateOnFinish._Score += SCORE_CHPOINT;
                SoundPlayer.Instance.Play("compl", 1f);

                // Sprint checkpoints pay out once, then deactivate.
                gameObject.SetActive(false);  
            }
            // Wraps when one short of CountCheckPoints. For example, with 5, passing number 4
            // resets the count so number 1 is expected next.
            if ( TrackControl.Inst.ListTracks[MenuSelectControl.NumberSelectTrack].TypeTrack == TrackControl.TypeTrack_Circle &&
                        NumberCheckPoint + 1 == LookOnFoward.CountCheckPoints)
                        NumberCheckPoint = 0;


            Player.BonusCheckpoints = 0;
            isCheckOn = true;
        }
    }
}
