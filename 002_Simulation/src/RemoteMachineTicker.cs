/*
 * Forwards Update and FixedUpdate, with their delta times, to the IMachineUpdater assigned through
 * updater, which must be set before the first tick. During gizmo drawing it calls hne when that
 * updater is an rt.
 */
using UnityEngine;

public sealed class RemoteMachineTicker : MonoBehaviour
{
    private IMachineUpdater machineUpdater;
    public IMachineUpdater updater
    {
        set
        {
            machineUpdater = value;
        }
    }
    private IMachineUpdater GetUpdater()
    {
        return machineUpdater;
    }
    private void FixedUpdate()
    {
        GetUpdater().FixedTick(Time.fixedDeltaTime);
    }
    private void OnDrawGizmos()
    {
        if (GetUpdater() is rt)
        {
            (GetUpdater() as rt).hne();
        }
    }
    private void Update()
    {
        GetUpdater().Tick(Time.deltaTime);
    }
}
