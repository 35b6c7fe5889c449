using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts the engine anew on a prefs file of its own.</summary>
static class Fresh
{
    public static void Empty()
    {
        Environment.SetEnvironmentVariable("KART_PREFS", Path.Combine(Path.GetTempPath(), "kart-test-" + Guid.NewGuid() + ".txt"));
        SceneManager.AddScene("empty", () => { });
        Engine.Boot(typeof(Player).Assembly, "empty");
    }
}
