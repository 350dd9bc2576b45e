/*
 * Drives the vehicle from the input axes or the on-screen wheel while canMove is set, and reports
 * milestones to GameManager: the first passenger-trigger entry, the first parking-trigger entry,
 * and crashes into Stopper-tagged objects. Awake needs an object tagged ParkingAssets in the
 * scene.
 */
using UnityEngine;

public class VehicleUserControl : MonoBehaviour
{
    public bool canMove;
    public Direction arrowDirection;
    public Transform passengerTargetPos;

    [SerializeField]
    private float speed = 10f;
    [SerializeField]
    private float turnSpeed = 60f;

    private ParkingAssets m_ParkingAssets;
    private CarControls m_CarControls;
    private bool isPassengerPicked;
    private bool isParked;
    private int crashCount;

    private void Awake()
    {
        m_ParkingAssets = GameObject.FindGameObjectWithTag("ParkingAssets").GetComponent<ParkingAssets>();
    }

    private void Update()
    {
        if (!canMove)
        {
            return;
        }

        float turn;

        if (PlayerData.Instance.playerProfile.settings.isSteering)
        {
            if (m_CarControls == null)
            {
                // The wheel is looked up once, on the first steering frame, and then reused.
                m_CarControls = FindObjectOfType<CarControls>();
            }
            turn = m_CarControls.GetWheelAngle();
        }
        else
        {
            turn = Input.GetAxis("Horizontal");
        }

        float drive = Input.GetAxis("Vertical");

        // Turning is scaled by drive, so the vehicle turns only while it moves and steers the
        // other way in reverse. For example, turn 0.5, drive 1, turnSpeed 60 and deltaTime 0.1
        // give 3 degrees.
        transform.rotation = transform.rotation * Quaternion.Euler(0f, turn * drive * turnSpeed * Time.deltaTime, 0f);
        transform.position += transform.forward * drive * speed * Time.deltaTime;
    }

    private void OnTriggerEnter(Collider other)
    {
        // The passenger trigger is compared by Transform and the parking trigger by GameObject,
        // matching ParkingAssets' field types. The flags make each event fire once for each
        // vehicle.
        if (other.transform == m_ParkingAssets.passengerTrigger && !isPassengerPicked)
        {
            isPassengerPicked = true;
            GameManager.Instance.InvokeEvent(EventType.PickPassenger);
        }
        else if (other.gameObject == m_ParkingAssets.parkingTrigger && !isParked)
        {
            isParked = true;
            GameManager.Instance.InvokeEvent(EventType.TukTukParked);
        }
    }

    private void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.tag != "Stopper")
        {
            return;
        }

        // The count belongs to this vehicle and is copied to GameManager after each crash.
        crashCount++;
        GameManager.Instance.CrashCount = crashCount;

        Stopper stopper = collision.gameObject.GetComponent<Stopper>();

        if (stopper != null)
        {
            stopper.OnCollision();
        }

        //the third crash fails the level
        if (crashCount == 3)
        {
            GameManager.Instance.EnableScreen(ScreenType.LevelFail, 0f, true);
        }
    }
}
