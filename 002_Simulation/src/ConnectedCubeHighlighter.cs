/*
 * Marks the cubes a machine cannot power within its CPU limit. It keeps two values reported by
 * PowerEvents, the limit and the machine's CPU total. A change to either triggers a rebuild when
 * the machine is over budget and clears the highlights otherwise. The rebuild walks breadth-first
 * from a root cube, admits each cube whose CPU cost still fits, and then flags every other
 * registered cube with notEnoughCPU and lists it in highlightedCubes. Cube placement and removal
 * events from CubeRegistry rerun the rebuild only while highlights exist.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Svelto.DataStructures;
using Svelto.IoC;
using UnityEngine;
internal sealed class ConnectedCubeHighlighter : InjectableBehaviour
{
	/// <summary>
	/// Both values start at zero, so nothing is highlighted until a machine CPU above the limit is
	/// reported.
	/// </summary>
	private uint cpuLimit;

	private uint machineCpu;

	private FasterList<Cube> highlightedCubes = new FasterList<Cube>();

	[Inject]
	public CpuMinimumService PowerEvents
	{
		private get;
		set;
	}

	[Inject]
	public CubeEventHub CubeRegistry
	{
		private get;
		set;
	}

	[Inject]
	public DrivingSeatTracker RootLocator
	{
		private get;
		set;
	}

	[Inject]
	public CubeTypeService CubeTypeCatalog
	{
		private get;
		set;
	}

	public void OnDependenciesInjected()
	{
		PowerEvents.__nb37d547d4677184cd2e761d0(OnCpuLimitChanged);
		PowerEvents.__ndaffd4ab0a6aaf20a81dea94(delegate(uint cpu)
		{
			// An unchanged value is ignored, so repeated notifications do not trigger a rebuild.
			if (cpu != machineCpu)
			{
				machineCpu = cpu;
				UpdateHighlightsForBudget();
			}
		});
		CubeRegistry.__n206cf23104fd04d5cb7e6dea(OnCubePlaced);
		CubeRegistry.__n2fc2085468fb7951adcdf9a9(OnCubeRemoved);
	}

	private void OnCpuLimitChanged(uint limit, float fraction)
	{
		if (limit == cpuLimit)
		{
			return;
		}
		cpuLimit = limit;
		UpdateHighlightsForBudget();
	}

	/// <summary>
	/// Highlights are rebuilt when the machine is over budget and cleared when within it.
	/// </summary>
	private void UpdateHighlightsForBudget()
	{
		if (machineCpu > cpuLimit)
		{
			RecalculateHighlights();
		}
		else
		{
			RemoveHighlights();
		}
	}

	private void OnCubePlaced(Byte3 position, PlacedMachine placed)
	{
		// A placed cube that is already highlighted needs no rebuild. Any other placement while
		// highlights exist can change which cubes fit.
		if (highlightedCubes.Count > 0 && !highlightedCubes.Contains(placed.GetTile()))
		{
			RecalculateHighlights();
		}
	}

	private void OnCubeRemoved(Byte3 position, PlacedMachine placed)
	{
		// A removal rebuilds only when highlights exist and the catalog's bool attribute for the
		// removed cube's type is true.
		if (highlightedCubes.Count > 0 && CubeTypeCatalog.GetCubeBoolAttributeA(placed.GetTile().GetData().cubeType))
		{
			RecalculateHighlights();
		}
	}

	public bool HasHighlights()
	{
		return highlightedCubes.Count > 0;
	}

	public System.Collections.ObjectModel.ReadOnlyCollection<Cube> GetHighlights()
	{
		return highlightedCubes.AsReadOnly();
	}

	public void ClearHighlights()
	{
		// Unlike RemoveHighlights, this only empties the list and leaves notEnoughCPU set on the
		// cube objects.
		highlightedCubes.Clear();
	}

	private void RecalculateHighlights()
	{
		Queue<Cube> pending = new Queue<Cube>();
		uint usedCpu;
		int index;
		Cube neighbour;
		HashSet<Cube> powered = new HashSet<Cube>();
		Cube root = GetRootCube();
		if (root == null)
		{
			// With no root the method returns at once, leaving the previous highlights and flags
			// in place.
			return;
		}
		usedCpu = 0u;
		pending.Enqueue(root);
		// For example, with a limit of 10, a root costing 4 and neighbours costing 5 and 3, the
		// root is admitted (4), then the 5 (9), and the 3 is skipped because 12 > 10.
		while (pending.Count > 0 && cpuLimit - usedCpu > 0u)
		{
			Cube current = pending.Dequeue();
			CubeTypeID cubeType = current.GetData().cubeType;
			uint cubeCpu = CubeTypeCatalog.GetCubeUIntAttribute(cubeType);
			// A cube that does not fit is skipped without queuing its neighbours, but the walk
			// goes on, so a cheaper cube later in the queue can still be admitted.
			if (usedCpu + cubeCpu <= cpuLimit)
			{
				powered.Add(current);
				usedCpu += cubeCpu;
				ConnectionNode node = current.GetAnchor();
				List<ConnectionPoint> points = node.GetConnectionPoints();
				for (index = 0; index < points.Count; index++)
				{
					ConnectionPoint point = points[index];
					neighbour = GetConnectedCube(node, point);
					// Checking both sets keeps a cube from being queued twice or revisited.
					if (neighbour != null && !powered.Contains(neighbour) && !pending.Contains(neighbour))
					{
						pending.Enqueue(neighbour);
					}
				}
			}
		}
		highlightedCubes.Clear();
		HashSet<Cube> allCubes = CubeRegistry.__n291fa496e082779c74575b07();
		// Every registered cube has its flag rewritten, so cubes that regained power are cleared
		// in the same pass.
		foreach (Cube cube in allCubes)
		{
			GameObject cubeObject = CubeRegistry.__n2283779fe611e7c0292da3bc(cube.dmj);
			if (cubeObject != null)
			{
				bool unpowered = !powered.Contains(cube);
				cubeObject.GetComponent<CubeColorUpdater>().notEnoughCPU = unpowered;
				if (unpowered)
				{
					highlightedCubes.Add(cube);
				}
			}
		}
	}

	private void RemoveHighlights()
	{
		foreach (Cube cube in highlightedCubes)
		{
			GameObject cubeObject = CubeRegistry.__n2283779fe611e7c0292da3bc(cube.dmj);
			if (cubeObject != null)
			{
				cubeObject.GetComponent<CubeColorUpdater>().notEnoughCPU = false;
			}
		}
		highlightedCubes.Clear();
	}

	private Cube GetConnectedCube(ConnectionNode node, ConnectionPoint point)
	{
		Cube cube = node.GetBlock();
		// The source cube must have a connection point for this direction and offset before the
		// code looks outward.
		if (!cube.dnb(Quaternion.identity, point.direction, point.offset))
		{
			return null;
		}
		// The point's direction is rotated by the cube's orientation to find the adjacent grid
		// cell.
		Quaternion rotation = AnchorPoint.IndexToRotation(cube.dmm);
		Vector3 direction = rotation * point.direction;
		Vector3 neighbourPosition = cube.dmj.ToVector3() + direction + point.offset;
		PlacedMachine placed = CubeRegistry.__n8d347f24a778d66a04bb8dae(new Byte3(neighbourPosition));
		if (placed == null)
		{
			return null;
		}
		Vector3 gridOrigin = GridConversion.ToGridPosition(placed.GetView().transform.position).ToVector3();
		Vector3 localOffset = neighbourPosition - gridOrigin;
		Cube neighbour = placed.GetTile();
		// The link counts only if the neighbour has a matching point facing back along -direction,
		// at the offset measured from the neighbour's own grid origin.
		if (CubeFaceExtensions.HasConnectionPoint(neighbour.GetData(), AnchorPoint.IndexToRotation(neighbour.dmm), -direction, localOffset))
		{
			return neighbour;
		}
		return null;
	}

	private Cube GetRootCube()
	{
		// Prefers the first seat and falls back to the first registered cube.
		Cube root = RootLocator.GetFirstSeat();
		if (root == null)
		{
			root = CubeRegistry.__n291fa496e082779c74575b07().First();
		}
		return root;
	}
}
