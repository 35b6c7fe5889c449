/*
 * Spins the RectTransform each frame by SpeedVector degrees per second.
 */
using UnityEngine;

public class NURotator : MonoBehaviour {

    public Vector3 SpeedVector;

    private RectTransform rt;

    void Start()
    {
       rt = GetComponent<RectTransform>();
    }

    void Update()
    {
        rt.Rotate(SpeedVector * Time.deltaTime);
    }
}
