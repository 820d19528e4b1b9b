/*
 * Wraps the "GameBaseStatus" DataBase from DataManager, so DataManager.Init must run first. Every
 * setter goes through SetStringValue, so bound callbacks fire on each set, even when the value is
 * unchanged. A getter returns null until its value has been set.
 */
using System;

/// <summary>
/// The run scene, the start scene and the background music's name, in one DataBase.
/// </summary>
public class GameBaseStatus
{
    public static GameBaseStatus Instance;

    private DataBase data;

    public static void Init()
    {
        Instance = new GameBaseStatus();
        // addData returns the existing DataBase when the name is taken, so running Init again
        // keeps the earlier values and bindings.
        Instance.data = DataManager.Instance.addData("GameBaseStatus");
    }

    public void SetRunSceneName(string name)
    {
        data.SetStringValue("runSceneName", name);
    }

    public string GetRunSceneName()
    {
        return data.GetStringValue("runSceneName");
    }

    public void SetStartSceneName(string name)
    {
        data.SetStringValue("startSceneName", name);
    }

    public string GetStartSceneName()
    {
        return data.GetStringValue("startSceneName");
    }

    public void SetGBMusicName(string name)
    {
        data.SetStringValue("gbMusicName", name);
    }

    public string GetGBMusicName()
    {
        return data.GetStringValue("gbMusicName");
    }

    public void Bind(Action<DataBase> callback)
    {
        data.Bind(callback);
    }

    public void Unbind(Action<DataBase> callback)
    {
        data.Unbind(callback);
    }
}
