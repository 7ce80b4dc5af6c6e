/*
 * Runs a charged plasma cannon. It fires a pooled projectile and reports the shot over the
 * network. When ApplyBlast is called with a hit, it works out direct and splash damage, sends the
 * result and spawns impact effects. The constructor copies prefabs and tuning from the
 * PlasmaCannon settings, and Initialize must then set the layer masks and preallocate pooled
 * objects before any shot. Tick dispatches a shot through a DelegatingCommand when fire input or
 * the armed flag is set and the group says this weapon is next. ApplyBlast scales the blast radius
 * by charge time and keeps one hit per machine, the one with the highest damage.
 */
using System.Collections.Generic;
using UnityEngine;

internal sealed class PlasmaShot : WeaponController
{
    internal string chargeSound;
    internal string chargeFinishedSound;
    /// <summary>
    /// maxRange and maxTime start at float.MaxValue, but ReadSettings overwrites both during
    /// construction.
    /// </summary>
    private float maxRange = 3.40282347E+38f;
    private float maxTime = 3.40282347E+38f;
    private DependencyContainer container;
    private CountdownEffects effects;
    private CubeDamageDistributor damageDistributor;
    /// <summary>
    /// Splash damage at the rim of the full explosionRadius. AddSplashHits interpolates from this
    /// value up to Stats.DamageInflicted at the blast centre.
    /// </summary>
    private int damageAtEdge;
    private float timeToFullDamage;
    private float explosionRadius;
    /// <summary>
    /// The fraction of explosionRadius used at zero charge. ReadSettings clamps it to 0..1.
    /// </summary>
    private float startingRadiusScale;
    private GameObject projectilePrefab;
    private GameObject projectilePrefabAlt;
    private GameObject successfulImpactPrefab;
    private GameObject successfulImpactPrefabAlt;
    private GameObject hitSelfPrefab;
    private GameObject secondaryImpactPrefab;
    private GameObject secondaryImpactPrefabAlt;
    private GameObject secondaryImpactElectroplatePrefab;
    private GameObject secondaryImpactElectroplatePrefabAlt;
    /// <summary>
    /// projectileLayer and chainLayer hold single layer indices, while hitLayer, damageLayer and
    /// impactLayer hold bit masks built in Initialize.
    /// </summary>
    private int projectileLayer;
    private int hitLayer;
    private int chainLayer;
    private int damageLayer;
    private int impactLayer;
    internal PlasmaShot(DependencyContainer container, CountdownEffects effects, CubeDamageDistributor damageDistributor, PlasmaCannon settings) : base(settings)
    {
        this.container = container;
        this.effects = effects;
        this.damageDistributor = damageDistributor;
        ReadSettings(settings);
    }

    private void SetProjectileLayer(int layer)
    {
        projectileLayer = layer;
    }

    internal int GetProjectileLayer()
    {
        return projectileLayer;
    }

    private void SetHitLayer(int layer)
    {
        hitLayer = layer;
    }

    internal int GetHitLayer()
    {
        return hitLayer;
    }

    private void SetChainLayer(int layer)
    {
        chainLayer = layer;
    }

    internal int GetChainLayer()
    {
        return chainLayer;
    }

    private void SetDamageLayer(int layer)
    {
        damageLayer = layer;
    }

    internal int GetDamageLayer()
    {
        return damageLayer;
    }

    private void SetImpactLayer(int layer)
    {
        impactLayer = layer;
    }

    internal int GetImpactLayer()
    {
        return impactLayer;
    }

    internal float GetMaxRange()
    {
        return maxRange;
    }

    internal float GetMaxTime()
    {
        return maxTime;
    }

    private void ReadSettings(PlasmaCannon settings)
    {
        projectilePrefab = settings.ProjectilePrefab;
        projectilePrefabAlt = settings.ProjectilePrefab_E;
        successfulImpactPrefab = settings.SuccessfulImpactPrefab;
        successfulImpactPrefabAlt = settings.SuccessfulImpactPrefab_E;
        hitSelfPrefab = settings.HitSelfPrefab;
        secondaryImpactPrefab = settings.SecondaryImpactPrefab;
        secondaryImpactPrefabAlt = settings.SecondaryImpactPrefab_E;
        secondaryImpactElectroplatePrefab = settings.SecondaryImpactElectroplatePrefab;
        secondaryImpactElectroplatePrefabAlt = settings.SecondaryImpactElectroplatePrefab_E;
        damageAtEdge = settings.damageAtEdge;
        maxRange = settings.maxRange;
        maxTime = settings.maxTime;
        timeToFullDamage = settings.timeToFullDamage;
        explosionRadius = settings.explosionRadius;
        startingRadiusScale = Mathf.Clamp01(settings.startingRadiusScale);
        chargeSound = settings.chargeSound;
        chargeFinishedSound = settings.chargeFinishedSound;
    }

    internal void Initialize(PlasmaCannon settings)
    {
        Activate(settings);
        SetProjectileLayer(Layers.Projectile);
        // The damage mask covers only the two machine layers, so the OverlapSphere in
        // AddSplashHits never returns environment colliders. The hit mask below adds Environment.
        SetDamageLayer(1 << Layers.EnemyMachine | 1 << Layers.Machine);
        SetHitLayer(1 << Layers.EnemyMachine | 1 << Layers.Machine | 1 << Layers.Environment);
        SetChainLayer(Layers.ChainTarget);
        SetImpactLayer(1 << Layers.Environment);
        PreallocateEffects();
    }

    /// <summary>
    /// Preallocates one instance of each prefab in the set chosen by UsesAltMuzzle, plus the
    /// hit-self effect. The four secondary impact prefabs are not preallocated here.
    /// </summary>
    private void PreallocateEffects()
    {
        if (!UsesAltMuzzle)
        {
            Pool.Preallocate(projectilePrefab, 1, SetupProjectile);
            Pool.Preallocate(successfulImpactPrefab, 1, SetupEffect);
        }
        else
        {
            Pool.Preallocate(projectilePrefabAlt, 1, SetupProjectile);
            Pool.Preallocate(successfulImpactPrefabAlt, 1, SetupEffect);
        }
        Pool.Preallocate(hitSelfPrefab, 1, SetupEffect);
    }

    /// <summary>
    /// New pooled instances start inactive and get an AutoRecycleBehaviour bound to this weapon's
    /// pool. Projectiles also get the PlasmaCannonProjectile component that SpawnProjectile
    /// launches.
    /// </summary>
    private void SetupProjectile(GameObject instance)
    {
        instance.SetActive(false);
        AutoRecycleBehaviour autoRecycleBehaviour = instance.AddComponent<AutoRecycleBehaviour>();
        autoRecycleBehaviour.SetPool(Pool);
        instance.AddComponent<PlasmaCannonProjectile>();
    }

    private void SetupEffect(GameObject instance)
    {
        instance.SetActive(false);
        AutoRecycleBehaviour autoRecycleBehaviour = instance.AddComponent<AutoRecycleBehaviour>();
        autoRecycleBehaviour.SetPool(Pool);
    }

    internal override void Fire()
    {
        // The same muzzle position and spread direction are used for the local projectile and sent
        // in the fire command. The camera shakes only when IsLinked is true.
        Vector3 vector = GetMuzzlePosition();
        Vector3 vector2 = GetSpreadDirection(VerticalTransform.forward);
        SpawnProjectile(true, vector, vector2, true, IsLinked);
        PlayChargeSound();
        SendFireCommand(vector, vector2, SlotIndex);
        InvokeFireCallbacks(SlotIndex);
    }

    private void SendFireCommand(Vector3 position, Vector3 direction, int slot)
    {
        PlayerStateSnapshot v = new PlayerStateSnapshot(position, direction, slot, GetInitialLocalPosition());
        FireWeaponCommand3 fireCommand = container.Build<FireWeaponCommand3>();
        fireCommand.SetArgument<PlayerStateSnapshot>(v);
        fireCommand.Execute();
    }

    internal void ApplyBlast(bool hitCube, bool hitSelf, Byte3 gridLocation, int machineId, Vector3 origin, Vector3 hitPoint, Vector3 hitNormal, float chargeTime)
    {
        if (!(WeaponTransform == null))
        {
            float value = 1f;
            // Charge factor: value = 1 - clamp01((T - t) / T), which equals t / T for t between 0
            // and T. It is 1 when t reaches T or T is not positive, and 0 for negative t. For
            // example, T = 2, t = 0.5 and startingRadiusScale 0.25 give value 0.25, scale 0.25 +
            // 0.75 * 0.25 = 0.4375, so the radius is 0.4375 times explosionRadius.
            if (timeToFullDamage > 0f && chargeTime < timeToFullDamage)
            {
                value = 1f - Mathf.Clamp01((timeToFullDamage - chargeTime) / timeToFullDamage);
            }

            float num = startingRadiusScale + (1f - startingRadiusScale) * value;
            float radius = explosionRadius * num;
            List<HitEntry> list = new List<HitEntry>();
            // AddDirectHit adds at most one entry, and AddSplashHits then merges it with the
            // splash hits per machine and replaces the list.
            AddDirectHit(ref list, hitCube, hitSelf, gridLocation, machineId);
            AddSplashHits(ref list, hitPoint, radius);
            Vector3 vector = hitPoint;
            Cube firstCube = null;
            bool flag = false;
            if (list.Count > 0)
            {
                // firstCube is the cube of the first merged entry. It is passed to
                // SpawnImpactEffects for target selection and the plating check.
                firstCube = list[0].hitInfo;
                List<ObjectConnection> list2 = new List<ObjectConnection>();
                for (int j = 0; j < list.Count; j++)
                {
                    // Each entry's damage is spread over its machine's cubes, with
                    // Stats.DamageRatioPassedToChasis passed along. Only results that damaged at
                    // least one cube add hit records to list2.
                    DamageResult damageResult = damageDistributor.SpreadDamageResult(list[j].targetId, list[j].hitInfo, list[j].damage, Stats.DamageRatioPassedToChasis, Lookup);
                    if (damageResult.DamagedCubes.Count > 0)
                    {
                        damageDistributor.CreateHitResults(list[j].targetId, damageResult, ref list2, Lookup);
                    }
                }

                // flag is true only when at least one cube was actually damaged. It chooses
                // between FireWeaponCommand and FireMissCommand and selects the impact effects.
                flag = (list2.Count > 0);
                if (flag)
                {
                    // After SortByDistance, the world position of the first record's cube becomes
                    // where the secondary effect spawns, and the offset from that position to
                    // hitPoint goes into the record.
                    SortByDistance(ref list2);
                    vector = GridConversion.GetWorldPositionOf(list2[0].GridLocation, list2[0].MachineId, Lookup);
                    Vector3 vector2 = hitPoint - vector;
                    MovingPointRecord v = new MovingPointRecord(origin, hitPoint, vector2, SlotIndex, GetInitialLocalPosition(), list2, MachineCatalog.GetElapsedSeconds());
                    FireWeaponCommand fireCommand = container.Build<FireWeaponCommand>();
                    fireCommand.SetArgument<MovingPointRecord>(v);
                    fireCommand.Execute();
                }
            }

            // A blast that damaged no cube, including one with no hit at all, is reported as a
            // miss at hitPoint together with hitSelf.
            if (!flag)
            {
                FireMissCommand v2 = container.BuildWithArguments<FireMissCommand>(new object[]
                {
                hitPoint,
                true,
                this,
                SlotIndex,
                hitSelf
                });
                v2.Execute();
            }

            // This also runs for misses, with vector still equal to hitPoint.
            SpawnImpactEffects(hitPoint, vector, hitNormal, flag, hitSelf, firstCube);
        }
    }

    private void AddDirectHit(ref List<HitEntry> hits, bool hitCube, bool hitSelf, Byte3 gridLocation, int machineId)
    {
        // A direct hit counts only on a cube of another machine, and it deals the full
        // Stats.DamageInflicted.
        if (hitCube && !hitSelf && !Lookup.IsOwnMachine(machineId))
        {
            HitEntry item = new HitEntry
            {
                targetId = machineId,
                damage = Stats.DamageInflicted,
                hitInfo = GridConversion.GetVoxelAt(gridLocation, machineId, Lookup)
            };
            hits.Add(item);
        }
    }

    private void AddSplashHits(ref List<HitEntry> hits, Vector3 center, float radius)
    {
        // The sphere uses the charge-scaled radius, but the falloff below divides by the full
        // explosionRadius. A partly charged blast therefore reaches less far without lowering
        // damage at a given distance.
        Collider[] array = Physics.OverlapSphere(center, radius, GetDamageLayer());
        Dictionary<int, HitEntry> dictionary = new Dictionary<int, HitEntry>();
        // Add would throw on a duplicate key. This is safe only because hits holds at most one
        // entry, from AddDirectHit, when this runs.
        for (int i = 0; i < hits.Count; i++)
        {
            dictionary.Add(hits[i].targetId, hits[i]);
        }

        for (int j = 0; j < array.Length; j++)
        {
            if (!BelongsToOwnMachine(array[j].transform))
            {
                Vector3 vector = GridConversion.ScaleDownVector((array[j].transform.position - center).normalized);
                Byte3 zero = Byte3.zero;
                int num;
                // If TryResolveHit succeeds, it writes the grid cell into zero and the machine id
                // into num. Colliders it can't resolve are skipped.
                bool flag = BeamHitResolver.TryResolveHit(array[j].transform, center + vector, center, vector, radius, Lookup, null, ref zero, out num);
                if (flag)
                {
                    Cube cube = GridConversion.GetVoxelAt(zero, num, Lookup);
                    Vector3 vector2 = GridConversion.GetWorldPositionOf(cube.GridLocation, num, Lookup);
                    float num2 = Vector3.Distance(vector2, center);
                    // Falloff: num3 = 1 - d / explosionRadius, and damage = ceil(edge + num3 *
                    // (full - edge)). For example, explosionRadius 10, a cube 4 away, edge 20 and
                    // full 100 give num3 0.6 and damage ceil(20 + 48) = 68.
                    float num3 = 1f - num2 / explosionRadius;
                    int num4 = Mathf.CeilToInt(damageAtEdge + num3 * (float)(Stats.DamageInflicted - damageAtEdge));
                    // Each machine keeps one entry. A new machine is added; an existing one keeps
                    // the larger damage and the cube that caused it, which can replace the direct
                    // hit's cube.
                    if (!dictionary.ContainsKey(num))
                    {
                        HitEntry hitEntry = new HitEntry();
                        hitEntry.targetId = num;
                        hitEntry.damage = num4;
                        hitEntry.hitInfo = cube;
                        dictionary[num] = hitEntry;
                    }
                    else if (dictionary[num].damage < num4)
                    {
                        dictionary[num].damage = num4;
                        dictionary[num].hitInfo = cube;
                    }
                }
            }
        }

        // The caller's list is replaced by a new one built from the dictionary, which is why it is
        // passed by ref.
        hits = new List<HitEntry>(dictionary.Values);
    }

    /// <summary>
    /// Finds the machine id through the collider's parent Rigidbody and its root object. If no
    /// Rigidbody is found, the collider does not count as part of the caller's own machine.
    /// </summary>
    private bool BelongsToOwnMachine(Transform target)
    {
        Rigidbody rigidbody = GameObjectUtils.FindParentRigidbody(target);
        if (rigidbody != null)
        {
            GameObject gameObject = GameObjectUtils.FindRootObject(rigidbody.transform);
            int num = Lookup.GetMachineId(gameObject);
            return Lookup.IsOwnMachine(num);
        }

        return false;
    }

    /// <summary>
    /// Takes a pooled projectile for the current muzzle variant and adds PlasmaCannonProjectile if
    /// it is missing. It then launches the projectile at Stats.ProjectileSpeed along direction,
    /// with recoil and camera shake chosen per call.
    /// </summary>
    internal void SpawnProjectile(bool isLocal, Vector3 position, Vector3 direction, bool applyRecoil, bool shakeCamera)
    {
        GameObject gameObject;
        if (UsesAltMuzzle)
        {
            gameObject = Pool.Use(projectilePrefabAlt);
        }
        else
        {
            gameObject = Pool.Use(projectilePrefab);
        }

        gameObject.SetActive(true);
        ParticleSystem componentInChildren = gameObject.GetComponentInChildren<ParticleSystem>();
        // Simulating to time zero with restart resets a reused instance's particles before Play,
        // so they don't resume from their last use.
        componentInChildren.Simulate(0f, true, true);
        componentInChildren.Play(true);
        PlasmaCannonProjectile plasmaCannonProjectile = gameObject.GetComponent<PlasmaCannonProjectile>();
        if (plasmaCannonProjectile == null)
        {
            plasmaCannonProjectile = gameObject.AddComponent<PlasmaCannonProjectile>();
        }

        plasmaCannonProjectile.Launch(isLocal, position, direction * Stats.ProjectileSpeed, this, Lookup);
        if (applyRecoil)
        {
            ApplyRecoil();
        }

        if (shakeCamera)
        {
            ShakeCamera();
        }

        SpawnMuzzleFlash(Effects.MuzzleFlashLocation, Quaternion.identity);
        PlayFireSound();
    }

    internal void SpawnImpactEffects(Vector3 hitPoint, Vector3 cubePosition, Vector3 normal, bool hitMachine, bool hitSelf, Cube cube)
    {
        // Cooldown and target updates run for every impact, hit or miss, and cube may be null.
        TickCooldown(hitMachine);
        SetCurrentTarget(cube);
        Quaternion quaternion = Quaternion.identity;
        // LookRotation needs an up vector that is not parallel to the forward vector; a normal
        // exactly equal to up keeps the identity rotation. A normal pointing straight down gives a
        // zero cross product, so world forward is used as the forward vector instead.
        if (!object.Equals(normal, Vector3.up))
        {
            Vector3 vector = Vector3.Cross(normal, Vector3.up);
            if (vector == Vector3.zero)
            {
                vector = Vector3.forward;
            }
            quaternion = Quaternion.LookRotation(vector, normal);
        }

        GameObject gameObject = null;
        // A self hit that damaged no machine shows the hit-self effect unless the weapon is
        // suppressed. Every other case uses the successful impact prefab for the current muzzle
        // variant.
        if (hitSelf && !hitMachine)
        {
            if (!IsSuppressed)
            {
                gameObject = Pool.Use(hitSelfPrefab);
            }
        }
        else if (UsesAltMuzzle)
        {
            gameObject = Pool.Use(successfulImpactPrefabAlt);
        }
        else
        {
            gameObject = Pool.Use(successfulImpactPrefab);
        }

        GameObject gameObject2 = null;
        if (gameObject != null)
        {
            gameObject.SetActive(true);
            Transform transform = gameObject.transform;
            transform.position = hitPoint;
            transform.rotation = quaternion;
            ParticleSystem particleSystem = gameObject.particleSystem;
            particleSystem.Simulate(0f, true, true);
            particleSystem.Play(true);
            gameObject2 = gameObject;
        }
        else
        {
            // With no impact effect, which happens only for a suppressed self hit, sounds attach
            // to the weapon's own object.
            gameObject2 = WeaponTransform.gameObject;
        }

        // The secondary effect appears only when a machine was damaged and this was not a self
        // hit. It spawns at the nearest damaged cube, faces toward hitPoint, and uses the
        // electroplate variant when that cube's PlatingLevel is above zero.
        if (hitMachine && !hitSelf)
        {
            GameObject gameObject3 = null;
            bool flag = false;
            if (cube != null && cube.PlatingLevel > 0)
            {
                flag = true;
            }

            if (UsesAltMuzzle)
            {
                if (flag)
                {
                    gameObject3 = secondaryImpactElectroplatePrefabAlt;
                }
                else
                {
                    gameObject3 = secondaryImpactPrefabAlt;
                }
            }
            else if (flag)
            {
                gameObject3 = secondaryImpactElectroplatePrefab;
            }
            else
            {
                gameObject3 = secondaryImpactPrefab;
            }

            GameObject gameObject4 = Pool.Use(gameObject3);
            gameObject4.SetActive(true);
            gameObject4.transform.position = cubePosition;
            gameObject4.transform.rotation = Quaternion.LookRotation(hitPoint - cubePosition);
            gameObject4.particleSystem.Play(true);
            if (IsLinked)
            {
                PlayImpactFeedbackSound(gameObject2, cube);
            }
        }

        PlayImpactSound(gameObject2, cube);
    }

    internal override void Tick()
    {
        base.Tick();
        // Held fire and the armed flag both trigger a shot. IsArmed is cleared only once the shot
        // is dispatched, so an armed weapon waits for its turn in the group. With a null Group,
        // Tick never fires.
        if (GetInput().Fire || IsArmed)
        {
            if (Group != null && Group.IsNextToFire(this))
            {
                DelegatingCommand delegatingCommand = container.BuildWithArguments<DelegatingCommand>(new object[]
                {
                this
                });
                delegatingCommand.Execute();
                IsArmed = false;
            }
        }
    }

    private void PlayFireSound()
    {
        effects.QueueEvent(SlotIndex, Stats.Level, Effects.AudioFire, WeaponTransform.gameObject);
    }

    private void PlayImpactSound(GameObject target, Cube cube)
    {
        bool flag = false;
        if (cube != null && cube.PlatingLevel > 0)
        {
            flag = true;
        }

        if (flag)
        {
            effects.PostSound(Effects.AudioImpactElectroplate, target);
        }
        else
        {
            effects.PostSound(Effects.AudioImpactCube, target);
        }
    }

    private void PlayImpactFeedbackSound(GameObject target, Cube cube)
    {
        bool flag = false;
        if (cube != null && cube.PlatingLevel > 0)
        {
            flag = true;
        }

        if (flag)
        {
            effects.PostSound(Effects.AudioImpactFeedbackElectroplate, target);
        }
        else
        {
            effects.PostSound(Effects.AudioImpactPlayerCube, target);
        }
    }

    private void PlayChargeSound()
    {
        // The charge transition lasts the group's fire interval, so Group must be non-null
        // whenever Fire runs.
        effects.PlayMusicTransition(SlotIndex, Group.GetFireInterval(), chargeSound, chargeFinishedSound);
    }

    internal override float GetRange()
    {
        return maxRange;
    }

    /// <summary>
    /// HitEntry is a class, so AddSplashHits can raise damage and swap the cube in place through
    /// the dictionary lookup.
    /// </summary>
    private sealed class HitEntry
    {
        public int targetId;

        public int damage;

        public Cube hitInfo;
    }
}
