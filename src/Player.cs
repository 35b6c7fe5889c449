/*
 * Handles the player's kart during a race. Start caches components, resets the static race
 * counters and applies the chosen kart's speed, torque and downforce. Each frame in the Game state
 * it advances the race timer, stores the rounded speed and sets the checkpoint flag. In every
 * state it sets the win target from the track type, turns on the win trigger once enough
 * checkpoints are scored, picks a camera blur level from five speed bands and writes the timer
 * label. Collisions with AI cars score points by impact speed, and ObratnoNaTrassy moves the kart
 * back to the respawn point. The static fields are shared with MissionControl.
 */
using UnityEngine;
using UnityStandardAssets.Utility;

public class Player : MonoBehaviour
{
    /// <summary>
    /// Set each frame in the Game state to the controller's speed, rounded to a whole number.
    /// </summary>
    public static float _Speed = 0;
    public static int Score = 0;
    public static int BonusScore = 0;//один бонусный
    /// <summary>
    /// Score multiplier used by PodschetScore, which caps it at 2.
    /// </summary>
    public static int ScoreModification = 1;


    /// <summary>
    /// Win target: the number of checkpoints for a sprint track, or laps plus one for a lap track.
    /// </summary>
    public static int CountPoints = 0;
    public static int CPScore = 0;
    public GameObject[] ScoreMod;

    public static float MyLevel;
    public static float Timer = 0;
    public static bool isPlayerOnTrack = true;

    public UISprite ComboSlider;
    float ComboTimer = 2f;
    /// <summary>
    /// Set to 1 on a scoring car hit; MissionControl divides it by the box count for the box task.
    /// </summary>
    public static float Combo;
    public static bool BCombo;
    /// <summary>
    /// Reset each race; MissionControl uses it as the collected count and as the per-event loss
    /// scale in the wall and off-road tasks.
    /// </summary>
    public static int CountCompl = 0;

    /// <summary>
    /// A share of the timed task's seconds; MissionControl adds it to the remaining time and then
    /// zeroes it.
    /// </summary>
    public static float BonusCheckpoints = 0;//добавляется к слайдеру

    /// <summary>
    /// Incremented by each respawn; the back-button task charges this value divided by 10 per use.
    /// </summary>
    public static int ClickBackOnTrack = 0;//номер клика при возврате на трассу
    public static bool isPlusBonus;//нужно для миссстии
    public static bool isBadPovorot; //неправильный Поворот
    /// <summary>
    /// Raised by ObratnoNaTrassy and cleared by MissionControl once the use has been charged.
    /// </summary>
    public static bool isClickBackOnTrack; //клик возвращения на трассу

    public UILabel ScoreLabel, TimeLabel;
    public GameObject CarCamera;
    public GameObject Part;
    public GameObject WinTrigger;


    /// <summary>
    /// Blocks further scoring while the kart is still touching an AI car; OnCollisionExit clears
    /// it.
    /// </summary>
    bool Agro;

    /// <summary>
    /// One flag per blur band, so a band's blur values are written once when the kart enters it,
    /// not every frame.
    /// </summary>
    bool B1;
    bool B2;
    bool B3;
    bool B4;

    float AgroTimer = 1.5f;
    /// <summary>
    /// Static respawn point read by ObratnoNaTrassy; it must be assigned before a respawn.
    /// </summary>
    public static GameObject PlaceOnResp;


    GameObject MestoPriRespe;
    GameObject LookPriRespe;
    public bool vpililsya;

    WaypointProgressTracker progressTracker;

    Rigidbody rig;

    // Use this for initialization
    void Start()
    {
        progressTracker = GetComponent<WaypointProgressTracker>();
        rig = gameObject.GetComponent<Rigidbody>();

        // Static fields outlive scene loads, so these counters are zeroed here for each race.
        Timer = 0;
        Score = 0;
        CountCompl = 0;
        Combo = 0;
        CPScore = 0;
        ClickBackOnTrack = 0;
        ScoreModification = 1;

        if (DataAboutKarts.Karts != null)
        {
            GetComponent<UnityStandardAssets.Vehicles.Car.CarController>().m_Topspeed = DataAboutKarts.Karts[ScenaVibora.NumberKart].CharacterKar.MaxSpeed;
            // The kart's torque is scaled up by half, e.g. 200 becomes 300.
            GetComponent<UnityStandardAssets.Vehicles.Car.CarController>().m_FullTorqueOverAllWheels = DataAboutKarts.Karts[ScenaVibora.NumberKart].CharacterKar.FullTorqWheels * 1.5f;
            GetComponent<UnityStandardAssets.Vehicles.Car.CarController>().m_Downforce = DataAboutKarts.Karts[ScenaVibora.NumberKart].CharacterKar.Downforce;
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Only the timer, speed, colour and checkpoint flag depend on the Game state; the win
        // check, blur and label below run in any state.
        if (NGameMenu.Instance.State == NGameMenu.NGameMenuState.Game)
        {
          
            GameObject PartKart = GameObject.FindWithTag("PartKartForColor");
            if (PartKart && PartKart.activeSelf && DataAboutKarts.Karts != null)
            {
                // The kart's chosen colour is reapplied every frame while the part is found and
                // kart data is loaded.
                PartKart.GetComponent<Renderer>().material.color = DataAboutKarts.Karts[ScenaVibora.NumberKart].ColorKart;
            }

            // Counted only in the Game state, so time spent paused is not added.
            Timer += Time.deltaTime;

            //структура скорости
            _Speed = Mathf.Round(GetComponent<UnityStandardAssets.Vehicles.Car.CarController>().speed);


            //чекпоинт    
            if (progressTracker.isLongDist)
            {
                // Checkpoints stay disabled while the waypoint tracker reports a long distance.
                CheackPoint.isCheckOn = false;
            }
            else
            {
                CheackPoint.isCheckOn = true;
            }
        }




        //трасса спринт чекпоины 
        if (TrackControl.Inst.ListTracks[MenuSelectControl.NumberSelectTrack].TypeTrack == TrackControl.TypeTrack_Sprint)
        {
            CountPoints = LookOnFoward.CountCheckPoints;
        }


        //трасса круг кол-во кругов
        if (TrackControl.Inst.ListTracks[MenuSelectControl.NumberSelectTrack].TypeTrack == TrackControl.TypeTrack_Circle)
        {
            // For example, a 3-lap track needs CPScore to reach 4.
            CountPoints = TrackControl.Inst.ListTracks[MenuSelectControl.NumberSelectTrack].CountLap + 1;
        }


        //победа
        if (CPScore >= CountPoints)
        {
            TrackControl.Inst.GetArr_triggWinLose(MenuSelectControl.NumberSelectTrack).SetActive(true);
        }



        // Bands by speed: under 40 sets blur 0.1 and distance 0.1, 40 to 50 sets 0.3/0.2, above 50
        // to 60 sets 0.6/0.4, above 60 to 70 sets 0.8/0.6, above 70 sets 1/0.8; for example, 65
        // falls in the third band.
        if (GetComponent<UnityStandardAssets.Vehicles.Car.CarController>().speed < 40f)
        {
            CarCamera.GetComponent<UnityStandardAssets.ImageEffects.VignetteAndChromaticAberration>().blur = 0.1f;
            CarCamera.GetComponent<UnityStandardAssets.ImageEffects.VignetteAndChromaticAberration>().blurDistance = 0.1f;

            B1 = false;
            B2 = false;
            B3 = false;
            B4 = false;
        }

        if (GetComponent<UnityStandardAssets.Vehicles.Car.CarController>().speed >= 40f && GetComponent<UnityStandardAssets.Vehicles.Car.CarController>().speed <= 50f && B1 == false)
        {
            CarCamera.GetComponent<UnityStandardAssets.ImageEffects.VignetteAndChromaticAberration>().blur = 0.3f;
            CarCamera.GetComponent<UnityStandardAssets.ImageEffects.VignetteAndChromaticAberration>().blurDistance = 0.2f;

            B1 = true;
            B2 = false;
            B3 = false;
            B4 = false;
        }




        if (GetComponent<UnityStandardAssets.Vehicles.Car.CarController>().speed > 50f && GetComponent<UnityStandardAssets.Vehicles.Car.CarController>().speed <= 60f && B2 == false)
        {
            CarCamera.GetComponent<UnityStandardAssets.ImageEffects.VignetteAndChromaticAberration>().blur = 0.6f;
            CarCamera.GetComponent<UnityStandardAssets.ImageEffects.VignetteAndChromaticAberration>().blurDistance = 0.4f;

            B1 = false;
            B2 = true;
            B3 = false;
            B4 = false;
        }



        if (GetComponent<UnityStandardAssets.Vehicles.Car.CarController>().speed > 60f && GetComponent<UnityStandardAssets.Vehicles.Car.CarController>().speed <= 70f && B3 == false)
        {
            CarCamera.GetComponent<UnityStandardAssets.ImageEffects.VignetteAndChromaticAberration>().blur = 0.8f;
            CarCamera.GetComponent<UnityStandardAssets.ImageEffects.VignetteAndChromaticAberration>().blurDistance = 0.6f;

            B1 = false;
            B2 = false;
            B3 = true;
            B4 = false;
        }



        if (GetComponent<UnityStandardAssets.Vehicles.Car.CarController>().speed > 70f && B4 == false)
        {
            CarCamera.GetComponent<UnityStandardAssets.ImageEffects.VignetteAndChromaticAberration>().blur = 1f;
            CarCamera.GetComponent<UnityStandardAssets.ImageEffects.VignetteAndChromaticAberration>().blurDistance = 0.8f;

            B1 = false;
            B2 = false;
            B3 = false;
            B4 = true;
        }

                // Two integer digits and two decimals, e.g. 7.456 seconds shows as 07.46.
                TimeLabel.text = Timer.ToString ("00.00");
    }






    //функция подсчета очков когда врезаемся на скорости в тачку
    public static void PodschetScore()
    {
        // For example, a multiplier of 5 is capped to 2, so the hit adds 6 points and shows +6.
        if (ScoreModification > 2)
        {
            ScoreModification = 2;//2хкратный бонус именно ограничение
        }

        Score += (3 * ScoreModification);
        GUIController.Inst.ShowPlusScores(3 * ScoreModification);
    }



    void OnCollisionEnter(Collision Col)
    {
        // The speed bands below do not overlap, so a single contact scores in one band at most,
        // and Agro stops repeat scoring until contact ends.
        if ((Col.gameObject.tag == "AICar1") && (Agro == false))//врезание в оппонентов
        {
            if ((GetComponent<UnityStandardAssets.Vehicles.Car.CarController>().speed >= 55f) && (GetComponent<UnityStandardAssets.Vehicles.Car.CarController>().speed <= 75f))
            {
                //взрыв
                foreach (ContactPoint contact in Col.contacts)
                {
                    // Sparks are parented to the kart so they move with it.
                    GameObject IskraSII = Instantiate(Part, contact.point, Quaternion.LookRotation(contact.normal, Vector3.up));
                    IskraSII.transform.parent = gameObject.transform;
                }
                Agro = true;
                BCombo = true;
                Combo = 1;
                
                // Total for a hit at 60 with multiplier 1 is 11 + 3 = 14; the faster bands give 15
                // + 3 and 18 + 3.
                Score += 11;
                PodschetScore();
                SoundPlayer.Instance.Play("Hit");
            }

            if ((GetComponent<UnityStandardAssets.Vehicles.Car.CarController>().speed > 75f) && (GetComponent<UnityStandardAssets.Vehicles.Car.CarController>().speed <= 95f))
            {
                //взрыв
                foreach (ContactPoint contact in Col.contacts)
                {
                    GameObject IskraSII = Instantiate(Part, contact.point, Quaternion.LookRotation(contact.normal, Vector3.up));
                    IskraSII.transform.parent = gameObject.transform;
                }
                Agro = true;
                BCombo = true;
                Combo = 1;
               
                Score += 15;
                PodschetScore();
                SoundPlayer.Instance.Play("Hit");
            }

            if ((GetComponent<UnityStandardAssets.Vehicles.Car.CarController>().speed > 95f))
            {
                //взрыв
                foreach (ContactPoint contact in Col.contacts)
                {
                    GameObject IskraSII = Instantiate(Part, contact.point, Quaternion.LookRotation(contact.normal, Vector3.up));
                    IskraSII.transform.parent = gameObject.transform;
                }
                Agro = true;
                BCombo = true;
                Combo = 1;
               
                Score += 18;
                PodschetScore();
                SoundPlayer.Instance.Play("Hit");
            }
        }

        if ((Col.gameObject.tag == "Walls" || Col.gameObject.tag == "Walls2"))//врезание в стенки 
        {

            // Under 40 a wall contact has no effect; above it, sparks and the hit sound are
            // produced once per contact point.
            if (GetComponent<UnityStandardAssets.Vehicles.Car.CarController>().speed >= 40f)
            {
                foreach (ContactPoint contact in Col.contacts)
                {
                    GameObject IskraSII = Instantiate(Part, contact.point, Quaternion.LookRotation(contact.normal, Vector3.up));
                    IskraSII.transform.parent = gameObject.transform;
                    SoundPlayer.Instance.Play("Hit");
                }
            }
        }

    }

    void OnCollisionExit(Collision Col)
    {

        if ((Col.gameObject.tag == "AICar1") && (Agro == true))//врезание в оппонентов
        {
            // Clearing the flag lets the next contact with an AI car score again.
            Agro = false;
        }


    }



    public void ObratnoNaTrassy()
    {
        gameObject.transform.position = PlaceOnResp.transform.position;
        gameObject.transform.LookAt(progressTracker.target.transform);

        // Both the controller speed and the rigidbody velocity are zeroed so the kart keeps no
        // momentum after the teleport.
        gameObject.GetComponent<UnityStandardAssets.Vehicles.Car.CarController>().speed = 0;
        rig.velocity = Vector3.zero;
        ClickBackOnTrack++;

        // Raising the flag after the counter update lets MissionControl charge the new count on
        // its next frame.
        isClickBackOnTrack = true;
    }



}
