/*
 * Checks small view, UI and demo scripts by putting each on a bare object, running frames, then
 * changing data or input and reading what they show. Add<T> makes one named object per component.
 * ViewsFollowTheirData binds views to game status and data entries; DemoAndTrialScriptsRunOnce
 * drives demo and trial components under an Android boot with held keys and an axis value.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class SmallScriptTests
{
    static T Add<T>(string name) where T : Component
    {
        return new GameObject(name).AddComponent<T>();
    }

    [Fact]
    public void ViewsFollowTheirData()
    {
        Host.Boot();
        var status = GameStatus.Instance.gameStatusData;
        var fly = Add<FlyButton>("FlyButton");
        fly.button = fly.gameObject.AddComponent<Image>();
        var full = Add<FullButton>("FullButton");
        full.button = full.gameObject.AddComponent<Image>();
        var lv = Add<BindLvNum>("Lv");
        lv.dataName = "level";
        lv.tex = lv.gameObject.AddComponent<Text>();
        var fade = Add<UpdateColor>("Fade");
        fade.spriteRenderer = fade.gameObject.AddComponent<SpriteRenderer>();
        var move = new GameObject("Panel", typeof(RectTransform));
        move.AddComponent<Move>();
        var hidden = new GameObject("Hidden");
        Add<TapTap>("TapTap").targets.Add(hidden.transform);
        var show = Add<InScreenShow>("InScreen");
        show.obj.Add(hidden);
        // One frame lets every component start before the data changes below.
        PlayerLoop.Step(0.02f);

        status.SetStringValue("FindFriends", "1");
        DataManager.Instance.getData("IsJump").SetNumberValue("jump", 1);
        status.SetNumberValue("level", 3.9);
        // The views update without another frame; alpha 160/255 is about 0.627.
        Assert.Equal(160f / 255f, fly.button.color.a, 3);
        Assert.Equal(160f / 255f, full.button.color.a, 3);
        // Level 3.9 is shown as "Lv: 3", cut to a whole number.
        Assert.Equal("Lv: 3", lv.tex.text);

        move.GetComponent<Move>().moveAutoStart();
        PlayerLoop.Run(1.1f);
        // After 1.1 s the fade alpha lies between 0.8 and 0.811.
        Assert.InRange(fade.spriteRenderer.color.a, 0.8f, 0.811f);
        Assert.Equal(UnityEngine.Screen.height, move.transform.position.y);
        show.SendMessage("OnBecameInvisible");
        // Becoming invisible hides each object in the show list.
        Assert.False(hidden.activeSelf);

        var layer = UIController.Instance.Push("GetJinBi").GetComponent<GetJinBiLayer>();
        layer.Init(1500);
        // 1500 is shown as "2K".
        Assert.Equal("2K", layer.text.text);
        layer.Get();
        // Get adds the 1500 to the coin count and pops the screen.
        Assert.Equal(1500, status.GetNumberValue("jinBi"));
        Assert.Null(Host.Screen("GetJinBi"));
    }

    [Fact]
    public void DemoAndTrialScriptsRunOnce()
    {
        Host.Boot(RuntimePlatform.Android);
        Assert.Equal("YOUR_BUGLY_ANDROID_APP_ID", BuglyAgent.appId);

        var drop = new GameObject("Drop");
        drop.AddComponent<Rigidbody>();
        var water = Add<testWater>("Water");
        water.o = drop;
        var water2 = Add<testWater2>("Water2");
        water2.o = drop;
        var wheel = new GameObject("Wheel");
        wheel.AddComponent<Rigidbody>();
        var wheelController = wheel.AddComponent<ExampleWheelController>();
        wheelController.acceleration = 5;
        var walker = Add<testMove>("Walker");
        walker.rb2d = walker.gameObject.AddComponent<Rigidbody2D>();
        var energy = Add<Rigidbody>("Energy").gameObject.AddComponent<GameCellEnergy>();
        var sound = Add<AudioSource>("Sound").gameObject.AddComponent<DEMO_SoundManager>();
        new GameObject("Panel (Middle Center)");
        Add<GA_FREE_Demo00>("Demo");
        var window = new GameObject("Window");
        var close = Add<DEMO_DestroyWindow>("Close");
        close.transform.SetParent(window.transform);
        var link = Add<DEMO_CreateWindowShareLink>("bt_ShareLink");
        link.windowIndicator = 1;

        Input.PressKey(KeyCode.K);
        Input.PressKey(KeyCode.UpArrow);
        Input.SetAxis("Horizontal", -1);
        // One frame with K and UpArrow held and the horizontal axis at -1 drives every script at
        // once.
        PlayerLoop.Step(0.02f);
        // CountNamed renames what it counts, so each clone is counted once: 51 in all.
        Assert.Equal(51, Host.CountNamed("Drop(Clone)"));
        // An acceleration of 5 gives a torque of -5 in x, and the walker moves at -5.
        Assert.Equal(-5, wheel.GetComponent<Rigidbody>().torque.x);
        Assert.Equal(-5, walker.rb2d.velocity.x);
        Assert.False(GUIAnimSystemFREE.Instance.m_AutoAnimation);

        energy.Init(1);
        // Init(1) applies a force of -50 in x.
        Assert.Equal(-50, energy.GetComponent<Rigidbody>().force.x, 3);
        sound.PlayClickSound();
        Assert.True(sound.GetComponent<AudioSource>().isPlaying);
        close.DestroyWindowParent();
        // A destroyed object compares false, so the window itself is gone; the share link's
        // indicator goes back to 0.
        Assert.False(window);
        Assert.Equal(0, link.windowIndicator);

        PlayerLoop.Run(3.6f);
        // After 3.6 s the demo loads its next scene, having played the panel's in and then out
        // animation last.
        Assert.Equal("GA FREE - Demo01 (960x600px)", SceneManager.GetActiveScene().name);
        Assert.Equal(new[] { "in Panel (Middle Center)", "out Panel (Middle Center)" }, GUIAnimSystemFREE.Instance.played.TakeLast(2));
        Input.ReleaseKey(KeyCode.UpArrow);
    }
}
