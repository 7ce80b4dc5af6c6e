/*
 * Builds serial task collections that load asset bundles through AssetBundleService, and a level
 * after its bundle. The single shared instance remembers bundle and level names whose load
 * succeeded, so later calls do not queue them again. Building a collection loads nothing until the
 * caller runs it.
 */
using System;
using UnityEngine;
using Svelto.ServiceLayer;
using Svelto.Tasks;
using System.Collections.Generic;
using Fabric;

	public sealed class AssetBundleManager 
	{
	HashSet<string> _jiggleAssetsLoaded;
	HashSet<string> _assetsLoaded;
	readonly IServiceRequestFactory _service;
	/// <summary>
	/// The constructor is private, so Instance is the only way to reach the manager.
	/// </summary>
	static readonly AssetBundleManager instance = new AssetBundleManager();
	
	AssetBundleManager()
		{
		_jiggleAssetsLoaded = new HashSet<string>();
		_assetsLoaded = new HashSet<string>();
		_service = new ServiceRelationRegistry();
		}

	public static AssetBundleManager Instance
		{
		get
			{
			return instance;
			}
		}

	/// <summary>
	/// Queues five bundle groups in the order of these calls; the collection runs them one after
	/// another.
	/// </summary>
	public SerialTaskCollection SetupAssetToLoad(Action<ServiceBehaviour> onFailed)
		{
		var tasks = new SerialTaskCollection();

		SetupFxAssetToLoad(ref tasks, onFailed);
		SetupMusicsAssetToLoad(ref tasks, onFailed);
		SetupCubesAssetToLoad(ref tasks, onFailed);
		SetupMaterialsAssetToLoad(ref tasks, onFailed);
		SetupIsolatedAssetToLoad(ref tasks, onFailed);
		
		return tasks;
		}

	void SetupFxAssetToLoad(ref SerialTaskCollection tasks, Action<ServiceBehaviour> onFailed)
		{
		AssetToLoadStep(ref tasks, ResourceStrings.DecodeString(-1506115256), onFailed, false);
		}

	void SetupMusicsAssetToLoad(ref SerialTaskCollection tasks, Action<ServiceBehaviour> onFailed)
		{
		AssetToLoadStep(ref tasks, "Musics_Ogg", onFailed, true);
		}
	
	void SetupMaterialsAssetToLoad(ref SerialTaskCollection tasks, Action<ServiceBehaviour> onFailed)
		{
		AssetToLoadStep(ref tasks, ResourceStrings.DecodeString(-1506115325), onFailed, true);
		}
	
	void SetupCubesAssetToLoad(ref SerialTaskCollection tasks, Action<ServiceBehaviour> onFailed)
		{
		AssetToLoadStep(ref tasks, ResourceStrings.DecodeString(-1506115077), onFailed, true);
		}
	
	void SetupIsolatedAssetToLoad(ref SerialTaskCollection tasks, Action<ServiceBehaviour> onFailed)
		{
		AssetToLoadStep(ref tasks, ResourceStrings.DecodeString(-1506115115), onFailed, true);
		}

	void AssetToLoadStep(ref SerialTaskCollection tasks, string name, Action<ServiceBehaviour> onFailed, bool tryToLoadSplitBundle)
		{
		// The folder above Application.dataPath, e.g. /game/App_Data becomes /game.
		var dataPath = Application.dataPath.Remove(Application.dataPath.LastIndexOf('/'));

		List<AssetData> list = null;

		// With a split bundle the names come from an XML AssetData list under that folder;
		// otherwise name is the only bundle.
		if (tryToLoadSplitBundle)
			list = Serialization.Utilities.ReadObjectFromFile<List<AssetData>>(dataPath + ResourceStrings.DecodeString(-1506115123) + name, Serialization.SerializationType.XML, Serialization.CompressionType.None);
		else
		{
			list = new List<AssetData>();
			list.Add( new AssetData() { assetName = name } );
		}
		
		for (int i = 0; i < list.Count; i++)
			{
			// Copied to a per-iteration local so each callback records its own bundle name.
			var temp = list[i];
			
			Action<AssetBundle> assetLoaded = (da) => _assetsLoaded.Add(temp.assetName);
			
			if (_assetsLoaded.Contains(temp.assetName) == true)
				continue;
			
			// A successful load adds the name to _assetsLoaded; failure goes to onFailed.
			var assetToLoadTask = _service.Create<AssetBundleService, string>(dataPath + ResourceStrings.DecodeString(-1506115123) + temp.assetName + ResourceStrings.DecodeString(-1506115144)).
						SetAnswer(new ServiceAnswer<AssetBundle>(assetLoaded, onFailed)) as ITask;
			
			tasks.Add(assetToLoadTask);
			}
		}
	
	/// <summary>
	/// On the first request for a level, optionally queues its external bundles, then the level
	/// bundle, then a LoadLevelTask; after the level bundle has loaded, later calls queue only the
	/// LoadLevelTask.
	/// </summary>
	public SerialTaskCollection SetupLevelToLoad(string name, Action<ServiceBehaviour> onFailed, Action onPrefabsLoaded, bool loadExternalBundles)
		{
		var tasks = new SerialTaskCollection();

		Action<AssetBundle> assetLoaded = (ab) => {
            _jiggleAssetsLoaded.Add(name);
		} ;

        if (_jiggleAssetsLoaded.Contains(name) == false)
        {
			var dataPath = Application.dataPath.Remove(Application.dataPath.LastIndexOf('/'));

            // External bundles use the split-list path, with the level name plus a suffix as the
            // list name.
            if (loadExternalBundles)
			    AssetToLoadStep(ref tasks, name + ResourceStrings.DecodeString(-1506115159), onFailed, true);

			var assetToLoadTask = _service.Create<AssetBundleService, string>(dataPath + ResourceStrings.DecodeString(-1506115123) + name + ResourceStrings.DecodeString(-1506115144)).
						SetAnswer(new ServiceAnswer<AssetBundle>(assetLoaded, onFailed)) as ITask;
			
			tasks.Add(assetToLoadTask);

			// onPrefabsLoaded is attached to completion of the level bundle task.
			if (onPrefabsLoaded != null)
				assetToLoadTask.OnComplete((b) => onPrefabsLoaded());

			tasks.Add(new LoadLevelTask(name));
		}
		else
		{
			tasks.Add(new LoadLevelTask(name));
		}
		
		return tasks;
        }
	}
