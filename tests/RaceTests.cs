/*
 * Drives whole races through the Play helper and checks the race scene. The checks cover the
 * chosen track and kart, pedals and HUD, checkpoints and laps, missions, ramming, off-road
 * recovery, the finish, pause and track effects. Along turns an offset on the chosen track into a
 * world position half a unit up, so every placement is relative to the root that Play.Track
 * returns. Tests move a kart by setting its transform and then step the engine with Wait or
 * DriveUntil, so triggers react on the following frames. Play.Race may be called again inside one
 * test to start a new race on another track or task.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityStandardAssets.Cameras;
using UnityStandardAssets.ImageEffects;
using UnityStandardAssets.Utility;
using UnityStandardAssets.Vehicles.Car;
using Xunit;

public class RaceTests
{
    /// <summary>
    /// Example: Along(0, 10) is the track root plus (0, 0.5, 10), the spot where an off-road kart
    /// is expected to be put back.
    /// </summary>
    static Vector3 Along(float x, float z) { return Play.Track().transform.position + new Vector3(x, 0.5f, z); }

    [Fact]
    public void SetUpPlacesOnlyTheChosenTrackAndKartAndWaitsForTheTutorial()
    {
        Play.Select("mylevel=3", "slide1=<track>2</track><task>0</task>");
        // Select starts on kart 0, so one right arrow chooses kart 1 before the three steps
        // through the selection.
        Play.Click("ScenaVibora.ArowRight");
        for (int i = 0; i < 3; i++) Play.Click("MenuSelectControl.ClickNextStep");
        // ClickStartGame has not been called yet, so the game menu stays hidden while the tutorial
        // waits.
        Play.Wait(1);
        Assert.Equal(NGameMenu.NGameMenuState.Hide, NGameMenu.Instance.State);

        DataTrack[] tracks = TrackControl.Inst.ListTracks;
        // Of the nine track roots and five karts, exactly one of each is active: track 2 and kart
        // 1.
        Assert.Equal(new[] { 2 }, Enumerable.Range(0, 9).Where(i => tracks[i].__ArrTracks.activeSelf));
        Assert.Equal(new[] { 1 }, Enumerable.Range(0, 5).Where(i => GUIController.Inst.ListKarts[i].activeSelf));
        GameObject kart = Play.Kart();
        Assert.Equal(Along(0, 0), kart.transform.position);
        Assert.Equal(Vector3.forward, kart.transform.forward);
        // The kart's waypoint tracker uses the circuit under the chosen track, and the camera
        // follows this kart.
        Assert.Same(tracks[2].__ArrTracks.GetComponentInChildren<WaypointCircuit>(), kart.GetComponent<WaypointProgressTracker>().circuit);
        Assert.Same(kart.transform, Play.Find<AutoCam>().Target);
        // The player kart expects 105 and 1800, and the AI kart, found by its BackDrive component,
        // expects 154 and 1700.
        Assert.Equal(105f, kart.GetComponent<CarController>().m_Topspeed);
        Assert.Equal(1800f, kart.GetComponent<CarController>().m_FullTorqueOverAllWheels);
        CarController ai = Play.Track().GetComponentInChildren<BackDrive>().GetComponent<CarController>();
        Assert.Equal(154f, ai.m_Topspeed);
        Assert.Equal(1700f, ai.m_FullTorqueOverAllWheels);
        // This choice shows the sprint icon and the first mission icon but not the circle icon.
        Assert.NotNull(Play.Obj("IconSprint"));
        Assert.Null(Play.Obj("IconCircle"));
        Assert.NotNull(Play.Obj("IconMission1"));

        Play.Click("TutorialControl.ClickStartGame");
        Play.Wait(0.1f);
        Assert.Equal(NGameMenu.NGameMenuState.Game, NGameMenu.Instance.State);
    }

    [Fact]
    public void PedalsDriveTheKartAndTheHudBlurAndEngineSoundFollow()
    {
        Play.Race(0, 0);
        GameObject kart = Play.Kart();
        // No engine AudioSource exists before the gas pedal, one exists while moving, and none
        // exists after braking to a stop.
        Assert.Empty(kart.GetComponents<AudioSource>());
        Play.Click("ImputController.Gaz");
        Play.Wait(3);
        // After three seconds on the gas the speedometer reads above 40 and the timer above 2.9,
        // with none of the four checkpoints passed.
        Assert.True(int.Parse(Play.Obj("TxtSpeedMetr").GetComponent<TextMesh>().text) > 40);
        Assert.True(float.Parse(Play.Text("LblTime")) > 2.9f);
        Assert.Equal("0 / 4", Play.Text("LblCheckPoint"));
        // Blur rises above 0.1 while driving and is back at exactly 0.1 after the stop.
        Assert.True(Play.Find<VignetteAndChromaticAberration>().blur > 0.1f);
        Assert.InRange(kart.GetComponent<AudioSource>().pitch, 1f, 1.45f);
        Assert.Equal(1f, kart.GetComponent<AudioSource>().volume);

        Play.Click("ImputController.Tormoz");
        Play.Wait(3);
        Assert.Empty(kart.GetComponents<AudioSource>());
        Assert.Equal(0.1f, Play.Find<VignetteAndChromaticAberration>().blur);

        // TormozRe releases the brake. Control type 2 is then chosen from the pause menu, which
        // after resume shows Pedal5 and BtnLeft instead of Pedal1.
        Play.Click("ImputController.TormozRe");
        Play.Click("NGameMenu.ClickPause");
        Play.Click("SelectControl.ClickSettingControl");
        Play.Click("SelectControl.SelectControl2", "TypeContr2");
        Play.Click("NGameMenu.ClickResume");
        Play.Wait(1);
        Assert.Null(Play.Obj("Pedal1"));
        Assert.NotNull(Play.Obj("Pedal5"));
        Assert.NotNull(Play.Obj("BtnLeft"));
        // Speed above 5 and a single engine sound after resume show that driving went on under the
        // new controls.
        Assert.True(kart.GetComponent<CarController>().speed > 5f);
        Assert.Single(kart.GetComponents<AudioSource>());

        // Without the tagged part the race goes on.
        kart.transform.Find("PartKartForColor").gameObject.SetActive(false);
        // The timer is sampled and must have grown half a second later.
        float time = Player.Timer;
        Play.Wait(0.5f);
        Assert.True(Player.Timer > time);
    }

    [Fact]
    public void CheckpointsCountInOrderAndOpenTheFinishAndLapsCountOnCircles()
    {
        Play.Race(0, 0);
        GameObject kart = Play.Kart();
        // Starting at z 110 and driving past z 125 must count nothing, as checkpoints count only
        // in order, so CheckPoint2 stays active.
        kart.transform.position = Along(0, 110);
        Play.DriveUntil(() => kart.transform.position.z > 125);
        Assert.Equal(0, Player.CPScore);
        Assert.True(Play.Obj("CheckPoint2").activeSelf);

        kart.transform.position = Along(0, 0);
        // Back at the start, reaching the first checkpoint removes CheckPoint1.
        Play.DriveUntil(() => Player.CPScore == 1);
        Assert.Null(Play.Obj("CheckPoint1"));
        // The arrow's position, moved along its forward axis by its distance to CheckPoint2, must
        // match CheckPoint2 in z to one decimal place, so the arrow points at it.
        Assert.Equal(Play.Obj("CheckPoint2").transform.position.z, Play.Obj("DirectionArrow").transform.position.z + Play.Obj("DirectionArrow").transform.forward.z * Vector3.Distance(Play.Obj("DirectionArrow").transform.position, Play.Obj("CheckPoint2").transform.position), 1);
        // The finish trigger stays off until the fourth checkpoint and is checked again a tenth of
        // a second after it.
        Assert.False(TrackControl.Inst.ListTracks[0].__TriggerWinLose.activeSelf);
        Play.DriveUntil(() => Player.CPScore == 4);
        Assert.Equal(4, CheackPoint.NumberCheckPoint);
        // Passing checkpoints also scores, at least 20 by the fourth.
        Assert.True(Player.Score >= 20);
        Play.Wait(0.1f);
        Assert.True(TrackControl.Inst.ListTracks[0].__TriggerWinLose.activeSelf);

        // Track 1 counts laps: after its first checkpoint and past z 26 the finish is still off,
        // and it opens only once the kart is put at z 5 and the second checkpoint counts.
        Play.Race(1, 0);
        kart = Play.Kart();
        Play.DriveUntil(() => Player.CPScore == 1);
        Play.DriveUntil(() => kart.transform.position.z > 26);
        Assert.False(TrackControl.Inst.ListTracks[1].__TriggerWinLose.activeSelf);
        kart.transform.position = Along(0, 5);
        Play.DriveUntil(() => Player.CPScore == 2);
        Play.Wait(0.1f);
        Assert.True(TrackControl.Inst.ListTracks[1].__TriggerWinLose.activeSelf);
    }

    [Fact]
    public void CollectingItemsFillsTheMissionBar()
    {
        // On task 1 four items are collected by the last checkpoint, the mission bar is full at 1,
        // and Bonus1 is gone.
        Play.Race(0, 1);
        Assert.NotNull(Play.Obj("IconMission2"));
        Play.DriveUntil(() => Player.CPScore == 4);
        Assert.Equal(4, Player.CountCompl);
        Assert.Equal(1f, Play.Obj("SprtMission").GetComponent<UISprite>().fillAmount);
        Assert.Null(Play.Obj("Bonus1"));

        Play.Race(1, 3);
        // On track 1 task 3, a single combo within five seconds fills the bar to 0.5.
        Play.DriveUntil(() => Player.Combo == 1, 5);
        Play.Wait(0.1f);
        Assert.Equal(0.5f, Play.Obj("SprtMission").GetComponent<UISprite>().fillAmount);

        // Off the road the verge mission loses the same share a second at any frame rate.
        Play.Race(0, 5, "mylevel=10");
        // x 20 is off the road, and the short wait lets the kart settle before the measured
        // second.
        Play.Kart().transform.position = Along(20, 30);
        Play.Wait(0.2f);
        float before = MissionControl.AmountMission;
        // Sixty steps of 1/60 s make one second, and the bar must fall by 0.03 to three decimals.
        for (int i = 0; i < 60; i++) Engine.Step(1f / 60f);
        Assert.Equal(0.03f, before - MissionControl.AmountMission, 3);
    }

    [Fact]
    public void RammingAnAiKartScoresWithSparksAndAStuckAiKartRespawns()
    {
        // Set to 2 before the race, and with it one ram is expected to add 18 to the score.
        Player.ScoreModification = 2;
        Play.Race(0, 0);
        GameObject kart = Play.Kart();
        GameObject ai = Play.Track().GetComponentInChildren<BackDrive>().gameObject;
        // Once at 94 or more, the karts are placed 6 apart in z and 1.5 apart in x, so the player
        // hits the AI kart within two seconds.
        Play.DriveUntil(() => kart.GetComponent<CarController>().speed >= 94f);
        kart.transform.position = Along(0, 70);
        ai.transform.position = Along(-1.5f, 76);
        int before = Player.Score;
        Play.DriveUntil(() => Player.Combo == 1, 2);
        Assert.Equal(before + 18, Player.Score);
        // A clone of the spark effect is left under the player kart.
        Assert.NotNull(kart.transform.Find("Iskri(Clone)"));

        // With its BackDrive disabled and put behind the start at z -7, the AI kart must be beyond
        // z 230 after 2.5 s.
        ai.GetComponent<BackDrive>().enabled = false;
        ai.transform.position = Along(-1.5f, -7);
        Play.Wait(2.5f);
        Assert.True(ai.transform.position.z > 230f);
    }

    [Fact]
    public void FarOffTheRoadACountdownPutsTheKartBack()
    {
        Play.Race(0, 0);
        GameObject kart = Play.Kart();
        // At x 40 the countdown shows 3 after 1.2 s, and three seconds later the kart is back at
        // Along(0, 10) facing forward with the label disabled.
        kart.transform.position = Along(40, 200);
        Play.Wait(1.2f);
        Assert.Equal("3", Play.Text("LblTimerOut"));
        Play.Wait(3);
        Assert.Equal(Along(0, 10), kart.transform.position);
        Assert.Equal(Vector3.forward, kart.transform.forward);
        Assert.False(Play.Obj("LblTimerOut").GetComponent<UILabel>().enabled);

        Play.Race(1, 0);
        kart = Play.Kart();
        Play.DriveUntil(() => Player.CPScore == 1);
        // After the kart is put back on track 1, the checkpoint already counted still shows as 1
        // of 2.
        kart.transform.position = Along(-40, 100);
        Play.Wait(7);
        Assert.Equal("1 / 2", Play.Text("LblCheckPoint"));
    }

    [Fact]
    public void TheFinishDrainsTheBarsIntoScoreLevelAndBestsAndOpensTheNextTask()
    {
        // Seeded with score 100 and progress 0.5, the finish must save 100 plus the won amount,
        // level 2, progress 0, and the won amount and race time as bests.
        Play.Race(0, 0, "score=100", "progresstolevel=0.5");
        Play.DriveUntil(() => Play.Obj("WdgtWinner") != null);
        // The winner widget comes up without PlayerKart1 and with a next-level button.
        Assert.Null(Play.Obj("PlayerKart1"));
        Assert.NotNull(Play.Obj("BtnNextLevel"));
        Play.Wait(3);
        int won = CamRotateOnFinish._Score;
        // The amount won is more than Player.Score alone.
        Assert.True(won > Player.Score);
        Assert.Equal((100 + won).ToString(), Play.Saved("score"));
        Assert.Equal("2", Play.Saved("mylevel"));
        Assert.Equal("0", Play.Saved("progresstolevel"));
        Assert.Equal(won.ToString(), Play.Saved("Score"));
        // The saved time is parsed with the invariant culture and must be a plausible race length
        // of 5 to 20 seconds.
        float time = float.Parse(Play.Saved("Time"), System.Globalization.CultureInfo.InvariantCulture);
        Assert.InRange(time, 5f, 20f);
        // The win-time label has counted down to 00.00 after the three seconds.
        Assert.Equal("00.00", Play.Text("LblWinTime"));

        // Next level returns to the selection menu at the task step.
        Play.Click("CamRotateOnFinish.ClickNextLevel");
        Assert.Equal(MenuSelectControl.enSelectMenuState.SelectTasks, MenuSelectControl.Inst.StateMenu);
    }

    [Fact]
    public void PauseStopsTheRaceAndItsSoundAndResumeGoesOn()
    {
        Play.Race(0, 0);
        GameObject kart = Play.Kart();
        Play.Click("ImputController.Gaz");
        Play.Wait(1);
        AudioSource ambience = Play.Find<CustomAudioSource>().GetComponent<AudioSource>();
        Assert.True(ambience.isPlaying);
        Play.Click("NGameMenu.ClickPause");
        // Position and arrow texture offset are sampled at pause and must be unchanged a second
        // later, while the ambience stops and the engine sound is muted.
        Vector3 at = kart.transform.position;
        Vector2 arrow = Play.Obj("Arrow3D").GetComponent<Renderer>().material.mainTextureOffset;
        Play.Wait(1);
        Assert.Equal(at, kart.transform.position);
        Assert.Equal(arrow, Play.Obj("Arrow3D").GetComponent<Renderer>().material.mainTextureOffset);
        Assert.False(ambience.isPlaying);
        Assert.True(kart.GetComponent<AudioSource>().mute);

        Play.Click("SelectControl.ClickSettingControl");
        Assert.NotNull(Play.Obj("WdgtControl"));
        // Choosing control type 2 while paused is saved at once as setcontrolgame 2.
        Play.Click("SelectControl.SelectControl2", "TypeContr2");
        Assert.Equal("2", Play.Saved("setcontrolgame"));

        Play.Click("NGameMenu.ClickResume");
        Play.Wait(0.1f);
        Assert.Equal(NGameMenu.NGameMenuState.Game, NGameMenu.Instance.State);
        Assert.Null(Play.Obj("WdgtControl"));
        Assert.True(ambience.isPlaying);
        Assert.False(kart.GetComponent<AudioSource>().mute);
        // After resume the kart moves on from where it stopped.
        Assert.NotEqual(at, kart.transform.position);

        // A delayed start waits out a stop, and a pause until the resume.
        CustomAudioSource custom = ambience.GetComponent<CustomAudioSource>();
        // With a 0.5 s delay, a Stop before the delay ends cancels the pending start, so nothing
        // plays a second later.
        custom.DelayedStart = 0.5f;
        custom.Play();
        custom.Stop();
        Play.Wait(1);
        Assert.False(ambience.isPlaying);
        // Started again and paused at once, the delayed start must wait out the pause and play
        // only after the resume.
        custom.Play();
        Play.Click("NGameMenu.ClickPause");
        Play.Wait(1);
        Assert.False(ambience.isPlaying);
        Play.Click("NGameMenu.ClickResume");
        Play.Wait(0.1f);
        Assert.True(ambience.isPlaying);
    }

    [Fact]
    public void TrackEffectsRun()
    {
        Play.Race(0, 0);
        GameObject kart = Play.Kart();
        Play.Wait(0.1f);
        // The fire light's intensity must change over half a second while its local height stays
        // between 0.5 and 1.5.
        float flicker = Play.Obj("FireLight").GetComponent<Light>().intensity;
        Play.Wait(0.5f);
        Assert.NotEqual(flicker, Play.Obj("FireLight").GetComponent<Light>().intensity);
        Assert.InRange(Play.Obj("FireLight").transform.localPosition.y, 0.5f, 1.5f);
        Assert.True(Play.Obj("Smoke").GetComponent<AudioSource>().isPlaying);
        // Sparks have a lifetime of 7.5, and no particle systems are left under Leftovers.
        Assert.Equal(7.5f, Play.Obj("Sparks").GetComponent<ParticleSystem>().startLifetime);
        Assert.Empty(Play.Obj("Leftovers").GetComponentsInChildren<ParticleSystem>());
        // The projector sits 3.5 above the kart, and StrelkaTuda faces the CheckPoints object.
        Assert.Equal(kart.transform.position + Vector3.up * 3.5f, Play.Obj("Projector").transform.position);
        Vector3 toCheckPoints = (Play.Obj("CheckPoints").transform.position - Play.Obj("StrelkaTuda").transform.position).normalized;
        Assert.Equal(toCheckPoints, Play.Obj("StrelkaTuda").transform.forward);

        // Passing z 20 sets the fake-finish flag, and from z 260 the jump slows time to 0.3, which
        // is back to 1 within two seconds.
        Play.DriveUntil(() => kart.transform.position.z > 20);
        Assert.True(DetectFakeFinish.isFakeFinish);
        kart.transform.position = Along(0, 260);
        Play.DriveUntil(() => Time.timeScale < 1f, 2);
        Assert.Equal(0.3f, Time.timeScale);
        Play.Wait(2);
        Assert.Equal(1f, Time.timeScale);

        // The jump counts only the first entry: after an AI kart, the player's does not slow time.
        Play.Race(0, 0);
        kart = Play.Kart();
        // The AI kart is put at z 275 a second before the player is put at z 260, and the drive
        // ends on slowed time or at z 272, whichever comes first.
        Play.Track().GetComponentInChildren<BackDrive>().transform.position = Along(-1.5f, 275);
        Play.Wait(1);
        kart.transform.position = Along(0, 260);
        Play.DriveUntil(() => Time.timeScale < 1f || kart.transform.position.z > 272, 3);
        Assert.Equal(1f, Time.timeScale);

        // Setting vpililsya on the player's BackDrive moves the kart to TeleportPoteryashek within
        // a tenth of a second.
        kart.GetComponent<BackDrive>().vpililsya = true;
        Play.Wait(0.1f);
        Assert.Equal(Play.Obj("TeleportPoteryashek").transform.position, kart.transform.position);
    }

    [Fact]
    public void UiHelpersRun()
    {
        // firstrun and Today give a later launch with the bonus taken, so the menu helpers run for
        // a second undisturbed.
        Play.Start("firstrun=1", Play.Today);
        Play.Wait(1);
        // The loading label must start with "Loading" and have more text after it.
        Assert.StartsWith("Loading", Play.Obj("LblLoading").GetComponent<UnityEngine.UI.Text>().text);
        Assert.NotEqual("Loading", Play.Obj("LblLoading").GetComponent<UnityEngine.UI.Text>().text);
        Assert.Equal(2f, Play.Obj("Logo").GetComponent<UnityEngine.UI.AspectRatioFitter>().aspectRatio);
        Assert.Equal(Color.black, Play.Obj("Banner").GetComponent<UnityEngine.UI.Image>().color);
        Assert.NotEqual(Vector3.up, Play.Obj("Spinner").transform.rotation * Vector3.up);
        // The OSXHandler object exists exactly when the platform is the OSX player.
        Assert.Equal(Application.platform == RuntimePlatform.OSXPlayer, Play.Obj("OSXHandler") != null);

        var output = new StringWriter();
        TextWriter before = System.Console.Out;
        System.Console.SetOut(output);
        // The text passed to CDebug.Log must show up in the captured console output.
        CDebug.Log("checked");
        System.Console.SetOut(before);
        Assert.Contains("checked", output.ToString());
    }
}
