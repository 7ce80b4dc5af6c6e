/// <summary>
/// Plain holder of one bay's robot name, model, tier, cubes and class.
/// </summary>
public sealed class GarageSlotData
{
    public string name;
    public MachineModel machineModel;
    public uint robotTier;
    public uint numberCubes;
    public RobotClass roboclass;
}
