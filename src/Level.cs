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
