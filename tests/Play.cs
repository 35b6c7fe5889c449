using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Runs the game as the host does: each start on a prefs file of its own.</summary>
static class Play
{
    public static string Prefs;
    public static string Today { get { return "dailybonus=" + DateTime.Now.DayOfYear; } }

    /// <summary>Starts in "menu" with these saved "key=value" prefs.</summary>
    public static void Start(params string[] prefs)
    {
        Prefs = Path.Combine(Path.GetTempPath(), "kart-test-" + Guid.NewGuid() + ".txt");
        File.WriteAllLines(Prefs, prefs.Select(p => p.Replace('=', '\t')));
        Restart();
    }

    /// <summary>Starts again on the same prefs file, as a later launch.</summary>
    public static void Restart()
    {
        Environment.SetEnvironmentVariable("KART_PREFS", Prefs);
        Program.Boot();
    }

    /// <summary>A later launch, straight on to "SelectMenu".</summary>
    public static void Select(params string[] prefs)
    {
        Start(prefs.Concat(new[] { "firstrun=1", Today }).ToArray());
        ScenaVibora.NumberKart = 0;
        Click("FirstLaunch.ClickPlay");
    }

    /// <summary>Through the selection to a started race on that track and task.</summary>
    public static void Race(int track, int task, params string[] prefs)
    {
        Select(prefs.Concat(new[] { "slide1=<track>" + track + "</track><task>" + task + "</task>" }).ToArray());
        for (int i = 0; i < 3; i++) Click("MenuSelectControl.ClickNextStep");
        Click("TutorialControl.ClickStartGame");
    }

    public static void Click(string target, string arg = null) { Program.Click(target, arg); }
    public static void Wait(float seconds) { Program.Wait(seconds); }

    public static T Find<T>() where T : Component { return (T)UnityEngine.Object.FindObjectsOfType(typeof(T)).FirstOrDefault(); }
    public static GameObject Obj(string name) { return GameObject.Find(name); }
    public static string Text(string label) { return Obj(label).GetComponent<UILabel>().text; }
    public static string Saved(string key) { return File.ReadAllLines(Prefs).Where(l => l.StartsWith(key + "\t")).Select(l => l.Substring(key.Length + 1)).FirstOrDefault(); }
    public static GameObject Kart() { return GUIController.Inst.ListKarts[ScenaVibora.NumberKart]; }
    public static GameObject Track() { return TrackControl.Inst.ListTracks[MenuSelectControl.NumberSelectTrack].__ArrTracks; }

    /// <summary>Drives on with the pedal until the condition holds, at most that long.</summary>
    public static void DriveUntil(Func<bool> done, float seconds = 20f)
    {
        Click("ImputController.Gaz");
        for (int i = 0; i < seconds * 30 && !done(); i++) Engine.Step(Program.FRAME);
    }
}
