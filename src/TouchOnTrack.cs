/*
 * Drives the track buttons of the selection menu. ClickOnTrack maps a button position from 0 to 8
 * onto DataTracks.Track1 to Track9. It plays the click sound, sets the static NumberSelect and
 * isClick, publishes the track to MenuSelectControl, stores it for the current swipe page and
 * saves it through PlayerPrefsController. Update then slides the object tagged backSelectTrack
 * toward UITrack[NumberSelect] until it arrives. TrackControl later reads
 * MenuSelectControl.NumberSelectTrack to decide which track to activate.
 */
using UnityEngine;

public class TouchOnTrack : MonoBehaviour {

    /// <summary>
    /// The signature takes a track number, matching ClickOnTrack's parameter.
    /// </summary>
    public delegate void OnTouchTrack(int number_);

	/// <summary>
	/// This static value indexes UITrack directly with no swipe page offset, so UITrack needs an
	/// entry at every DataTracks value that can be chosen. Static values survive scene loads, so
	/// the last choice is kept.
	/// </summary>
	public static int NumberSelect = 0;
	/// <summary>
	/// This flag is separate from TouchOnObject.isClick, so the task and track highlights stop
	/// moving independently.
	/// </summary>
	public static bool isClick;
	public GameObject[] UITrack;
	public AudioClip _AudioClick;
	public TouchOnTrack.OnTouchTrack ClickTrack;

	GameObject BackgroundSelect;

	void Start () {
		// Setting it on Start makes the highlight travel to the current NumberSelect when the
		// scene loads.
		isClick = true;
	}

	void Update () {
		if (isClick)
		{
			// The track highlight moves only in the SelectTasks state, the same state the task
			// highlight uses.
			if (MenuSelectControl.Inst.StateMenu == MenuSelectControl.enSelectMenuState.SelectTasks)
			{
				BackgroundSelect = GameObject.FindWithTag("backSelectTrack");
				
				if (BackgroundSelect != null)
				{
					BackgroundSelect.SetActive(true);
					// The step is at most 0.08 units per frame and is not scaled by time.
					BackgroundSelect.transform.position = Vector3.MoveTowards(BackgroundSelect.transform.position,
					                                                          UITrack[NumberSelect].transform.position,
					                                                          0.08f);
					// Within 0.001 units the highlight counts as arrived and stops.
					if (Vector3.Distance(BackgroundSelect.transform.position, UITrack[NumberSelect].transform.position) <= 0.001f)
					{
						isClick = false;
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Any value outside 0 to 8 reaches default and changes nothing, with no sound.
	/// </summary>
	public void ClickOnTrack(int number_)
    {
		// Every case runs the same steps in the same order: sound, NumberSelect, isClick, publish,
		// per-page store, save. Only the DataTracks value differs between cases.
		switch (number_)
        {
            case 0 :
                {
                    SoundPlayer.Instance.Play(_AudioClick, 1);
                    NumberSelect = DataTracks.Track1;
                    isClick = true;
                    // TrackControl.ShowSelectTrack reads this value to choose which track group to
                    // activate.
                    MenuSelectControl.NumberSelectTrack = NumberSelect;

                    // ArrNumberTracks remembers one track per swipe page, indexed by IndexSwipe.
                    MenuSelectControl.Inst.ArrNumberTracks[MenuSelectControl.IndexSwipe] = NumberSelect;
                    // This uses the same per-page key array that TouchOnObject passes to
                    // SavePositionInSelectTask, but goes through the track method.
                    PlayerPrefsController.SavePositionInSelectTrack(PlayerPrefsController.KeyPrefsSelectTrackTask[MenuSelectControl.IndexSwipe],
                                                                   NumberSelect.ToString());
                }
                break;
                
			case 1 :
                {
                        SoundPlayer.Instance.Play(_AudioClick, 1);
                        NumberSelect = DataTracks.Track2;
                        isClick = true;
                        MenuSelectControl.NumberSelectTrack = NumberSelect;

                        MenuSelectControl.Inst.ArrNumberTracks[MenuSelectControl.IndexSwipe] = NumberSelect;
                        PlayerPrefsController.SavePositionInSelectTrack(PlayerPrefsController.KeyPrefsSelectTrackTask[MenuSelectControl.IndexSwipe],
                                                                       NumberSelect.ToString());
                }
                break;
                
			case 2 :
                {
                        SoundPlayer.Instance.Play(_AudioClick, 1);
                        NumberSelect = DataTracks.Track3;
                        isClick = true;
                        MenuSelectControl.NumberSelectTrack = NumberSelect;

                        MenuSelectControl.Inst.ArrNumberTracks[MenuSelectControl.IndexSwipe] = NumberSelect;
                        PlayerPrefsController.SavePositionInSelectTrack(PlayerPrefsController.KeyPrefsSelectTrackTask[MenuSelectControl.IndexSwipe],
                                                                        NumberSelect.ToString());
                }
                break;
                
			case 3 :
                {
                    SoundPlayer.Instance.Play(_AudioClick, 1);
                    NumberSelect = DataTracks.Track4;
                    isClick = true;
                    MenuSelectControl.NumberSelectTrack = NumberSelect;
                    MenuSelectControl.Inst.ArrNumberTracks[MenuSelectControl.IndexSwipe] = NumberSelect;
                    PlayerPrefsController.SavePositionInSelectTrack(PlayerPrefsController.KeyPrefsSelectTrackTask[MenuSelectControl.IndexSwipe],
                                                                    NumberSelect.ToString());
                }
                break;
                
			case 4 :
                {
                        SoundPlayer.Instance.Play(_AudioClick, 1);
                        NumberSelect = DataTracks.Track5;
                        isClick = true;
                        MenuSelectControl.NumberSelectTrack = NumberSelect;
                        MenuSelectControl.Inst.ArrNumberTracks[MenuSelectControl.IndexSwipe] = NumberSelect;
                        PlayerPrefsController.SavePositionInSelectTrack(PlayerPrefsController.KeyPrefsSelectTrackTask[MenuSelectControl.IndexSwipe],
                                                                        NumberSelect.ToString());
                }
                break;
                
			case 5 :
                {
                        SoundPlayer.Instance.Play(_AudioClick, 1);
                        NumberSelect = DataTracks.Track6;
                        isClick = true;
                        MenuSelectControl.NumberSelectTrack = NumberSelect;

                        MenuSelectControl.Inst.ArrNumberTracks[MenuSelectControl.IndexSwipe] = NumberSelect;
                        PlayerPrefsController.SavePositionInSelectTrack(PlayerPrefsController.KeyPrefsSelectTrackTask[MenuSelectControl.IndexSwipe],
                                                                        NumberSelect.ToString());
                }
                break;

            // Cases 6 to 8 follow the same pattern for Track7 to Track9, so UITrack must reach
            // those indices as well.
            case 6 :
                {
                    SoundPlayer.Instance.Play(_AudioClick, 1);
                    NumberSelect = DataTracks.Track7;
                    isClick = true;
                    MenuSelectControl.NumberSelectTrack = NumberSelect;

                    MenuSelectControl.Inst.ArrNumberTracks[MenuSelectControl.IndexSwipe] = NumberSelect;
                    PlayerPrefsController.SavePositionInSelectTrack(PlayerPrefsController.KeyPrefsSelectTrackTask[MenuSelectControl.IndexSwipe],
                                                                    NumberSelect.ToString());
                }
                break;

            case 7 :
                {
                    SoundPlayer.Instance.Play(_AudioClick, 1);
                    NumberSelect = DataTracks.Track8;
                    isClick = true;
                    MenuSelectControl.NumberSelectTrack = NumberSelect;

                    MenuSelectControl.Inst.ArrNumberTracks[MenuSelectControl.IndexSwipe] = NumberSelect;
                    PlayerPrefsController.SavePositionInSelectTrack(PlayerPrefsController.KeyPrefsSelectTrackTask[MenuSelectControl.IndexSwipe],
                                                                    NumberSelect.ToString());
                }
                break;

            case 8 :
                {
                    SoundPlayer.Instance.Play(_AudioClick, 1);
                    NumberSelect = DataTracks.Track9;
                    isClick = true;
                    MenuSelectControl.NumberSelectTrack = NumberSelect;

                    MenuSelectControl.Inst.ArrNumberTracks[MenuSelectControl.IndexSwipe] = NumberSelect;
                    PlayerPrefsController.SavePositionInSelectTrack(PlayerPrefsController.KeyPrefsSelectTrackTask[MenuSelectControl.IndexSwipe],
                                                                    NumberSelect.ToString());
                }
                break;

		    default : break;
        }
	}
}
