/*
 * Drives the task buttons of the selection menu. Each OnSelectTask handler plays the click sound,
 * sets the static NumberSelect and isClick, and publishes the choice to MenuSelectControl. Every
 * task except the first is taken only if its LevelTask is at most the player's level. Tasks 1, 2
 * and 4 also store the choice per swipe page and save it through PlayerPrefsController. Update
 * then slides the object tagged backSelectTask toward UITask[NumberSelect], while the menu is in
 * SelectTasks, until it arrives.
 */
using UnityEngine;

public class TouchOnObject : MonoBehaviour
{
    public GameObject BackgroundSelect;
    public GameObject[] UITask;
    public AudioClip _AudioClick;
    /// <summary>
    /// This static value indexes UITask and is shared by every instance. For tasks 1, 2 and 4 it
    /// adds IndexSwipe*3, so each swipe page owns three consecutive UITask entries.
    /// </summary>
    public static int NumberSelect = 0;
    /// <summary>
    /// True while the highlight still has to move; Update sets it to false on arrival, and each
    /// accepted click sets it to true again.
    /// </summary>
    public static bool isClick;
    private int _LevelPlayer;

    void Start()
    {
        isClick = true;
        // In screenshot builds the level is fixed at 10 instead of read from saved prefs, so every
        // task with LevelTask up to 10 is selectable.
        if (AMConfigsParser.AMBuildParamsInside.build_type == "screenshot")
        {
            _LevelPlayer = 10;
        }
        else
        {
            _LevelPlayer = PlayerPrefsController.GetMyLevel(PlayerPrefsController.KeyPrefsMyLevel);
        }
    }

    void Update()
    {
        if (isClick)
        {
            if (MenuSelectControl.Inst.StateMenu == MenuSelectControl.enSelectMenuState.SelectTasks)
            {
                // Found by tag on every frame while the highlight is moving.
                BackgroundSelect = GameObject.FindWithTag("backSelectTask");

                if (BackgroundSelect != null)
                {
                    BackgroundSelect.SetActive(true);
                    // MoveTowards moves at most 0.08 units per frame, not scaled by time, so a gap
                    // of 0.4 closes in 5 frames.
                    BackgroundSelect.transform.position = Vector3.MoveTowards(BackgroundSelect.transform.position,
                                                                            UITask[NumberSelect].transform.position,
                                                                            0.08f);
                    // Within 0.001 units the highlight counts as arrived and Update stops moving
                    // it.
                    if (Vector3.Distance(BackgroundSelect.transform.position, UITask[NumberSelect].transform.position) <= 0.001f)
                    {
                        isClick = false;
                    }
                }
            }
        }
    }

    public void OnSelectTask1()
    {
        SoundPlayer.Instance.Play(_AudioClick, 1);
        // Task 1 has no level check.
        NumberSelect = DataTasksType.Task1 + MenuSelectControl.IndexSwipe * 3;
        isClick = true;
        MenuSelectControl.NumberSelectTask = DataTasksType.Task1;
        MenuSelectControl.Inst.ArrNumberTasks[MenuSelectControl.IndexSwipe] = MenuSelectControl.NumberSelectTask;
        // The task value is saved as a string under the key for the current swipe page.
        PlayerPrefsController.SavePositionInSelectTask(PlayerPrefsController.KeyPrefsSelectTrackTask[MenuSelectControl.IndexSwipe],
                                                        MenuSelectControl.NumberSelectTask.ToString());
    }

    public void OnSelectTask2()
    {
        // A locked task ignores the click entirely: there is no sound and no state change.
        if (DataTasksForRace.ListTasks[DataTasksType.Task2].LevelTask <= _LevelPlayer)
        {
            SoundPlayer.Instance.Play(_AudioClick, 1);
            NumberSelect = DataTasksType.Task2 + MenuSelectControl.IndexSwipe * 3;
            isClick = true;
            MenuSelectControl.NumberSelectTask = DataTasksType.Task2;
            MenuSelectControl.Inst.ArrNumberTasks[MenuSelectControl.IndexSwipe] = MenuSelectControl.NumberSelectTask;
            PlayerPrefsController.SavePositionInSelectTask(PlayerPrefsController.KeyPrefsSelectTrackTask[MenuSelectControl.IndexSwipe], 
                                                        MenuSelectControl.NumberSelectTask.ToString());
        }
    }

    public void OnSelectTask3()
    {
        if (DataTasksForRace.ListTasks[DataTasksType.Task3].LevelTask <= _LevelPlayer)
        {
            SoundPlayer.Instance.Play(_AudioClick, 1);
            // This handler only updates the static selection: NumberSelect gets the task value
            // with no page offset, and nothing is stored per page or saved.
            NumberSelect = DataTasksType.Task3;
            isClick = true;
            MenuSelectControl.NumberSelectTask = DataTasksType.Task3;
        }
    }
    public void OnSelectTask4()
    {
        if (DataTasksForRace.ListTasks[DataTasksType.Task4].LevelTask <= _LevelPlayer)
        {
            SoundPlayer.Instance.Play(_AudioClick, 1);
            // The in-page slot is the literal 2, so on swipe page 1 this selects UITask[5].
            NumberSelect = 2 + MenuSelectControl.IndexSwipe * 3;
            isClick = true;
            MenuSelectControl.NumberSelectTask = DataTasksType.Task4;
            MenuSelectControl.Inst.ArrNumberTasks[MenuSelectControl.IndexSwipe] = MenuSelectControl.NumberSelectTask;
            PlayerPrefsController.SavePositionInSelectTask(PlayerPrefsController.KeyPrefsSelectTrackTask[MenuSelectControl.IndexSwipe], 
                                                            MenuSelectControl.NumberSelectTask.ToString());
        }
    }

    public void OnSelectTask5()
    {
        if (DataTasksForRace.ListTasks[DataTasksType.Task5].LevelTask <= _LevelPlayer)
        {
            SoundPlayer.Instance.Play(_AudioClick, 1);
            NumberSelect = DataTasksType.Task5;
            isClick = true;
            MenuSelectControl.NumberSelectTask = DataTasksType.Task5;
        }
    }

    public void OnSelectTask6()
    {
        if (DataTasksForRace.ListTasks[DataTasksType.Task6].LevelTask <= _LevelPlayer)
        {
            SoundPlayer.Instance.Play(_AudioClick, 1);
            NumberSelect = DataTasksType.Task6;
            isClick = true;
            MenuSelectControl.NumberSelectTask = DataTasksType.Task6;
        }
    }
}
