/*
 * Tracks spawn points per room and which slot indices in each room are occupied. A room must be
 * registered before its slots are marked. Occupancy changes only through MarkOccupied and
 * MarkFree; handing out an index marks nothing.
 */
using System.Collections.Generic;
using Svelto.IoC;

sealed class SpawnPointRegistry
{
    [Inject]
    public GameStateService Network { private get; set; }


    public void RegisterSpawnPoints(int room, SpawningPoint[] spawningPoints)
    {
        // Both maps get the room together, and Dictionary.Add throws ArgumentException if the room
        // is already registered.
        _spawningPointsMap.Add(room, spawningPoints);
        _playerIdsToSpawningPoint.Add(room, new HashSet<uint>());
    }

    public SpawningPoint GetSpawnPoint(uint slotNum, int room)
    {
        // The uint slot and int Length are both widened to long, so any slot past the array gives
        // null instead of throwing.
        if (_spawningPointsMap.ContainsKey(room) && _spawningPointsMap[room].Length > slotNum)
        {
            return _spawningPointsMap[room][slotNum];
        }

        return null;
    }

    public uint FindFreeSpawnIndex(int room, bool megabotSpawn)
    {
        //First look for a free spawn point of the requested kind
        SpawningPoint[] potentialSpawnPoints = _spawningPointsMap.ContainsKey(room) ? _spawningPointsMap[room] : null;

        if (_spawningPointsMap.ContainsKey(room))
        {
            for (uint i = 0; i < potentialSpawnPoints.Length; ++i)
            {
                // With slots 0 and 1 taken, slot 2 normal and slot 3 megabot, a megabot request
                // returns 3 and a normal request returns 2.
                if (!IsSpawnPointTaken(i, room) && potentialSpawnPoints[i].megabotSpawnPoint == megabotSpawn)
                {
                    return i;
                }
            }
        }

        //Otherwise just return the first available
        if (_spawningPointsMap.ContainsKey(room))
        {
            for (uint i = 0; i < potentialSpawnPoints.Length; ++i)
            {
                if (!IsSpawnPointTaken(i, room))
                {
                    return i;
                }
            }
        }

        // Also returned for an unknown room or a full one, so 0 does not prove that slot 0 is
        // free.
        return 0;
    }

    public void MarkOccupied(uint slotNum, int room)
    {
        // Throws if the room was never registered.
        _playerIdsToSpawningPoint[room].Add(slotNum);
    }

    public void MarkFree(uint slotNum, int room)
    {
        // Removing an unmarked slot does nothing, but an unregistered room throws
        // KeyNotFoundException.
        _playerIdsToSpawningPoint[room].Remove(slotNum);
    }

    public void ClearOccupancy()
    {
        // Empties the per-room sets but keeps them, so the rooms stay usable without registering again.
        foreach (HashSet<uint> occupied in _playerIdsToSpawningPoint.Values)
        {
            occupied.Clear();
        }
    }

    private bool IsSpawnPointTaken(uint slotNum, int room)
    {
        return _playerIdsToSpawningPoint.ContainsKey(room) && _playerIdsToSpawningPoint[room].Contains(slotNum);
    }

    private Dictionary<int, SpawningPoint[]> _spawningPointsMap = new Dictionary<int, SpawningPoint[]>();
    private Dictionary<int, HashSet<uint>> _playerIdsToSpawningPoint = new Dictionary<int, HashSet<uint>>();
}
