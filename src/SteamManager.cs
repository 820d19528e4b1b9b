/*
 * Stores the most recently awakened SteamManager in a static slot and exposes its initialised flag
 * through a static property.
 */
using UnityEngine;
using Steamworks;
using DG.Tweening;

[DisallowMultipleComponent]
public class SteamManager : MonoBehaviour
{
    private static SteamManager s_instance;
    private static SteamManager Instance {
        get {
            return s_instance;
        }
    }


    private static bool s_EverInialized;

    private bool m_bInitialized=false;

    void Awake()
    {
        s_instance = this;
    }

    public static bool Initialized {
        get {
            // Reading this before any instance has run Awake throws, because the stored instance
            // is still null.
            return Instance.m_bInitialized;
        }
    }
}
