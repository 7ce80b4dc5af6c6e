/*
 * Registers each loading-screen prefab with the injected GameObjectFactory under the prefab's own
 * name, passing this object as well, once dependencies are injected.
 */
using Svelto.Context;
using Svelto.IoC;
using UnityEngine;

public sealed class LoadingScreenSelector : MonoBehaviour, InjectableBehaviour
{
	public GameObject[] loadingScreens;

	private GameObjectFactory _gameObjectFactory;

	[Inject]
	internal GameObjectFactory GameObjectFactory
	{
		private get
		{
			return this._gameObjectFactory;
		}
		set
		{
			this._gameObjectFactory = value;
		}
	}

	public void OnDependenciesInjected()
	{
		foreach (GameObject go in loadingScreens)
		{
			GameObjectFactory.AddPrefab(go, go.name, gameObject);
		}
	}
}
