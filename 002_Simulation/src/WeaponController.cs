/*
 * Drives one weapon: it turns the weapon's horizontal and vertical pivots toward an aim point at a
 * limited speed, tracks the weapon's motion, and provides shot helpers for subclasses that
 * implement Fire. The constructor caches components from the BaseWeapon. Initialize must then
 * supply the pool and services before SetSlot, which reads Lookup, and before Activate, which
 * preallocates from Pool and relies on the slot's team flags. Activate leaves the controller
 * inactive unless a WeaponRaycast was found, and only an active controller registers with its
 * shared FireTiming group and aim-state events; OnDeactivated undoes both. Each frame Tick aims
 * and then updates smoothed velocities, while InvokeFireCallbacks and the frame cooldown counter
 * serve firing code.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using UnityEngine;

internal abstract class WeaponController
{
    /// <summary>
    /// Shared timing object assigned by MachineFactory; all controllers on one machine hold the
    /// same instance, and null skips registration.
    /// </summary>
    internal FireTiming Group;
    internal bool IsArmed;
    internal Transform WeaponTransform;
    internal WeaponInfo Stats;
    internal WeaponAccuracy Accuracy;

    /// <summary>
    /// Coefficient of the standard normal density, 1/sqrt(2π) ≈ 0.3989, set in the constructor and
    /// used by RandomNumberAzimuthDegrees.
    /// </summary>
    private readonly float standardDeviation;

    protected bool IsSuppressed;
    protected bool IsLinked;
    protected bool UsesAltMuzzle;
    /// <summary>
    /// Stays -1 until SetSlot assigns a player slot.
    /// </summary>
    protected int SlotIndex = INVALID_WEAPON_INSTANCE;

    private const int INVALID_WEAPON_INSTANCE = -1;

    protected GameObjectPool Pool;
    protected AimZoomController Events;
    protected GameStateService Lookup;
    protected ServerGateway Context;
    protected WeaponEffects Effects;
    protected CameraShake CameraShaker;
    protected WeaponRaycast Raycast;

    protected bool IsActive;

    /// <summary>
    /// Pivot rotations captured by CacheInitialState; each frame ApplyAimRotation resets the pivots
    /// to these before applying the absolute aim angles.
    /// </summary>
    private Quaternion originalHorizRotation;
    private Quaternion originalVertRotation;
    /// <summary>
    /// Target angles in radians from the aim methods. The previous pair holds the angles actually
    /// applied, which move toward the targets by at most one rate-limited step per frame.
    /// </summary>
    private float currentAzimuth;
    private float currentElevation;
    private float previousAzimuth;
    private float previousElevation;
    private float spreadAngle;
    /// <summary>
    /// float.MinValue, set by the constructor, means no shot has been recorded yet.
    /// </summary>
    private float lastFireTime;
    private Vector3 velocity;
    private Vector3 angularVelocity;
    private Vector3 originalPosition;
    private Vector3 previousEulerAngles;
    /// <summary>
    /// Frames left in the cooldown; a positive value means cooling down, and repeated decrements
    /// can take it below zero.
    /// </summary>
    private int simulationFrozenForFrames;
    private WeaponMoveLimits MoveLimits;

    protected MountMode MountingMode;
    public Transform HorizontalTransform;
    public Transform VerticalTransform;

    private System.Action<int> PlayerFired;

    private Byte3 _originalLocalPosition;

    private bool isLocked;

    private CubeInput CubeInputWrapper;
    private bool _isMoving;
    private float _recoilDelta;
    private bool _spreadChanged;
    private CubeInstance cubeInstanceInfo;
    private Cube currentTarget;

    internal abstract void Fire();

    internal WeaponController(BaseWeapon weapon)
    {
        standardDeviation = 1f / Mathf.Sqrt(2f * Mathf.PI);
        lastFireTime = float.MinValue;
        velocity = Vector3.zero;
        angularVelocity = Vector3.zero;

        // Starting with a no-op means PlayerFired is not null while that delegate stays
        // subscribed, so InvokeFireCallbacks can call it without a check.
        PlayerFired = param => { };

        CacheWeaponComponents(weapon);
    }

    /// <summary>
    /// Synchronized locks on this instance, so concurrent subscribe and unsubscribe calls cannot
    /// lose each other's delegate update.
    /// </summary>
    [MethodImpl(MethodImplOptions.Synchronized)]
    internal void AddFireListener(System.Action<int> del)
    {
        PlayerFired += del;
    }

    [MethodImpl(MethodImplOptions.Synchronized)]
    internal void RemoveFireListener(System.Action<int> del)
    {
        PlayerFired -= del;
    }

    private void SetOriginalLocalPosition(Byte3 localPos)
    {
        _originalLocalPosition = localPos;
    }

    internal Byte3 GetInitialLocalPosition()
    {
        return _originalLocalPosition;
    }

    internal void SetLocked(bool locked)
    {
        isLocked = locked;
    }

    private bool IsLocked()
    {
        return isLocked;
    }

    internal void SetSpreadAngle(float angle)
    {
        spreadAngle = angle;
    }

    internal Vector3 GetLinearVelocity()
    {
        return velocity;
    }

    internal Vector3 GetAngularVelocity()
    {
        return angularVelocity;
    }

    internal CubeInput GetInput()
    {
        return CubeInputWrapper;
    }

    private void SetPlayerCubeInputWrapper(CubeInput input)
    {
        CubeInputWrapper = input;
    }

    internal float GetLastFireTime()
    {
        return lastFireTime;
    }

    /// <summary>
    /// Returns the flag ApplyAimRotation sets when it had to cap either step at the aim-speed
    /// limit, meaning the pivots were still turning toward the target.
    /// </summary>
    public bool IsAimOnTarget()
    {
        return _spreadChanged;
    }

    private void SetSpreadChanged(bool result)
    {
        _spreadChanged = result;
    }

    /// <summary>
    /// Squared angular speed of the last aim step, in degrees squared per second squared, as
    /// computed in ApplyAimRotation.
    /// </summary>
    public float GetAimError()
    {
        return _recoilDelta;
    }

    private void SetRecoilAmount(float delta)
    {
        _recoilDelta = delta;
    }

    /// <summary>
    /// True when an aim method found the target more than one frame's allowed rotation away from
    /// the applied angles.
    /// </summary>
    protected bool IsAiming()
    {
        return _isMoving;
    }

    private void SetWeaponMoving(bool isMoving)
    {
        _isMoving = isMoving;
    }

    protected CubeInstance GetCube()
    {
        return cubeInstanceInfo;
    }

    private void SetCubeInstance(CubeInstance info)
    {
        cubeInstanceInfo = info;
    }

    internal bool IsCoolingDown()
    {
        return simulationFrozenForFrames > 0;
    }

    /// <summary>
    /// restart sets two frames of cooldown; otherwise one frame is counted down. Example: a restart
    /// followed by two EndFire calls gives 2, 1, 0, after which IsCoolingDown is false.
    /// </summary>
    internal void TickCooldown(bool restart)
    {
        if (restart)
        {
            simulationFrozenForFrames = 2;
        }

        else simulationFrozenForFrames--;
    }

    public Cube GetCurrentTarget()
    {
        return currentTarget;
    }

    protected void SetCurrentTarget(Cube target)
    {
        currentTarget = target;
    }

    internal void Initialize(GameObjectPool gameObjectPool,
                             AimZoomController aimZoomController,
                             GameStateService gameStateService,
                             ServerGateway serverGateway)
    {
        this.Pool = gameObjectPool;
        this.Events = aimZoomController;
        this.Lookup = gameStateService;
        this.Context = serverGateway;
    }

    private void CacheWeaponComponents(BaseWeapon weapon)
    {
        WeaponTransform = weapon.GetComponent<Transform>();
        MoveLimits = weapon.MoveLimits;
        Stats = weapon.WeaponStats;
        Accuracy = weapon.Accuracy;
        Effects = weapon.Effects;
        MountingMode = weapon.MountingMode;
        HorizontalTransform = weapon.HorizontalTransform;
        VerticalTransform = weapon.VerticalTransform;

        // A main camera must exist at construction; if it has no CameraShake, CameraShaker stays
        // null and ShakeCamera does nothing.
        CameraShaker = Camera.main.GetComponent<CameraShake>();

        // A new CubeInput component is added to the weapon's GameObject each time a controller is
        // built for it.
        SetPlayerCubeInputWrapper(weapon.gameObject.AddComponent<CubeInput>());
        SetCubeInstance(weapon.GetComponent<CubeInstance>());
    }

    internal void SetSlot(int slot)
    {
        SlotIndex = slot;

        // Both flags come from Lookup, so Initialize must have run first. IsLinked gates the
        // aim-state subscription, and UsesAltMuzzle picks the alternate muzzle-flash prefab.
        IsLinked = Lookup.IsLocalPlayer(SlotIndex);
        UsesAltMuzzle = !Lookup.IsMyTeam(SlotIndex);
    }

    internal void Activate(BaseWeapon weapon)
    {
        PreallocateMuzzleFlashes();
        CacheInitialState();

        // Raycast is null when CacheInitialState threw or found no WeaponRaycast; IsActive then
        // stays false and both OnActivated and OnDeactivated do nothing.
        IsActive = Raycast != null;

        OnActivated();
    }

    internal virtual void OnActivated()
    {
        if (IsActive)
        {
            if (Group != null)
            {
                Group.RegisterTarget(this);
            }

            if (IsLinked)
            {
                Events.AddAimStateListener(OnSuppressionChanged);
            }
        }
    }

    /// <summary>
    /// Undoes OnActivated in reverse order, then clears the target and the cooldown so a later
    /// activation starts fresh.
    /// </summary>
    internal virtual void OnDeactivated()
    {
        if (IsActive)
        {
            if (IsLinked)
            {
                Events.RemoveAimStateListener(OnSuppressionChanged);
            }

            if (Group != null)
            {
                Group.UnregisterTarget(this);
            }

            SetCurrentTarget(null);
            simulationFrozenForFrames = 0;
        }
    }

    internal virtual void OnSuppressionChanged(AimState state, float value)
    {
        // Any aim state other than None counts as suppressed, which stops SpawnMuzzleFlash from
        // showing flashes.
        IsSuppressed = state != AimState.None;
    }

    private void PreallocateMuzzleFlashes()
    {
        // Preallocates one instance of the prefab SpawnMuzzleFlash will request, using the same
        // initialiser so pooled and newly made flashes are set up alike.
        if (UsesAltMuzzle)
        {
            Pool.Preallocate(Effects.MuzzleFlashPrefab_E, 1,
                muzzleFlash => { InitialiseMuzzleFlash(muzzleFlash); });
        }

        else
        {
            Pool.Preallocate(Effects.MuzzleFlashPrefab, 1,
                muzzleFlash => { InitialiseMuzzleFlash(muzzleFlash); });
        }
    }

    /// <summary>
    /// Failures are logged and not rethrown, so activation carries on. Raycast can then stay null
    /// and Activate leaves the weapon inactive.
    /// </summary>
    protected virtual void CacheInitialState()
    {
        try
        {
            SetOriginalLocalPosition(new Byte3(GridConversion.ToGridPosition(WeaponTransform.localPosition)));

            // Seeds the stored position so the first CalculateVelocities measures movement from
            // here.
            originalPosition = WeaponTransform.position;
            originalHorizRotation = HorizontalTransform.localRotation;

            if (VerticalTransform != null)
            {
                originalVertRotation = VerticalTransform.localRotation;
            }

            Raycast = GetWeaponRaycast();
            Raycast.SetMaxRange(Stats.ProjectileRange);
        }

        catch (System.Exception e)
        {
            Debug.LogException(e);
        }
    }

    private WeaponRaycast GetWeaponRaycast()
    {
        var tracerObj = GameObjectUtils.FindParentRigidbodyObject(WeaponTransform);
        return tracerObj.GetComponent<WeaponRaycast>();
    }

    /// <summary>
    /// Mount modes other than None and MountHorizontal compute no new target, so ApplyAimRotation
    /// keeps easing toward the last one.
    /// </summary>
    internal virtual void UpdateAim()
    {
        SetWeaponMoving(false);
        SetSpreadChanged(false);

        if (MountingMode == MountMode.None)
        {
            AimAtPoint(Raycast.aimPoint);
        }

        else if (MountingMode == MountMode.MountHorizontal)
        {
            AimAtPointMounted(Raycast.aimPoint);
        }

        ApplyAimRotation();
    }

    protected void AimAtPoint(Vector3 aimPoint)
    {
        float inc_y;
        Vector3 vec = Vector3.zero;

        float AsphericalAngle;
        float AsphericalProjected;

        // Expresses the vector from the vertical pivot to the aim point in the weapon's local
        // frame, so angles are measured relative to the mount.
        Vector3 aimLocation = aimPoint - VerticalTransform.position;
        Quaternion invQuaternion = Quaternion.Inverse(WeaponTransform.rotation);

        vec = invQuaternion * aimLocation;

        // AimSpeed is in degrees per second, and this converts one frame's allowance to radians,
        // e.g. 90 × 0.02 s = 1.8° ≈ 0.0314 rad.
        float maxRadialAngularMove = (Stats.AimSpeed * Time.deltaTime) * Mathf.Deg2Rad;

        if (HorizontalTransform != null)
        {
            // Azimuth: project onto the local XZ plane, take the angle from forward with acos, and
            // sign it by the x component. Example: local (1, 0, 1) gives acos(0.707) = π/4 ≈ 0.785
            // rad. System.Math.Sign returns 0 when x is 0, so such a point yields 0.
            Vector3 poX = vec;
            poX.y = 0;
            poX.Normalize();

            AsphericalAngle = Vector3.Dot(poX, Vector3.right);
            AsphericalAngle = System.Math.Sign(AsphericalAngle);

            AsphericalProjected = Vector3.Dot(poX, Vector3.forward);
            AsphericalProjected = Mathf.Clamp(AsphericalProjected, -1, 1);

            inc_y = Mathf.Acos(AsphericalProjected) * AsphericalAngle;

            float minWAngle = MoveLimits.MinHorizAngle * Mathf.Deg2Rad;
            float maxWAngle = MoveLimits.MaxHorizAngle * Mathf.Deg2Rad;

            float totalRadialAngularMove = Mathf.Abs(inc_y - previousAzimuth);
            SetWeaponMoving(IsAiming() || totalRadialAngularMove > maxRadialAngularMove);

            // Limits are in degrees and were converted to radians for this clamp.
            inc_y = Mathf.Clamp(inc_y, minWAngle, maxWAngle);

            currentAzimuth = inc_y;
        }

        if (VerticalTransform != null)
        {
            // Elevation: the angle between the direction and its horizontal projection, signed by
            // its up component. Example: local (0, 1, 1) gives π/4, which is stored as -0.785
            // after the negation below.
            Vector3 p = vec;

            Vector3 po = p;
            po.y = 0.0f;
            po.Normalize();
            p.Normalize();

            AsphericalAngle = Vector3.Dot(Vector3.up, p);
            AsphericalAngle = Mathf.Sign(AsphericalAngle);

            AsphericalProjected = Vector3.Dot(p, po);
            AsphericalProjected = Mathf.Clamp(AsphericalProjected, -1, 1);

            inc_y = Mathf.Acos(AsphericalProjected) * AsphericalAngle;

            float minWVAngle = MoveLimits.MinVerticalAngle * Mathf.Deg2Rad;
            float maxWVAngle = MoveLimits.MaxVerticalAngle * Mathf.Deg2Rad;

            // The unclamped angle is negated here to match the sign convention used to store
            // previousElevation.
            float totalRadialAngularMove = Mathf.Abs(-inc_y - previousElevation);
            SetWeaponMoving(IsAiming() || totalRadialAngularMove > maxRadialAngularMove);

            inc_y = Mathf.Clamp(inc_y, minWVAngle, maxWVAngle);

            // In Unity a positive rotation about a pivot's right axis tilts its forward down, so
            // aiming upward needs a negative angle.
            inc_y *= -1;

            currentElevation = inc_y;
        }
    }

    /// <summary>
    /// Variant for sideways-mounted pivots. Angles are measured from local up, in the XY plane for
    /// azimuth and the YZ plane for elevation, signed by -x and -z respectively, clamped in degrees
    /// and then converted to radians.
    /// </summary>
    protected void AimAtPointMounted(Vector3 aimPoint)
    {
        float inc_z;
        Vector3 vec = Vector3.zero;

        Vector3 aimLocation = aimPoint - VerticalTransform.position;
        Quaternion invQuaternion = Quaternion.Inverse(WeaponTransform.rotation);

        vec = invQuaternion * aimLocation;

        float maxRadialAngularMove = (Stats.AimSpeed * Time.deltaTime) * Mathf.Deg2Rad;
        float minWAngle, maxWAngle;

        if (HorizontalTransform != null)
        {
            Vector3 pO = vec;
            pO.z = 0;
            pO.Normalize();

            inc_z = Vector3.Angle(pO, Vector3.up);

            float AsphericalAngleX;

            AsphericalAngleX = Vector3.Dot(pO, Vector3.right);
            AsphericalAngleX = Mathf.Sign(AsphericalAngleX) * -1.0f;

            minWAngle = MoveLimits.MinHorizAngle;
            maxWAngle = MoveLimits.MaxHorizAngle;

            // The moving check compares the unsigned angle, before the sign is applied, with the
            // applied azimuth.
            float totalRadialAngularMove = Mathf.Abs((inc_z * Mathf.Deg2Rad) - previousAzimuth);
            SetWeaponMoving(IsAiming() || totalRadialAngularMove > maxRadialAngularMove);

            inc_z = Mathf.Clamp(inc_z * AsphericalAngleX, minWAngle, maxWAngle);

            inc_z *= Mathf.Deg2Rad;

            currentAzimuth = inc_z;
        }

        if (VerticalTransform != null)
        {
            Vector3 p = vec;
            p.x = 0;
            p.Normalize();

            inc_z = Vector3.Angle(p, Vector3.up);

            float AsphericalAngleY;

            AsphericalAngleY = Vector3.Dot(p, Vector3.forward);
            AsphericalAngleY = Mathf.Sign(AsphericalAngleY) * -1.0f;

            minWAngle = MoveLimits.MinVerticalAngle;
            maxWAngle = MoveLimits.MaxVerticalAngle;

            float totalRadialAngularMove = Mathf.Abs((inc_z * Mathf.Deg2Rad) - previousElevation);
            SetWeaponMoving(IsAiming() || totalRadialAngularMove > maxRadialAngularMove);

            inc_z = Mathf.Clamp(inc_z * AsphericalAngleY, minWAngle, maxWAngle);

            inc_z *= Mathf.Deg2Rad;

            currentElevation = inc_z;
        }
    }

    protected void ApplyAimRotation()
    {
        float dH, dV;
        float maxRadialAngularMove = (Stats.AimSpeed * Time.deltaTime) * Mathf.Deg2Rad;

        // A range wider than 359 degrees is treated as a full circle, so a target across the ±π
        // seam can be reached the short way round.
        bool loopingAzimuthX = MoveLimits.MaxHorizAngle - MoveLimits.MinHorizAngle > 359;
        bool loopingElevationY = MoveLimits.MaxVerticalAngle - MoveLimits.MinVerticalAngle > 359;

        dH = currentAzimuth - previousAzimuth;

        if (loopingAzimuthX)
        {
            // Alternative target one full turn away. Example: previous 3.0 rad and current -3.0
            // give dH = -6.0; azFlip = -3.0 + 2π ≈ 3.283 is only 0.283 away, so dH becomes 0.283.
            var azFlip = (currentAzimuth - ((2f * Mathf.PI) * Mathf.Sign(currentAzimuth)));

            if (Mathf.Abs(azFlip - previousAzimuth) < Mathf.Abs(dH))
            {
                dH = azFlip - previousAzimuth;
            }
        }

        // Caps the step at the per-frame allowance and flags that the pivot has not yet reached
        // its target.
        if (dH < -maxRadialAngularMove || dH > maxRadialAngularMove)
        {
            dH = maxRadialAngularMove * Mathf.Sign(dH);
            SetSpreadChanged(true);
        }

        dV = currentElevation - previousElevation;

        if (loopingElevationY)
        {
            var eleFlip = (currentElevation - ((2f * Mathf.PI) * Mathf.Sign(currentElevation)));

            if (Mathf.Abs(eleFlip - previousElevation) < Mathf.Abs(dV))
            {
                dV = eleFlip - previousElevation;
            }
        }

        if (dV < -maxRadialAngularMove || dV > maxRadialAngularMove)
        {
            dV = maxRadialAngularMove * Mathf.Sign(dV);
            SetSpreadChanged(true);
        }

        // Squared angular speed of this step in deg²/s²: with dH = 0.0314 rad, dV = 0 and dt =
        // 0.02 s, the speed is about 90°/s and the value about 8100.
        SetRecoilAmount((dH * dH + dV * dV) / (Time.deltaTime * Time.deltaTime) * Mathf.Rad2Deg * Mathf.Rad2Deg);

        previousAzimuth += dH; previousElevation += dV;

        // Keeps the applied azimuth within ±π so repeated wrapping steps on a looping turret do
        // not grow it without bound.
        if (Mathf.Abs(previousAzimuth) > Mathf.PI)
            previousAzimuth -= ((2f * Mathf.PI) * Mathf.Sign(previousAzimuth));

        //prevent floating number error at 360deg
        if (Mathf.Abs(previousElevation) > Mathf.PI)
            previousElevation -= ((2f * Mathf.PI) * Mathf.Sign(previousElevation));

        // Restoring the captured rotations first makes the rotations below absolute instead of
        // adding to last frame's rotation.
        if (HorizontalTransform != null)
        {
            HorizontalTransform.localRotation = originalHorizRotation;
        }

        if (VerticalTransform != null)
        {
            VerticalTransform.localRotation = originalVertRotation;
        }

        if (HorizontalTransform != null)
        {
            // Rotates about the pivot's own up axis, given in world space, by the full applied
            // angle converted to degrees.
            HorizontalTransform.Rotate(HorizontalTransform.up, (previousAzimuth) * Mathf.Rad2Deg, Space.World);
        }

        if (VerticalTransform != null)
        {
            VerticalTransform.Rotate(VerticalTransform.right, (previousElevation) * Mathf.Rad2Deg, Space.World);
        }
    }

    protected Vector3 GetSpreadDirection(Vector3 forwardVelocity)
    {
        // This random number is constant for each shot run
        var randomNumberRadialDistance = RandomNumberAzimuthDegrees();

        // This random number is constant for each shot run
        var randomNumberAzimuthDegrees = RandomNumber360Degrees();

        // The tangent of the spread angle is the lateral offset per unit of forward length at the
        // cone's edge, e.g. 5° gives about 0.0875.
        var maxErrorAddition = Mathf.Tan(spreadAngle * Mathf.Deg2Rad);

        var tangentCross = TangentialCrossProduct(forwardVelocity);

        // A unit perpendicular is turned about the forward axis by the random angle and scaled by
        // the tangent and the radial factor, then added to forward and normalised. The offset is
        // sized for a unit-length forwardVelocity; a longer vector gives a proportionally smaller
        // deviation.
        var errorOffsetVector = maxErrorAddition * randomNumberRadialDistance * (Quaternion.AngleAxis(randomNumberAzimuthDegrees, forwardVelocity) * tangentCross);
        var newDir = (forwardVelocity + errorOffsetVector).normalized;
        return newDir;
    }

    private float RandomNumberAzimuthDegrees()
    {
        // Maps a uniform x in [0, 2] to 1 − 2.5 × the normal density at x: x = 0 gives about 0.003
        // and x = 2 about 0.865, and results rise with x between those values.
        var azimuthRads = Random.Range(0.0f, 2.0f);

        var normalDist = Mathf.Exp(-(azimuthRads * azimuthRads) * 0.5f) * standardDeviation;
        var ramdomVal = 1 - (normalDist * 2.5f);
        return ramdomVal;
    }

    private float RandomNumber360Degrees()
    {
        var randomVal = Random.Range(0.0f, 360.0f);

        return randomVal;
    }

    private Vector3 TangentialCrossProduct(Vector3 forwardVelocity)
    {
        // For a unit input the squared magnitude is sin² of the angle to up, so a value below 0.1
        // means within about 18.4° of vertical; forward is then used to keep the perpendicular
        // stable.
        Vector3 defaultTarget = Vector3.Cross(forwardVelocity, Vector3.up);
        const float SQ_MAG_SENSITIVITY = 0.1f;
        if (defaultTarget.sqrMagnitude < SQ_MAG_SENSITIVITY)
            defaultTarget = Vector3.Cross(forwardVelocity, Vector3.forward);
        return defaultTarget.normalized;
    }

    private void CalculateVelocities()
    {
        int i;
        // Finite differences over this frame's dt, each blended half and half with the previous
        // value to smooth out jitter.
        float iterDelta = 1.0f / Time.deltaTime;

        Vector3 displacementMove = WeaponTransform.position - originalPosition;
        originalPosition = WeaponTransform.position;
        Vector3 instantVelocity = displacementMove * iterDelta;

        // Exponential smoothing
        velocity = velocity * 0.5f + instantVelocity * 0.5f;

        Vector3 rotationMove;
        Vector3 instantAngularVelocity;

        rotationMove = WeaponTransform.rotation.eulerAngles - previousEulerAngles;
        previousEulerAngles = WeaponTransform.rotation.eulerAngles;

        //spazzing out at 360
        for (i = 0; i < 3; i++)
        {
            // Euler angles jump at 0/360, so a difference beyond 180 is taken the short way, e.g.
            // 1° − 359° = −358° becomes +2°. Angular velocity is therefore in degrees per second.
            if (Mathf.Abs(rotationMove[i]) > 180)
            {
                rotationMove[i] -= 360.0f * Mathf.Sign(rotationMove[i]);
            }
        }

        instantAngularVelocity = rotationMove * iterDelta;

        // Exponential smoothing
        angularVelocity = angularVelocity * 0.5f + instantAngularVelocity * 0.5f;
    }

    private void InitialiseMuzzleFlash(GameObject muzzleFlash)
    {
        // Pooled flashes start inactive and get an AutoRecycleBehaviour holding this pool.
        muzzleFlash.SetActive(false);

        var autoInjector = muzzleFlash.AddComponent<AutoRecycleBehaviour>();
        autoInjector.SetPool(Pool);
    }

    internal void SpawnMuzzleFlash(Transform trans, Quaternion rot)
    {
        if (!IsLocked() && !IsSuppressed)
        {
            GameObject muzzleFlash = null;

            // The alternate prefab is used only when UsesAltMuzzle is set and the prefab exists;
            // otherwise the standard prefab is used, and with neither an error is logged.
            if (UsesAltMuzzle && Effects.MuzzleFlashPrefab_E != null)
            {
                muzzleFlash = Pool.Use(Effects.MuzzleFlashPrefab_E, null, muzzleFlashPs => { InitialiseMuzzleFlash(muzzleFlashPs); });
            }

            else if (Effects.MuzzleFlashPrefab != null)
            {
                muzzleFlash = Pool.Use(Effects.MuzzleFlashPrefab, null, muzzleFlashPs => { InitialiseMuzzleFlash(muzzleFlashPs); });
            }

            if (muzzleFlash == null)
            {
                Debug.LogError(ResourceStrings.DecodeString(-1506083981));
                return;
            }

            muzzleFlash.SetActive(true);
            muzzleFlash.particleSystem.Play(true);

            var fxTform = muzzleFlash.GetComponent<Transform>();
            // Parenting to the vertical pivot keeps the flash following the barrel's pitch. A
            // given trans then overrides the zeroed position while the local rotation is kept.
            fxTform.parent = VerticalTransform;
            fxTform.localPosition = Vector3.zero;
            fxTform.localRotation = rot;

            if (trans != null)
            {
                fxTform.position = trans.position;
            }
        }
    }

    internal virtual void ApplyRecoil()
    {
        Rigidbody rb = null;
        Transform tform = VerticalTransform;

        // Walks up from the vertical pivot, the pivot itself included, to the first object with a
        // Rigidbody; if none is found, no force is applied.
        while ((rb == null) && (tform != null))
        {
            rb = tform.rigidbody;
            tform = tform.parent;
        }

        if (rb != null)
        {
            // Applies an impulse of RecoilForce along the vertical pivot's forward at the weapon's
            // position, so it can also add torque to the body.
            rb.AddForceAtPosition(VerticalTransform.forward * Stats.RecoilForce, WeaponTransform.position, ForceMode.Impulse);
        }
    }

    internal virtual void ApplyImpact(Rigidbody weaponRigidBody, Vector3 pointOfImpact, Vector3 priorVelocity)
    {
        ApplyImpactForceToRigidBodyCommand cmd =
            new ApplyImpactForceToRigidBodyCommand(weaponRigidBody, pointOfImpact, Stats.ProjectileImpactForce, priorVelocity);

        cmd.Execute();
    }

    internal virtual void ShakeCamera()
    {
        if (CameraShaker != null)
        {
            // Duration is clamped to 0–10.1 s and magnitude to 0–15 before the shake starts.
            var shakeDuration = Mathf.Clamp(Effects.CameraShakeDuration, 0f, 10.1f);
            var intensity = Mathf.Clamp(Effects.CameraShakeMag, 0f, 15f);

            CameraShaker.StartShake(shakeDuration, intensity);
        }
    }

    internal virtual void Tick()
    {
        // Aiming runs first so this frame's pivot rotation is in place before velocities are
        // measured.
        UpdateAim();
        CalculateVelocities();
    }

    internal virtual void EndFire()
    {
        TickCooldown(false);
    }

    protected void InvokeFireCallbacks(int fireLevel)
    {
        // The time is stored before listeners run, so GetLastFireTime already returns this shot
        // inside them.
        lastFireTime = Time.time;

        PlayerFired(fireLevel);
    }

    internal Vector3 GetMuzzlePosition()
    {
        // If reading the muzzle location throws, an exception is logged instead of thrown, and the
        // weapon's own position is returned, or zero if the weapon transform is also gone.
        try
        {
            return Effects.MuzzleFlashLocation.position;
        }
        catch (System.Exception)
        {
            Debug.LogException(new System.Exception(ResourceStrings.DecodeString(-1506084015)));
        }

        if (this != null && WeaponTransform != null)
        {
            return WeaponTransform.position;
        }

        return Vector3.zero;
    }

    internal Vector3 GetMuzzleDirection()
    {
        try
        {
            return Effects.MuzzleFlashLocation.forward;
        }
        catch (System.Exception)
        {
            Debug.LogException(new System.Exception(ResourceStrings.DecodeString(-1506084015)));
        }

        if(this != null && WeaponTransform != null)
        {
            return WeaponTransform.forward;
        }

        return Vector3.zero;
    }

    internal virtual int GetDamage()
    {
        return Stats.DamageInflicted;
    }

    internal virtual float GetRange()
    {
        return Stats.ProjectileRange;
    }

    /// <summary>
    /// Sorts the list in place by ascending Distance; List.Sort is not stable, so entries with
    /// equal distances may swap places.
    /// </summary>
    internal void SortByDistance(ref List<ObjectConnection> list)
    {
        list.Sort((a, b) => a.Distance.CompareTo(b.Distance));
    }
}
