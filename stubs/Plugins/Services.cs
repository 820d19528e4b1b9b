// Stand-ins for Firebase analytics, Bugly crash reports, Nice Vibrations, Steam's namespace, the
// web view, the native share sheet, the on-screen joystick and GUI Animator: each records or
// prints what it is given.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Firebase.Analytics
{
    public static class FirebaseAnalytics
    {
        public static readonly List<string> events = new List<string>();
        public static void LogEvent(string name) { events.Add(name); }
    }
}

public static class BuglyAgent
{
    public static string appId;
    public static void ConfigDebugMode(bool enable) { }
    public static void InitWithAppId(string id) { appId = id; Debug.Log("Bugly " + id); }
    public static void EnableExceptionHandler() { }
}

namespace MoreMountains.NiceVibrations
{
    public enum HapticTypes { Selection, Success, Warning, Failure, LightImpact, MediumImpact, HeavyImpact, None }

    public static class MMVibrationManager
    {
        public static readonly List<HapticTypes> played = new List<HapticTypes>();
        public static void Haptic(HapticTypes type) { played.Add(type); }
    }
}

namespace Steamworks
{
}

public class WebViewObject : MonoBehaviour
{
}

public class NativeSocialShareManager : MonoBehaviour
{
    public static NativeSocialShareManager Instance { get; set; }
    public readonly List<string> shared = new List<string>();

    /// <summary>What the share sheet reports; the host chooses it.</summary>
    public bool success = true;

    /// <summary>The share sheet; it reports the outcome the host chose.</summary>
    public void Share(string text, string imagePath, Action<bool, string> callback)
    {
        shared.Add(text + (imagePath == null ? "" : " " + imagePath));
        Debug.Log("Share " + text + " " + imagePath);
        callback(success, text);
    }
}

public class Joystick : MonoBehaviour
{
    public float Horizontal;
}

public class GUIAnimSystemFREE
{
    static GUIAnimSystemFREE instance;
    public static GUIAnimSystemFREE Instance { get { return instance ?? (instance = new GUIAnimSystemFREE()); } }
    public bool m_AutoAnimation = true;
    public readonly List<string> played = new List<string>();
    public void PlayInAnims(Transform t, bool children) { played.Add("in " + t.name); }
    public void PlayOutAnims(Transform t, bool children) { played.Add("out " + t.name); }
}
