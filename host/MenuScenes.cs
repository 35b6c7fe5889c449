// Part of the host (Unity's part, not the game's): the "menu" and "SelectMenu" scenes, built in
// code with blank placeholders for art, wired as the Inspector would.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using static Build;

static class MenuScenes
{
    /// <summary>Kart and task data live in both menus, so a race entered from either one has them.</summary>
    static void DataHolders()
    {
        // DataAboutKarts gets three model karts, made as plain objects with no parent.
        DataAboutKarts karts = Add<DataAboutKarts>("DataAboutKarts");
        karts.ModelKarts = new List<GameObject> { Obj("ModelKart1"), Obj("ModelKart2"), Obj("ModelKart3") };
        // DataTasksForRace is given nothing here. Any public reference it leaves empty gets a
        // placeholder from FillUnassigned.
        Add<DataTasksForRace>("DataTasksForRace");
    }

    public static void Menu()
    {
        SoundPlayer sound = Add<SoundPlayer>("SoundPlayer");
        // The two silent clips are in the order compl, Hit.
        sound.Clips = new[] { Clip("compl"), Clip("Hit") };
        DataHolders();
        Add<NMenu>("NMenu");
        CustomAudioSource ambience = Add<CustomAudioSource>("MenuAmbience");
        ambience.AutoPlay = true;
        // The menu ambience clip goes on the AudioSource that GetComponent finds on the ambience
        // object.
        ambience.GetComponent<AudioSource>().clip = Clip("MenuAmbience");
        Transform ui = Obj("UI Root").transform;

        // One exit button is shared by FirstLaunch, SceneMenuUpdate's ExitB and MenuAnimation's
        // BExit. Its position tween is added stopped, with no from or to set here.
        GameObject exit = Obj("BtnExit", ui);
        Add<TweenPosition>(exit).enabled = false;
        Add<FirstLaunch>(ui.gameObject)._BtnExit = exit;

        // Each widget is shared: StatisticPlayerMenu puts its labels and bar inside them, and
        // MenuAnimation gets the widgets themselves.
        GameObject level = Obj("WidgtLevel", ui), score = Obj("WidgtScore", ui);
        StatisticPlayerMenu stats = Add<StatisticPlayerMenu>("Statistic", ui);
        stats.LblLevelPlayer = Label("LblLevelPlayer", level.transform);
        stats.ProgressLevel = Add<UISprite>("ProgressLevel", level.transform);
        stats.LblScore_iOS = Label("LblScore", score.transform);

        SceneMenuUpdate menu = Add<SceneMenuUpdate>("SceneMenuUpdate", ui);
        menu.ExitB = exit;
        menu.Scor = Label("LblBestScore", ui);
        menu.Tim = Label("LblBestTime", ui);
        menu.SoundEnB = Add<UISprite>("SoundEnB", ui).gameObject;
        menu.SoundDisB = Add<UISprite>("SoundDisB", ui).gameObject;

        MenuAnimation anim = Add<MenuAnimation>("MenuAnimation", ui);
        anim.BExit = exit;
        anim.WidgtLevel = level;
        anim.WidgtScore = score;

        DailyBonus bonus = Add<DailyBonus>("DailyBonus", ui);
        bonus.WidgtBonus = Off(Obj("WidgtBonus", ui));
        // The bonus widget starts inactive. Its scale tween starts from zero, and this call sets
        // no end value.
        Tween<TweenScale>(bonus.WidgtBonus, 0.3f).from = Vector3.zero;
        bonus.LblScore = Label("LblBonus", bonus.WidgtBonus.transform);
        bonus.Bonus = Add<UISprite>("Bonus", bonus.WidgtBonus.transform);
        Tween<TweenScale>(bonus.Bonus.gameObject, 0.3f).to = new Vector3(1.3f, 1.3f, 1f);

        // UI helpers: a localised loading label, a sprite's aspect ratio, a tinted empty image, a spinner.
        GameObject loading = Obj("LblLoading", ui);
        // The loading text is a UnityEngine.UI.Text, so Screen lists it as "LblLoading: LOADING"
        // while it is enabled.
        Add<Text>(loading).text = "LOADING";
        Add<LocalizeUIText>(loading);
        Add<NULoadingLabel>(loading);
        GameObject logo = Obj("Logo", ui);
        // The sprite is 200 by 100, which gives the aspect-ratio helpers a 2 to 1 image.
        Add<Image>(logo).sprite = Sprite.Create(new Texture2D(200, 100), new Rect(0, 0, 200, 100), Vector2.zero);
        Add<AspectRatioFitter>(logo);
        Add<AspectRatioHelper>(logo);
        Add<MissingImageColor>(Add<Image>("Banner", ui).gameObject);
        // The spinner is made with a RectTransform from the start, so it is built by hand instead
        // of through Obj. It is parented the same way Obj does it, with worldPositionStays false.
        GameObject spinner = new GameObject("Spinner", typeof(RectTransform));
        spinner.transform.SetParent(ui, false);
        // A SpeedVector of -90 on z.
        Add<NURotator>(spinner).SpeedVector = new Vector3(0, 0, -90);
        Add<OSXHandler>("OSXHandler");
        FillUnassigned();
    }

    public static void Select()
    {
        // The same data holders are made again in this scene.
        DataHolders();
        Transform ui = Obj("UI Root").transform;
        Add<SwipeControl>("SwipeControl", ui);

        // Karts on the stand, each with its coloured part.
        var models = new GameObject[5];
        // Five karts stand here, against the three models in DataAboutKarts. Each one has the same
        // tagged colour part as the game's karts.
        for (int i = 0; i < models.Length; i++)
        {
            models[i] = Obj("Kart" + (i + 1));
            Add<Renderer>("PartKartForColor", models[i].transform, tag: "PartKartForColor");
        }
        ScenaVibora stand = Add<ScenaVibora>("ScenaVibora", ui);
        stand.MasKarts = models;

        // The buy buttons lie in the kart step's widget, so they show on that step only.
        GameObject widgetStat = Obj("WidgetStat", ui);
        GameObject buyIOS = Obj("BtnBuyKart", widgetStat.transform), selectIOS = Obj("BtnSelectKart", ui);
        GameObject buyMac = Obj("BtnBuyKart_MAC", widgetStat.transform), selectMac = Obj("BtnSelectKart_MAC", ui);
        // Both platform sets of buttons get a sprite. The same four objects go to
        // DetectGUIPlatform and to MenuSelectControl.
        foreach (GameObject b in new[] { buyIOS, selectIOS, buyMac, selectMac }) Add<UISprite>(b);
        DetectGUIPlatform platform = Add<DetectGUIPlatform>("DetectGUIPlatform", ui);
        platform.BtnBuyKart_iOS = buyIOS;
        platform.BtnSelectKart_iOS = selectIOS;
        platform.BtnBuyKart_MAC = buyMac;
        platform.BtnSelectKart_MAC = selectMac;

        MenuSelectControl control = Add<MenuSelectControl>("MenuSelectControl", ui);
        control.BtnBuyKart_iOS = buyIOS;
        control.BtnSelectKart_iOS = selectIOS;
        control.BtnBuyKart_MAC = buyMac;
        control.BtnSelectKart_MAC = selectMac;
        // Stats of the kart on the stand, and the upgrade and paint widgets.
        control.WidgetStat = widgetStat;
        Transform stat = control.WidgetStat.transform;
        control.LblMaxSpeed = Label("LblMaxSpeed", stat);
        control.LblFullTorqWheels = Label("LblFullTorqWheels", stat);
        control.LblDownforce = Label("LblDownforce", stat);
        control.StatKartEngine = Add<UISprite>("StatKartEngine", stat);
        control.StatKartBoost = Add<UISprite>("StatKartBoost", stat);
        control.StatKartMass = Add<UISprite>("StatKartMass", stat);
        control.WidgetModifCharact = Obj("WidgetModifCharact", ui);
        Transform modif = control.WidgetModifCharact.transform;
        control.LblMaxSpeedModif = Label("LblMaxSpeedModif", modif);
        control.LblFullTorqWheelsModif = Label("LblFullTorqWheelsModif", modif);
        control.LblDownforceModif = Label("LblDownforceModif", modif);
        control.StatKartEngineModif = Add<UISprite>("StatKartEngineModif", modif);
        control.StatKartBoostModif = Add<UISprite>("StatKartBoostModif", modif);
        control.StatKartMassModif = Add<UISprite>("StatKartMassModif", modif);
        control.LblModifEngine = Label("LblModifEngine", modif);
        control.LblModifBoost = Label("LblModifBoost", modif);
        control.LblModifMass = Label("LblModifMass", modif);
        control.LblCostModifEngine = Label("LblCostModifEngine", modif);
        control.LblCostModifBoost = Label("LblCostModifBoost", modif);
        control.LblCostModifMass = Label("LblCostModifMass", modif);
        control.WidgetModifColor = Obj("WidgetModifColor", ui);
        control.StatKartColor = new UISprite[4];
        // The fourth swatch is the same value as Unity's Color.yellow. The swatches are Colour1 to
        // Colour4 in the order red, green, blue, yellow.
        Color[] paints = { Color.red, Color.green, Color.blue, new Color(1f, 0.92f, 0.016f) };
        for (int i = 0; i < paints.Length; i++)
        {
            control.StatKartColor[i] = Add<UISprite>("Colour" + (i + 1), control.WidgetModifColor.transform);
            control.StatKartColor[i].color = paints[i];
        }
        // Lock overlays over the three upgrade buttons.
        control.BlockModif = new UISprite[3];
        for (int i = 0; i < 3; i++) control.BlockModif[i] = Add<UISprite>("BlockModif" + (i + 1), modif);
        // The array is empty, not null, so FillUnassigned leaves it empty. It only fills null
        // slots, and only a null array is replaced with three.
        control.IconsModif = new UISprite[0];
        control.UIBlockKart = Obj("UIBlockKart", ui);
        // The kart level and cost labels are made only as children and are not stored in any
        // field.
        Label("LblKartLevel", control.UIBlockKart.transform);
        control.UICostKart = Obj("UICostKart", ui);
        Label("LblKartCost", control.UICostKart.transform);
        control.WidgetTasks = Obj("WidgetTasks", ui);
        // The task blocks are numbered from 0, BlockTask0 to BlockTask5, unlike the other objects
        // here that start at 1.
        control.UIListBlockTasks = new GameObject[6];
        for (int i = 0; i < 6; i++)
        {
            control.UIListBlockTasks[i] = Obj("BlockTask" + i, control.WidgetTasks.transform);
            Label("LblTaskLevel" + i, control.UIListBlockTasks[i].transform);
        }
        control.WidgetSlide = new GameObject[3];
        control.ActiveThumbl = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            control.WidgetSlide[i] = Obj("Slide" + (i + 1), control.WidgetTasks.transform);
            control.ActiveThumbl[i] = Obj("Thumb" + (i + 1), control.WidgetTasks.transform);
            // Each slide's position tween starts from its own position and calls OffTweenSwipe
            // when it ends. The method group is turned into a UnityAction, so the method must take
            // no argument.
            Tween<TweenPosition>(control.WidgetSlide[i], 0.3f, control.OffTweenSwipe);
        }
        control.SprtScore = Add<UISprite>("SprtScore", ui);
        // The score sprite grows to 1.3 over 0.5 s, then calls OffShowLowScore.
        Tween<TweenScale>(control.SprtScore.gameObject, 0.5f, control.OffShowLowScore).to = new Vector3(1.3f, 1.3f, 1f);
        control.LblSpentScore = Label("LblSpentScore", ui);
        control.LblSpentScore.enabled = false;
        // The spent-score label starts disabled. Its move lasts 0.3 s and then calls
        // ShowAlphaSPSCORE, and its 0.2 s fade to 0 calls OffShowSpentScore.
        Tween<TweenPosition>(control.LblSpentScore.gameObject, 0.3f, control.ShowAlphaSPSCORE);
        Tween<TweenAlpha>(control.LblSpentScore.gameObject, 0.2f, control.OffShowSpentScore).to = 0f;

        // Nine track buttons and three task slots per slide; the highlights glide onto the choice.
        TouchOnTrack tracks = Add<TouchOnTrack>("TouchOnTrack", control.WidgetTasks.transform);
        tracks.UITrack = new GameObject[9];
        // Track buttons sit at x = 0.3i along y = 0.5, so Track9 is at x = 2.4. The tasks below
        // mirror them at y = -0.5.
        for (int i = 0; i < 9; i++) tracks.UITrack[i] = Obj("Track" + (i + 1), control.WidgetTasks.transform, 0.3f * i, 0.5f);
        TouchOnObject tasks = Add<TouchOnObject>("TouchOnObject", control.WidgetTasks.transform);
        tasks.UITask = new GameObject[9];
        for (int i = 0; i < 9; i++) tasks.UITask[i] = Obj("Task" + (i + 1), control.WidgetTasks.transform, 0.3f * i, -0.5f);
        // The two back targets carry only their tags.
        Obj("BackSelectTrack", control.WidgetTasks.transform, tag: "backSelectTrack");
        Obj("BackSelectTask", control.WidgetTasks.transform, tag: "backSelectTask");
        FillUnassigned();
    }
}
