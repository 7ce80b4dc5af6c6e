/*
 * Collects, in a static list shared by every instance, each distinct bay id that is current when
 * the registered iterator runs on a world switch. It then reports the list's size through
 * Telemetry.TrackCoinsCollected.
 */
using System.Collections;
using System.Collections.Generic;
using Svelto.IoC;

public sealed class GargeSlotsUsedTracker : InjectableBehaviour
{
    private static List<uint> _gargesSlotsUsed = new List<uint>();

    IDispatchWorldSwitching _worldSwitching;
    [Inject]
    internal IDispatchWorldSwitching WorldSwitching { private get { return _worldSwitching; } set { _worldSwitching = value; } }

    FrameworkEvents _garageMediator;
    [Inject]
    internal FrameworkEvents GarageMediator { private get { return _garageMediator; } set { _garageMediator = value; } }
    public void OnDependenciesInjected()
    {
        // Calling TellServerGarageSlot only creates the iterator; its body, including the read of
        // the current bay id, runs only when the iterator is enumerated.
        WorldSwitching.OnWorldIsSwitching.Add(TellServerGarageSlot());
    }

    IEnumerator TellServerGarageSlot()
    {
        if (_gargesSlotsUsed.Contains(GarageMediator.CurrentGarageSlotId) == false)
        {
            _gargesSlotsUsed.Add(GarageMediator.CurrentGarageSlotId);
        }

        Telemetry.TrackCoinsCollected(_gargesSlotsUsed.Count);

        yield break;
    }
}
