// Part of the host (Unity's part, not the game's): the "game" scene, built in code. Nine blank
// tracks (even indices sprint, odd ones circle) share one layout each: a road with a verge beside
// it, walls, checkpoints, a finish, items, boxes, a jump, an AI kart and the track effects.
using UnityEngine;
using UnityStandardAssets.Cameras;
using UnityStandardAssets.ImageEffects;
using UnityStandardAssets.Utility;
using UnityStandardAssets.Vehicles.Car;
using static Build;

static class GameScene
{
    /// <summary>
    /// The sprint finish line and its marker sit at z = 300, the jump at 270 lies 30 short of it,
    /// and the road runs from z = -20 to 320. The last waypoint lies 20 past the finish at z = 320.
    /// </summary>
    public const float SPRINT_FINISH = 300f;
    /// <summary>
    /// Each circle track is a square with sides of 150. Its road is 190 by 190 and centred at (75,
    /// 75), so it reaches 20 past the square on every side, from -20 to 170 on both axes.
    /// </summary>
    public const float LOOP_SIDE = 150f;

    /// <summary>
    /// FillUnassigned runs last. Every reference set by hand before it is kept, and only the public
    /// references still left empty get placeholders. It only reaches components that were made
    /// through Build.Add, and only those from the game's assembly.
    /// </summary>
    public static void Game()
    {
        // The pause and loss widgets start inactive. The pause widget is later the parent of the
        // control selector and is also handed to every finish.
        NGameMenu menu = Add<NGameMenu>("NGameMenu");
        Transform hud = Obj("UI Root").transform;
        menu.WdgtPause = Off(Obj("WdgtPause", hud));
        menu.WdgtLoss = Off(Obj("WdgtLoss", hud));

        // GUIController first: the scripts after it read its kart list in their Start.
        GUIController gui = Add<GUIController>("GUIController", hud);
        GameObject camera = Obj("MultiCamera");
        Add<AutoCam>(camera);
        Add<VignetteAndChromaticAberration>(camera);
        // This one camera object also becomes each kart's CarCamera, TrackControl's _MainCamera
        // and each finish's Cam1, so they all move the same camera.
        gui.MultiCamera = gui._Camera = camera;
        gui.TxtSpeedMetr = Add<TextMesh>("TxtSpeedMetr", hud);
        gui.TxtScore = Add<TextMesh>("TxtScore", hud);
        gui.LblPlusScores = Label("LblPlusScores", hud);
        // The label starts disabled, so Screen does not list it until something enables it.
        gui.LblPlusScores.enabled = false;
        // Build.Tween sets this position tween's from and to to the label's present position, and
        // leaves it stopped. The alpha tween below fades to 0 in 0.19 s, just inside the move's
        // 0.2 s.
        Tween<TweenPosition>(gui.LblPlusScores.gameObject, 0.2f);
        Tween<TweenAlpha>(gui.LblPlusScores.gameObject, 0.19f).to = 0f;
        gui.SprtPlusScore = Add<UISprite>("SprtPlusScore", hud);
        Tween<TweenScale>(gui.SprtPlusScore.gameObject, 0.2f);
        gui.SprtForegionMission = Add<UISprite>("SprtMission", hud);
        Tween<TweenColor>(gui.SprtForegionMission.gameObject, 0.35f).to = Color.green;
        gui.IconProgress = Add<UISprite>("IconProgress", hud);
        Tween<TweenColor>(gui.IconProgress.gameObject, 0.3f).style = UITweener.Style.PingPong;
        gui._MessageToPlayer = Off(Obj("MessageToPlayer", hud));
        gui.__MessageToPlayer = Label("LblMessageToPlayer", gui._MessageToPlayer.transform);
        Tween<TweenPosition>(gui.__MessageToPlayer.gameObject, 0.35f);
        // Six mission icons, named IconMission1 to IconMission6. Each starts inactive and has a
        // stopped scale tween to 1.3 in x and y.
        gui.ListSprtIconMissions = new GameObject[6];
        // The two icons are stored in the order sprint, circle.
        gui.SprtCurrTypeTrack = new[] { Obj("IconSprint", hud), Obj("IconCircle", hud) };
        for (int i = 0; i < 6; i++)
        {
            gui.ListSprtIconMissions[i] = Off(Obj("IconMission" + (i + 1), hud));
            Tween<TweenScale>(gui.ListSprtIconMissions[i], 0.35f).to = new Vector3(1.3f, 1.3f, 1f);
        }
        // Index 0 holds the five pedals, index 1 the left and right buttons, and index 2 is the
        // pause set. The tutorial takes only the first two.
        gui._TypeControls = new[] { Obj("Controls1", hud), Obj("Controls2", hud), Obj("ControlsPause", hud) };
        // These two panels carry only a tag and have no component.
        Obj("PanelShowSpeed", hud, tag: "PanelShowSpeed");
        Obj("PanelShowScore", hud, tag: "PanelShowScore");

        // Every clip from Build.Clip is one second of mono sound, 44100 samples at 44100 Hz, and
        // is silent. That holds for the two loop sounds here too.
        CustomAudioSource ambience = Add<CustomAudioSource>("TrackAmbience");
        ambience.AutoPlay = ambience.CustomLoop = true;
        ambience.LoopInterval = 5f;
        ambience.LoopSounds = new[] { Clip("Birds"), Clip("Wind") };

        // Its ListTracks is filled after the karts and widgets exist, once the nine tracks are
        // built further down.
        TrackControl tracks = Add<TrackControl>("TrackControl");
        tracks._MainCamera = camera;

        // The five player karts; GUIController leaves only the chosen one active.
        Transform prefabs = Off(Obj("Prefabs")).transform;
        // The sparks object lies under an inactive parent, so it is inactive in the hierarchy. All
        // five karts share it as their Part.
        GameObject sparks = Obj("Iskri", prefabs);
        Add<Iskri>(sparks);
        // One time label is shared by all five karts.
        UILabel timeLabel = Label("LblTime", hud);
        gui.ListKarts = new GameObject[5];
        for (int i = 0; i < 5; i++)
        {
            // Each kart stands at y = 0.5 with a box 1 high, so its underside is at y = 0. That is
            // above the road top at -0.1 and the verge top at -0.2.
            GameObject kart = Obj("PlayerKart" + (i + 1), null, 0, 0.5f, 0, "Player");
            Box(kart, 2, 1, 3);
            CarController car = Add<CarController>(kart);
            Add<WaypointProgressTracker>(kart);
            Player player = Add<Player>(kart);
            player.CarCamera = camera;
            player.Part = sparks;
            player.TimeLabel = timeLabel;
            player.ComboSlider = gui.SprtForegionMission;
            Add<AudioKartControl>(kart).SoundEngineKart = Clip("KartEngine");
            Add<DetectPlayerOn>(kart);
            // BackDrive starts disabled on player karts. The AI kart's BackDrive is left enabled.
            Add<BackDrive>(kart).enabled = false;
            Add<Renderer>("PartKartForColor", kart.transform, tag: "PartKartForColor");
            // PropsReach is a trigger 4 by 2 by 8 centred on the kart. It reaches 4 ahead and 4
            // behind, against the kart body's 1.5.
            GameObject reach = Obj("PropsReach", kart.transform);
            Box(reach, 4, 2, 8, true);
            Add<Props2>(reach);
            Add<ProjectorControl>("Projector", kart.transform)._Player = kart;
            gui.ListKarts[i] = kart;
        }

        // CarUserControl shares the input object. The five pedals go under control set 0, and the
        // two turn buttons under set 1.
        ImputController input = Add<ImputController>("ImputController", hud);
        Add<CarUserControl>(input.gameObject);
        input.Pedali = new GameObject[5];
        for (int i = 0; i < 5; i++) input.Pedali[i] = Obj("Pedal" + (i + 1), gui._TypeControls[0].transform);
        input.NewControl_LR = new[] { Obj("BtnLeft", gui._TypeControls[1].transform), Obj("BtnRight", gui._TypeControls[1].transform) };

        SelectControl select = Add<SelectControl>("SelectControl", hud);
        // The control selector lives under the pause widget. Its two choices sit at x = -1 and x =
        // 1.
        select.WdgtControl = Obj("WdgtControl", menu.WdgtPause.transform);
        select.TypeContr1 = Obj("TypeContr1", select.WdgtControl.transform, -1f).transform;
        select.TypeContr2 = Obj("TypeContr2", select.WdgtControl.transform, 1f).transform;

        TutorialControl tutorial = Add<TutorialControl>("TutorialControl", hud);
        // The tutorial gets the same two mobile control sets as gui._TypeControls[0] and [1], and
        // gives each a stopped scale tween to 1.2.
        tutorial.GUIMobile = new[] { gui._TypeControls[0], gui._TypeControls[1] };
        foreach (GameObject g in tutorial.GUIMobile) Tween<TweenScale>(g, 0.3f).to = new Vector3(1.2f, 1.2f, 1f);

        MissionControl mission = Add<MissionControl>("MissionControl", hud);
        // This one sprite also serves as GUIController's SprtForegionMission, each kart's
        // ComboSlider and each finish's ForegionProgressMission.
        mission.FillAmount_sprt = gui.SprtForegionMission;
        RespPlayerControl resp = Add<RespPlayerControl>("RespPlayerControl", hud);
        resp.LblTimerOut = Label("LblTimerOut", hud);
        // The field gets the TweenColor component itself, made stopped with a length of 0.5 s.
        resp.SprtBackToTrack = Tween<TweenColor>(Add<UISprite>("SprtBackToTrack", hud).gameObject, 0.5f);

        LookOnFoward arrow = Add<LookOnFoward>("DirectionArrow");
        arrow._Arrow3D = Obj("Arrow3D", arrow.transform);
        Add<Renderer>(arrow._Arrow3D);
        Add<MovementArrowDirect>(arrow._Arrow3D);

        // The win screen that every finish shares.
        GameObject winner = Off(Obj("WdgtWinner", hud));
        // The win camera starts inactive. Like the win widget, its labels and the next-level
        // button, it is given to all nine finishes.
        GameObject winCam = Off(Obj("WinCamera"));
        UILabel winTime = Label("LblWinTime", winner.transform), winScore = Label("LblWinScore", winner.transform), winLevel = Label("LblWinLevel", winner.transform);
        UISprite winLevelBar = Add<UISprite>("WinLevelBar", winner.transform);
        GameObject nextLevel = Obj("BtnNextLevel", winner.transform);

        // Index i becomes Track(i+1). Even indices 0, 2, 4, 6 and 8 make five sprints, and odd
        // indices 1, 3, 5 and 7 make four circles.
        tracks.ListTracks = new DataTrack[9];
        for (int i = 0; i < 9; i++)
        {
            DataTrack track = i % 2 == 0 ? Sprint(i) : Circle(i);
            tracks.ListTracks[i] = track;
            // The finish component goes on the track's WinLose trigger, which Track leaves
            // inactive.
            CamRotateOnFinish finish = Add<CamRotateOnFinish>(track.__TriggerWinLose);
            finish.Cam1 = camera;
            finish.Cam2 = winCam;
            // Each finish gets the whole array of five karts, not just the chosen one.
            finish.PlayerCar = gui.ListKarts;
            finish.TypeControls = gui._TypeControls;
            finish.WdgtWinner = winner;
            finish.WdgtSettingsControl = menu.WdgtPause;
            // A one-element array that holds only the pause widget.
            finish.GroupBtnTemplate = new[] { menu.WdgtPause };
            finish.BtnNextLevel = nextLevel;
            finish.ForegionProgressMission = gui.SprtForegionMission;
            finish._LblTimer = winTime;
            finish._LblScore = winScore;
            finish._LblLevel = winLevel;
            finish.ForegionLevel = winLevelBar;
        }
        FillUnassigned();
    }

    /// <summary>What both kinds of track hold; the route runs from the start at z = 0.</summary>
    static DataTrack Track(int index, string type, Vector3[] route)
    {
        // For example, index 0 is named "Track1", and that name is also the root object's name.
        var track = new DataTrack { NameField = "Track" + (index + 1), TypeTrack = type };
        Transform root = Obj(track.NameField).transform;
        track.__ArrTracks = root.gameObject;
        // The start positions are RespPlayer at z = 0, ZZZ at z = 10 and StartTrack at z = 50.
        // Circle moves ZZZ to z = 40.
        Obj("RespPlayer", root, 0, 0.5f, 0);
        Obj("StartTrack", root, 0, 0.5f, 50, "StartTrack");
        Obj("ZZZ", root, 0, 0.5f, 10, "ZZZ");
        // The waypoints take x and z from the route and ignore its y. Each one is placed at y =
        // 0.5 in the circuit's order.
        Transform circuit = Add<WaypointCircuit>("Circuit", root).transform;
        foreach (Vector3 p in route) Obj("Waypoint", circuit, p.x, 0.5f, p.z);
        track.__CheakPoints = Obj("CheckPoints", root);
        // The win trigger is 40 wide across x and 2 deep. It starts inactive, and Sprint and
        // Circle move it to their own finish.
        track.__TriggerWinLose = Off(Obj("WinLose", root));
        Box(track.__TriggerWinLose, 40, 4, 2, true);

        // Road under the route, verge beside it, both tops below the karts for DetectPlayerOn's ray.
        bool sprint = type == TrackControl.TypeTrack_Sprint;
        // For a sprint, the road is 12 by 340 and centred at z = 150. For a circle, it is 190 by
        // 190 and centred at (75, 75), since length / 2 - 20 = 75. The verge is 200 larger each
        // way on the same centre.
        float length = sprint ? 340f : LOOP_SIDE + 40f;
        float width = sprint ? 12f : LOOP_SIDE + 40f;
        float cx = sprint ? 0f : LOOP_SIDE / 2f;
        // The road top is at -0.1 and the verge top at -0.2. Where both lie under a kart, a ray
        // cast straight down meets the road first.
        Box(Obj("Road", root, cx, -0.6f, length / 2f - 20f, "Track"), width, 1, length);
        Box(Obj("Verge", root, cx, -0.7f, length / 2f - 20f, "NotTrack"), width + 200f, 1, length + 200f);

        // Effects along the way.
        Add<FireLight>(Add<Light>("FireLight", root, 14, 1, 20).gameObject);
        // The smoke object is an AudioSource whose SmokeParticles gets a one-element array of
        // extinguish sounds.
        AudioSource smoke = Add<AudioSource>("Smoke", root, 14, 1, 25);
        Add<SmokeParticles>(smoke.gameObject).extinguishSounds = new[] { Clip("Extinguish") };
        GameObject flames = Obj("Flames", root, -14, 1, 20);
        Add<ParticleSystem>("Sparks", flames.transform);
        Add<ParticleSystemMultiplier>(flames).multiplier = 2f;
        GameObject leftovers = Obj("Leftovers", root, -14, 1, 40);
        Add<ParticleSystem>("Glow", leftovers.transform);
        Add<RemoveBonuses>(leftovers);
        Add<StrelkaTuda>("StrelkaTuda", root, 10, 3, 0).Vertuxa = track.__CheakPoints;
        Add<TeleportPoteryashek>("TeleportPoteryashek", root, 0, 0.5f, 10);
        // Two thin triggers, 40 by 4 by 2, lie across the start at z = 8 and z = 16. Only the one
        // at z = 16 has InOut set.
        Box(Obj("FakeFinishOut", root, 0, 1, 8), 40, 4, 2, true);
        Box(Obj("FakeFinishIn", root, 0, 1, 16), 40, 4, 2, true);
        // Box returns the collider and not the object, so the two objects are found again by name
        // among root's children.
        Add<DetectFakeFinish>(root.Find("FakeFinishOut").gameObject);
        Add<DetectFakeFinish>(root.Find("FakeFinishIn").gameObject).InOut = true;
        return track;
    }

    /// <summary>
    /// By default the checkpoint box is 40 along x and 2 along z, which spans a stretch running
    /// along z. Pass false for a stretch running along x, which turns it to 2 by 40.
    /// </summary>
    static void CheckPoint(DataTrack track, int number, float x, float z, bool acrossX = true)
    {
        GameObject point = Obj("CheckPoint" + number, track.__CheakPoints.transform, x, 1, z);
        if (acrossX) Box(point, 40, 4, 2, true);
        else Box(point, 2, 4, 40, true);
        // Checkpoint numbers run from 1 to 4 in the order a kart meets them.
        Add<CheackPoint>(point)._Number = number;
    }

    static DataTrack Sprint(int index)
    {
        DataTrack track = Track(index, TrackControl.TypeTrack_Sprint, new[] { new Vector3(0, 0, 0), new Vector3(0, 0, 150), new Vector3(0, 0, SPRINT_FINISH + 20) });
        Transform root = track.__ArrTracks.transform;
        // The checkpoints sit at z = 60, 120, 180 and 240, all before the finish at 300.
        for (int n = 1; n <= 4; n++) CheckPoint(track, n, 0, 60 * n);
        track.__TriggerWinLose.transform.localPosition = new Vector3(0, 1, SPRINT_FINISH);
        Obj("Finish", root, 0, 0.5f, SPRINT_FINISH, "FinishTrack");

        // Walls on both sides for the first half, then open verge; a wall behind the start.
        foreach (float side in new[] { -9f, 9f })
        {
            // The walls at x = ±9 are 150 long and centred at z = 75, so they cover z = 0 to 150.
            // The road edge is at ±6. Each border trigger sits at x = ±8.46, just inside its wall.
            Box(Obj("Wall", root, side, 1, 75, "Walls"), 1, 2, 150);
            GameObject border = Obj("BorderTrigger", root, side * 0.94f, 1, 75);
            Box(border, 0.6f, 2, 150, true);
            Add<BorderTrigger>(border);
        }
        // The road starts at z = -20, so this wall stands on the road 12 behind the start.
        Box(Obj("WallBehindStart", root, 0, 1, -12, "Walls"), 20, 2, 1);
        // Ground in front of that wall, where the AI kart coming the other way comes to rest.
        Box(Obj("Ground", root, 0, 1, -10.5f, "Zeml9"), 20, 2, 2);

        // Four bonuses are placed at z = 30, 90, 150 and 210, all on the road's centre line.
        track.ObjMission_Bonuses = new GameObject[4];
        for (int i = 0; i < 4; i++)
        {
            GameObject bonus = Obj("Bonus" + (i + 1), root, 0, 0.5f, 30 + 60 * i);
            Box(bonus, 2, 2, 2, true);
            Add<BonusTrigger>(bonus);
            track.ObjMission_Bonuses[i] = bonus;
        }
        // The three boxes are placed at z = 45, 105 and 165, with x = 1.
        Boxes(track, 3);
        GameObject jump = Obj("Tramplin", root, 0, 1, 270);
        // The jump trigger is 12 wide, the road's full width, so a kart cannot pass it on the
        // road.
        Box(jump, 12, 3, 2, true);
        Add<TramplinTrigger>(jump);

        // An AI kart coming the other way, which respawns at XXX once it is stuck at the far wall.
        Obj("XXX", root, -1.5f, 0.5f, 260, "XXX");
        // The AI kart's route runs from z = 260 back to z = -30. That is past the wall at z = -12,
        // so the wall halts it before the last waypoint.
        AiKart(root, new Vector3(-1.5f, 0.5f, 260), new[] { new Vector3(-1.5f, 0, 260), new Vector3(-1.5f, 0, -30) });
        return track;
    }

    static DataTrack Circle(int index)
    {
        float s = LOOP_SIDE;
        // The player's route goes (0,0), (0,150), (150,150), (150,0), up the left side first.
        DataTrack track = Track(index, TrackControl.TypeTrack_Circle, new[] { new Vector3(0, 0, 0), new Vector3(0, 0, s), new Vector3(s, 0, s), new Vector3(s, 0, 0) });
        Transform root = track.__ArrTracks.transform;
        // A circle is one lap.
        track.CountLap = 1;
        // The checkpoints are at the middles of the four sides, in route order: (0,75), (75,150),
        // (150,75) and (75,0). The two on sides running along x get the turned box.
        CheckPoint(track, 1, 0, s / 2);
        CheckPoint(track, 2, s / 2, s, false);
        CheckPoint(track, 3, s, s / 2);
        CheckPoint(track, 4, s / 2, 0, false);
        // The lap line at z = 20 comes before the finish trigger at z = 30, and both lie on the
        // first side.
        GameObject loop = Obj("LoopLine", root, 0, 1, 20);
        Box(loop, 40, 4, 2, true);
        Add<LoopTrackControl>(loop);
        track.__TriggerWinLose.transform.localPosition = new Vector3(0, 1, 30);
        Obj("Finish", root, 0, 0.5f, 30, "FinishTrack");
        // Circle tracks get one bonus, at z = 100 on the first side.
        track.ObjMission_Bonuses = new[] { Obj("Bonus1", root, 0, 0.5f, 100) };
        Box(track.ObjMission_Bonuses[0], 2, 2, 2, true);
        Add<BonusTrigger>(track.ObjMission_Bonuses[0]);
        Boxes(track, 2);
        // The respawn point lies past the lap line and the finish, so a respawned kart still has the lap to drive.
        root.Find("ZZZ").localPosition = new Vector3(0, 0.5f, 40);
        Obj("XXX", root, s, 0.5f, 10, "XXX");
        // The AI kart starts at (150, 10) and goes (150,150), (0,150), (0,0). It drives the square
        // the other way from the player, so the two meet head on.
        AiKart(root, new Vector3(s, 0.5f, 10), new[] { new Vector3(s, 0, 10), new Vector3(s, 0, s), new Vector3(0, 0, s), new Vector3(0, 0, 0) });
        return track;
    }

    /// <summary>Boxes to knock down on the route's first straight.</summary>
    static void Boxes(DataTrack track, int count)
    {
        // Box i sits at x = 1 and z = 45 + 60i. For two boxes that is z = 45 and 105, both on the
        // circle's first side from z = 0 to 150.
        track.ObjMission_Boxes = new GameObject[count];
        for (int i = 0; i < count; i++)
        {
            GameObject box = Obj("Box" + (i + 1), track.__ArrTracks.transform, 1, 0.5f, 45 + 60 * i, "Walls2");
            Box(box, 1.5f, 1.5f, 1.5f);
            // Each box gets a kinematic Rigidbody, so physics forces do not move it until
            // something changes isKinematic.
            Add<Rigidbody>(box).isKinematic = true;
            Add<props>(box);
            track.ObjMission_Boxes[i] = box;
        }
    }

    static void AiKart(Transform root, Vector3 at, Vector3[] route)
    {
        // The AI kart follows its own circuit, separate from the track's Circuit, and its tracker
        // is pointed at that circuit here.
        Transform circuit = Add<WaypointCircuit>("AICircuit", root).transform;
        foreach (Vector3 p in route) Obj("Waypoint", circuit, p.x, 0.5f, p.z);
        GameObject ai = Obj("AICar", root, at.x, at.y, at.z, "AICar1");
        // Route points are local to root, which has no rotation, so adding root's position gives
        // the world point. The kart faces route[1], its first waypoint after its own spot.
        ai.transform.LookAt(root.position + route[1] + Vector3.up * 0.5f);
        Box(ai, 2, 1, 3);
        Add<CarController>(ai);
        Add<WaypointProgressTracker>(ai).circuit = circuit.GetComponent<WaypointCircuit>();
        Add<CarAIControl>(ai);
        Add<BackDrive>(ai);
        // Perevorot's Mob is the AI kart itself.
        Add<Perevorot>(ai).Mob = ai;
    }
}
