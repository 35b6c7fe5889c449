/*
 * Checks the main menu through the Play helper. Each test boots the game on a fresh prefs file
 * seeded with key=value entries, then clicks named handlers and advances time. It reads back
 * labels, objects found by name and the saved prefs file. Restart boots again on the same file, so
 * the second half of a test sees what a later launch sees. Seeding "firstrun=1" together with
 * Play.Today gives a menu with the daily bonus already taken.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class MenuTests
{
    [Fact]
    public void StatsShowSavedScoreLevelProgressBestScoreAndBestTime()
    {
        // Keys are case-sensitive: lowercase score is the current total, while capitalised Score
        // and Time are the bests shown in LblBestScore and LblBestTime.
        Play.Start("score=500", "mylevel=3", "progresstolevel=0.4", "Score=777", "Time=42.5", "firstrun=1", Play.Today);
        Play.Wait(0.1f);
        Assert.Equal("500", Play.Text("LblScore"));
        Assert.Equal("3", Play.Text("LblLevelPlayer"));
        Assert.Equal(0.4f, Play.Obj("ProgressLevel").GetComponent<UISprite>().fillAmount, 3);
        Assert.Equal("777", Play.Text("LblBestScore"));
        // The best time 42.5 is expected with two decimals, as "42.50".
        Assert.Equal("42.50", Play.Text("LblBestTime"));
    }

    [Fact]
    public void PlayGoesToTheTutorialRaceFirstAndToTheSelectionLater()
    {
        Play.Start();
        // Non-zero kart and task choices are planted so that the first-run route can be seen
        // resetting both to 0.
        ScenaVibora.NumberKart = 3;
        MenuSelectControl.NumberSelectTask = 4;
        Play.Click("FirstLaunch.ClickPlay");
        Assert.NotNull(Play.Find<NGameMenu>());
        Assert.Equal(0, ScenaVibora.NumberKart);
        Assert.Equal(0, MenuSelectControl.NumberSelectTask);
        Assert.Equal("1", Play.Saved("firstrun"));

        // The first click saved firstrun as "1", so this launch on the same file routes Play to
        // the selection menu.
        Play.Restart();
        Play.Click("FirstLaunch.ClickPlay");
        Assert.NotNull(Play.Find<MenuSelectControl>());
    }

    [Fact]
    public void DailyBonusAddsOnceADayAndCloses()
    {
        Play.Start("score=10");
        Play.Wait(1);
        // The seeded score 10 plus the shown bonus 115 gives the saved 125.
        Assert.Equal("+115", Play.Text("LblBonus"));
        Assert.Equal("125", Play.Saved("score"));
        Play.Click("DailyBonus.ClickOffAnim");
        Assert.Null(Play.Obj("WidgtBonus"));

        // A second launch on the same day finds the bonus taken: no widget and the score still
        // 125.
        Play.Restart();
        Play.Wait(1);
        Assert.Null(Play.Obj("WidgtBonus"));
        Assert.Equal("125", Play.Saved("score"));
    }

    [Fact]
    public void SettingsHidesTheWidgetsAndSoundReachesEveryPlayer()
    {
        Play.Start("firstrun=1", Play.Today, "soundvolume=0.5");
        Play.Click("SceneMenuUpdate.SettingsMethod");
        Assert.Equal(NMenu.NMenuState.Settings, NMenu.Instance.State);
        Assert.Null(Play.Obj("WidgtLevel"));
        Assert.Null(Play.Obj("WidgtScore"));
        Assert.Null(Play.Obj("BtnExit"));

        // The ambience source takes its volume of 0.5 from the seeded soundvolume.
        AudioSource ambience = Play.Find<CustomAudioSource>().GetComponent<AudioSource>();
        Assert.True(ambience.enabled);
        Assert.Equal(0.5f, ambience.volume);
        // Whether a played clip gets through is read from its name in the captured console text,
        // and the writer is put back in finally.
        var output = new StringWriter();
        TextWriter before = Console.Out;
        Console.SetOut(output);
        try
        {
            Play.Click("SceneMenuUpdate.SoundDisabledMethod");
            SoundPlayer.Instance.Play("compl");
            Assert.False(UserSettings.SoundEnabled);
            Assert.False(ambience.enabled);
            Assert.DoesNotContain("compl", output.ToString());
            Assert.NotNull(Play.Obj("SoundEnB"));
            Assert.Null(Play.Obj("SoundDisB"));

            Play.Click("SceneMenuUpdate.SoundEnabledMethod");
            SoundPlayer.Instance.Play("compl");
            Assert.True(ambience.enabled);
            Assert.Contains("compl", output.ToString());
        }
        finally
        {
            Console.SetOut(before);
        }

        Play.Click("SceneMenuUpdate.BackMethod");
        Assert.NotNull(Play.Obj("WidgtLevel"));
        Assert.NotNull(Play.Obj("BtnExit"));

        // Sound is switched off and the game relaunched, so the enable button shows and the
        // disable button is gone after the reload.
        Play.Click("SceneMenuUpdate.SoundDisabledMethod");
        Play.Restart();
        Assert.NotNull(Play.Obj("SoundEnB"));
        Assert.Null(Play.Obj("SoundDisB"));
    }
}
