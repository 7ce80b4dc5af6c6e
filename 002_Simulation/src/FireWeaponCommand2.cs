/*
 * Replays a weapon shot from WeaponFireData. If Grid.eqh accepts the data's axw value, Execute
 * fetches the weapon object from the registry and finds its BaseWeapon and the WeaponBase stored
 * at the grid key. It then calls the shot method that matches the weapon's category. The injected
 * Grid and CubeBuilder must be set, and SetArgument called, before Execute.
 */
using Svelto.IoC;
using UnityEngine;

internal sealed class FireWeaponCommand2
    : CommandBase
    , ICommand
{
    WeaponFireData fireData;
    GameStateService grid;
    IWeaponRegistry cubeBuilder;

    public void Execute()
    {
        if (Grid.eqh(fireData.axw))
        {
            GameObject weaponGameObject = CubeBuilder.hxa(fireData.axx, fireData.axw);

            // WeaponAssignedToPlayer is true only for a null object, so this branch runs only when
            // the registry returned a weapon object.
            if (!WeaponAssignedToPlayer(weaponGameObject))
            {
                BaseWeapon assignedWeapon = weaponGameObject.GetComponentInChildren<BaseWeapon>();
                WeaponBase solution = Grid.eqy(fireData.axw)[fireData.axx.GridKey()];
                Vector3 muzzlePosition = assignedWeapon.__nd0bd664163c4aab615d3183d().GetMuzzlePosition();
                // The aim vector runs from the muzzle to the point axy; for the laser its length
                // is passed as the shot distance.
                Vector3 aim = fireData.axy - muzzlePosition;
                // Categories other than these three fall through and spawn nothing.
                switch (solution.GetCategory())
                {
                case WeaponCategory.LaserCannon:
                    (assignedWeapon.__nd0bd664163c4aab615d3183d() as InstantProjectileHandler).SpawnShot(false, fireData.axz, fireData.aya, Vector3.up, muzzlePosition, aim, aim.magnitude, false, false, null);
                    break;
                case WeaponCategory.PlasmaCannon:
                    (assignedWeapon.__nd0bd664163c4aab615d3183d() as PlasmaShot).SpawnImpactEffects(fireData.axy, fireData.axy, Vector3.up, false, fireData.aya, null);
                    break;
                case WeaponCategory.RailGun:
                    (assignedWeapon.__nd0bd664163c4aab615d3183d() as RailGunShot).hso(false, fireData.axz, fireData.aya, Vector3.up, muzzlePosition, aim, false, false, null);
                    break;
                }
            }
        }
    }

    bool WeaponAssignedToPlayer(GameObject weaponGameObject)
    {
        return weaponGameObject == null;
    }

    #region Injected

    [Inject]
    public GameStateService Grid
    {
        private get
        {
            return grid;
        }
        set
        {
            grid = value;
        }
    }

    [Inject]
    public IWeaponRegistry CubeBuilder
    {
        private get
        {
            return cubeBuilder;
        }
        set
        {
            cubeBuilder = value;
        }
    }

    public ICommand SetArgument<T>(T value)
    {
        // The as cast leaves fireData null if the argument is not a WeaponFireData.
        fireData = value as WeaponFireData;

        return this;
    }

    #endregion
}
