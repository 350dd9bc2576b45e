/*
 * Driving HUD. When enabled, it shows either the steering wheel or the arrow controls, depending
 * on the saved isSteering setting. GameManager updates its write-only Timer and CrashAmount text.
 * The pause button goes through GameManager, which also stops the clock and the car.
 */
using UnityEngine;
using UnityEngine.UI;

public class InputManager : ScreenBase
{
    [SerializeField]
    private CameraManager cameraManager;
    [SerializeField]
    private Text timer;
    [SerializeField]
    private Text crashAmount;
    [SerializeField]
    private GameObject steering;
    [SerializeField]
    private GameObject arrow;

    protected override void OnEnable()
    {
        base.OnEnable();

        bool isSteering = PlayerData.Instance.playerProfile.settings.isSteering;

        if (isSteering)
        {
            steering.SetActive(true);
            arrow.SetActive(false);
        }

        else
        {
            steering.SetActive(false);
            arrow.SetActive(true);
        }
    }
    public void OnPauseButtonClick()
    {
        GameManager.Instance.EnableScreen(ScreenType.Pause, 0f, true);
    }

    /// <summary>
    /// Cycles the camera index from 1 to MaxCamera and wraps back to 1. With MaxCamera 3, camera 3
    /// goes to 1 and camera 2 goes to 3. This method reads the profile value but never writes it
    /// back.
    /// </summary>
    public void OnCameraButtonClick()
    {
        int currentCam = PlayerData.Instance.playerProfile.currentCamera;

        if (currentCam >= cameraManager.MaxCamera)
        {
            currentCam = 1;
        }
        else
        {
            currentCam++;
        }

        cameraManager.SetCamera(currentCam);
    }

    public string Timer
    {
        set { timer.text = value; }
    }

    public string CrashAmount
    {
        set { crashAmount.text = value; }
    }
}
