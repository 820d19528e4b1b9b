/*
 * Keeps values in five dictionaries, one per kind, so one key can hold a number and a string
 * independently. Every Set stores the value and then runs Change, which calls the bound callbacks
 * in the order they were bound. Bind and Change both save ChangeDic and initBind, put their own in
 * place, and restore the saved ones afterwards. Because of this, a Set made inside a callback
 * leaves the outer callback's view unchanged.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Named values that views bind to. Every Set notifies the bound callbacks, even when the value is
/// unchanged; ChangeDic then holds the key that was set, and a new binding is called at once with
/// initBind true.
/// </summary>
public class DataBase
{
    private Dictionary<string, double> numberDic = new Dictionary<string, double>();
    private Dictionary<string, string> stringDic = new Dictionary<string, string>();
    private Dictionary<string, Vector3> vectorDic = new Dictionary<string, Vector3>();
    private Dictionary<string, object> objectDic = new Dictionary<string, object>();
    private Dictionary<string, DataBase> dataDic = new Dictionary<string, DataBase>();
    private List<Action<DataBase>> binds = new List<Action<DataBase>>();

    public bool initBind;
    public Dictionary<string, object> ChangeDic = new Dictionary<string, object>();

    public void Bind(Action<DataBase> callback)
    {
        binds.Add(callback);
        var lastDic = ChangeDic;
        var lastInit = initBind;
        // The empty ChangeDic during this first call means that no particular key changed.
        ChangeDic = new Dictionary<string, object>();
        initBind = true;
        callback(this);
        ChangeDic = lastDic;
        initBind = lastInit;
    }

    public void Unbind(Action<DataBase> callback)
    {
        binds.Remove(callback);
    }

    private void Change(string key, object value)
    {
        var lastDic = ChangeDic;
        var lastInit = initBind;
        ChangeDic = new Dictionary<string, object> { { key, value } };
        initBind = false;
        // ToArray takes a snapshot, so callbacks may bind or unbind during the loop. A callback
        // bound mid-loop is not called for this change; it gets only its own first call from Bind.
        foreach (var callback in binds.ToArray())
        {
            // A callback unbound by an earlier one is not called any more.
            if (binds.Contains(callback))
            {
                callback(this);
            }
        }
        ChangeDic = lastDic;
        initBind = lastInit;
    }

    private void Set<T>(Dictionary<string, T> dic, string key, T value)
    {
        dic[key] = value;
        Change(key, value);
    }

    public void SetNumberValue(string key, double value)
    {
        Set(numberDic, key, value);
    }

    public double GetNumberValue(string key)
    {
        // A missing key reads as the default for its type: 0 here, null for strings, objects and
        // DataBases, and Vector3.zero for vectors.
        return numberDic.GetValueOrDefault(key);
    }

    public void SetStringValue(string key, string value)
    {
        Set(stringDic, key, value);
    }

    public string GetStringValue(string key)
    {
        return stringDic.GetValueOrDefault(key);
    }

    public void SetVectorValue(string key, Vector3 value)
    {
        Set(vectorDic, key, value);
    }

    public Vector3 GetVectorValue(string key)
    {
        return vectorDic.GetValueOrDefault(key);
    }

    public void SetObjectValue(string key, object value)
    {
        Set(objectDic, key, value);
    }

    public object GetObjectValue(string key)
    {
        return objectDic.GetValueOrDefault(key);
    }

    public void SetDataValue(string key, DataBase value)
    {
        Set(dataDic, key, value);
    }

    public DataBase GetDataValue(string key)
    {
        return dataDic.GetValueOrDefault(key);
    }
}
