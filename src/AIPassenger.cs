/*
 * Moves the passenger toward the target given by SetTarget at speed units per second. MoveTowards
 * lands exactly on the target, so the equality check fires, clears the target and raises
 * PassengerReached once.
 */
using UnityEngine;

public class AIPassenger : MonoBehaviour
{
    [SerializeField]
    private float speed = 1.5f;

    private Transform m_Target;

    public void SetTarget(Transform target)
    {
        m_Target = target;
    }

    private void Update()
    {
        if (m_Target == null)
        {
            return;
        }

        transform.position = Vector3.MoveTowards(transform.position, m_Target.position, speed * Time.deltaTime);

        if (transform.position == m_Target.position)
        {
            m_Target = null;
            GameManager.Instance.InvokeEvent(EventType.PassengerReached);
        }
    }
}
