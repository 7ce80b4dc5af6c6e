/*
 * Turns lists of ObjectConnection hits into per-machine DamageResult entries. Each batch method
 * walks the connections and skips machines that GameStateService does not report as registered. It
 * computes a result through either the damage distributor or the contact notifier, then merges it
 * into the caller's dictionary keyed by machine id.
 */
using System;
using System.Collections.Generic;
using Svelto.IoC;

internal sealed class ShipBatchLoader
{
	[Inject]
	internal CubeDamageDistributor damageDistributor { private get; set; }

	[Inject]
	internal ContactNotifier contactNotifier { private get; set; }

	[Inject]
	internal GameStateService gameStateService { private get; set; }

	public void ApplyDistributedDamage(Dictionary<int, DamageResult> results, float damageFactor, int shooterId, List<ObjectConnection> connections)
	{
		foreach (ObjectConnection connection in connections)
		{
			// An exception from one connection is swallowed so the remaining connections are still
			// processed; the results dictionary keeps whatever was added before the throw.
			try
			{
				if (gameStateService.IsMachineRegistered(connection.machineId))
				{
					CollectDistributedDamage(connection, ref results, damageFactor, shooterId);
				}
			}
			catch (Exception)
			{
			}
		}
	}

	public void ApplyContactDamage(Dictionary<int, DamageResult> results, float damageFactor, int shooterId, List<ObjectConnection> connections)
	{
		foreach (ObjectConnection connection in connections)
		{
			try
			{
				if (gameStateService.IsMachineRegistered(connection.machineId))
				{
					CollectContactDamage(connection, ref results, damageFactor, shooterId);
				}
			}
			catch (Exception)
			{
			}
		}
	}

	private void CollectDistributedDamage(ObjectConnection connection, ref Dictionary<int, DamageResult> results, float damageFactor, int shooterId)
	{
		CubeEventHub eventHub = gameStateService.GetCubeEventHub(connection.machineId);
		PlacedMachine placedMachine = eventHub.GetPlacedMachine(connection.location);
		// Distributed damage skips tiles that are already destroyed; contact damage below has no
		// such check and only skips null results.
		if (!placedMachine.GetTile().IsDestroyed())
		{
			DamageResult result = damageDistributor.DistributeDamage(connection.machineId, placedMachine.GetTile(), connection.damage, connection.destroyed, damageFactor, shooterId);
			AddResult(results, connection.machineId, result);
		}
	}

	private void CollectContactDamage(ObjectConnection connection, ref Dictionary<int, DamageResult> results, float damageFactor, int shooterId)
	{
		CubeEventHub eventHub = gameStateService.GetCubeEventHub(connection.machineId);
		PlacedMachine placedMachine = eventHub.GetPlacedMachine(connection.location);
		DamageResult result = contactNotifier.ComputeContactDamage(connection.machineId, placedMachine.GetTile(), connection.damage, connection.destroyed, damageFactor, shooterId);
		if (result != null)
		{
			AddResult(results, connection.machineId, result);
		}
	}

	/// <summary>
	/// The first result for a machine is stored as is; later ones are merged into its damagedCubes.
	/// A cube already present there has the new damage added to its stored damage.
	/// </summary>
	private static void AddResult(Dictionary<int, DamageResult> results, int machineId, DamageResult result)
	{
		// The stored first result is the object the first call returned, so later merges change
		// its damagedCubes in place.
		if (!results.ContainsKey(machineId))
		{
			results.Add(machineId, result);
			return;
		}
		foreach (KeyValuePair<Cube, int> damagedCube in result.damagedCubes)
		{
			// Example: a stored {A: 10} merged with {A: 5, B: 3} gives {A: 15, B: 3}.
			if (results[machineId].damagedCubes.ContainsKey(damagedCube.Key))
				results[machineId].damagedCubes[damagedCube.Key] += damagedCube.Value;
			else
				results[machineId].damagedCubes.Add(damagedCube.Key, damagedCube.Value);
		}
	}
}
