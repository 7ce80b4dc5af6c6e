/*
 * Builds stripped-down simulation copies of cubes. CreateCubeObject looks up the cube type's
 * prefab and instantiates that prefab's simulation object. It gives the copy a new CubeInstance
 * initialised from the prefab's, removes the listed local-only scripts, every collider and every
 * particle system, then parents it under the scene root. The script list comes from a
 * LocalOnlyScriptTypes asset that the constructor loads once, so that asset must exist before any
 * cube is built.
 */
using System;
using UnityEngine;

internal sealed class CubeFactory : CubeFactoryBase, ICubeFactory, INetworkCubeFactory, ISimulationCubeFactory
{
    /// <summary>
    /// Loaded from Resources in the constructor; its localOnlyCubeScripts holds the type names that
    /// RemoveUnnecessaryScripts strips from each built cube.
    /// </summary>
    LocalOnlyScriptTypes localOnlyScripts;

    public CubeFactory()
    {
        localOnlyScripts = (LocalOnlyScriptTypes)Resources.Load(ResourceStrings.DecodeString(-1506141442), typeof(LocalOnlyScriptTypes));
    }

    public GameObject BuildCube(CubeTypeID cubeType, Vector3 localPosition, Quaternion localRotation)
    {
        // Passes false as the second argument and leaves placement to the base class's SpawnCube.
        return SpawnCube(cubeType, false, localPosition, localRotation);
    }

    public GameObject BuildCube(CubeTypeID cubeType)
    {
        // The call is virtual, so it dispatches to the override below. The network name and
        // grid key are unused.
        return CreateCubeObject(cubeType, false, false, default(Byte3));
    }

    protected sealed override GameObject CreateCubeObject(CubeTypeID cubeType, bool useNetworkName, bool useGridKey, Byte3 gridKey)
    {
        CubeTypeData cubeTypeData = CubeCatalog.CubeTypeDataOf(cubeType);

        CubeInstance prefabCubeInstance = cubeTypeData.prefab.GetComponent<CubeInstance>();

        GameObject simulation = GameObjectFactory.Build(prefabCubeInstance.simulationCube);

        CubeInstance simulationCubeInstance = simulation.AddComponent<CubeInstance>();
        simulationCubeInstance.Init(prefabCubeInstance);

        // Unity defers Object.Destroy to the end of the frame, so the stripped components still
        // exist on the returned object during the current frame.
        RemoveUnnecessaryScripts(simulation);
        RemoveColliders(simulation);
        RemoveParticleSystems(simulation);

        simulation.transform.parent = SceneRoot.GetInstance().GetRoot();
        return simulation;
    }

    void RemoveUnnecessaryScripts(GameObject simulation)
    {
        foreach (string localOnlyCubeScript in localOnlyScripts.localOnlyCubeScripts)
        {
            MonoBehaviour[] componentsInChildren = simulation.GetComponentsInChildren<MonoBehaviour>();
            foreach (MonoBehaviour monoBehaviour in componentsInChildren)
            {
                // Matching uses the short type name, so a listed name strips every class with that
                // name whatever its namespace. GetComponentsInChildren without arguments also
                // skips components on inactive children.
                if (monoBehaviour.GetType().Name == localOnlyCubeScript)
                {
                    UnityEngine.Object.Destroy(monoBehaviour);
                }
            }
        }
    }

    void RemoveColliders(GameObject simulation)
    {
        Collider[] componentsInChildren = simulation.GetComponentsInChildren<Collider>();
        foreach (Collider componentsInChild in componentsInChildren)
        {
            UnityEngine.Object.Destroy(componentsInChild);
        }
    }

    void RemoveParticleSystems(GameObject simulation)
    {
        ParticleSystem[] componentsInChildren = simulation.GetComponentsInChildren<ParticleSystem>();
        foreach (ParticleSystem componentsInChild in componentsInChildren)
        {
            UnityEngine.Object.Destroy(componentsInChild);
        }
    }
}
