using System.Collections.Generic;
using System.IO;
using System.Text;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class CoreTests
{
    [Fact]
    public void BoundCallbackSeesInitBindThenEverySetWithItsKey()
    {
        var data = new DataBase();
        data.SetNumberValue("zuanShi", 5);
        var seen = new List<string>();
        // The callback fires once at bind time with initBind set, then on every Set. ChangeDic
        // names the key just set.
        data.Bind(d => seen.Add(d.initBind ? "init" : string.Join(",", d.ChangeDic.Keys) + "=" + d.GetNumberValue("zuanShi")));
        data.SetNumberValue("zuanShi", 6);
        data.SetNumberValue("zuanShi", 6);
        data.SetStringValue("name", "a");
        // Setting the same value again still calls back. A string set reports its own key while
        // the number stays 6.
        Assert.Equal(new[] { "init", "zuanShi=6", "zuanShi=6", "name=6" }, seen);
        // A missing number reads as 0 and a missing string as null.
        Assert.Equal(0, data.GetNumberValue("missing"));
        Assert.Null(data.GetStringValue("missing"));
    }

    [Fact]
    public void GetDataWalksNestedKeysAndAddDataKeepsTheFirst()
    {
        DataManager.Init();
        var card = new DataBase();
        var status = DataManager.Instance.addData("GameStatus");
        status.SetDataValue("zuanShi1", card);
        // A second addData under an existing name returns the first entry and drops the one passed
        // in.
        Assert.Same(status, DataManager.Instance.addData("GameStatus", new DataBase()));
        Assert.Same(card, DataManager.Instance.getData(new[] { "GameStatus", "zuanShi1" }));
        Assert.Null(DataManager.Instance.getData("huanObj"));
    }

    [Fact]
    public void SaveIsEncryptedAndReadBackInAFreshRun()
    {
        Host.Boot();
        EncryptionManager.SetString("gameInfo", "不在提示");
        EncryptionManager.SetDouble("zuanShi", 1105.5);
        EncryptionManager.Save();
        string text = Encoding.UTF8.GetString(File.ReadAllBytes(EncryptionManager.SavePath));
        // The saved bytes must not show the key name as plain text.
        Assert.DoesNotContain("zuanShi", text);

        // The value is zeroed in memory, so the read after Init can only come from the file.
        EncryptionManager.SetDouble("zuanShi", 0);
        EncryptionManager.Init("YOUR_ENCRYPTION_KEY", "YOUR_ENCRYPTION_IV");
        Assert.Equal(1105.5, EncryptionManager.GetDouble("zuanShi"));
        Assert.Equal("不在提示", EncryptionManager.GetString("gameInfo"));
        // Under a different key the saved value is not read back, so GetInt falls back to its
        // default, 7.
        EncryptionManager.Init("another key", "YOUR_ENCRYPTION_IV");
        Assert.Equal(7, EncryptionManager.GetInt("zuanShi", 7));
    }

    [Fact]
    public void DelayInvokeFiresOnceAfterItsTime()
    {
        Host.Boot();
        int fired = 0;
        Timer.Instance.DelayInvoke(0.5f, () => fired++);
        // At the default 0.02 s per frame this is 24 frames, 0.48 s, just short of the 0.5 s
        // delay. The next 0.04 s reaches 0.52 s.
        PlayerLoop.Run(0.48f);
        Assert.Equal(0, fired);
        PlayerLoop.Run(0.04f);
        Assert.Equal(1, fired);
        PlayerLoop.Run(1f);
        Assert.Equal(1, fired);
    }

    [Fact]
    public void PoolHandsOutIndependentPrefabCopiesAndReusesRecycled()
    {
        Host.Boot();
        GameObject a = GameObjManager.Instance.GetGameObj("UIPrefabs/Hint");
        GameObject b = GameObjManager.Instance.GetGameObj("UIPrefabs/Hint");
        Assert.NotSame(a, b);
        Assert.Equal("Hint", a.name);
        Assert.Same(a.transform.Find("Text").GetComponent<Text>(), a.GetComponent<UIHint>().text);
        a.GetComponent<UIHint>().text.text = "a";
        // Copies share no Text, so writing a's text leaves b's empty.
        Assert.Equal("", b.GetComponent<UIHint>().text.text);

        GameObjManager.Instance.RecycleObj(a);
        Assert.False(a.activeSelf);
        Assert.Same(a, GameObjManager.Instance.GetGameObj("UIPrefabs/Hint"));
        Assert.True(a.activeSelf);
        // The pool is empty again, so this call has to make a new copy.
        Assert.NotSame(a, GameObjManager.Instance.GetGameObj("UIPrefabs/Hint"));
    }
}
