using UnityEngine;

public class DetectGUIPlatform : MonoBehaviour 
{
	public GameObject BtnBack_MAC, BtnBack_iOS;
	public GameObject BtnBuyKart_MAC, BtnBuyKart_iOS;
	public GameObject BtnSelectKart_MAC, BtnSelectKart_iOS;
	

	/// <summary>
	/// Static, so other scripts can read the chosen layout after this Awake has run.
	/// </summary>
	public static bool _Standalone, _iOS;

	/// <summary>
	/// Flags are set in Awake so they are ready when Start calls DetectGUI.
	/// </summary>
	void Awake () 
	{
		GetCurrentPlatform();
	}

	// Use this for initialization
	void Start ()
	{	
		DetectGUI();
	}	
	
	// Update is called once per frame
	void Update ()
	{
	
	}

	void DetectGUI()
	{
		// Standalone is checked first and wins if both are true; if neither is true, the buttons
		// stay as placed in the scene.
		if(_Standalone)
		{	//отображает только под MAC(или на других платформах)
			BtnBack_MAC.SetActive(true);
			BtnBack_iOS.SetActive(false);

			BtnBuyKart_iOS.SetActive(false);
			BtnBuyKart_MAC.SetActive(true);

			BtnSelectKart_iOS.SetActive(false);
			BtnSelectKart_MAC.SetActive(true);
		}else
		if(_iOS)
		{	//отображает toollbar под iOS
			BtnBack_MAC.SetActive(false);
			BtnBack_iOS.SetActive(true);

			BtnBuyKart_iOS.SetActive(true);
			BtnBuyKart_MAC.SetActive(false);

			BtnSelectKart_iOS.SetActive(true);
			BtnSelectKart_MAC.SetActive(false);
		}
	}
	
	void GetCurrentPlatform()
	{
		// The iOS layout is chosen whatever platform actually runs.
		_Standalone = false;
		_iOS = true;
	}
}
