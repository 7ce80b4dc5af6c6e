/*
 * Keeps one foot-placement controller per grid id and drives them from the tick loops. A status
 * listener registered after injection creates the controller for each reported grid.
 * CubeRegistry.epn chooses between a CubeLegsController, which also gets the injected
 * CubeSequencer, and a plain LegController. Tick calls UpdatePlacement on every controller and
 * PhysicsTick calls UpdateTarget. Leg add and update events find the leg's grid by walking to its
 * root object and asking CubeRegistry for the id.
 */
using System.Collections.Generic;
using UnityEngine;
using Framework.Tick;
using Svelto.IoC;
using Simulation;

sealed class CubeLegManager : InjectableBehaviour, IPhysicallyTickable, ITickable
{
    [Inject]
    public StatusBroadcaster EntityProvider { private get; set; }

    [Inject]
    public GameStateService CubeRegistry { private get; set; }

    [Inject]
    public CubeSequencer LegFactory { private get; set; }

    /// <summary>
    /// Keyed by grid id; a second status notification for the same id replaces the existing
    /// controller instead of adding another.
    /// </summary>
    private readonly Dictionary<int, FootPlacementBase> rendererBySimu = new Dictionary<int, FootPlacementBase>();

    public void OnDependenciesInjected()
    {
        // Registered here because the injected properties are only set once dependencies have been
        // injected.
        EntityProvider.AddStatusListener((int gridId, string name, MachineContext data) =>
        {
            if (CubeRegistry.epn(gridId))
            {
                rendererBySimu[gridId] = new CubeLegsController(data.machineObject, LegFactory);
            }
            else
            {
                rendererBySimu[gridId] = new LegController(data.machineObject);
            }
        });
    }

    public void Tick(float deltaTime)
    {
        foreach (var renderer in rendererBySimu)
            renderer.Value.UpdatePlacement(deltaTime);
    }

    public void PhysicsTick(float physicsDeltaTime)
    {
        foreach (var renderer in rendererBySimu)
            renderer.Value.UpdateTarget(physicsDeltaTime);
    }

    public void HandleCubeLegAdded(CubeLeg leg)
    {
        var g = GameObjectUtils.FindRootObject(leg.vdt);
        var gridId = CubeRegistry.epz(g);
        // The indexer throws KeyNotFoundException if no status notification has created a
        // controller for this grid yet.
        rendererBySimu[gridId].AddLeg(leg);
    }

    public void HandleCubeLegUpdate(CubeLeg leg)
    {
        var g = GameObjectUtils.FindRootObject(leg.vdt);
        if (g != null)
        {
            if (CubeRegistry.eqa(g))
            {
                var gridId = CubeRegistry.epz(g);
                // Unlike the add path, a missing controller is tolerated here and the removal is
                // skipped.
                if (rendererBySimu.ContainsKey(gridId))
                    rendererBySimu[gridId].RemoveLeg(leg);
            }
            else
            {
                // When eqa is false, no grid id is looked up, so the leg is removed from every
                // controller.
                OnAllRenderers(leg);
            }
        }
    }

    void OnAllRenderers(CubeLeg leg)
    {
        foreach (var pair in rendererBySimu)
            pair.Value.RemoveLeg(leg);
    }
}
