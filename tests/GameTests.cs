/*
 * Plays the game end to end by sending text commands ("click", "hold", "wait", "steer") to
 * Commands.Execute, then checks the active scene, active objects, UI text, vehicle position, files
 * in the save folder and captured console output. Each test gets its own temporary folder as
 * persistentDataPath and a StringWriter for Console output. The constructor loads Menu, and
 * Dispose quits the engine and deletes the folder. Helpers bundle command sequences for opening
 * level selection, starting a level, picking up, parking and crashing. Each helper relies on the
 * timing and vehicle state left by the one before it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.Purchasing;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts the game as the example does, in a save folder of its own, and plays it with the
// player's commands.
public class GameTests : IDisposable
{
    /// <summary>
    /// Output builds up over the whole test, so a Contains check matches anything printed since the
    /// constructor ran, not only after the last command.
    /// </summary>
    private readonly StringWriter printed = new StringWriter();
    private readonly string saves = Directory.CreateTempSubdirectory().FullName;

    /// <summary>
    /// Output is redirected and the save path set before Register and LoadScene, so the first saves
    /// land in this test's folder and start-up messages are captured. The 3 second wait lets the
    /// splash pass before a test acts.
    /// </summary>
    public GameTests()
    {
        Console.SetOut(printed);
        Application.persistentDataPath = saves;
        Scenes.Register();
        EngineHost.LoadScene("Menu");
        Play("wait 3");
    }

    public void Dispose()
    {
        // The engine is quit first; the folder is then removed recursively, together with every
        // file the game wrote into it.
        EngineHost.Quit();
        Directory.Delete(saves, true);
    }

    /// <summary>
    /// Commands run strictly in order. A "hold" only shows its effect through the "wait" commands
    /// that follow it, so every timing in these tests is the sum of those waits.
    /// </summary>
    private static void Play(params string[] commands)
    {
        foreach (string command in commands)
        {
            Commands.Execute(command);
        }
    }

    /// <summary>
    /// Returns null when no active object has exactly this name; tests compare the result with null
    /// to check that a screen or object is not shown.
    /// </summary>
    private static GameObject Find(string name)
    {
        return EngineHost.ActiveObjects().FirstOrDefault(go => go.name == name);
    }

    /// <summary>
    /// Throws when the object is absent, because GetComponent is then called on null.
    /// </summary>
    private static string TextOf(string name)
    {
        return Find(name).GetComponent<Text>().text;
    }

    /// <summary>
    /// Throws when no VehicleUserControl is found, so use this only after a level has loaded.
    /// </summary>
    private static Vector3 Vehicle { get { return Object.FindObjectOfType<VehicleUserControl>().transform.position; } }

    private static string Scene { get { return SceneManager.GetActiveScene().name; } }

    /// <summary>
    /// Opens the LevelSelection screen from the menu; "0 true" is passed to EnableScreen as it
    /// stands.
    /// </summary>
    private const string Levels = "click MenuManager EnableScreen LevelSelection 0 true";

    /// <summary>
    /// The level scene is in place about 2.5 s after the click, and driving controls replace the
    /// welcome screen about 2 s later. With 4.5 s, StartLevel(1) leaves Level1 ready to drive with
    /// its controls shown.
    /// </summary>
    private static void StartLevel(int no)
    {
        Play(Levels, "click LevelButton" + no + " OnLevelButtonClick", "wait 4.5");
    }

    /// <summary>
    /// In Level1, driving forward from the spawn reaches the passenger trigger. The 3 s wait lets
    /// the passenger reach the vehicle so that ParkingTrigger becomes the target.
    /// </summary>
    private static void PickUp()
    {
        Play("hold Vertical 1", "wait 1.8", "hold Vertical 0", "wait 3");
    }

    /// <summary>
    /// Drives on into the parking trigger; the 6 s wait lets the completion screen with stars and
    /// coins appear.
    /// </summary>
    private static void Park()
    {
        Play("hold Vertical 1", "wait 2.4", "hold Vertical 0", "wait 6");
    }

    /// <summary>
    /// Reverses and then drives forward for 0.6 s each, then releases. Whether this counts as a
    /// crash depends on the Wall's tag, as ThreeCrashesIntoATaggedWallFailTheLevel shows.
    /// </summary>
    private static void Crash()
    {
        Play("hold Vertical -1", "wait 0.6", "hold Vertical 1", "wait 0.6", "hold Vertical 0");
    }

    [Fact]
    public void StartSavesDefaultsThenLoadsThemAndTheSplashOpensVehicleSelection()
    {
        // The constructor's run has already written the default profile and level saves.
        Assert.True(File.Exists(Path.Combine(saves, "PlayerProfile.dat")) && File.Exists(Path.Combine(saves, "Level")));
        Assert.NotNull(Find("VehicleSelection"));
        // Coins set on the live profile still show after Quit and a fresh Menu load, which checks
        // that they carry across a restart.
        PlayerData.Instance.playerProfile.coins = 40;
        EngineHost.Quit();
        EngineHost.LoadScene("Menu");
        Play("wait 3", Levels);
        Assert.Equal("Coins : 40", TextOf("Coins"));
    }

    /// <summary>
    /// Only direct children that are active in the hierarchy count, so a hidden Lock or Stars child
    /// reads as null. Throws when the parent is absent.
    /// </summary>
    private static GameObject Child(string parent, string name)
    {
        foreach (Transform child in Find(parent).transform)
        {
            if (child.name == name && child.gameObject.activeInHierarchy)
            {
                return child.gameObject;
            }
        }
        return null;
    }

    [Fact]
    public void LevelSelectionShowsNumbersLocksStarsAndGroupsAndGoesBack()
    {
        Play(Levels);
        Assert.Equal("2", Child("LevelButton2", "No").GetComponent<Text>().text);
        // By default level 1 is open and shows stars, while level 2 shows a lock and no stars.
        Assert.True(Child("LevelButton1", "Stars") != null && Child("LevelButton1", "Lock") == null);
        Assert.True(Child("LevelButton2", "Lock") != null && Child("LevelButton2", "Stars") == null);
        // More switches to the next group, hiding LevelGroup1 and showing buttons from 11 on.
        Play("click LevelSelection OnMoreButtonClick");
        Assert.True(Find("LevelGroup1") == null && Find("LevelButton11") != null);
        Play("click LevelSelection OnBackButtonClick", "click LevelSelection OnBackButtonClick");
        Assert.True(Find("LevelSelection") == null && Find("VehicleSelection") != null);
    }

    [Fact]
    public void ALockedLevelStaysAndAnUnlockedOneLoadsAfterTwoSecondsOfHints()
    {
        // Clicking a locked level only plays a sound, and even after 3 s neither Loading nor a new
        // scene appears.
        Play(Levels, "click LevelButton2 OnLevelButtonClick", "wait 3");
        Assert.Contains("Sound: SoundManager plays", printed.ToString());
        Assert.True(Find("Loading") == null && Find("LevelSelection") != null);
        // After 1.5 s a hint is shown, and by 2.5 s the Level1 scene is active.
        Play("click LevelButton1 OnLevelButtonClick", "wait 1.5");
        Assert.NotEmpty(TextOf("Hint"));
        Play("wait 1");
        Assert.Equal("Level1", Scene);
    }

    [Fact]
    public void UnlockingAllLevelsOpensALockedLevel()
    {
        // UnlockAllLevels changes the level data, and UnlockLevels refreshes the buttons;
        // afterwards the saved Level file has no locked entry.
        Play(Levels, "click LevelManager UnlockAllLevels", "click LevelSelection UnlockLevels");
        Assert.True(Child("LevelButton5", "Lock") == null && Child("LevelButton5", "Stars") != null);
        Play("click LevelButton5 OnLevelButtonClick", "wait 2.5");
        Assert.Equal("Level5", Scene);
        Assert.All(DataSerialization.Load<Level>("Level").data, level => Assert.False(level.isLocked));
    }

    [Fact]
    public void LevelStartsWithTheVehicleAtTheSpawnTheWelcomeThenTheDrivingScreen()
    {
        Play(Levels, "click LevelButton1 OnLevelButtonClick", "wait 2.5");
        Assert.Equal("Level 1", TextOf("LevelName"));
        // The vehicle starts at the origin with the direction arrow aimed at the passenger, and
        // starting a level writes a Settings file.
        Assert.Equal(Vector3.zero, Vehicle);
        Assert.Equal("PassengerTrigger", Object.FindObjectOfType<Direction>().target.name);
        Assert.True(File.Exists(Path.Combine(saves, "Settings")));
        Play("wait 2");
        // With default settings the arrow controls are shown, not the steering wheel.
        Assert.True(Find("WelcomeScreen") == null && Find("Arrows") != null && Find("SteeringWheel") == null);
        Assert.Equal("0", TextOf("Crashes"));
    }

    [Fact]
    public void TheVehicleDrivesOnlyWhenItMayAndTheCameraSwitchWrapsRound()
    {
        PlayerData.Instance.playerProfile.settings.isSteering = true;
        // Throttle held during the first 0.8 s, while the welcome screen is up, moves nothing.
        Play(Levels, "click LevelButton1 OnLevelButtonClick", "wait 2.5", "hold Vertical 1", "wait 0.8");
        Assert.Equal(Vector3.zero, Vehicle);
        // Once driving is allowed, "steer 200" and half a second of throttle move the vehicle to
        // positive x and z.
        Play("hold Vertical 0", "wait 1", "steer 200", "hold Vertical 1", "wait 0.5", "hold Vertical 0", "wait 0.5");
        Assert.True(Vehicle.x > 0.5f && Vehicle.z > 1f);
        // The camera rig sits exactly at the vehicle's position.
        Assert.Equal(Vehicle, Find("CameraRig").transform.position);
        Assert.True(Find("Arrow").transform.forward.x < 0f);
        Play("click InputUI OnCameraButtonClick");
        Assert.True(Find("Camera2") != null && Find("Camera1") == null);
        // A second click wraps back to Camera1 and stores 1 as currentCamera in the profile.
        Play("click InputUI OnCameraButtonClick");
        Assert.True(Find("Camera1") != null && PlayerData.Instance.playerProfile.currentCamera == 1);
    }

    [Fact]
    public void DrivingIntoThePassengerStopsTheVehicleAndThePassengerWalksToIt()
    {
        StartLevel(1);
        // Reaching the passenger trigger switches to PassengerCamera.
        Play("hold Vertical 1", "wait 2.3");
        Vector3 stopped = Vehicle;
        Assert.NotNull(Find("PassengerCamera"));
        // Throttle held for another second no longer moves the vehicle.
        Play("wait 1", "hold Vertical 0");
        Assert.Equal(stopped, Vehicle);
        Play("wait 1.5");
        // After the passenger boards, ParkingTrigger appears, Camera1 returns and the arrow
        // retargets.
        Assert.True(Find("Passenger") == null && Find("ParkingTrigger") != null && Find("Camera1") != null);
        Assert.Equal("ParkingTrigger", Object.FindObjectOfType<Direction>().target.name);
    }

    [Fact]
    public void ParkingCompletesTheLevelWithStarsCoinsAndTheNextLevelUnlocked()
    {
        StartLevel(1);
        PickUp();
        // The Timer text is read before parking so that a later change would show.
        Text timer = Find("Timer").GetComponent<Text>();
        Park();
        string time = timer.text;
        Play("wait 2");
        // The timer stays frozen once the level completes.
        Assert.Equal(time, timer.text);
        Assert.True(Find("Star3") != null && Find("InputUI") == null);
        // Three stars with no crashes give 15 coins, which are saved. Level 2 (index 1 in the
        // saved data) is then unlocked.
        Assert.Equal("15 Coins", TextOf("Coins"));
        Assert.Contains("Unity Ads: shows the video ad", printed.ToString());
        Assert.Equal(15, DataSerialization.Load<PlayerProfile>("PlayerProfile.dat").coins);
        Assert.False(DataSerialization.Load<Level>("Level").data[1].isLocked);
        Play("click UIManager OnNextLevelButtonClick");
        Assert.Equal("Level2", Scene);
        // Next loads Level2 and sets currentLevel to 2.
        Assert.Equal(2, LevelManager.Instance.currentLevel);
    }

    [Fact]
    public void StarsCountCrashesAndTimeAndCoinsComeOnlyForNewStars()
    {
        StartLevel(1);
        Crash();
        PickUp();
        Park();
        // One crash costs a star. Two stars as a first result give 10 coins.
        Assert.True(Find("Star2") != null && Find("Star3") == null);
        Assert.Equal("10 Coins", TextOf("Coins"));
        Play("click UIManager OnReplayButtonClick", "wait 2");
        Crash();
        Crash();
        PickUp();
        Park();
        Assert.True(Find("Star1") != null && Find("Star2") == null);
        // Two crashes give one star. This is below the best of two, so no coins are added.
        Assert.Equal("0 Coins", TextOf("Coins"));
        // A 5 s limit is too short for this run, so even a run without crashes earns one star.
        LevelManager.Instance.GetCurrentLevel().timeToCompleteLevel = 5;
        Play("click UIManager OnReplayButtonClick", "wait 2");
        PickUp();
        Park();
        Assert.True(Find("Star1") != null && Find("Star2") == null);
        Play("click UIManager OnReplayButtonClick", "wait 2");
        LevelManager.Instance.GetCurrentLevel().timeToCompleteLevel = 60;
        PickUp();
        Park();
        // With 60 s a run without crashes gets three stars but pays only for the one star above
        // the best of two: 5 coins. The total is 10 + 0 + 0 + 5 = 15.
        Assert.Equal("5 Coins", TextOf("Coins"));
        Assert.Equal(15, PlayerData.Instance.playerProfile.coins);
    }

    [Fact]
    public void ThreeCrashesIntoATaggedWallFailTheLevel()
    {
        StartLevel(1);
        // ResetTag makes the wall not count crashes; ChangeTag makes it count.
        Play("click Wall ResetTag");
        Crash();
        Assert.Equal("0", TextOf("Crashes"));
        Play("click Wall ChangeTag");
        Crash();
        Assert.Equal("1", TextOf("Crashes"));
        Assert.False(Find("WallTop").GetComponent<Animator>().enabled);
        Crash();
        Crash();
        // The third counted crash fails the level, hides the driving UI and shows an ad.
        Assert.True(Find("LevelFailScreen") != null && Find("InputUI") == null);
        Assert.Contains("Unity Ads: shows the video ad", printed.ToString());
        Vector3 failed = Vehicle;
        // After failing, throttle no longer moves the vehicle.
        Play("hold Vertical 1", "wait 1");
        Assert.Equal(failed, Vehicle);
        Play("click UIManager OnReplayButtonClick", "wait 4");
        Assert.Equal("0", TextOf("Crashes"));
        Play("click UIManager OnMenuButtonClick", "wait 3");
        // Returning to Menu leaves exactly one PlayerData object, so reloading the menu does not
        // duplicate it.
        Assert.Single(EngineHost.ActiveObjects(), go => go.name == "PlayerData");
        Assert.NotNull(Find("VehicleSelection"));
    }

    [Fact]
    public void PauseStopsTheTimerAndTheVehicleUntilContinue()
    {
        StartLevel(1);
        // While paused the vehicle stays at the origin even with throttle held.
        Play("click InputUI OnPauseButtonClick", "hold Vertical 1", "wait 1");
        Assert.True(Find("PauseScreen") != null && Find("InputUI") == null);
        Assert.Equal(Vector3.zero, Vehicle);
        Play("click UIManager OnContinueButtonClick", "wait 0.5");
        Assert.True(Find("PauseScreen") == null && Vehicle.z > 1f);
    }

    [Fact]
    public void AfterTheLastLevelComeTheCreditsWithRateUsAndMenu()
    {
        LevelManager.Instance.UnlockAllLevels();
        Play(Levels, "click LevelSelection OnMoreButtonClick");
        StartLevel(20);
        PickUp();
        Park();
        // Next after level 20 loads the Credit scene, whose Rate Us button prints the store URL.
        Play("click UIManager OnNextLevelButtonClick", "click Credits OnRateUsCalled");
        Assert.Equal("Credit", Scene);
        Assert.Contains("Open URL: https://play.google.com/store/apps/details?id=com.example.drivinggame", printed.ToString());
        Play("click Credits OnMenuPressed");
        Assert.Equal("Menu", Scene);
    }

    [Fact]
    public void AdsRewardWithTheirTypeAndFallBackToAnInterstitialEveryFourthTime()
    {
        var finished = new List<VideoAdType>();
        Action<VideoAdType> onFinish = finished.Add;
        AdManager.VideoAdFinishEvent += onFinish;
        try
        {
            // A reward ad raises the finish event with its own type, FreeCoins.
            Play("click AdManager ShowRewardAd FreeCoins", "click AdManager ShowBanner", "click AdManager HideBanner");
            Assert.Equal(new[] { VideoAdType.FreeCoins }, finished);
            Assert.Contains("banner YOUR_ADMOB_BANNER_AD_UNIT_ID shown", printed.ToString());
            Assert.Contains("banner YOUR_ADMOB_BANNER_AD_UNIT_ID hidden", printed.ToString());
            // With Unity Ads unsupported, the first three ShowVideoAd calls print no interstitial.
            // The fourth falls back to AdMob, and across these calls only one None finish is
            // raised.
            Advertisement.isSupported = false;
            Play("click AdManager ShowVideoAd", "click AdManager ShowVideoAd", "click AdManager ShowVideoAd");
            Assert.DoesNotContain("interstitial", printed.ToString());
            Play("click AdManager ShowVideoAd");
            Assert.Contains("AdMob: interstitial", printed.ToString());
            Assert.Equal(new[] { VideoAdType.FreeCoins, VideoAdType.None }, finished);
        }
        finally
        {
            // Static ad flags and handlers are restored so that later tests start unchanged.
            Advertisement.isSupported = true;
            AdManager.VideoAdFinishEvent -= onFinish;
        }
    }

    [Fact]
    public void TheStoreFailsUnpaidAndWhenPaidRaisesSuccessAndKeepsThePremiumReceipt()
    {
        var bought = new List<string>();
        Action<InAppProduct> onSuccess = product => bought.Add(product.itemId);
        InAppPurchase.OnPurchaseSuccess += onSuccess;
        try
        {
            // Without payment, neither a purchase nor a restore raises success, and the profile
            // stays non-premium.
            Play("click InAppPurchase OnPurchaseClicked premium_user", "click InAppPurchase RestorePurchases");
            Assert.Empty(bought);
            Assert.False(PlayerData.Instance.playerProfile.isPremiumMember);
            UnityPurchasing.SetPaidByTest(true);
            Play("click InAppPurchase OnPurchaseClicked premium_user");
            Assert.Equal(new[] { "premium_user" }, bought);
            // After a restart the profile still reports premium membership.
            EngineHost.Quit();
            EngineHost.LoadScene("Menu");
            Play("wait 1");
            Assert.True(PlayerData.Instance.playerProfile.isPremiumMember);
        }
        finally
        {
            UnityPurchasing.SetPaidByTest(false);
            InAppPurchase.OnPurchaseSuccess -= onSuccess;
        }
    }

    [Fact]
    public void AnalyticsStartsOneSessionAndLogsScreensAndRewardAds()
    {
        Play("click TordeDorAnalytics LogCurrentScreen Menu", "click TordeDorAnalytics AdCompletedEvent");
        StartLevel(1);
        Play("click UIManager OnMenuButtonClick");
        string log = printed.ToString();
        // Loading a level and returning to the menu must not start a second analytics session.
        Assert.Single(log.Split('\n'), line => line == "Analytics: session started");
        Assert.Contains("Analytics: screen Menu", log);
        Assert.Contains("Analytics: event Reward Video Ad / Completed", log);
    }

    [Fact]
    public void LevelsAndVehiclesUnlockAndSaveAndLevelInfoSavesLoadsAndDeletes()
    {
        // Unlocking all vehicles is saved at once, and the current vehicle is the same instance as
        // vehicle[0].
        PlayerData.Instance.UnlockAllVehicles();
        Assert.False(DataSerialization.Load<PlayerProfile>("PlayerProfile.dat").vehicle[1].isLocked);
        Assert.Same(PlayerData.Instance.playerProfile.vehicle[0], PlayerData.Instance.GetCurrentVehicle());
        // Scenes.Add attaches a LevelInfo and sets its "level" field before the save, load and
        // delete round trip.
        LevelInfo info = Scenes.Add<LevelInfo>(new GameObject("LevelInfo"), "level", new Level { data = new[] { new LevelData { no = 7 } } });
        info.SaveData();
        info.level = new Level();
        info.LoadData();
        Assert.Equal(7, info.level.data[0].no);
        info.DeleteData();
        // After DeleteData the Level file still exists but loads as an empty string; Delete then
        // removes the file.
        Assert.Equal(string.Empty, DataSerialization.Load<string>("Level"));
        DataSerialization.Delete("Level");
        Assert.False(DataSerialization.IsFileExists("Level"));
    }

    [Fact]
    public void AnAdIsDueEveryFourthTimeAndWaypointsAreTheChildrenInOrder()
    {
        // ShowAd counts its calls and answers true on the fourth, then starts again: false, false,
        // false, true, false.
        Assert.Equal(new[] { false, false, false, true, false }, Enumerable.Range(0, 5).Select(i => LevelManager.Instance.ShowAd()));
        var container = new GameObject("Waypoints");
        // The container stays inactive while its children are added and the list field is set.
        // Once it is activated, Waypoints holds A and B in child order.
        container.SetActive(false);
        new GameObject("A").transform.parent = container.transform;
        new GameObject("B").transform.parent = container.transform;
        WayPointContainer waypoints = Scenes.Add<WayPointContainer>(container, "m_WapointList", new List<Transform>());
        container.SetActive(true);
        Assert.Equal(new[] { "A", "B" }, waypoints.Waypoints.Select(waypoint => waypoint.name));
    }
}
