/*
 * Shows a text and destroys itself when its time runs out. A time of 0 or less keeps the view
 * until something else destroys it. Either way, OnDestroy then calls the callback with
 * UIChangeType.Destroy.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The hint view: a text that closes itself after its time.
/// </summary>
public class UIHint : MonoBehaviour
{
    public Text text;
    public string key;
    private float time;
    private UIChangeDelegate callback;

    public void Init(string key, string str, float time, UIChangeDelegate callback)
    {
        this.key = key;
        text.text = str;
        this.time = time;
        this.callback = callback;
    }

    void Update()
    {
        if (time <= 0)
        {
            return;
        }
        time -= Time.deltaTime;
        if (time <= 0)
        {
            Destroy(gameObject);
        }
    }

    void OnDestroy()
    {
        if (callback != null)
        {
            callback(new UIData { uiChangeType = UIChangeType.Destroy });
        }
    }
}
