/*
 * Pairs a tier array with a uint-to-uint map, both stored as passed to the constructor.
 */
using System.Collections.Generic;

sealed class TierLookupData
{
    public uint[] Tiers;

    public Dictionary<uint, uint> RoomMap;

    public TierLookupData(uint[] tiers, Dictionary<uint, uint> roomMap)
    {
        Tiers = tiers;

        RoomMap = roomMap;
    }
}
