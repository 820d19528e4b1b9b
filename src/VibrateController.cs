/*
 * Passes vibration on/off switching and haptic playback on to the VibrateManager singleton, which
 * holds the actual state; toggling reads that state, then writes its opposite.
 */
using MoreMountains.NiceVibrations;
using UnityEngine;

public class VibrateController : MonoBehaviour
{
    private DataBase data;
    private void Start()
    {
        data = DataManager.Instance.getData("vibrateData");
    }

    public void change()
    {
        if (getStatus())
        {
            setStatus(0);
        }
        else
        {
            setStatus(1);
        }
    }


    public void open()
    {
        setStatus(1);
    }

    public void close()
    {
        setStatus(0);
    }

    /// <summary>
    /// Only 1 turns vibration on; 0 or any other number turns it off.
    /// </summary>
    public  void setStatus(int status)
    {
        VibrateManager.Instance.SetVibrateStatus(status==1);
    }

    public bool getStatus()
    {
        return VibrateManager.Instance.GetVibrateStatus();
    }
    public void Vibrate(HapticTypes t)
    {
        VibrateManager.Instance.Vibrate(t);
    }

}
