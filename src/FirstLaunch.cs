using UnityEngine;

public class FirstLaunch : MonoBehaviour 
{
	public GameObject _BtnExit;

	void Start () 
	{	
	
	}
	
	void Update () 
	{
		// Activated again every frame, so hiding it elsewhere lasts only until the next Update.
		_BtnExit.SetActive(true);
	}

	public void ClickPlay()
	{
		// Tutorial only while the first-launch key is missing and the build type is not
		// "screenshot".
		if(!PlayerPrefs.HasKey(PlayerPrefsController.KeyPrefsFirstLaunch) && AMConfigsParser.AMBuildParamsInside.build_type != "screenshot")
		{   //Если не запускали первый раз игру, запускаем обучение
			ScenaVibora.NumberKart = 0;
			MenuSelectControl.NumberSelectTask = 0;	//если первый раз, то будем "просто кататься"
			
			//Валим в Loading
			CustomLevelLoader.LoadLevel("game");

		}else{	//Загружаем обычные меню ...
				   
			CustomLevelLoader.LoadLevel("SelectMenu");
		}		

	}

}
