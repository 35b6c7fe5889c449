/*
 * Shows the start tutorial for the detected platform and blocks player control through the static
 * isControlOnPlayer. On standalone it shows TutorMAC and hides the mobile controls. On iOS it
 * shows the mobile controls, scales them up after 0.5 s and back down after another 0.9 s.
 * ClickStartGame gives control back. On any other platform nothing here changes the flag.
 */
using UnityEngine;

public class TutorialControl : MonoBehaviour {

	/// <summary>
	/// This static flag is read elsewhere and keeps its value across scene loads.
	/// </summary>
	public static bool isControlOnPlayer;
	public GameObject TutorMAC;
	public GameObject []GUIMobile;

	void Start()
    {
	    ShowTutorial();
	}

	void Update()
    {
	
	}

    //Показывать туториалы
    void ShowTutorial()
    {
        //Мак обучение
        if (DetectGUIPlatform._Standalone)
        {
            isControlOnPlayer = false;//Выключить возможность управления игроком
            TutorMAC.SetActive(true);

            for (int i = 0; i < GUIMobile.Length; i++)
            {
                GUIMobile[i].SetActive(false);
            }
        }
        //Обучение iOS
        if (DetectGUIPlatform._iOS)
        {
            isControlOnPlayer = false;

            TutorMAC.SetActive(false);

            for (int i = 0; i < GUIMobile.Length; i++)
            {
                GUIMobile[i].SetActive(true);
            }
            // The timeline is: the forward scale starts at 0.5 s and the reverse at 1.4 s.
            Invoke("ShowAnimateiOSControl", 0.5f);
        }
    }

    void ShowAnimateiOSControl()
    {
        for(int i = 0; i < GUIMobile.Length; i++)
        {
            // Each mobile control needs a TweenScale component, or this line throws.
            GUIMobile[i].GetComponent<TweenScale>().enabled = true;
            GUIMobile[i].GetComponent<TweenScale>().PlayForward();
        }

        Invoke("OffAnimte", 0.9f);
    }

    void OffAnimte()
    {
        for (int i = 0; i < GUIMobile.Length; i++)
        {
            GUIMobile[i].GetComponent<TweenScale>().enabled = true;
            GUIMobile[i].GetComponent<TweenScale>().PlayReverse();
        }
    }

    //Нажата кнопка начать игру
    //Завершить показ туториалов и включить игровые события
    public void ClickStartGame()
    {
        // This is the only place in this file that sets the flag to true; on iOS TutorMAC is
        // already hidden.
        isControlOnPlayer = true;  
        TutorMAC.SetActive(false);
    }
}
