/*
 * Shows a daily bonus of 115 points half a second after the menu starts, when the saved bonus day
 * is non-zero, and saves that amount through the score key. The reveal is a timed chain: first the
 * widget's scale tween, then after 0.6 s the bonus sprite grows, and 1.1 s later it shrinks back.
 * Entering the settings menu hides the widget each frame.
 */
using UnityEngine;

public class DailyBonus : MonoBehaviour
{
    const int BONUS_DAILY = 115;

    public GameObject WidgtBonus;
    public UISprite Bonus;
    public UILabel LblScorePlayer,LblScore;
    public Transform ToTarget;

	void Start ()
   {
       Invoke("DetectBonusOfPlayer",0.5f);
       
	}
	
	void Update ()
    {
        if (NMenu.Instance.State == NMenu.NMenuState.Settings)
        {
            WidgtBonus.SetActive(false);
        }
	}

    void DetectBonusOfPlayer()
    {
        int bonusDay;
        bonusDay = PlayerPrefsController.GetDailyBonus_day(PlayerPrefsController.KeyPrefsDailyBonus);
        if (bonusDay != 0)
        {
            LblScore.text = "+" + BONUS_DAILY.ToString();
            WidgtBonus.SetActive(true);
            WidgtBonus.GetComponent<TweenScale>().enabled = true;
            Invoke("EnableAnimateBonus", 0.6f);

            PlayerPrefsController.SaveScore(PlayerPrefsController.KeyPrefsScore, BONUS_DAILY);
        }
    }
    void EnableAnimateBonus()
    {
        Bonus.GetComponent<TweenScale>().enabled = true;
        Bonus.GetComponent<TweenScale>().PlayForward();
        Invoke("OffAnim", 1.1f);
    }

    void OffAnim()
    {
        Bonus.GetComponent<TweenScale>().PlayReverse();
    }
    public void ClickOffAnim()
    { 
        WidgtBonus.SetActive(false);
    }
}
