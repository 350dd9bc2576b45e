/*
 * Same star and coin display as the level complete screen. Here the values are filled in after the
 * base OnEnable runs.
 */
using UnityEngine;
using UnityEngine.UI;

public class SubLevelCompleteScreen : ScreenBase
{
    [SerializeField]
    private GameObject[] star;
    private int noOfStars = 0;
    [SerializeField]
    private Text coinsEarned;

    protected override void OnEnable()
    {
        base.OnEnable();
        // Without a LevelManager, noOfStars keeps its previous value.
        if (LevelManager.Instance != null)
        {
            noOfStars = GameManager.Instance.noOfRewardAchieved;
        }

        for (int i = 0; i < noOfStars; i++)
        {
            star[i].SetActive(true);
        }
    
        if (PlayerData.Instance != null)
        {
            coinsEarned.text = GameManager.Instance.Coins + " Coins";
        }
    }
}
