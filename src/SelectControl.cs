/*
 * Lets the player choose control type 1 or 2. The choice moves a highlight sprite onto the chosen
 * option and is saved through PlayerPrefsController. Start restores the saved type, which defaults
 * to 1.
 */
using UnityEngine;

public class SelectControl : MonoBehaviour
{
	public GameObject SprtBackSelectControl;
	
	public GameObject WdgtControl;
	
	public Transform TypeContr1;
	public Transform TypeContr2;
	
	
	/// <summary>
	/// Static, so other scripts can read the current control type.
	/// </summary>
	public static int NumberControl = 1;
	// Use this for initialization
	void Start ()
	{
		NumberControl = PlayerPrefsController.GetTypeControl(PlayerPrefsController.KeyPrefsSettingControl);
		
		// Stored values other than 1 or 2 leave the highlight where it is.
		if (NumberControl == 1)
		{
			SelectControl1(TypeContr1);
		}
		if (NumberControl == 2)
		{
			SelectControl2(TypeContr2);
		}		
	}
	
	// Update is called once per frame
	void Update ()
	{																
		// The widget stays visible only while the game is paused and it is already active. In
		// every other state it is hidden each frame.
		if (NGameMenu.Instance.State == NGameMenu.NGameMenuState.Pause && WdgtControl.activeSelf)
		{
			WdgtControl.SetActive(true);		
		}
		else
		{
			WdgtControl.SetActive(false);		
		}
	}
	
	public void SelectControl1(Transform pos)
	{			        		        
        SprtBackSelectControl.transform.position = pos.position;
		NumberControl = 1;
		PlayerPrefsController.SaveTypeControl(PlayerPrefsController.KeyPrefsSettingControl, NumberControl);		
	}
	
	public void SelectControl2(Transform pos)
	{	  		        		        
        SprtBackSelectControl.transform.position = pos.position;
		NumberControl = 2;
		PlayerPrefsController.SaveTypeControl(PlayerPrefsController.KeyPrefsSettingControl, NumberControl);		
	}
	
	/// <summary>
	/// Toggles the widget. Because of Update, the toggle only lasts while the game is paused.
	/// </summary>
	public void ClickSettingControl()
	{						
		if (!WdgtControl.activeSelf)
		{			
			WdgtControl.SetActive(true);
		}
		else
		{			
			WdgtControl.SetActive(false);
		}
	}
}
