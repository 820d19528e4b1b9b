using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Runs delayed actions once their game time has passed, and bound actions every Update.
/// </summary>
public class Timer : MonoBehaviour
{
    public static Timer Instance { get; set; }

    private float nowTime;
    private List<KeyValuePair<float, Action>> delayList = new List<KeyValuePair<float, Action>>();
    private List<Action> updateList = new List<Action>();

    /// <summary>
    /// 0 seconds runs the action on the next Update.
    /// </summary>
    public void DelayInvoke(float time, Action action)
    {
        delayList.Add(new KeyValuePair<float, Action>(nowTime + time, action));
    }

    public void BindUpdate(Action action)
    {
        updateList.Add(action);
    }

    void Update()
    {
        nowTime += Time.deltaTime;
        // Actions added while these run wait for a later Update.
        var due = delayList.ToLookup(d => d.Key <= nowTime + 0.0001f);
        delayList = due[false].ToList();
        foreach (var item in due[true].OrderBy(d => d.Key))
        {
            item.Value();
        }
        foreach (var action in updateList.ToArray())
        {
            action();
        }
    }
}
