/*
 * Serializable level records: Level holds an array of LevelData entries and reports its file name
 * as "Level". LevelDependent pairs a GameItems type with an item id.
 */
using UnityEngine;

[System.Serializable]
public class Level
{
  public LevelData[] data;

  public string FileName
  {
    get { return "Level"; }
  }
}

[System.Serializable]
public class LevelDependent
{
  public GameItems type;
  public int gameItemId;
}

[System.Serializable]
public class LevelData
{
  public int no;
  public string name;
  public bool isLocked;
  public bool isCompleted;
  public int noOfRewardAchieved;
  public int timeTaken;
  public int timeToCompleteLevel;
}
