/*
 * Tests of level play, each starting from a fresh boot and a level scene the host builds after
 * GameStatus.StartGame has loaded it. The player controller of the current scene is kept in a
 * static field that Load overwrites. Enter boots and loads one level; Load can be called again
 * with the same save folder to switch levels within one run. Touch fakes contact by sending the
 * player OnTriggerEnter2D with a named object's collider. Saved state is checked by booting again
 * on the returned folder.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class LevelTests
{
    /// <summary>
    /// Holds the controller of the scene built last; a test that changes scene without Load must
    /// set it again, as ContinueDifficultyAndReplay does.
    /// </summary>
    static PlayerController player;

    /// <summary>Starts the game, then level n the way the level list does; the host builds the
    /// level scene that was loaded.</summary>
    static string Enter(int n, string folder = null)
    {
        // When folder is null, Host.Boot makes a new temporary folder, so the returned path is
        // what a later boot or Load must pass to reach the same saves.
        folder = Host.Boot(RuntimePlatform.LinuxPlayer, folder);
        return Load(n, folder);
    }

    static string Load(int n, string folder)
    {
        GameStatus.Instance.StartGame(n);
        // StartGame only loads the scene by name; the host builds its objects after this check.
        Assert.Equal("LevelScene" + n, SceneManager.GetActiveScene().name);
        player = Scenes.LevelScene();
        // A tenth of a second of frames lets the new scene's components start before a test
        // touches them.
        PlayerLoop.Run(0.1f);
        return folder;
    }

    static void Touch(string name)
    {
        // GameObject.Find sees only active objects, so a missing or inactive name makes
        // GetComponent throw here.
        player.SendMessage("OnTriggerEnter2D", GameObject.Find(name).GetComponent<Collider2D>());
    }

    [Fact]
    public void LevelListUnlocksALevelOnlyAfterThePreviousIsFinished()
    {
        string folder = Enter(1);
        Touch("Over");
        // Level 1 is saved under index 1 here, with the key prefix "difficulty_+0level_" that
        // difficulty 0 gives; NowLevel moves on to "2".
        Assert.Equal(1, EncryptionManager.GetInt("difficulty_+0level_1"));
        Assert.Equal("2", DataManager.Instance.getData("levelData").GetStringValue("NowLevel"));

        // 0.6 s is enough for the finish screen OverLayerEx2 to be pushed.
        PlayerLoop.Run(0.6f);
        Host.Screen("OverLayerEx2").GetComponent<ContinueGame>().ReStartGame();
        Host.Screen("SelectGameLevel").GetComponent<ContinueGame>().PushLevelList(0);
        PlayerLoop.Step(0.02f);
        // The list cells are the Content children in order, so cell k stands for level k+1; the
        // hint shown for cells[2] names level 2 as the one to finish.
        var cells = Host.Screen("SelectLevel2").transform.Find("Content").Cast<Transform>().Select(t => t.GetComponent<LevelListCell>()).ToList();
        Assert.Equal(5, cells.Count);
        // Level 2 is open and has no material; level 3, still locked, carries one.
        Assert.Null(cells[1].GetComponent<UnityEngine.UI.Image>().material);
        Assert.NotNull(cells[2].GetComponent<UnityEngine.UI.Image>().material);
        cells[2].OnClick();
        Assert.Equal("需要完成关卡2", Host.Screen("Hint").GetComponent<UIHint>().text.text);
        cells[1].OnClick();
        Assert.Equal("LevelScene2", SceneManager.GetActiveScene().name);
        // The game status keeps a zero-based level, so LevelScene2 reads as 1.
        Assert.Equal(1, GameStatus.Instance.gameStatusData.GetNumberValue("level"));
        // Picking a level pops the list, the level select and the finish screen together.
        Assert.Null(Host.Screen("SelectLevel2"));
        Assert.Null(Host.Screen("SelectGameLevel"));
        Assert.Null(Host.Screen("OverLayerEx2"));

        // A new boot on the same folder still reads NowLevel "2", so the unlock was saved.
        Host.Boot(RuntimePlatform.LinuxPlayer, folder);
        Assert.Equal("2", DataManager.Instance.getData("levelData").GetStringValue("NowLevel"));
    }

    [Fact]
    public void PlayerWalksJumpsTwiceSprintsAndFalls()
    {
        Enter(1);
        var body = player.GetComponent<Rigidbody2D>();
        player.joystick.Horizontal = 0.5f;
        PlayerLoop.Run(0.5f);
        // Half a joystick settles at 0.09 along x after half a second, compared to four decimals.
        Assert.Equal(0.09f, body.velocity.x, 4);
        player.joystick.Horizontal = -0.5f;
        PlayerLoop.Run(0.1f);
        Assert.False(player.lookingRight);
        Assert.True(body.velocity.x < 0);

        player.Jump();
        player.Jump();
        player.Jump();
        // body.force sums every force applied, so three jumps adding only two jumpForces shows the
        // third was refused in the air.
        Assert.Equal(2 * player.jumpForce, body.force.y);
        // A collision resets the jump count, and the next jump adds a third jumpForce.
        player.SendMessage("OnCollisionEnter2D", new Collision2D());
        player.Jump();
        Assert.Equal(3 * player.jumpForce, body.force.y);

        player.Sprint();
        // While sprinting the body cannot move in y; after 0.4 s only rotation stays frozen.
        Assert.Equal(RigidbodyConstraints2D.FreezePositionY | RigidbodyConstraints2D.FreezeRotation, body.constraints);
        PlayerLoop.Run(0.4f);
        Assert.Equal(RigidbodyConstraints2D.FreezeRotation, body.constraints);

        player.Fall();
        // At the start position Fall adds nothing; after moving to (15, 5) and one frame it pulls
        // down by one jumpForce.
        Assert.Equal(3 * player.jumpForce, body.force.y);
        player.transform.position = new Vector3(15, 5, 0);
        PlayerLoop.Step(0.02f);
        player.Fall();
        Assert.Equal(2 * player.jumpForce, body.force.y);
        // At x = 15 the progress slider reads 0.5.
        Assert.Equal(0.5f, GameObject.Find("Progress").GetComponent<GameProgress>().slider.value, 3);
    }

    [Fact]
    public void AnEnemyKillsThePlayerAndEnterRevivesAtTheCheckpoint()
    {
        Enter(1);
        Touch("Checkpoint");
        Touch("Enemy");
        Assert.False(player.gameObject.activeSelf);
        // Level 1 keeps its death count and revive x under index 0, unlike the finish key; the
        // checkpoint gave x = 10.
        Assert.Equal(1, EncryptionManager.GetInt("difficulty_+0level_0DieNum"));
        Assert.Equal(10, EncryptionManager.GetDouble("difficulty_+0level_0RelivePx"));
        Assert.Null(Host.Screen("OverLayer"));
        PlayerLoop.Run(1f);
        // The death screen comes only after a delay under one second.
        Assert.NotNull(Host.Screen("OverLayer"));

        // Return revives at the checkpoint and stores "1" under PlayerInputEnterHint.
        Host.Press(KeyCode.Return);
        Assert.Null(Host.Screen("OverLayer"));
        Assert.True(player.gameObject.activeSelf);
        Assert.Equal(new Vector3(10, 0, 0), player.transform.position);
        Assert.Equal("1", EncryptionManager.GetString("PlayerInputEnterHint"));
    }

    [Fact]
    public void ReenteringALevelRestoresThePositionAndADeadState()
    {
        string folder = Enter(2);
        player.transform.position = new Vector3(7, 0, 0);
        Touch("Enemy");
        PlayerLoop.Run(1f);
        Load(1, folder);
        player.transform.position = new Vector3(3, 0, 0);
        // Level 2 was left dead at x = 7; moving to x = 3 in level 1 does not touch it, and
        // reloading level 2 brings back both the position and the dead state, with player status
        // 0.
        Load(2, folder);
        Assert.Equal(new Vector3(7, 0, 0), player.transform.position);
        Assert.False(player.gameObject.activeSelf);
        Assert.Equal(0, GameStatus.Instance.GetPlayerStatus());
    }

    [Fact]
    public void FinishingLevelsFourAndFiveUnlockTheFriendAndTheSecondStart()
    {
        string folder = Enter(4);
        // Exploring before level 4 is finished shows a hint naming level 4.
        player.Explore();
        Assert.Equal("需要完成关卡4", Host.Screen("Hint").GetComponent<UIHint>().text.text);
        Touch("Over");
        // Finishing level 4 unlocks the friend at once.
        Assert.True(GameStatus.Instance.IsFindFriends());
        PlayerLoop.Run(0.6f);
        Assert.NotNull(Host.Screen("OverLayerEx2"));

        Load(5, folder);
        // Level 5, loaded in the same run, starts with a fly friend.
        Assert.NotNull(player.flyFriend);
        Touch("Over");
        Assert.Equal("1", EncryptionManager.GetString("StartScene2"));
        Assert.True(GameStatus.Instance.IsStartScene2());
    }

    [Fact]
    public void ContinueDifficultyAndReplay()
    {
        Enter(2);
        Touch("Over");
        PlayerLoop.Run(0.6f);
        Host.Screen("OverLayerEx2").GetComponent<ContinueGame>().StartGame();
        // The finish screen's StartGame moves on to the next level, so the test builds that scene
        // and runs its frames itself instead of calling Load.
        Assert.Equal("LevelScene3", SceneManager.GetActiveScene().name);
        player = Scenes.LevelScene();
        PlayerLoop.Run(0.1f);
        Touch("Enemy");
        PlayerLoop.Run(1f);

        Host.Screen("OverLayer").GetComponent<ContinueGame>().RePlayer();
        // Replaying needs the confirm screen; after it the death count for level 3 (index 2) goes
        // back to 0, the replay count rises to 1 and the player returns to the origin.
        Host.Screen("SelectHint").GetComponent<UISelectHint>().OnSure();
        Assert.Null(Host.Screen("OverLayer"));
        Assert.Equal(0, EncryptionManager.GetInt("difficulty_+0level_2DieNum"));
        Assert.Equal(1, EncryptionManager.GetInt("difficulty_+0level_2RePlayerNum"));
        Assert.True(player.gameObject.activeSelf);
        Assert.Equal(Vector3.zero, player.transform.position);

        Touch("Over");
        PlayerLoop.Run(0.6f);
        Host.Screen("OverLayerEx2").GetComponent<ContinueGame>().ReStartGame();
        // SetGameLevel(2) restarts at level 1, stores GameLevel 2 and changes the save key prefix
        // to "difficulty_+2level_", so later saves are kept apart from difficulty 0.
        Host.Screen("SelectGameLevel").GetComponent<ContinueGame>().SetGameLevel(2);
        Assert.Equal("LevelScene1", SceneManager.GetActiveScene().name);
        Assert.Equal(2, EncryptionManager.GetInt("GameLevel"));
        Assert.Equal("difficulty_+2level_", GameStatus.Instance.GetSaveStartKey());
    }

    [Fact]
    public void TheFlyFriendGoesToTheFarthestTrapInRangeAndComesBack()
    {
        string folder = Host.Boot();
        EncryptionManager.SetString("FindFriends", "1");
        // FindFriends is saved before the level boot so that boot reads it and gives the player a
        // fly friend.
        EncryptionManager.Save();
        Enter(1, folder);
        FlyFriend fly = player.flyFriend;
        var traps = new[] { 3f, 8f }.Select(x =>
        {
            var trap = new GameObject("Trap" + x) { tag = "TriggerEnemy" }.AddComponent<RotationLand>();
            trap.target = trap.transform;
            trap.time = 1;
            trap.transform.position = new Vector3(x, 0, 0);
            // Each trap is made known to the fly by calling its trigger handler directly, with the
            // TriggerEnemy tag set.
            fly.OnTriggerEnter2D(trap.gameObject.AddComponent<BoxCollider2D>());
            return trap;
        }).ToList();

        player.Explore();
        // Of traps at x = 3 and x = 8, Explore picks the farther one.
        Assert.Same(traps[1].transform, fly.follow.target);
        PlayerLoop.Run(1.5f);
        Assert.Equal(8, fly.transform.position.x, 1);
        // The trap's trigger by the fly sends it back to the player after one frame.
        traps[1].SendMessage("OnTriggerEnter2D", fly.GetComponent<Collider2D>());
        PlayerLoop.Step(0.02f);
        Assert.Same(player.flyTarget, fly.follow.target);
        PlayerLoop.Run(2f);
        Assert.Equal(player.flyTarget.position, fly.transform.position);

        // A chased trap that is destroyed sends it back to the player too.
        player.Explore();
        Assert.Same(traps[1].transform, fly.follow.target);
        Object.Destroy(traps[1].gameObject);
        // Destroy takes effect at the end of a frame, so a step is needed before the fly notices.
        PlayerLoop.Step(0.02f);
        Assert.Same(player.flyTarget, fly.follow.target);
    }

    [Fact]
    public void LevelMapCentresOnTheNowLevelAndFreeReliveHidesAfterTwentyDeaths()
    {
        Host.Boot(RuntimePlatform.Android);
        var map = new GameObject("Map").transform;
        // Three level markers at (4,1), (8,1) and (12,1), numbered "1" to "3".
        for (int i = 1; i <= 3; i++) Scenes.Add<LevelStatus>(Scenes.Child(map.gameObject, "L" + i, i * 4, 1)).num = i.ToString();
        var camera = new GameObject("MapCamera");
        // The camera is kept inactive while its components are added, so their fields are set
        // before they start.
        camera.SetActive(false);
        Scenes.Add<TouchMoveCamera2D>(camera);
        Scenes.Add<GoToLevel>(camera).target = map;
        camera.SetActive(true);
        PlayerLoop.Step(0.02f);
        DataManager.Instance.getData("levelData").SetStringValue("NowLevel", "2");
        // Changing NowLevel to "2" moves the camera onto marker L2 at (8, 1, 0) without another
        // frame.
        Assert.Equal(new Vector3(8, 1, 0), camera.transform.position);

        // With 20 deaths already counted, the death screen hides its free revive button until ads
        // are removed.
        GameStatus.Instance.SetPlayerDieNum(20);
        GameStatus.Instance.StartGame(1);
        player = Scenes.LevelScene();
        PlayerLoop.Run(0.1f);
        Touch("Enemy");
        PlayerLoop.Run(1f);
        var button = Host.Screen("OverLayer").transform.Find("FreeRelive").gameObject;
        Assert.False(button.activeSelf);
        ADManager.Instance.RemoveAds();
        Assert.True(button.activeSelf);
    }
}
