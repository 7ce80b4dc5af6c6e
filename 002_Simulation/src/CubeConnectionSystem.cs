/*
 * Keeps the connection graph between placed cubes in step with add and remove events, spreading
 * the dmq flag outward from the driving seat to neighbours found by grid lookup. A cube reached
 * from a flagged neighbour is flagged, parented and linked both ways, while cubes with no flagged
 * neighbour collect in PlayerConstructingCubeNodes. OnDependenciesInjected wires the add and
 * remove handlers, which run OnCubeAdded or OnCubeRemoved and then report the cubes that entered
 * or left that list through the two listener delegates. The scratch lists and the shared queue are
 * cleared at the start of each event, so they hold only the latest change.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Svelto.DataStructures;
using Svelto.ECS;
using UnityEngine;

internal sealed class CubeConnectionSystem : InjectableBehaviour
{
    /// <summary>
    /// Set when a driving seat cube is added and nulled when one is removed; OnCubeRemoved re-flags
    /// it and keeps it out of the unconnected list.
    /// </summary>
    Cube m_FirstSeatCubeNode;

    /// <summary>
    /// Cubes without dmq set. Restore replaces this reference with the caller's list, so Clear and
    /// later events then change that list.
    /// </summary>
    FasterList<Cube> PlayerConstructingCubeNodes;
    readonly FasterList<Cube> NewCubeConstructingCubeNodes;
    /// <summary>
    /// Scratch list for the latest change: cubes unlinked by a removal, or the lone added cube with
    /// no flagged neighbour. OnCubeRemoved may swap in the list returned by
    /// connectedGroupFinder.nuq.
    /// </summary>
    FasterList<Cube> RemovedPlayerConstructingCubeNodes;

    readonly ConnectedGroupFinder connectedGroupFinder;

    Action<FasterList<Cube>> onConnectionsChanged;
    Action<FasterList<Cube>> onConnectionsRemoved;

    /// <summary>
    /// Static, so all instances share one queue. OnCubeAdded clears it before use, so neighbours
    /// queued by an add that found no flagged neighbour are dropped at the next add.
    /// </summary>
    static readonly Queue<ConnectionNode> m_PlayerConstructingCubeNodeQueue = new Queue<ConnectionNode>();

    public CubeConnectionSystem()
    {
        PlayerConstructingCubeNodes = new FasterList<Cube>();
        NewCubeConstructingCubeNodes = new FasterList<Cube>();
        RemovedPlayerConstructingCubeNodes = new FasterList<Cube>();

        connectedGroupFinder = new ConnectedGroupFinder();

        // Each delegate starts with an empty handler, so invoking it never meets null, even after
        // every added listener is removed.
        onConnectionsChanged = delegate { };
        onConnectionsRemoved = delegate { };
    }

    /// <summary>
    /// Synchronized locks on this instance, so adding and removing listeners from several threads
    /// is serialized.
    /// </summary>
    [MethodImpl(MethodImplOptions.Synchronized)]
    public void AddConnectionsChangedListener(Action<FasterList<Cube>> listener)
    {
        onConnectionsChanged += listener;
    }

    [MethodImpl(MethodImplOptions.Synchronized)]
    public void RemoveConnectionsChangedListener(Action<FasterList<Cube>> listener)
    {
        onConnectionsChanged -= listener;
    }

    [MethodImpl(MethodImplOptions.Synchronized)]
    public void AddConnectionsRemovedListener(Action<FasterList<Cube>> listener)
    {
        onConnectionsRemoved += listener;
    }

    [MethodImpl(MethodImplOptions.Synchronized)]
    public void RemoveConnectionsRemovedListener(Action<FasterList<Cube>> listener)
    {
        onConnectionsRemoved -= listener;
    }

    [Svelto.IoC.Inject]
    internal CubeDisconnector CubeEvents { private get; set; }

    [Svelto.IoC.Inject]
    internal CubeEventHub CubeLookup { private get; set; }

    [Svelto.IoC.Inject]
    internal SellRobotController GuiEvents { private get; set; }

    [Svelto.IoC.Inject]
    internal GuiScreenManager ScreenNavigator { private get; set; }

    public void OnDependenciesInjected()
    {
        CubeEvents.__nf6415d1d916aa695c1df27ea(new Action<Cube>(addedNode =>
        {
            if (addedNode.GetData().cubeType == CubeTypeID.DrivingSeatCubeID)
                m_FirstSeatCubeNode = addedNode;

            OnCubeAdded(addedNode);

            // Only cubes flagged during this add are reported here; the lone unconnected cube case
            // is already reported inside SetConnectingSocketCube.
            if (NewCubeConstructingCubeNodes.Count > 0)
            {
                onConnectionsRemoved(NewCubeConstructingCubeNodes);
            }
        }));

        CubeEvents.__nb1f88fb5c20553600787bf21(new Action<Cube>(removedNode =>
        {
            if (removedNode.GetData().cubeType == CubeTypeID.DrivingSeatCubeID)
                m_FirstSeatCubeNode = null;

            OnCubeRemoved(removedNode);

            if (RemovedPlayerConstructingCubeNodes.Count > 0)
            {
                onConnectionsChanged(RemovedPlayerConstructingCubeNodes);
            }
        }));

        ScreenNavigator.AddStateListener(() =>
        {
            if (ScreenNavigator.GetOpenScreen() == GuiScreens.RobotShop)
                Clear();
        });

        GuiEvents.AddDestroyListener(Clear);
    }

    public FasterList<Cube> GetConnectedCubes()
    {
        return PlayerConstructingCubeNodes;
    }

    /// <summary>
    /// Takes newSocketCubes as the live list rather than copying it, and reports it at once when it
    /// is non-empty.
    /// </summary>
    public void Restore(Cube seatCube, FasterList<Cube> newSocketCubes)
    {
        PlayerConstructingCubeNodes = newSocketCubes;
        m_FirstSeatCubeNode = seatCube;

        if (PlayerConstructingCubeNodes.Count > 0)
            onConnectionsChanged(PlayerConstructingCubeNodes);
    }

    /// <summary>
    /// Only empties the list and forgets the seat; the cubes' dmq flags and graph links stay as
    /// they are.
    /// </summary>
    public void Clear()
    {
        PlayerConstructingCubeNodes.Clear();
        m_FirstSeatCubeNode = null;
    }

    private void OnCubeRemoved(Cube removedNode)
    {
        RemovedPlayerConstructingCubeNodes.Clear();
        NewCubeConstructingCubeNodes.Clear();

        // Only a flagged cube goes through nuq; an unflagged one is just dropped from the list
        // below.
        if (removedNode.dmq)
        {
            RemovedPlayerConstructingCubeNodes = connectedGroupFinder.nuq(removedNode);

            for (int i = 0; i < RemovedPlayerConstructingCubeNodes.Count; i++)
                RemovedPlayerConstructingCubeNodes[i].GetAnchor().DisconnectAll();

            // If the seat has dmq clear at this point, it is taken out of the list and flagged
            // again, so it stays the root and is never reported as unconnected.
            if (m_FirstSeatCubeNode != null && !m_FirstSeatCubeNode.dmq)
            {
                RemovedPlayerConstructingCubeNodes.UnorderredRemove(m_FirstSeatCubeNode);
                m_FirstSeatCubeNode.dmq = true;
                m_FirstSeatCubeNode.GetAnchor().isVisited = false;
            }

            PlayerConstructingCubeNodes.AddRange(RemovedPlayerConstructingCubeNodes);
        }

        // Runs for flagged and unflagged cubes alike, so the removed cube never stays in the list
        // and keeps no links.
        PlayerConstructingCubeNodes.UnorderredRemove(removedNode);
        removedNode.GetAnchor().DisconnectAll();
    }

    private void OnCubeAdded(Cube addedNode)
    {
        m_PlayerConstructingCubeNodeQueue.Clear();
        RemovedPlayerConstructingCubeNodes.Clear();
        NewCubeConstructingCubeNodes.Clear();

        if (addedNode.GetData().cubeType == CubeTypeID.DrivingSeatCubeID)
        {
            m_PlayerConstructingCubeNodeQueue.Enqueue(addedNode.GetAnchor());
            addedNode.dmq = true;
            SolveConstructingQueue(m_PlayerConstructingCubeNodeQueue);
        }
        else
        {
            SetConnectingSocketCube(addedNode);
        }
    }

    private void SetConnectingSocketCube(Cube addedNode)
    {
        List<ConnectionNode> neighbourConnectedCubeNodes = new List<ConnectionNode>();
        ConnectionNode cubeConnectionNode = addedNode.GetAnchor();
        List<ConnectionPoint> cubeConnectionPoints = cubeConnectionNode.GetConnectionPoints();

        for (int i = 0; i < cubeConnectionPoints.Count; i++)
        {
            ConnectionPoint connectionPoint = cubeConnectionPoints[i];
            ConnectionPoint oppositeConnectionPoint;
            Cube cubeNode = GetSpacePartitioningCubeNode(cubeConnectionNode, connectionPoint, out oppositeConnectionPoint);

            if (cubeNode != null)
            {
                ConnectionNode neighbourConnectionNode = cubeNode.GetAnchor();

                // Flagged neighbours are linked both ways now. Unflagged ones go on the shared
                // queue, so the walk can flag them once this cube is flagged.
                if (neighbourConnectionNode.GetBlock().dmq)
                {
                    neighbourConnectedCubeNodes.Add(neighbourConnectionNode);

                    ConnectionGraphWalker.Connect(cubeConnectionNode, neighbourConnectionNode, connectionPoint);
                    ConnectionGraphWalker.Connect(neighbourConnectionNode, cubeConnectionNode, oppositeConnectionPoint);
                }
                else
                {
                    m_PlayerConstructingCubeNodeQueue.Enqueue(neighbourConnectionNode);
                }
            }
        }

        // With no flagged neighbour, the cube joins the unconnected list and is reported alone,
        // reusing the scratch list as a one-item payload; the queued neighbours are not walked.
        if (neighbourConnectedCubeNodes.Count == 0)
        {
            PlayerConstructingCubeNodes.Add(addedNode);
            RemovedPlayerConstructingCubeNodes.Add(addedNode);

            onConnectionsChanged(RemovedPlayerConstructingCubeNodes);
        }
        else
        {
            // Otherwise the cube is flagged and parented to its first flagged neighbour before the
            // walk, so the queued neighbours see it as flagged.
            cubeConnectionNode.GetBlock().dmq = true;
            cubeConnectionNode.SetParent(neighbourConnectedCubeNodes[0]);
            cubeConnectionNode.isVisited = false;

            SolveConstructingQueue(m_PlayerConstructingCubeNodeQueue);
        }
    }

    void SolveConstructingQueue(Queue<ConnectionNode> cubePool)
    {
        // Seeded with the starting queue so no node is queued twice; only unflagged neighbours are
        // ever added.
        HashSet<ConnectionNode> enqueuedCubes = new HashSet<ConnectionNode>(cubePool);

        while (cubePool.Count > 0)
        {
            ConnectionNode cubeConnectionNode = cubePool.Dequeue();
            List<ConnectionPoint> cubeConnectionPoints = cubeConnectionNode.GetConnectionPoints();

            bool cubeIndicatorConstructingSet = false;

            for (int i = 0; i < cubeConnectionPoints.Count; i++)
            {
                ConnectionPoint connectionPoint = cubeConnectionPoints[i];
                ConnectionPoint oppositeConnectionPoint;
                Cube cubeNode = GetSpacePartitioningCubeNode(cubeConnectionNode, connectionPoint, out oppositeConnectionPoint);

                if (cubeNode != null)
                {
                    ConnectionNode neighbourConnectionNode = cubeNode.GetAnchor();

                    if (neighbourConnectionNode.GetBlock().dmq)
                    {
                        // The first flagged neighbour seen becomes the parent and moves the cube
                        // from the unconnected list to NewCubeConstructingCubeNodes; later flagged
                        // neighbours are only linked.
                        if (!cubeIndicatorConstructingSet)
                        {
                            cubeConnectionNode.GetBlock().dmq = true;
                            cubeConnectionNode.isVisited = false;

                            PlayerConstructingCubeNodes.UnorderredRemove(cubeConnectionNode.GetBlock());
                            NewCubeConstructingCubeNodes.Add(cubeConnectionNode.GetBlock());

                            cubeConnectionNode.SetParent(neighbourConnectionNode);
                            cubeIndicatorConstructingSet = true;
                        }

                        ConnectionGraphWalker.Connect(cubeConnectionNode, neighbourConnectionNode, connectionPoint);
                        ConnectionGraphWalker.Connect(neighbourConnectionNode, cubeConnectionNode, oppositeConnectionPoint);
                    }
                    else
                    {
                        // Unflagged neighbours are queued whether or not this cube got flagged, so
                        // the walk covers the whole unflagged region reachable from the start.
                        if (!enqueuedCubes.Contains(neighbourConnectionNode))
                        {
                            enqueuedCubes.Add(neighbourConnectionNode);
                            cubePool.Enqueue(neighbourConnectionNode);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Returns the cube touching the given connection point and sets oppositeConnectionPoint to
    /// that neighbour's matching point. It returns null with a null point when dnb rejects the
    /// point, no machine sits there, or no facing point fits.
    /// </summary>
    Cube GetSpacePartitioningCubeNode(ConnectionNode lookToNeighbourConnectionNode, ConnectionPoint lookToNeighbourConnectionPoint, out ConnectionPoint oppositeConnectionPoint)
    {
        Cube cube = lookToNeighbourConnectionNode.GetBlock();

        if (cube.dnb(Quaternion.identity, lookToNeighbourConnectionPoint.direction, lookToNeighbourConnectionPoint.offset))
        {
            // Rotates the point by the cube's rotation: with dmm giving identity, dmj at (2,0,0),
            // direction (1,0,0) and zero offset, the search position is (3,0,0).
            Quaternion cubeRotation = AnchorPoint.IndexToRotation(cube.dmm);
            Vector3 direction = cubeRotation * lookToNeighbourConnectionPoint.direction;
            Vector3 offset = cubeRotation * lookToNeighbourConnectionPoint.offset;
            Vector3 searchPosition = cube.dmj.ToVector3() + direction + offset;

            PlacedMachine placedMachine = CubeLookup.__n8d347f24a778d66a04bb8dae(new Byte3(searchPosition));

            if (placedMachine != null)
            {
                Transform neighbourTransform = placedMachine.GetView().transform;
                Vector3 cubeCenter = GridConversion.ToGridPosition(neighbourTransform.position).ToVector3();
                // Moves the search point into the neighbour's unrotated frame relative to its grid
                // centre, so TryGetConnectionPoint can match a point facing back along -direction.
                Vector3 deltaOffset = Quaternion.Inverse(neighbourTransform.rotation) * (searchPosition - cubeCenter);
                Cube neighbourCube = placedMachine.GetTile();

                if (CubeFaceExtensions.TryGetConnectionPoint(neighbourCube.GetData(), AnchorPoint.IndexToRotation(neighbourCube.dmm), -direction, deltaOffset, out oppositeConnectionPoint))
                {
                    return neighbourCube;
                }
            }
        }

        oppositeConnectionPoint = null;
        return null;
    }
}
