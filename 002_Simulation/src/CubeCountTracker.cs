/*
 * Keeps a count of cubes by type for each machine id. RegisterMachine starts a fresh table and
 * seeds it, and AddCubes and ReplaceCubes adjust it as cubes change. IsValidMachine uses the
 * injected catalog to check a seated machine for more than one cube outside the chassis and
 * cosmetic categories. The other m_ fields are scratch values overwritten by each call.
 */
using System.Collections.Generic;
using Svelto.DataStructures;
using Svelto.IoC;

internal sealed class CubeCountTracker
{
    private CubeTypeID m_cubeTypeId;
    private Dictionary<int, CountTable> m_perSimulationCubeCount = new Dictionary<int, CountTable>();
    private int m_curSimulationCubes;
    private CubeCategory m_curCubeCategory;
    private ICubeCatalog m_cubeCatalog;

    // just to create a Dictionary of the current cubes
    public void RegisterMachine(int id, FasterList<Cube> frCubes)
    {
        // Replaces any existing table for this id and discards earlier counts. AddCubes,
        // ReplaceCubes and IsValidMachine index the table by id, so this call must come first.
        m_perSimulationCubeCount[id] = new CountTable();

        // init will store all the current cubes
        AddCubes(id, frCubes);
    }

    // remove the ones removed and add the ones there now.
    public void ReplaceCubes(int id, FasterList<Cube> cubesRemoved, FasterList<Cube> cubesAdded)
    {
        // Each removed cube's type must already have an entry, because the indexer decrement
        // throws on a missing key. Counts are not clamped at zero.
        for (int i = 0; i < cubesRemoved.Count; ++i)
        {
            m_cubeTypeId = cubesRemoved[i].GetData().cubeType;
            --m_perSimulationCubeCount[id].counts[m_cubeTypeId];
        }

        AddCubes(id, cubesAdded);
    }

    // update the simulation available cubes
    public void AddCubes(int id, FasterList<Cube> cubesAdded)
    {
        for (int i = 0; i < cubesAdded.Count; ++i)
        {
            m_cubeTypeId = cubesAdded[i].GetData().cubeType;

            if (!m_perSimulationCubeCount[id].counts.ContainsKey(m_cubeTypeId))
            {
                m_perSimulationCubeCount[id].counts[m_cubeTypeId] = 0;
            }

            ++m_perSimulationCubeCount[id].counts[m_cubeTypeId];
        }
    }

    public bool IsValidMachine(int id)
    {
        // Needs an entry for the driving seat type in this machine's table. A seat count of zero
        // or less returns true without looking at other types.
        if (m_perSimulationCubeCount[id].counts[CubeTypeID.DrivingSeatCubeID] <= 0)
        {
            return true;
        }

        m_curSimulationCubes = 0;
        foreach (KeyValuePair<CubeTypeID, int> cubePair in m_perSimulationCubeCount[id].counts)
        {
            m_curCubeCategory = CubeCatalog.CubeTypeDataOf(cubePair.Key).cubeData.category;

            // counted categories are all except chassis and cosmetic
            if (IsValidCubeCategory(m_curCubeCategory))
            {
                // Example: a table with 40 Chassis, then 1 of another category, then 1 of a third
                // category. The sum reaches 1 and then 2 on the third type, so the method returns
                // false.
                m_curSimulationCubes += cubePair.Value;

                // more than one is not valid
                if (m_curSimulationCubes > 1)
                {
                    return false;
                }
            }
        }

        return true;
    }

    private bool IsValidCubeCategory (CubeCategory category)
    {
        return category != CubeCategory.Chassis && category != CubeCategory.Cosmetic;
    }

    /// <summary>
    /// The catalog must be injected before IsValidMachine runs, because it reads categories through
    /// it.
    /// </summary>
    [Inject]
    public ICubeCatalog CubeCatalog
    {
        private get {
            return m_cubeCatalog;
        }
        set {
            m_cubeCatalog = value;
        }
    }

    private sealed class CountTable
    {
        public Dictionary<CubeTypeID, int> counts = new Dictionary<CubeTypeID, int>();
    }
}
