/*
 * Plain holder for a list of slot dependencies and a uint slotVersion, with no behaviour.
 */
using System.Collections.Generic;
using Svelto.DataStructures;

internal sealed class GarageSlotData2
{
    public List<GarageSlotDependency> slotDependencies;
    public uint slotVersion;
}
