/*
 * Moves a group of grid blocks by a whole-cell offset, updating both the grid's block records and
 * each block's GameObject, then notifies listeners. A block whose target cell IsBlockAlreadySet
 * reports as unset is destroyed instead of moved. All the remaining blocks are cleared from the
 * grid before any of them is placed again.
 */
using Svelto.DataStructures;
using Svelto.IoC;
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using UnityEngine;

sealed class GridMoveCoordinator : InjectableBehaviour
{
    [Inject]
    public CubeEventHub Grid
    {
        private get
        {
            return _blockManipulator;
        }
        set
        {
            _blockManipulator = value;
        }
    }


    [Inject]
    public CubeDisconnector Displacer
    {
        private get
        {
            return _blockFactoryService;
        }
        set
        {
            _blockFactoryService = value;
        }
    }


    public GridMoveCoordinator()
    {
        _movedBlocks = new FasterList<Cube>();
        _goFasterList = new FasterList<GameObject>();

        // Starting with an empty delegate lets the event be invoked without a null check.
        this.onBlocksShifted = delegate
        {
        };
    }

    [MethodImpl(MethodImplOptions.Synchronized)]
    public void AddMovedListener(Action listener)
    {
        this.onBlocksShifted += listener;
    }

    [MethodImpl(MethodImplOptions.Synchronized)]
    public void RemoveMovedListener(Action listener)
    {
        this.onBlocksShifted -= listener;
    }

    public void OnDependenciesInjected()
    {
    }

    public void MoveGroup(HashSet<Cube> blocks, Int3 shift)
    {
        _shiftBlocks(blocks, shift);
    }

    private void _shiftBlocks(HashSet<Cube> blocks, Int3 shift)
    {
        // Both lists are reused between calls and kept index-aligned, so entry i of each belongs
        // to the same block.
        _movedBlocks.Clear();
        _goFasterList.Clear();

        int placeIndex;
        int clearIndex;

        List<Cube> blocksToDestroy = new List<Cube>();

        foreach (Cube block in blocks)
        {
            Int3 newPosition = (Int3)block.gridPosition + shift;
            if (!Grid.IsBlockAlreadySet(newPosition))
            {
                blocksToDestroy.Add(block);
                continue;
            }
            _movedBlocks.Add(block);
        }

        foreach (Cube block in blocksToDestroy)
            Displacer.DestroyBlock(block);

        blocksToDestroy = null;

        // Every old cell is cleared before any block is placed, so one moved block cannot wipe out
        // another. In a single pass, moving a block from x=3 to x=4 and then clearing x=4 for the
        // block that was there would erase the first one.
        for (clearIndex = 0; clearIndex < _movedBlocks.Count; clearIndex++)
        {
            GameObject blockGo = Grid.GetBlockGo(_movedBlocks[clearIndex].gridPosition);
            Grid.SetBlock(_movedBlocks[clearIndex].gridPosition, null, null);
            _goFasterList.Add(blockGo);
        }

        for (placeIndex = 0; placeIndex < _movedBlocks.Count; placeIndex++)
        {
            _movedBlocks[placeIndex].gridPosition = _movedBlocks[placeIndex].gridPosition + shift;
            // The view moves by the shift converted to world scale, relative to where it already
            // is, rather than being recomputed from the grid position.
            _goFasterList[placeIndex].transform.position += GridConversion.IntToScaledVector(shift);
            Grid.SetBlock(_movedBlocks[placeIndex].gridPosition, _movedBlocks[placeIndex], _goFasterList[placeIndex]);
        }

        onBlocksShifted();
    }

    private Action onBlocksShifted;
    private FasterList<Cube> _movedBlocks;
    private FasterList<GameObject> _goFasterList;
    private CubeEventHub _blockManipulator;
    private CubeDisconnector _blockFactoryService;

}
