/*
 * Collects contacts between pairs of cubes, each cube's collider bounds and the overall bounds,
 * then groups the contacts into clusters. AddEdge registers each unordered pair of ids once. It
 * creates one ColliderBoundsAccumulator per id, widens the shared bounds union, and stores the
 * Edge both in a keyed red-black tree and on the two accumulators. Build drains the tree starting
 * from its minimum Edge, and each PartChainNode can add or remove Edges through the callbacks it
 * is given. Build must come after every AddEdge, because it drops the pair lookup.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

sealed class CollisionGraph
{
    LeftLeaningKeyedRedBlackTree<Edge>          collectableCubesTree;

    Dictionary<int, ColliderBoundsAccumulator>  cubeColliders;

    Dictionary<long, Edge>                      unionBounds;

    BoundsBox                                   bounds;

    public CollisionGraph(Transform root)
    {
        collectableCubesTree = new LeftLeaningKeyedRedBlackTree<Edge>();
        cubeColliders   = new Dictionary<int, ColliderBoundsAccumulator>();
        unionBounds     = new Dictionary<long, Edge>();
        bounds          = new BoundsBox(Criteria(root));
    }

    /// <summary>
    /// Returns the union of every Renderer's bounds under parent, parent itself included. With no
    /// renderers it stays the default zero-size Bounds at the origin.
    /// </summary>
    Bounds Criteria(Transform parent)
    {
        var collider = parent.GetComponentsInChildren<Renderer>();

        Bounds result = new Bounds();

        if (collider.Length > 0)
        {
            result = collider[0].bounds;

            for (int i = 1; i < collider.Length; i++)
            {
                result.Encapsulate(collider[i].bounds);
            }

        }
        return result;
    }

    /// <summary>
    /// Builds an order-independent pair key by putting the larger id in the high 32 bits. Example:
    /// (3, 7) and (7, 3) both give 7 &lt;&lt; 32 | 3.
    /// </summary>
    long SortCubeID(int a, int b)
    {
        long    hash1   = a;
        long    hash2   = b;

        if (a < b)
        {
            hash1 = b;
            hash2 = a;
        }

        return (hash1 << 32 | hash2);
    }

    public void AddEdge(int x, Collider[] p0, int y, Collider[] p1)
    {
        var hash = SortCubeID(x, y);

        // A pair already seen, in either order, is ignored, so repeated contacts never create a
        // second Edge.
        if (!unionBounds.ContainsKey(hash))
        {
            Edge union;
            ColliderBoundsAccumulator cubeCol;

            if (!cubeColliders.TryGetValue(x, out cubeCol))
            {
                cubeCol = new ColliderBoundsAccumulator(p0);
                bounds.Union.Encapsulate(cubeCol.Bounds());
                cubeColliders[x] = cubeCol;
            }

            ColliderBoundsAccumulator cubeCol2;

            if (!cubeColliders.TryGetValue(y, out cubeCol2))
            {
                cubeCol2 = new ColliderBoundsAccumulator(p1);
                bounds.Union.Encapsulate(cubeCol2.Bounds());
                cubeColliders[y] = cubeCol2;
            }

            union = new Edge(cubeCol, cubeCol2, bounds);
            unionBounds[hash] = union;

            collectableCubesTree.Add(union);

            cubeCol.AddItem(union);

            cubeCol2.AddItem(union);
        }
    }

    void ContiguousRandom(List<Cluster> e)
    {
        // The pair lookup is cleared here, so AddEdge can't be used once Build has run.
        unionBounds = null;

        while (collectableCubesTree.Count > 0)
        {
            Edge min = collectableCubesTree.MinimumKey;

            collectableCubesTree.Remove(min);

            PartChainNode currentSet = new PartChainNode(min, p0 => AddToTree(p0), p1 => RemoveFromTree(p1));

            if (currentSet.GetMembers().Count > 0)
                e.Add((Cluster)currentSet);
        }
    }

    public ClusterResult Build()
    {
        List<Cluster>    checkedSet = new List<Cluster>();

        ContiguousRandom    (checkedSet);

        Cluster cluster;

        // A cluster is returned only when exactly one exists; zero or several give null. The
        // accumulators are passed on in every case.
        if (checkedSet.Count == 1)
        {
            var temp = checkedSet   [0];
            cluster     = temp;
        }
        else
            cluster     = null;

        return new ClusterResult(cluster, cubeColliders);
    }

    void AddToTree(Edge set) { collectableCubesTree.Add(set);}

    void RemoveFromTree(Edge set)
    {
        // Trying to remove an Edge that the tree doesn't hold is treated as an error and throws.
        if (!collectableCubesTree.Remove(set))
            throw new Exception(ResourceStrings.DecodeString(-1506115946));
    }
}
