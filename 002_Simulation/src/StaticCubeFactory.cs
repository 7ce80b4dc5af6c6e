/*
 * Builds cube game objects through the CubeFactoryBase helpers: placed static cubes, plain cubes
 * with a default Byte3 argument, and dummy preview cubes with DestroyOnDummyCube parts removed.
 */
using UnityEngine;

internal sealed class StaticCubeFactory : CubeFactoryBase, ICubeFactory, IEditorCubeFactory
{
	public UnityEngine.GameObject BuildStaticCube( CubeTypeID cubeID, Vector3 position, Quaternion rotation )
	{
		GameObject go = SpawnCube(cubeID, true, position, rotation);
		
		return go;
	}

	public UnityEngine.GameObject BuildCube(CubeTypeID cubeTypeID)
	{
		return base.CreateCubeObject(cubeTypeID, true, false, default(Byte3));
	}

	public UnityEngine.GameObject BuildDummyCube(CubeTypeID cubeTypeID, bool hideAll)
	{
		GameObject go = base.CreateCubeObject(cubeTypeID, true, true, default(Byte3));
		PreviewCube(go, hideAll);

		return go;
	}

	void PreviewCube(GameObject go, bool hideAll)
	{
		DestroyOnDummyCube[] scripts = go.GetComponentsInChildren<DestroyOnDummyCube>();
		foreach (DestroyOnDummyCube it in scripts)
		{
			// With hideAll false every DestroyOnDummyCube object is destroyed; with hideAll true
			// only those flagged alwaysHide are.
			if (!hideAll || it.alwaysHide)
				Object.Destroy(it.gameObject);
		}
	}
}
