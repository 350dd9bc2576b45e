/*
 * Gives callers the attached steering wheel's clamped value as the wheel angle.
 */
using UnityEngine;

public class CarControls : MonoBehaviour
{
    public SteeringWheel m_steeringWheel;                           

    public float GetWheelAngle()
    {
        return m_steeringWheel.GetClampedValue();       
    }

}
