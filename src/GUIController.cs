/*
 * Drives the race HUD. Start picks the track-type badge and the mission icon, shows only the
 * chosen kart, aims the camera at it, shares the kart array statically and finds the 3D panels by
 * tag. While the game state is Game, Update and LateUpdate refresh the checkpoint, score, mission
 * bar and speed text, and run task-specific feedback. Each bonus or penalty flash plays tweens
 * forward and uses Invoke to reverse them 0.35 seconds later. On Loss it hides every control
 * group.
 */
using UnityEngine;

public class GUIController : MonoBehaviour {

	/// <summary>
	/// Null until Start copies ListKarts into it; other scripts read it through
	/// GetMassModelOfKarts, so they need this Start to have run first.
	/// </summary>
	public static GameObject[] ListKartsModels;
	/// <summary>
	/// Set in Awake, so other scripts can reach it from their own Start.
	/// </summary>
	public static GUIController Inst;

	public TextMesh TxtSpeedMetr;
	public TextMesh TxtScore;
	public UILabel LblCheckPoint;
	public UILabel LblScores;
	public UILabel LblPlusScores;
	public UISprite SprtPlusScore;
	public UISprite SprtForegionMission;
	public UISprite IconProgress;
	/// <summary>
	/// Index 1 is shown for circle tracks and index 0 for every other track type.
	/// </summary>
	public GameObject[] SprtCurrTypeTrack;


	public GameObject _Camera;
	public GameObject _Panel3DSpeed;
	public GameObject _Panel3DScore;
	public GameObject _MessageToPlayer;
	public UILabel __MessageToPlayer;



	public GameObject[] ListKarts;
	public GameObject[] ListSprtIconMissions;

	public GameObject MultiCamera;
	public GameObject[] _TypeControls;
	private bool isSprintTrack;

	void Awake () 
	{

		Inst = this;

	}

	void FindPanelTxt()
	{
		_Panel3DSpeed = GameObject.FindWithTag ("PanelShowSpeed"); 
		_Panel3DScore = GameObject.FindWithTag ("PanelShowScore"); 
	}

	void Start () 
	{

		// A circle track shows badge 1 and clears isSprintTrack; any other type counts as a sprint
		// track.
		if (TrackControl.Inst.ListTracks [MenuSelectControl.NumberSelectTrack].TypeTrack == TrackControl.TypeTrack_Circle) 
		{
			SprtCurrTypeTrack [1].SetActive (true);
			SprtCurrTypeTrack [0].SetActive (false);

			isSprintTrack = false;
		} 
		else
		{
			SprtCurrTypeTrack [1].SetActive (false);
			SprtCurrTypeTrack [0].SetActive (true);

			isSprintTrack = true;
		}


		// Tasks with an empty slot show no icon, but the task number must still be inside the
		// array.
		if (ListSprtIconMissions [MenuSelectControl.NumberSelectTask] != null) 
		{
			ListSprtIconMissions [MenuSelectControl.NumberSelectTask].SetActive (true);
		}

		ShowSelectKart ();
		ListKartsModels = ListKarts;
		// Both panels must exist with these tags, since LateUpdate reads the speed panel every
		// frame.
		FindPanelTxt ();

	}




	
	void LateUpdate () 
	{
		
		if (NGameMenu.Instance.State == NGameMenu.NGameMenuState.Game) 
		{
		
			// The rotation is taken from the text's old position before it moves to the panel.
			// Pointing forward away from the camera leaves the text readable from it.
			TxtSpeedMetr.GetComponentInChildren<TextMesh>().text = Player._Speed.ToString();

			TxtSpeedMetr.transform.rotation = Quaternion.LookRotation(TxtSpeedMetr.transform.position - _Camera.transform.position);
			TxtSpeedMetr.transform.position = _Panel3DSpeed.transform.position;
		}
	}


	void Update ()  
	{
		if (NGameMenu.Instance.State == NGameMenu.NGameMenuState.Game) 
		{

			
			// For example, 3 checkpoints passed out of 10 shows "3 / 10".
			LblCheckPoint.text = Player.CPScore.ToString() + " / " + Player.CountPoints.ToString();
			SprtForegionMission.fillAmount = MissionControl.AmountMission;
			LblScores.text  = Player.Score.ToString();

			// These tasks blink the progress icon when the mission bar is low. Task6 also gets
			// the off-track feedback.
			if (MenuSelectControl.NumberSelectTask == DataTasksType.Task1 || MenuSelectControl.NumberSelectTask == DataTasksType.Task3 || MenuSelectControl.NumberSelectTask == DataTasksType.Task5 || MenuSelectControl.NumberSelectTask == DataTasksType.Task6) {
				ShowCriticalValue();
			}

			// Task2 and Task4 both depend on Player.isPlusBonus. While it stays true, every frame
			// restarts the tweens and queues another reversal, until OffShowPlusBonus clears the
			// flag.
			if (MenuSelectControl.NumberSelectTask == DataTasksType.Task2) {
				ShowPlusBonus ();
				ShowMessageToPlayer("+5");
			}

			if (MenuSelectControl.NumberSelectTask == DataTasksType.Task4) {
				ShowPlusBonus();
				// For example, a ScoreModification of 2 shows "+6".
				ShowMessageToPlayer("+"+(Player.ScoreModification * 3).ToString());
			}

			if (MenuSelectControl.NumberSelectTask == DataTasksType.Task6) {
				ShowMinusBonus();
			}
		}

		// Loss hides every control group in _TypeControls, whatever control type was in use.
		if (NGameMenu.Instance.State == NGameMenu.NGameMenuState.Loss) 
		{
			for (int i = 0; i < _TypeControls.Length; i++) 
			{
				_TypeControls[i].SetActive(false);
			}
		}

	}





	void ShowMessageToPlayer(string value_)
	{
			// Update calls ShowPlusBonus just before this, but the flag is only cleared after the
			// 0.35 second delay, so the message still shows here.
			if (Player.isPlusBonus) 
			{
				_MessageToPlayer.SetActive(true);
				__MessageToPlayer.GetComponent<TweenPosition>().enabled = true;
				__MessageToPlayer.text = value_;
				__MessageToPlayer.GetComponent<TweenPosition>().PlayForward();

				Invoke("OffShowMessageToPlayer", 0.35f);
			}
	}

	void OffShowMessageToPlayer()
	{
		__MessageToPlayer.GetComponent<TweenPosition>().PlayReverse();
		_MessageToPlayer.SetActive(false);
	}




	void ShowCriticalValue ()  
	{ 
		// A fill of 0.05 makes the icon blink. A fill of 0.1 stops the blink and resets the icon
		// to white, so no tinted colour is left behind.
		if (SprtForegionMission.fillAmount <= 0.08f) 
		{
			IconProgress.GetComponent<TweenColor> ().enabled = true;
		} 
		else 
		{
			IconProgress.GetComponent<TweenColor> ().enabled = false;
			IconProgress.color = Color.white;
		}
	}

	void ShowMinusBonus()
	{

		// Runs every frame while the kart is off the track, so each frame queues another reversal.
		if(!Player.isPlayerOnTrack)
		{
			SprtForegionMission.GetComponent<TweenColor>().enabled = true;
			SprtForegionMission.GetComponent<TweenColor>().PlayForward();

			ListSprtIconMissions[MenuSelectControl.NumberSelectTask].GetComponent<TweenScale>().enabled = true;
			ListSprtIconMissions[MenuSelectControl.NumberSelectTask].GetComponent<TweenScale>().PlayForward();
			
			Invoke("OffShowMinusBonus", 0.35f);
		}
	}
	
	void OffShowMinusBonus()
	{
		ListSprtIconMissions[MenuSelectControl.NumberSelectTask].GetComponent<TweenScale>().PlayReverse();
		SprtForegionMission.GetComponent<TweenColor>().PlayReverse();
	}


	void ShowPlusBonus ()  
	{
		if (Player.isPlusBonus) 
		{
			SprtForegionMission.GetComponent<TweenColor>().enabled = true;
			SprtForegionMission.GetComponent<TweenColor>().PlayForward();

			ListSprtIconMissions[MenuSelectControl.NumberSelectTask].GetComponent<TweenScale>().enabled = true;
			ListSprtIconMissions[MenuSelectControl.NumberSelectTask].GetComponent<TweenScale>().PlayForward();

			Invoke("OffShowPlusBonus", 0.35f);
		}
	}

	void OffShowPlusBonus()
	{
		ListSprtIconMissions[MenuSelectControl.NumberSelectTask].GetComponent<TweenScale>().PlayReverse();
		SprtForegionMission.GetComponent<TweenColor>().PlayReverse();
		
		// Clearing the flag here ends both the bar flash and the message for the frames that
		// follow.
		Player.isPlusBonus = false;
	}



	void ShowSelectKart () 
	{
		// Only the kart at ScenaVibora.NumberKart stays active and becomes the camera target. An
		// index outside the array leaves every kart hidden.
		for (int i = 0; i < ListKarts.Length; i++) 
		{
			if(ScenaVibora.NumberKart == i)
			{
				ListKarts[i].SetActive(true);
				MultiCamera.GetComponent<UnityStandardAssets.Cameras.AutoCam>().SetTarget(ListKarts[i].transform);
				

			}
			else
			{
				ListKarts[i].SetActive(false);
			}
		}


	}

	public void BackOnTrack ()  
	{
			ListKarts[ScenaVibora.NumberKart].GetComponent<Player>().ObratnoNaTrassy();
	}

	public static GameObject[] GetMassModelOfKarts()
	{
		return ListKartsModels;
	}
	

	/// <summary>
	/// The label and icon animate at once. At 0.2 seconds the fade starts, and at 0.39 seconds
	/// every tween resets and the label hides.
	/// </summary>
	public void ShowPlusScores(int score_)
	{
		LblPlusScores.enabled = true;
		LblPlusScores.text = "+"+score_.ToString();
		LblPlusScores.GetComponent<TweenPosition>().PlayForward();
		SprtPlusScore.GetComponent<TweenScale>().PlayForward();
		Invoke("ShowAlphaPlusScores", 0.2f);
	}

	void ShowAlphaPlusScores()
	{
		LblPlusScores.GetComponent<TweenAlpha> ().PlayForward ();
		Invoke("OffPlusScores", 0.19f);
	}

	void OffPlusScores()
	{
		LblPlusScores.GetComponent<TweenPosition>().ResetToBeginning();
		LblPlusScores.GetComponent<TweenAlpha> ().ResetToBeginning ();
		SprtPlusScore.GetComponent<TweenScale>().ResetToBeginning();

		LblPlusScores.enabled = false;
	}
}
