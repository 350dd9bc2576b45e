/*
 * Switches the menu's screens after a delay: EnableScreen starts a coroutine that waits, then
 * shows one screen and sets the screen it is paired with to the opposite state. Instance finds the
 * scene's MenuManager on first use and caches it.
 */
using System.Collections;
using UnityEngine;

public class MenuManager : MonoBehaviour
{
    [SerializeField]
    private ScreenBase vehicleSelectionScreen;
    [SerializeField]
    private ScreenBase levelSelectionScreen;
    [SerializeField]
    private ScreenBase loadingScreen;

    private static MenuManager _instance;
    public static MenuManager Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<MenuManager>();
            }
            return _instance;
        }
    }

    public void EnableScreen(ScreenType screenType, float enableTime, bool toggle)
    {
        // Each call runs its own coroutine, so two quick calls both take effect, in the order
        // their waits end.
        StartCoroutine(WaitAndEnableScreen(screenType, enableTime, toggle));
    }

    IEnumerator WaitAndEnableScreen(ScreenType screenType, float waitTime, bool toggle)
    {
        yield return new WaitForSeconds(waitTime);

        switch (screenType)
        {
            case ScreenType.VehicleSelection:

                // A false toggle reverses the pair: VehicleSelection with false hides vehicle
                // selection and shows level selection.
                vehicleSelectionScreen.gameObject.SetActive(toggle);
                levelSelectionScreen.gameObject.SetActive(!toggle);

                break;

            case ScreenType.LevelSelection:

                levelSelectionScreen.gameObject.SetActive(toggle);
                vehicleSelectionScreen.gameObject.SetActive(!toggle);

                break;

            case ScreenType.Loading:

                // A ScreenType that has no case here ends the coroutine without a change.
                loadingScreen.gameObject.SetActive(toggle);
                levelSelectionScreen.gameObject.SetActive(!toggle);

                break;
        }
    }
}
