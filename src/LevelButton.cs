/*
 * Button for one level. A click plays a sound and records its level number as current. Only when
 * unlocked does it show the loading screen, which then loads that level.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelButton : MonoBehaviour
{
    public int no;
    public bool isLocked;
    public Text levelNo;
    public GameObject stars;
    public GameObject[] completedStarss;
    public GameObject lockText;

    private SoundManager m_SoundManager;

    void Awake()
    {
        m_SoundManager = GameObject.FindGameObjectWithTag("SoundManager").GetComponent<SoundManager>();
    }

    public void OnLevelButtonClick()
    {

        if (m_SoundManager != null)
        {
            m_SoundManager.PlaySound();
        }

        // Set even for a locked level, because it runs before the lock check.
        LevelManager.Instance.currentLevel = no;

        if (isLocked)
        {
            return;
        }

        MenuManager.Instance.EnableScreen(ScreenType.Loading, 0f, true);

    }
}
