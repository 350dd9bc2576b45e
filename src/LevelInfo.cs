/*
 * Saves one Level under its FileName. Loading replaces it with the saved copy, or writes it when
 * no file exists. Updates save at once, and deleting writes an empty string.
 */
using UnityEngine;

public class LevelInfo : MonoBehaviour
{
	public Level level;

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

	public void SaveData()
	{
		DataSerialization.Save(level.FileName, level);
	}

	public void UpdateLevelData(Level level)
	{
		this.level = level;
		SaveData();
	}

	public void DeleteData()
	{
		DataSerialization.Save(level.FileName, string.Empty);
	}
}
