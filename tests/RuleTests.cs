/*
 * Checks the rules behind saved prefs, colour parsing, upgrades, swipes, checkpoints, the last
 * task and mission loss. It calls PlayerPrefsController and menu code directly or drives them
 * through the Play helper. Values are read back through PlayerPrefs or, after Restart, from the
 * same prefs file. Lost runs a race on track 0 up to a mission's loss condition and checks the
 * loss screen.
 */
using System.Globalization;
using System.Threading;
using UnityEngine;
using Xunit;

public class RuleTests
{
    [Fact]
    public void TaggedValuesReplaceInsideTheirTagPrependMissingOnesAndSurviveAReload()
    {
        Play.Start();
        // Worked example: engine 107 gives "<engine>107</engine>", mass 188 is put in front, and
        // engine 119 then replaces 107 inside its own tag.
        string key = PlayerPrefsController.KeyPrefsModifKart[0];
        PlayerPrefsController.SaveModificationKart_engine(key, "107");
        PlayerPrefsController.SaveModificationKart_mass(key, "188");
        PlayerPrefsController.SaveModificationKart_engine(key, "119");
        Assert.Equal("<mass>188</mass><engine>119</engine>", PlayerPrefs.GetString(key));

        Play.Restart();
        Assert.Equal(119f, PlayerPrefsController.GetModifEngine(key));
        Assert.Equal(188f, PlayerPrefsController.GetModifMass(key));
        // A tag that was never saved reads as -1.
        Assert.Equal(-1f, PlayerPrefsController.GetModifBoost(key));
    }

    [Fact]
    public void StringRGBAtoCOLORReadsBothDecimalMarksAndTheEmptyString()
    {
        Play.Start();
        var control = new GameObject("select").AddComponent<MenuSelectControl>();
        var colour = new Color(1f, 0.5f, 0f, 1f);
        // Color.ToString in the current culture must parse back to the same colour, and the empty
        // string must give white.
        Assert.Equal(colour, control.StringRGBAtoCOLOR(colour.ToString()));
        Assert.Equal(Color.white, control.StringRGBAtoCOLOR(string.Empty));

        CultureInfo before = Thread.CurrentThread.CurrentCulture;
        // A cloned invariant culture with comma decimals and dot grouping makes Color.ToString
        // write "1,000, 0,500", so the parser must tell decimal commas from separators, and the
        // culture is put back in finally.
        var comma = (CultureInfo)CultureInfo.InvariantCulture.Clone();
        comma.NumberFormat.NumberDecimalSeparator = ",";
        comma.NumberFormat.NumberGroupSeparator = ".";
        Thread.CurrentThread.CurrentCulture = comma;
        try
        {
            Assert.Equal("RGBA(1,000, 0,500, 0,000, 1,000)", colour.ToString());
            Assert.Equal(colour, control.StringRGBAtoCOLOR(colour.ToString()));
        }
        finally
        {
            Thread.CurrentThread.CurrentCulture = before;
        }
    }

    [Fact]
    public void PrefsCountsAndCaps()
    {
        Play.Start();
        string buy = PlayerPrefsController.KeyPrefsBuyKart;
        // Before any purchase the lookup gives -1, and each save puts the number and "=" in front,
        // so "3" then "12" give "12=3=".
        Assert.Equal(-1, PlayerPrefsController.GetNumberBuyKart(buy, 1));
        PlayerPrefsController.SaveBuyKart(buy, "3");
        PlayerPrefsController.SaveBuyKart(buy, "12");
        Assert.Equal("12=3=", PlayerPrefs.GetString(buy));
        Assert.Equal(3, PlayerPrefsController.GetNumberBuyKart(buy, 3));
        Assert.Equal(1, PlayerPrefsController.GetNumberBuyKart(buy, 1));
        Assert.Equal(0, PlayerPrefsController.GetNumberBuyKart(buy, 4));

        string day = PlayerPrefsController.KeyPrefsDailyBonus;
        // The first daily check pays 150 and a second one on the same day 0, and setting the
        // stored day to the day after today (365 wraps to 1) makes it pay 150 again.
        Assert.Equal(150, PlayerPrefsController.GetDailyBonus_day(day));
        Assert.Equal(0, PlayerPrefsController.GetDailyBonus_day(day));
        PlayerPrefs.SetInt(day, System.DateTime.Now.DayOfYear % 365 + 1);
        Assert.Equal(150, PlayerPrefsController.GetDailyBonus_day(day));

        // Scores add up and are capped: 9900 plus 200 is saved as 9999, and a level of 12 is saved
        // as 10.
        PlayerPrefsController.SaveScore("score", 9900);
        PlayerPrefsController.SaveScore("score", 200);
        Assert.Equal(9999, PlayerPrefs.GetInt("score"));
        PlayerPrefsController.SaveMyLevel("mylevel", 12);
        Assert.Equal(10, PlayerPrefs.GetInt("mylevel"));
    }

    [Fact]
    public void UpgradesStopAtTheirCapsAndOnlyAShortageWarns()
    {
        Play.Select("score=400");
        Play.Click("MenuSelectControl.ClickNextStep");
        var kart = DataAboutKarts.Karts[0];
        // Kart 0's max speed is raised to 211 so that the engine upgrade must leave it there,
        // charge nothing and not pulse the score.
        kart.CharacterKar.MaxSpeed = 211;
        DataAboutKarts.Karts[0] = kart;
        Play.Click("MenuSelectControl.ClickModifEngine");
        Assert.Equal(211f, DataAboutKarts.Karts[0].CharacterKar.MaxSpeed);
        Assert.Equal("400", Play.Text("LblScore"));
        Assert.False(Play.Obj("SprtScore").GetComponent<TweenScale>().enabled);

        // The first mass upgrade brings downforce to 188 and leaves 100, and the second cannot be
        // paid for, so it only pulses the score sprite.
        Play.Click("MenuSelectControl.ClickModifMass");
        Play.Click("MenuSelectControl.ClickModifMass");
        Assert.Equal(188f, DataAboutKarts.Karts[0].CharacterKar.Downforce);
        Assert.Equal("100", Play.Text("LblScore"));
        Assert.True(Play.Obj("SprtScore").GetComponent<TweenScale>().enabled);
    }

    [Fact]
    public void ASwipeNeedsNinetyPixelsInOnePress()
    {
        Play.Select();
        Play.Click("MenuSelectControl.ClickNextStep");
        Play.Click("MenuSelectControl.ClickNextStep");
        // Two 80-pixel drags in separate presses make 160 but neither reaches 90, so the index
        // stays 0, while one 100-pixel drag moves it to 1.
        Program.Drag(500, 300, 420, 300);
        Program.Drag(420, 300, 340, 300);
        Play.Wait(0.5f);
        Assert.Equal(0, MenuSelectControl.IndexSwipe);
        Program.Drag(500, 300, 400, 300);
        Play.Wait(0.5f);
        Assert.Equal(1, MenuSelectControl.IndexSwipe);
    }

    [Fact]
    public void CheckpointsNeedTheNextNumberForTheKartAndItsPart()
    {
        Play.Race(0, 0);
        // A separate kinematic object tagged PartKartForColor counts nothing at CheckPoint3 and
        // counts 1 at CheckPoint1.
        var part = new GameObject("Part") { tag = "PartKartForColor" };
        part.AddComponent<Rigidbody>().isKinematic = true;
        part.AddComponent<BoxCollider>();
        part.transform.position = Play.Obj("CheckPoint3").transform.position;
        Play.Wait(0.1f);
        Assert.Equal(0, CheackPoint.NumberCheckPoint);
        part.transform.position = Play.Obj("CheckPoint1").transform.position;
        Play.Wait(0.1f);
        Assert.Equal(1, CheackPoint.NumberCheckPoint);
    }

    [Fact]
    public void TheLastTaskHidesNextLevelAndBestsAndLevelMoveOnlyWhenReached()
    {
        // On task 5 there is no next-level button, progress goes from 0.53 to 0.98 with mylevel
        // left at 1, and the seeded bests 99999 and 1 stay as they are.
        Play.Race(0, 5, "progresstolevel=0.53", "Score=99999", "Time=1");
        Play.DriveUntil(() => Play.Obj("WdgtWinner") != null);
        Play.Wait(3);
        Assert.Null(Play.Obj("BtnNextLevel"));
        Assert.Equal("1", Play.Saved("mylevel"));
        Assert.Equal(0.98f, float.Parse(Play.Saved("progresstolevel"), CultureInfo.InvariantCulture), 3);
        Assert.Equal("99999", Play.Saved("Score"));
        Assert.Equal("1", Play.Saved("Time"));
    }

    /// <summary>
    /// offend runs once the race has started, and after half a second the Loss state, the loss
    /// widget and the absence of Controls1 are expected.
    /// </summary>
    static void Lost(int task, System.Action offend)
    {
        Play.Select("slide1=<track>0</track><task>" + task + "</task>");
        for (int i = 0; i < 3; i++) Play.Click("MenuSelectControl.ClickNextStep");
        Play.Click("TutorialControl.ClickStartGame");
        offend();
        Play.Wait(0.5f);
        Assert.Equal(NGameMenu.NGameMenuState.Loss, NGameMenu.Instance.State);
        Assert.NotNull(Play.Obj("WdgtLoss"));
        Assert.Null(Play.Obj("Controls1"));
    }

    [Fact]
    public void EachMissionIsLostItsOwnWay()
    {
        Lost(0, () =>
        {
            // Task 0 is still running after 829 seconds and is lost within one more second.
            Play.Wait(829);
            Assert.Equal(NGameMenu.NGameMenuState.Game, NGameMenu.Instance.State);
            Play.Wait(1);
        });

        Lost(2, () =>
        {
            // On task 2, CountCompl forced to 99 and the kart moved 7.5 to the side at z 30 lose
            // the mission.
            Player.CountCompl = 99;
            Play.Kart().transform.position = Play.Track().transform.position + new Vector3(7.5f, 0.5f, 30);
        });

        // With ClickBackOnTrack set to 3, three BackOnTrack clicks leave the mission at 0.4 with
        // the game going on, and a fourth click loses it.
        Player.ClickBackOnTrack = 3;
        Lost(4, () =>
        {
            for (int i = 0; i < 3; i++) Play.Click("GUIController.BackOnTrack");
            Assert.Equal(0.4f, MissionControl.AmountMission, 3);
            Assert.Equal(NGameMenu.NGameMenuState.Game, NGameMenu.Instance.State);
            Play.Click("GUIController.BackOnTrack");
        });

        Lost(5, () =>
        {
            // On task 5 a bar of 0.002 runs out within half a second off the road at x 20.
            MissionControl.AmountMission = 0.002f;
            Play.Kart().transform.position = Play.Track().transform.position + new Vector3(20, 0.5f, 30);
        });
    }
}
