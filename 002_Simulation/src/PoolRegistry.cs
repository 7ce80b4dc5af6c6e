using System.Collections.Generic;

internal sealed class PoolRegistry
{
    public Dictionary<int, ObjectPool<PoolEntry>> PrimaryPools = new Dictionary<int, ObjectPool<PoolEntry>>();
    public Dictionary<int, ObjectPool<SecondaryPoolEntry>> SecondaryPools = new Dictionary<int, ObjectPool<SecondaryPoolEntry>>();

    /// <summary>
    /// Registering an id again keeps its existing pools. The primary pool starts with one entry
    /// built from the anchors given at first registration.
    /// </summary>
    public void Register(int id, List<CubeAnchor> anchors)
    {
        if (!PrimaryPools.ContainsKey(id))
        {
            // 20 is the starting size given to each pool.
            ObjectPool<PoolEntry> pool = new ObjectPool<PoolEntry>(20);
            pool.Push(new PoolEntry(anchors, null));
            PrimaryPools.Add(id, pool);
        }

        if (!SecondaryPools.ContainsKey(id))
        {
            SecondaryPools.Add(id, new ObjectPool<SecondaryPoolEntry>(20));
        }
    }

    public void Unregister(int id)
    {
        if (PrimaryPools.ContainsKey(id))
        {
            PrimaryPools.Remove(id);
        }

        if (SecondaryPools.ContainsKey(id))
        {
            SecondaryPools.Remove(id);
        }
    }

    /// <summary>
    /// Returns null for an id that was never registered or has been unregistered; callers must
    /// check.
    /// </summary>
    public ObjectPool<PoolEntry> GetPrimaryPool(int id)
    {
        if (PrimaryPools.ContainsKey(id))
        {
            return PrimaryPools[id];
        }

        return null;
    }

    public ObjectPool<SecondaryPoolEntry> GetSecondaryPool(int id)
    {
        if (SecondaryPools.ContainsKey(id))
        {
            return SecondaryPools[id];
        }

        return null;
    }
}
