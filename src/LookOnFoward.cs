/*
 * Points this object at the player's next checkpoint on sprint tracks, and hides the second arrow
 * on circle tracks. Start first collects the selected track's checkpoints into _TargetList, then
 * finds the player. Each frame, on sprint tracks, the object moves to the player and faces the
 * entry indexed by CheackPoint.NumberCheckPoint.
 */
using System.Collections.Generic;
using UnityEngine;

public class LookOnFoward  : MonoBehaviour
{
    public static int CountCheckPoints;
    public List<Transform> _CheackPointsOfTrack;
    public GameObject _DirectionalArrow3D;
    public GameObject _Arrow3D;
    public GameObject _Player;
    private int _CountCheakPoint;
    private List<Transform> _TargetList = new List<Transform>();
	// Use this for initialization
	void Start ()
	{
        FindCheckPoints();
        _Player = GameObject.FindWithTag("Player");
        // Publishes the number of checkpoint children, without the finish: with 4 children
        // _CountCheakPoint is 5, so CountCheckPoints is 4.
        CountCheckPoints = _CountCheakPoint - 1;
        if (TrackControl.Inst.ListTracks[MenuSelectControl.NumberSelectTrack].TypeTrack == TrackControl.TypeTrack_Circle)
        {
            _Arrow3D.SetActive(false);
        }
        else
        {
            _Arrow3D.SetActive(true);
        }
	}

	// Update is called once per frame
	void Update ()
	{
	    if(TrackControl.Inst.ListTracks[MenuSelectControl.NumberSelectTrack].TypeTrack==TrackControl.TypeTrack_Sprint)
	    {
            transform.position = _Player.transform.position;
            // The loop only reaches the entry whose index equals NumberCheckPoint, so an index
            // past the list leaves the rotation unchanged.
            for (int i = 0; i < _TargetList.Count; i++)
            {
                if(CheackPoint.NumberCheckPoint==i)
                {
                    if (_TargetList[i] != null)
                    {
                        transform.LookAt(_TargetList[i].transform.position);
                    }
                }
            }
	    }
	}
    private void FindCheckPoints()
    {
        int CountCheakPoint = 0;
        // Only the track at MenuSelectControl.NumberSelectTrack contributes children, in hierarchy
        // order.
        for (int k = 0; k < TrackControl.Inst.ListTracks.Length; k++)
        {
            if (k == MenuSelectControl.NumberSelectTrack)
            {
                foreach (Transform child in TrackControl.Inst.ListTracks[k].__CheakPoints.transform)
                {
                    _TargetList.Add(child);
                    CountCheakPoint++;
                }
            }
        }
        if (GameObject.FindWithTag("FinishTrack") != null)
        {
            // The finish goes last, so after every checkpoint the arrow aims at it.
            _TargetList.Add(GameObject.FindWithTag("FinishTrack").transform);
        }
        _CountCheakPoint = CountCheakPoint + 1;
    }
}
