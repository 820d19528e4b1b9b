using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Does the host's part for the tests: a new run of the program with its own save folder, the
/// start scene built as Unity would (by default only the main camera and InitGame), and frames.
/// </summary>
static class Host
{
    /// <summary>Starts the program afresh; the save folder is kept when given.</summary>
    public static string Boot(RuntimePlatform platform = RuntimePlatform.LinuxPlayer, string saveFolder = null, System.Action scene = null)
    {
        saveFolder = saveFolder ?? Directory.CreateTempSubdirectory("game-test").FullName;
        Environment.SetEnvironmentVariable("GAME_DATA_PATH", saveFolder);
        PlayerLoop.Reset();
        Application.platform = platform;
        BuglyManager.instance = null;
        typeof(InitGame).GetField("isInit", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, false);
        (scene ?? Scenes.Base)();
        PlayerLoop.Step(0.02f);
        return saveFolder;
    }

    public static void Press(KeyCode key)
    {
        Input.PressKey(key);
        PlayerLoop.Step(0.02f);
        Input.ReleaseKey(key);
    }

    public static GameObject Screen(string name)
    {
        Transform t = GameObjManager.Instance.uiRoot.Cast<Transform>().LastOrDefault(c => c.name == name);
        return t == null ? null : t.gameObject;
    }

    /// <summary>Counts the active objects with that name, renaming each one found.</summary>
    public static int CountNamed(string name)
    {
        int n = 0;
        while (GameObject.Find(name) is GameObject g)
        {
            g.name = "counted";
            n++;
        }
        return n;
    }
}
