// Stand-in for Unity's Standard Assets route helpers (UnityStandardAssets.Utility): a circuit whose
// waypoints are its children, and a tracker that keeps a target on the route ahead of its object and
// says when the object has strayed far from the route.
using UnityEngine;

namespace UnityStandardAssets.Utility
{
    public class WaypointCircuit : MonoBehaviour
    {
        public Transform[] Waypoints
        {
            get
            {
                var points = new Transform[transform.childCount];
                for (int i = 0; i < points.Length; i++) points[i] = transform.GetChild(i);
                return points;
            }
        }
    }

    public class WaypointProgressTracker : MonoBehaviour
    {
        public WaypointCircuit circuit;
        public Transform target;
        /// <summary>Set while the object is further than longDistance from every leg of the route.</summary>
        public bool isLongDist;
        public float pointThreshold = 8f;
        public float longDistance = 15f;
        int progress;
        WaypointCircuit followed;

        void Start()
        {
            if (target == null) target = new GameObject(name + " Waypoint Target").transform;
        }

        void Update()
        {
            if (circuit == null) return;
            Transform[] points = circuit.Waypoints;
            if (points.Length == 0) return;
            if (followed != circuit)
            {
                followed = circuit;
                progress = 0;
            }
            if (Vector3.Distance(transform.position, points[progress].position) < pointThreshold) progress = (progress + 1) % points.Length;
            target.position = points[progress].position;

            float nearest = float.MaxValue;
            for (int i = 0; i < points.Length; i++)
                nearest = Mathf.Min(nearest, DistanceToLeg(transform.position, points[i].position, points[(i + 1) % points.Length].position));
            isLongDist = nearest > longDistance;
        }

        static float DistanceToLeg(Vector3 p, Vector3 a, Vector3 b)
        {
            Vector3 ab = b - a;
            float t = ab.sqrMagnitude > 0f ? Mathf.Clamp01(Vector3.Dot(p - a, ab) / ab.sqrMagnitude) : 0f;
            return Vector3.Distance(p, a + ab * t);
        }
    }
}
