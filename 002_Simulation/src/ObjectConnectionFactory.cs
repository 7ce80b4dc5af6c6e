/// <summary>
/// Builds an ObjectConnection for the cube at a location on a machine. On an intact tile, damage is
/// health plus armour minus remaining health, for example 100 + 20 - 70 = 50, and destroyed means
/// remainingHealth is 0; a destroyed tile gets 0 and false.
/// </summary>
internal static class ObjectConnectionFactory
{
	internal static ObjectConnection Create(int machineId, Byte3 location, int remainingHealth, GameStateService gameStateService)
	{
		CubeEventHub eventHub = gameStateService.GetCubeEventHub(machineId);
		PlacedMachine placedMachine = eventHub.GetPlacedMachine(location);
		ObjectConnection connection = new ObjectConnection();
		connection.machineId = machineId;
		connection.location = location;
		if (!placedMachine.GetTile().IsDestroyed())
		{
			connection.damage = placedMachine.GetTile().health + placedMachine.GetTile().armour - remainingHealth;
			connection.destroyed = remainingHealth == 0;
		}
		else
		{
			connection.damage = 0;
			connection.destroyed = false;
		}
		return connection;
	}
}
