/*
 * Queues tutorial hint keys and keeps only the first one on screen. Adding to an empty queue shows
 * it; removing the shown hint destroys its view and shows the next one. Each removed key is stored
 * as "1" through EncryptionManager.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Tutorial hints, shown one at a time in the order they were added. A removed hint's key is saved
/// as "1".
/// </summary>
public class HintManager
{
    public static HintManager Instance;

    private List<string> hintList = new List<string>();
    private GameObject hintObj;

    public static void Init()
    {
        Instance = new HintManager();
    }

    public void AddHint(string key)
    {
        if (!hintList.Contains(key))
        {
            hintList.Add(key);
            // A count of 1 means the queue was empty, so nothing is on screen yet; later keys wait
            // until the ones ahead are removed.
            if (hintList.Count == 1)
            {
                ShowHint();
            }
        }
    }

    public bool IsHint(string key)
    {
        return hintList.Contains(key);
    }

    public void RemoveHint(string key)
    {
        int index = hintList.IndexOf(key);
        if (index < 0)
        {
            return;
        }
        hintList.RemoveAt(index);
        EncryptionManager.SetString(key, "1");
        EncryptionManager.Save();
        if (index == 0)
        {
            Object.Destroy(hintObj);
            ShowHint();
        }
    }

    private void ShowHint()
    {
        if (hintList.Count > 0)
        {
            hintObj = UIController.Instance.PushHint(hintList[0], hintList[0], null, false, null, 0);
        }
    }
}
