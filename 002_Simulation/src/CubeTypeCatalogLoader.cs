/*
 * Loads cube colour data through a service request and splits it into active and disabled sets
 * keyed by cube type. The answer waits until the cube catalog is ready, then keeps the result. It
 * moves into the disabled set each entry that the catalog marks inactive, or that has no catalog
 * data and fails the special-item check. Until then, every getter reads an empty dictionary.
 */
using System.Collections.Generic;
using Svelto.IoC;
using Svelto.ServiceLayer;

internal sealed class CubeTypeCatalogLoader : CubeTypeProvider
{
    [Inject]
    public IServiceRequestFactory RequestFactory { private get; set; }

    [Inject]
    public ICubeCatalog CubeCatalog { private get; set; }

    [Inject]
    public SpecialItems SpecialItemRules { private get; set; }

    public IServiceRequest CreateLoadRequest()
    {
        // The request is returned without being executed here. Success goes to OnCubesLoaded and
        // failure to OnLoadFailed.
        IServiceRequest request = RequestFactory.Create<CubeColorRequest>().SetAnswer(new ServiceAnswer<Dictionary<CubeTypeID, CubeColorInfo>>(OnCubesLoaded, OnLoadFailed));
        return request;
    }

    public CubeColorInfo GetActiveCube(CubeTypeID cubeType)
    {
        // Gives null for a missing type, which includes a type that was moved to the disabled set.
        if (_activeCubes.ContainsKey(cubeType))
        {
            return _activeCubes[cubeType];
        }

        return null;
    }

    public CubeColorInfo GetDisabledCube(CubeTypeID cubeType)
    {
        if (_disabledCubes.ContainsKey(cubeType))
        {
            return _disabledCubes[cubeType];
        }

        return null;
    }

    public List<CubeColorInfo> GetActiveCubeList()
    {
        // A new list, so callers can change it without touching the stored dictionary.
        return new List<CubeColorInfo>(_activeCubes.Values);
    }

    public List<CubeColorInfo> GetCubesInCategory(CubeCategory category)
    {
        List<CubeColorInfo> cubes = new List<CubeColorInfo>();
        foreach (KeyValuePair<CubeTypeID, CubeColorInfo> pair in _activeCubes)
        {
            CubeTypeData data = CubeCatalog.CubeTypeDataOf(pair.Key);
            // Entries with no catalog data are skipped rather than matched.
            if (data != null && data.cubeData.category == category)
            {
                cubes.Add(pair.Value);
            }
        }

        return cubes;
    }

    private void OnCubesLoaded(Dictionary<CubeTypeID, CubeColorInfo> cubes)
    {
        CubeCatalog.RunWhenCubeCatalogReady(() =>
        {
            // The received dictionary itself is kept, and SeparateDisabledCubes then edits it in
            // place.
            _activeCubes = cubes;
            SeparateDisabledCubes();
        });
    }

    private void OnLoadFailed(ServiceBehaviour behaviour)
    {
        ErrorWindow.ShowStandardErrorWindow(behaviour);
    }

    private void SeparateDisabledCubes()
    {
        _disabledCubes = new Dictionary<CubeTypeID, CubeColorInfo>();
        // Keys are gathered first and removed in a second loop, because removing from a Dictionary
        // while enumerating its values throws.
        List<CubeTypeID> cubesToDisable = new List<CubeTypeID>();

        foreach (CubeColorInfo info in _activeCubes.Values)
        {
            CubeTypeData data = CubeCatalog.CubeTypeDataOf(info.lig);
            // Only entries without catalog data reach the special-item check. An entry with data
            // is judged by its active flag alone.
            if (data != null)
            {
                if (!data.active)
                {
                    cubesToDisable.Add(info.lig);
                }
            }
            else if (!SpecialItemRules.IsItemValid(info.lig.ID))
            {
                cubesToDisable.Add(info.lig);
            }
        }

        foreach (CubeTypeID cubeType in cubesToDisable)
        {
            _disabledCubes.Add(cubeType, _activeCubes[cubeType]);
            _activeCubes.Remove(cubeType);
        }
    }

    private Dictionary<CubeTypeID, CubeColorInfo> _disabledCubes = new Dictionary<CubeTypeID, CubeColorInfo>();
    private Dictionary<CubeTypeID, CubeColorInfo> _activeCubes = new Dictionary<CubeTypeID, CubeColorInfo>();
}
