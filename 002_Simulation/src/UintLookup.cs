/*
 * Holds a uint-to-uint map that the constructor creates empty.
 */
using System.Collections.Generic;

internal sealed class UintLookup {
    public Dictionary<uint, uint> ItemIdMap;

    public UintLookup() {
        this.ItemIdMap = new Dictionary<uint, uint>();
    }
}
