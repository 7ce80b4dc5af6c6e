/*
 * Tracks placed driving seat cubes through CubeRegistry add and remove callbacks, which are
 * registered in OnFrameworkInitialized and dropped in OnFrameworkDestroyed. The first cube in the
 * list is the one GetSeatTransform and GetFirstSeat use, and null entries are pruned before each
 * read.
 */
using System;
using Svelto.DataStructures;
using UnityEngine;
using Svelto.ECS;

internal sealed class DrivingSeatTracker : Svelto.Context.IWaitForFrameworkDestruction, Svelto.Context.IWaitForFrameworkInitialization
{
    private readonly System.Collections.Generic.List<Cube> drivingSeatNodes = new System.Collections.Generic.List<Cube>();

    [Svelto.IoC.Inject]
    internal CubeEventHub CubeRegistry { private get; set; }

    public void OnFrameworkInitialized()
    {
        CubeRegistry.__n2fc2085468fb7951adcdf9a9(new Action<Byte3, PlacedMachine>(OnCubeNodeAdded));
        CubeRegistry.__n206cf23104fd04d5cb7e6dea(new Action<Byte3, PlacedMachine>(OnCubeNodeRemoved));

        // Runs after the callbacks are registered, so seats that already have a view when the
        // framework starts are also tracked.
        CheckCubeNodesInFilter();
    }

    public void OnFrameworkDestroyed()
    {
        // New delegates built from the same methods compare equal to the ones registered, so they
        // name the same handlers.
        CubeRegistry.__n83f9d64fe0d4b9f378dc18b3(new Action<Byte3, PlacedMachine>(OnCubeNodeAdded));
        CubeRegistry.__n4a057d0891363ac9c2fcedd7(new Action<Byte3, PlacedMachine>(OnCubeNodeRemoved));
    }

    /// <summary>
    /// Returns transform from the potentially currently selected driving seat, or null if one
    /// could not be found.
    /// </summary>
    public UnityEngine.Transform GetSeatTransform()
    {
        drivingSeatNodes.RemoveAll(IsNullNode);

        // Returns null when the list is empty or the registry has nothing for the first seat's
        // dmj; the lookup runs again for the return value.
        if (drivingSeatNodes.Count > 0 && CubeRegistry.__n2283779fe611e7c0292da3bc(drivingSeatNodes[0].dmj) != null)
        {
            return CubeRegistry.__n2283779fe611e7c0292da3bc(drivingSeatNodes[0].dmj).transform;
        }

        return null;
    }

    public Cube GetFirstSeat()
    {
        drivingSeatNodes.RemoveAll(IsNullNode);

        if (drivingSeatNodes.Count > 0)
            return drivingSeatNodes[0];

        return null;
    }

    void OnCubeNodeAdded(Byte3 position, PlacedMachine cubeNode)
    {
        CubeTypeID cubeTypeId = cubeNode.GetTile().GetData().cubeType;

        if (cubeTypeId == CubeTypeID.DrivingSeatCubeID)
        {
            drivingSeatNodes.Add(cubeNode.GetTile());
        }
    }

    void OnCubeNodeRemoved(Byte3 position, PlacedMachine cubeNode)
    {
        CubeTypeID cubeTypeId = cubeNode.GetTile().GetData().cubeType;

        // Only a seat that is in the list is removed, and List.Remove drops just its first
        // occurrence.
        if (cubeTypeId == CubeTypeID.DrivingSeatCubeID 
            && drivingSeatNodes.Contains(cubeNode.GetTile()))
        {
            drivingSeatNodes.Remove(cubeNode.GetTile());
        }
    }

    void CheckCubeNodesInFilter()
    {
        System.Collections.Generic.ICollection<PlacedMachine> availableCubeNodes = CubeRegistry.__n78908f70e8476e6f903df144();

        foreach (PlacedMachine cubeNode in availableCubeNodes)
        {
            if (cubeNode.GetView() != null)
                OnCubeNodeAdded(cubeNode.GetGridPosition(), cubeNode);
        }
    }

    static bool IsNullNode(Cube node)
    {
        return node == null;
    }
}
