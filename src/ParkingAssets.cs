/*
 * Scene references for one level: vehicle spawn, passenger, pickup trigger, parking trigger and
 * passenger destination.
 */
using UnityEngine;

public class ParkingAssets : MonoBehaviour
{
    public Transform vehicleSpawn;
    public AIPassenger passenger;
    public Transform passengerTrigger;
    public GameObject parkingTrigger;
    public Transform passengerDestination;
    
}
