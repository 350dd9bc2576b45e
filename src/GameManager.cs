/*
 * Runs one level scene. Awake loads or writes the saved settings, spawns the chosen vehicle at the
 * parking assets' spawn point, points the camera and direction arrow at it, and queues the welcome
 * screen. Screen changes and gameplay events both run through coroutines, so each takes effect
 * after its delay. runTimer controls both the elapsed-time counter in Update and whether the
 * vehicle may move. The passenger sequence is pickup, boarding, parking and walking to the
 * destination, and isPassenger tells the first PassengerReached event from the second. Finishing
 * scores stars from the time and crash count, then saves progress.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityStandardAssets.Cameras;

public class GameManager : MonoBehaviour
{
    [SerializeField]
    private UIManager uiManager;
    [SerializeField]
    private VehicleUserControl[] vehicleArray;
    [SerializeField]
    private Settings settings;
    [SerializeField]
    private AutoCam autoCam;

    private ParkingAssets m_ParkingAssets;
    private CameraManager m_CameraManager;
    /// <summary>
    /// False until the passenger has boarded; it is flipped in the first PassengerReached event.
    /// </summary>
    private bool isPassenger;

    public LevelData levelData;
    public int noOfRewardAchieved { get; set; }

    /// <summary>
    /// Starts false, so the clock and the vehicle stay stopped until the InputUI screen is shown.
    /// </summary>
    private bool runTimer = false;
    private float currentTime = 0f;
    private int crashCount = 0;
    private int coins = 0;

    private VehicleUserControl m_VehicleUser;

    private static GameManager _instance;
    /// <summary>
    /// Looked up lazily with FindObjectOfType and cached, so the result is null if the scene has no
    /// GameManager.
    /// </summary>
    public static GameManager Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<GameManager>();
            }
            return _instance;
        }
    }

    private void Awake()
    {
        LoadSettingsData();
        m_ParkingAssets = GameObject.FindGameObjectWithTag("ParkingAssets").GetComponent<ParkingAssets>();
        m_CameraManager = autoCam.transform.GetComponent<CameraManager>();

        // Returning here skips spawning and the welcome screen, which leaves m_VehicleUser null.
        if(m_ParkingAssets.vehicleSpawn == null)
        {
            Debug.LogWarning("Car spawn position does not exists");
            return;
        }

        // Without a LevelManager, the first prefab is used and levelData keeps its inspector
        // value. Vehicle ids are 1-based, so id 2 selects vehicleArray[1].
        int vehicleIndex = 0;

        if (LevelManager.Instance != null)
        {
            levelData = LevelManager.Instance.GetCurrentLevel();
            vehicleIndex = PlayerData.Instance.currentVehicleId - 1;
        }

        m_VehicleUser = Instantiate(vehicleArray[vehicleIndex]);
        m_VehicleUser.transform.parent = m_ParkingAssets.vehicleSpawn;
        m_VehicleUser.transform.localPosition = Vector3.zero;
        m_VehicleUser.transform.localRotation = Quaternion.identity;
        // The arrow points at the pickup trigger first; after boarding it is retargeted to the
        // parking trigger.
        m_VehicleUser.arrowDirection.target = m_ParkingAssets.passengerTrigger;
        autoCam.SetTarget(m_VehicleUser.transform); 

        EnableScreen(ScreenType.WelcomeScreen, 0f, true);
    }

    private void LoadSettingsData()
    {
        if (DataSerialization.IsFileExists(settings.GetType().Name))
        {
            settings = DataSerialization.Load<Settings>(settings.GetType().Name);
        }
        else
        {
            DataSerialization.Save(settings.GetType().Name, settings);
        }
    }

    public void EnableScreen(ScreenType screenType, float enableTime, bool toggle)
    {
        StartCoroutine(WaitAndEnableScreen(screenType, enableTime, toggle));
    }

    /// <summary>
    /// runTimer follows toggle. Showing LevelComplete, LevelFail or Pause stops the timer and
    /// hiding them restarts it, while showing InputUI starts it. WelcomeScreen leaves runTimer
    /// unchanged.
    /// </summary>
    IEnumerator WaitAndEnableScreen(ScreenType screenType, float waitTime, bool toggle)
    {
        yield return new WaitForSeconds(waitTime);

        switch (screenType)
        {
            case ScreenType.LevelComplete:

                runTimer = !toggle;
                AdManager.Instance.ShowVideoAd();
                // Scores the level before the UI is enabled, so the complete screen reads the new
                // star count and Coins in its OnEnable.
                CheckLevelCompleteStatus();


                break;

            case ScreenType.LevelFail:

                AdManager.Instance.ShowVideoAd();
                runTimer = !toggle;

                break;

            case ScreenType.Pause:

                runTimer = !toggle;

                break;

            case ScreenType.InputUI:

                runTimer = toggle;

                break;
        }

        if (m_VehicleUser != null)
        {
            // Vehicle movement follows the timer, so the car is frozen whenever the clock is
            // stopped.
            m_VehicleUser.canMove = runTimer;
        }
        
        uiManager.EnableScreen(screenType, toggle);
    }

    public void InvokeEvent(EventType eventType)
    {
        // Every event takes effect half a second after it is invoked.
        StartCoroutine(WaitAndInvokeEvent(0.5f, eventType));
    }

    IEnumerator WaitAndInvokeEvent(float waitTime, EventType eventType)
    {
        yield return new WaitForSeconds(waitTime);

        switch (eventType)
        {
            case EventType.PickPassenger:

                m_VehicleUser.canMove = false;

                m_ParkingAssets.passenger.SetTarget(m_VehicleUser.passengerTargetPos);
                m_CameraManager.TogglePassengerCamera(true);

                break;

            case EventType.PassengerReached:

                // The first arrival is the passenger boarding, which hides them and resumes
                // driving. The second arrival comes after parking and finishes the level one
                // second later.
                if (isPassenger == false)
                {
                    m_ParkingAssets.passenger.gameObject.SetActive(false);
                    m_VehicleUser.canMove = true;
                    m_CameraManager.TogglePassengerCamera(false);

                    m_ParkingAssets.parkingTrigger.SetActive(true);
                    m_VehicleUser.arrowDirection.target = m_ParkingAssets.parkingTrigger.transform;

                    isPassenger = true;
                }

                else
                {
                    Instance.EnableScreen(ScreenType.LevelComplete, 1f, true);
                }

                break;

            case EventType.TukTukParked:

                // Freezes the car and places the passenger at the vehicle, facing like
                // passengerTargetPos, then sends them to passengerDestination.
                m_VehicleUser.canMove = false;
                m_CameraManager.TogglePassengerCamera(true);
                m_ParkingAssets.passenger.transform.position = m_VehicleUser.transform.position;
                m_ParkingAssets.passenger.transform.rotation = m_VehicleUser.passengerTargetPos.rotation;
                m_ParkingAssets.passenger.gameObject.SetActive(true);

                m_ParkingAssets.passenger.SetTarget(m_ParkingAssets.passengerDestination);

                break;
        }
        
    }

    private void Update()
    {
        if (runTimer)
        {
            currentTime += Time.deltaTime;
            // The HUD text is rewritten every frame while the timer runs.
            uiManager.inputManager.Timer = TimeFormat();
        }
    }

    /// <summary>
    /// Finishing under the time limit with 0, 1 or 2 crashes gives 3, 2 or 1 stars, and any other
    /// case also gives 1. Only an improvement over the stored stars earns coins, 5 per extra star,
    /// and only then is the time stored. For example, stored 1 and now 3 gives 10 coins.
    /// Completion, the next-level unlock and the player save happen on every call.
    /// </summary>
    private void CheckLevelCompleteStatus()
    {
        //3 stars
        if (currentTime < levelData.timeToCompleteLevel && crashCount == 0)
        {
            noOfRewardAchieved = 3;
        }
        
        //2 stars
        else if (currentTime < levelData.timeToCompleteLevel && crashCount == 1)
        {
            noOfRewardAchieved = 2;
        }
        
        //1 star
        else if (currentTime < levelData.timeToCompleteLevel && crashCount == 2)
        {
            noOfRewardAchieved = 1;
        }

        else
        {
            noOfRewardAchieved = 1;
        }

        if (noOfRewardAchieved > levelData.noOfRewardAchieved)
        {
            coins += 5 * (noOfRewardAchieved - levelData.noOfRewardAchieved);
            PlayerData.Instance.playerProfile.coins += coins;
            //5coins for each rewards
            levelData.noOfRewardAchieved = noOfRewardAchieved;
            // Stored in whole seconds, with the fraction dropped.
            levelData.timeTaken = (int)currentTime;
        }
        levelData.isCompleted = true;
        LevelManager.Instance.UnlockNextLevel(levelData);
        PlayerData.Instance.SaveData();
    }

    public void UpdateCurrentLevel()
    {
        LevelManager.Instance.UpdateLevel(levelData);
    }

    public string TimeFormat()
    {
        int timeTaken = (int)currentTime;
        // Whole seconds formatted by TimeSpan, so 75.8 s becomes 00:01:15.
        return TimeSpan.FromSeconds(timeTaken).ToString();
    }

    /// <summary>
    /// Write-only; setting it also refreshes the crash text in the HUD.
    /// </summary>
    public int CrashCount
    {
        set
        {
            crashCount = value;
            uiManager.inputManager.CrashAmount = crashCount.ToString();
        }
        
    }

    public int Coins
    {
        get { return coins; }
    }
}
