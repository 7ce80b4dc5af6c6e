/*
 * Turns a desired move direction into axis values on an AIInputWrapper added to the root object,
 * using facing values from a SteeringNavigation built for the same root. Callers set the direction
 * with SetDesiredDirection and then call UpdateInput; the getters return navigation values
 * unchanged.
 */
using Svelto.DataStructures;
using UnityEngine;

internal sealed class SteeringAgent
{
    Vector3                          _moveDirection;
    SteeringNavigation               _aiController;
    AIInputWrapper                   aiInputWrapper;

    internal SteeringAgent(GameObject root, Cube controller, FasterList<Transform> faceTargets,
                           float turretMinAngleY, float turretMaxAngleY)
    {
        SetInputWrapper(root.AddComponent<AIInputWrapper>());
        _aiController = new SteeringNavigation(root, controller, faceTargets, turretMinAngleY, turretMaxAngleY);
    }

    Vector3 GetMoveDirection()
    {
        return _moveDirection;
    }

    public void SetDesiredDirection(Vector3 moveDirection)
    {
        this._moveDirection = moveDirection;
    }

    public float GetCurrentSpeed()
    {
        return _aiController.GetZFacingDot();
    }

    public float GetTargetDistance()
    {
        return _aiController.GetYFacingDot();
    }

    public Vector3 GetPosition()
    {
        return _aiController.CurrentAggroTargetPosition;
    }

    public AIInputWrapper GetInputWrapper()
    {
        return aiInputWrapper;
    }

    private void SetInputWrapper(AIInputWrapper wrapper)
    {
        aiInputWrapper = wrapper;
    }

    public void UpdateInput(float dt)
    {
        // Both axes are zeroed first so nothing carries over between calls, and moveUpwards is set
        // to true on every call.
        aiInputWrapper.forwardAxis = 0;
        aiInputWrapper.horizontalAxis = 0;
        float yDot = _aiController.GetYFacingDot(),
              zMoveMin = _aiController.GetZMoveMin(),
              absZFacingDot = _aiController.GetAbsZFacingDot(),
              zFacingDotYMoveMin = _aiController.GetZFacingDotYMoveMin();
        bool moveUpwards = true;
        aiInputWrapper.moveUpwards = moveUpwards;
        var moveDirection = GetMoveDirection();
        if (moveDirection.x != 0)
        {
            // A sideways request steers while absZFacingDot is below 1 - zMoveMin and reverses
            // otherwise; with zMoveMin 0.2 and absZFacingDot 0.9, 0.9 is not below 0.8, so
            // forwardAxis becomes -1.
            if (absZFacingDot < 1f - zMoveMin)
            {
                aiInputWrapper.horizontalAxis = GetMoveDirection().x;
            }
            else
            {
                aiInputWrapper.forwardAxis = -1;
            }
        }

        // The z component is only used when the sideways step did not already set reverse.
        if (aiInputWrapper.forwardAxis == 0)
        {
            // If the target is behind, then we will go back
            if (GetMoveDirection().z < 0)
            {
                aiInputWrapper.forwardAxis = -1;
            }
            else if (GetMoveDirection().z > 0)
            {
                // Forward needs no sideways request, absZFacingDot under 0.001, or zMoveMin times
                // zFacingDotYMoveMin below absZFacingDot; a z of exactly 0 leaves forwardAxis at
                // 0.
                if (GetMoveDirection().x == 0 || absZFacingDot < 0.001f || (zMoveMin * zFacingDotYMoveMin) < absZFacingDot)
                {
                    aiInputWrapper.forwardAxis = 1;
                }
            }
        }

        // While reversing with yDot negative, the horizontal axis changes sign; it stays 0 if the
        // sideways step did not set it.
        if (yDot < 0 && aiInputWrapper.forwardAxis < 0)
        {
            aiInputWrapper.horizontalAxis *= -1;
        }
    }
}
