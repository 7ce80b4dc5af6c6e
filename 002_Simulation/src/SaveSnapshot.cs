/*
 * Plain holder for a saved flag, a uint-to-uint counter map and a uint array.
 */
using System.Collections.Generic;

internal sealed class SaveSnapshot {
    public bool IsSaved;
    public Dictionary<uint, uint> Counters;
    public uint[] Values;
}
