/*
 * Each frame, hides the level and score widgets and the exit button while the menu is in Settings,
 * and shows them otherwise.
 */
using UnityEngine;

public class MenuAnimation : MonoBehaviour
{
    public GameObject BExit;
    public GameObject WidgtLevel;
    public GameObject WidgtScore;
	// Use this for initialization
	void Start ()
	{
	}

	// Update is called once per frame
	void Update ()
	{
	    if (NMenu.Instance.State == NMenu.NMenuState.Settings)
	    {
            WidgtLevel.SetActive(false);
            WidgtScore.SetActive(false);
            BExit.SetActive(false);
	    }
	    else
	    {
            WidgtLevel.SetActive(true);
            WidgtScore.SetActive(true);
            BExit.SetActive(true);          
	    }

	}

    public void ButtonExitAnim()
    {
        // Needs a TweenPosition component on BExit.
        BExit.GetComponent<TweenPosition>().PlayForward();
    }
}
