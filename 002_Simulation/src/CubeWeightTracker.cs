/*
 * Reports a cube weight to listeners. OnDependenciesInjected subscribes OnCubesChanged to the
 * injected notifier through did, and OnFrameworkDestroyed removes it through die. On each change
 * where PlanetStates.epn(ownerId) holds and ern(entityId) does not, the per-cube float attribute
 * is summed, rounded up and sent to every count listener as an int.
 */
using Svelto.Context;
using Svelto.DataStructures;
using System;
using Svelto.IoC;

internal sealed class CubeWeightTracker : InjectableBehaviour, IWaitForFrameworkDestruction {
    [Inject]
    internal ConnectivityNotifier EntityDatabase { private get; set; }

    [Inject]
    internal GameStateService PlanetStates { private get; set; }

    [Inject]
    internal CubeTypeService CubeData { private get; set; }

    private Action<int> countChanged;

    public CubeWeightTracker()
    {
        // Starting with an empty lambda keeps countChanged non-null, so it can be invoked without
        // a check even when nobody listens.
        this.countChanged = a => {};
    }

    public void OnDependenciesInjected()
    {
        this.EntityDatabase.did(new Action<int, int, FasterList<Cube>, bool>(this.OnCubesChanged));
    }

    public void OnFrameworkDestroyed()
    {
        this.EntityDatabase.die(new Action<int, int, FasterList<Cube>, bool>(this.OnCubesChanged));
    }

    public void AddCountListener(Action<int> a)
    {
        lock (this) {
            this.countChanged += a;
        }
    }

    public void RemoveCountListener(Action<int> a)
    {
        lock (this) {
            this.countChanged -= a;
        }
    }

    private void OnCubesChanged(int ownerId, int entityId, FasterList<Cube> cubes, bool flag)
    {
        if (this.PlanetStates.epn(ownerId) && !this.PlanetStates.ern(entityId)) {
            uint num = this.CalculateWeight(cubes);
            this.countChanged((int)num);
        }
    }

    private uint CalculateWeight(FasterList<Cube> a)
    {
        float num = 0f;
        for (int i = 0; i < a.Count; i++) {
            Cube cube = a[i];
            num += this.CubeData.GetCubeFloatAttributeC(cube.GetData().cubeType);
        }
        // Rounds the float sum up: attributes 1.2 and 0.5 give 1.7, returned as 2. An empty list
        // gives 0.
        return (uint)Math.Ceiling((double)num);
    }
}
