using UnityEngine;

/// <summary>
/// State of the race screen. It starts in Hide and enters Game once the tutorial's start button has
/// handed control to the player. Pause stops time until resume; win and loss end the race.
/// </summary>
public class NGameMenu : MonoBehaviour
{
    public enum NGameMenuState
    {
        Hide,
        Game,
        Pause,
        Win,
        Loss
    }

    public static NGameMenu Instance;
    public NGameMenuState State = NGameMenuState.Hide;

    public GameObject WdgtPause;
    public GameObject WdgtLoss;

    void Awake()
    {
        Instance = this;
    }

    void LateUpdate()
    {
        // Resume goes back to Hide, so every Update sees Hide for a frame before the race goes on.
        if (State == NGameMenuState.Hide && TutorialControl.isControlOnPlayer)
        {
            State = NGameMenuState.Game;
        }
    }

    public void OnWon()
    {
        State = NGameMenuState.Win;
    }

    public void OnLost()
    {
        State = NGameMenuState.Loss;
        WdgtLoss.SetActive(true);
    }

    public void ClickPause()
    {
        if (State == NGameMenuState.Game)
        {
            State = NGameMenuState.Pause;
            WdgtPause.SetActive(true);
            Time.timeScale = 0;
        }
    }

    public void ClickResume()
    {
        if (State == NGameMenuState.Pause)
        {
            State = NGameMenuState.Hide;
            WdgtPause.SetActive(false);
            Time.timeScale = 1;
        }
    }

    //Выход в меню выбора, с экрана паузы или проигрыша
    public void ClickExit()
    {
        Time.timeScale = 1;
        CustomLevelLoader.LoadLevel("SelectMenu");
    }
}
