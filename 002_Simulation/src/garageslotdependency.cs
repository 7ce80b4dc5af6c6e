/*
 * Per-bay data that GarageView reads; canBeRewarded toggles the x2 labels, and sunkCubes stays
 * null unless set.
 */
using System.Collections.Generic;

public sealed class GarageSlotDependency
{
    public uint garageSlot;
    public string name;
    public uint robotTier;
    public uint numberCubes;
    public RobotClass roboClass = RobotClass.unknown;
    public bool canBeRewarded;
    public Dictionary<uint, uint> sunkCubes;

    public GarageSlotDependency(uint _garageSlot)
    {
        garageSlot = _garageSlot;
    }
}
