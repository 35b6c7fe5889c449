using UnityEngine;

/// <summary>
/// State of the main menu: the main screen or the settings screen.
/// </summary>
public class NMenu : MonoBehaviour
{
    public enum NMenuState
    {
        Main,
        Settings
    }

    public static NMenu Instance;
    public NMenuState State = NMenuState.Main;

    void Awake()
    {
        Instance = this;
    }
}
