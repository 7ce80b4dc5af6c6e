using System.Collections.Generic;
using UnityEngine;

sealed class MachineUpdaterRegistry
{
    Dictionary<int, IMachineUpdater> machine;

    public MachineUpdaterRegistry()
	{
        machine = new Dictionary<int, IMachineUpdater>();
    }

    public bool Contains(int iNetworkIdentity)
	{
        return machine.ContainsKey(iNetworkIdentity);
    }

    /// <summary>
    /// Registering an existing id replaces the previous updater.
    /// </summary>
    public void Register(int iNetworkIdentity, IMachineUpdater mc)
	{
        if (!machine.ContainsKey(iNetworkIdentity))
		{
            machine.Add(iNetworkIdentity, mc);
        }
        else
		{
            machine[iNetworkIdentity] = mc;
        }
    }

    public void Unregister(int iNetworkIdentity)
	{
        if (machine.ContainsKey(iNetworkIdentity))
		{
            machine.Remove(iNetworkIdentity);    
		}
    }

    /// <summary>
    /// Returns null for an unknown id.
    /// </summary>
    public IMachineUpdater Get(int iNetworkIdentity)
	{
        if (machine.ContainsKey(iNetworkIdentity))
		{
            return machine[iNetworkIdentity];    
        }

        return null;
    }

    void VisualsTick()
	{
		foreach (KeyValuePair<int, IMachineUpdater> pair in machine)
            pair.Value.Tick(Time.deltaTime);
	}
    
    void PhysicsTick()
	{
		foreach (KeyValuePair<int, IMachineUpdater> pair in machine)
			pair.Value.FixedTick(Time.deltaTime);
    }
}
