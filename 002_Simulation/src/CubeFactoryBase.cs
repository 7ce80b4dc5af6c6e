/*
 * Builds cube GameObjects from catalog prefabs, for either the editor or the simulation. Each
 * object is parented under the scene root and gets a CubeInstance plus a CubeHealthEffects with
 * its initial health.
 */
using Svelto.Context;
using Svelto.IoC;
using UnityEngine;

internal abstract class CubeFactoryBase
{
	[Inject]
	internal ICubeCatalog CubeCatalog { get; set; }

	[Inject]
	internal GameObjectFactory GameObjectFactory { get; set; }

	[Inject]
	internal CubeTypeService HealthLookup { get; set; }

	protected GameObject SpawnCube(CubeTypeID cubeType, bool forEditor, Vector3 position, Quaternion rotation)
	{
		// The grid cell is derived from the world position. It is used both to build the object
		// and to name it as type ID, separator, grid position.
		Byte3 gridPosition = (Byte3)GridConversion.ToGridPosition(position);
		GameObject cubeObject = CreateCubeObject(cubeType, forEditor, false, gridPosition);
		cubeObject.transform.position = position;
		cubeObject.transform.rotation = rotation;
		cubeObject.name = cubeType.ID.ToString() + ResourceStrings.DecodeString(-1506108081) + gridPosition.ToString();
		return cubeObject;
	}

	protected virtual GameObject CreateCubeObject(CubeTypeID cubeType, bool forEditor, bool instantiateDirectly, Byte3 gridPosition)
	{
		CubeTypeData typeData = CubeCatalog.CubeTypeDataOf(cubeType);
		CubeInstance component = typeData.prefab.GetComponent<CubeInstance>();
		// When instantiateDirectly is false, the object comes from GameObjectFactory.Build;
		// SpawnCube always takes that path.
		GameObject cubeObject = ((!instantiateDirectly) ? GameObjectFactory.Build(forEditor ? component.editorCube : component.simulationCube) : (Object.Instantiate(forEditor ? component.editorCube : component.simulationCube) as GameObject));
		cubeObject.transform.parent = SceneRoot.GetInstance().GetRoot();
		CubeInstance cubeInstance = cubeObject.AddComponent<CubeInstance>();
		cubeInstance.Init(component);
		CubeHealthEffects cubeHealthEffects = cubeObject.GetComponent<CubeHealthEffects>();
		// A CubeHealthEffects already on the copied prefab is reused, and one is added only when
		// absent, so no duplicate is created.
		if (cubeHealthEffects == null)
		{
			cubeHealthEffects = cubeObject.AddComponent<CubeHealthEffects>();
		}
		cubeHealthEffects.initialHealth = HealthLookup.GetCubeIntAttributeA(typeData.cubeData.cubeType);
		return cubeObject;
	}
}
