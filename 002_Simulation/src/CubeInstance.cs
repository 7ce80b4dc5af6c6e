using UnityEngine;

/// <summary>
/// Sits on a cube type's prefab and on each cube built from it: the editor and simulation prefabs
/// to build, and the physical values the cube's model takes. Init copies them from the prefab's
/// instance onto a newly built cube.
/// </summary>
public sealed class CubeInstance : MonoBehaviour
{
    public GameObject editorCube;
    public GameObject simulationCube;
    public float mass = 5f;
    public float drag;
    public float angularDrag = 0.04f;
    public Vector3 comOffset;

    public void Init(CubeInstance prefab)
    {
        editorCube = prefab.editorCube;
        simulationCube = prefab.simulationCube;
        mass = prefab.mass;
        drag = prefab.drag;
        angularDrag = prefab.angularDrag;
        comOffset = prefab.comOffset;
    }
}
