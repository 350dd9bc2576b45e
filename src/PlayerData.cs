/*
 * Holds the player's profile in a scene singleton that persists across scene loads, and stores it
 * as "PlayerProfile.dat", the type name plus ".dat". Start loads the saved profile, or writes the
 * inspector defaults when no file exists, then tells LevelManager to load its data. Quitting saves
 * both.
 */
using UnityEngine;

[System.Serializable]
public class PlayerProfile
{
  public int coins;
  public Settings settings;
  public bool isPremiumMember;
  public Vehicle[] vehicle;
  /// <summary>
  /// 1-based camera number, read and written by CameraManager.
  /// </summary>
  public int currentCamera = 1;

  public string FileName
  {
    get { return GetType().Name + ".dat"; }
  }
}

[System.Serializable]
public class Vehicle
{
  public bool isLocked;
}

public class PlayerData : MonoBehaviour
{
  private static PlayerData _instance;

  public PlayerProfile playerProfile;
  public int currentVehicleId;

  public static PlayerData Instance
  {
    get
    {
      if (_instance == null)
      {
        _instance = FindObjectOfType<PlayerData>();
      }

      return _instance;
    }
  }

  private void Awake()
  {
    if (!_instance)
    {
      _instance = this;
    }
    else
    {
      Destroy(gameObject);
    }

    DontDestroyOnLoad(gameObject);
  }

  private void Start()
  {
    LoadData();
  }

  private void LoadData()
  {
    // The file name is taken from the current profile object, so playerProfile must already be
    // assigned when Start runs.
    if (DataSerialization.IsFileExists(playerProfile.FileName))
    {
      playerProfile = DataSerialization.Load<PlayerProfile>(playerProfile.FileName);
    }
    else
    {
      SaveData();
    }

    LevelManager.Instance.LoadData();
  }

  public void SaveData()
  {
    DataSerialization.Save(playerProfile.FileName, playerProfile);
  }

  private void DeleteData()
  {
    DataSerialization.Save(playerProfile.FileName, string.Empty);

    LevelManager.Instance.DeleteData();
  }

  public void UnlockAllVehicles()
  {
    for (int i = 0; i < playerProfile.vehicle.Length; i++)
    {
      playerProfile.vehicle[i].isLocked = false;
    }

    SaveData();
  }

  /// <summary>
  /// Get Current Selected Vehicle
  /// </summary>
  public Vehicle GetCurrentVehicle()
  {
    // currentVehicleId is 1-based: id 1 returns vehicle[0].
    return playerProfile.vehicle[currentVehicleId - 1];
  }

  private void OnApplicationQuit()
  {
    SaveData();

    LevelManager.Instance.SaveData();
  }
}
