/*
 * Persistent singleton that holds the saved level list and the 1-based currentLevel. The current
 * level is level.data[currentLevel - 1] and the next is level.data[currentLevel]. Load, save and
 * delete work the same way as in LevelInfo. Every unlock method saves immediately, and ShowAd
 * counts ad opportunities.
 */
using UnityEngine;

public class LevelManager : MonoBehaviour
{
	private static LevelManager _instance;

	public static LevelManager Instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = FindObjectOfType<LevelManager>();
			}
			return _instance;
		}
	}

	public Level level;
	public int currentLevel;

	private int currentAdCounter;
	
	private int maxAdCounter = 3;

	private void Awake()
	{
		
		if (!_instance)
		{
			_instance = this;
		}
		else
		{
			Destroy(this.gameObject);
		}


		DontDestroyOnLoad(this.gameObject);
	}

	public void LoadData()
	{
		if (DataSerialization.IsFileExists(level.FileName) == true)
		{
			level = DataSerialization.Load<Level>(level.FileName);
		}
		else
		{
			SaveData();
		}
	}

	public void DeleteData()
	{
		DataSerialization.Save(level.FileName, string.Empty);
	}

	public void SaveData()
	{
		DataSerialization.Save(level.FileName, level);
	}

	public void UpdateLevel(LevelData levelData)
	{
		levelData.isCompleted = true;

		// Below level 20, unlocks the next entry and advances currentLevel; at level 20 it only
		// saves.
		if (levelData.no < 20)
		{
			level.data[currentLevel].isLocked = false;
			currentLevel++;


		}
		SaveData();
	}

	public void UnlockAllLevels()
    {
		for (int i = 0; i < level.data.Length; i++)
        {
			level.data[i].isLocked = false;
        }

		SaveData();
    }

	public void UnlockNextLevel(LevelData levelData)
    {
		levelData.isCompleted = true;
		if(levelData.no < 20)
        {
			// Unlocks the next entry but, unlike UpdateLevel, leaves currentLevel unchanged.
			level.data[currentLevel].isLocked = false;
		}
		SaveData();
	}

	public void UnlockCurrentLevel(Level level)
	{
		level.data[currentLevel - 1].isCompleted = true;

		SaveData();
	}

	public LevelData GetCurrentLevel()
	{
		return level.data[currentLevel - 1];
	}

	public bool IsNextLevelUnlocked()
	{
		if(currentLevel < 20)
        {
			// data[currentLevel] is the entry after the current level.
			return !level.data[currentLevel].isLocked;
		}

		return false;
	}

	public bool IsPreviousLevelUnlocked()
	{
		return !level.data[currentLevel -1 ].isLocked;
	}

	public bool IsLastLevel()
    {
		if(currentLevel == 20)
        {
			return true;
        }

		return false;
    }

	/// <summary>
	/// Returns true on every fourth call. The counter goes 0 to 1 to 2 to 3 returning false, then
	/// the fourth call resets it to 0 and returns true.
	/// </summary>
	public bool ShowAd()
    {
		if (currentAdCounter >= maxAdCounter)
		{
			currentAdCounter = 0;
			return true;
		}
		else
		{
			currentAdCounter++;
			return false;
		}

		
	}
}
