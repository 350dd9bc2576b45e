// Small replacement of the third-party on-screen steering wheel, with only the members that
// CarControls and the host call: the host turns it as the player's press and drag would (Turn) and
// lets it go (Release); GetClampedValue is its angle over its largest angle; let go, it turns back
// to centre.
using System;
using UnityEngine;

public class SteeringWheel : MonoBehaviour
{
    [SerializeField] private float maximumSteeringAngle = 200f;
    [SerializeField] private float wheelReleasedSpeed = 350f;

    private float wheelAngle;
    private bool wheelBeingHeld;

    public void Turn(float degrees)
    {
        wheelBeingHeld = true;
        wheelAngle = Math.Clamp(degrees, -maximumSteeringAngle, maximumSteeringAngle);
    }

    public void Release()
    {
        wheelBeingHeld = false;
    }

    public float GetClampedValue()
    {
        return wheelAngle / maximumSteeringAngle;
    }

    private void Update()
    {
        if (!wheelBeingHeld)
        {
            float step = wheelReleasedSpeed * Time.deltaTime;
            wheelAngle = Math.Abs(wheelAngle) <= step ? 0f : wheelAngle - Math.Sign(wheelAngle) * step;
        }
    }
}
