/*
 * Keeps the isConnected flag on each connected cube's CubeColorUpdater in step with the current
 * mode. Entering build or driving mode from a driving seat cube sets _isEditMode, adds or removes
 * the connection-system listeners, and reapplies the flag to the connected cubes: false in build
 * mode, true in driving mode. Each grid move reapplies the flag the same way, and framework
 * destruction drops the connection listeners and mode registrations.
 */
using Svelto.Context;
using Svelto.DataStructures;
using Svelto.IoC;
using UnityEngine;

internal sealed class CubeConnectionColorizer : InjectableBehaviour, IWaitForFrameworkDestruction
{
    /// <summary>
    /// Set true on entering build mode and false on entering driving mode, in both cases from a
    /// driving seat cube; OnMoved reads it to pick which flag value to write.
    /// </summary>
    bool _isEditMode;

    public CubeConnectionColorizer()
    {
    }

    [Inject] internal CubeConnectionSystem ConnectedCubes  { private get; set; }
    [Inject] internal CubeEventHub         CubeViews       { private get; set; }
    [Inject] internal GridMoveCoordinator  UpdateScheduler { private get; set; }

    public void OnDependenciesInjected()
    {
        CubeViews.RegisterForEnterBuildMode(OnEnterBuildMode);
        CubeViews.RegisterForEnterDrivingMode(OnEnterDrivingMode);

        UpdateScheduler.AddMovedListener(OnMoved);
    }

    void OnMoved()
    {
        if (_isEditMode)
        {
            UpdateCuopcakeColor(ConnectedCubes.GetConnectedCubes());
        }
        else
        {
            MarkConnected(ConnectedCubes.GetConnectedCubes());
        }
    }

    /// <summary>
    /// Writes false into isConnected on each listed cube's root object; cubes whose root object is
    /// not found are skipped, but a found object without a CubeColorUpdater would throw on the
    /// field write.
    /// </summary>
    void UpdateCuopcakeColor(FasterList<Cube> fasterList)
    {
        for (int i = 0; i < fasterList.Count; i++)
        {
            var cupCake = CubeViews.GetContraptionRootGameObject(fasterList[i].instanceId);
            if (cupCake != null)
            {
                cupCake.GetComponent<CubeColorUpdater>().isConnected = false;
            }
        }
    }

    void MarkConnected(FasterList<Cube> fasterList)
    {
        for (int i = 0; i < fasterList.Count; i++)
        {
            var cupCake = CubeViews.GetContraptionRootGameObject(fasterList[i].instanceId);
            if (cupCake != null)
            {
                cupCake.GetComponent<CubeColorUpdater>().isConnected = true;
            }
        }
    }
    
    void OnEnterBuildMode(Byte3 position, PlacedMachine contraption)
    {
        // Only a driving seat cube switches the mode; any other cube leaves the subscriptions and
        // flags untouched.
        if (contraption.GetTile().GetData().cubeType == CubeTypeID.DrivingSeatCubeID)
        {
            _isEditMode = true;
            // While in edit mode, removals run MarkConnected and changes run UpdateCuopcakeColor;
            // the whole current list is then set to false at once.
            ConnectedCubes.AddConnectionsRemovedListener(MarkConnected);
            ConnectedCubes.AddConnectionsChangedListener(UpdateCuopcakeColor);

            UpdateCuopcakeColor(ConnectedCubes.GetConnectedCubes());
        }
    }

    void OnEnterDrivingMode(Byte3 position, PlacedMachine contraption)
    {
        if (contraption.GetTile().GetData().cubeType == CubeTypeID.DrivingSeatCubeID)
        {
            _isEditMode = false;
            ConnectedCubes.RemoveConnectionsRemovedListener(MarkConnected);
            ConnectedCubes.RemoveConnectionsChangedListener(UpdateCuopcakeColor);

            MarkConnected(ConnectedCubes.GetConnectedCubes());
        }
    }

    public void OnFrameworkDestroyed()
    {
        ConnectedCubes.RemoveConnectionsRemovedListener(MarkConnected);
        ConnectedCubes.RemoveConnectionsChangedListener(UpdateCuopcakeColor);

        CubeViews.RemoveForEnterBuildMode(OnEnterBuildMode);
        CubeViews.RemoveForEnterDrivingMode(OnEnterDrivingMode);
    }
}
