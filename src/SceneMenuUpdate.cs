/*
 * Menu panel that shows the stored score and time, switches the NMenu state and toggles sound.
 * Each sound button hides itself and shows its counterpart.
 */
using UnityEngine;

public class SceneMenuUpdate : MonoBehaviour
{	
	public GameObject ExitB;
	public GameObject BackB;
	public GameObject PlayB;
	public GameObject SettingsB;
	public GameObject SoundEnB,SoundDisB;
	public GameObject MusicEnB,MusicDisB;

	public Transform BT;
	public Transform ET;
		
	public UILabel Scor;
	public UILabel Tim;
	
	void Start () 
	{
		// Reads "Score" and "Time" directly, not through PlayerPrefsController. Missing keys read
		// as 0.
		Scor.text = PlayerPrefs.GetInt("Score").ToString();
		// "00.00" pads and rounds, so 5.5 displays as "05.50".
		Tim.text = PlayerPrefs.GetFloat("Time").ToString("00.00");
		// The enable button is shown only while sound is off, and the disable button only while it
		// is on.
		SoundEnB.SetActive(!UserSettings.SoundEnabled);
		SoundDisB.SetActive(UserSettings.SoundEnabled);
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
	
	public void SettingsMethod()
	{
		NMenu.Instance.State = NMenu.NMenuState.Settings;
	}
	
	public void BackMethod()
	{
		NMenu.Instance.State = NMenu.NMenuState.Main;
	}
	
	public void SoundEnabledMethod()
	{
		UserSettings.SoundEnabled = true;
		SoundEnB.SetActive(false);
		SoundDisB.SetActive(true);
	}
	
	public void SoundDisabledMethod()
	{
		UserSettings.SoundEnabled = false;
		SoundDisB.SetActive(false);
		SoundEnB.SetActive(true);
	}
	
	public void MusicEnabledMethod()
	{
	}
	
	public void MusicDisabledMethod()
	{
	}
}
