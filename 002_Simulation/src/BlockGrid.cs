/*
 * Keeps a sparse map of a bounded 3D grid of cells to the machines placed in them, and tells
 * listeners when a machine's anchor cell is placed or removed. PlaceBlock writes an anchor cell
 * plus one extra cell per offset connection point, all sharing one view object. RemoveBlock undoes
 * this by following the same connection offsets out from an anchor. Lookups go through GetCellAt,
 * which checks bounds before building a key, and the object, presence and neighbour searches all
 * build on it. Rebuild and ToMachineModel walk every cell, either moving it or turning anchor
 * cells into AnchorPoint entries.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

internal sealed class BlockGrid : CubeEventHub
{
    /// <summary>
    /// Grid extent per axis; valid coordinates run from 0 to the value minus one, and a byte caps
    /// the extent at 255.
    /// </summary>
    private byte _worldX;
    private byte _worldY;
    private byte _worldZ;

    /// <summary>
    /// Keyed by Byte3.GridKey of a cell; a machine spanning several cells has one entry per cell,
    /// and each of those entries holds the same view object.
    /// </summary>
    private Dictionary<uint, PlacedMachine> _blocks;
    /// <summary>
    /// Distinct Cube of every placed cell; because this is a set, a Cube shared by several cells is
    /// stored once.
    /// </summary>
    private HashSet<Cube> _machines;
    /// <summary>
    /// Only MarkBlock and UnmarkBlock change this set; ClearLevel leaves it untouched.
    /// </summary>
    private HashSet<Cube> _permanentMachines;

    // Remember we're using event based programming to let our scene objects
    // have some basic knowledge of events or game mechanisms that should affect
    // them

    // Here we're defining events - in this case, we would fire this event when
    // a block spawns into the block world and when we are about to remove it.
    private Action<Byte3, PlacedMachine> _onAddingBlock;
    private Action<Byte3, PlacedMachine> _onRemovingBlock;

    public BlockGrid()
    {
        // Default extent is 128 on each axis, so coordinates 0 to 127 are in bounds until
        // SetGridSize is called.
        _worldX = 128;
        _worldY = 128;
        _worldZ = 128;

        _blocks = new Dictionary<uint, PlacedMachine>();
        _machines = new HashSet<Cube>();
        _permanentMachines = new HashSet<Cube>();

        // The nasty syntax is because we need to add some empty dummy functions
        // to the delegate operator, so we can pump into them without checking
        // for null values.
        //
        // Otherwise, the _onAddingBlock call would throw a
        // null reference exception.

        _onAddingBlock = OnAddingBlockEmptyFunction;
        _onRemovingBlock = OnRemovingBlockEmptyFunction;
    }

    /// <summary>
    /// Listeners run only for cells whose IsActive is true, after the cell is already in the map.
    /// </summary>
    public void AddPlacedListener(Action<Byte3, PlacedMachine> function)
    {
        _onAddingBlock += function;
    }

    public void RemovePlacedListener(Action<Byte3, PlacedMachine> function)
    {
        // Removing a function that was never added leaves the delegate unchanged.
        _onAddingBlock -= function;
    }

    /// <summary>
    /// Removal listeners are called before the cell leaves the map, so they can still look it up.
    /// </summary>
    public void AddRemovedListener(Action<Byte3, PlacedMachine> function)
    {
        _onRemovingBlock += function;
    }

    public void RemoveRemovedListener(Action<Byte3, PlacedMachine> function)
    {
        _onRemovingBlock -= function;
    }

    /// <summary>
    /// Only the bounds change; cells stored outside the new extent stay in the map, but GetCellAt
    /// no longer returns them.
    /// </summary>
    public void SetGridSize(byte worldSizeX, byte worldSizeY, byte worldSizeZ)
    {
        _worldX = worldSizeX;
        _worldY = worldSizeY;
        _worldZ = worldSizeZ;
    }

    public Byte3 GetGridSize()
    {
        return new Byte3(_worldX, _worldY, _worldZ);
    }

    /// <summary>
    /// A null object means removal of the cell at position, which must already exist. Otherwise the
    /// anchor cell is stored with the flag true. Each connection point whose offset has squared
    /// length above 0.1 (length above about 0.32) also gets an extra cell with the flag false, and
    /// that cell still records the anchor position.
    /// </summary>
    public void PlaceBlock(Byte3 position, Cube machine, GameObject obj)
    {
        if (obj == null)
        {
            RemoveBlock(position);
        }
        else
        {
            AddBlock(position, new PlacedMachine(obj, machine, position, true));

            // Look through all possible add operations to see if we have extra
            // connection points to scan for - these will define if we also
            // add at a delta position.

            List<ConnectionPoint> cPoints = machine.GetBlockInfo()
                .GetConnectionPoints();

            for (int i = 0; i < cPoints.Count; i++)
            {
                ConnectionPoint c = cPoints[i];

                // Inside the 0.1f area,so we don't have to add a block
                // delta for this connection, just put it in the middle

                if (c.offset.sqrMagnitude > 0.1f)
                {
                    // The offset is turned by the machine's rotation index first, so an offset of
                    // (1,0,0) that the rotation turns into (0,0,1) puts the extra cell one step
                    // along z from position.
                    Vector3 rotationalOffset =
                        AnchorPoint.IndexToRotation(machine.mRotation)
                        * c.offset;

                    Byte3 secondBlockDelta = position +
                        new Byte3(rotationalOffset);

                    AddBlock(
                        secondBlockDelta,
                        new PlacedMachine(obj, machine, position, false)
                    );
                }
            }
        }
    }

    /// <summary>
    /// Stores a single cell with the flag false, so AddBlock raises no placed event for it; a null
    /// object removes whatever is at position instead.
    /// </summary>
    public void PlaceCell(
        Byte3 position, Cube machine, GameObject obj
    )
    {
        if (obj == null)
        {
            RemoveBlock(position);
        }
        else
        {
            AddBlock(position, new PlacedMachine(obj, machine, position, false));
        }
    }

    /// <summary>
    /// Overwrites any earlier entry for the same key without raising a removal event for it.
    /// </summary>
    private void AddBlock(Byte3 position, PlacedMachine mCube)
    {
        uint key = Byte3.GridKey(position.x, position.y, position.z);
        _blocks[key] = mCube;
        _machines.Add(mCube.GetTile());

        if (mCube.IsActive())
        {
            _onAddingBlock(position, mCube);
        }
    }

    /// <summary>
    /// The position must already be in the map, because the dictionary indexer throws
    /// KeyNotFoundException for a missing key.
    /// </summary>
    private void RemoveBlock(Byte3 position)
    {
        uint key = Byte3.GridKey(position.x, position.y, position.z);
        PlacedMachine mCube = _blocks[key];

        // Listeners are told first, while the cell is still in the map.
        if (mCube.IsActive())
        {
            _onRemovingBlock(position, mCube);
        }

        _machines.Remove(mCube.GetTile());
        _blocks.Remove(key);

        // Only an active cell sweeps its connection offsets. Each cell found there with the same
        // view is removed by the recursive call, and if that cell is inactive the call removes
        // just that one cell.
        if (mCube.IsActive())
        {
            foreach (ConnectionPoint c in mCube.GetTile().GetTemplateData().connectionPoints)
            {
                if (c.offset.sqrMagnitude > 0.001f)
                {
                    Vector3 rotationalOffset = AnchorPoint.IndexToRotation(mCube.GetTile().mRotation) * c.offset;
                    Byte3 connectedPosition = position + new Byte3(rotationalOffset);
                    PlacedMachine connectedCube = GetCell(connectedPosition);

                    // Matching on the view object keeps an adjacent but different machine from
                    // being removed.
                    if (connectedCube != null && connectedCube.GetView() == mCube.GetView())
                    {
                        RemoveBlock(connectedPosition);
                    }
                }
            }
        }
    }
    
    /// <summary>
    /// Raises no events and fires no connection sweep; it deletes every cell listed in the Cube's
    /// occupiedPoints plus its anchor mPos, whichever of those cells was given as position.
    /// </summary>
    public void ClearBlockAt(Byte3 position)
    {
        uint key = position.GridKey();
        if (_blocks.ContainsKey(key))
        {
            PlacedMachine mCube = _blocks[key];
            if (mCube != null)
            {
                _machines.Remove(mCube.GetTile());
                foreach (Byte3 occupiedKey in mCube.GetTile().occupiedPoints)
                {
                    _blocks.Remove(occupiedKey.GridKey());
                }

                _blocks.Remove(mCube.GetTile().mPos.GridKey());
            }
        }
    }

    public PlacedMachine GetCell(Byte3 position)
    {
        return GetCellAt(position.x, position.y, position.z);
    }

    public PlacedMachine GetCell(Int3 position)
    {
        return GetCellAt(position.x, position.y, position.z);
    }

    public PlacedMachine GetCellAt(int x, int y, int z)
    {
        // The bounds check comes before the byte casts, so a value like -1 or 300 returns null
        // instead of wrapping into another cell's key.
        if (!IsInBoundsAt(x, y, z))
        {
            return null;
        }

        uint key = Byte3.GridKey(
            (byte) x,
            (byte) y,
            (byte) z
        );

        if (_blocks.ContainsKey(key))
        {
            return _blocks[key];
        }

        return null;
    }
    
    /// <summary>
    /// Linear scan over every cell; for a multi-cell machine it returns whichever entry the
    /// dictionary yields first, which may be an extra cell rather than the anchor.
    /// </summary>
    public PlacedMachine FindCell(GameObject obj)
    {
        foreach (PlacedMachine m in _blocks.Values)
        {
            if (m.GetView() != null && m.GetView() == obj)
            {
                return m;
            }
        }
        return null;
    }

    public GameObject GetObject(Byte3 position)
    {
        return GetObjectAt(position.x, position.y, position.z);
    }

    public GameObject GetObject(Int3 position)
    {
        return GetObjectAt(position.x, position.y, position.z);
    }

    public GameObject GetObjectAt(int x, int y, int z)
    {
        PlacedMachine mc = GetCellAt(x, y, z);

        if (mc != null)
        {
            return mc.GetView();
        }

        return null;
    }

    public bool HasCell(Byte3 position)
    {
        return GetCellAt(position.x, position.y, position.z) == null
            ? false
            : true;
    }

    public bool HasCell(Int3 position)
    {
        return GetCellAt(position.x, position.y, position.z) == null
            ? false
            : true;
    }

    public bool IsInBounds(Int3 position)
    {
        return IsInBoundsAt(position.x, position.y, position.z);
    }

    public bool IsInBounds(Byte3 position)
    {
        return IsInBoundsAt(position.x, position.y, position.z);
    }

    public bool IsInBoundsAt(int x, int y, int z)
    {
        // Lower bounds are inclusive and upper bounds exclusive; with extent 128, a coordinate of
        // 127 passes and 128 fails.
        if (x < 0 || y < 0 || z < 0 ||
            x >= _worldX || y >= _worldY || z >= _worldZ)
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// The hit point is pushed along the surface normal by greedOffset tenths of a unit before
    /// conversion, so 5 moves it 0.5 outward and a negative value moves it into the hit surface.
    /// </summary>
    public Int3 CellFromRaycast(RaycastHit hit, int greedOffset)
    {
        Int3 position = GridConversion.ToGridPosition(
            hit.point + (hit.normal * (greedOffset * 0.1f))
        );

        return position;
    }

    /// <summary>
    /// Returns the set itself, so changes made through it alter the grid's own record.
    /// </summary>
    public HashSet<Cube> GetOccupants()
    {
        return _machines;
    }

    public HashSet<Cube> GetMarkedBlocks()
    {
        return _permanentMachines;
    }

    public void MarkBlock(Cube cube)
    {
        _permanentMachines.Add(cube);
    }

    public void UnmarkBlock(Cube cube)
    {
        _permanentMachines.Remove(cube);
    }

    public int GetOccupantCount()
    {
        return _machines.Count;
    }

    /// <summary>
    /// Destroys each cell's view, then empties the cell map and occupant set without raising
    /// removal events; marked blocks stay.
    /// </summary>
    public void DestroyAll()
    {
        foreach (PlacedMachine m in _blocks.Values)
        {
            if (m.GetView() != null)
            {
                UnityEngine.Object.Destroy(m.GetView());
            }
        }

        ClearLevel();
    }

    public System.Collections.Generic.ICollection<PlacedMachine> GetAllCells()
    {
        return _blocks.Values;
    }

    /// <summary>
    /// The result starts with the object at pos and is empty if pos holds none; without
    /// recursiveSearch it contains only that object.
    /// </summary>
    public List<GameObject> GetConnectedObjects(
        Byte3 pos,
        bool recursiveSearch,
        bool sameTypeSearch
    )
    {
        List<GameObject> machines = new List<GameObject>();

        GameObject machine = GetObject(pos);

        if (machine == null)
        {
            return machines;
        }

        machines.Add(machine);

        if (recursiveSearch)
        {
            RecursiveNeighbourSearch(pos, ref machines, sameTypeSearch);
        }

        return machines;
    }

    private void RecursiveNeighbourSearch(
        Byte3 pos,
        ref List<GameObject> machines,
        bool sameTypeSearch
    )
    {
        // Depth-first flood fill over face neighbours; the Contains check on the growing list
        // stops revisits. With sameTypeSearch, each step only crosses to a neighbour whose cube
        // type equals the current cell's, which keeps the whole result to one type.
        for (int i = 0; i < ChunkSizeUtil.GetFaceCount(); i++)
        {
            Byte3 newPos = pos + GridConversion.FaceToDirection((CubeFace) i);

            GameObject machine = GetObject(newPos);

            if (machine != null && !machines.Contains(machine) &&
                (!sameTypeSearch ||
                 GetCell(newPos).GetTile().GetTemplateData().cubeType ==
                 GetCell(pos).GetTile().GetTemplateData().cubeType))
            {
                machines.Add(machine);

                RecursiveNeighbourSearch(
                    newPos,
                    ref machines,
                    sameTypeSearch
                );
            }
        }
    }

    private void ClearLevel()
    {
        _blocks.Clear();
        _machines.Clear();
    }

    /// <summary>
    /// The entries are copied before ClearLevel so the loop can re-add them into the emptied map.
    /// </summary>
    public void Rebuild(Int3 center)
    {
        List<KeyValuePair<uint, PlacedMachine>> oldMachineCubes = new List<KeyValuePair<uint, PlacedMachine>>(_blocks);
        ClearLevel();

        foreach (KeyValuePair<uint, PlacedMachine> cube in oldMachineCubes)
        {
            // The key is read back with shifts of 0, 8 and 16 bits, and each axis adds its center
            // component; each byte cast keeps only the low eight bits of the sum, so values past
            // 255 wrap.
            cube.Value.Shift(center);
            // Each cell goes back at its own position, moved like its anchor; active cells raise
            // the placed event again as they are put back.
            AddBlock(new Byte3((byte)(cube.Key + center.x), (byte)((cube.Key >> 8) + center.y), (byte)((cube.Key >> 16) + center.z)), cube.Value);
        }
    }

    /// <summary>
    /// Only active cells become entries, so a multi-cell machine is written once; its rotation
    /// index comes from the view's transform rather than from the Cube.
    /// </summary>
    public MachineModel ToMachineModel()
    {
        MachineModel m = new MachineModel();

        foreach (PlacedMachine mC in _blocks.Values)
        {
            if (mC.IsActive())
            {
                Cube mB = mC.GetTile();
                GameObject machine = mC.GetView();

                AnchorPoint b = new AnchorPoint();
                b.cubeTypeId = (uint) mB.GetTemplateData().cubeType;
                b.gridPosition = mC.GetGridPosition();

                b.rotation = (Byte) AnchorPoint.RotationToIndex(machine.transform.rotation);

                m.GetCubeList().Add(b);
            }
        }
        return m;
    }

    /// <summary>
    /// No-op targets that keep both delegates non-null even after every added listener is removed.
    /// </summary>
    private static void OnAddingBlockEmptyFunction(Byte3 p, PlacedMachine m)
    {
    }

    private static void OnRemovingBlockEmptyFunction(Byte3 p, PlacedMachine m)
    {
    }
}
