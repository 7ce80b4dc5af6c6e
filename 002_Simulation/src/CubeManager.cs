/*
 * Places, builds and removes cubes on an editing grid and tells listeners when cubes are created
 * or destroyed. Placement is checked as a chain. First the hit object's layer or a machine's
 * connection point is checked, then the catalog's placement face. Last comes either an empty cell
 * gated by selector focus, or the selector's hover position; when that position lies beyond the
 * grid size and a cube sits at the hit, all cubes are shifted so the build fits. Every build path
 * registers the Cube and its GameObject in Grid, calls Remover.TakeCube and fires the created
 * listeners. RemoveCube and DestroyCube clear the cell, destroy the object and hand the type back
 * through ReturnCube.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Svelto.IoC;

sealed class CubeManager : InjectableBehaviour, CubeDisconnector
{
    /// <summary>
    /// Starts as an empty delegate so it can be invoked without a null check even when no listener
    /// is attached.
    /// </summary>
    Action<Cube> _onCubeCreated   = delegate { };

    Action<Cube> _onCubeDestroyed = delegate { };

    /// <summary>
    /// Synchronized locks on this instance, so concurrent add and remove calls on the listener
    /// delegates are serialized.
    /// </summary>
    [MethodImpl(MethodImplOptions.Synchronized)]
    public void AddCreatedListener(Action<Cube> listener)
    {
        _onCubeCreated += listener;
    }

    [MethodImpl(MethodImplOptions.Synchronized)]
    public void RemoveCreatedListener(Action<Cube> listener)
    {
        _onCubeCreated -= listener;
    }

    [MethodImpl(MethodImplOptions.Synchronized)]
    public void AddDestroyedListener(Action<Cube> listener)
    {
        _onCubeDestroyed += listener;
    }

    [MethodImpl(MethodImplOptions.Synchronized)]
    public void RemoveDestroyedListener(Action<Cube> listener)
    {
        _onCubeDestroyed -= listener;
    }

    [Inject]
    internal CubeEventHub Grid { private get; set; }

    [Inject]
    internal ICubeCatalog Catalog { private get; set; }

    [Inject]
    internal IEditorCubeFactory CubeFactory { private get; set; }

    [Inject]
    internal GridMoveCoordinator Storage { private get; set; }

    [Inject]
    internal CubeSelector Selector { private get; set; }

    [Inject]
    internal CubeDepotStorage Remover { private get; set; }

    [Inject]
    internal CubeTypeService TypeRegistry { private get; set; }

    public void OnDependenciesInjected() { }

    /// <summary>
    /// The out position is discarded; only whether the hover target is valid matters.
    /// Short-circuiting means the face and cell checks run only after the layer check passes.
    /// </summary>
    public bool CanPlaceCube(RaycastHit hit, CubeTypeID selectedCube)
    {
        Int3 cubePosition;

        return IsOverValidLayer(hit) && IsValidPlacementFace(hit.normal, selectedCube) && (IsOverAValidEmpyPosition(hit, selectedCube) || IsOverValidTarget(hit, selectedCube, out cubePosition));
    }

    /// <summary>
    /// selectedCube is not consulted; removal is allowed whenever the offset-1 cell from the hit is
    /// a valid grid position.
    /// </summary>
    public bool CanRemoveCube(RaycastHit hit, CubeTypeID selectedCube)
    {
        var selectedCubePosition = Grid.HitToCubePosition(hit, 1);

        return Grid.IsValidPosition(selectedCubePosition);
    }

    public GameObject BuildCube(CubeTypeID cubeTypeID, Vector3 position, Quaternion orientation)
    {
        // Converts the world position to a grid cell and narrows it to Byte3 before building.
        return CreateStaticCube((Byte3)GridConversion.ToGridPosition(position), orientation, cubeTypeID);
    }

    public GameObject BuildCubeFromData(AnchorPoint anchor)
    {
        // Rebuilds from saved anchor data, turning the stored rotation index back into a
        // quaternion.
        return CreateStaticCube(anchor.gridPosition, AnchorPoint.IndexToRotation(anchor.rotation), (CubeTypeID)anchor.cubeTypeId);
    }

    public GameObject  TryPlacingCube (RaycastHit hit, ICubeHolder holder)
    {
        // If neither the empty-cell check nor the hover-target check passes, nothing is built and
        // null is returned.
        if (IsOverValidLayer(hit) && IsValidPlacementFace(hit.normal, holder.selectedCubeID))
        {
            if (IsOverAValidEmpyPosition(hit, holder.selectedCubeID))
                return TryToCastACube(hit, holder);

            Int3 selectedCubePosition;

            if (IsOverValidTarget(hit, holder.selectedCubeID, out selectedCubePosition))
            {
                // For each axis, extend is the shift that brings the hover cell back into
                // 0..size-1. Below zero it is the positive distance; at or above size it is
                // negative. Example with size.x = 10: x = -2 gives extend.x = 2, x = 11 gives 10 -
                // 12 = -2, and x = 4 leaves 0.
                Vector3 extend = Vector3.zero;

                var size = Grid.GetGridSize();

                if (selectedCubePosition.x < 0)
                {
                    extend.x = selectedCubePosition.x * -1;
                }
                else if (selectedCubePosition.x >= size.x)
                {
                    extend.x = (size.x - (selectedCubePosition.x + 1));
                }

                if (selectedCubePosition.y < 0)
                {
                    extend.y = selectedCubePosition.y * -1;
                }
                else if (selectedCubePosition.y >= size.y)
                {
                    extend.y = (size.y - (selectedCubePosition.y + 1));
                }

                if (selectedCubePosition.z < 0)
                {
                    extend.z = selectedCubePosition.z * -1;
                }
                else if (selectedCubePosition.z >= size.z)
                {
                    extend.z = (size.z - (selectedCubePosition.z + 1));
                }

                var newCubePosition     = new Int3(extend);
                var offsetHitForExtend  = GridConversion.IntToScaledVector(newCubePosition);

                var historicalHitpos    = Grid.HitToCubePosition(hit, -1);

                var result = Grid.GetCubeExactlyAt(historicalHitpos);

                // The group is shifted only when a cube sits at the hit cell. The hit point moves
                // by the same world offset, so the cast below lands on the cell that moved with
                // the group.
                if (result != null)
                {
                    Storage.MoveGroup(Grid.GetAllCubes(), newCubePosition);

                    hit.point += offsetHitForExtend;
                }

                return  TryToCastACube(hit, holder);
            }
        }

        return null;
    }

    public GameObject GetCubeAtHit (RaycastHit hit)
    {
        var position = Grid.HitToCubePosition(hit, -1);

        return Grid.GetCubeExactlyAt(position);
    }

    public void RemoveCube (Cube cube)
    {
        // Listeners run before the cube is unregistered, while its grid cell and GameObject still
        // exist.
        _onCubeDestroyed(cube);

        CubeTypeID cubeTypeID = UnregisterCube(cube);

        Remover.ReturnCube(cubeTypeID);
    }

    public void DestroyCube (Cube cube)
    {
        // Does the same as RemoveCube, but without notifying the destroyed listeners.
        CubeTypeID cubeTypeID = UnregisterCube(cube);

        Remover.ReturnCube(cubeTypeID);
    }

    CubeTypeID UnregisterCube (Cube cube)
    {
        // The GameObject is looked up before SetCubeAt clears the cell's cube and object.
        GameObject cubeObject = Grid.GetCubeObjectAt(cube.gridPosition);

        Grid.SetCubeAt(cube.gridPosition, null, null);

        // Unity's Object.Destroy takes effect at the end of the frame, not immediately.
        UnityEngine.Object.Destroy(cubeObject);

        CubeTypeID cubeTypeID = cube.GetData().cubeType;

        return cubeTypeID;
    }

    public void DestroyAllCubes ()
    {
        // Works on a copy because UnregisterCube clears grid cells while the loop runs. Unlike
        // RemoveAllCubes, it neither fires listeners nor returns types to Remover.
        List<Cube> cubes = new List<Cube>(Grid.GetAllCubes());

        foreach (var cube in cubes)
        {
            UnregisterCube(cube);
        }
    }

    public void DestroyAllCubeObjects ()
    {
        // Destroys only the GameObjects; the Cube entries stay registered in the grid.
        List<Cube> cubes = new List<Cube>(Grid.GetAllCubes());

        foreach (var cube in cubes)
        {
            GameObject cubeObject = Grid.GetCubeObjectAt(cube.gridPosition);

            UnityEngine.Object.Destroy(cubeObject);
        }
    }

    public void RemoveAllCubes ()
    {
        // Goes through RemoveCube for each cube, so every one fires the destroyed listeners and is
        // returned to Remover.
        List<Cube> cubes = new List<Cube>(Grid.GetAllCubes());

        foreach (var cube in cubes)
        {
            RemoveCube(cube);
        }
    }

    bool IsValidPlacementFace (Vector3 normal, CubeTypeID cubeTypeID)
    {
        PersistentCubeData cubeData = Catalog.CubeTypeDataOf(cubeTypeID).cubeData;

        return CubeFaceExtensions.IsPlacementFace(cubeData, normal);
    }

    bool IsOverValidLayer (RaycastHit hit)
    {
        // With no machine at the hit cell, only hits on the STATIC_PROPS layer count. Over a
        // machine, the hit cell is taken relative to the machine's grid origin and un-rotated by
        // its tile rotation, so the connection-point check sees the offset in the tile's own
        // frame. A null view transform falls through to true.
        var position    = Grid.HitToCubePosition(hit, -1);

        var mi          = Grid.GetMachineAt(position);

        if(mi == null)
            return hit.transform.gameObject.layer == Layers.STATIC_PROPS;
        else
        {
            var point   = mi.GetView().transform;

            if(point != null)
            {
                var rotation = AnchorPoint.IndexToRotation(mi.GetTile().rotationIndex);

                var offset  = Quaternion.Inverse(rotation) * (position - new Int3(mi.GetGridPosition())).ToVector3();

                return CubeFaceExtensions.HasConnectionPoint(mi.GetTile().GetData(), point.rotation, hit.normal, offset);
            }
        }

        return true;
    }

    void  TryGetCubeAt(RaycastHit hit, ref GameObject result)
    {
        var cubePosition = Grid.HitToCubePosition(hit, -1);

        result = Grid.GetCubeExactlyAt(cubePosition);
    }

    bool IsOverAValidEmpyPosition(RaycastHit hit, CubeTypeID cubeTypeID)
    {
        // Valid only when the offset-1 cell is in range and empty, and even then only if the
        // selector reports focus unlocked; cubeTypeID plays no part.
        var cubePosition = Grid.HitToCubePosition(hit, 1);

        if(Grid.IsValidPosition(cubePosition))
        {
            bool isPositionEmpty = !Grid.ContainsCubeExactlyAt(cubePosition);

            if (isPositionEmpty)
                return IsOverValidTargetFocusUnlocked();
        }

        return false;
    }

	bool IsOverValidTarget(RaycastHit hit, CubeTypeID cubeTypeID, out Int3 cubePosition)
	{
		// Unlike the empty-position check, this ignores focus and reports the selector's hover
		// position, which may fall outside the grid size.
		cubePosition = default(Int3);

		var historicalCubePosition = Grid.HitToCubePosition(hit, 1);

		if(Grid.IsValidPosition(historicalCubePosition))
		{
			if (!Grid.ContainsCubeExactlyAt(historicalCubePosition))
			{
				cubePosition  = Selector.GetHoverPosition();
				return true;
			}
		}

		return false;
	}

    bool  IsOverValidTargetFocusUnlocked ()
    {
        return Selector.IsFocusUnlocked();
    }

    GameObject TryToCastACube(RaycastHit hit, ICubeHolder holder)
    {
        Int3 dynamicCubePosition    = Grid.HitToCubePosition(hit, 1);

        var cubeData                = Catalog.CubeTypeDataOf(holder.selectedCubeID);

        Vector3 upVector             = Vector3.up;

        var normal                  = hit.normal;

        // LookRotation needs forward and up that are not parallel. When the normal is within 60
        // degrees of vertical (|dot| > 0.5), forward switches to world forward. Example: a top
        // face with normal (0,1,0) gives dot 1, so forward becomes (0,0,1) and the cube's up is
        // the normal.
        if (Mathf.Abs(Vector3.Dot(normal, upVector)) > .5f)
        {
            upVector = Vector3.forward;
        }

        var rotation = Quaternion.LookRotation(upVector, normal);

        Telemetry.TrackNamedEvent(cubeData.name);

        return CreateCube((Byte3)dynamicCubePosition, rotation, holder);
    }

    GameObject CreateCube(Byte3 cubePosition, Quaternion rotation, ICubeHolder holder)
    {
        // Returns null for an unregistered type. The extra spin around the cube's own up axis by
        // holder.currentRotation, in degrees, is applied before the rotation index is taken, so
        // the stored index matches the final orientation.
        if (TypeRegistry.HasCubeType(holder.selectedCubeID))
        {
            var cubeInstance                = CubeFactory.BuildStaticCube(holder.selectedCubeID, GridConversion.ByteToWorldPosition(cubePosition), rotation);
            cubeInstance.AddComponent<CubeColorUpdater>();

            cubeInstance.transform.RotateAround(cubeInstance.transform.position, cubeInstance.transform.up, (float)holder.currentRotation);

            var model                       = new ConnectionNode();
            var cube                        = new Cube(cubeInstance.GetComponent<CubeInstance>(), model, Catalog.CubeTypeDataOf(holder.selectedCubeID).cubeData, cubePosition, AnchorPoint.RotationToIndex(cubeInstance.transform.rotation));

            model.SetBlock(cube);
            model.isVisited = false;

            cube.cost          = TypeRegistry.GetCubeIntAttributeA(holder.selectedCubeID);
            cube.originalCost  = cube.cost;

            // Grid registration, TakeCube and the created notification happen only after the cube
            // and its model are fully set up.
            Grid.SetCubeAt(cubePosition, cube, cubeInstance);

            Remover.TakeCube(holder.selectedCubeID);

            _onCubeCreated(cube);

            return cubeInstance;
        }

        return null;
    }

    GameObject CreateStaticCube(Byte3 cubePosition, Quaternion rotation, CubeTypeID cubeTypeID)
    {
        // Follows the same sequence as CreateCube but without the holder's extra spin; the index
        // comes straight from the given rotation.
        if (TypeRegistry.HasCubeType(cubeTypeID))
        {
            var cubeInstance                        = CubeFactory.BuildStaticCube(cubeTypeID, GridConversion.ByteToWorldPosition(cubePosition), rotation);
            cubeInstance.AddComponent<CubeColorUpdater>();

            var model                               = new ConnectionNode();
            var cube                                = new Cube(cubeInstance.GetComponent<CubeInstance>(), model, Catalog.CubeTypeDataOf(cubeTypeID).cubeData, cubePosition, AnchorPoint.RotationToIndex(rotation));

            model.SetBlock(cube);
            model.isVisited = false;

            cube.cost          = TypeRegistry.GetCubeIntAttributeA(cubeTypeID);
            cube.originalCost  = cube.cost;

            Grid.SetCubeAt(cubePosition, cube, cubeInstance);

            Remover.TakeCube(cubeTypeID);

            _onCubeCreated(cube);

            return cubeInstance;
        }

        return null;
    }

    public void CheckMachinePartsForInvalidCubes(MachineModel machineModel)
    {
        // Count() is re-read on each pass, and RemoveAt(i--) steps back so the element shifted
        // into slot i is checked too. Example: removing index 2 of five leaves four, and the loop
        // checks the new index 2 next.
        for (int i = 0; i < machineModel.GetCubeList().Count(); i++)
        {
            var cube = machineModel.GetCubeList().Get(i);

            if (!TypeRegistry.HasCubeType((CubeTypeID)cube.cubeType) || !Catalog.IsCubeValid((CubeTypeID)cube.cubeType))
            {
                machineModel.GetCubeList().RemoveAt(i--);
            }
        }
    }
}
