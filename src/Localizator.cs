using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Looks texts up in the table shipped in Resources/Localization ("key=text" lines). A key that is
/// not in the table is returned as it is. The table is read once at start-up.
/// </summary>
public static class Localizator
{
    public static bool isInited;

    static Dictionary<string, string> table = new Dictionary<string, string>();

    [RuntimeInitializeOnLoadMethod]
    static void Init()
    {
        ForceInit();
    }

    public static void ForceInit()
    {
        table.Clear();
        TextAsset asset = Resources.Load<TextAsset>("Localization");
        if (asset != null)
        {
            foreach (string line in asset.text.Split('\n'))
            {
                int split = line.IndexOf('=');
                if (split > 0)
                {
                    table[line.Substring(0, split).Trim()] = line.Substring(split + 1).Trim();
                }
            }
        }
        isInited = true;
    }

    public static string Localize(string key)
    {
        string text;
        return table.TryGetValue(key, out text) ? text : key;
    }
}
