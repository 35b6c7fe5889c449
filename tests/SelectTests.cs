/*
 * Checks the selection menu reached with Play.Select. It covers browsing karts, buying and
 * upgrading them for score, paint, stepping between the kart, upgrade and task screens, and the
 * track and task slides. Control is the live MenuSelectControl instance. Purchases, upgrades,
 * paint and slide choices are checked again after leaving and pressing Play once more, or after
 * Restart on the same file.
 */
using UnityEngine;
using Xunit;

public class SelectTests
{
    static MenuSelectControl Control { get { return MenuSelectControl.Inst; } }

    [Fact]
    public void BrowsingWrapsAroundAndShowsStatsLockAndButtons()
    {
        Play.Select("mylevel=3");
        // Going left from kart 0 wraps to kart 4, which at level 3 shows its stats but neither a
        // buy nor a select button.
        Play.Click("ScenaVibora.ArowLeft");
        Assert.Equal(4, ScenaVibora.NumberKart);
        Assert.Equal("180 Mp/h", Play.Text("LblMaxSpeed"));
        Assert.Equal("10", Play.Text("LblKartLevel"));
        Assert.Null(Play.Obj("BtnBuyKart"));
        Assert.Null(Play.Obj("BtnSelectKart"));

        // Two right arrows from 4 wrap through 0 to kart 1: unlocked, priced 2250, painted with
        // its ColorKart, with its engine bar at 105 over MAX_ENGINE.
        Play.Click("ScenaVibora.ArowRight");
        Play.Click("ScenaVibora.ArowRight");
        Assert.Equal(1, ScenaVibora.NumberKart);
        Assert.Null(Play.Obj("UIBlockKart"));
        Assert.Equal("2250", Play.Text("LblKartCost"));
        Assert.NotNull(Play.Obj("BtnBuyKart"));
        Assert.Equal(DataAboutKarts.Karts[1].ColorKart, GameObject.FindWithTag("PartKartForColor").GetComponent<Renderer>().material.color);
        Assert.Equal(105f / DataAboutKarts.MAX_ENGINE, Play.Obj("StatKartEngine").GetComponent<UISprite>().fillAmount, 3);

        // Kart 0 is already owned, so it shows select instead of buy.
        Play.Click("ScenaVibora.ArowLeft");
        Assert.NotNull(Play.Obj("BtnSelectKart"));
        Assert.Null(Play.Obj("BtnBuyKart"));
    }

    [Fact]
    public void BuyingAKartForScorePersistsAndTooLittleScorePulses()
    {
        // 2300 minus the 2250 price leaves 50, saved once back in the main menu, and the purchase
        // moves straight on to the upgrade step.
        Play.Select("mylevel=3", "score=2300");
        Play.Click("ScenaVibora.ArowRight");
        Play.Click("MenuSelectControl.ClickBuyKart");
        Assert.Equal(MenuSelectControl.enSelectMenuState.ModifKart, Control.StateMenu);
        Assert.Null(Play.Obj("BtnBuyKart"));
        Play.Click("MenuSelectControl.BackToMenuMethod");
        Play.Click("MenuSelectControl.BackToMenuMethod");
        Assert.Equal("50", Play.Saved("score"));

        Play.Click("FirstLaunch.ClickPlay");
        Play.Wait(0.1f);
        Assert.True(DataAboutKarts.Karts[1].isBuy);
        Assert.NotNull(Play.Obj("BtnSelectKart"));

        // With 50 left, kart 2 cannot be bought, and the score sprite pulses for under a second,
        // then returns to scale one.
        Play.Click("ScenaVibora.ArowRight");
        Play.Click("MenuSelectControl.ClickBuyKart");
        Assert.False(DataAboutKarts.Karts[2].isBuy);
        Assert.True(Play.Obj("SprtScore").GetComponent<TweenScale>().enabled);
        Play.Wait(1);
        Assert.False(Play.Obj("SprtScore").GetComponent<TweenScale>().enabled);
        Assert.Equal(Vector3.one, Play.Obj("SprtScore").transform.localScale);
    }

    [Fact]
    public void UpgradesCostScoreAndAreRestoredOnTheNextVisit()
    {
        Play.Select("score=1000");
        // Left then right comes back to kart 0, whose upgrades are open with BlockModif1 hidden.
        Play.Click("ScenaVibora.ArowLeft");
        Play.Click("ScenaVibora.ArowRight");
        Play.Click("MenuSelectControl.ClickNextStep");
        Assert.False(Play.Obj("BlockModif1").GetComponent<UISprite>().enabled);
        Play.Click("MenuSelectControl.ClickModifEngine");
        Play.Click("MenuSelectControl.ClickModifBoost");
        Play.Click("MenuSelectControl.ClickModifMass");
        // Three upgrades from 1000 leave 260, and the stats read 107, 1125 and 188 again after
        // leaving and coming back.
        Assert.Equal("260", Play.Text("LblScore"));
        Assert.Equal("107 Mp/h", Play.Text("LblMaxSpeedModif"));
        Play.Click("MenuSelectControl.BackToMenuMethod");
        Play.Click("MenuSelectControl.BackToMenuMethod");

        Play.Click("FirstLaunch.ClickPlay");
        DataAboutKarts.CharacteristicsKart stats = DataAboutKarts.Karts[0].CharacterKar;
        Assert.Equal(107f, stats.MaxSpeed);
        Assert.Equal(1125f, stats.FullTorqWheels);
        Assert.Equal(188f, stats.Downforce);
        Assert.Equal("260", Play.Text("LblScore"));
    }

    [Fact]
    public void PaintIsKeptAndRestored()
    {
        Play.Select();
        Play.Click("MenuSelectControl.ClickNextStep");
        // Colour 3 paints the tagged part blue, and after Restart both the kart's ColorKart and
        // the part are still blue.
        Play.Click("MenuSelectControl.ClickModifColor3");
        Assert.Equal(Color.blue, GameObject.FindWithTag("PartKartForColor").GetComponent<Renderer>().material.color);

        Play.Restart();
        Play.Click("FirstLaunch.ClickPlay");
        Assert.Equal(Color.blue, DataAboutKarts.Karts[0].ColorKart);
        Assert.Equal(Color.blue, GameObject.FindWithTag("PartKartForColor").GetComponent<Renderer>().material.color);
    }

    [Fact]
    public void StepsGoOneAtATimeBothWays()
    {
        Play.Select("score=40");
        // The steps go from the kart screen to upgrades and tasks and back one screen at a time,
        // and leaving for the race spends none of the 40.
        Play.Click("MenuSelectControl.ClickNextStep");
        Assert.Equal(MenuSelectControl.enSelectMenuState.ModifKart, Control.StateMenu);
        Play.Click("MenuSelectControl.ClickNextStep");
        Assert.Equal(MenuSelectControl.enSelectMenuState.SelectTasks, Control.StateMenu);
        Play.Click("MenuSelectControl.BackToMenuMethod");
        Assert.Equal(MenuSelectControl.enSelectMenuState.ModifKart, Control.StateMenu);
        Play.Click("MenuSelectControl.ClickNextStep");
        Play.Click("MenuSelectControl.ClickNextStep");
        Assert.NotNull(Play.Find<NGameMenu>());
        Assert.Equal("40", Play.Saved("score"));
    }

    [Fact]
    public void EachSlideKeepsItsTrackAndTaskAndTheHighlightsGlide()
    {
        Play.Select("mylevel=2");
        Play.Click("MenuSelectControl.ClickNextStep");
        Play.Click("MenuSelectControl.ClickNextStep");
        // At level 2 on slide 1, track 4 is picked, task 4 is refused so the task stays 0, and
        // task 2 sets 1, with the highlights on Track5 and Task2 a second later.
        Play.Click("TouchOnTrack.ClickOnTrack", "4");
        Play.Click("TouchOnObject.OnSelectTask4");
        Assert.Equal(0, MenuSelectControl.NumberSelectTask);
        Play.Click("TouchOnObject.OnSelectTask2");
        Assert.Equal(1, MenuSelectControl.NumberSelectTask);
        Play.Wait(1);
        Assert.Equal(Play.Obj("Track5").transform.position, GameObject.FindWithTag("backSelectTrack").transform.position);
        Assert.Equal(Play.Obj("Task2").transform.position, GameObject.FindWithTag("backSelectTask").transform.position);

        // A 200-pixel drag to the left moves to slide 2, where track 7 is picked.
        Program.Drag(500, 300, 300, 300);
        Play.Wait(0.5f);
        Assert.Equal(1, MenuSelectControl.IndexSwipe);
        Assert.NotNull(Play.Obj("Slide2"));
        Assert.Null(Play.Obj("Slide1"));
        Play.Click("TouchOnTrack.ClickOnTrack", "7");

        // Dragging right returns to slide 1 with its own track 4 and task 1, and a second right
        // drag moves the index to 2.
        Program.Drag(300, 300, 500, 300);
        Play.Wait(0.5f);
        Assert.Equal(0, MenuSelectControl.IndexSwipe);
        Assert.Equal(4, MenuSelectControl.NumberSelectTrack);
        Assert.Equal(1, MenuSelectControl.NumberSelectTask);
        Program.Drag(300, 300, 500, 300);
        Play.Wait(0.5f);
        Assert.Equal(2, MenuSelectControl.IndexSwipe);

        // After Restart the swipe index and each slide's track and task come back from the same
        // prefs file.
        Play.Restart();
        Play.Click("FirstLaunch.ClickPlay");
        Assert.Equal(2, MenuSelectControl.IndexSwipe);
        Assert.Equal(7, Control.ArrNumberTracks[1]);
        Assert.Equal(1, Control.ArrNumberTasks[0]);
    }
}
