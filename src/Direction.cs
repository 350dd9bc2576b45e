/*
 * Each LateUpdate, turns this object smoothly toward target. Each frame it covers a share of the
 * remaining rotation equal to damping times the frame time. With no target assigned, it stays
 * still.
 */
using UnityEngine;

public class Direction : MonoBehaviour
{
    public Transform target;

    private Transform _myTransform;

    public float damping = 6.0f;

    void Awake()
    {
        _myTransform = transform;
    }

    void LateUpdate()
    {
        if (target)
        {
            Quaternion rotation = Quaternion.LookRotation(target.position - _myTransform.position);
            _myTransform.rotation = Quaternion.Slerp(_myTransform.rotation, rotation, Time.deltaTime * damping);
        }
    }
}
