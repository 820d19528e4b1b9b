/*
 * Keeps the vibration switch in two places: the saved vibrateStatus int, and the vibrateData
 * DataBase that Init fills from it. GetVibrateStatus and Vibrate read the DataBase, while
 * SetVibrateStatus writes both so they agree. Init must run first, as data is null until then.
 */
using MoreMountains.NiceVibrations;

/// <summary>
/// The saved vibration setting, also kept as "status" in the "vibrateData" DataBase.
/// </summary>
public class VibrateManager
{
    public static VibrateManager Instance;

    private DataBase data;

    public static void Init()
    {
        Instance = new VibrateManager();
        Instance.data = DataManager.Instance.addData("vibrateData");
        Instance.data.SetNumberValue("status", EncryptionManager.GetInt("vibrateStatus", 1));
    }

    public void SetVibrateStatus(bool status)
    {
        data.SetNumberValue("status", status ? 1 : 0);
        EncryptionManager.SetInt("vibrateStatus", status ? 1 : 0);
        EncryptionManager.Save();
    }

    public bool GetVibrateStatus()
    {
        // Only 1 counts as on; an unsaved setting defaults to 1.
        return data.GetNumberValue("status") == 1;
    }

    public void Vibrate(HapticTypes type)
    {
        if (GetVibrateStatus())
        {
            MMVibrationManager.Haptic(type);
        }
    }
}
