/*
 * Foot placement that steps a PhysicsBody built on the first Rigidbody under the root; both
 * updates do nothing while there are no active legs.
 */
using UnityEngine;

internal sealed class LegController : FootPlacementBase
{
    public LegController(GameObject root)
    {
        Rigidbody body = root.GetComponentInChildren<Rigidbody>();
        legSolver = new PhysicsBody(body.gameObject);
    }

    public override void UpdatePlacement(float deltaTime)
    {
        if (activeLegs.Count <= 0)
        {
            return;
        }
        legSolver.Step(deltaTime);
    }

    public override void UpdateTarget(float deltaTime)
    {
        if (activeLegs.Count <= 0)
        {
            return;
        }
        for (int i = 0; i < activeLegs.Count; i++)
        {
            Simulation.CubeLeg leg = activeLegs[i];
            if (leg.FootTransform == null)
            {
                continue;
            }
            // Grounded legs keep their placement; only airborne ones refresh the ground check,
            // then their velocity, then their position.
            if (!leg.IsGrounded())
            {
                leg.UpdateGroundCheck();
                UpdateLegVelocity(leg, deltaTime);
                PlaceLeg(leg, deltaTime);
            }
        }
    }
}
