/*
 * Passes steer and brake signals straight to a WheelCollider's steer angle and brake torque,
 * keeping the last steer public.
 */
using UnityEngine;

sealed class WheelDriver
{
    public float steer;
    private WheelCollider wc;

    public WheelDriver(WheelCollider wc)
    {
        this.wc = wc;
    }

    public void SetSteer(float signal)
    {
        steer = signal;
        wc.steerAngle = steer;
    }

    public void SetBrake(float signal)
    {
        wc.brakeTorque = signal;
    }
}
