/*
 * Keeps owned and used counts per cube type, loaded from a service request. Whenever a count
 * changes, it reports the available amount (owned minus used, floored at zero) to listeners.
 * Counts are fetched when dependencies are injected and again on each Load. Every successful load
 * replaces the owned counts, resets all used counts to zero, notifies listeners, then runs and
 * clears the queued load callbacks. The query and update methods index the dictionaries directly,
 * so they need a completed load first.
 */
using System;
using System.Collections.Generic;
using Svelto.IoC;
using Svelto.ServiceLayer;
using UnityEngine;

internal sealed class CubeStockTracker : CubeDepotStorage, InjectableBehaviour
{
    Action onLoaded = delegate { };

    Dictionary<uint, uint> ownedCounts;

    Dictionary<uint, uint> usedCounts;

    Action<CubeTypeID, uint> onCountChanged = delegate { };

    public void AddCountChangedListener(Action<CubeTypeID, uint> listener)
    {
        onCountChanged += listener;
    }

    public void RemoveCountChangedListener(Action<CubeTypeID, uint> listener)
    {
        onCountChanged -= listener;
    }

    [Inject]
    public IServiceRequestFactory ServiceRequestFactory { private get; set; }

    public void AddLoadedCallback(Action callback)
    {
        // Once counts exist, the callback runs at once; before that, it waits for OnCountsLoaded.
        if (ownedCounts != null)
        {
            callback();
        }
        else
        {
            onLoaded += callback;
        }
    }

    public void OnDependenciesInjected()
    {
        IServiceRequest request = ServiceRequestFactory.Create<afa>().SetAnswer(new ServiceAnswer<Dictionary<uint, uint>>(OnCountsLoaded, OnLoadFailed));
        request.Execute();
    }

    public void ReturnCubesAndReload(IEnumerable<Cube> cubes, Action onReloaded)
    {
        foreach (Cube cube in cubes)
        {
            // Each returned cube lowers its type's used count and notifies listeners before Load
            // fetches the counts again and queues onReloaded.
            ReturnCube(cube.GetData().cubeType);
        }

        Load(onReloaded);
    }

    public void Load(Action onReloaded = null)
    {
        if (onReloaded != null)
        {
            onLoaded += onReloaded;
        }

        IServiceRequest request = ServiceRequestFactory.Create<afa>().SetAnswer(new ServiceAnswer<Dictionary<uint, uint>>(OnCountsLoaded, OnLoadFailed));
        request.Execute();
    }

    private void OnLoadFailed(ServiceBehaviour behaviour)
    {
        ErrorWindow.ShowStandardErrorWindow(behaviour);
    }

    private void OnCountsLoaded(Dictionary<uint, uint> counts)
    {
        ownedCounts = counts;
        // Copies the keys so every owned type has a used entry, then zeroes each one.
        usedCounts = new Dictionary<uint, uint>(counts);
        foreach (KeyValuePair<uint, uint> pair in counts)
        {
            usedCounts[pair.Key] = 0u;
        }

        foreach (KeyValuePair<uint, uint> pair in ownedCounts)
        {
            // Listeners get the owned value, which equals the available count because used was
            // just reset to zero.
            onCountChanged(new CubeTypeID(pair.Key), pair.Value);
        }

        onLoaded();
        // Resetting the chain makes each queued callback fire for one load only.
        onLoaded = delegate { };
    }

    public uint GetAvailableCount(CubeTypeID cubeType)
    {
        uint available = 0u;
        if (HasCube(cubeType))
        {
            uint owned = ownedCounts[cubeType.ID];
            uint used = usedCounts[cubeType.ID];
            // Example: owned 5 and used 7 give 0 instead of wrapping around in unsigned
            // subtraction.
            available = owned > used ? owned - used : 0u;
        }

        return available;
    }

    public uint GetUsedCount(CubeTypeID cubeType)
    {
        uint used;
        if (HasCube(cubeType))
        {
            used = usedCounts[cubeType.ID];
        }
        else
        {
            used = 0u;
        }

        return used;
    }

    public void AddUsed(CubeTypeID cubeType, uint amount)
    {
        ChangeUsedCount(cubeType, (int)amount);
    }

    public void MarkUsed(CubeTypeID cubeType)
    {
        AddUsed(cubeType, 1u);
    }

    public void ReturnCube(CubeTypeID cubeType)
    {
        ChangeUsedCount(cubeType, -1);
    }

    public void AddCubes(CubeTypeID cubeType, uint amount)
    {
        if (ownedCounts.ContainsKey(cubeType.ID))
        {
            // Adding to a known type keeps its used count, so available rises by exactly the
            // amount added.
            ownedCounts[cubeType.ID] = ownedCounts[cubeType.ID] + amount;
        }
        else
        {
            ownedCounts.Add(cubeType.ID, amount);
            usedCounts.Add(cubeType.ID, 0u);
        }

        onCountChanged(cubeType, GetAvailableCount(cubeType));
    }

    public void SetCubeCount(CubeTypeID cubeType, uint amount)
    {
        // Overwrites the owned count but keeps any existing used count.
        ownedCounts[cubeType.ID] = amount;
        if (!usedCounts.ContainsKey(cubeType.ID))
        {
            usedCounts[cubeType.ID] = 0u;
        }

        onCountChanged(cubeType, GetAvailableCount(cubeType));
    }

    private void ChangeUsedCount(CubeTypeID cubeType, int delta)
    {
        // The indexer throws for a type with no used entry, which means a type not in the loaded
        // or added counts.
        int used = (int)usedCounts[cubeType.ID];
        used += delta;
        // The clamp keeps the count non-negative. For example, used 0 with delta -1 gives -1,
        // which Mathf.Clamp raises to 0 by its lower-bound check. Any non-negative value passes
        // through unchanged.
        usedCounts[cubeType.ID] = (uint)Mathf.Clamp(used, 0, used);
        onCountChanged(cubeType, GetAvailableCount(cubeType));
    }

    public bool HasCube(CubeTypeID cubeType)
    {
        if (ownedCounts.ContainsKey(cubeType.ID))
        {
            return true;
        }

        return false;
    }
}
