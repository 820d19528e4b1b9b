/*
 * Exercises the water ring-toss scene end to end through a test host: each test boots the scene,
 * advances the player loop by simulated seconds, drives buttons and pointer events, and checks
 * scene state plus values persisted through EncryptionManager. The static menu field is shared by
 * the helpers and every test, so Start must run before LandAllRings or any ring lookup. Tests that
 * reuse the folder returned by Start restart on the same save data, which is how persistence
 * across runs is checked.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

public class WaterTests
{
    /// <summary>
    /// Reassigned by every Start and by any test that rebuilds the scene, so helpers always reach
    /// the current scene's ring list.
    /// </summary>
    static StartScreenMenu menu;

    /// <summary>
    /// A null folder boots fresh; passing the folder from an earlier run reloads that run's saves.
    /// </summary>
    static string Start(string folder = null)
    {
        folder = Host.Boot(RuntimePlatform.LinuxPlayer, folder, () => menu = Scenes.StartWaterScene());
        // A tenth of a second lets the scene's start-up code run before assertions read it.
        PlayerLoop.Run(0.1f);
        return folder;
    }

    static void Click<T>() where T : Component
    {
        // The type parameter only selects the object name: the next-button type finds "Next", and
        // any other component type finds "Previous".
        GameObject.Find(typeof(T) == typeof(SimpleLevelButtonNext) ? "Next" : "Previous").SendMessage("OnClick");
        PlayerLoop.Run(0.1f);
    }

    static void LandAllRings()
    {
        // Every ring is triggered against the first pin's collider, which is enough to land all of
        // them.
        var pin = GameStatus.Instance.pinList[0].GetComponent<Collider>();
        foreach (var ring in menu.boxListGenerate.objList) ring.SendMessage("OnTriggerEnter", pin);
    }

    [Fact]
    public void NextAndPreviousWrapAndShowTheLevelsSavedBest()
    {
        Start();
        // The best for level 5 is written before the wrap-around reaches it, so the displayed
        // value comes from the save; level 1 has no such key and reads 0.
        EncryptionManager.SetDouble("StartWaterScene5waterHuanNumMax", 2);
        Click<SimpleLevelButtonPrevious>();
        // Previous from level 1 wraps to 5, and Next from 5 wraps back to 1.
        Assert.Equal(5, GameStatus.Instance.nowLevel);
        Assert.Equal(7, menu.boxListGenerate.objList.Count);
        Assert.Equal(2, GameStatus.Instance.gameStatusData.GetNumberValue("waterHuanNumMax"));
        Click<SimpleLevelButtonNext>();
        Assert.Equal(1, GameStatus.Instance.nowLevel);
        // Level 1 shows 3 active rings out of the 7 objects level 5 created.
        Assert.Equal(3, menu.boxListGenerate.objList.Count(r => r.activeSelf));
        Assert.Equal(0, GameStatus.Instance.gameStatusData.GetNumberValue("waterHuanNumMax"));
    }

    [Fact]
    public void HoldingTheFountainFiresDropsUntilReleased()
    {
        Start();
        var fountain = GameObject.Find("Fountain").GetComponent<Fountain>();
        // Counts active child objects of the fountain, which are the fired drops.
        System.Func<int> drops = () => fountain.transform.Cast<Transform>().Count(t => t.gameObject.activeSelf);
        fountain.OnPointerDown(new PointerEventData());
        PlayerLoop.Run(1f);
        int fired = drops();
        // Holding for 1 second fires about 20 drops; the range absorbs frame timing.
        Assert.InRange(fired, 19, 21);
        Assert.True(fountain.particle.isPlaying);
        fountain.OnPointerUp(new PointerEventData());
        PlayerLoop.Run(0.5f);
        Assert.False(fountain.particle.isPlaying);
        // Releasing stops new drops but leaves those already fired active; 2 more seconds later
        // all are inactive.
        Assert.Equal(fired, drops());
        PlayerLoop.Run(2f);
        Assert.Equal(0, drops());
    }

    [Fact]
    public void LandingEveryRingWinsTheLevelAndMarksItsButton()
    {
        Start();
        LandAllRings();
        Assert.Equal("1", EncryptionManager.GetString("StartWaterScene1IsOver"));
        Assert.Equal(3, EncryptionManager.GetDouble("StartWaterScene1waterHuanNumMax"));
        menu.boxListGenerate.objList[0].transform.position = new Vector3(5, 5, 5);

        // The level button loads the start scene again, which holds its objects anew; the level
        // shown is saved as itself.
        GameObject.Find("LevelList").transform.GetChild(3).SendMessage("OnClick");
        menu = Scenes.StartWaterScene();
        PlayerLoop.Run(0.1f);
        // The saved x is 5 from the move, yet the rebuilt ring's y is expected to be 4, not the 5
        // it was moved to.
        Assert.Equal(5, EncryptionManager.GetDouble("StartWaterScene1huanObj0Px"));
        Assert.Equal(4, menu.boxListGenerate.objList[0].transform.position.y);
        var buttons = GameObject.Find("LevelList").transform.Cast<Transform>().Select(t => t.GetComponent<SimpleLevelButton>()).ToArray();
        // Only level 1, which was won, shows the done sprite.
        Assert.Equal("Textures/level_done", buttons[0].image.sprite.name);
        Assert.Equal("Textures/level", buttons[1].image.sprite.name);

        // Leaving for a platformer level saves the rings under the water scene; the level scene
        // names itself when it is built. Its saves no longer write the rings.
        menu.boxListGenerate.objList[0].transform.position = new Vector3(0.75f, -2.5f, 0.5f);
        GameStatus.Instance.StartGame(2);
        Assert.Equal(0.75, EncryptionManager.GetDouble("StartWaterScene4huanObj0Px"));
        Assert.Equal(-2.5, EncryptionManager.GetDouble("StartWaterScene4huanObj0Py"));
        // The -1 default comes back, showing nothing was written under the level scene's key.
        Assert.Equal(-1, EncryptionManager.GetDouble("LevelScene24huanObj0Px", -1));
        Scenes.LevelScene();
        PlayerLoop.Run(0.1f);
        Assert.Equal("LevelScene2", GameBaseStatus.Instance.GetRunSceneName());
        EncryptionManager.SetDouble("LevelScene24huanObj0Px", 99);
        PlayerLoop.Pause(true);
        // After pausing in the level scene, the hand-set 99 survives, so that save left the rings'
        // keys alone.
        Assert.Equal(99, EncryptionManager.GetDouble("LevelScene24huanObj0Px", 99));
    }

    [Fact]
    public void RingAndPinPosesSavedOnLeavingALevelComeBackInTheNextRun()
    {
        // Kept so the later Start calls reload what this run saved.
        string folder = Start();
        var ring = menu.boxListGenerate.objList[1].transform;
        ring.position = new Vector3(1, 2, 3);
        ring.rotation = Quaternion.Euler(0, 0, 30);
        // A pin at z 0, and one turned about z alone, as in 2D.
        GameStatus.Instance.pinList.First(p => p.name == "Pin1").position = new Vector3(-1, -3, 0);
        GameStatus.Instance.pinList.First(p => p.name == "Pin2").rotation = Quaternion.Euler(0, 0, 45);
        Click<SimpleLevelButtonNext>();

        Start(folder);
        Assert.Equal(1, GameStatus.Instance.nowLevel);
        ring = menu.boxListGenerate.objList[1].transform;
        Assert.Equal(new Vector3(1, 2, 3), ring.position);
        // Checked to 3 decimals because angles read back from a rotation carry float error.
        Assert.Equal(30, ring.eulerAngles.z, 3);
        Assert.Equal(new Vector3(-1, -3, 0), GameStatus.Instance.pinList.First(p => p.name == "Pin1").position);
        Assert.Equal(45, GameStatus.Instance.pinList.First(p => p.name == "Pin2").eulerAngles.z, 3);

        // Quitting saves too.
        menu.boxListGenerate.objList[0].transform.position = new Vector3(-2, 1, 1);
        // Quitting without a level change must still persist the moved ring.
        PlayerLoop.Quit();
        Start(folder);
        Assert.Equal(new Vector3(-2, 1, 1), menu.boxListGenerate.objList[0].transform.position);
    }

    [Fact]
    public void ReplayResetsTimeAndRingsOnlyOnConfirmAndTheRingsTakeNewColours()
    {
        Start();
        var ring = menu.boxListGenerate.objList[0].transform;
        Vector3 start = ring.position;
        ring.position = new Vector3(5, 5, 5);
        var replay = GameObject.Find("RePlay").GetComponent<RePlayGame>();

        replay.RePlayer();
        Host.Screen("SelectHint").GetComponent<UISelectHint>().OnCancel();
        // Cancelling keeps the clock running past the 0.1 s advanced at start, and the ring stays
        // where it was moved.
        Assert.True(GameStatus.Instance.gameStatusData.GetNumberValue("playTime") > 0.1);
        Assert.Equal(new Vector3(5, 5, 5), ring.position);

        replay.RePlayer();
        // Confirming zeroes the play time and returns the ring to its starting position.
        Host.Screen("SelectHint").GetComponent<UISelectHint>().OnSure();
        Assert.Equal(0, GameStatus.Instance.gameStatusData.GetNumberValue("playTime"));
        Assert.Equal(start, ring.position);

        Color color = ring.GetComponent<SpriteRenderer>().color;
        GameObject.Find("ReSetColor").GetComponent<ReSetColor>().Reset();
        // Reset must give the ring a colour different from its current one.
        Assert.NotEqual(color, ring.GetComponent<SpriteRenderer>().color);
    }

    [Fact]
    public void IntroHintStopsAfterItsFirstButton()
    {
        string folder = Start();
        var hint = Host.Screen("SelectHint").GetComponent<UISelectHint>();
        Assert.Equal("不在提示", hint.sureText.text);
        hint.OnSure();
        Start(folder);
        // Pressing the first button once means a later run on the same saves shows no hint screen.
        Assert.Null(Host.Screen("SelectHint"));
    }
}
