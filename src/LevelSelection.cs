/*
 * Level selection screen. On Start it copies each level's number, lock state and stars from
 * LevelManager into the matching button, and every enable refreshes the coin text. The buttons are
 * split across two group objects that More and Back switch between. Back from the first group
 * returns to vehicle selection. UnlockLevels opens every button in the UI only and leaves saved
 * data untouched.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelSelection : ScreenBase
{
    [SerializeField]
    private LevelButton[] levelButton;
    private int m_CurrentLevelGroup;

    [SerializeField]
    private GameObject m_LevelGroup_1;
    [SerializeField]
    private GameObject m_LevelGroup_2;
    [SerializeField]
    private Text m_CoinText;

    public GameObject levelSelectionParent;

    protected override void OnEnable()
    {
        base.OnEnable();
        UpdateCoin();
    }

    private void Start()
    {
        // Runs once, so the buttons show the level data as it was when the screen first started.
        m_CurrentLevelGroup = 1;
        SetLevelButtonsData();
    }

    public void UpdateCoin()
    {
        m_CoinText.text = "Coins : " + PlayerData.Instance.playerProfile.coins.ToString();
    }

    private void SetLevelButtonsData()
    {
        // levelButton needs at least as many entries as level.data. Each completedStarss array
        // needs as many entries as that level's star count.
        for (int i = 0; i < LevelManager.Instance.level.data.Length; i++)
        {
            levelButton[i].no = LevelManager.Instance.level.data[i].no;
            levelButton[i].isLocked = LevelManager.Instance.level.data[i].isLocked;
            levelButton[i].levelNo.text = LevelManager.Instance.level.data[i].no.ToString();

            // Locked buttons show the lock label. Unlocked ones show the star row, with one active
            // star per reward earned.
            if (LevelManager.Instance.level.data[i].isLocked)
            {
                levelButton[i].lockText.SetActive(true);
            }
            else
            {
                levelButton[i].stars.SetActive(true);
                for (int x = 0; x < LevelManager.Instance.level.data[i].noOfRewardAchieved; x++)
                {
                    levelButton[i].completedStarss[x].SetActive(true);
                }
            }
        }
    }

    public void UnlockLevels()
    {
        for (int i = 0; i < LevelManager.Instance.level.data.Length; i++)
        {
            levelButton[i].isLocked = false;
            levelButton[i].lockText.SetActive(false);
            levelButton[i].stars.SetActive(true);
            for (int x = 0; x < LevelManager.Instance.level.data[i].noOfRewardAchieved; x++)
            {
                levelButton[i].completedStarss[x].SetActive(true);
            }
        }
    }


    public void OnBackButtonClick()
    {
        if (m_CurrentLevelGroup == 1)
        {
            MenuManager.Instance.EnableScreen(ScreenType.VehicleSelection, 0f, true);
        }
        else
        {
            m_CurrentLevelGroup--;
            m_LevelGroup_1.SetActive(true);
            m_LevelGroup_2.SetActive(false);
        }
    }

    /// <summary>
    /// Only moves forward from group 1, since there are just two groups.
    /// </summary>
    public void OnMoreButtonClick()
    {
        if (m_CurrentLevelGroup == 1)
        {
            m_CurrentLevelGroup++;
            m_LevelGroup_1.SetActive(false);
            m_LevelGroup_2.SetActive(true);
        }
        else
        {

        }
    }


}
