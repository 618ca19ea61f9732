/*
 * Gives each test a fresh save folder and reset engine and Steam state, starts a scene, then
 * drives it through Commands and reads back scene objects, the save file and achievement flags.
 * Start must run first, because Folder, and so SaveFile and WriteSave, depend on it.
 */
using System;
using System.IO;
using Steamworks;
using UnityEngine;
using Xunit;

// Engine state is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the example's scenes on a fresh save folder and drives them with its commands.
/// </summary>
static class Play
{
    public static string Folder;

    public static void Start(string scene, bool tutorials = true)
    {
        // A new GUID on every call keeps one test's saves out of the next.
        Folder = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
        Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", Folder);
        Environment.SetEnvironmentVariable("STEAM_ID", "1001");
        Time.timeScale = 1f;
        // Passing true clears achievements as well as stats, so Achieved reflects only what this
        // test unlocked.
        SteamUserStats.ResetAllStats(true);
        if (!tutorials) { PlayerPrefs.SetInt("togglestates", 1); }
        Commands.Start(scene);
    }

    public static void Do(params string[] commands)
    {
        foreach (string command in commands) { Commands.Run(command); }
    }

    // Runs game time until the condition holds, failing after the given seconds.
    public static void Until(Func<bool> condition, float seconds)
    {
        // The condition is checked before each 0.1 s step, so one that already holds costs no game
        // time; with 40 s the assert fails after about 400 steps.
        for (float t = 0f; !condition(); t += 0.1f)
        {
            Assert.True(t < seconds, "still waiting after " + seconds + " s");
            Do("wait 0.1");
        }
    }

    /// <summary>
    /// GameObject.Find sees only active objects and returns null otherwise, so Get throws on a
    /// hidden or missing name while Shown reports false.
    /// </summary>
    public static T Get<T>(string name) { return GameObject.Find(name).GetComponent<T>(); }
    public static bool Shown(string name) { return GameObject.Find(name) != null; }
    public static string Scene { get { return UnityEngine.SceneManagement.SceneManager.GetActiveScene().name; } }

    public static string SaveFile { get { return Path.Combine(Folder, SteamUser.GetSteamID().ToString(), "UFOKO.sav"); } }

    public static void WriteSave(SaveData data)
    {
        Directory.CreateDirectory(Path.GetDirectoryName(SaveFile));
        File.WriteAllText(SaveFile, JsonUtility.ToJson(data));
    }

    public static bool Achieved(string name)
    {
        SteamUserStats.GetAchievement(name, out bool achieved);
        return achieved;
    }

    public static string Output(Action action)
    {
        TextWriter console = Console.Out;
        var output = new StringWriter();
        Console.SetOut(output);
        try { action(); }
        finally { Console.SetOut(console); }
        return output.ToString();
    }
}
