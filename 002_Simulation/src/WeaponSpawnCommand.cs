/*
 * When Inventory.epn returns false for the snapshot's index, looks up a weapon object through
 * Spawner.hxa from the snapshot's Tint and Index. It reads the muzzle position from the weapon
 * controller of the BaseWeapon beneath that object and fires toward the snapshot's End point. Only
 * PlasmaShot controllers produce a projectile.
 */
using System;

using UnityEngine;

using Svelto.IoC;

internal sealed class WeaponSpawnCommand : CommandBase, ICommand
{
    private PlayerStateSnapshot snapshot;
    private GameStateService inventory;
    private IWeaponRegistry spawner;
    public WeaponSpawnCommand()
    {
    }
    [Inject]
    public GameStateService Inventory
    {
        private get
        {
            return this.inventory;
        }
        set
        {
            this.inventory = value;
        }
    }
    [Inject]
    public IWeaponRegistry Spawner
    {
        private get
        {
            return this.spawner;
        }
        set
        {
            this.spawner = value;
        }
    }
    public ICommand SetArgument<T>(T data)
    {
        // SetArgument must be given a PlayerStateSnapshot; an argument of any other type stores
        // null.
        this.snapshot = (object)data as PlayerStateSnapshot;
        return this;
    }
    public void Execute()
    {
        bool isLocal = this.Inventory.epn(this.snapshot.Index);
        if (!isLocal)
        {
            // Exceptions thrown while spawning or firing are logged through Debug.LogException and
            // not rethrown.
            try
            {
                GameObject weaponObject = this.Spawner.hxa(this.snapshot.Tint, this.snapshot.Index);
                if (!this.IsMissing(weaponObject))
                {
                    BaseWeapon weapon = weaponObject.GetComponentInChildren<BaseWeapon>();
                    Vector3 muzzle = weapon.__nd0bd664163c4aab615d3183d().GetMuzzlePosition();
                    // epn is evaluated again for the last argument; inside this branch it returned
                    // false just before.
                    this.FireProjectile(weapon.__nd0bd664163c4aab615d3183d(), muzzle, this.snapshot.End, this.Inventory.epn(this.snapshot.Index));
                }
            }
            catch (Exception exception)
            {
                Debug.LogException(exception);
            }
        }
    }
    private void FireProjectile(WeaponController weapon, Vector3 origin, Vector3 target, bool isLocal)
    {
        // Other controller types are skipped. The first argument is always false, and isLocal
        // fills the last two.
        if (weapon is PlasmaShot)
        {
            ((weapon as PlasmaShot)).SpawnProjectile(false, origin, target, isLocal, isLocal);
        }
    }
    private bool IsMissing(GameObject weaponObject)
    {
        return weaponObject == null;
    }
}
