// The host's part of Unity for this game: what the scene files would hold. Menu is build index 0,
// Level1 … Level20 are 1 … 20 and Credit is 21; each builder makes the objects, their components
// and the serialized field values that the game's classes read.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Cameras;

public static class Scenes
{
    /// <summary>
    /// The order of the AddScene calls sets the build indices. All twenty levels share BuildLevel,
    /// so each level scene holds the same objects.
    /// </summary>
    public static void Register()
    {
        EngineHost.AddScene("Menu", BuildMenu);
        for (int no = 1; no <= 20; no++)
        {
            EngineHost.AddScene("Level" + no, BuildLevel);
        }
        EngineHost.AddScene("Credit", BuildCredit);
    }

    private static void BuildMenu()
    {
        // The profile has two vehicles, and the second is locked. Sound starts on.
        var profile = new PlayerProfile
        {
            settings = new Settings { isSoundOn = true },
            vehicle = new[] { new Vehicle(), new Vehicle { isLocked = true } }
        };
        Add<PlayerData>(Make("PlayerData"), "playerProfile", profile, "currentVehicleId", 1);
        var levels = new LevelData[20];
        for (int i = 0; i < levels.Length; i++)
        {
            // For example, i = 0 gives Level 1, unlocked, with 60 seconds; i = 19 gives Level 20,
            // locked, with 60 + 5·19 = 155 seconds.
            levels[i] = new LevelData { no = i + 1, name = "Level " + (i + 1), isLocked = i > 0, timeToCompleteLevel = 60 + 5 * i };
        }
        Add<LevelManager>(Make("LevelManager"), "level", new Level { data = levels });
        Add<AdManager>(Make("AdManager"), "m_MaxAd", 3, "m_IsTestAds", true);
        Add<InAppPurchase>(Make("InAppPurchase"));
        GameObject analytics = Make("TordeDorAnalytics");
        // Add returns the new component, so the GoogleAnalyticsV4 on the same object can be passed
        // directly as the value of the googleAnalytics field.
        Add<TordeDorAnalytics>(analytics, "googleAnalytics", Add<GoogleAnalyticsV4>(analytics));
        GameObject sound = Make("SoundManager");
        sound.tag = "SoundManager";
        Add<SoundManager>(sound);

        // Screen also sets fadeType and alphaSpeed. The vehicle selection screen starts inactive.
        ScreenBase vehicleSelection = Screen<ScreenBase>(Make("VehicleSelection", null, 0f, 0f, false), FadeType.FadeIn);
        GameObject levelSelection = Make("LevelSelection", null, 0f, 0f, false);
        GameObject[] groups = { Make("LevelGroup1", levelSelection), Make("LevelGroup2", levelSelection, 0f, 0f, false) };
        var buttons = new LevelButton[levels.Length];
        for (int i = 0; i < buttons.Length; i++)
        {
            // Integer division assigns buttons to groups: i = 0…9 go under LevelGroup1, and i =
            // 10…19 go under the inactive LevelGroup2 (for example, 14 / 10 = 1).
            GameObject button = Make("LevelButton" + (i + 1), groups[i / 10]);
            GameObject stars = Make("Stars", button, 0f, 0f, false);
            // Each field-name string must match the declared field exactly, as spelled in the
            // class. Field finds no match for any other name and ends in a NullReferenceException.
            buttons[i] = Add<LevelButton>(button, "levelNo", Label("No", button), "stars", stars,
                "completedStarss", Stars(stars), "lockText", Make("Lock", button, 0f, 0f, false));
        }
        ScreenBase levelSelectionScreen = Screen<LevelSelection>(levelSelection, FadeType.FadeIn, "levelButton", buttons, "m_LevelGroup_1", groups[0],
            "m_LevelGroup_2", groups[1], "m_CoinText", Label("Coins", levelSelection));
        GameObject loading = Make("Loading", null, 0f, 0f, false);
        Add<Hints>(loading, "hintText", Label("Hint", loading), "hintList", new List<string>
        {
            "Follow the arrow to the passenger.", "Stop beside the passenger to pick them up.",
            "Walls count as crashes; three end the level.", "Park fast and clean for three stars."
        });
        ScreenBase loadingScreen = Screen<LoadingScreen>(loading, FadeType.None);
        Add<MenuManager>(Make("MenuManager"), "vehicleSelectionScreen", vehicleSelection,
            "levelSelectionScreen", levelSelectionScreen, "loadingScreen", loadingScreen);
        GameObject splash = Make("Splash");
        Add<Image>(splash);
        // The splash is given the vehicle selection object through enableGameObj, together with
        // its fade speed.
        Add<LerpBGAlpha>(splash, "alphaSpeed", 1f, "isEnableNext", true, "enableGameObj", vehicleSelection.gameObject);
    }

    /// <summary>
    /// The vehicle spawns at the origin facing +z; the passenger waits 20 ahead, the parking spot
    /// is 45 ahead, and a wall stands 8 behind.
    /// </summary>
    private static void BuildLevel()
    {
        GameObject rig = Make("CameraRig");
        AutoCam autoCam = Add<AutoCam>(rig);
        // Both gameplay cameras start active. The passenger camera starts inactive.
        CameraManager cameraManager = Add<CameraManager>(rig, "cameraArray", new[] { Make("Camera1", rig), Make("Camera2", rig) },
            "m_PassengerCamera", Make("PassengerCamera", rig, 0f, 0f, false));

        GameObject parking = Make("ParkingAssets");
        parking.tag = "ParkingAssets";
        GameObject passengerTrigger = Make("PassengerTrigger", parking, 0f, 20f);
        Add<Collider>(passengerTrigger, "radius", 2f, "isTrigger", true);
        // The parking trigger starts inactive, unlike the passenger trigger.
        GameObject parkingTrigger = Make("ParkingTrigger", parking, 0f, 45f, false);
        Add<Collider>(parkingTrigger, "radius", 2f, "isTrigger", true);
        // The passenger stands 4 to the side of its trigger, and the destination stands 6 to the
        // side of the parking trigger. The passenger walks at 2 units per second.
        Add<ParkingAssets>(parking, "vehicleSpawn", Make("VehicleSpawn", parking).transform,
            "passenger", Add<AIPassenger>(Make("Passenger", parking, 4f, 20f), "speed", 2f),
            "passengerTrigger", passengerTrigger.transform, "parkingTrigger", parkingTrigger,
            "passengerDestination", Make("PassengerDestination", parking, 6f, 45f).transform);

        GameObject wall = Make("Wall", null, 0f, -8f);
        GameObject top = Make("WallTop", wall);
        // VehicleUserControl counts a crash only for collisions with objects tagged Stopper, so
        // this tag makes the wall top a crash.
        top.tag = "Stopper";
        // This collider is not a trigger, so touching it is a collision and not a trigger entry.
        Add<Collider>(top, "radius", 1f);
        Add<Stopper>(top, "stopperType", StopperType.Wall, "anim", Add<Animator>(top));
        Add<WallParent>(wall, "top", top.transform);

        // Prefabs are not in the scene: they stand under an inactive holder.
        GameObject prefabs = Make("Prefabs", null, 0f, 0f, false);
        var vehicles = new VehicleUserControl[2];
        for (int i = 0; i < vehicles.Length; i++)
        {
            GameObject vehicle = Make("TukTuk" + (i + 1), prefabs);
            Add<Collider>(vehicle, "radius", 1.5f);
            // Vehicle speeds are 10 + 2·i, which gives 10 for TukTuk1 and 12 for TukTuk2. The
            // passenger seat is 1.5 to the vehicle's side.
            vehicles[i] = Add<VehicleUserControl>(vehicle, "arrowDirection", Add<Direction>(Make("Arrow", vehicle)),
                "passengerTargetPos", Make("PassengerSeat", vehicle, 1.5f, 0f).transform, "speed", 10f + 2f * i);
        }

        GameObject welcome = Make("WelcomeScreen", null, 0f, 0f, false);
        ScreenBase welcomeScreen = Screen<WelcomeScreen>(welcome, FadeType.FadeOut, "waitTime", 1f, "levelName", Label("LevelName", welcome));
        GameObject input = Make("InputUI", null, 0f, 0f, false);
        GameObject steering = Make("SteeringWheel", input);
        // CarControls gets the SteeringWheel on the same object. VehicleUserControl later finds
        // CarControls with FindObjectOfType.
        Add<CarControls>(steering, "m_steeringWheel", Add<SteeringWheel>(steering));
        InputManager inputManager = Screen<InputManager>(input, FadeType.FadeIn, "cameraManager", cameraManager,
            "timer", Label("Timer", input), "crashAmount", Label("Crashes", input, "0"), "steering", steering, "arrow", Make("Arrows", input));
        ScreenBase pause = Screen<PauseScreen>(Make("PauseScreen", null, 0f, 0f, false), FadeType.FadeIn);
        GameObject complete = Make("LevelCompleteScreen", null, 0f, 0f, false);
        ScreenBase completeScreen = Screen<LevelCompleteScreen>(complete, FadeType.FadeIn, "star", Stars(complete), "coinsEarned", Label("Coins", complete));
        ScreenBase fail = Screen<LevelFailScreen>(Make("LevelFailScreen", null, 0f, 0f, false), FadeType.FadeIn);
        UIManager uiManager = Add<UIManager>(Make("UIManager"), "levelCompleteScreen", completeScreen, "levelFailScreen", fail,
            "pauseScreen", pause, "welcomeScreen", welcomeScreen, "inputManager", inputManager);

        // The GameManager gets a fresh Settings, which is separate from the profile's settings
        // built in the menu scene.
        Add<GameManager>(Make("GameManager"), "uiManager", uiManager, "vehicleArray", vehicles, "settings", new Settings(), "autoCam", autoCam);
    }

    private static void BuildCredit()
    {
        GameObject credits = Make("Credits");
        Add<Credits>(credits);
        Add<CreditScreen>(credits);
    }

    /// <summary>
    /// The parent is assigned before localPosition, so x and z are measured from the parent.
    /// Without a parent, they are world positions.
    /// </summary>
    private static GameObject Make(string name, GameObject parent = null, float x = 0f, float z = 0f, bool active = true)
    {
        var go = new GameObject(name);
        go.transform.parent = parent == null ? null : parent.transform;
        go.transform.localPosition = new Vector3(x, 0f, z);
        go.SetActive(active);
        return go;
    }

    // Adds the component and sets its serialized fields, given as name, value pairs.
    public static T Add<T>(GameObject go, params object[] fields) where T : Component
    {
        return Set(go.AddComponent<T>(), fields);
    }

    /// <summary>
    /// The fields are looked up on the component's runtime type, not on T, so fields of a subclass
    /// can be set through a base-typed T.
    /// </summary>
    public static T Set<T>(T component, params object[] fields) where T : Component
    {
        for (int i = 0; i < fields.Length; i += 2)
        {
            Field(component.GetType(), (string)fields[i]).SetValue(component, fields[i + 1]);
        }
        return component;
    }

    /// <summary>
    /// GetField with NonPublic does not return private fields declared on a base class, so the
    /// lookup climbs BaseType one step at a time. Past object, the type is null and the call
    /// throws.
    /// </summary>
    private static FieldInfo Field(Type type, string name)
    {
        return type.GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
            ?? Field(type.BaseType, name);
    }

    /// <summary>
    /// fadeType and alphaSpeed are set after the caller's fields, so they override the same names
    /// if given. Both are found on ScreenBase through Field's climb.
    /// </summary>
    private static T Screen<T>(GameObject go, FadeType fadeType, params object[] fields) where T : ScreenBase
    {
        return Set(Add<T>(go, fields), "fadeType", fadeType, "alphaSpeed", 2f);
    }

    private static Text Label(string name, GameObject parent, string text = "")
    {
        return Add<Text>(Make(name, parent), "text", text);
    }

    /// <summary>
    /// The three stars start hidden.
    /// </summary>
    private static GameObject[] Stars(GameObject parent)
    {
        return new[] { Make("Star1", parent, 0f, 0f, false), Make("Star2", parent, 0f, 0f, false), Make("Star3", parent, 0f, 0f, false) };
    }
}
