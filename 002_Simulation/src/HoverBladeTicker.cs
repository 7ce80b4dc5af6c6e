/*
 * Keeps the diminishing-returns scale of hover blades in step with how many of them are active.
 */
using System.Collections.Generic;
using Framework.Tick;
using UnityEngine;

internal sealed class HoverBladeTicker : ITickable
{
	private int activeBladeCount;

	private List<CubeHoverBlade> hoverBlades = new List<CubeHoverBlade>();

	private static global::System.Predicate<CubeHoverBlade> isDestroyedPredicate;

	/// <summary>
	/// Adds itself to the ticker only when the root has at least one blade.
	/// </summary>
	public void Register(GameObject root, ITicker ticker)
	{
		CubeHoverBlade[] componentsInChildren = root.GetComponentsInChildren<CubeHoverBlade>();
		if (componentsInChildren.Length != 0)
		{
			hoverBlades.AddRange(componentsInChildren);
			ticker.Add(this);
		}
	}

	public void Tick(float deltaMilliSec)
	{
		if (isDestroyedPredicate == null)
		{
			isDestroyedPredicate = IsDestroyed;
		}
		// Destroyed blades compare equal to null in Unity and are dropped before counting.
		hoverBlades.RemoveAll(isDestroyedPredicate);
		int num = 0;
		for (int i = 0; i < hoverBlades.Count; i++)
		{
			CubeHoverBlade cubeHoverBlade = hoverBlades[i];
			if (cubeHoverBlade.gameObject.activeSelf)
			{
				num++;
			}
		}
		// Rescaling runs only when the active count changes. activeBladeCount starts at 0, so the
		// first tick with any active blade triggers it. Example: with three active blades,
		// disabling one gives a count of 2, and each remaining active blade recalculates with 2.
		if (activeBladeCount != num)
		{
			UpdateActiveBladeCount(num);
		}
	}

	private void UpdateActiveBladeCount(int bladeCount)
	{
		activeBladeCount = bladeCount;
		for (int i = 0; i < hoverBlades.Count; i++)
		{
			CubeHoverBlade cubeHoverBlade = hoverBlades[i];
			if (cubeHoverBlade.gameObject.activeSelf)
			{
				cubeHoverBlade.diminishingReturns.CalculateDiminishingReturnsScale(bladeCount);
			}
		}
	}

	private static bool IsDestroyed(CubeHoverBlade blade)
	{
		return blade == null;
	}
}
