// Stand-in for Unity's Standard Assets car package (UnityStandardAssets.Vehicles.Car): a plain kart
// model that really moves its Rigidbody, an AI driver that steers toward its waypoint tracker's
// target, and the user-input component the game switches off.
using UnityEngine;
using UnityStandardAssets.Utility;

namespace UnityStandardAssets.Vehicles.Car
{
    [RequireComponent(typeof(Rigidbody))]
    public class CarController : MonoBehaviour
    {
        const float MPH_TO_MS = 0.44704f;
        const float BRAKE_MPH_PER_SECOND = 60f;
        const float TURN_DEGREES_PER_SECOND = 90f;

        public float m_FullTorqueOverAllWheels = 2500f;
        public float m_Topspeed = 200f;
        public float m_Downforce = 100f;

        /// <summary>Miles per hour; setting it also sets the Rigidbody's speed along the kart.</summary>
        public float speed;

        /// <summary>
        /// accel 0..1 speeds up at FullTorque / 200 m/s² up to Topspeed; footbrake -1..0 brakes to a
        /// stop; handbrake 0..1 brakes too; steering -1..1 turns up to 90° a second while moving.
        /// </summary>
        public void Move(float steering, float accel, float footbrake, float handbrake)
        {
            Rigidbody rb = GetComponent<Rigidbody>();
            float dt = Time.deltaTime;
            speed = Mathf.Min(speed, rb.velocity.magnitude / MPH_TO_MS);
            speed += Mathf.Clamp01(accel) * m_FullTorqueOverAllWheels / 200f / MPH_TO_MS * dt;
            speed -= (Mathf.Clamp01(-footbrake) + Mathf.Clamp01(handbrake)) * BRAKE_MPH_PER_SECOND * dt;
            speed = Mathf.Clamp(speed, 0f, m_Topspeed);
            if (speed > 0f) transform.Rotate(new Vector3(0f, Mathf.Clamp(steering, -1f, 1f) * TURN_DEGREES_PER_SECOND * dt, 0f));
            rb.velocity = transform.forward * (speed * MPH_TO_MS);
        }
    }

    public class CarAIControl : MonoBehaviour
    {
        void Update()
        {
            WaypointProgressTracker tracker = GetComponent<WaypointProgressTracker>();
            if (tracker == null || tracker.target == null) return;
            Vector3 local = Quaternion.Inverse(transform.rotation) * (tracker.target.position - transform.position);
            float angle = (float)System.Math.Atan2(local.x, local.z) / Mathf.Deg2Rad;
            GetComponent<CarController>().Move(Mathf.Clamp(angle / 30f, -1f, 1f), 1f, 0f, 0f);
        }
    }

    public class CarUserControl : MonoBehaviour
    {
    }
}
