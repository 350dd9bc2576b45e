/*
 * After a two-second wait, loads the scene named "Level" plus the current level number, such as
 * Level3.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class LoadingScreen : ScreenBase
{
    protected override void OnEnable()
    {
        base.OnEnable();
        StartCoroutine(WaitAndLoadLevel(2f));
    }

    IEnumerator WaitAndLoadLevel(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);
        string levelName = "Level" + LevelManager.Instance.currentLevel;
        SceneManager.LoadScene(levelName);
       
    }

}
