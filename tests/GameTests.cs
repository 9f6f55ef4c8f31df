/*
 * Drives the example game end to end through text commands passed to Program.Run, then checks what
 * the scenes show, what PlayerPrefs hold and what was written to the console. The constructor
 * resets the static state that these tests change and starts the game again, so no test depends on
 * another having run first. Parallel runs are turned off because that state and the redirected
 * Console belong to the whole process. The helpers wrap the commands, look up objects and the open
 * scene, and search the captured output line by line.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityStandardAssets.CrossPlatformInput;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// One test a job of shared/jobs.md, played through the example's scenes and commands, then the
/// rules that the jobs rest on. The engine's state is static, so each test starts at the menu anew.
/// </summary>
public class GameTests
{
    /// <summary>
    /// Collects everything written to Console, including Debug.Log, Debug.LogError and the scene
    /// line that Engine.Load prints; Said and Count search this text.
    /// </summary>
    readonly StringWriter output = new StringWriter();

    /// <summary>
    /// xUnit builds a new instance for each test, so this runs before every test. PlayerPrefs, the
    /// input axes, Time.timeScale and Engine.quit are static, so a value left by an earlier test
    /// would otherwise carry over, such as the zero timeScale of a paused game or the quit flag.
    /// Program.Start comes last, so the menu starts on the cleared state.
    /// </summary>
    public GameTests()
    {
        Console.SetOut(output);
        PlayerPrefs.DeleteAll();
        CrossPlatformInputManager.axes.Clear();
        Time.timeScale = 1;
        Engine.quit = false;
        Program.Start();
    }

    /// <summary>
    /// Runs each command line in order through Program.Run, so a test reads like a script.
    /// </summary>
    static void Do(params string[] lines) { Array.ForEach(lines, Program.Run); }
    /// <summary>
    /// Uses activeInHierarchy, so an object counts as hidden when it or any of its parents is
    /// inactive.
    /// </summary>
    static bool Active(string name) { return Program.Find(name).activeInHierarchy; }
    /// <summary>
    /// FindObjectOfType in this engine looks only at active objects of the open scene and gives the
    /// first match, or null when there is none.
    /// </summary>
    static T Get<T>() where T : UnityEngine.Object { return UnityEngine.Object.FindObjectOfType<T>(); }
    /// <summary>
    /// Appending the newline makes the text match the end of a line, so a longer line does not
    /// count. For example, "scene: 2 scene 1" does not match "scene: 2 scene 10", and it does match
    /// what Engine.Load prints for build index 2 when that scene is named scene 1.
    /// </summary>
    bool Said(string line) { return output.ToString().Contains(line + Environment.NewLine); }
    /// <summary>
    /// Counts matches anywhere in the output: text that appears twice splits it into three pieces,
    /// which gives 2.
    /// </summary>
    int Count(string line) { return output.ToString().Split(line).Length - 1; }
    /// <summary>
    /// Reads the build index that Engine.Load stored for the open scene.
    /// </summary>
    static int Scene() { return UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex; }

    [Fact]
    public void MainMenuOpensOnItsPanelAndAsksBeforeQuitting()
    {
        Do("frames 1");
        Assert.True(Active("MainMenu"));
        Assert.False(Active("MissionsMenu"));
        Do("click Play");
        Assert.True(Active("MissionsMenu"));
        Do("click Back", "click Quit");
        Assert.True(Active("ExitDialog"));
        Do("click No", "key Escape", "frames 1");
        Assert.True(Active("ExitDialog"));
        Do("click Yes");
        Assert.True(Engine.quit && Said("quit"));
    }

    [Fact]
    public void UnlockedMissionLoadsItsScene()
    {
        // Progress is stored before the missions screen is shown, so it reads this value: with 2
        // stored, mission 2 is open and mission 3 stays locked.
        PlayerPrefs.SetInt("MissionCompleted", 2);
        Do("frames 1", "click Play", "frames 1");
        Assert.False(Active("Mission 2/Lock"));
        Assert.True(Active("Mission 3/Lock"));
        Do("click Mission 2");
        Assert.True(Said("scene: 2 scene 1"));
    }

    [Fact]
    public void MenuRatesSharesAndOpensMoreGames()
    {
        PlayerPrefs.SetInt("MissionCompleted", 3);
        // With 3 missions completed, choosing mission 3 brings up the rating dialog.
        Do("frames 1", "click Play", "frames 1", "click Mission 3");
        Assert.True(Active("RateUsDialog"));
        Do("click RateLater");
        Assert.False(Active("RateUsDialog"));
        Do("click Mission 3", "click RateUs");
        Assert.Equal(1, PlayerPrefs.GetInt("Rated"));
        Assert.True(Said("open: market://details?id=com.example.islandsurvival"));
        Do("click Back", "click MoreGames", "click Share");
        Assert.True(Said("open: market://search?q=pub:Example Games"));
        Assert.True(Said("android: android.content.Intent.setAction(android.content.Intent.ACTION_SEND)"));
        Assert.True(Said("android: android.content.Intent.putExtra(android.content.Intent.EXTRA_TEXT, https://play.google.com/store/apps/details?id=com.example.islandsurvival)"));
    }

    [Fact]
    public void StoreGrantsOnlyApprovedPurchases()
    {
        Do("frames 1");
        foreach (string coins in new[] { "5", "11", "17", "24", "30" })
        {
            Do("click Buy" + coins + "000");
            Assert.True(Said("Purchasing product asychronously: 'coins" + coins + "k'"));
        }
        Assert.Equal(0, PlayerPrefs.GetInt("Coins"));
        Assert.True(Said("OnPurchaseFailed: FAIL. Product: 'coins5k', PurchaseFailureReason: PaymentDeclined"));
        // Purchases are declined until this static flag is set, as the zero coins above show. The
        // finally block resets the flag, so a failed assert here cannot leave later tests
        // approving purchases.
        UnityPurchasing.approvePurchases = true;
        try
        {
            Do("click Buy11000");
            // Calls the no-ads purchase directly while approval is on; the RemoveAds key checked
            // below shows its result.
            IAPManager.InstanceIAP.NOAdsButton();
        }
        finally
        {
            UnityPurchasing.approvePurchases = false;
        }
        Assert.Equal(12000, PlayerPrefs.GetInt("Coins"));
        Assert.Equal(1, PlayerPrefs.GetInt("RemoveAds"));
    }

    [Fact]
    public void HudShowsObjectiveBarsWalkingAndTheDeerUnderTheCrosshair()
    {
        Do("load 1", "frames 1");
        Assert.Equal("Find Shelter in a Cave to stay the Night", Program.Find("Objective").GetComponent<UnityEngine.UI.Text>().text);
        Do("frames 180");
        Assert.False(Active("Info"));
        Do("press Info", "press RunToggle", "frames 1");
        Assert.True(Active("Info"));
        Assert.Equal("Run", Get<CanvasManager>().walkRunToggle.sprite.name);
        // Health is set straight on the component, and one frame later the health bar must show
        // the same value.
        Get<PlayerBehaviour>().Health = 40;
        Do("frames 1");
        Assert.Equal(40, Get<CanvasManager>().HealthBar.value);
        Do("load 5", "frames 1", "look Deer1", "frames 1");
        Assert.Equal(Color.red, Get<CanvasManager>().aim.color);
    }

    [Fact]
    public void PauseStopsTimeAndItsMenuResumesRestartsAndExits()
    {
        Do("load 1", "frames 1", "press Pause", "frames 1");
        // A zero timeScale makes this engine's deltaTime zero, so frames still run but game time
        // stands still, and with it every Invoke timer and delayed Destroy.
        Assert.Equal(0, Time.timeScale);
        Assert.True(Active("PauseMenu"));
        Do("click Resume");
        Assert.Equal(1, Time.timeScale);
        Assert.False(Active("PauseMenu"));
        Do("press Pause", "frames 1", "click Restart");
        Assert.Equal(1, Scene());
        Do("frames 1", "press Pause", "frames 1", "click Exit");
        Assert.Equal(0, Scene());
    }

    [Fact]
    public void ClearedMissionUnlocksTheNextAndNextLoadsIt()
    {
        Do("frames 1", "load 1", "frames 1", "enter Cave", "frames 62");
        Assert.True(Active("LevelClearMenu"));
        Assert.Equal(2, PlayerPrefs.GetInt("MissionCompleted"));
        Do("click Next");
        Assert.Equal(2, Scene());
    }

    [Fact]
    public void ReachingAPlaceHidesItsMarkerGivesItsRewardAndClears()
    {
        Do("load 2", "frames 1", "enter AxePickup", "frames 1");
        Assert.True(Said("sound: missionComplete"));
        Assert.False(Active("Marker"));
        Do("frames 61");
        Assert.True(Active("Axe"));
        Assert.True(Objectives.LevelClear);
        Assert.Equal(1, PlayerPrefs.GetInt("objectivesCompleted"));
        Do("load 4", "frames 1", "enter BowPickup", "frames 1");
        Assert.Equal(PlayerBehaviour.weapons.bowAndArrow, Get<PlayerBehaviour>().CurrentWeapon);
        Do("load 7", "frames 1", "enter Shirt", "frames 1");
        Assert.Equal("Shirt", Program.Find("Body").GetComponent<SkinnedMeshRenderer>().material.name);
    }

    [Fact]
    public void AxeHitsInTheTreeAreaFellTheTreesAndClear()
    {
        Do("load 3", "frames 1", "hit Tree1");
        Assert.Equal(100, Program.Find("Tree1").GetComponent<TreesHealth>().Health);
        // Before the axe is chosen, a hit leaves Tree1 at full health; once it is chosen, four
        // hits on each tree are enough to fell both.
        Do("press Axe", "frames 2", "hit Tree1", "hit Tree1", "hit Tree1", "hit Tree1", "hit Tree2", "hit Tree2", "hit Tree2", "hit Tree2", "frames 1");
        Assert.False(Active("Tree1/Glow"));
        // A Rigidbody on the trunk shows that the tree has fallen; in this engine a body moves by
        // its velocity each frame unless it is FreezeAll.
        Assert.NotNull(Program.Find("Tree2/TreeTrunk").GetComponent<Rigidbody>());
        Do("frames 61");
        Assert.True(Objectives.LevelClear);
        Assert.False(Active("AxeCollider"));
        // Once the player is out of the tree area, the axe key must start an ordinary attack.
        Get<PlayerBehaviour>().TreeArea = false;
        Do("press Axe", "frames 1");
        Assert.True(Get<PlayerBehaviour>().attack);
    }

    [Fact]
    public void ArrowsKillBothDeerAndClear()
    {
        Do("load 5", "frames 1", "look Deer1", "press Axe", "frames 1");
        Assert.True(Active("Arrow"));
        Do("event FireArrow", "frames 1");
        Assert.Equal(0, Program.Find("Deer1").GetComponent<DeerBehaviour>().health);
        Assert.True(Said("sound: DeerDeath"));
        Do("look Deer2", "event FireArrow", "frames 62");
        Assert.True(Objectives.LevelClear);
        Assert.Equal(1, PlayerPrefs.GetInt("objectivesCompleted"));
    }

    [Fact]
    public void DeerPatrolThenFleeAndOneThatGetsAwayEndsTheGame()
    {
        Do("load 5", "frames 1");
        DeerBehaviour deer = Program.Find("Deer1").GetComponent<DeerBehaviour>();
        Assert.True(deer.waitDuringPatrol);
        Do("frames 299");
        // After 1 + 299 frames the deer has not moved along z, and 60 frames later it has, so it
        // waits a while before its patrol moves it.
        Assert.Equal(0, deer.transform.position.z);
        Do("frames 60");
        Assert.True(deer.transform.position.z > 0);
        // Moving the player close makes the deer run; after 900 more frames it has got away and
        // the game is over.
        Do("move Player 25 20 0", "frames 1");
        Assert.True(deer.run);
        Do("frames 900");
        Assert.True(Objectives.GameOver);
        DeerBehaviour still = Program.Find("Deer2").GetComponent<DeerBehaviour>();
        // An empty runPoints array checks that a deer with nowhere to run still starts running.
        // Engine.Send logs an exception from a script message to the output instead of throwing
        // it, so the last assert looks for exceptions there.
        still.runPoints = new Transform[0];
        Do("move Player -25 20 0", "frames 2");
        Assert.True(still.run);
        Assert.DoesNotContain("Exception", output.ToString());
    }

    [Fact]
    public void RopesHideAsTheyAreReachedAndAllOfThemClear()
    {
        Do("load 10", "frames 1", "enter Rope1", "frames 1");
        Assert.False(Program.Find("Rope1").GetComponent<MeshRenderer>().enabled);
        Assert.False(Active("Rope1/Marker"));
        // Four minimap entries are left once the first rope is reached; the same scene starts with
        // six, as the minimap test shows.
        Assert.Equal(4, MiniMapController.mapObjects.Count);
        Do("enter Rope2", "frames 62");
        Assert.False(Objectives.LevelClear);
        Do("enter Rope3", "frames 62");
        Assert.True(Objectives.LevelClear);
    }

    [Fact]
    public void RaftIsBoardedPaddledAndReachesTheShip()
    {
        Do("load 11", "frames 1", "enter Raft", "frames 1");
        Assert.True(Active("PlayerOar"));
        Assert.False(Active("Oar"));
        Do("axis Vertical 1", "frames 60");
        Assert.Equal(3, Program.Find("RaftObject").transform.position.z, 2);
        Do("enter Ship", "frames 62");
        Assert.True(Objectives.LevelClear);
    }

    [Fact]
    public void SwimmingDrainsStaminaAndLeavingTheWaterBringsTheMusicBack()
    {
        // Height 10 puts the player in the water for these checks, and height 20 below takes them
        // out of it, which brings the music back.
        Do("load 1", "frames 1", "move Player 0 10 0", "axis Vertical 1", "frames 60", "event LeftSplash");
        Assert.True(Active("SurfaceSplash"));
        Assert.True(Said("play: SwimmingSound1") && Said("sound: swimSound"));
        Assert.True(Get<PlayerBehaviour>().Stamina < 100);
        Do("move Player 0 20 0", "frames 1");
        Assert.True(Said("play: ArabicMusic"));
    }

    [Fact]
    public void ExhaustedSwimmerLosesHealthUntilTheGameEndsAndRestRestoresStamina()
    {
        Do("load 1", "frames 1", "move Player 0 10 0", "axis Vertical 1", "frames 2");
        PlayerBehaviour player = Get<PlayerBehaviour>();
        // With stamina almost gone, one more frame of swimming must start to cost health.
        player.Stamina = 1;
        Do("frames 1");
        Assert.True(player.Health < 100);
        // With the axis released, 60 frames are enough for stamina to recover above 3.
        Do("axis Vertical 0", "frames 60");
        Assert.True(player.Stamina > 3);
        // Zero health must bring up the game-over menu within two frames.
        player.Health = 0;
        Do("frames 2");
        Assert.True(Active("GameOverMenu"));
    }

    [Fact]
    public void TrapLiftsAndFreezesThePlayerAndEndsTheGame()
    {
        Do("load 4", "frames 1", "enter Trap", "frames 1");
        PlayerBehaviour player = Get<PlayerBehaviour>();
        Assert.Equal(RigidbodyConstraints.FreezeAll, player.body.constraints);
        Assert.True(player.anim.GetBool("Trapped"));
        Do("frames 120");
        Assert.True(player.transform.position.y > 21);
        Assert.True(Active("GameOverMenu"));
    }

    [Fact]
    public void PauseAndMissionEndShowAnInterstitialAndLoadAFreshOne()
    {
        Do("load 1", "frames 1", "press Pause", "frames 1");
        // Pausing opens one interstitial, and two loads have been received by then.
        Assert.Equal(1, Count("HandleInterstitialOpened event received"));
        Assert.Equal(2, Count("HandleInterstitialLoaded event received"));
        Do("click Resume", "enter Cave", "frames 62");
        Assert.True(Active("LevelClearMenu"));
        Assert.Equal(1, Count("HandleInterstitialOpened event received"));
        // The second interstitial opens only after 61 more frames with the level-clear menu up,
        // and a third load follows it.
        Do("frames 61");
        Assert.Equal(2, Count("HandleInterstitialOpened event received"));
        Assert.Equal(3, Count("HandleInterstitialLoaded event received"));
        Assert.False(AdsCaller.watched || Said("The ad was successfully shown."));
    }

    [Fact]
    public void MinimapIconsFollowTheirMarkersAndGoWithThem()
    {
        Do("load 1", "frames 2");
        Assert.Equal(10, Assert.Single(MiniMapController.mapObjects).icon.transform.position.x);
        Do("enter Cave", "frames 1");
        Assert.Empty(MiniMapController.mapObjects);
        Do("load 10", "frames 1");
        Assert.Equal(6, MiniMapController.mapObjects.Count);
        // The minimap list is static and outlives the scene's objects, so loading the menu must
        // empty it.
        Do("load 0");
        Assert.Empty(MiniMapController.mapObjects);
    }

    [Fact]
    public void ProgressNeverMovesBackAndALockedMissionDoesNothing()
    {
        PlayerPrefs.SetInt("MissionCompleted", 5);
        // Clearing mission 1 when 5 are already completed must leave the stored count at 5.
        Do("load 1", "frames 1", "enter Cave", "frames 65");
        Assert.Equal(5, PlayerPrefs.GetInt("MissionCompleted"));
        // Mission 6 is locked while only 5 are completed, so clicking it leaves the menu at scene
        // 0.
        Do("load 0", "frames 1", "click Play", "frames 1", "click Mission 6");
        Assert.Equal(0, Scene());
    }

    /// <summary>
    /// Skips playing the mission: sets the static LevelClear flag, runs one frame so that the level
    /// can react, then clicks Next.
    /// </summary>
    static void ClearAndNext(int scene)
    {
        Do("load " + scene, "frames 1");
        Objectives.LevelClear = true;
        Do("frames 1", "click Next");
    }

    [Fact]
    public void NextAsksToRateAfterTheSecondAndFifthScenesAndWrapsToTheMenu()
    {
        ClearAndNext(2);
        Assert.True(Active("RateUs") && Scene() == 2);
        Do("click RateLater", "click Next");
        Assert.Equal(3, Scene());
        ClearAndNext(5);
        Assert.True(Active("RateUs") && Scene() == 5);
        Do("click RateLater", "click Next");
        ClearAndNext(2);
        Assert.Equal(3, Scene());
        // Clearing the prefs brings the prompt back after scene 5, since the second
        // ClearAndNext(2) above went straight on to scene 3.
        PlayerPrefs.DeleteAll();
        ClearAndNext(5);
        Do("click Rate", "click Next");
        Assert.Equal(1, PlayerPrefs.GetInt("Rated"));
        Assert.Equal(6, Scene());
        // Next from scene 11 leads back to the menu at scene 0.
        ClearAndNext(11);
        Assert.Equal(0, Scene());
    }
}
