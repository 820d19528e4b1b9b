using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public enum UIChangeType
{
    Destroy,
    close_callback
}

public class UIData
{
    public UIChangeType uiChangeType;
}

public delegate void UIChangeDelegate(UIData data);

/// <summary>
/// The confirm and cancel buttons of a select hint.
/// </summary>
public enum SelectStatus
{
    sure,
    cancel
}

/// <summary>
/// Screens are UIPrefabs/name under the UI root, kept as a stack. Hints and select hints are shown
/// over them and close themselves.
/// </summary>
public class UIController
{
    public static UIController Instance;

    private List<GameObject> uiList = new List<GameObject>();

    public static void Init()
    {
        Instance = new UIController();
    }

    private GameObject Create(string name)
    {
        GameObject g = UnityEngine.Object.Instantiate(LoadObjManager.Instance.GetLoadObj<GameObject>("UIPrefabs/" + name), GameObjManager.Instance.uiRoot, false);
        g.name = name;
        return g;
    }

    public GameObject Push(string name)
    {
        GameObject g = Create(name);
        uiList.Add(g);
        return g;
    }

    public void Pop(string name)
    {
        GameObject g = uiList.FindLast(u => u != null && u.name == name);
        if (g != null)
        {
            uiList.Remove(g);
            UnityEngine.Object.Destroy(g);
        }
    }

    /// <summary>
    /// Closes the top screen; false when none is open.
    /// </summary>
    public bool PopTop()
    {
        uiList.RemoveAll(u => u == null);
        if (uiList.Count == 0)
        {
            return false;
        }
        Pop(uiList[uiList.Count - 1].name);
        return true;
    }

    /// <summary>
    /// Shows string.Format(localized text, args) and closes after time seconds (never when time is 0),
    /// then calls callback with UIChangeType.Destroy. The flag has no effect that its callers show.
    /// </summary>
    public GameObject PushHint(string key, string text = "", string[] args = null, bool flag = true, UIChangeDelegate callback = null, float time = 2f)
    {
        GameObject g = Create("Hint");
        string str = LocalizationManager.Instance.GetLocalizedValue(text);
        g.GetComponent<UIHint>().Init(key, args == null ? str : string.Format(str, args), time, callback);
        return g;
    }

    public GameObject PushSelectHint(string key, Action<SelectStatus> callback, string text, string[] args = null, string sureText = "确定", string cancelText = "取消")
    {
        GameObject g = Create("SelectHint");
        string str = LocalizationManager.Instance.GetLocalizedValue(text);
        g.GetComponent<UISelectHint>().Init(key, args == null ? str : string.Format(str, args),
            LocalizationManager.Instance.GetLocalizedValue(sureText), LocalizationManager.Instance.GetLocalizedValue(cancelText), callback);
        return g;
    }
}
