/*
 * Caches one AudioStatusBase per clip name on the GameObject given to Init, which must run before
 * Instance is used. The first request for a name adds a new AudioSource holding the clip loaded
 * from "Music/" + name, together with an AudioStatusBase pointed at it. Later requests for that
 * name return the cached one.
 */
using System.Collections.Generic;
using UnityEngine;

public enum MusicEnum
{
    die
}

/// <summary>
/// One AudioStatusBase for each clip name, on the object given to Init.
/// </summary>
public class AudioManager
{
    public static AudioManager Instance;

    private GameObject target;
    private Dictionary<string, AudioStatusBase> audioDic = new Dictionary<string, AudioStatusBase>();

    public static void Init(GameObject g)
    {
        Instance = new AudioManager();
        Instance.target = g;
    }

    public AudioStatusBase GetDefaultAudioStatusBase(string name)
    {
        AudioStatusBase audio;
        if (!audioDic.TryGetValue(name, out audio))
        {
            AudioSource source = target.AddComponent<AudioSource>();
            source.clip = LoadObjManager.Instance.GetLoadObj<AudioClip>("Music/" + name);
            audio = target.AddComponent<AudioStatusBase>();
            audio.audioSource = source;
            audioDic[name] = audio;
        }
        return audio;
    }
}
