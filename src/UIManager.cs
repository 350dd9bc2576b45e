/*
 * Shows or hides the level scene's screens. LevelComplete, LevelFail and Pause each toggle their
 * screen and the HUD in opposite directions. InputUI swaps the HUD with the welcome screen, and
 * WelcomeScreen toggles only itself. It also handles the menu, replay, next-level and continue
 * buttons.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class UIManager : MonoBehaviour
{
    [SerializeField]
    private ScreenBase levelCompleteScreen;
    [SerializeField]
    private ScreenBase levelFailScreen;
    [SerializeField]
    private ScreenBase pauseScreen;
    [SerializeField]
    private ScreenBase welcomeScreen;

    public InputManager inputManager;

    public void EnableScreen(ScreenType screenType, bool toggle)
    {
        switch (screenType)
        {
            case ScreenType.LevelComplete:

                levelCompleteScreen.gameObject.SetActive(toggle);
                inputManager.gameObject.SetActive(!toggle);

                break;

            case ScreenType.LevelFail:

                levelFailScreen.gameObject.SetActive(toggle);
                inputManager.gameObject.SetActive(!toggle);

                break;

            case ScreenType.Pause:

                pauseScreen.gameObject.SetActive(toggle);
                inputManager.gameObject.SetActive(!toggle);

                break;

            case ScreenType.InputUI:

                inputManager.gameObject.SetActive(toggle);
                welcomeScreen.gameObject.SetActive(!toggle);

                break;

            case ScreenType.WelcomeScreen:

                welcomeScreen.gameObject.SetActive(toggle);

                break;
        }
    }

    public void OnMenuButtonClick()
    {
        SceneManager.LoadScene("Menu");
    }

    public void OnReplayButtonClick()
    {
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }

    public void OnNextLevelButtonClick()
    {
        if(LevelManager.Instance!=null)
        {
            // Loads the next scene by build index when the level is below 20 or the next level is
            // unlocked. Otherwise, at level 20, it loads the Credit scene. Unity finishes
            // LoadScene later, so UpdateCurrentLevel still runs in this scene.
            if (LevelManager.Instance.currentLevel < 20 || LevelManager.Instance.IsNextLevelUnlocked())
            {
                SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);
                GameManager.Instance.UpdateCurrentLevel();
            }
            else if (LevelManager.Instance.IsLastLevel())
            {
                SceneManager.LoadScene("Credit");
            }          
        }


        

    }

    public void OnContinueButtonClick()
    {
        // Hides the pause screen, which in GameManager restarts the timer and the car.
        GameManager.Instance.EnableScreen(ScreenType.Pause, 0f, false);
    }
}
