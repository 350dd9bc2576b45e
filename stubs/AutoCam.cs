// Small replacement of the Standard Assets camera rig (UnityStandardAssets.Cameras.AutoCam), with
// only the members that GameManager calls: SetTarget, and each LateUpdate the rig follows its target.
using UnityEngine;

namespace UnityStandardAssets.Cameras
{
    public class AutoCam : MonoBehaviour
    {
        private Transform m_Target;

        public void SetTarget(Transform newTransform)
        {
            m_Target = newTransform;
        }

        private void LateUpdate()
        {
            if (m_Target)
            {
                transform.position = m_Target.position;
                transform.rotation = m_Target.rotation;
            }
        }
    }
}
