/*
 * Buttons for the credits scene: one opens the game's Google Play page, and the other returns to
 * the Menu scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Credits : MonoBehaviour
{
    public void OnRateUsCalled()
    {
        Application.OpenURL(@"https://play.google.com/store/apps/details?id=com.example.drivinggame");
    }

    public void OnMenuPressed()
    {
        SceneManager.LoadScene("Menu");
    }
}
