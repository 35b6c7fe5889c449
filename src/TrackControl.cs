/*
 * Describes each track and, at Start, sets up the one chosen in the menu. It turns on only that
 * track's object group and points the player kart's waypoint tracker at that group's circuit. It
 * moves the kart to the group's RespPlayer child, puts the camera there and turns the kart toward
 * the StartTrack object. The player kart comes from GUIController's kart list at index
 * ScenaVibora.NumberKart.
 */
using UnityEngine;

[System.Serializable]
public class DataTrack
{
    public string NameField = "Track";
    public GameObject __ArrTracks;
    public GameObject __TriggerWinLose;
    public GameObject __CheakPoints;
    public string TypeTrack;//Тип трассы (круговая или спринт)
    public int CountLap;//Кол-во кргов допустимых для круговой трассы
    //миссии призы
    public GameObject[] ObjMission_Boxes;
    public GameObject[] ObjMission_Bonuses;
}

public class TrackControl : MonoBehaviour
{
    public static TrackControl Inst;//Static inctant
    public static string TypeTrack_Sprint = "sprint";
    public static string TypeTrack_Circle = "circle";
    public DataTrack[] ListTracks;//Список трасс с состоянием
    public GameObject _MainCamera;

    UnityStandardAssets.Utility.WaypointProgressTracker _PlayerWPTR;
    GameObject _ObjPlayer;

	void Awake () {
        // Set in Awake, before any Start runs, so other components can reach the instance from
        // their Start; if several exist, the last one to wake wins.
        Inst = this;
	}

    void Start()
    {
        _PlayerWPTR = GUIController.GetMassModelOfKarts()[ScenaVibora.NumberKart].
            GetComponent<UnityStandardAssets.Utility.WaypointProgressTracker>();
        _ObjPlayer = GUIController.GetMassModelOfKarts()[ScenaVibora.NumberKart];

        ShowSelectTrack();
    }

	void Update () {
	
	}

    //Включить только выбранный и отключить остальные массивы трасс
    void ShowSelectTrack()
    {
        // A selection below 0 or at or beyond ListTracks.Length skips everything: no group is
        // activated, and neither the player nor the camera moves.
        if (MenuSelectControl.NumberSelectTrack >= 0 && MenuSelectControl.NumberSelectTrack < ListTracks.Length)
        {
            for (int i = 0; i < ListTracks.Length; i++)
            {
                if (i == MenuSelectControl.NumberSelectTrack)
                {
                    ListTracks[MenuSelectControl.NumberSelectTrack].__ArrTracks.SetActive(true);
                }
                else
                {
                    ListTracks[i].__ArrTracks.SetActive(false);
                }
            }

            //Указать игроку свою точку маршрута от выбранной трассы
            _PlayerWPTR.circuit = ListTracks[MenuSelectControl.NumberSelectTrack].
                __ArrTracks.GetComponentInChildren<UnityStandardAssets.Utility.WaypointCircuit>();

            _ObjPlayer.transform.position = ListTracks[MenuSelectControl.NumberSelectTrack].
                __ArrTracks.GetComponent<Transform>().Find("RespPlayer").position;

            // The camera is placed exactly at the kart's position.
            _MainCamera.transform.position = _ObjPlayer.transform.position;
            // FindWithTag returns only active objects, and the other track groups were just
            // deactivated, so their StartTrack objects are not matched.
            _ObjPlayer.transform.LookAt(GameObject.FindWithTag("StartTrack").transform.position);
        }
    }

    //Получить список трасс
    public DataTrack[] GetArrTracks()
    {
        // The array itself is returned, so changes made by callers affect ListTracks.
        return ListTracks;
    }

    //Получить блок WIN_LOSE от выбранной трассы
    public GameObject GetArr_triggWinLose(int index)
    {
        // The index is not checked here and must be within ListTracks.
        return ListTracks[index].__TriggerWinLose;
    }
}
