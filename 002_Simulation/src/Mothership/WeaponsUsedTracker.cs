/*
 * Each time the world switches, records one named telemetry count for the current weapon category
 * with the current robot tier, but only in multiplayer game modes. OnDependenciesInjected adds the
 * Switching enumerator to the world-switch list. The enumerator does its work when it is first
 * advanced and then ends.
 */
using System.Collections;
using Svelto.IoC;

namespace Mothership
{
    public sealed class WeaponsUsedTracker : InjectableBehaviour
    {
        IDispatchWorldSwitching _dispatchWorldSwitching;
        [Inject]
        internal IDispatchWorldSwitching WorldSwitching
        {
            private get { return _dispatchWorldSwitching; }
            set { _dispatchWorldSwitching = value; }
        }
        GunService _gunService;
        [Inject]
        internal GunService WeaponCategories
        {
            private get { return _gunService; }
            set { _gunService = value; }
        }
        IRobotTier _robotTier;
        [Inject]
        internal IRobotTier RobotTiers
        {
            private get { return _robotTier; }
            set { _robotTier = value; }
        }
        public void OnDependenciesInjected()
        {
            WorldSwitching.OnWorldIsSwitching.Add(Switching());
        }
        IEnumerator Switching()
        {
            if (ConfigFlags.IsCurrentGameModeMultiplayer())
            {
                WeaponCategory weapon = WeaponCategories.GetCurrentWeaponCategory();
                // The category's enum name becomes the name of the count.
                Telemetry.TrackNamedCount(weapon.ToString(), RobotTiers.currentTier);
            }
            yield break;
        }
    }
}
