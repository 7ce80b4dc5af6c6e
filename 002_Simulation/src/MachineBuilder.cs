/*
 * Turns a list of anchor cells, each with a cube type, grid position and rotation, into cube
 * models, a connection graph rooted at the driving seat, cube game objects, a collision graph and
 * affix placements. The lookup tables are static, shared by every instance, and keyed by grid
 * position hash codes. Each step reads what earlier steps filled, so BuildMachine's order matters:
 * ProcessInput fills the models and cell table, then CreateHierarchy walks links from the seat.
 * CreateCubeGameObjects builds objects for the nodes reached, CreateEdgeAndColliderComponents
 * turns recorded links into collider edges, and ComputeWeigthsAndYields adds grid locations and
 * affixes.
 */
using System;
using System.Collections.Generic;
using Mothership;
using Svelto.DataStructures;
using UnityEngine;

internal sealed class MachineBuilder
{
    ISimulationCubeFactory cubeFactory;
    ICubeCatalog           cubeCatalog;
    CubeTypeService        cubeTypeDataHelper;

    CollisionGraph graph = null;

    /// <summary>
    /// Per-instance, unlike the tables below. ProcessInput sets it to the last driving seat cell in
    /// the input.
    /// </summary>
    AnchorPoint                                  drivingSeat               = null;
    /// <summary>
    /// Maps every grid coordinate a cube covers, both its own position and each connection point
    /// position, to its cell.
    /// </summary>
    static Dictionary<Byte3, AnchorPoint>        addedCellsByWorldPos      = new Dictionary<Byte3, AnchorPoint>();
    static Dictionary<int, GameObject>           addedGosByTransform       = new Dictionary<int, GameObject>();
    static Dictionary<int, Cube>                 connectionDataByColliders = new Dictionary<int, Cube>();
    static Dictionary<int, ConnectionNode>       nodesByCollider           = new Dictionary<int, ConnectionNode>();
    /// <summary>
    /// Each entry packs two node keys into one ulong: the parent key in the low 32 bits and the
    /// child key in the high 32 bits.
    /// </summary>
    static FasterList<ulong>                     cachedConnections         = new FasterList<ulong>();
    static Queue<ConnectionNode>                 nodeProcessingQueue       = new Queue<ConnectionNode>();

    public MachineBuilder(ISimulationCubeFactory factory, ICubeCatalog cubeCatalog, CubeTypeService cubeTypeDataHelper)
    {
        this.cubeFactory = factory;
        this.cubeCatalog = cubeCatalog;   
        this.cubeTypeDataHelper = cubeTypeDataHelper;
    }

    /// <summary>
    /// The input must contain a driving seat, since CreateHierarchy dereferences it. isProtonBased
    /// is only ever set to true here, so the caller's starting value stays when no cube type has
    /// the bool attribute.
    /// </summary>
    public ConnectionGraphWalker BuildMachine(KeyedItemList input, CubeEventHub cubeContainer, ref bool isProtonBased)
    {
        this.ProcessInput(input, ref isProtonBased);

        ConnectionGraphWalker output = this.CreateHierarchy(cubeContainer);

        this.CreateCubeGameObjects(input, cubeContainer);

        this.CreateEdgeAndColliderComponents(output);

        this.ComputeWeigthsAndYields(output, cubeContainer);
        
        return output;
    }

    public ConnectionGraphWalker BuildIfChanged(KeyedItemList input, CubeEventHub cubeContainer)
    {
        bool isProtonBased = false;
        // Empty input leaves the previous tables and driving seat in place, so the hierarchy is
        // rebuilt from the last processed input. Without a seat the result is null. Only the graph
        // is rebuilt here; no game objects or colliders are made.
        if (input.GetCount() > 0)
        {
            this.ProcessInput(input, ref isProtonBased);
        }
        
        ConnectionGraphWalker output = null;
        if (this.drivingSeat != null)
        {
            //building the hierarchy components
            output = this.CreateHierarchy(cubeContainer);            
        }
                
        return output;
    }

    void ComputeWeigthsAndYields(ConnectionGraphWalker output, CubeEventHub cubeContainer)
    {
        KeyValuePair<int, GameObject> kvp;
        GameObject cubeGo;
        Byte3 worldPos;
        CubeGridLocation addedComponent;
            
        foreach (KeyValuePair<int, GameObject> item in addedGosByTransform)
        {
            kvp = item;
            // The key is converted back to a grid coordinate with Byte3.KeyGrid before the
            // component and affixes are added.
            worldPos = Byte3.KeyGrid((uint)kvp.Key);
            cubeGo = kvp.Value;
            
            addedComponent = cubeGo.AddComponent<CubeGridLocation>();
            
            addedComponent.gridLocation = worldPos;
            
            this.AddAffixesComponent(worldPos, cubeContainer, output);
        }
    }

    void CreateEdgeAndColliderComponents(ConnectionGraphWalker output)
    {
        // Needs the seat's game object, so CreateCubeGameObjects must have run first.
        int   transformInstanceID = this.drivingSeat.gridPosition.GetHashCode();
        GameObject rootGameObject = GetCachedGos(transformInstanceID);

        this.graph = new CollisionGraph(rootGameObject.transform);
        
        int count = cachedConnections.Count;
        
        // Colliders are gathered once per game object, so each edge below reuses the arrays
        // instead of searching the hierarchy again.
        Dictionary<int, Collider[]> CachedColliders = new Dictionary<int, Collider[]>();
        
        foreach (KeyValuePair<int, GameObject> item in addedGosByTransform)
        {
            var collidersComponent = item.Value.GetComponentsInChildren<Collider>();

            CachedColliders.Add(item.Key, collidersComponent);
        }
        
        for (int i = count - 1; i >= 0 ; i--)
        {
            ulong tuple = cachedConnections[i];
            // Casting to int keeps the low 32 bits and the shift brings down the high 32, undoing
            // the packing in CreateHierarchy. With parent 5 and child 9 the tuple is (9 << 32) |
            // 5.
            int instanceid1 = (int)tuple;
            int instanceid2 = (int)(tuple>>32);
                        
            graph.AddEdge(instanceid1, CachedColliders[instanceid1], instanceid2, CachedColliders[instanceid2]);
        }

        output.connection = this.graph.Build();
    }
    
    void ProcessInput(KeyedItemList input, ref bool isProtonBased)
    {
        // Clears the model and cell tables and the driving seat, so only a seat from this input
        // is used.
        connectionDataByColliders.Clear();
        addedCellsByWorldPos.Clear();
        drivingSeat = null;

        foreach (AnchorPoint item in input.GetEnumerator2())
        {
            // Each new cell overwrites any earlier one at the same coordinate, both here and for
            // the connection point positions below.
            addedCellsByWorldPos[item.gridPosition] = item;

            if (item.cubeTypeId == CubeTypeID.DrivingSeatCubeID)
            {
                drivingSeat = item;
            }
            
            if (cubeTypeDataHelper.GetCubeBoolAttributeB((CubeTypeID)item.cubeTypeId))
            {
                isProtonBased = true;
            }
            
            ConnectionNode node = new ConnectionNode();
            
            Cube cubeModel = new Cube(node, cubeCatalog.CubeTypeDataOf((CubeTypeID)item.cubeTypeId).cubeData, item.gridPosition, (int)item.rotation);
            
            // extraWeight comes from the type's int attribute B, and isVisited is copied from the
            // cell.
            cubeModel.extraWeight = cubeTypeDataHelper.GetCubeIntAttributeB((CubeTypeID)item.cubeTypeId);
        
            node.SetBlock(cubeModel);
                    
            node.isVisited = item.visited;
            
            int instanceID = cubeModel.gridPosition.GetHashCode();

            // Add throws on a repeated key, so two cells with the same grid position cannot be
            // processed in one input.
            connectionDataByColliders.Add(instanceID, cubeModel);

            List<ConnectionPoint> ports = node.GetConnectionPoints();

            for (int i = 0; i < ports.Count; i++)
            {
                ConnectionPoint p = ports[i];
                if (p != null)
                {
                    // The connection point offset is rotated by the cell's rotation and added to
                    // its position, so a cube covering several cells can be found from any of
                    // them.
                    Vector3 localPos = AnchorPoint.IndexToRotation(item.rotation) * p.offset;
                    Byte3 worldPos = item.gridPosition + new Byte3(localPos);       
                    addedCellsByWorldPos[worldPos] = item;
                }
            }
        }
    }
    
    //builds the game objects if need be
    void CreateCubeGameObjects(KeyedItemList input, CubeEventHub cubeContainer)
    {
        // Builds one object per node reached by CreateHierarchy, so cubes not reached from the
        // seat get none. Call this after CreateHierarchy.
        addedGosByTransform.Clear();
        foreach (KeyValuePair<int, ConnectionNode> kvp in nodesByCollider) 
        {
            AnchorPoint cubeCell = addedCellsByWorldPos[Byte3.KeyGrid(kvp.Key)];
                
            GameObject addedGo = null;

            addedGo = cubeFactory.BuildCube((CubeTypeID)cubeCell.cubeTypeId, GridConversion.ByteToWorldPosition(cubeCell.gridPosition), AnchorPoint.IndexToRotation(cubeCell.rotation));

            int instanceID = cubeCell.gridPosition.GetHashCode();

            Cube cubeModel = connectionDataByColliders[instanceID];

            cubeModel.SetInstance(addedGo.GetComponent<CubeInstance>());

            // Only chassis cubes feed the outline colour and the anti-gravity flag. The component
            // check passes when a CubeAntiGravity is present.
            if (cubeModel.GetData().category == CubeCategory.Chassis) 
            {
                //only on container allowed
                this.CheckForOutSideColor(addedGo, cubeModel);

                if (addedGo.GetComponent<CubeAntiGravity>())
                {
                    //check for anti grav cubes
                    cubeModel.hasAntiGravity = true;
                }
            }

            addedGosByTransform.Add(instanceID, addedGo);
            
            cubeContainer.AddCube(cubeCell.gridPosition, cubeModel, addedGo);

            cubeContainer.RegisterCube(cubeModel);
        }
    }

    //walks the connections from the driving seat and records every valid link
    ConnectionGraphWalker CreateHierarchy(CubeEventHub cubeContainer)
    {
        cachedConnections.Clear();
        nodesByCollider.Clear();
        nodeProcessingQueue.Clear();

        ConnectionNode childNode, currentNode;
        ConnectionGraphWalker output = new ConnectionGraphWalker();
        int childID;
        int affixes = 0;
        int i;

        // Breadth-first walk from the seat: the root is marked connected and queued first, and
        // every node is keyed by its grid position hash.
        int rootID = this.drivingSeat.gridPosition.GetHashCode();
        output.root = GetCachedNodes(rootID);
        output.root.GetBlock().isConnected = true;
        nodesByCollider.Add(rootID, output.root);
        nodeProcessingQueue.Enqueue(output.root);

        while (nodeProcessingQueue.Count > 0)
        {
            currentNode = nodeProcessingQueue.Dequeue();

            if (currentNode == null || currentNode.GetBlock() == null)
            {
                ServerConnector.GetInstance().GetClient().ErrorLog.WriteError(ResourceStrings.DecodeString(-1506146125));
            }

            List<ConnectionPoint> points;
            ConnectionPoint point;
            AnchorPoint cellFound;

            int currentID = currentNode.GetBlock().gridPosition.GetHashCode();
            points = currentNode.GetConnectionPoints();

            for (i = 0; i < points.Count; i++)
            {
                point = points[i];

                bool connected = this.TrySelfConnection(currentNode, point, out cellFound);

                // A link counts only when both faces match, the helper knows the neighbour's type,
                // and that type's affix value is above zero. A zero-affix cell is left out of the
                // graph, and so are cubes reachable only through it.
                if (connected && cubeTypeDataHelper.HasCubeType((CubeTypeID)cellFound.cubeTypeId))
                {
                    childID = cellFound.gridPosition.GetHashCode();
                    affixes = this.GetAffixes(cellFound);

                    if (affixes > 0)
                    {
                        childNode = null;

                        // A node is queued and given this node as parent only the first time it is
                        // reached. Later links reuse it, so each node is processed once.
                        if (!nodesByCollider.ContainsKey(childID))
                        {
                            childNode = GetCachedNodes(childID);
                            childNode.GetBlock().isConnected = true;
                            nodeProcessingQueue.Enqueue(childNode);
                            childNode.SetParent(currentNode);
                            nodesByCollider.Add(childID, childNode);
                        }
                        else
                        {
                            childNode = nodesByCollider[childID];
                        }

                        // Weight and yield are both set to the reached cell's affix value, each
                        // time it is reached. The root only gets them if a neighbour reaches back
                        // to it.
                        childNode.GetBlock().weight = affixes;
                        childNode.GetBlock().yieldAmount = affixes;

                        ConnectionGraphWalker.Connect(currentNode, childNode, point);

                        cachedConnections.Add((ulong)currentID | ((ulong)childID << 32));
                    }
                }
            }
        }

        return output;
    }

    void ManageWeights(ConnectionGraphWalker walker)
    {
        FasterList<ConnectionNode> parents = walker.root.GetParents();

        for (int i = 0; i < parents.Count; i++)
        {
            //Only chassis are equalled when the core is added there
            if (parents[i].GetBlock().GetData().category == CubeCategory.Chassis)
            {
                int coreAffix = Mathf.CeilToInt(3f * parents[i].GetBlock().yieldAmount);

                parents[i].GetBlock().yieldAmount = Mathf.Max(0, parents[i].GetBlock().yieldAmount + coreAffix);
                parents[i].GetBlock().weight = Mathf.Max(0, parents[i].GetBlock().weight + coreAffix);

                int instanceID = parents[i].GetBlock().gridPosition.GetHashCode();

                connectionDataByColliders[instanceID].yieldAmount = parents[i].GetBlock().yieldAmount;
                connectionDataByColliders[instanceID].weight = parents[i].GetBlock().weight;
            }
        }
    }

    int GetAffixes(AnchorPoint cubeCell)
    {
        return cubeTypeDataHelper.GetCubeIntAttributeA((CubeTypeID)cubeCell.cubeTypeId);
    }
    
    //adds an affix on every free neighbour cell reachable through the cube colliders
    void AddAffixesComponent(Byte3 worldPos, CubeEventHub cubeContainer, ConnectionGraphWalker output)
    {
        // Flood fill over grid offsets starting from the cube's own cell. The list grows while the
        // loop runs, and an offset is expanded only if its point lies on one of the cube's
        // colliders.
        List<Vector3> neighborhood = new List<Vector3>();

        neighborhood.Add(Vector3.zero);
        
        PlacedMachine affixedCube = cubeContainer.getCubeAsComponent(worldPos);

        Transform machineTransform = affixedCube.GetView().transform;
        Collider[] colliders = affixedCube.GetView().GetComponentsInChildren<Collider>();

        bool hasNeighbors = false;

        for (int j = 0; j < neighborhood.Count; j++)
        {
            Vector3 dir = neighborhood[j];

            foreach (Collider curColider in colliders)
            {
                Vector3 neighborToCheck = machineTransform.position + GridConversion.ScaleDownVector(dir);

                Vector3 m = curColider.ClosestPointOnBounds(neighborToCheck);

                // A squared distance under 0.0001, that is within 0.01 units, means the offset's
                // point is on or inside the collider's bounds.
                if ((m - neighborToCheck).sqrMagnitude >= 0.0001f) continue;
                    //the direction is occupied by a cube!

                //before continuing, let's add the close neighborhood the current neighborhood list
                for (float k = -1f; k <= 1f; ++k)
                for (float l = -1f; l <= 1f; ++l)
                for (float m2 = -1f; m2 <= 1f; ++m2)
                {
                    Vector3 neighbour = new Vector3(k, l, m2);
                    float   mag       = neighbour.sqrMagnitude;
                    Vector3 neighbourLocalCoordToExplore = neighbour + dir*1f;
                    // Example: (1,0,0) has squared length 1 and is added as dir plus that step.
                    // (1,1,0) has 2 and (0,0,0) has 0, so both are skipped, which leaves the six
                    // face neighbours.
                    if (!(mag > 0.9f  &&  // Let's not do 0, because that would loop forever
                          mag < 1.1f &&  // Let's not loop on diagonals
                          !neighborhood.Contains(neighbourLocalCoordToExplore)))
                        continue;

                    neighborhood.Add(neighbourLocalCoordToExplore);
                }

                // False only for the zero offset, so the cube's own cell never gets an affix.
                hasNeighbors = dir.sqrMagnitude > 0.01f;

                if (hasNeighbors)
                {
                    Byte3 neighbourLocalCoord     = worldPos + new Byte3(dir);
                    if (cubeContainer.cubeExists(neighbourLocalCoord))
                    {
                        PlacedMachine toBeAffixed = cubeContainer.getCubeAsComponent(neighbourLocalCoord);

                        //if there is a cube there, it's fine, if not, create the model and put it there
                        if (toBeAffixed == null)
                        {
                            // The container reports a cube at this position but no component
                            // there. The affix therefore points at this cube's tile and view, and
                            // the position is recorded on the tile.
                            cubeContainer.AddAffix(neighbourLocalCoord, affixedCube.GetTile(), affixedCube.GetView());

                            affixedCube.GetTile().affixedPositions.Add(neighbourLocalCoord);
                        }
                    }
                }
                // Stops at the first collider that holds the point, so each offset is handled
                // once.
                break;
            }
        }
    }
    
    //retrieve all the cached models
    public Cube GetNode(int key)
    {
        return connectionDataByColliders[key];
    }

    /// <summary>
    /// The static getters use the dictionary indexer, so an unknown key throws
    /// KeyNotFoundException.
    /// </summary>
    static ConnectionNode GetCachedNodes(int key)
    {
        return connectionDataByColliders[key].GetNode();
    }

    static GameObject GetCachedGos(int key)
    {
        return addedGosByTransform[key];
    }

    void CheckForOutSideColor(GameObject cube, Cube cubeModel)
    {
        this.CheckForOutSideColorRecursive(cube, cubeModel);
    }

    /// <summary>
    /// Not recursive itself: GetComponentsInChildren already covers the whole hierarchy. Every
    /// renderer whose shared material has the named colour property is compared.
    /// </summary>
    void CheckForOutSideColorRecursive(GameObject cube, Cube cubeModel)
    {
        Color newColor;
        Renderer[] renderers = cube.GetComponentsInChildren<Renderer>();

        for (int i = 0; i < renderers.Length; i++)
        {
            if (renderers[i].sharedMaterial.HasProperty(ResourceStrings.DecodeString(-1506107509)))
            {
                newColor = renderers[i].sharedMaterial.GetColor(ResourceStrings.DecodeString(-1506107509));

                if (this.isDark(newColor, cubeModel.outlineColor))
                {
                    cubeModel.outlineColor = newColor;
                }
            }
        }
    }

    //the darkest container colour sets the outlane and hull colour of the attachables
    bool isDark(Color color, Color outerColor)
    {
        float accumOuterValue = 0;
        float accumValue = 0;

        for (int i = 0 ; i < 3 ; i ++)
        {
            // Sums, over red, green and blue, each channel's distance to the nearer of 0 and 1, so
            // the colour farther from both extremes wins. (0.5,0.5,0.5) scores 1.5, while
            // (0.1,0.1,0.1) and (0.9,0.9,0.9) both score 0.3. Ties keep the outer colour.
            accumValue += Mathf.Min(color[i], 1 - color[i]);
            accumOuterValue += Mathf.Min(outerColor[i], 1 - outerColor[i]);
        }

        return accumValue > accumOuterValue;
    }

    AnchorPoint GetOutAddedCellsByWorldPos (Byte3 bytecoord)
    {
        // Returns null for an unknown coordinate, where the indexer would throw.
        if(addedCellsByWorldPos.ContainsKey(bytecoord))
        {
            return addedCellsByWorldPos[bytecoord];
        }

        return null;
    }

    bool TrySelfConnection(ConnectionNode node, ConnectionPoint point, out AnchorPoint outCell)
    {
        outCell = null;

        AnchorPoint cellFound;

        Cube cubeModel = node.GetBlock();

        // The point is first checked against this cube's own data in local space, before rotation.
        if (cubeModel.HasConnectionPoint(Quaternion.identity, point.direction, point.offset))
        {
            Quaternion transformRotation = AnchorPoint.IndexToRotation(cubeModel.rotation);

            Vector3 worldDir = transformRotation * point.direction; //rotate the connection dir in world coordinates
            Vector3 worldOffset = transformRotation * point.offset; // rotate the local offset in world coordinates
            
            // candidate world position
            Vector3 worldPos = cubeModel.gridPosition.ToVector3() + worldDir + worldOffset;
            Byte3 bytecoord = new Byte3(worldPos); // round down floats into a proper integer coordinate

            cellFound = this.GetOutAddedCellsByWorldPos(bytecoord);

            if (cellFound != null)
            {
                //check whether the dir is the proper one
                Quaternion connectionNodeRotation = AnchorPoint.IndexToRotation(cellFound.rotation);

                // Example: a cube at (4,0,4) with no rotation and a point facing (1,0,0) with zero
                // offset gives (5,0,4). A neighbour there must have a point facing (-1,0,0) at its
                // local position (0,0,0), so the two faces oppose each other.
                Vector3 localPos = Quaternion.Inverse(connectionNodeRotation) * (worldPos - cellFound.gridPosition.ToVector3());
                PersistentCubeData cellCoreData = cubeCatalog.CubeTypeDataOf((CubeTypeID)cellFound.cubeTypeId).cubeData;

                if (CubeFaceExtensions.HasConnectionPoint
                    (cellCoreData, connectionNodeRotation, -worldDir, localPos))
                {
                    outCell = cellFound;
                    return true;
                }
            }
        }

        return false;
    }

    void ProcessAutomaticWeightAdded(ConnectionNode currentRoot, CubeEventHub cubeContainer)
    {
        Queue<ConnectionNode> visitingQueue;
        FasterList<ConnectionNode> connections;
        HashSet<ConnectionNode> visited = new HashSet<ConnectionNode>();

        visitingQueue = new Queue<ConnectionNode>();
        connections = new FasterList<ConnectionNode>();
        visitingQueue.Enqueue(currentRoot);
            
        while (visitingQueue.Count > 0)
        {
            ConnectionNode currentNode = visitingQueue.Dequeue();

            visited.Add(currentNode);

            connections.Clear();
            connections = currentNode.GetParents();
            int j;
            for (j = 0; j < connections.Count; j++)
            {
                visitingQueue.Enqueue(connections[j]);
            }
        }

        cubeContainer.NotifyChanged();

        Print.Log(ResourceStrings.DecodeString(-1506146162));
    }
}
