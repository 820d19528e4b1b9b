using System.IO;
using System.Linq;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GardenTests
{
    static T Add<T>(GameObject g) where T : Component
    {
        return g.AddComponent<T>();
    }

    static DataBase Status
    {
        get { return GameStatus.Instance.gameStatusData; }
    }

    /// <summary>
    /// Builds an inactive tile that has every child and renderer the cell's fields point at, then
    /// activates it.
    /// </summary>
    static GameCell Cell()
    {
        var g = new GameObject("Cell");
        g.SetActive(false);
        var cell = Add<GameCell>(g);
        cell.dikuaiSprite = Add<SpriteRenderer>(g);
        cell.ZhiWuT = Scenes.Child(g, "ZhiWu").transform;
        cell.zhiWuSprite = Add<SpriteRenderer>(cell.ZhiWuT.gameObject);
        cell.ZhiWuTEx = Scenes.Child(g, "ZhiWuEx").transform;
        cell.jinDuTEx = Scenes.Child(g, "JinDuEx").transform;
        cell.jinDuT = Scenes.Child(cell.jinDuTEx.gameObject, "JinDu").transform;
        cell.jinDuSprite = Add<SpriteRenderer>(cell.jinDuT.gameObject);
        cell.water = Scenes.Child(g, "Water");
        cell.anim = Add<Animation>(g);
        g.SetActive(true);
        return cell;
    }

    [Fact]
    public void TapsFillATileCreditOnlyWhatFilledItAndCollectingMovesThePendingCoins()
    {
        Host.Boot(RuntimePlatform.Android);
        Status.SetNumberValue("level", 3);
        var cell = Cell();
        Assert.False(cell.Init());
        var bind = Scenes.Add<BindNum>(new GameObject("JinBiText"));
        bind.dataName = "jinBi";
        bind.tex = Scenes.Add<Text>(bind.gameObject);
        // One frame runs Start, so the BindNum is bound before the taps.
        PlayerLoop.Step(0.02f);

        cell.onClick(3);
        cell.onClick(3);
        // Two taps of 3 make the bar 0.6 wide (0.75 × 0.8) and add 6 pending coins.
        Assert.Equal(0.75f * 0.8f, cell.jinDuSprite.size.x, 4);
        Assert.Equal(6, Status.GetNumberValue("jinBiEx"));
        cell.onClick(3);
        // The third tap fills the tile and is credited only the 2 that filled it, for 8 in all. A
        // full tile takes no more.
        Assert.Equal(8, Status.GetNumberValue("jinBiEx"));
        cell.onClick(3);
        Assert.Equal(8, Status.GetNumberValue("jinBiEx"));
        PlayerLoop.Run(0.5f);
        Assert.False(cell.ZhiWuT.gameObject.activeSelf);

        var collect = new GameObject("Get").AddComponent<GetJinBi>();
        int shown = AdBase.shown.Count;
        // Nine collects 0.2 s apart move the 8 pending coins into jinBi, empty jinBiEx, and show
        // exactly two ads in all.
        for (int i = 0; i < 9; i++)
        {
            collect.Get();
            PlayerLoop.Run(0.2f);
        }
        Assert.Equal(8, Status.GetNumberValue("jinBi"));
        Assert.Equal(0, Status.GetNumberValue("jinBiEx"));
        Assert.Equal("8.0", bind.tex.text);
        Assert.Equal(shown + 2, AdBase.shown.Count);
    }

    static CardCell Card(int index, int type)
    {
        var g = new GameObject("Card");
        var card = Add<CardCell>(g);
        card.sprite = Add<Image>(Scenes.Child(g, "Sprite"));
        card.spriteB = Add<Image>(Scenes.Child(g, "B"));
        card.spriteA = Add<Image>(Scenes.Child(g, "A"));
        card.spriteM = Add<Image>(Scenes.Child(g, "M"));
        card.lvT = Add<Text>(Scenes.Child(g, "Lv"));
        card.needT = Add<Text>(Scenes.Child(g, "Need"));
        card.attackT = Add<Text>(Scenes.Child(g, "Attack"));
        card.Init(index, type);
        return card;
    }

    [Fact]
    public void ACardUpgradeSpendsItsCurrencyOnlyWhenAffordable()
    {
        Host.Boot();
        Status.SetNumberValue("jinBi", 5);
        var card = Card(1, 0);
        Assert.Equal("5", card.needT.text);
        Assert.Equal(0.54f, card.spriteB.color.r, 3);
        card.onClidk();
        Assert.Equal(5, Status.GetNumberValue("jinBi"));
        Assert.Equal("Lv.0", card.lvT.text);

        Status.SetNumberValue("jinBi", 10);
        // The colour follows the coins with no frame stepped: 0.89 when affordable, 0.54 when not.
        Assert.Equal(0.89f, card.spriteB.color.r, 3);
        card.onClidk();
        Assert.Equal("Lv.1", card.lvT.text);
        // Level 0 costs 5.65 × 0.75 + 1 = 5.2375. That shows as "5", yet 5 coins are not enough,
        // and 10 leave 4.7625.
        Assert.Equal(10 - (5.65 * 0.75 + 1), Status.GetNumberValue("jinBi"), 6);
        Assert.Equal(0.54f, card.spriteB.color.r, 3);

        // A number bound through dataKeys counts up to the card's level and lets go when destroyed.
        var bind = Scenes.Add<BindNum>(new GameObject("LvNum"));
        // The number is read through the nested keys GameStatus → jinBi1 rather than from the
        // status data itself.
        bind.dataKeys = new[] { "GameStatus", "jinBi1" };
        bind.dataName = "level";
        bind.isFormat = false;
        bind.isAnim = true;
        bind.tex = Scenes.Add<Text>(bind.gameObject);
        Status.SetNumberValue("jinBi", 100);
        PlayerLoop.Step(0.02f);
        card.onClidk();
        PlayerLoop.Run(0.5f);
        Assert.Equal("2", bind.tex.text);
        bind.isAnim = false;
        // Once its object is destroyed, the bound text no longer follows further upgrades.
        Object.Destroy(bind.gameObject);
        card.onClidk();
        Assert.Equal("2", bind.tex.text);

        // Even with 1e40 coins, card 45 shows MAX and does not level up.
        Status.SetNumberValue("jinBi", 1e40);
        var top = Card(45, 0);
        Assert.Equal("MAX", top.needT.text);
        top.onClidk();
        Assert.Equal("Lv.0", top.lvT.text);

        var feng = Scenes.Add<Feng>(new GameObject("Feng"));
        feng.obj = feng.gameObject;
        feng.objs = new[] { Scenes.Child(feng.gameObject, "Cloud").transform };
        // After a card of type 1 is made, a second of frames moves the cloud past x = 0.1.
        Card(0, 1);
        PlayerLoop.Run(1f);
        Assert.True(feng.objs[0].position.x > 0.1f);
    }

    static StarManager Sky()
    {
        var g = new GameObject("Sky");
        g.SetActive(false);
        var sky = Add<StarManager>(g);
        sky.freeStarNum = 12;
        sky.target = g.transform;
        sky.Bounds = Add<BoxCollider2D>(g);
        // A 10 × 6 box centred on the origin keeps every star within x = -5 to 5.
        sky.Bounds.size = new Vector2(10, 6);
        sky.starObj = new GameObject("Star");
        sky.starObj.SetActive(false);
        Add<SpriteRenderer>(sky.starObj);
        Add<AScale>(sky.starObj);
        Add<ARotation>(sky.starObj).speedZ = 10;
        Add<Star>(sky.starObj).Sprites = new[] { new Sprite(), new Sprite(), new Sprite() };
        g.SetActive(true);
        return sky;
    }

    [Fact]
    public void TheSkysStarsComeBackInTheNextRunAndMeteorsKeepToTheirNumber()
    {
        string folder = Host.Boot();
        var sky = Sky();
        PlayerLoop.Run(0.2f);
        var stars = sky.target.Cast<Transform>().Where(t => t.name == "Star(Clone)").Select(t => t.position).ToList();
        Assert.Equal(12, stars.Count);
        Assert.All(stars, p => Assert.InRange(p.x, -5, 5));

        // Booting again on the same save folder must put the 12 stars back at the same places.
        Host.Boot(RuntimePlatform.LinuxPlayer, folder);
        sky = Sky();
        PlayerLoop.Run(0.2f);
        Assert.Equal(stars, sky.target.Cast<Transform>().Where(t => t.name == "Star(Clone)").Select(t => t.position));

        var g = new GameObject("Meteors");
        g.SetActive(false);
        var meteors = Add<MeteorManager>(g);
        meteors.target = g.transform;
        meteors.meteorObj = new GameObject("Meteor");
        Add<APosition>(meteors.meteorObj).speedY = -0.3f;
        g.SetActive(true);
        PlayerLoop.Step(0.02f);
        meteors.addMeteorNum(2);
        // A fixed seed makes the 200 seconds of meteors repeat identically from run to run.
        Random.InitState(3);
        int most = 0;
        for (int i = 0; i < 200; i++)
        {
            PlayerLoop.Run(1f, 0.1f);
            most = System.Math.Max(most, g.transform.Cast<Transform>().Count(t => t.gameObject.activeSelf));
        }
        // Adding 2 allows at most 3 meteors at once. The 3 children show they are reused rather
        // than made anew, and 3 is also what gets saved.
        Assert.Equal(3, most);
        Assert.Equal(3, g.transform.childCount);
        // Reused meteors keep to at most 20% above the prefab's speed.
        Assert.All(g.transform.Cast<Transform>(), t => Assert.InRange(t.GetComponent<APosition>().speedY, -0.36f, -0.3f));
        Assert.Equal(3, EncryptionManager.GetDouble("meteorNum"));
    }

    [Fact]
    public void BackgroundShowsThePhotoNamedInPhotoNameAndTheOriginalForNone()
    {
        UnityEngine.Screen.width = 2560;
        Host.Boot();
        UnityEngine.Screen.width = 1280;
        string photo = Path.Combine(Application.persistentDataPath, "photo.png");
        File.WriteAllBytes(photo, new Texture2D(200, 100).EncodeToPNG());
        var g = new GameObject("Bg");
        var original = new Sprite { name = "Textures/bg" };
        Add<SpriteRenderer>(g).sprite = original;
        Add<FullScreenSprite>(g);
        Add<BindBg>(g);
        PlayerLoop.Step(0.02f);

        Status.SetStringValue("PhotoName", photo);
        PlayerLoop.Step(0.02f);
        // The 200 px texture width shows the photo, not the original sprite, is drawn.
        Assert.Equal(200, g.GetComponent<SpriteRenderer>().sprite.texture.width);
        Assert.Equal(17.78, g.transform.localScale.y, 2);
        Status.SetStringValue("PhotoName", "");
        // An empty name restores the original sprite at once, with no frame stepped.
        Assert.Same(original, g.GetComponent<SpriteRenderer>().sprite);
    }

    [Fact]
    public void TheEcsSystemTurnsEachEntityEveryFrame()
    {
        Host.Boot();
        var entity = new GameObject("Entity").AddComponent<TestECS>();
        PlayerLoop.Run(0.5f, 0.1f);
        // 0.5 s at 0.1 s per frame is 5 frames, so each frame turns the entity 2°.
        Assert.Equal(10, entity.transform.eulerAngles.y, 2);
    }
}
