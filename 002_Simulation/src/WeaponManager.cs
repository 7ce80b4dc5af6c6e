/*
 * Tracks the weapons, aiming raycast and fire timing under one weapon root, and feeds crosshair
 * views. SetWeaponRoot gathers those components and then notifies ready listeners. HasValidTarget,
 * GetWeaponType and the charge queries read what it collected, and the charge and overheat queries
 * need a FireTimingMonoBehaviour on the root. UpdateControllers pushes charge, fire and hit state
 * to every registered crosshair, and notifies fired listeners only when a shot was fired.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Svelto.IoC;
using UnityEngine;

internal sealed class WeaponManager
{
    private List<CrosshairView> _controllers = new List<CrosshairView>();
    private List<BaseWeapon> _weapons = new List<BaseWeapon>();
    private GameObject _weaponRoot;
    private WeaponRaycast _raycast;
    private FireTiming _fireTiming;
    /// <summary>
    /// Both event fields start with an empty delegate, so they can be invoked with no listeners
    /// attached.
    /// </summary>
    private Action _onReady = delegate { };
    private Action<bool> _onFired = delegate { };
    private GameStateService _network;
    private AimZoomController _input;

    /// <summary>
    /// Listener changes lock on this instance through Synchronized, so concurrent adds and removes
    /// do not lose updates.
    /// </summary>
    [MethodImpl(MethodImplOptions.Synchronized)]
    public void AddReadyListener(Action listener)
    {
        _onReady += listener;
    }

    [MethodImpl(MethodImplOptions.Synchronized)]
    public void RemoveReadyListener(Action listener)
    {
        _onReady -= listener;
    }

    [MethodImpl(MethodImplOptions.Synchronized)]
    public void AddFiredListener(Action<bool> listener)
    {
        _onFired += listener;
    }

    [MethodImpl(MethodImplOptions.Synchronized)]
    public void RemoveFiredListener(Action<bool> listener)
    {
        _onFired -= listener;
    }

    [Inject]
    public GameStateService Network
    {
        private get { return _network; }
        set { _network = value; }
    }

    [Inject]
    public AimZoomController Input
    {
        private get { return _input; }
        set { _input = value; }
    }

    public void SetWeaponRoot(GameObject root)
    {
        _weaponRoot = root;
        _weapons = new List<BaseWeapon>(_weaponRoot.GetComponentsInChildren<BaseWeapon>());
        _raycast = _weaponRoot.GetComponentInChildren<WeaponRaycast>();
        FireTimingMonoBehaviour timing = _weaponRoot.GetComponent<FireTimingMonoBehaviour>();
        if (timing != null)
        {
            _fireTiming = timing.fireTiming;
        }
        // Ready listeners run after the weapon list, raycast and timing are in place, so they can
        // query them.
        _onReady();
    }

    public void ClearRaycast(GameObject root)
    {
        _raycast = null;
    }

    public void AddController(CrosshairView controller)
    {
        _controllers.Add(controller);
    }

    public void RemoveController(CrosshairView controller)
    {
        _controllers.Remove(controller);
    }

    public void UpdateControllers(float charge, bool fired, bool hit)
    {
        foreach (CrosshairView controller in _controllers)
        {
            controller.SetCharge(charge);
            controller.SetFired(fired);
            controller.SetHit(hit);
        }
        if (fired)
        {
            _onFired(hit);
        }
    }

    /// <summary>
    /// True only when the raycast hit a collider with a parent Rigidbody, every weapon can reach
    /// the hit point, and the owning player, looked up from the body's parent object, is not the
    /// local player.
    /// </summary>
    public bool HasValidTarget()
    {
        if (_raycast != null && _raycast.hitSomething)
        {
            Rigidbody body = GameObjectUtils.FindParentRigidbody(_raycast.targetCollider.transform);
            bool hasBody = body != null;
            if (hasBody && !AnyWeaponOutOfRange())
            {
                int playerId = Network.GetPlayerId(body.transform.parent.gameObject);
                return !Network.IsLocalPlayer(playerId);
            }
        }
        return false;
    }

    /// <summary>
    /// Also prunes destroyed weapons; after a removal the index is stepped back, so the next entry
    /// is not skipped.
    /// </summary>
    private bool AnyWeaponOutOfRange()
    {
        for (int i = 0; i < _weapons.Count; i++)
        {
            BaseWeapon weapon = _weapons[i];
            if (weapon == null)
            {
                _weapons.RemoveAt(i--);
            }
            else if ((_raycast.targetPoint - weapon.transform.position).sqrMagnitude > weapon.WeaponStats.ProjectileRange * weapon.WeaponStats.ProjectileRange)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Decided by the first weapon only; an empty list or an unmatched type yields
    /// InstantProjectile.
    /// </summary>
    public WeaponKind GetWeaponType()
    {
        if (_weapons.Count == 0)
        {
            return WeaponKind.InstantProjectile;
        }
        if (_weapons[0] is InstantProjectileWeapon)
        {
            return WeaponKind.InstantProjectile;
        }
        if (_weapons[0] is PlasmaCannon)
        {
            return WeaponKind.Plasma;
        }
        if (_weapons[0] is RailGun)
        {
            return WeaponKind.Rail;
        }
        if (_weapons[0] is Simulation.NanoBeam)
        {
            return WeaponKind.NanoBeam;
        }
        return WeaponKind.InstantProjectile;
    }

    public float GetChargeLevel()
    {
        return _fireTiming.GetChargeLevel();
    }

    public int GetOverheatLimit()
    {
        return _fireTiming.GetOverheatLimit();
    }

    public int GetWeaponCount()
    {
        return _weapons.Count;
    }

    public bool IsCharged()
    {
        return _fireTiming.GetChargeLevel() > 0f;
    }

    public bool IsAvailable()
    {
        return Input.IsAiming();
    }
}
