/*
 * Steers one unit along a chain of path nodes, producing a steering vector whose x turns the unit
 * and whose z drives forward, stops or reverses. In each Steer call the collision avoidance
 * behaviour goes first; only when it declines does the path logic set steering. The throttle rule
 * may then override z, based on recent GetTargetDistance readings compared with targetHeight.
 */
using System.Collections.Generic;
using Simulation;
using UnityEngine;

sealed class SteeringAgent2
{
    public float desiredSpeed;
    public Vector3 steering = Vector3.zero;
    public float lookAheadDistance = 4f;
    private Vector3 avoidanceDirection = Vector3.zero;
    private float targetHeight = 100f;
    /// <summary>
    /// Readings are keyed by Time.time, so two readings in the same frame share a key and the later
    /// one overwrites the earlier.
    /// </summary>
    private Dictionary<float, float> heightHistory = new Dictionary<float, float>();

    private SteeringAgent machineMoveState;
    private PathNode _receivedNode;
    private Transform unitTransform;
    private float unitDiameter;
    private Vector3 prevNodePos;
    private CollisionAvoidanceBehaviour collAvoidance;
    private Vector3 destinationPos;
    private float destinationRadius;

    public SteeringAgent2(Transform unitTransform, float targetHeight, SteeringAgent machineMoveState)
    {
        this.machineMoveState = machineMoveState;
        this.unitTransform = unitTransform;
        unitDiameter = machineMoveState.GetCurrentSpeed();
        desiredSpeed = machineMoveState.GetPosition().y;
        this.targetHeight = targetHeight;

        collAvoidance = new CollisionAvoidanceBehaviour(unitTransform, machineMoveState.GetCurrentSpeed(), machineMoveState.GetPosition());
    }

    public PathNode GetCurrentNode()
    {
        return _receivedNode;
    }

    public void SetCurrentNode(PathNode newNode)
    {
        // The old node's position, or the unit's own position when there is no node, becomes the
        // start of the look-ahead segment.
        prevNodePos = (!(GetCurrentNode() != null)) ? unitTransform.position : GetCurrentNode().position;
        _receivedNode = newNode;
        SetTargetPosition(!(GetCurrentNode() != null) ? unitTransform.position : GetCurrentNode().position);
        SetLookAheadRadius(!(GetCurrentNode() != null) ? 1f : GetCurrentNode().PathRadius);
    }

    private Vector3 GetDestination()
    {
        return destinationPos;
    }

    public void SetTargetPosition(Vector3 location)
    {
        destinationPos = location;
    }

    private float GetDestinationRadius()
    {
        return destinationRadius;
    }

    public void SetLookAheadRadius(float radius)
    {
        destinationRadius = radius;
    }

    public float GetTargetSpeed()
    {
        return targetHeight;
    }

    public void Steer(float deltaTime)
    {
        // The out parameters are written either way, so avoidanceDirection is fresh when
        // CalculateDirection reads it.
        if (!collAvoidance.DoWeAvoidCollision(out steering, out avoidanceDirection))
            steering = CalculateDirection();

        CalculateThrottle();
        collAvoidance.Tick(deltaTime);
    }

    public bool UpdatePathProgress()
    {
        if (GetCurrentNode() == null || unitTransform == null)
        {
            SetCurrentNode(null);
            return false;
        }
        // Coming within the node's DestinationRadius advances to NextNode; a null next node makes
        // the following call end the path and return false.
        if ((GetCurrentNode().position - unitTransform.position).sqrMagnitude < GetCurrentNode().DestinationRadius * GetCurrentNode().DestinationRadius)
        {
            SetCurrentNode(GetCurrentNode().NextNode);
        }

        return true;
    }

    private Vector3 CalculateDirection()
    {
        // Stays zero once the path has ended, which means no forward drive and no turn.
        Vector3 zero = Vector3.zero;

        if (UpdatePathProgress())
        {
            Vector3 toDestination = GetDestination() - unitTransform.position;
            zero.z = 1f;

            if (!DestinationPerpendicular())
            {
                float side = Vector3.Dot(unitTransform.right, toDestination.normalized);

                if (side > 0f)
                {
                    // The right turn (x=1) is skipped when avoidanceDirection.x is above 0.001;
                    // the left turn below is the mirror case.
                    if (avoidanceDirection.x <= 0.001f)
                        zero.x = 1;
                }
                else if (avoidanceDirection.x >= -0.001f)
                    zero.x = -1;
            }
        }

        return zero;
    }

    private bool DestinationPerpendicular()
    {
        // The segment runs from the previous node to a point lookAheadDistance plus unitDiameter
        // ahead of the unit; when the destination lies within the look-ahead radius of that
        // segment, the unit keeps its heading.
        Vector3 lookAhead = unitTransform.position + unitTransform.forward * (lookAheadDistance + unitDiameter);
        return GameObjectUtils.DistanceToSegment(GetDestination(), prevNodePos, lookAhead).sqrMagnitude < GetDestinationRadius() * GetDestinationRadius();
    }

    private void CalculateThrottle()
    {
        float time = Time.time;
        float currx = machineMoveState.GetTargetDistance();

        heightHistory[time] = currx;

        List<float> floats = new List<float>();
        float[] forPast4Seconds = { 0, -1, -2, -3 };
        float[] cumulativeHeightForPastSecond = new float[4];
        int[] numElementsInPastSecond = new int[4];

        foreach (float t in heightHistory.Keys)
        {
            float elapsed = time - t;
            // Readings are bucketed by age rounded to whole seconds, so an age of 1.2 lands in
            // bucket 1; any reading rounding past 3 is removed from the history.
            int index = Mathf.RoundToInt(elapsed);

            if (index <= 3 && index >= 0)
            {
                cumulativeHeightForPastSecond[index] += heightHistory[t];
                numElementsInPastSecond[index]++;
            }
            else
            {
                floats.Add(t);
            }
        }

        foreach (float key in floats)
            heightHistory.Remove(key);

        for (int i = 0; i < 4; ++i)
        {
            // A bucket with one reading already holds that value; an empty bucket stays 0 and is
            // still passed on.
            if (numElementsInPastSecond[i] > 1)
                cumulativeHeightForPastSecond[i] /= numElementsInPastSecond[i];
        }

        float averageHeightForLastSecond = Optimal.RegressionMath(forPast4Seconds, cumulativeHeightForPastSecond, 1f);

        // With targetHeight 100, currx 90 and a result of 110, forward drive is cut to 0. When
        // both values are above 100, z reverses to -1; any other case keeps z as it was.
        if (currx < targetHeight && averageHeightForLastSecond > targetHeight && steering.z > 0)
            steering.z = 0;
        else if (currx > targetHeight && averageHeightForLastSecond < targetHeight && steering.z > 0)
            steering.z = 0;
        else if (currx > targetHeight && averageHeightForLastSecond > targetHeight)
            steering.z = -1f;
    }
}
