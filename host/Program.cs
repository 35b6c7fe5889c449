// The host: does Unity's part for the game. It registers the three scenes, starts in "menu" as
// Unity starts the first scene, runs frames of 1/30 s and takes a user's typed commands in place of
// touches (see README).
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Program
{
    /// <summary>
    /// One frame is 1/30 s. Both Boot and every command advance time in steps of this size.
    /// </summary>
    public const float FRAME = 1f / 30f;

    public static void Boot()
    {
        // The scenes are registered before Engine.Boot, which is given "menu" to start with. One
        // frame is then run before the first command is read.
        SceneManager.AddScene("menu", MenuScenes.Menu);
        SceneManager.AddScene("SelectMenu", MenuScenes.Select);
        SceneManager.AddScene("game", GameScene.Game);
        Engine.Boot(typeof(Player).Assembly, "menu");
        Engine.Step(FRAME);
    }

    public static void Main()
    {
        // With the invariant culture, numbers typed by the user, and numbers shown, use a dot as
        // the decimal point whatever the machine's settings.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        Boot();
        Console.WriteLine("Kart game: click Component.Method [arg] | drag x0 y0 x1 y1 | wait seconds | show | quit");
        string line;
        // The loop ends when input runs out, where ReadLine returns null, or on a line that reads
        // "quit" once trimmed.
        while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
        {
            try
            {
                // Empty entries are dropped, so runs of spaces between words do no harm.
                Run(line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries));
            }
            catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException)
            {
                Console.WriteLine("? " + e.Message);
            }
        }
    }

    public static void Run(params string[] words)
    {
        if (words.Length == 0) return;
        switch (words[0])
        {
            case "click": Click(words[1], words.Length > 2 ? words[2] : null); break;
            case "drag": Drag(Num(words[1]), Num(words[2]), Num(words[3]), Num(words[4])); break;
            case "wait": Wait(Num(words[1])); break;
            case "show": Console.Write(Screen()); break;
            default: Console.WriteLine("? unknown command: " + words[0]); break;
        }
    }

    static float Num(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

    public static void Wait(float seconds)
    {
        // The frame count is rounded. "wait 1" runs 30 frames, and "wait 0.01" runs none, since
        // 0.3 rounds to 0.
        for (int i = 0; i < Math.Round(seconds / FRAME); i++) Engine.Step(FRAME);
    }

    /// <summary>What a button does: calls the public method on the active component, then runs a frame.</summary>
    public static void Click(string target, string arg = null)
    {
        string[] parts = target.Split('.');
        // The type name is looked up in the game's assembly exactly as typed, so it must be the
        // full name.
        Type type = typeof(Player).Assembly.GetType(parts[0]);
        Component component = type == null ? null : UnityEngine.Object.FindObjectsOfType(type).FirstOrDefault() as Component;
        // The method is matched by name and by parameter count, 0 without an argument and 1 with
        // one. If several match, the first found is used.
        MethodInfo method = parts.Length < 2 || type == null ? null : type.GetMethods().FirstOrDefault(m => m.Name == parts[1] && m.GetParameters().Length == (arg == null ? 0 : 1));
        if (component == null || method == null)
        {
            Console.WriteLine("? no active " + target);
            return;
        }
        object[] args = new object[0];
        if (arg != null)
        {
            // An int parameter is parsed from the argument. Any other parameter gets the active
            // object of that name, or its Transform if a Transform is wanted.
            Type p = method.GetParameters()[0].ParameterType;
            GameObject named = GameObject.Find(arg);
            if (p == typeof(int)) args = new object[] { int.Parse(arg, CultureInfo.InvariantCulture) };
            else if (named == null) throw new ArgumentException("no active object " + arg);
            else args = new object[] { p == typeof(Transform) ? (object)named.transform : named };
        }
        try
        {
            method.Invoke(component, args);
        }
        catch (TargetInvocationException e)
        {
            // An exception thrown inside the clicked method is printed, and the frame below still
            // runs.
            Console.WriteLine("Error: " + e.InnerException.GetType().Name + ": " + e.InnerException.Message);
        }
        Engine.Step(FRAME);
    }

    /// <summary>A mouse drag: press, move over a few frames, release.</summary>
    public static void Drag(float x0, float y0, float x1, float y1)
    {
        // The drag has seven pressed frames at steps i/6, then one release frame. For example,
        // "drag 0 0 60 0" presses at x = 0, 10, ..., 60 and releases at 60.
        for (int i = 0; i <= 6; i++)
        {
            Input.Feed(new Vector3(x0 + (x1 - x0) * i / 6f, y0 + (y1 - y0) * i / 6f, 0), true);
            Engine.Step(FRAME);
        }
        Input.Feed(new Vector3(x1, y1, 0), false);
        Engine.Step(FRAME);
    }

    /// <summary>Every active label, text and text mesh with its text, and every active sprite's fill.</summary>
    public static string Screen()
    {
        var s = new System.Text.StringBuilder();
        foreach (UnityEngine.Object o in UnityEngine.Object.FindObjectsOfType(typeof(Component)))
        {
            // Labels, texts and sprites are listed only while enabled, but a text mesh is listed
            // with no enabled check.
            if (o is UILabel l && l.enabled) s.AppendLine(l.name + ": " + l.text);
            else if (o is UnityEngine.UI.Text t && t.enabled) s.AppendLine(t.name + ": " + t.text);
            else if (o is TextMesh m) s.AppendLine(m.name + ": " + m.text);
            else if (o is UISprite p && p.enabled) s.AppendLine(p.name + " fill " + p.fillAmount.ToString("0.00", CultureInfo.InvariantCulture));
        }
        return s.ToString();
    }
}
