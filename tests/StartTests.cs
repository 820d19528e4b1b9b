/*
 * Checks what one boot sets up for a new player, how the back key works on the screen stack, and
 * what a second boot on the same save folder reads back.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class StartTests
{
    [Fact]
    public void BootCreatesTheManagersWithANewPlayersState()
    {
        Host.Boot();
        // A new player starts in StartWaterScene with 5 gems, and the save file is written at
        // once.
        Assert.Equal("StartWaterScene", GameBaseStatus.Instance.GetRunSceneName());
        Assert.Equal(5, GameStatus.Instance.gameStatusData.GetNumberValue("zuanShi"));
        // The manager clone is made under MainGameObject even though it does not initialise in the
        // host.
        Assert.NotNull(GameObject.Find("MainGameObject").transform.Find("SteamManager(Clone)"));
        Assert.False(SteamManager.Initialized);
        Assert.True(File.Exists(EncryptionManager.SavePath));
        // On a desktop ADDATA has no ID for this device: the hint says so.
        Assert.Contains("没有广告ID", Host.Screen("Hint").GetComponentInChildren<UnityEngine.UI.Text>().text);
    }

    [Fact]
    public void BackKeyPopsTheTopScreenOrOpensTheMainMenu()
    {
        Host.Boot();
        UIController.Instance.Push("OverLayer");
        // Escape pops the top screen; with none left, the next Escape opens the main menu.
        Host.Press(KeyCode.Escape);
        Assert.Null(Host.Screen("OverLayer"));
        Assert.Null(Host.Screen("MainMenu"));
        Host.Press(KeyCode.Escape);
        Assert.NotNull(Host.Screen("MainMenu"));
    }

    [Fact]
    public void StateSavedInOneBootIsReadInTheNext()
    {
        string folder = Host.Boot();
        IAP.Instance.SetZuanShi(100, "100", false);
        VibrateManager.Instance.SetVibrateStatus(false);
        Host.Boot(RuntimePlatform.LinuxPlayer, folder);
        // The 100 gems set here add to the starting 5, 105.
        Assert.Equal(105, GameStatus.Instance.gameStatusData.GetNumberValue("zuanShi"));
        Assert.False(VibrateManager.Instance.GetVibrateStatus());
    }
}
