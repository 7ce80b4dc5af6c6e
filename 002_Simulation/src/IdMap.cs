/*
 * Holds a uint-to-uint dictionary, keeping the instance it was given.
 */
using System.Collections.Generic;

internal sealed class IdMap
{
    internal Dictionary<uint, uint> entries;

    public IdMap(Dictionary<uint, uint> entries)
    {
        this.entries = entries;
    }
}
