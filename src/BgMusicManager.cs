using UnityEngine;

/// <summary>
/// Plays the background clip "Music/name" and records its name in GameBaseStatus.
/// </summary>
public class BgMusicManager : MonoBehaviour
{
    private static BgMusicManager instance;
    public static BgMusicManager Instance
    {
        get
        {
            if (instance == null)
            {
                GameObject g = new GameObject("BgMusicManager");
                DontDestroyOnLoad(g);
                g.AddComponent<AudioSource>().loop = true;
                instance = g.AddComponent<BgMusicManager>();
            }
            return instance;
        }
    }

    /// <summary>
    /// An empty name keeps the music that is playing.
    /// </summary>
    public void UpdateMusic(string name, float volume)
    {
        if (string.IsNullOrEmpty(name))
        {
            return;
        }
        AudioSource source = GetComponent<AudioSource>();
        source.clip = LoadObjManager.Instance.GetLoadObj<AudioClip>("Music/" + name);
        source.volume = volume;
        source.Play();
        GameBaseStatus.Instance.SetGBMusicName(name);
    }
}
