/*
 * Coroutine that sets a label to the catalog display name of the cube bound to a game object.
 */
using System.Collections;
using System.Collections.Generic;
using Svelto.IoC;
using UnityEngine;

internal sealed class CubeLabelUpdater : CoroutineBase
{
	private GameStateService dataRepository;

	[Inject]
	internal GameStateService DataRepository
	{
		private get
		{
			return dataRepository;
		}
		set
		{
			dataRepository = value;
		}
	}

	public override IEnumerator __n13b5193a16dbb2d18594edde(GameObject target, UILabel label)
	{
		// Polls once per frame until the repository knows the object, with no limit on how long it
		// waits.
		while (!DataRepository.ept(target))
		{
			yield return null;
		}
		int cubeIndex = DataRepository.epz(target);
		string cubeName = DataRepository.epy(cubeIndex);
		string displayName = MachineCatalog.GetDisplayName(cubeName);
		label.text = displayName;
	}
}
