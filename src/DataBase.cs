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

    public void SetNumberValue(string key, double value)
    {
        numberDic[key] = value;
        Change(key, value);
    }

    public double GetNumberValue(string key)
    {
        double value;
        return numberDic.TryGetValue(key, out value) ? value : 0;
    }

    public void SetStringValue(string key, string value)
    {
        stringDic[key] = value;
        Change(key, value);
    }

    public string GetStringValue(string key)
    {
        string value;
        return stringDic.TryGetValue(key, out value) ? value : null;
    }

    public void SetVectorValue(string key, Vector3 value)
    {
        vectorDic[key] = value;
        Change(key, value);
    }

    public Vector3 GetVectorValue(string key)
    {
        Vector3 value;
        return vectorDic.TryGetValue(key, out value) ? value : Vector3.zero;
    }

    public void SetObjectValue(string key, object value)
    {
        objectDic[key] = value;
        Change(key, value);
    }

    public object GetObjectValue(string key)
    {
        object value;
        return objectDic.TryGetValue(key, out value) ? value : null;
    }

    public void SetDataValue(string key, DataBase value)
    {
        dataDic[key] = value;
        Change(key, value);
    }

    public DataBase GetDataValue(string key)
    {
        DataBase value;
        return dataDic.TryGetValue(key, out value) ? value : null;
    }
}
