/*
 * Marks cubes that cannot coexist with a megabot cube, meaning a cube whose type has both
 * attribute A and attribute B. While one is present, each cube with attribute C is flagged on its
 * CubeColorUpdater and collected. Removing the megabot rescans with the flag off, which clears the
 * list and the flags. Lock stops removals of ordinary cubes from shrinking the list until Reset
 * empties it and unlocks.
 */
using System.Collections.Generic;
using Svelto.DataStructures;

internal sealed class IncompatibleCubeTracker : InjectableBehaviour
{
    private bool hasMegabotCube;
    private bool isLocked;

    /// <summary>
    /// Holds marked cubes only while hasMegabotCube is true; RefreshIncompatibleCubes rebuilds it
    /// from scratch.
    /// </summary>
    private FasterList<Cube> incompatibleCubes = new FasterList<Cube>();

    [Svelto.IoC.Inject]
    public CubeEventHub CubeEvents
    {
        private get;
        set;
    }

    [Svelto.IoC.Inject]
    public CubeTypeService CubeTypes
    {
        private get;
        set;
    }

    public void OnDependenciesInjected()
    {
        CubeEvents.AddCubeAddedListener(delegate(Byte3 position, PlacedMachine cube)
        {
            // A new megabot triggers a full rescan. A new attribute-C cube is marked only if a
            // megabot is already present.
            if (IsMegabotCube(cube) == true)
            {
                hasMegabotCube = true;
                RefreshIncompatibleCubes();
            }
            else if (hasMegabotCube == true && CubeTypes.GetCubeBoolAttributeC(cube.GetTile().GetCubeInfo().cubeType) == true)
            {
                MarkCube(cube.GetTile(), cube.GetTile().GridPosition);
            }
        });

        CubeEvents.AddCubeRemovedListener(OnCubeRemoved);
    }

    private void OnCubeRemoved(Byte3 position, PlacedMachine cube)
    {
        if (IsMegabotCube(cube) == true)
        {
            hasMegabotCube = false;
            RefreshIncompatibleCubes();
        }
        else
        {
            // While locked, removed cubes stay in the list, so cubes removed after Lock remain
            // reported until Reset.
            if (isLocked == false)
            {
                if (incompatibleCubes.Count > 0)
                {
                    incompatibleCubes.Remove(cube.GetTile());
                }
            }
        }
    }

    public bool HasIncompatibleCubes()
    {
        return incompatibleCubes.Count > 0;
    }

    public System.Collections.ObjectModel.ReadOnlyCollection<Cube> GetIncompatibleCubes()
    {
        return incompatibleCubes.AsReadOnly();
    }

    public void Lock()
    {
        isLocked = true;
    }

    public void Reset()
    {
        incompatibleCubes.Clear();
        isLocked = false;
    }

    private bool IsMegabotCube(PlacedMachine cube)
    {
        CubeTypeID cubeTypeId = cube.GetTile().GetCubeInfo().cubeType;

        return CubeTypes.GetCubeBoolAttributeA(cubeTypeId) && CubeTypes.GetCubeBoolAttributeB(cubeTypeId);
    }

    private void RefreshIncompatibleCubes()
    {
        incompatibleCubes.Clear();

        HashSet<Cube> existingCubeObjects = CubeEvents.GetAllCubes();
        foreach (Cube cubeObject in existingCubeObjects)
        {
            if (CubeTypes.GetCubeBoolAttributeC(cubeObject.GetCubeInfo().cubeType) == false)
                continue;

            MarkCube(cubeObject, cubeObject.GridPosition);
        }
    }

    private void MarkCube(Cube cubeObject, Byte3 cubePos)
    {
        UnityEngine.GameObject cubeGameObject = CubeEvents.GetCubeGameObject(cubePos);
        if (cubeGameObject != null)
        {
            // Each found cube object gets the current flag, so a rescan with hasMegabotCube false
            // resets the colour flag on all of them.
            cubeGameObject.GetComponent<CubeColorUpdater>().isIncompatibleWithMegabot = hasMegabotCube;
        }

        if (hasMegabotCube == true)
        {
            incompatibleCubes.Add(cubeObject);
        }
    }
}
