/*
 * Pushes this kart back onto the track when it stays stuck. Contact time with colliders tagged as
 * walls or ground builds up in timerStay, and at 1.5 seconds Update moves the kart to one fixed
 * respawn object and turns it toward its current waypoint target. Start also raises the kart's top
 * speed and torque above the stats of the chosen kart in DataAboutKarts, so that static list must
 * be filled first.
 */
using UnityEngine;
using UnityStandardAssets.Vehicles.Car;
using UnityStandardAssets.Utility;

public class BackDrive : MonoBehaviour
{
    const float SPEED_STEP = 49f;
    const float FULLTORQWEELS = 500f;

     CarController botCC;                                                 
     CarAIControl AILogic;

     float startSpeed;
     RaycastHit hit;
     Ray ray;
     public float radiusSphere=3.0f;     
     public float timerStay;
                                                                                                              
     bool flag2;
     float time2;
     float prover_time;
     public float time_brakeType;

     Vector3 pointStartBrake;
     float dist;
     float randomValue;

     bool hitToWall;
     bool aiState;

    GameObject MestoPriRespe;
    GameObject LookPriRespe;
    public bool vpililsya;
    private WaypointProgressTracker progressTracker;


     void Start()
    {       
        botCC = GetComponent<CarController>();
        AILogic = GetComponent<CarAIControl>();

        // Read before the torque is overwritten below, so it holds the controller's own configured
        // value.
        startSpeed = botCC.m_FullTorqueOverAllWheels;

        prover_time = Random.Range(1.5f, 1.6f);
        randomValue = Random.Range(5f, 15f);

       progressTracker=GetComponent<WaypointProgressTracker>();
       

        // Looked up only once, so an object with this tag must exist when Start runs or every
        // respawn hits a null reference.
        MestoPriRespe = GameObject.FindWithTag("XXX");

        // For example, kart 2 (MaxSpeed 120, FullTorqWheels 2000) gives a top speed of 169 and a
        // torque of 2500.
        botCC.m_Topspeed = DataAboutKarts.Karts[ScenaVibora.NumberKart].CharacterKar.MaxSpeed + SPEED_STEP;
        botCC.m_FullTorqueOverAllWheels = DataAboutKarts.Karts[ScenaVibora.NumberKart].CharacterKar.FullTorqWheels + FULLTORQWEELS;
    }

    void Update()
    {
        // Same move as Perevorot, but it also clears the stuck timer so the kart gets a fresh 1.5
        // seconds.
        if (timerStay >= 1.5f)
        {
            gameObject.transform.position = MestoPriRespe.transform.position;
            gameObject.transform.LookAt(progressTracker.target.transform);
            vpililsya = false;
            timerStay = 0;
        }
       
        Vector3 Vpered = transform.TransformDirection(Vector3.forward) * 5;
        Debug.DrawRay(transform.position, Vpered, Color.green);

        dist = Vector3.Distance(transform.position, pointStartBrake);       

        Collider[] col = Physics.OverlapSphere(transform.position, radiusSphere); //делаем проверку объекта в перимтре сферы
    }

    public void Perevorot()
    {
        gameObject.transform.position = MestoPriRespe.transform.position;
        gameObject.transform.LookAt(progressTracker.target.transform);
    }

    void OnCollisionStay(Collision Col)
    {
        if (Col.gameObject.tag == "Walls" || Col.gameObject.tag == "Zeml9")//проверка таймера респа при длительном застревании
        {
            timerStay += Time.deltaTime;
        }

    }

    void OnCollisionExit(Collision Col)
    {
        if (Col.gameObject.tag == "Walls")//проверка таймера респа при длительном застревании
        {
            // Leaving a ground-tagged collider does not reset the timer; only leaving a wall does.
            timerStay = 0;

        }

    }


}
