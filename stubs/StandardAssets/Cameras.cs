// Stand-in for Unity's Standard Assets camera rig (AutoCam) and image effect
// (VignetteAndChromaticAberration): the rig follows its target, the effect keeps its values.
using UnityEngine;

namespace UnityStandardAssets.Cameras
{
    public class AutoCam : MonoBehaviour
    {
        public Transform Target { get; private set; }

        public void SetTarget(Transform newTransform) { Target = newTransform; }

        void LateUpdate()
        {
            if (Target == null) return;
            transform.position = Target.position - Target.forward * 6f + Vector3.up * 3f;
            transform.LookAt(Target);
        }
    }
}

namespace UnityStandardAssets.ImageEffects
{
    public class VignetteAndChromaticAberration : MonoBehaviour
    {
        public float blur;
        public float blurDistance;
    }
}
