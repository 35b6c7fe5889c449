/*
 * Runs the race's single mission: Start matches the selected task's DescriptionTask against six
 * fixed strings, sets the starting value of the static AmountMission bar, and switches the track's
 * box and bonus objects on or off. Each frame in the Game state, DetectMissionComplete recomputes
 * the bar from static Player fields. Collect-type tasks fill the bar from 0 as a ratio of items on
 * the track. Limit-type tasks start at 1 and drain it, calling NGameMenu.Instance.OnLost when it
 * reaches 0. Player and MissionControl communicate only through Player's static counters and
 * flags, which MissionControl reads and clears.
 */
using UnityEngine;

public class MissionControl : MonoBehaviour
{
    public AudioClip _AudioLose;
    public AudioClip _AudioError;
    public AudioClip _AudioBonus;
    public GameObject MyBoxes;
    public GameObject MyBonuses;


    public UISprite FillAmount_sprt;
    /// <summary>
    /// Static, so it outlives the scene; Start resets it only when the task matches one of the six
    /// strings, otherwise the previous race's value stays.
    /// </summary>
    public static float AmountMission = 0;//до конца
    /// <summary>
    /// Seconds left in the timed task, counted down by frame time and raised by checkpoint bonuses.
    /// </summary>
    float _TimeMission;
    /// <summary>
    /// Bar share lost per wall hit in the wall task, recomputed on each hit.
    /// </summary>
    float _HealthKart;

    /// <summary>
    /// Picks which group of the selected track's objects Show_Off_ObjMission toggles.
    /// </summary>
    enObjOnTrack _ObjMission;
    enum enObjOnTrack
    {
        HitBox,
        Bonuses,
    }

    // Use this for initialization
    void Start()
    {
        //сохраниние статуса для управления звука
        PlayerPrefsController.SaveFirstLaunch(PlayerPrefsController.KeyPrefsFirstLaunch, 1);

        //пройти трассу за время
        if (DataTasksForRace.ListTasks[MenuSelectControl.NumberSelectTask].DescriptionTask == "пройти трассу за секунд")
        {
            // CountSubtasks holds the allowed seconds here, and the bar starts full.
            _TimeMission = DataTasksForRace.ListTasks[MenuSelectControl.NumberSelectTask].CountSubtasks;
            AmountMission = 1;
            Show_Off_ObjMission(enObjOnTrack.HitBox, false);
            Show_Off_ObjMission(enObjOnTrack.Bonuses, false);
        }


        //собрать бонусы
        if (DataTasksForRace.ListTasks[MenuSelectControl.NumberSelectTask].DescriptionTask == "собрать предметов")
        {
            // Starts empty because the bar is later Player.CountCompl over the number of bonus
            // objects.
            AmountMission = 0f;


            Show_Off_ObjMission(enObjOnTrack.Bonuses, true);
            Show_Off_ObjMission(enObjOnTrack.HitBox, false);
        }

        //поворачивать не задевая стенки
        if (DataTasksForRace.ListTasks[MenuSelectControl.NumberSelectTask].DescriptionTask == "больше раз не задевать стенки")
        {
            // The bar starts full and each bad turn subtracts Player.CountCompl/100.
            _HealthKart = 0;
            AmountMission = 1;
            Show_Off_ObjMission(enObjOnTrack.Bonuses, false);
            Show_Off_ObjMission(enObjOnTrack.HitBox, false);

        }

        //сбить ящики
        if (DataTasksForRace.ListTasks[MenuSelectControl.NumberSelectTask].DescriptionTask == "сбить ящиков")
        {
            // Only the boxes are shown, because the bar is Player.Combo over the number of boxes.
            AmountMission = 0f;

            Show_Off_ObjMission(enObjOnTrack.HitBox, true);
            Show_Off_ObjMission(enObjOnTrack.Bonuses, false);
        }


        //кнопка возврата кол-во раз
        if (DataTasksForRace.ListTasks[MenuSelectControl.NumberSelectTask].DescriptionTask == "нельзя использовать кнопку возврата больше раз")
        {
            AmountMission = 1f;
            Show_Off_ObjMission(enObjOnTrack.Bonuses, false);
            Show_Off_ObjMission(enObjOnTrack.HitBox, false);
        }

        //не выезжать на обочину
        if (DataTasksForRace.ListTasks[MenuSelectControl.NumberSelectTask].DescriptionTask == "не выезжать на обочину больше раз")
        {
            AmountMission = 1f;
            Show_Off_ObjMission(enObjOnTrack.Bonuses, false);
            Show_Off_ObjMission(enObjOnTrack.HitBox, false);
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Outside the Game state no timer runs down and no limit is charged, so pauses and menus
        // cost nothing.
        if (NGameMenu.Instance.State != NGameMenu.NGameMenuState.Game)
        {
            return;
        }

        DetectMissionComplete();
    }


    void DetectMissionComplete()
    {



        //пройти трассу за время
        if (DataTasksForRace.ListTasks[MenuSelectControl.NumberSelectTask].DescriptionTask == "пройти трассу за секунд")
        {

            _TimeMission -= Time.deltaTime;
            // The bar value is remaining seconds over the task's seconds, e.g. 415 of 830 seconds
            // left gives 0.5; a checkpoint bonus is a share of the bar added to the remaining time.
            AmountMission = _TimeMission / DataTasksForRace.ListTasks[MenuSelectControl.NumberSelectTask].CountSubtasks;

            //бонус за чекпоинт
            _TimeMission += Player.BonusCheckpoints * DataTasksForRace.ListTasks[MenuSelectControl.NumberSelectTask].CountSubtasks;
            // The checkpoint bonus is consumed here so it is added only once; the bar shows it
            // from the next frame on.
            Player.BonusCheckpoints = 0;


            if (_TimeMission <= 0) //вышло время
            {
                NGameMenu.Instance.OnLost();
                SoundPlayer.Instance.Play(_AudioLose);
            }
        }


        //собрать бонусы
        if (DataTasksForRace.ListTasks[MenuSelectControl.NumberSelectTask].DescriptionTask == "собрать предметов")
        {
            // Assuming CountCompl counts collected items, float division applies, e.g. 3 collected
            // of 12 bonus objects gives 0.25.
            float MaxCount = TrackControl.Inst.ListTracks[MenuSelectControl.NumberSelectTrack].ObjMission_Bonuses.Length;
            AmountMission = Player.CountCompl / MaxCount;
        }


        //поворачивать не задевая стенки
        if (DataTasksForRace.ListTasks[MenuSelectControl.NumberSelectTask].DescriptionTask == "больше раз не задевать стенки")
        {
            // Each bad turn is charged once, because the flag is cleared after the deduction.
            if (Player.isBadPovorot)
            {
                // With CountCompl at 25 each hit costs 0.25, so the fourth hit empties the bar.
                _HealthKart = Player.CountCompl / 100f;
                AmountMission -= _HealthKart;
                Player.isBadPovorot = false;


                if (AmountMission <= 0)
                {
                    // The sprite is forced to 0 so the bar never shows a negative fill.
                    FillAmount_sprt.fillAmount = 0;
                    NGameMenu.Instance.OnLost();
                    SoundPlayer.Instance.Play(_AudioLose);
                    Player.isBadPovorot = false;
                }
            }
        }



        //сбить ящики
        if (DataTasksForRace.ListTasks[MenuSelectControl.NumberSelectTask].DescriptionTask == "сбить ящиков")
        {
            // Same ratio as the collect task, but over the boxes, e.g. Combo 2 of 8 boxes gives
            // 0.25.
            float MaxCount = TrackControl.Inst.ListTracks[MenuSelectControl.NumberSelectTrack].ObjMission_Boxes.Length;
            AmountMission = Player.Combo / MaxCount;
        }

        //кнопка возврата кол-во раз
        if (DataTasksForRace.ListTasks[MenuSelectControl.NumberSelectTask].DescriptionTask == "нельзя использовать кнопку возврата больше раз")
        {
            if (Player.isClickBackOnTrack)
            {
                // The cost grows with each use: 0.1, then 0.2, then 0.3, then 0.4, which add up to
                // 1, so about four returns empty the bar.
                AmountMission -= Player.ClickBackOnTrack / 10f;
                Player.isClickBackOnTrack = false;

                SoundPlayer.Instance.Play(_AudioError);

                if (AmountMission <= 0)
                {
                    FillAmount_sprt.fillAmount = 0;
                    NGameMenu.Instance.OnLost();
                    SoundPlayer.Instance.Play(_AudioLose);
                    Player.isClickBackOnTrack = true;
                }
            }
        }

        //не выезжать на обочину
        if (DataTasksForRace.ListTasks[MenuSelectControl.NumberSelectTask].DescriptionTask == "не выезжать на обочину больше раз")
        {
            if (!Player.isPlayerOnTrack)
            {
                // This is charged while the kart is off the track, at CountCompl/1000 per frame of
                // 1/30 s, so the loss per second depends on CountCompl, not on the frame rate.
                AmountMission -= Player.CountCompl / 1000f * 30f * Time.deltaTime;

                if (AmountMission <= 0)
                {
                    FillAmount_sprt.fillAmount = 0;
                    NGameMenu.Instance.OnLost();
                    SoundPlayer.Instance.Play(_AudioLose);
                    // Setting this flag to true stops this branch from charging further until the
                    // flag becomes false again.
                    Player.isPlayerOnTrack = true;
                }
            }
        }
    }





    //показать выключить
    void Show_Off_ObjMission(enObjOnTrack type_, bool value_)
    {

        // Each object in the chosen group is switched, then so are the children of the first
        // Transform that GetComponentInChildren returns.
        if (type_ == enObjOnTrack.HitBox)
        {
            for (int i = 0; i < TrackControl.Inst.ListTracks[MenuSelectControl.NumberSelectTrack].ObjMission_Boxes.Length; i++)
            {

                TrackControl.Inst.ListTracks[MenuSelectControl.NumberSelectTrack].ObjMission_Boxes[i].SetActive(value_);

                if (TrackControl.Inst.ListTracks[MenuSelectControl.NumberSelectTrack].ObjMission_Boxes[i].GetComponentsInChildren<Transform>().Length > 0)//есть дите
                {
                    Transform Nogii = TrackControl.Inst.ListTracks[MenuSelectControl.NumberSelectTrack].ObjMission_Boxes[i].GetComponentInChildren<Transform>();
                    // A foreach over a Transform visits its direct children only.
                    foreach (Transform Noga in Nogii)
                    {

                        Noga.gameObject.SetActive(value_);
                    }
                }

            }
        }

        // Same toggling as for the boxes, applied to the track's bonus objects.
        if (type_ == enObjOnTrack.Bonuses)
        {
            for (int i = 0; i < TrackControl.Inst.ListTracks[MenuSelectControl.NumberSelectTrack].ObjMission_Bonuses.Length; i++)
            {

                TrackControl.Inst.ListTracks[MenuSelectControl.NumberSelectTrack].ObjMission_Bonuses[i].SetActive(value_);

                if (TrackControl.Inst.ListTracks[MenuSelectControl.NumberSelectTrack].ObjMission_Bonuses[i].GetComponentsInChildren<Transform>().Length > 0)//есть дите
                {
                    Transform Nogii = TrackControl.Inst.ListTracks[MenuSelectControl.NumberSelectTrack].ObjMission_Bonuses[i].GetComponentInChildren<Transform>();
                    foreach (Transform Noga in Nogii)
                    {

                        Noga.gameObject.SetActive(value_);
                    }
                }

            }
        }


    }




}
