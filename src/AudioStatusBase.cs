using UnityEngine;

/// <summary>
/// A sound over an AudioSource; without one set, the object's own is used.
/// </summary>
public class AudioStatusBase : MonoBehaviour
{
    public AudioSource audioSource;

    private AudioSource Source
    {
        get
        {
            if (audioSource == null)
            {
                audioSource = GetComponent<AudioSource>();
            }
            return audioSource;
        }
    }

    public void play()
    {
        Source.Play();
    }

    public void stop()
    {
        Source.Stop();
    }

    public bool IsLoop()
    {
        return Source.loop;
    }
}
