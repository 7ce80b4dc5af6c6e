/*
 * Batches cube changes per chunk id and applies them to the chunk's rigidbody at the end of a
 * frame. Both start methods append their lists to the chunk's PendingChunkData, stop any routine
 * still waiting for that chunk and start a new UpdateChunk routine. Several calls before the frame
 * ends are therefore merged and applied by the last routine, using that routine's completion
 * action. UpdateChunk updates the meshes through the body's ChunkMeshUpdater, builds new parts
 * through the repository and reparents them under the body.
 */
using System.Collections.Generic;
using Svelto.DataStructures;
using Svelto.Tasks;
using UnityEngine;

internal sealed class ChunkPhysicsController
{
	/// <summary>
	/// Lists gathered for one chunk between updates; UpdateTask is the routine that will consume
	/// them.
	/// </summary>
	private sealed class PendingChunkData
	{
		public TaskRoutine UpdateTask;

		public FasterList<Cube> PrimaryItems;

		public FasterList<Cube> SecondaryItems;

		public FasterList<Cube> ObsoleteItems;

		public PendingChunkData()
		{
			PrimaryItems = new FasterList<Cube>();
			ObsoleteItems = new FasterList<Cube>();
		}
	}

	private GameStateService dataRepository;

	private GameObjectPool objectPool;

	private Dictionary<int, PendingChunkData> pendingChunks = new Dictionary<int, PendingChunkData>();

	[Svelto.IoC.Inject]
	internal GameStateService DataRepository
	{
		private get
		{
			return dataRepository;
		}
		set
		{
			dataRepository = value;
		}
	}

	[Svelto.IoC.Inject]
	internal GameObjectPool ObjectPool
	{
		private get
		{
			return objectPool;
		}
		set
		{
			objectPool = value;
		}
	}

	/// <summary>
	/// Queues the items as primary additions; the completion action is built with false as its last
	/// argument and is not returned.
	/// </summary>
	public void StartChunkUpdate(Rigidbody body, FasterList<Cube> items, FasterList<Cube> obsoleteItems, int chunkId, int dragArgumentA, int dragArgumentB)
	{
		global::System.Action<bool, bool> onComplete = ChassisBuilder.CreateDragAction(body, items, dragArgumentA, dragArgumentB, false);
		PendingChunkData pending = GetPendingData(chunkId);
		pending.PrimaryItems.AddRange(items);
		pending.ObsoleteItems.AddRange(obsoleteItems);
		if (pending.UpdateTask != null)
		{
			pending.UpdateTask.Stop();
		}
		pending.UpdateTask = TaskRunner.Instance.CreateTask(UpdateChunk(onComplete, chunkId, body));
		pending.UpdateTask.Start();
	}

	/// <summary>
	/// Works like StartChunkUpdate, but the items go to SecondaryItems, the action is built with
	/// true and it is returned so the caller can hold it.
	/// </summary>
	public global::System.Action<bool, bool> StartTrackedChunkUpdate(Rigidbody body, FasterList<Cube> items, FasterList<Cube> obsoleteItems, int chunkId, int dragArgumentA, int dragArgumentB)
	{
		global::System.Action<bool, bool> onComplete = ChassisBuilder.CreateDragAction(body, items, dragArgumentA, dragArgumentB, true);
		PendingChunkData pending = GetPendingData(chunkId);
		pending.SecondaryItems.AddRange(items);
		pending.ObsoleteItems.AddRange(obsoleteItems);
		if (pending.UpdateTask != null)
		{
			pending.UpdateTask.Stop();
		}
		pending.UpdateTask = TaskRunner.Instance.CreateTask(UpdateChunk(onComplete, chunkId, body));
		pending.UpdateTask.Start();
		return onComplete;
	}

	/// <summary>
	/// Creates the entry on first use with all three lists, so UpdateChunk can read SecondaryItems
	/// without a null check.
	/// </summary>
	private PendingChunkData GetPendingData(int chunkId)
	{
		if (!pendingChunks.TryGetValue(chunkId, out var value))
		{
			PendingChunkData created = (pendingChunks[chunkId] = new PendingChunkData());
			value = created;
			value.PrimaryItems = new FasterList<Cube>();
			value.ObsoleteItems = new FasterList<Cube>();
			value.SecondaryItems = new FasterList<Cube>();
		}
		return value;
	}

	private global::System.Collections.IEnumerator UpdateChunk(global::System.Action<bool, bool> onComplete, int chunkId, Rigidbody body)
	{
		// Waiting until the end of the frame lets later calls in the same frame add to the lists
		// before they are read.
		yield return new WaitForEndOfFrame();
		FasterList<Cube> itemsToAdd = pendingChunks[chunkId].PrimaryItems;
		FasterList<Cube> obsoleteItems = pendingChunks[chunkId].ObsoleteItems;
		FasterList<Cube> secondaryItems = pendingChunks[chunkId].SecondaryItems;
		// A destroyed body compares equal to null in Unity and ends the routine before any list is
		// cleared, so the queued cubes stay pending for the next update of this chunk.
		if (body == null)
		{
			yield break;
		}
		ChunkMeshUpdater meshUpdater = body.gameObject.GetComponent<ChunkMeshUpdater>();
		if (obsoleteItems.Count > 0 || secondaryItems.Count > 0)
		{
			// Secondary items are not cleared here because the next block still needs them.
			meshUpdater.ApplyMeshChanges(obsoleteItems, secondaryItems);
			obsoleteItems.Clear();
		}
		if (itemsToAdd.Count > 0 || secondaryItems.Count > 0)
		{
			meshUpdater.UpdateMeshesWithPrevious(itemsToAdd, secondaryItems);
			Transform[] transforms = null;
			// Layer and radius depend on the chunk: Layers.dbr with 1.5 when epn is true,
			// otherwise Layers.dbt with 3 or Layers.dbv with 10, depending on ConfigFlags.dyx().
			bool isPrimaryCube = DataRepository.epn(chunkId);
			if (itemsToAdd.Count > 0)
			{
				transforms = DataRepository.eqc(chunkId).nej(itemsToAdd, isPrimaryCube ? Layers.dbr : (ConfigFlags.dyx() ? Layers.dbt : Layers.dbv), isPrimaryCube ? 1.5f : (ConfigFlags.dyx() ? 3f : 10f), ObjectPool);
			}
			// When both lists are non-empty the transforms above are reparented before this result
			// replaces them.
			if (secondaryItems.Count > 0)
			{
				if (transforms != null)
				{
					ChassisBuilder.ReparentParts(body.transform, transforms);
				}
				transforms = DataRepository.eqc(chunkId).nek(secondaryItems, isPrimaryCube ? Layers.dbr : (ConfigFlags.dyx() ? Layers.dbt : Layers.dbv), isPrimaryCube ? 1.5f : (ConfigFlags.dyx() ? 3f : 10f), ObjectPool);
			}
			if (transforms != null)
			{
				ChassisBuilder.ReparentParts(body.transform, transforms);
			}
			// onComplete runs only when something was added; a call with only obsolete items
			// updates the mesh without it.
			onComplete(false, false);
			itemsToAdd.Clear();
			secondaryItems.Clear();
		}
	}
}
