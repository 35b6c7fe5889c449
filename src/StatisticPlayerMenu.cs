/*
 * Fills the player statistics panel: level and level progress once in Start, and the score label
 * every frame.
 */
using UnityEngine;

public class StatisticPlayerMenu : MonoBehaviour
{	
	public UILabel LblScore_iOS;
	public UILabel LblScore_MAC;
	
	public UILabel LblLevelPlayer;
	
	public UISprite ProgressLevel;

	// Use this for initialization
	void Start ()
	{				
        // A "screenshot" build shows a fixed level "10" and an empty bar instead of the stored
        // values.
        if (AMConfigsParser.AMBuildParamsInside.build_type == "screenshot")
        {
            LblLevelPlayer.text = "10";
			ProgressLevel.fillAmount = 0;
        }
        else
        {		
            LblLevelPlayer.text = PlayerPrefsController.GetMyLevel(PlayerPrefsController.KeyPrefsMyLevel).ToString();
            // fillAmount is read as stored; when nothing is saved, the default 0 leaves the bar
            // empty.
            ProgressLevel.fillAmount = PlayerPrefsController.LoadFloatValue(PlayerPrefsController.KeyPrefsProgressToLevel);
        }							
	}
	
	// Update is called once per frame
	void Update ()
	{   
		// Re-reads PlayerPrefs every frame, so purchases and rewards show up without a refresh
		// call.
		LblScore_iOS.text = PlayerPrefsController.LoadIntValue(PlayerPrefsController.KeyPrefsScore).ToString();                        
	}	    
}
