/*
 * Drives a continuous nano beam weapon. Each ProcessBeam call raycasts from the muzzle, classifies
 * what it hit, accumulates beam time per struck cube and renders the beam. Time on enemy cubes
 * collects in _damageTargets and time on healable teammates in _healTargets. SendHits turns those
 * seconds into whole amounts and sends a HitCommand; otherwise a NanoBeamFireCommand goes out on
 * start, on stop, and whenever more than 0.1 seconds have passed since the last send. ShareFlags
 * carries the hit classification from CastBeam to the commands and graphics. Remote beam events
 * reach OnRemoteBeam. Initialize must run before ProcessBeam, because it sets the masks and
 * creates the beam graphics.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

internal sealed class NanoBeamWeapon2 : WeaponController
{
    private DependencyContainer _container;
    private CubeDamageDistributor _damageDistributor;
    private ContactNotifier _contactNotifier;
    private Simulation.NanoBeamGfxController _gfx;
    private Simulation.BeamEffects _beamEffects;
    /// <summary>
    /// Counts initialised instances; each new instance starts its auto-aim counter at this value,
    /// so their rescans fall on different calls.
    /// </summary>
    private static int s_instanceCount;
    /// <summary>
    /// Calls since the last auto-aim rescan; FindAutoAimTarget rescans once this exceeds 15.
    /// </summary>
    private int _framesSinceAutoAim;
    /// <summary>
    /// Seconds since the last sent command; ProcessBeam sends again when this passes 0.1.
    /// </summary>
    private float _timeSinceSend;
    /// <summary>
    /// Seconds between consecutive UpdateState calls; this is the beam time each struck cube
    /// accumulates per call.
    /// </summary>
    private float _deltaTime;
    private float _lastTime;
    /// <summary>
    /// When set, UpdateAim points at _aimOverridePoint instead of the base aim; it is set by auto
    /// aim or by remote beam events.
    /// </summary>
    private bool _hasAimOverride;
    private Vector3 _aimOverridePoint;
    private Transform _autoAimTarget;
    private int _damagePerSecond;
    private int _healPerSecond;
    private RaycastHit _hit;
    private int _raycastMask;
    private int _secondaryMask;
    private int _friendlyMask;
    private bool _beamHeld;
    /// <summary>
    /// Unit direction from the machine centre of mass to the weapon, recomputed for each in-range
    /// auto-aim candidate.
    /// </summary>
    private Vector3 _machineToWeapon = Vector3.forward;
    /// <summary>
    /// Beam seconds per struck cube, with its owner id, waiting for SendHits to turn them into
    /// damage or healing.
    /// </summary>
    private Dictionary<Cube, DamageAccumulator> _damageTargets = new Dictionary<Cube, DamageAccumulator>();
    private Dictionary<Cube, DamageAccumulator> _healTargets = new Dictionary<Cube, DamageAccumulator>();
    /// <summary>
    /// Results built by ApplyDamage and ApplyHealing, cleared once a HitCommand carries them.
    /// </summary>
    private List<ObjectConnection> _damageHits = new List<ObjectConnection>();
    private List<ObjectConnection> _healHits = new List<ObjectConnection>();
    /// <summary>
    /// Reused record of the latest locked cube hit; its fields feed the HitCommand record.
    /// </summary>
    private ShotData _shot = new ShotData();

    internal NanoBeamWeapon2(DependencyContainer container, CubeDamageDistributor damageDistributor, ContactNotifier contactNotifier, Simulation.NanoBeam nanoBeam) : base(nanoBeam)
    {
        _damageDistributor = damageDistributor;
        _contactNotifier = contactNotifier;
        _container = container;
        // Only stats are read here; masks, graphics and pooled objects come later from Initialize.
        LoadStats(nanoBeam);
    }

    private void SetRaycastMask(int mask)
    {
        _raycastMask = mask;
    }

    internal int GetRaycastMask()
    {
        return _raycastMask;
    }

    private void SetSecondaryMask(int mask)
    {
        _secondaryMask = mask;
    }

    internal int GetSecondaryMask()
    {
        return _secondaryMask;
    }

    private void SetFriendlyMask(int mask)
    {
        _friendlyMask = mask;
    }

    internal int GetFriendlyMask()
    {
        return _friendlyMask;
    }

    internal bool IsBeamHeld()
    {
        return _beamHeld;
    }

    private void SetBeamHeld(bool held)
    {
        _beamHeld = held;
    }

    private void LoadStats(Simulation.NanoBeam nanoBeam)
    {
        _beamEffects = nanoBeam.beamEffects;
        _damagePerSecond = nanoBeam.beamStats.damagePerSecond;
        _healPerSecond = nanoBeam.beamStats.healPerSecond;
    }

    internal void Initialize(Simulation.NanoBeam nanoBeam)
    {
        GameObject root = GameObjectUtils.FindRootObject(WeaponTransform);
        SlotIndex = Lookup.GetPlayerId(root);
        IsLinked = Lookup.IsLocalPlayer(SlotIndex);
        // Machines not on the local team use the _E prefab variants for the beam, impact and
        // muzzle effects.
        UsesAltMuzzle = !Lookup.IsOnLocalTeam(SlotIndex);
        Activate(nanoBeam);
        // The primary ray sees machines, terrain and environment. The secondary mask leaves out
        // machines. The friendly mask holds the machine layers whose hits are resolved to cubes.
        SetRaycastMask(1 << Layers.EnemyMachine | 1 << Layers.AllyMachine | 1 << Layers.LocalMachine | 1 << Layers.Terrain | 1 << Layers.Environment);
        SetSecondaryMask(1 << Layers.Terrain | 1 << Layers.Environment);
        SetFriendlyMask(1 << Layers.EnemyMachine | 1 << Layers.AllyMachine | 1 << Layers.LocalMachine);
        PreallocatePool();
        // CreateBeam must come first, because the impact and muzzle effect steps store their
        // objects on the _gfx it creates.
        CreateBeam();
        CreateImpactEffects();
        CreateMuzzleFlashes();
        // Stagger: the third initialised instance, for example, starts at 2 and so reaches its
        // first rescan earlier than the first instance.
        _framesSinceAutoAim = s_instanceCount;
        s_instanceCount++;
    }

    internal override void OnActivated()
    {
        if (IsActive)
        {
            base.OnActivated();
            // Remote beam events arrive through OnRemoteBeam, which ignores any event for another
            // weapon instance.
            Context.AddBeamListener(new Action<NanoBeamWeapon2, ShareFlags, Vector3>(OnRemoteBeam));
        }
    }

    private void OnRemoteBeam(NanoBeamWeapon2 weapon, ShareFlags flags, Vector3 point)
    {
        if (this == weapon)
        {
            // The aim override stays on while the remote beam runs and turns off when its flags
            // mark a stop; the graphics get an upward normal and no target cube.
            weapon.SetAimOverride(!flags.IsDirty, point);
            float distance = Vector3.Distance(GetMuzzlePosition(), point);
            UpdateGfx(flags, Vector3.up, distance, null);
        }
    }

    private void PreallocatePool()
    {
        // Each pooled instance starts inactive, disables itself after 2 seconds and recycles back
        // into Pool.
        Pool.Preallocate(ResourceStrings.DecodeString(-1506084036), 1, 5, new Action<GameObject>((GameObject instance) =>
        {
            instance.SetActive(false);
            DisableAfterTime disable = instance.AddComponent<DisableAfterTime>();
            disable.life = 2f;
            AutoRecycleBehaviour recycle = instance.AddComponent<AutoRecycleBehaviour>();
            recycle.SetPool(Pool, 1);
        }));
    }

    /// <summary>
    /// Effects sit under the muzzle flash location with a reset local transform and start inactive.
    /// </summary>
    private GameObject CreateEffect(GameObject prefab)
    {
        GameObject effect = UnityEngine.Object.Instantiate(prefab) as GameObject;
        effect.transform.parent = Effects.MuzzleFlashLocation;
        effect.transform.localPosition = Vector3.zero;
        effect.transform.localRotation = Quaternion.identity;
        effect.transform.localScale = Vector3.one;
        effect.SetActive(false);
        return effect;
    }

    private void CreateBeam()
    {
        GameObject beam = UnityEngine.Object.Instantiate(!UsesAltMuzzle ? _beamEffects.BeamPrefab : _beamEffects.BeamPrefab_E) as GameObject;
        beam.transform.parent = Effects.MuzzleFlashLocation;
        beam.transform.localPosition = Vector3.zero;
        beam.transform.localRotation = Quaternion.identity;
        beam.transform.localScale = Vector3.one;
        _gfx = beam.GetComponent<Simulation.NanoBeamGfxController>();
        _gfx.Effects = _beamEffects;
        // The beam graphics are limited to the weapon's projectile range.
        _gfx.MaxRange = Stats.ProjectileRange;
    }

    private void CreateImpactEffects()
    {
        GameObject effect = CreateEffect(!UsesAltMuzzle ? _beamEffects.SuccessfulImpactPrefab : _beamEffects.SuccessfulImpactPrefab_E);
        _gfx.AttackingEffect = effect;
        effect = CreateEffect(!UsesAltMuzzle ? _beamEffects.SuccessfulHealPrefab : _beamEffects.SuccessfulHealPrefab_E);
        _gfx.HealingEffect = effect;
        effect = CreateEffect(_beamEffects.HitSelf);
        _gfx.HitSelfEffect = effect;
        effect = CreateEffect(_beamEffects.ImpactDust);
        _gfx.DustImpactEffect = effect;
    }

    private void CreateMuzzleFlashes()
    {
        GameObject effect = CreateEffect(!UsesAltMuzzle ? _beamEffects.MuzzleFlashPrefab : _beamEffects.MuzzleFlashPrefab_E);
        _gfx.MuzzleFlash = effect;
        effect = CreateEffect(!UsesAltMuzzle ? _beamEffects.MuzzleFlashAttackPrefab : _beamEffects.MuzzleFlashAttackPrefab_E);
        _gfx.MuzzleFlashAttack = effect;
    }

    private void SetAimOverride(bool hasOverride, Vector3 point)
    {
        _hasAimOverride = hasOverride;
        _aimOverridePoint = point;
    }

    internal override void UpdateAim()
    {
        if (_hasAimOverride)
        {
            // Only MountingMode 0 re-aims at the override point; the aim rotation is applied in
            // every override case.
            if (MountingMode == 0)
            {
                AimAtPoint(_aimOverridePoint);
            }
            ApplyAimRotation();
        }
        else
        {
            base.UpdateAim();
        }
    }

    private void SendFireCommand(Vector3 point, ShareFlags flags)
    {
        // Packs the slot, initial local position, end point, all six flags and the current elapsed
        // time.
        CommandData data = new CommandData(SlotIndex, GetInitialLocalPosition(), point, flags.IsReady, flags.IsActive, flags.IsLinked, flags.IsLocked, flags.IsVisible, flags.IsDirty, MachineCatalog.GetElapsedSeconds());
        NanoBeamFireCommand command = _container.Build<NanoBeamFireCommand>();
        command.SetArgument<CommandData>(data);
        command.Execute();
    }

    /// <summary>
    /// Picks the in-range healable teammate with the lowest score: squared distance divided by (dot
    /// of directions + 2) squared. At 10 units, a teammate straight along the machine-to-weapon
    /// direction scores 100/9 ≈ 11.1, while one straight behind scores 100/1 = 100, so the weapon's
    /// facing side wins. Rescans happen on force or when the counter exceeds 15; between rescans
    /// the cached target is reused.
    /// </summary>
    private bool FindAutoAimTarget(bool force)
    {
        if (_framesSinceAutoAim > 15 || force)
        {
            Vector3 muzzle = GetMuzzlePosition();
            List<int> playerIds = Lookup.GetAllPlayerIds();
            float bestScore = float.PositiveInfinity;
            _autoAimTarget = null;
            foreach (int playerId in playerIds)
            {
                if (playerId != SlotIndex && Lookup.IsOnLocalTeam(playerId) && _contactNotifier.IsHealable(playerId))
                {
                    Transform candidate = Lookup.GetPlayerTransform(playerId);
                    if (candidate != null)
                    {
                        Vector3 toCandidate = candidate.position - muzzle;
                        float sqrDistance = toCandidate.sqrMagnitude;
                        if (sqrDistance < Stats.ProjectileRange * Stats.ProjectileRange)
                        {
                            Vector3 centreOfMass = Lookup.GetMachineBodies()[0].Body.worldCenterOfMass;
                            _machineToWeapon = (WeaponTransform.position - centreOfMass).normalized;
                            toCandidate.Normalize();
                            float alignment = Vector3.Dot(toCandidate, _machineToWeapon) + 2f;
                            alignment *= alignment;
                            float score = sqrDistance / alignment;
                            if (score < bestScore)
                            {
                                bestScore = score;
                                _autoAimTarget = Lookup.GetPlayerTransform(playerId);
                            }
                        }
                    }
                }
            }
            // A forced rescan leaves the counter alone, so the periodic schedule keeps running.
            if (!force)
            {
                _framesSinceAutoAim = 0;
            }
        }
        else
        {
            _framesSinceAutoAim++;
        }
        return _autoAimTarget != null;
    }

    internal override void Fire()
    {
    }

    /// <summary>
    /// Flushes accumulated damage and healing. When any results exist, it sends one HitCommand
    /// built from _shot and returns true; otherwise it returns false, so the caller sends a fire
    /// command instead.
    /// </summary>
    private bool SendHits(bool stopped)
    {
        ApplyDamage();
        ApplyHealing();
        if (_damageHits.Count > 0 || _healHits.Count > 0)
        {
            MovingBlockRecord record = new MovingBlockRecord(_shot.origin, _shot.hitPoint, _shot.target.GridPosition, _shot.hitLayer, _shot.isAimed, stopped, _shot.offset, SlotIndex, GetInitialLocalPosition(), _damageHits, _healHits, _shot.timestamp);
            HitCommand command = _container.Build<HitCommand>();
            command.SetArgument<MovingBlockRecord>(record);
            command.Execute();
            _damageHits.Clear();
            _healHits.Clear();
            return true;
        }
        return false;
    }

    private void ApplyDamage()
    {
        if (_damageTargets.Count > 0)
        {
            // Groups per-cube amounts by owning player, so each player gets one damage result.
            Dictionary<int, Dictionary<Cube, int>> damageByPlayer = new Dictionary<int, Dictionary<Cube, int>>();
            foreach (Cube cube in _damageTargets.Keys)
            {
                int playerId = _damageTargets[cube].targetId;
                // Cubes of dead players are dropped; their accumulated time is lost when the
                // dictionary is cleared below.
                if (Lookup.IsPlayerDead(playerId))
                {
                    continue;
                }
                Dictionary<Cube, int> damage;
                if (damageByPlayer.ContainsKey(playerId))
                {
                    damage = damageByPlayer[playerId];
                }
                else
                {
                    damage = new Dictionary<Cube, int>();
                    damageByPlayer[playerId] = damage;
                }
                // Truncates: 120 per second over 0.1 s gives 12, but 0.004 s gives 0.48 and so 0.
                int amount = (int)(_damagePerSecond * _damageTargets[cube].amount);
                _damageDistributor.SpreadDamage(playerId, cube, amount, Stats.DamageRatioPassedToChasis, Lookup, ref damage);
            }
            foreach (int playerId in damageByPlayer.Keys)
            {
                DamageResult result = _damageDistributor.BuildDamageResult(playerId, damageByPlayer[playerId]);
                if (result.DamagedCubes.Count > 0)
                {
                    _damageDistributor.CreateHitResults(playerId, result, ref _damageHits, Lookup);
                }
            }
            _damageTargets.Clear();
        }
    }

    private void ApplyHealing()
    {
        if (_healTargets.Count > 0)
        {
            Dictionary<int, Dictionary<Cube, int>> healingByPlayer = new Dictionary<int, Dictionary<Cube, int>>();
            foreach (Cube cube in _healTargets.Keys)
            {
                // Rounds up, unlike damage: 0.48 becomes 1, so any positive beam time on a
                // healable cube heals at least 1.
                int amount = Mathf.CeilToInt(_healPerSecond * _healTargets[cube].amount);
                int playerId = _healTargets[cube].targetId;
                if (Lookup.IsPlayerDead(playerId))
                {
                    continue;
                }
                Dictionary<Cube, int> healing;
                if (healingByPlayer.ContainsKey(playerId))
                {
                    healing = healingByPlayer[playerId];
                }
                else
                {
                    healing = new Dictionary<Cube, int>();
                    healingByPlayer[playerId] = healing;
                }
                _contactNotifier.SpreadHealing(playerId, cube, amount, Lookup, ref healing);
            }
            // Cleared before results are built; the grouped copy in healingByPlayer is all that is
            // still needed.
            _healTargets.Clear();
            foreach (int playerId in healingByPlayer.Keys)
            {
                DamageResult result = _contactNotifier.BuildHealResult(playerId, healingByPlayer[playerId]);
                if (result.DamagedCubes.Count > 0)
                {
                    _contactNotifier.CreateHealResults(playerId, result, ref _healHits, Lookup);
                }
            }
        }
    }

    private void UpdateDeltaTime()
    {
        float now = MachineCatalog.GetElapsedSeconds();
        // On the first call _lastTime is 0, so the delta covers all elapsed time up to then.
        _deltaTime = now - _lastTime;
        _lastTime = now;
    }

    private void UpdateState(bool started, bool stopped, bool autoAim)
    {
        UpdateDeltaTime();
        // A start resets the send timer and holds the beam; a stop releases it. When both flags
        // are set, the hold ends in the same call.
        if (started)
        {
            _timeSinceSend = 0f;
            SetBeamHeld(true);
        }
        else
        {
            _timeSinceSend += _deltaTime;
        }
        if (stopped)
        {
            SetBeamHeld(false);
        }
        if (autoAim)
        {
            if (stopped)
            {
                _hasAimOverride = false;
            }
            else
            {
                // The start of a beam forces a rescan; the aim point follows the target's current
                // position while one is cached.
                _hasAimOverride = FindAutoAimTarget(started);
                if (_autoAimTarget != null)
                {
                    _aimOverridePoint = _autoAimTarget.position;
                }
            }
        }
        else
        {
            _hasAimOverride = false;
        }
    }

    /// <summary>
    /// One beam step: update timing and aim, cast, classify, accumulate, send commands and refresh
    /// graphics. IsVisible marks a start and IsDirty marks a stop for the commands and graphics.
    /// </summary>
    internal void ProcessBeam(bool started, bool stopped, bool autoAim)
    {
        UpdateState(started, stopped, autoAim);
        ShareFlags flags = new ShareFlags();
        flags.IsVisible = started;
        flags.IsDirty = stopped;
        Vector3 muzzle = GetMuzzlePosition();
        Vector3 direction = VerticalTransform.forward;
        Vector3 hitPoint = muzzle;
        Vector3 normal = Vector3.up;
        Byte3 gridPosition = default(Byte3);
        int hitPlayerId = -1;
        CastBeam(SlotIndex, muzzle, direction, ref gridPosition, ref hitPoint, ref normal, ref hitPlayerId, flags);
        float distance = Vector3.Distance(hitPoint, muzzle);
        // On a miss, the drawn length reaches Raycast.aimPoint instead of the full-range point.
        if (!flags.IsReady)
        {
            distance = Vector3.Distance(muzzle, Raycast.aimPoint);
        }
        Cube cube = null;
        // Only cube hits on another machine are processed; hits on the weapon's own machine are
        // skipped.
        if (flags.IsLocked && !flags.IsActive)
        {
            cube = GridConversion.GetVoxelAt(gridPosition, hitPlayerId, Lookup);
            // The hit offset is measured from the struck cube's world position and is sent with
            // the HitCommand.
            Vector3 cubePosition = GridConversion.GetWorldPositionOf(cube.GridPosition, hitPlayerId, Lookup);
            Vector3 offset = hitPoint - cubePosition;
            if (flags.IsLinked)
            {
                // On a teammate, the beam stays locked only while that player is healable, and
                // IsReady is cleared.
                flags.IsLocked = _contactNotifier.IsHealable(hitPlayerId);
                flags.IsReady = false;
            }
            // The starting call only sends a fire command, so beam time accumulates from the next
            // call on; teammate hits go to healing, others to damage.
            if (!started && flags.IsLocked)
            {
                Accumulate(!flags.IsLinked ? _damageTargets : _healTargets, cube, hitPlayerId);
            }
            _shot.target = cube;
            _shot.offset = offset;
            _shot.hitPoint = hitPoint;
            _shot.origin = muzzle;
            _shot.isAimed = flags.IsLinked;
            _shot.hitLayer = hitPlayerId;
            _shot.timestamp = MachineCatalog.GetElapsedSeconds();
        }
        if (started)
        {
            SendFireCommand(hitPoint, flags);
        }
        else if (stopped)
        {
            if (!SendHits(true))
            {
                SendFireCommand(hitPoint, flags);
            }
        }
        else if (_timeSinceSend > 0.1f)
        {
            if (!SendHits(false))
            {
                SendFireCommand(hitPoint, flags);
            }
            _timeSinceSend = 0f;
        }
        UpdateGfx(flags, normal, distance, cube);
        InvokeFireCallbacks(SlotIndex);
    }

    private void UpdateGfx(ShareFlags flags, Vector3 normal, float distance, Cube cube)
    {
        Vector3 muzzle = GetMuzzlePosition();
        Vector3 end = muzzle + VerticalTransform.forward * distance;
        // The cooldown ticks as active only while a cube on another machine is locked; during
        // cooldown the current target follows the struck cube, which may be null.
        TickCooldown(flags.IsLocked && !flags.IsActive);
        if (IsCoolingDown())
        {
            SetCurrentTarget(cube);
        }
        // A start takes precedence over a stop when both flags are set in the same call.
        if (flags.IsVisible)
        {
            _gfx.StartBeamState(end, distance, flags, normal);
        }
        else if (flags.IsDirty)
        {
            _gfx.StopBeam();
        }
        else
        {
            _gfx.UpdateBeamState(end, distance, flags, normal);
        }
    }

    /// <summary>
    /// Sets IsLocked when a cube was resolved, then IsActive for the own machine or IsLinked for a
    /// teammate; enemies get neither. IsReady marks any hit; on a miss, the hit point becomes the
    /// full-range point.
    /// </summary>
    private void CastBeam(int playerId, Vector3 origin, Vector3 direction, ref Byte3 gridPosition, ref Vector3 hitPoint, ref Vector3 normal, ref int hitPlayerId, ShareFlags flags)
    {
        flags.IsReady = false;
        if (RaycastBeam(origin, direction, ref gridPosition, ref hitPoint, ref normal, ref hitPlayerId, ref flags.IsLocked))
        {
            if (flags.IsLocked)
            {
                if (hitPlayerId == SlotIndex)
                {
                    flags.IsActive = true;
                }
                else if (Lookup.GetTeam(hitPlayerId) == Lookup.GetTeam(SlotIndex))
                {
                    flags.IsLinked = true;
                }
            }
            flags.IsReady = true;
        }
        else
        {
            hitPoint = Stats.ProjectileRange * direction.normalized + origin;
        }
    }

    /// <summary>
    /// Returns whether anything solid was hit. Machine-layer hits are resolved to a cube through
    /// BeamHitResolver. If that fails, or the collider is not on a machine layer, a second ray
    /// against only terrain and environment decides the hit point and normal. An unresolved machine
    /// collider with nothing behind it therefore counts as a miss.
    /// </summary>
    private bool RaycastBeam(Vector3 origin, Vector3 direction, ref Byte3 gridPosition, ref Vector3 hitPoint, ref Vector3 normal, ref int hitPlayerId, ref bool hitCube)
    {
        // Defaults for a miss: the full-range point and a normal facing back along the ray.
        hitPoint = origin + direction.normalized * Stats.ProjectileRange;
        normal = -direction;
        bool hit = Physics.Raycast(origin, direction, out _hit, Stats.ProjectileRange, GetRaycastMask());
        if (hit)
        {
            hitPoint = _hit.point;
            if ((1 << _hit.collider.gameObject.layer & GetFriendlyMask()) != 0)
            {
                hitCube = BeamHitResolver.TryResolveHit(_hit.collider.transform, _hit.point, origin, direction, Stats.ProjectileRange, Lookup, new Byte3?(GetInitialLocalPosition()), ref gridPosition, out hitPlayerId);
            }
            else
            {
                hitCube = false;
            }
            if (!hitCube)
            {
                hit = Physics.Raycast(origin, direction, out _hit, Stats.ProjectileRange, GetSecondaryMask());
                if (hit)
                {
                    hitPoint = _hit.point;
                }
            }
            if (hit)
            {
                normal = _hit.normal;
            }
        }
        else
        {
            hitCube = false;
        }
        return hit;
    }

    /// <summary>
    /// The owner id is fixed by the first hit on a cube; later calls only add _deltaTime.
    /// </summary>
    private void Accumulate(Dictionary<Cube, DamageAccumulator> targets, Cube cube, int playerId)
    {
        if (targets.ContainsKey(cube))
        {
            targets[cube].amount += _deltaTime;
        }
        else
        {
            DamageAccumulator accumulator = new DamageAccumulator();
            accumulator.targetId = playerId;
            accumulator.amount = _deltaTime;
            targets[cube] = accumulator;
        }
    }

    /// <summary>
    /// Stops the beam graphics and discards pending damage, healing and hit results without sending
    /// them.
    /// </summary>
    internal override void OnDeactivated()
    {
        if (IsActive)
        {
            Context.RemoveBeamListener(new Action<NanoBeamWeapon2, ShareFlags, Vector3>(OnRemoteBeam));
            if (_gfx != null)
            {
                _gfx.Deactivate();
            }
            SetBeamHeld(false);
            _damageHits.Clear();
            _healHits.Clear();
            _damageTargets.Clear();
            _healTargets.Clear();
            _autoAimTarget = null;
            _hasAimOverride = false;
            base.OnDeactivated();
        }
    }

    private sealed class ShotData
    {
        public Vector3 origin;
        public Vector3 hitPoint;
        public Vector3 offset;
        public bool isAimed;
        public Cube target;
        public int hitLayer;
        public float timestamp;
    }

    /// <summary>
    /// Accumulated beam seconds on one cube and the id of the player who owns it.
    /// </summary>
    private sealed class DamageAccumulator
    {
        public float amount;
        public int targetId;
    }
}
