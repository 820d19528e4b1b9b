/// <summary>
/// The saved tutorial step, "1" at first.
/// </summary>
public class GuideManager
{
    public static GuideManager Instance;

    public static void Init()
    {
        Instance = new GuideManager();
    }

    public string GetGuideNum()
    {
        // An unsaved step reads as "1"; SetGuideNum calls Save right after writing.
        return EncryptionManager.GetString("guideNum", "1");
    }

    public void SetGuideNum(string num)
    {
        EncryptionManager.SetString("guideNum", num);
        EncryptionManager.Save();
    }
}
