/*
 * Watches the selected kart while it is off the track. Start takes the kart model indexed by
 * ScenaVibora.NumberKart and the object tagged "ZZZ", which acts as the return point. Each frame,
 * while the tracker reports a long distance and the player is off track, a four-second countdown
 * is shown. When it runs out, the kart is put back at the return point. The return point is also
 * handed to Player.PlaceOnResp whenever CheackPoint.isCheckOn is set.
 */
using UnityEngine;
using UnityStandardAssets.Utility;

public class RespPlayerControl : MonoBehaviour 
{	
	const float TIME_OUT_NOT_TRACK  =    4f;

    public TweenColor SprtBackToTrack;

	public UILabel    LblTimerOut;
	
	public GameObject[] MasRespPoints;
	
	private WaypointProgressTracker _PlayerWPTR;
	
	private GameObject  DefPlace;
	
	private GameObject _ObjPlayer;
			
	/// <summary>
	/// Counts down from TIME_OUT_NOT_TRACK and is reset to it whenever the kart is back on track or
	/// has been moved.
	/// </summary>
	private float _TimeSpent = TIME_OUT_NOT_TRACK;
	// Use this for initialization
	void Start ()
	{						
		DefPlace = GameObject.FindWithTag("ZZZ");                               
		// Depends on ScenaVibora.NumberKart still holding the kart chosen in the menu.
		_PlayerWPTR = GUIController.ListKartsModels[ScenaVibora.NumberKart].GetComponent<WaypointProgressTracker>();
		_ObjPlayer = GUIController.ListKartsModels[ScenaVibora.NumberKart];
	}
	
	// Update is called once per frame
	void Update () 
	{
		GoToResp();
		ShowCriticalDistToTrack();
	}


    private void GoToResp()
	{					
        if (!CheackPoint.isCheckOn)
        {     
            return;
        }

        Player.PlaceOnResp = DefPlace;
	}

	private void _BackToTrack()
	{                
		_ObjPlayer.transform.position = DefPlace.transform.position;                
		// Facing the tracker's current waypoint target points the kart along the route.
		_ObjPlayer.transform.LookAt(_PlayerWPTR.target.transform);
        // Zeroing both the controller speed and the rigidbody velocity stops the kart where it is
        // placed.
        _ObjPlayer.GetComponent<UnityStandardAssets.Vehicles.Car.CarController>().speed = 0.0f;                                
        _ObjPlayer.GetComponent<Rigidbody>().velocity = Vector3.zero;
	}
	private void ShowCriticalDistToTrack()
	{
		if(_PlayerWPTR  != null     && 
           _ObjPlayer != null)
        {
            if (_PlayerWPTR.isLongDist && !Player.isPlayerOnTrack)
            {
                LblTimerOut.enabled = true;
                _TimeSpent -= Time.deltaTime;
                SprtBackToTrack.enabled = true;
                // The "0" format rounds, so 2.6 seconds left displays as "3".
                LblTimerOut.text = _TimeSpent.ToString("0");

                if (_TimeSpent <= 0)
                {
                    _BackToTrack();
                    _TimeSpent = TIME_OUT_NOT_TRACK;
                }
            }
            else
            {
                SprtBackToTrack.color = Color.white;
                SprtBackToTrack.enabled = false;
                LblTimerOut.enabled = false;
                _TimeSpent = TIME_OUT_NOT_TRACK;
            }
        }
        else
        {
            SprtBackToTrack.ResetToBeginning();
            SprtBackToTrack.enabled = false;
            LblTimerOut.enabled = false;
            _TimeSpent = TIME_OUT_NOT_TRACK;
        }
	}
}
