/*
 * Decides on each update whether an AI shooter holds a target, using the target root from
 * BoundsCalculator and the ranges and rules in AIShootingInfo. A target outside the follow range
 * is always dropped. Inside it, a new target is taken when forced, or when it lies within the view
 * cone and, if required, a raycast does not hit something else first. Once taken, a target is kept
 * while it stays in range, without rechecking angle or line of sight.
 */
using UnityEngine;

internal sealed class TargetAcquisition
{
    private Transform ownTransform;

    private BoundsCalculator bounds;

    private Simulation.AIShootingInfo shootingInfo;

    private bool hasTarget;

    private bool forceAcquire;

    private int layerMask;

    private FireTiming fireTiming;

    private Vector3 lastTargetPosition;

    /// <summary>
    /// Replaced in the constructor by the cosine of the acquisition angle, converted from degrees.
    /// </summary>
    private float acquisitionCosine = 3.14159274f;

    public TargetAcquisition(Transform transform, BoundsCalculator targetBounds, Simulation.AIShootingInfo info)
    {
        this.ownTransform = transform;
        this.bounds = targetBounds;
        this.shootingInfo = info;
        // Storing the cosine lets the check compare a dot product directly. An angle of 30 gives
        // about 0.866, so a target 45 degrees off axis, with a dot of about 0.707, is not taken.
        this.acquisitionCosine = Mathf.Cos(this.shootingInfo.TargetAcquisitionAngle * 0.0174532924f);
        FireTimingMonoBehaviour component = transform.GetComponent<FireTimingMonoBehaviour>();
        if (component != null)
        {
            this.fireTiming = component.rcx;
        }
        this.layerMask = Layers.dcb;
    }

    public Vector3 GetLastTargetPosition()
    {
        return this.lastTargetPosition;
    }

    private void SetLastTargetPosition(Vector3 position)
    {
        this.lastTargetPosition = position;
    }

    public void ForceAcquireTarget()
    {
        this.forceAcquire = true;
    }

    public bool UpdateTargetAcquisition()
    {
        if (this.bounds.Root == null)
        {
            return false;
        }
        // Without a FireTimingMonoBehaviour on the transform this method always returns false, and
        // an early return leaves forceAcquire set.
        if (this.fireTiming == null)
        {
            return false;
        }
        this.SetLastTargetPosition(this.bounds.Root.position);
        Vector3 vector = this.GetLastTargetPosition() - this.ownTransform.position;
        float sqrMagnitude = vector.sqrMagnitude;
        // Comparing squared distances avoids a square root; one is taken only for the ray length.
        if (sqrMagnitude < this.shootingInfo.FollowTargetWithinRanges * this.shootingInfo.FollowTargetWithinRanges)
        {
            if (!this.hasTarget)
            {
                if (this.forceAcquire)
                {
                    this.hasTarget = true;
                }
                else
                {
                    Vector3 normalized = (this.GetLastTargetPosition() - this.ownTransform.position).normalized;
                    float num = Vector3.Dot(normalized, this.ownTransform.forward);
                    if (num > this.acquisitionCosine)
                    {
                        if (!this.shootingInfo.RequireLineOfSightToFindTarget)
                        {
                            this.hasTarget = true;
                        }
                        else
                        {
                            // The ray stops at the target and uses the layer mask set in
                            // the constructor.
                            RaycastHit hit;
                            this.hasTarget = !Physics.Raycast(this.ownTransform.position, normalized, out hit, Mathf.Sqrt(sqrMagnitude), this.layerMask) || hit.transform.IsChildOf(this.bounds.Root);
                        }
                    }
                }
            }
        }
        else
        {
            this.hasTarget = false;
        }
        this.forceAcquire = false;
        return this.hasTarget;
    }
}
