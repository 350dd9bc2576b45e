/*
 * Adds this object's direct child transforms, in hierarchy order, to a serialized list on Awake,
 * and the Waypoints property returns them as an array.
 */
using System.Collections.Generic;
using UnityEngine;

public class WayPointContainer : MonoBehaviour
{
    [SerializeField]
    private List<Transform> m_WapointList;

    private void Awake()
    {
        // Only direct children are visited, and any transforms already in the list stay ahead of
        // them.
        foreach (Transform childTransform in this.transform)
        {
            m_WapointList.Add(childTransform);
        }
    }

    public Transform[] Waypoints
    {
        get
        {
            // Each get builds a new array, so callers cannot change the list.
            return m_WapointList.ToArray();
        }
    }
}
