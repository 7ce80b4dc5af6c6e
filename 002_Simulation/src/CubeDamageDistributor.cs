/*
 * Works out how damage reaches a ship's cubes. DistributeDamage changes one cube's hitPoints
 * directly, after hit listeners have had the chance to absorb part of the damage. SpreadDamage
 * leaves the cubes untouched. It walks their connection graph and records each touched cube's
 * remaining points in a dictionary, first for a direct share of the damage and then for a spill
 * share. BuildDamageResult pairs the dictionary with the rigidbody of the owner's first ship part,
 * and CreateHitResults turns its entries into hit objects. The search reuses the instance's
 * processed set and two static sets that every instance shares.
 */
using System;
using System.Linq;
using System.Collections.Generic;

using UnityEngine;

using Svelto.DataStructures;
using Svelto.IoC;

internal sealed class CubeDamageDistributor
{
    /// <summary>
    /// Handed to each hit listener. A listener can raise Absorbed to lower the damage applied
    /// afterwards.
    /// </summary>
    internal sealed class DamageContext
    {
        public int Absorbed;
        public int Amount;
        public int Modifier;
        public float Ratio;
    }

    /// <summary>
    /// One instance is overwritten on every non-destroying hit, so a listener that keeps a
    /// reference will see the values of later hits.
    /// </summary>
    DamageContext store;
    /// <summary>
    /// Holds the cubes already expanded during one neighbour search. FindNextFrom clears it on each
    /// call.
    /// </summary>
    HashSet<Cube> processed;

    System.Action<int, Cube, DamageContext> onDamagedAction;

    GameStateService _shipData;

    [Inject]
    public GameStateService ShipDataSource { private get { return _shipData; } set { _shipData = value; } }

    ICubeCatalog _ccc;

    [Inject]
    public ICubeCatalog CubeDataCatalog { private get { return _ccc; } set { _ccc = value; } }

    public CubeDamageDistributor()
    {
        store = new DamageContext();
        processed = new HashSet<Cube>();

        // The delegate starts as a private no-op observer that outside callers cannot remove, so
        // the call in ApplyDamage still has a target after every listener has been removed.
        if (onDamagedAction == null)
            onDamagedAction = new System.Action<int, Cube, DamageContext>(ZeroDamageObserver);
    }

    static HashSet<Cube> positiveAdj = new HashSet<Cube> ();
    static HashSet<Cube> neutralAdj = new HashSet<Cube> ();

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    public void AddHitListener(System.Action<int, Cube, DamageContext> callback)
    {
        onDamagedAction += callback;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    public void RemoveHitListener(System.Action<int, Cube, DamageContext> callback)
    {
        onDamagedAction -= callback;
    }

    /// <summary>
    /// Returns null for a null cube. Otherwise the result maps that one cube to its hitPoints after
    /// the damage.
    /// </summary>
    public DamageResult DistributeDamage(int ownerID, Cube cube, int damage, bool destroy, float ratio, int modifier)
    {
        if (cube == null)
            return null;

        ApplyDamage(ownerID, cube, damage, destroy, ratio, modifier);

        Dictionary<Cube, int> damagedDict = new Dictionary<Cube, int>();
        damagedDict.Add(cube, cube.hitPoints);

        return BuildDamageResult(ownerID, damagedDict);
    }

    private void ApplyDamage(int ownerID, Cube cube, int damage, bool destroy, float ratio, int modifier)
    {
        // A destroying hit takes all hitPoints and skips the listeners. Any other hit leaves the
        // cube with at least 1 point: with 10 hp, 15 damage and 3 absorbed, 12 is clamped to 9 and
        // the cube ends at 1.
        if (destroy)
        {
            damage = cube.hitPoints;
        }
        else
        {
            store.Amount = damage;
            store.Modifier = modifier;
            store.Ratio = ratio;
            store.Absorbed = 0;

            onDamagedAction(ownerID, cube, store);

            int maxDamage = Mathf.Max(cube.hitPoints - 1, 0);
            damage = Mathf.Clamp(damage - store.Absorbed, 0, maxDamage);
        }

        cube.damageTaken += damage;
        cube.hitPoints -= damage;
    }

    public DamageResult BuildDamageResult(int ownerID, Dictionary<Cube, int> damagedDict)
    {
        DamageResult result = new DamageResult();
        // When the rigidbody is null, the result is returned with neither the rigidbody nor the
        // damaged cubes set.
        Rigidbody body = ShipDataSource.GetShipParts(ownerID)[0].rigidbody;

        if (body != null)
        {
            result.rigidbody = body;
            result.damagedCubes = damagedDict;
        }

        return result;
    }

    private Cube FindNextFrom(Cube current, bool primary, HashSet<Cube> exclusions, HashSet<Cube> candidates, ref Dictionary<Cube, int> storedDict)
    {
        processed.Clear();

        // In spill mode a non-chassis starting cube is excluded, so the search moves off it.
        // Chassis cubes stay eligible.
        if (!primary && !IsChassis(current.GetCubeInfo().cubeType))
        {
            processed.Add(current);
            exclusions.Add(current);
        }

        return GetNextAdjacent(current, exclusions, candidates, ref storedDict);
    }

    /// <summary>
    /// Returns current itself if it is not the driving seat, not excluded, and either not yet
    /// tallied or still above 0. On a driving seat it picks a random non-excluded candidate.
    /// Otherwise it prefers a random unprocessed neighbour with points left and falls back to a
    /// depth search through the other neighbours.
    /// </summary>
    private Cube GetNextAdjacent(Cube current, HashSet<Cube> exclusions, HashSet<Cube> candidates, ref Dictionary<Cube, int> storedDict)
    {
        if (current == null)
            return null;

        if (!IsDrivingSeat(current.GetCubeInfo().cubeType) && !exclusions.Contains(current))
        {
            if (!storedDict.ContainsKey(current) || storedDict[current] > 0 )
                return current;
        }

        if (IsDrivingSeat(current.GetCubeInfo().cubeType))
            return PickRandomExcluding(exclusions, candidates);

        processed.Add(current);

        int i;
        Cube a;
        FasterList<ConnectionNode> adjs;

        ConnectionNode c = current.GetConnections();

        positiveAdj.Clear();
        neutralAdj.Clear();

        adjs = c.GetChildren();
        for (i = 0; i < adjs.Count; i++)
        {
            a = adjs[i].GetBlock();
            CubeTypeID typeId = a.GetCubeInfo().cubeType;

            if (processed.Contains(a)) continue;

            // The remaining-points test looks at each neighbour's own tally.
            if (!IsDrivingSeat(typeId) && (!storedDict.ContainsKey(a) || storedDict[a] > 0))
            {
                positiveAdj.Add(a);
                continue;
            }

            neutralAdj.Add(a);
        }

        if (exclusions != null && positiveAdj.Count > 0)
        {
            // Excluded cubes are demoted to the fallback set, so they are searched through rather
            // than returned.
            foreach (Cube p in exclusions)
            {
                if (positiveAdj.Contains(p))
                {
                    positiveAdj.Remove(p);
                    neutralAdj.Add(p);
                }
            }
        }

        if (positiveAdj.Count > 0)
        {
            int index = UnityEngine.Random.Range(0, positiveAdj.Count);
            return positiveAdj.ElementAt(index);
        }

        // The set is copied because the recursive call clears the shared neutralAdj.
        HashSet<Cube> fallback = new HashSet<Cube>(neutralAdj);
        while(fallback.Count > 0)
        {
            int index = UnityEngine.Random.Range(0, fallback.Count);
            Cube e = fallback.ToArray()[index];

            Cube temp = GetNextAdjacent(e, exclusions, candidates, ref storedDict);

            if (temp != null)
                return temp;

            fallback.Remove(e);
        }

        return null;
    }

    public Cube PickRandomCube(HashSet<Cube> cubes)
    {
        return PickRandomExcluding(null, cubes);
    }

    /// <summary>
    /// Draws only when uniqueList is larger than exempt, and returns null otherwise. It redraws
    /// until the pick is not exempt. With exempt null it draws once.
    /// </summary>
    private Cube PickRandomExcluding(HashSet<Cube> exempt, HashSet<Cube> uniqueList)
    {
        Cube result = null;

        if (exempt == null || uniqueList.Count > exempt.Count)
        {
            do
            {
                int index = UnityEngine.Random.Range(0, uniqueList.Count);
                result = uniqueList.ElementAt(index);

            } while (exempt != null && exempt.Contains(result));
        }

        return result;
    }

    private bool IsDrivingSeat(CubeTypeID typeId)
    {
        return typeId == CubeTypeID.DrivingSeatCubeID;
    }

    private bool IsChassis(CubeTypeID typeId)
    {
        return CubeDataCatalog.CubeTypeDataOf(typeId).cubeData.category == CubeCategory.Chassis;
    }

    /// <summary>
    /// Spill happens only when the start cube has no shield. With 100 damage and offsetMul 0.25,
    /// spill is 25 and direct is 75. With a shield, all 100 is direct.
    /// </summary>
    internal void SpreadDamage(int ownerID, Cube startCube, int maxDamageToDiburse, float offsetMul, GameStateService state, ref Dictionary<Cube, int> damagedDict)
    {
        CubeEventHub hub = state.GetEventHub(ownerID);
        HashSet<Cube> cubes = hub.GetActiveCubes();
        Cube cube = startCube;
        int spillDamage = 0;

        if (startCube.shieldPoints <= 0)
            spillDamage = Mathf.RoundToInt(offsetMul * maxDamageToDiburse);

        int directDamage = maxDamageToDiburse - spillDamage;

        // A driving seat start is swapped for another random active cube if one exists.
        if (IsDrivingSeat(cube.GetCubeInfo().cubeType))
        {
            Cube replacement = PickRandomExcluding(new HashSet<Cube> { cube }, cubes);

            if (replacement != null)
                cube = replacement;
        }

        int applied = 0;

        bool exhausted = DamageFrom(cube, ownerID, directDamage, true, ref applied, ref damagedDict, cubes);

        // The spill pass runs only if the direct pass used up its budget before running out of
        // cubes. applied is reset because each pass counts against its own budget.
        if (spillDamage > 0 && !exhausted)
        {
            applied = 0;
            DamageFrom(cube, ownerID, spillDamage, false, ref applied, ref damagedDict, cubes);
        }
    }

    internal DamageResult SpreadDamageResult(int ownerID, Cube startCube, int maxDamageToDiburse, float offsetMul, GameStateService state)
    {
        Dictionary<Cube, int> damagedDict = new Dictionary<Cube, int>();
        SpreadDamage(ownerID, startCube, maxDamageToDiburse, offsetMul, state, ref damagedDict);
        DamageResult result = BuildDamageResult(ownerID, damagedDict);
        return result;
    }

    /// <summary>
    /// The primary pass starts on the cube itself, and the spill pass starts on a neighbour. The
    /// method keeps damaging until applied reaches damage, then returns false. It returns true when
    /// no further cube can be found.
    /// </summary>
    private bool DamageFrom(Cube cube, int ownerID, int damage, bool primary, ref int applied, ref Dictionary<Cube, int> damagedDict, HashSet<Cube> candidates)
    {
        HashSet<Cube> visited = new HashSet<Cube>();

        if (!primary)
            cube = FindNextFrom(cube, primary, visited, candidates, ref damagedDict);

        if (cube == null)
            return true;

        DamageCube(cube, ownerID, damage, ref applied, ref damagedDict);
        visited.Add(cube);

        while (damage > applied)
        {
            Cube next = FindNextFrom(cube, primary, visited, candidates, ref damagedDict);

            if (next == null)
            {
                // A snapshot is needed because FindNextFrom adds to visited in spill mode, and
                // enumerating a set while it changes would fail.
                List<Cube> visitedSnapshot = new List<Cube>(visited);

                foreach (Cube visitedCube in visitedSnapshot)
                {
                    next = FindNextFrom(visitedCube, primary, visited, candidates, ref damagedDict);

                    if (next != null)
                        break;
                }

                if (next == null)
                    return true;
            }

            DamageCube(next, ownerID, damage, ref applied, ref damagedDict);
            visited.Add(next);
        }

        return false;
    }

    /// <summary>
    /// Adds one hit per entry with the cube's remaining points as the value. hits is appended to,
    /// not cleared.
    /// </summary>
    internal void CreateHitResults(int ownerID, DamageResult result, ref List<ObjectConnection> hits, GameStateService state)
    {
        foreach (KeyValuePair<Cube, int> pair in result.damagedCubes)
        {
            ObjectConnection hit = HitResultFactory.Create(ownerID, pair.Key.cubeId, pair.Value, state);
            hits.Add(hit);
        }
    }

    private void DamageCube(Cube cube, int owner, int maxPointsToDamage, ref int finalSubtractedAmount, ref Dictionary<Cube, int> damagedDict)
    {
        bool known = damagedDict.ContainsKey(cube);
        // The first tally starts from hitPoints plus shieldPoints. With 30 hp, 10 shield, a budget
        // of 100 and 80 already applied, x is 20, 20 is stored and applied becomes 100. When x is
        // 0 or less nothing is recorded.
        int remaining = !known ? cube.hitPoints + cube.shieldPoints : damagedDict[cube];
        int x = Mathf.Min(remaining, maxPointsToDamage - finalSubtractedAmount);

        if (x > 0)
        {
            finalSubtractedAmount = finalSubtractedAmount + x;
            damagedDict[cube] = remaining - x;
        }
    }

    private static void ZeroDamageObserver(int arg1, Cube arg2, DamageContext arg3)
    {
    }
}
