/*
 * Intro screen that shows the current level's name. After waitTime it runs the base fade-out, then
 * asks GameManager for the driving HUD, which starts the timer.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class WelcomeScreen : ScreenBase
{
    [SerializeField]
    private float waitTime;
    [SerializeField]
    private Text levelName;
    
    protected override IEnumerator FadeOut()
    {
        yield return new WaitForSeconds(waitTime);
        yield return StartCoroutine(base.FadeOut());

        GameManager.Instance.EnableScreen(ScreenType.InputUI, 0f, true);
    }
    void Start()
    {
        if(LevelManager.Instance != null)
        {
            levelName.text = LevelManager.Instance.GetCurrentLevel().name;
        }
    }
}
