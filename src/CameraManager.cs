/*
 * Switches between numbered scene cameras and keeps exactly one from cameraArray active. When
 * PlayerData exists, the 1-based choice is stored in the player profile. A separate passenger
 * camera can stand in for the active camera.
 */
using UnityEngine;

public class CameraManager : MonoBehaviour
{
  [SerializeField] public GameObject[] cameraArray;
  private GameObject m_CurrentCamera;
  [SerializeField] private GameObject m_PassengerCamera;
  private int maxCamera;

  private void Awake()
  {
    maxCamera = cameraArray.Length;

    if(PlayerData.Instance != null)
    {
      SetCamera(PlayerData.Instance.playerProfile.currentCamera);
    }
    else
    {
      SetCamera(1);
    }
    
  }

  public int MaxCamera{
    get{return maxCamera;}
  }

  public void SetCamera(int cameraNo)
  {
    for (int i = 0; i < maxCamera; i++)
    {
      cameraArray[i].SetActive(false);
    }

    // Camera numbers are 1-based: cameraNo 1 selects cameraArray[0], and valid values run from 1
    // to MaxCamera.
    m_CurrentCamera = cameraArray[cameraNo - 1];
    m_CurrentCamera.SetActive(true);

    if(PlayerData.Instance != null)
    {
      PlayerData.Instance.playerProfile.currentCamera = cameraNo;
    }
  }

  public void TogglePassengerCamera(bool passengerCamera)
  {
    m_CurrentCamera.SetActive(!passengerCamera);
    m_PassengerCamera.SetActive(passengerCamera);
  }
}
