/*
 * Drives a hitscan weapon. The fire method picks a shot direction, TraceShot raycasts it against
 * the primary and secondary layer masks, and CalculateDamage scales damage by distance. The result
 * goes either to a FireWeaponCommand with a damage record or to a FireMissCommand. SpawnShot plays
 * the visible part: pooled impact and projectile prefabs, sounds, recoil and camera shake; outside
 * code also calls it with replayed data. The constructor copies prefabs and damage settings from
 * the weapon, and Initialize must run afterwards to set the slot, layer masks and prefab pools
 * that firing needs.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

internal sealed class InstantProjectileHandler : WeaponController
{
    GameObject projectilePrefab;
    GameObject projectilePrefabE;
    GameObject successfulImpactPrefab;
    GameObject successfulImpactPrefabE;
    GameObject successfulImpactShieldsPrefab;
    GameObject successfulImpactShieldsPrefabE;
    GameObject impactPrefab;
    GameObject impactSelfPrefab;

    DependencyContainer container;
    CubeDamageDistributor damageDistributor;

    bool hasAIMind;

    /// <summary>
    /// Shared by both raycasts in TraceShot; the second cast overwrites the first cast's hit data.
    /// </summary>
    RaycastHit raycastHit;
    float maxDamageDistance = 50;
    int minDamage = 1;
    float minDamageDistance = 80;
    int primaryLayerMask;
    int secondaryLayerMask;
    /// <summary>
    /// Bit mask built in Initialize from three layers; TraceShot tests the hit collider's layer
    /// against it to decide whether cube resolution runs.
    /// </summary>
    int cubeLayerMask;

    internal InstantProjectileHandler(DependencyContainer dependencyContainer, GameStateService gameState, CubeDamageDistributor distributor, InstantProjectileWeapon weapon) : base(weapon)
    {
        Lookup = gameState;
        damageDistributor = distributor;
        container = dependencyContainer;
        InitWeaponSettings(weapon);
    }

    void InitPrimaryLayerMask(int mask)
    {
        primaryLayerMask = mask;
    }
    
    internal int PrimaryLayerMask()
    {
        return primaryLayerMask;
    }

    void InitSecondaryLayerMask(int mask)
    {
        secondaryLayerMask = mask;
    }

    internal int SecondaryLayerMask()
    {
        return secondaryLayerMask;
    }

    void InitCubeLayerMask(int mask)
    {
        cubeLayerMask = mask;
    }

    internal int CubeLayerMask()
    {
        return cubeLayerMask;
    }

    void InitWeaponSettings(InstantProjectileWeapon weapon)
    {
        maxDamageDistance = weapon.MaxDamageDistance;
        minDamage = weapon.MinDamage;
        minDamageDistance = weapon.MinDamageDistance;
        projectilePrefab = weapon.ProjectilePrefab;
        projectilePrefabE = weapon.ProjectilePrefab_E;
        successfulImpactPrefab = weapon.SuccessfulImpactPrefab;
        successfulImpactPrefabE = weapon.SuccessfulImpactPrefab_E;
        successfulImpactShieldsPrefab = weapon._SuccessfulImpactShieldsPrefab;
        successfulImpactShieldsPrefabE = weapon._SuccessfulImpactShieldsPrefab_E;
        impactPrefab = weapon.ImpactPrefab;
        impactSelfPrefab = weapon.ImpactSelfPrefab;
    }

    internal void Initialize(InstantProjectileWeapon aC)
    {
        Transform weaponTransform = aC.GetComponent<Transform>();

        // The slot and link flags are keyed by the robot's root object, not by the weapon's own
        // transform.
        GameObject componentUserGameObject = GameObjectUtils.FindRootObject(weaponTransform);

        SlotIndex = Lookup.epz(componentUserGameObject);
			
        IsLinked = Lookup.epn(SlotIndex);
        // UsesAltMuzzle is the negation of Lookup.ern, and it selects the E prefab variants in
        // SpawnShot and DetermineImpactProxyResource.
        UsesAltMuzzle = !Lookup.ern(SlotIndex);
			
        hasAIMind = AIMindFactory.HasAncestorMind(weaponTransform);

        Activate(aC);
			
        InitPrimaryLayerMask(Layers.dce);
        InitSecondaryLayerMask(Layers.dcb);
        // Each shift sets the bit for one layer, so a collider on any of the three layers passes
        // the cube test in TraceShot.
        InitCubeLayerMask(1 << Layers.dbv | 1 << Layers.dbt | 1 << Layers.dbr);

        // Runs last, so the pools are filled from the prefab fields the constructor copied.
        Preallocate();
    }

    void Preallocate()
    {
        // Five instances of each prefab are created up front; the instantiation callbacks hide
        // them and attach recycling.
        Pool.Preallocate(projectilePrefab, 5, onGameObjectInstantiated);
        Pool.Preallocate(projectilePrefabE, 5, onGameObjectInstantiated);
						
        Pool.Preallocate(successfulImpactPrefab, 5, onParticleEffectInstantiated);
        Pool.Preallocate(successfulImpactPrefabE, 5, onParticleEffectInstantiated);
        Pool.Preallocate(successfulImpactShieldsPrefab, 5, onParticleEffectInstantiated);
        Pool.Preallocate(successfulImpactShieldsPrefabE, 5, onParticleEffectInstantiated);
        Pool.Preallocate(impactPrefab, 5, onParticleEffectInstantiated);
        Pool.Preallocate(impactSelfPrefab, 5, onParticleEffectInstantiated);
        Pool.Preallocate(ResourceStrings.DecodeString(-1506084036), 1, 5, onGrayScaleEffectInstantiated);
    }

    internal override void __naeead7755c79b483be564ec8()
    {
        Vector3 firepoint = GetMuzzlePosition();
        Vector3 direction;

        // Player weapons fire toward the camera raycast's target point unless aiming;
        // AI-controlled weapons and aimed shots use the vertical transform's forward axis. Spread
        // is applied in both cases.
        if (!hasAIMind && !IsAiming())
        {
            Vector3 heading = Raycast.targetPoint - firepoint;
            direction = GetSpreadDirection(heading.normalized);
        }
        else
        {
            direction = GetSpreadDirection(VerticalTransform.forward);
        }

        Vector3 brickEndPoint = firepoint;
        Vector3 brickNormalHit = Vector3.up;
        GameObject robotGameObject = GameObjectUtils.FindRootObject(WeaponTransform);
        // ownerId identifies the firing robot in the damage record, the miss command and the fire
        // callbacks.
        int ownerId = Lookup.epz(robotGameObject);

        Byte3 gridLocation = default(Byte3);
        bool sameTeamHit = false;
        bool cubeHit = false;
        // Stays -1 unless a cube-layer hit lets BeamHitResolver.mvb in TraceShot write the machine
        // id.
        int hitMachineId = -1;
			
        bool anyHit = TraceProjectilePath(ownerId,
			firepoint,
			direction,
			ref gridLocation,
			ref brickEndPoint,
			ref brickNormalHit,
			out cubeHit,
			out sameTeamHit,
			ref hitMachineId);

        // On a miss TraceProjectilePath has set brickEndPoint to full range, so distanceToHit
        // equals Stats.ProjectileRange.
        float distanceToHit = Vector3.Distance(brickEndPoint, firepoint);

        Cube hitCube = null;
        if (cubeHit)
        {
            hitCube = GridConversion.GetVoxelAt(gridLocation, hitMachineId, Lookup);
        }

        // cubeHit is passed as endPointOccludedByBrickOrProp and sameTeamHit as onlyOwnerBlocks.
        // Recoil is always applied for local shots, and camera shake follows IsLinked.
        SpawnShot(cubeHit, anyHit, sameTeamHit, brickNormalHit, firepoint, direction, distanceToHit, true, IsLinked, hitCube);

        bool damageSent = false;
        // Only cubes on an enemy machine take damage; team hits, misses and non-cube hits take the
        // miss path below.
        if (cubeHit && !sameTeamHit)
        {
            Vector3 cubePosition = GridConversion.GetWorldPositionOf(hitCube.dmj, hitMachineId, Lookup);
            // hitOffset is the impact point relative to the hit cube's world position; the record
            // stores it with the start and end points.
            Vector3 hitOffset = brickEndPoint - cubePosition;
            int damage = CalculateDamage(cubePosition, hitCube);

            if (damage > 0)
            {
                DamageResult damageResult = damageDistributor.SpreadDamageResult(hitMachineId, hitCube, damage, Stats.DamageRatioPassedToChasis, Lookup);
                List<ObjectConnection> hitResults = new List<ObjectConnection>();
                damageDistributor.CreateHitResults(hitMachineId, damageResult, ref hitResults, Lookup);

                MovingPointRecord record = new MovingPointRecord(firepoint, brickEndPoint, hitOffset, ownerId, GetInitialLocalPosition(), hitResults, MachineCatalog.GetElapsedSeconds());
                FireWeaponCommand fireCommand = container.__n477f1acd9d8e95cafd85730e<FireWeaponCommand>();
                fireCommand.SetArgument(record);
                fireCommand.Execute();
                damageSent = true;
            }
        }

        // A cube hit whose damage works out to zero or less also reaches the miss path.
        if (!damageSent)
        {
            FireMissCommand missCommand = container.__n0fc375d9febbf5c20432b075<FireMissCommand>(new object[] { brickEndPoint, anyHit, this, ownerId, sameTeamHit });
            missCommand.Execute();
        }

        // Fire callbacks run on every shot, hit or miss.
        InvokeFireCallbacks(ownerId);
    }

    /// <summary>
    /// Gives full damage within maxDamageDistance, minDamage beyond minDamageDistance and a
    /// cosine-shaped blend in between. Example with a range of 50 to 80, minDamage 1 and
    /// DamageInflicted 100: at distance 65, progress is 0.5 and Sin(pi/2 + pi/2) is 0. The ratio is
    /// then 0.5, so damage is Ceil(1 + 0.5 * 99) = 51.
    /// </summary>
    int CalculateDamage(Vector3 hitCubePosition, Cube hitCube)
    {
        // The distance is taken between the points that the hit cube's grid location maps to on
        // this weapon's own machine and on the hit machine. Comparing squared distances avoids a
        // square root in the two outer cases.
        Vector3 ownPosition = GridConversion.GetWorldPositionOf(hitCube.dmj, SlotIndex, Lookup);
        float sqrDistance = (hitCubePosition - ownPosition).sqrMagnitude;

        if (sqrDistance < maxDamageDistance * maxDamageDistance)
        {
            return Stats.DamageInflicted;
        }

        if (sqrDistance > minDamageDistance * minDamageDistance)
        {
            return minDamage;
        }

        float distance = Mathf.Sqrt(sqrDistance);
        float progress = (distance - maxDamageDistance) / (minDamageDistance - maxDamageDistance);
        float falloff = Mathf.Sin(1.5707964f + 3.1415927f * progress);
        // Maps the sine's range of -1 to 1 onto 0 to 1: progress 0 gives ratio 1 and full damage,
        // and progress 1 gives ratio 0 and minDamage.
        float ratio = (falloff + 1f) * 0.5f;
        return Mathf.CeilToInt(minDamage + ratio * (Stats.DamageInflicted - minDamage));
    }

    /// <summary>
    /// Wraps TraceShot and adds the team check. Returns whether a ray hit anything; on a miss it
    /// sets the end point to full projectile range along the shot.
    /// </summary>
    bool TraceProjectilePath(int robotId, Vector3 origin, Vector3 shot, ref Byte3 gridLocation, ref Vector3 brickEndPoint, ref Vector3 brickNormalHit, out bool cubeHit, out bool sameTeamHit, ref int hitMachineId)
    {
        bool successfulRayCast = false;

        cubeHit = false;
        sameTeamHit = false;

        if (TraceShot(origin, shot, ref gridLocation, ref brickEndPoint, ref brickNormalHit, ref hitMachineId, out cubeHit))
        {
            // sameTeamHit is set when Lookup.erm gives the same value for the hit machine and for
            // this weapon's slot; only cube hits are checked.
            if (cubeHit && Lookup.erm(hitMachineId) == Lookup.erm(SlotIndex))
            {
                sameTeamHit = true;
            }
            successfulRayCast = true;
        }
        else
        {
            // TraceShot can return false after its primary cast hit a non-cube collider, leaving
            // that hit point in brickEndPoint; this line resets it to full range.
            brickEndPoint = Stats.ProjectileRange * shot.normalized + origin;
        }

        return successfulRayCast;
    }

    void onGameObjectInstantiated(GameObject go)
    {
        // New pooled instances start inactive; SpawnShot and DamageBrickEffect activate them when
        // they are used.
        go.SetActive(false);
        AutoRecycleBehaviour autoRecycle = go.AddComponent<AutoRecycleBehaviour>();
        autoRecycle.SetPool(Pool);
    }

    void onParticleEffectInstantiated(GameObject go)
    {
        go.SetActive(false);
        AutoRecycleBehaviour autoRecycle = go.AddComponent<AutoRecycleBehaviour>();
        autoRecycle.SetPool(Pool);
    }

    void onGrayScaleEffectInstantiated(GameObject go)
    {
        go.SetActive(false);
        DisableAfterTime disableTimer = go.AddComponent<DisableAfterTime>();
        disableTimer.life = 2f;
        AutoRecycleBehaviour autoRecycle = go.AddComponent<AutoRecycleBehaviour>();
        // The gray-scale effect disables itself after two seconds and recycles with a pool
        // argument of 1, the same 1 used when it is preallocated and fetched.
        autoRecycle.SetPool(Pool, 1);
    }

    /// <summary>
    /// Picks the impact effect. A team or self block gives impactSelfPrefab unless IsSuppressed, a
    /// cube hit gives a successful-impact prefab, and any other hit gives impactPrefab. A miss
    /// leaves objProxy unchanged, so SpawnShot spawns no impact effect.
    /// </summary>
    void DetermineImpactProxyResource(bool endPointOccludedByBrickOrProp, bool endPointOccludedBySelf, bool selfBlocked, ref GameObject objProxy, Cube hitObj)
    {
        if (selfBlocked == false)
        {
            if (endPointOccludedByBrickOrProp == true)
            {
                bool hasBeenHit = false;
                // A cube whose dmg is above zero gets the shields variant of the impact prefab.
                if (hitObj != null && hitObj.dmg > 0)
                {
                    hasBeenHit = true;
                }

                if (UsesAltMuzzle)
                {
                    objProxy = hasBeenHit ? successfulImpactShieldsPrefabE : successfulImpactPrefabE;
                }
                else
                {
                    objProxy = hasBeenHit ? successfulImpactShieldsPrefab : successfulImpactPrefab;
                }
            }
            else if (endPointOccludedBySelf == true)
            {
                objProxy = impactPrefab;
            }
        }
        else if (!IsSuppressed)
        {
            objProxy = impactSelfPrefab;
        }
    }

    internal void SpawnShot(bool endPointOccludedByBrickOrProp, bool anyHit, bool onlyOwnerBlocks, Vector3 brickNormalHit, Vector3 firePoint, Vector3 direction, float distanceToHit, bool applyRecoil, bool shakeCamera, Cube hitObj)
    {
        // The impact effect and the projectile's end point are placed along direction at
        // distanceToHit, not at the raw raycast point.
        Vector3 particlePosition = firePoint + direction.normalized * distanceToHit;

        Quaternion brickRotation = Quaternion.LookRotation(brickNormalHit);

        GameObject impactProxyObject = null;

        DetermineImpactProxyResource(endPointOccludedByBrickOrProp, anyHit, onlyOwnerBlocks, ref impactProxyObject, hitObj);

        if (impactProxyObject != null)
        {
            GameObject particleEffect = Pool.Use(impactProxyObject, (Action<Component>)null, onParticleEffectInstantiated);
            particleEffect.SetActive(true);
            particleEffect.transform.position = particlePosition;
            particleEffect.transform.rotation = brickRotation;
            particleEffect.particleSystem.Play(true);
        }

        DamageBrickEffect(endPointOccludedByBrickOrProp, onlyOwnerBlocks, particlePosition, hitObj);

        // Only a cube hit that is not a team block counts toward the cooldown tick, and the
        // current target is set only while the weapon is cooling down.
        TickCooldown(endPointOccludedByBrickOrProp && !onlyOwnerBlocks);

        if (IsCoolingDown())
        {
            SetCurrentTarget(hitObj);
        }

        GameObject projectile = null;
        if (UsesAltMuzzle)
        {
            projectile = Pool.Use(projectilePrefabE, (Action<Component>)null, onGameObjectInstantiated);
        }
        else
        {
            projectile = Pool.Use(projectilePrefab, (Action<Component>)null, onGameObjectInstantiated);
        }

        projectile.SetActive(true);
        InstantProjectile instantProjectile = projectile.GetComponent<InstantProjectile>(); 
        instantProjectile.Fire(firePoint, particlePosition, maxDamageDistance, Stats.ProjectileSpeed);

        if (applyRecoil)
        {
            base.ApplyRecoil();
        }

        if (shakeCamera)
        {
            base.ShakeCamera();
        }

        SpawnMuzzleFlash(Effects.MuzzleFlashLocation, Quaternion.identity);

        PlayFiringSound();
    }

    internal override void Tick()
    {
        base.Tick();
        UpdateLinkedFire();
    }

    void UpdateLinkedFire()
    {
        // Checked every tick while fire is held or the weapon is armed. When Group's check for
        // this weapon passes, the armed flag is cleared and a DelegatingCommand for this weapon
        // executes.
        if (GetInput().Fire || IsArmed)
        {
            if (Group != null && Group.__n51f1cf41151d0baef5e916c9(this))
            {
                IsArmed = false;
                DelegatingCommand command = container.__n0fc375d9febbf5c20432b075<DelegatingCommand>(new object[] { this });
                command.Execute();
            }
        }
    }

    void PlayFiringSound()
    {
        Fabric.EventManager.Instance.PostEvent(Effects.AudioFire, Fabric.EventAction.PlaySound, null, WeaponTransform.gameObject);
    }

    void DamageBrickEffect(bool endPointOccludedByBrickOrProp, bool onlyOwnerBlocks, Vector3 particlePosition, Cube hitObject)
    {
        // A gray-scale effect spawns at the impact point on every shot. The sound is chosen in
        // this order: a team or self block first, then a cube hit (shield or plain, with the
        // feedback variant when linked), otherwise a miss.
        GameObject impact = Pool.Use(ResourceStrings.DecodeString(-1506084036), 1, (Action<Component>)null, onGrayScaleEffectInstantiated);
        impact.SetActive(true);
        impact.transform.position = particlePosition;

        if (onlyOwnerBlocks == true)
        {
            Fabric.EventManager.Instance.PostEvent(Effects.AudioImpactSelf, Fabric.EventAction.PlaySound, null, impact);
        }
        else if (endPointOccludedByBrickOrProp == true)
        {
            bool hasBeenHit = false;
            if (hitObject != null)
            {
                if (hitObject.dmg > 0)
                {
                    hasBeenHit = true;
                }
            }

            if (hasBeenHit)
            {
                Fabric.EventManager.Instance.PostEvent(IsLinked == false ? Effects.AudioImpactElectroplate : Effects.AudioImpactFeedbackElectroplate, Fabric.EventAction.PlaySound, null, impact);
            }
            else
            {
                Fabric.EventManager.Instance.PostEvent(IsLinked == false ? Effects.AudioImpactCube : Effects.AudioImpactPlayerCube, Fabric.EventAction.PlaySound, null, impact);
            }
        }
        else
        {
            Fabric.EventManager.Instance.PostEvent(Effects.AudioImpactMiss, Fabric.EventAction.PlaySound, null, impact);
        }
    }

    bool TraceShot(Vector3 firePoint, Vector3 shot, ref Byte3 gridLocation, ref Vector3 brickEndPoint, ref Vector3 brickNormalHit, ref int hitMachineId, out bool cubeHit)
    {
        // Defaults assume a miss, with the end point at full range and the normal facing back
        // along the shot; only real hits overwrite them.
        brickEndPoint = firePoint + shot.normalized * Stats.ProjectileRange;
        brickNormalHit = -shot;

        bool successfulHit = Physics.Raycast(firePoint, shot, out raycastHit, Stats.ProjectileRange, PrimaryLayerMask());
        if (successfulHit)
        {
            brickEndPoint = raycastHit.point;

            // Cube resolution runs only when the hit collider's layer is in CubeLayerMask;
            // BeamHitResolver.mvb then fills gridLocation and hitMachineId.
            if ((1 << raycastHit.collider.gameObject.layer & CubeLayerMask()) != 0)
            {
                cubeHit = BeamHitResolver.mvb(raycastHit.collider.transform, raycastHit.point, firePoint, shot, Stats.ProjectileRange, Lookup, new Byte3?(GetInitialLocalPosition()), ref gridLocation, out hitMachineId);
            }
            else
            {
                cubeHit = false;
            }

            // When the primary hit is not a cube, a second cast with the secondary mask decides
            // the result. If that cast misses, the method returns false while brickEndPoint still
            // holds the primary hit point.
            if (!cubeHit)
            {
                successfulHit = Physics.Raycast(firePoint, shot, out raycastHit, Stats.ProjectileRange, SecondaryLayerMask());
                if (successfulHit)
                {
                    brickEndPoint = raycastHit.point;
                }
            }

            if (successfulHit)
            {
                brickNormalHit = raycastHit.normal;
            }
        }
        else
        {
            cubeHit = false;
        }
        
        return successfulHit;
    }
}
