/*
 * Adds one to Player.CPScore when the player enters this trigger, but only while the kart's
 * waypoint tracker does not report isLongDist.
 */
using UnityEngine;
public class LoopTrackControl : MonoBehaviour
{

    bool FL_isTrigger;
    private UnityStandardAssets.Utility.WaypointProgressTracker _PlayerWPTR;
	// Use this for initialization
	void Start ()
	{
	    FL_isTrigger = false;
        _PlayerWPTR = GUIController.Inst.ListKarts[ScenaVibora.NumberKart].GetComponent<UnityStandardAssets.Utility.WaypointProgressTracker>();
    }

	// Update is called once per frame
	void Update () {
	
	}


    void OnTriggerEnter(Collider Col)
    {
        if (Col.gameObject.tag == "Player" && !FL_isTrigger && !_PlayerWPTR.isLongDist)
        {
            // The flag stays set until the player leaves, so one pass scores once.
            FL_isTrigger = true;
            Player.CPScore ++;          
        }
    }
    void OnTriggerExit(Collider Col)
    {
        if (Col.gameObject.tag == "Player" && FL_isTrigger)
        {
            FL_isTrigger = false;
        }
    }
}
