/*
 * Runs the finish sequence. When the player's kart enters, it stores a best time, switches to the
 * second camera, hides the race UI, shows the win widget and sets isTrigger, so Update calls
 * AnimWin each frame. AnimWin counts the score up on repeating invokes and drains the mission bar.
 * When the bar is nearly empty it grants level progress and flags the win, and Update saves score,
 * level and progress once. _Score is static so checkpoints can add to it during the race.
 */
using UnityEngine;

public class CamRotateOnFinish : MonoBehaviour
{
    const int SCORE_TIMER = 1;
    const float TIME_INVK_TIMER = 13.0f;
    const float TIME_INVK_MISSION = 4.0f;


    public AudioClip _AudioWin;     
                                         
    public GameObject Cam1, Cam2;
    public GameObject[] PlayerCar;
    public GameObject[] UIPlayers;
    public GameObject[] TypeControls;
    public GameObject WdgtWinner;
    public GameObject WdgtSettingsControl;
    public GameObject[] GroupBtnTemplate;
    public GameObject BtnNextLevel;
    public UILabel LblScoreOnTrack;

    public UISprite ForegionProgressMission;

    public UILabel _LblTimer, _LblScore, _LblLevel;
    public UISprite ForegionLevel;
    int BestScore;
    float BestTime;
    float progressLevel;
    public static int _Score;
    bool isPlayerWin;                          

    bool isTrigger;
    int _Level;
    bool isStopTimerBack;

	void Start ()
    {

        progressLevel = PlayerPrefsController.LoadFloatValue(PlayerPrefsController.KeyPrefsProgressToLevel);
        BestScore                       = PlayerPrefs.GetInt("Score");
        // BestTime defaults to 600 when no time was ever saved, so the first finish under 600 is
        // stored.
        BestTime                        = PlayerPrefs.GetFloat("Time", 600);
        _Level                          = PlayerPrefsController.GetMyLevel(PlayerPrefsController.KeyPrefsMyLevel);
        _LblLevel.text = _Level.ToString();
        WdgtWinner.SetActive(false);
        // Starts from the race score; checkpoints may then add to it directly.
        _Score = Player.Score;
        LblScoreOnTrack.text = string.Empty;
        
	}
	
	void Update ()
    {
        if (isTrigger)
        {
            AnimWin();
            // Checked after AnimWin so progress granted in this frame is saved too; clearing
            // isTrigger makes the save run once per finish.
            if (isPlayerWin)
            {
                Player.MyLevel = progressLevel;
                if (_Score > BestScore)
                {
                    PlayerPrefs.SetInt("Score", _Score);
                }
                PlayerPrefsController.SaveScore(PlayerPrefsController.KeyPrefsScore, _Score);
                PlayerPrefsController.SaveProgressLevel(PlayerPrefsController.KeyPrefsProgressToLevel, progressLevel);
                PlayerPrefsController.SaveMyLevel(PlayerPrefsController.KeyPrefsMyLevel, _Level);
                isTrigger = false;
                isPlayerWin = false;
            }
        }
        
    }

   void RunProgressToMyLevel()
   {
       // Example: progress 0.95 plus a task bonus of 0.05 gives 1.0, which reaches 0.99, so the
       // level rises by one and progress restarts at 0, dropping any excess.
       progressLevel += DataTasksForRace.ListTasks[MenuSelectControl.NumberSelectTask].BonusMyLevel;
       
       if (ForegionProgressMission.fillAmount >= 0.9f)
       {
           progressLevel += 0.02f;
       }

       if (progressLevel >= 0.99f)
       {
           _Level++;
           progressLevel = 0;
       }
       _LblLevel.text = _Level.ToString();
   }

   void UpdateTimer()
   {
       _Score++;
       // Zeroes the timer, so the next AnimWin frame cancels this repeat.
       Player.Timer = 0;
   }

   void UpdateProgressMision()
   {
       // Each call drains 5% of the mission bar and adds a quarter of the task's bonus score,
       // rounded. A bonus of 12 adds 3 per call, and a full bar needs about 20 calls at 4-second
       // intervals.
       float bonusScore = DataTasksForRace.ListTasks[MenuSelectControl.NumberSelectTask].BonusScore / 4f;
       ForegionProgressMission.fillAmount -= 0.05f;
       _Score += Mathf.RoundToInt(bonusScore);
   }

   #region ANim
    void AnimWin()
    {
        #region anim UI on green Scene
        InvokeRepeating("UpdateTimer", 0, TIME_INVK_TIMER);

        _LblScore.text = _Score.ToString();  
        // Shown with at least two digits before the point and two after, so 7.5 reads 07.50.
        _LblTimer.text = Player.Timer.ToString("00.00");
        if (Player.Timer <= 0)
        {
            Player.Timer = 0;
            CancelInvoke("UpdateTimer");
        }

        InvokeRepeating("UpdateProgressMision", 0.9f, TIME_INVK_MISSION);
        // Once the bar is nearly empty the win is flagged; screenshot builds show level 10 and
        // skip real progress.
        if (ForegionProgressMission.fillAmount <= 0.005f)
        {
            CancelInvoke("UpdateProgressMision");
            isPlayerWin = true;

            if (AMConfigsParser.AMBuildParamsInside.build_type != "screenshot" )
            {
                RunProgressToMyLevel();
            }
            else
            {
                _LblLevel.text = "10";
                progressLevel = 0;
            }

            ForegionLevel.fillAmount = progressLevel;
        }
        #endregion
    }

    /// <summary>
    /// Per-frame variant: drains the bar at 1.5 per second, counts the timer down at 2 per second
    /// and adds at least 1 to _Score each frame, until Player.Score reaches zero.
    /// </summary>
    void AnimScore()
    {
        ForegionProgressMission.fillAmount -= 1.5f * Time.deltaTime;
        _Score += Mathf.RoundToInt(0.5f * Time.deltaTime / DataTasksForRace.ListTasks[MenuSelectControl.NumberSelectTask].BonusScore);
        Player.Timer -= 2 * Time.deltaTime;
        _Score++;
        Player.Score -= Mathf.RoundToInt(1.5f * Time.deltaTime);

        AnimLevel();
        
        if (Player.Score <= 0)
        {
            isPlayerWin = true;
        }
    }

    void AnimLevel()
    {
        // Fill speed per second is progress divided by the task's level bonus: progress 0.5 with a
        // bonus of 0.1 fills 5 per second.
        ForegionLevel.fillAmount += progressLevel / DataTasksForRace.ListTasks[MenuSelectControl.NumberSelectTask].BonusMyLevel * Time.deltaTime;
        if (progressLevel >= 0.99f)
        {
            _Level++;
            progressLevel = 0;
        }
        _LblLevel.text = _Level.ToString();
    }
    #endregion

    void OnTriggerEnter(Collider Col)
    {
        if (Col.gameObject.tag == "Player") 
        {            
            isTrigger = true;

            // The race time is taken here, before the win animation drains Player.Timer.
            if (Player.Timer < BestTime)
            {
                PlayerPrefs.SetFloat("Time", Player.Timer);
            }

                     NGameMenu.Instance.OnWon();                       
            for (int i = 0; i < GroupBtnTemplate.Length;i++){
                GroupBtnTemplate[i].SetActive(false); 
            }
            // The next-level button is hidden on the last task.
            if (DataTasksForRace.ListTasks.Count - 1 != MenuSelectControl.NumberSelectTask)
            {
                BtnNextLevel.SetActive(true);
            }
            else
                BtnNextLevel.SetActive(false);
            
            // UIPlayers and TypeControls need at least three entries each; PlayerCar is indexed by
            // the chosen kart number.
            UIPlayers[0].SetActive(false);
            UIPlayers[1].SetActive(false);
            UIPlayers[2].SetActive(false);

            TypeControls[0].SetActive(false);
            TypeControls[1].SetActive(false);
            TypeControls[2].SetActive(false);

            Cam1.SetActive(false);           
            Cam2.SetActive(true);
            PlayerCar[ScenaVibora.NumberKart].SetActive(false);
            WdgtWinner.SetActive(true);
            WdgtSettingsControl.SetActive(false);            
            SoundPlayer.Instance.Play(_AudioWin, 1f);
           

        }
    }

    public void ClickNextLevel()
    {
        // Stores the current task number under the next-level key before loading the selection
        // menu.
        PlayerPrefsController.SaveState(PlayerPrefsController.KeyPrefsNextLevel, MenuSelectControl.NumberSelectTask);
        CustomLevelLoader.LoadLevel("SelectMenu");
    }
}
