/*
 * Simulates one hover thruster on a cube body. Each physics step, once 0.1 seconds have passed
 * since Awake, it measures the movement since the last step and raycasts down for the floor. It
 * then adds hover lift, vertical damping, lateral thrust or damping, and a slope push into
 * compositeForce, which is applied at the thrust point unless the cube is remote or kinematic.
 * Update turns the part's own CubeInput into hoverForward, remaps it for the face the blade is
 * mounted on, and uses up and down input to move idealHoverDist. The force steps rely on the order
 * set in FixedUpdate, since later steps read the floor distance and mass factor computed by
 * earlier ones.
 */
using UnityEngine;

public sealed class CubeHoverBlade : MonoBehaviour, IDisableOffScreen, IRemoteMultiplayer
{
    public bool displayDebugLog;

    public int Level = 1;
    public float idealMass;
    public float maxHoverHeight;
    public float maxHoverForce;
    public float maxLateralForce;
    public float maxLateralVelocity;
    public float sideThrustRatio;

    public float hoverThreshold;
    public float hoverDamping;
    public float lateralForwardsDamping;
    public float lateralSidewaysDamping;
    public Transform thrustTransform;

    public float heightChangeSpeed;

    public float hillSlideForce;

    public DiminishingReturnsScalar diminishingReturns;

    private RaycastHit hit;

    /// <summary>
    /// Target hover height. Start sets it to a third of maxHoverHeight, and ProcessInput keeps it
    /// between 0.001 and maxHoverHeight.
    /// </summary>
    private float idealHoverDist = 0.0001f;
    private float currentDistToFloor;
    /// <summary>
    /// Displacement since the previous physics step, not a per-second speed.
    /// </summary>
    private Vector3 velocity;
    private float velocityMag;
    private Vector3 lastPos;
    private float hoverForceMagnitude;
    private Vector3 hoverForward;
    private CubeFace facing;
    private Vector3 compositeForce;
    private float forceAdjustmentMass = 1f;
    private float maxTotalHoverForce = 1f;
    private float maxTotalLateralForce = 1f;
    private float thrustHeightOffSetY;
    private float inverseIdealMass;
    private float inverseHoverThreshold = 1f;
    private float inverseMaxLateralVelocity = 1f;
    private Vector3 impulsePos;
    private Transform rbt;
    private Transform thisT;
    private float sleepTimer;
    private bool remotePlayer;

    public bool isRemotePlayer
    {
        set
        {
            remotePlayer = value;
        }
    }

    private CubeInput _cubeInput;
    public CubeInput cubeInput
    {
        get { return _cubeInput; }
    }
    private void setCubeInput(CubeInput cubeInput)
    {
        _cubeInput = cubeInput;
    }

    private bool xInputIsFlipped;

    public bool xInputFlipped
    {
        set
        {
            xInputIsFlipped = value;
        }
    }

    private bool isBackVisible;

    public CubeFace facingDirection
    {
        set
        {
            facing = value;
            // Front and Back faces swap which damping value applies to each lateral axis in
            // MoveLateral.
            isBackVisible = (facing == CubeFace.Front || facing == CubeFace.Back);
        }
    }

    public RaycastHit GetHit()
    {
        return hit;
    }

    public Vector3 GetCompositeForce()
    {
        return compositeForce;
    }

    public float GetDistToFloor()
    {
        return currentDistToFloor;
    }

    private int _raycastLayer;
    public int raycastLayer { get { return _raycastLayer; } }

    private void SetRaycastLayer (int raycastLayer)
    {
        _raycastLayer = raycastLayer;
    }

    private Rigidbody _rb;

    public Rigidbody RB {
        get 
        { 
            return _rb;
        }
    }

    private void SetRB (Rigidbody rb)
    {
        _rb = rb;
    }

    private void Awake()
    {
        // Overrides the inspector value, so the debug rays are always drawn in the editor.
        displayDebugLog = true;

        setCubeInput(gameObject.AddComponent<CubeInput>() as CubeInput);
        thisT = transform;
        // Bit mask that selects only the PowerUp and Map layers for the floor raycast.
        SetRaycastLayer(1 << Layers.PowerUp | 1 << Layers.Map);

        // The inverse values avoid a division every step and fall back to 1 when the setting is
        // zero or negative; inverseMaxLateralVelocity keeps its initial value of 1 in that case.
        if (idealMass > 0f)
        {
            inverseIdealMass = 1f / idealMass;
        }
        else
        {
            inverseIdealMass = 1f;
        }

        if (hoverThreshold > 0f)
        {
            inverseHoverThreshold = 1f / hoverThreshold;
        }
        else
        {
            inverseHoverThreshold = 1f;
        }

        if (maxLateralVelocity > 0f)
        {
            inverseMaxLateralVelocity = 1f / maxLateralVelocity;
        }

        sleepTimer = Time.time;
    }

    private void Start()
    {
        SetRB(GameObjectUtils.FindParentRigidbody(thisT));
        rbt = RB.transform;
        lastPos = thisT.position;
        // Vertical offset of the thrust point above the body's centre of mass, recorded once so
        // that GetDistanceToFloor can correct for later tilt.
        thrustHeightOffSetY = (thrustTransform.position - rbt.TransformPoint(RB.centerOfMass)).y;
        idealHoverDist = maxHoverHeight * 0.3333f;
    }

    private void FixedUpdate()
    {
        // Forces are held off for 0.1 seconds after Awake.
        if (Time.time < sleepTimer + 0.1f)
        {
            return;
        }

        if (RB != null)
        {
            compositeForce = Vector3.zero;
            impulsePos = thrustTransform.position;

            CalculateVelocity();
            GetDistanceToFloor();
            DetermineForceModifier();
            HoverUp();
            HoverDamp();
            MoveLateral();
            HillSlide();

            // Remote or kinematic bodies still compute compositeForce and hit for readers, but no
            // force is applied.
            if (!remotePlayer && !RB.isKinematic)
            {
                RB.AddForceAtPosition(compositeForce, impulsePos);
            }
        }
    }

    private void CalculateVelocity()
    {
        velocity = thisT.position - lastPos;
        velocityMag = velocity.magnitude;
        lastPos = thisT.position;
    }

    private void GetDistanceToFloor()
    {
        // The ray reaches twice maxHoverHeight. A miss sets the distance to float.MaxValue, which
        // makes the hover percent and the damping factor zero and blocks lateral thrust.
        bool didHit = Physics.Raycast(impulsePos, Vector3.down, out hit, maxHoverHeight * 2f, raycastLayer);
        
        if (didHit)
        {
            float adjust = impulsePos.y - RB.worldCenterOfMass.y;
			currentDistToFloor = Vector3.Distance(impulsePos, hit.point);
            // Subtracts the offset recorded at Start and adds the current one, then clamps the
            // result to 0 to 2×maxHoverHeight.
            currentDistToFloor = Mathf.Clamp(currentDistToFloor - thrustHeightOffSetY + adjust, 0f, maxHoverHeight * 2f);
        }
        else
        {
            currentDistToFloor = float.MaxValue;
        }
    }

    private void DetermineForceModifier()
    {
        // Mass relative to idealMass, kept between 0.1 and 1. For example, with an idealMass of
        // 100, a body of mass 50 gets 0.5, mass 5 gets 0.1 and mass 200 gets 1.
        forceAdjustmentMass = Mathf.Clamp(inverseIdealMass * RB.mass, 0.1f, 1f);
        maxTotalHoverForce = maxHoverForce * forceAdjustmentMass;
        maxTotalLateralForce = maxLateralForce * forceAdjustmentMass;
    }

    private void HoverUp()
    {
        // Lift is scaled by the hover percent, the mass factor and the diminishing-returns scale.
        hoverForceMagnitude = maxHoverForce * GetHoverPercent() * forceAdjustmentMass * diminishingReturns.currentDiminishingReturnsScale;
        Vector3 hoverForce = Vector3.up * hoverForceMagnitude;
        compositeForce += hoverForce;

        if (displayDebugLog)
        {
            Debug.DrawRay(impulsePos, hoverForce * 0.002f, Color.white);
        }
    }

    private void HoverDamp()
    {
        // Because velocity is a per-step displacement, this value is its vertical part times its
        // full length, divided by the step time.
        float velocityY = Vector3.Dot(velocity, Vector3.up) * velocityMag / Time.fixedDeltaTime;
        // 1 at the ideal height, falling linearly to 0 once the distance is off by idealHoverDist
        // or more. For example, an ideal of 1 and a distance of 1.5 give 0.5.
        float dampFactor = 1f - 1f / idealHoverDist * Mathf.Clamp(Mathf.Abs(currentDistToFloor - idealHoverDist), 0f, idealHoverDist);
        float raiseDamp = Mathf.Clamp(hoverDamping * velocityY * forceAdjustmentMass, -maxTotalHoverForce, maxTotalHoverForce);
        Vector3 total = Vector3.down * raiseDamp * dampFactor;
        compositeForce += total;
        
        if (displayDebugLog)
        {
            Debug.DrawRay(impulsePos, total * 0.002f, Color.red);
        }
    }

    private void MoveLateral()
    {
        // Move Left
        if (hoverForward.x > 0.1f)
        {
            Lateral(-thisT.right, Mathf.Abs(hoverForward.x));
        }
        // Move Right
        else if (hoverForward.x < -0.1f)
        {
            Lateral(thisT.right, Mathf.Abs(hoverForward.x));
        }
        // Slow down if we stopped moving sideways
        else if (hoverForward.x < 0.1f && hoverForward.x > -0.1f)
        {
            if (isBackVisible)
            {
                LateralDamp(thisT.right, lateralSidewaysDamping);
            }
            else
            {
                LateralDamp(thisT.right, lateralForwardsDamping);
            }
        }

        // Move backwards
        if (hoverForward.z > 0.1f)
        {
            // Forward and backward thrust use the blade's local up axis.
            Lateral(-thisT.up, Mathf.Abs(hoverForward.z));
        }
        // Move forwards
        else if (hoverForward.z < -0.1f)
        {
            Lateral(thisT.up, Mathf.Abs(hoverForward.z));
        }
        else if (hoverForward.z < 0.1f && hoverForward.z > -0.1f)
        {
            if (isBackVisible)
            {
                LateralDamp(thisT.up, lateralForwardsDamping);
            }
            else
            {
                LateralDamp(thisT.up, lateralSidewaysDamping);
            }
        }
    }

    private void Lateral(Vector3 direction, float thrust)
    {
        Vector3 lateralForce;
        // Speed is measured along the flattened direction, but the force is applied along the full
        // direction.
        Vector3 direction2 = direction - new Vector3(0f, direction.y, 0f);
        direction2 = direction2.normalized;
        float velocityDir = Vector3.Dot(direction2, velocity);
        // Use a throttle to limit our max lateral velocity
        float throttle = Mathf.Clamp(1f - inverseMaxLateralVelocity * velocityDir, -1f, 1f);
        float sidewaysValue = throttle * maxLateralForce * thrust * forceAdjustmentMass * diminishingReturns.currentDiminishingReturnsScale;
        lateralForce = direction * sidewaysValue;

        // Lateral thrust is added only while the floor lies within the raycast's reach.
        if (currentDistToFloor <= maxHoverHeight * 2f)
        {
            compositeForce += lateralForce;
        }

        if (displayDebugLog)
        {
            Debug.DrawRay(impulsePos, lateralForce*0.002f, Color.magenta);
        }
    }

    private void LateralDamp(Vector3 direction, float damp)
    {
        Vector3 direction2 = direction - new Vector3 (0f, direction.y, 0f);
        direction2 = direction2.normalized;
        // Uses the same displacement-based speed as HoverDamp, so damping grows faster than
        // linearly with movement. The result is capped at the mass-adjusted maximum lateral force.
        float velocityDir = Vector3.Dot(velocity, direction2) * velocityMag / Time.fixedDeltaTime;
        float lateralDampFactor = Mathf.Clamp(damp * velocityDir * forceAdjustmentMass, -maxTotalLateralForce, maxTotalLateralForce);
        Vector3 total = -direction * lateralDampFactor;
        compositeForce += total;

        if (displayDebugLog)
        {
            Debug.DrawRay(impulsePos, total*0.002f, Color.red);
        }
    }

    private void HillSlide()
    {
        // Keeps only the horizontal part of the floor normal, so flat ground adds nothing, and on
        // a slope a positive hillSlideForce pushes the body toward the downhill side.
        Vector3 normal = hit.normal;
        normal.y = 0f;
        compositeForce += normal * hillSlideForce * forceAdjustmentMass;

        if (displayDebugLog)
        {
            Debug.DrawRay(impulsePos, normal, Color.blue);
        }
    }

    private float GetHoverPercent()
    {
        // Full lift below the band of ideal ± threshold, none above it, and linear in between. For
        // example, an ideal of 2 and a threshold of 0.5 give 1 at 1.5, 0.5 at 2 and 0 at 2.5.
        if (currentDistToFloor < idealHoverDist - hoverThreshold)
        {
            return 1f;
        }

        if (currentDistToFloor > idealHoverDist + hoverThreshold)
        {
            return 0f;
        }
        return inverseHoverThreshold * 0.5f * (idealHoverDist + hoverThreshold - currentDistToFloor);
    }

    private void Update()
    {
        GetInput();
        ProcessInput();
    }

    private void GetInput()
    {
        hoverForward = DetermineHoverDirection(cubeInput);

        // Remaps the raw input for the face the blade is mounted on. Faces not listed keep the raw
        // input, and xInputFlipped mirrors one more axis.
        switch (facing)
        {
            case CubeFace.Front:
                hoverForward = Vector3.Reflect(hoverForward, Vector3.forward);
                if (xInputIsFlipped)
                {
                    hoverForward = Vector3.Reflect(hoverForward, Vector3.right);
                }
                break;

            case CubeFace.Back:
                hoverForward = Rotate(hoverForward, 180f, Vector3.up);
                hoverForward = Vector3.Reflect(hoverForward, Vector3.forward);
                if (xInputIsFlipped)
                {
                    hoverForward = Vector3.Reflect(hoverForward, Vector3.right);
                }
                break;
            case CubeFace.Left:
                hoverForward = Rotate(hoverForward, -90f, Vector3.up);
                hoverForward = Vector3.Reflect(hoverForward, Vector3.right);
                if (xInputIsFlipped)
                {
                    hoverForward = Vector3.Reflect(hoverForward, Vector3.forward);
                }
                break;

            case CubeFace.Right:
                hoverForward = Rotate(hoverForward, 90f, Vector3.up);
                hoverForward = Vector3.Reflect(hoverForward, Vector3.right);
                if (xInputIsFlipped)
                {
                    hoverForward = Vector3.Reflect(hoverForward, Vector3.forward);
                }
                break;
        }
    }

    private void ProcessInput()
    {
        // Up and down input moves the target height at heightChangeSpeed units per second.
        idealHoverDist += hoverForward.y * heightChangeSpeed * Time.deltaTime;
        idealHoverDist = Mathf.Clamp(idealHoverDist, 0.001f, maxHoverHeight);
    }

    private Vector3 Rotate(Vector3 hoverForce, float angle, Vector3 axis)
    {
        Quaternion q = Quaternion.AngleAxis(angle, axis);
        return q * hoverForce;
    }

    private Vector3 DetermineHoverDirection(CubeInput cubeInput)
    {
        Vector3 hoverDirection;
        
        // When both directions of a pair are held, Right wins over Left, Up over Down and Forward
        // over Back. Only sideways input is scaled by sideThrustRatio.
        if (cubeInput.Right)
        {
            hoverDirection.x = sideThrustRatio;
        }
        else if (cubeInput.Left)
        {
            hoverDirection.x = -1f * sideThrustRatio;
        }
        else
        {
            hoverDirection.x = 0;
        }

        if (cubeInput.Up)
        {
            hoverDirection.y = 1f;
        }
        else if (cubeInput.Down)
        {
            hoverDirection.y = -1f;
        }
        else
        {
            hoverDirection.y = 0;
        }

        if (cubeInput.Forward)
        {
            hoverDirection.z = 1f;
        }
        else if (cubeInput.Back)
        {
            hoverDirection.z = -1f;
        }
        else
        {
            hoverDirection.z = 0;
        }

        return hoverDirection;
    }
}
