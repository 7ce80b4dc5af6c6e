/*
 * Resets the cached garage slot at the injected index to a new empty MachineModel, with tier 0 and
 * a cube count of 0.
 */
using Svelto.ServiceLayer;

internal sealed class ResetGarageSlotRequest : IServiceRequest<uint>, IResetGarageSlotRequest, IServiceRequest
{
	private uint hotbarSlot;

	public void Inject(uint hotbarSlot)
	{
		this.hotbarSlot = hotbarSlot;
	}

	public void Execute()
	{
		GarageSlotData garageSlotData = GameDataCache.garageSlots[this.hotbarSlot];
		garageSlotData.machineModel = new MachineModel();
		garageSlotData.robotTier = 0u;
		garageSlotData.numberCubes = 0u;
	}
}
