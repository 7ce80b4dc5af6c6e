/*
 * Darkens damaged non-chassis cubes in proportion to their health. Notifications from
 * PartHealthEvents and CubeEvents carry a player id, and the code looks up that player's machine
 * through GroupRegistry.eqn. Local notifications use ObjectRegistry directly. Each subscription
 * made in OnDependenciesInjected is removed in OnFrameworkDestroyed.
 */
using System;
using System.Runtime.CompilerServices;
using Svelto.Context;
using Svelto.DataStructures;
using Svelto.IoC;
internal sealed class PartHealthController : InjectableBehaviour, IWaitForFrameworkDestruction
{
	[Inject]
	internal ConnectivityNotifier PartHealthEvents
	{
		private get;
		set;
	}

	[Inject]
	internal ContactStore CubeEvents
	{
		private get;
		set;
	}

	[Inject]
	internal GameStateService GroupRegistry
	{
		private get;
		set;
	}

	[Inject]
	internal CubeEventHub ObjectRegistry
	{
		private get;
		set;
	}

	public void OnDependenciesInjected()
	{
		PartHealthEvents.dif(OnPartsHealthChanged);
		PartHealthEvents.dih(OnLocalPartsHealthChanged);
		CubeEvents.bls(OnPartsHealthChanged);
		CubeEvents.blu(OnPartsHealthChanged);
	}

	void OnPartsHealthChanged(int senderId, int playerId, FasterList<Cube> cubes)
	{
		CubeEventHub machine;
		machine = GroupRegistry.eqn(playerId);
		ApplyHealthDarkening(machine, cubes);
	}

	void ApplyHealthDarkening(CubeEventHub machine, FasterList<Cube> cubes)
	{
		int index;
		Cube cube;
		UnityEngine.GameObject cubeObject;
		float health;
		index = 0;
		while (index < cubes.Count)
		{
			cube = cubes[index];
			// Chassis cubes are skipped and keep their current shade.
			if (cube.GetData().category != CubeCategory.Chassis)
			{
				cubeObject = machine.__n2283779fe611e7c0292da3bc(cube.dmj);
				// Health is dmd over dme, and any value below 1 is capped at 0.2. For example,
				// 90/100 gives 0.9, which becomes 0.2, while 10/100 stays at 0.1.
				health = (float)cube.dmd / (float)cube.dme;
				if (health < 1f)
				{
					health = System.Math.Min(health, 0.2f);
				}
				cubeObject.GetComponent<MachinePartDarkener>().SetHealth(health);
			}
			index = index + 1;
		}
	}

	void OnLocalPartsHealthChanged(int playerId, FasterList<Cube> cubes)
	{
		ApplyHealthDarkening(ObjectRegistry, cubes);
	}

	public void OnFrameworkDestroyed()
	{
		// These removals mirror the subscriptions above, so no handler outlives the framework.
		PartHealthEvents.dig(OnPartsHealthChanged);
		PartHealthEvents.dii(OnLocalPartsHealthChanged);
		CubeEvents.blt(OnPartsHealthChanged);
		CubeEvents.blv(OnPartsHealthChanged);
	}
}
