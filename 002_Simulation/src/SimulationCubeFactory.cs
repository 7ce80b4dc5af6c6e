/*
 * A simulation cube factory with two build paths: a positioned one through SpawnCube, and an
 * unplaced one through CreateCubeObject with both flags false and a default Byte3.
 */
using UnityEngine;

sealed class SimulationCubeFactory : CubeFactoryBase, ICubeFactory, ISimulationCubeFactory
{
    public SimulationCubeFactory()
    {
    }

    public GameObject   BuildCube(CubeTypeID cubeTypeID, Vector3 position, Quaternion rotation)
    {
        return SpawnCube(cubeTypeID, false, position, rotation);
    }

    public GameObject   BuildCube(CubeTypeID cubeTypeID)
    {
        return base.CreateCubeObject(cubeTypeID, false, false, new Byte3());
    }
}
