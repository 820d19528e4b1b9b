/*
 * Fills in the prompt and the two button labels. Either button destroys the view and passes sure
 * or cancel to the callback. Unity destroys the object only at the end of the frame, so the
 * callback runs while the view still exists.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The select hint view: a text with a confirm and a cancel button.
/// </summary>
public class UISelectHint : MonoBehaviour
{
    public Text text;
    public Text sureText;
    public Text cancelText;
    public string key;
    private Action<SelectStatus> callback;

    public void Init(string key, string str, string sure, string cancel, Action<SelectStatus> callback)
    {
        this.key = key;
        text.text = str;
        sureText.text = sure;
        cancelText.text = cancel;
        this.callback = callback;
    }

    public void OnSure()
    {
        Select(SelectStatus.sure);
    }

    public void OnCancel()
    {
        Select(SelectStatus.cancel);
    }

    private void Select(SelectStatus status)
    {
        Destroy(gameObject);
        callback(status);
    }
}
