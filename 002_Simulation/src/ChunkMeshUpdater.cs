/*
 * Keeps per-cube pixel data in shared chunk textures in step with cubes being added, removed or
 * damaged. chunkTextures maps a cube's grid-position hash to the batch entries that hold its
 * pixels. UpdateConnectivity writes shadow-texture alpha for the changed cubes and their connected
 * neighbours, and UpdateHealthTint writes one tint alpha per cube from its health. Both collect
 * the entries they touch in a dictionary keyed by FilterInstanceId, so each texture is uploaded
 * once per call after all pixel edits.
 */
using System;
using System.Collections.Generic;
using Svelto.DataStructures;
using UnityEngine;

public sealed class ChunkMeshUpdater : MonoBehaviour
{
	internal void UpdateMeshes(FasterList<Cube> a)
	{
		this.UpdateConnectivity(a, null);
	}

	internal void UpdateMeshesWithPrevious(FasterList<Cube> a, FasterList<Cube> b)
	{
		this.UpdateConnectivity(a, b);
	}

	internal void ApplyMeshChanges(FasterList<Cube> a, FasterList<Cube> b)
	{
		// Damaged (a) and removed (b) lists share one dictionary, so a texture touched by both is
		// uploaded once.
		Dictionary<int, CubeMeshCombiner.BatchEntry> dictionary = new Dictionary<int, CubeMeshCombiner.BatchEntry>();
		if (a != null)
		{
			this.UpdateHealthTint(a, dictionary);
		}
		if (b != null)
		{
			this.UpdateHealthTint(b, dictionary);
		}
		if (dictionary.Count > 0)
		{
			this.ApplyTintTextures(dictionary);
		}
	}

	private void ApplyShadowTextures(Dictionary<int, CubeMeshCombiner.BatchEntry> locations)
	{
		foreach (CubeMeshCombiner.BatchEntry batchEntry in locations.Values)
		{
			batchEntry.ShadowTexture.SetPixels32(batchEntry.ShadowPixels);
			// Apply(false, false) skips mipmap regeneration and keeps the texture readable for
			// later SetPixels32 calls.
			batchEntry.ShadowTexture.Apply(false, false);
		}
	}

	private void ApplyTintTextures(Dictionary<int, CubeMeshCombiner.BatchEntry> locations)
	{
		foreach (CubeMeshCombiner.BatchEntry batchEntry in locations.Values)
		{
			batchEntry.TintTexture.SetPixels32(batchEntry.TintPixels);
			batchEntry.TintTexture.Apply(false, false);
		}
	}

	private void UpdateConnectivity(FasterList<Cube> a, FasterList<Cube> b)
	{
		// Adding the second list to the set of the first logs a warning for any cube that appears
		// in both lists.
		HashSet<Cube> hashSet = new HashSet<Cube>();
		for (int i = 0; i < a.Count; i++)
		{
			hashSet.Add(a[i]);
		}
		if (b != null)
		{
			for (int j = 0; j < b.Count; j++)
			{
				if (!hashSet.Add(b[j]))
				{
					Print.LogWarning("REMOVED ITEM ALREADY IN SET");
				}
			}
		}
		Dictionary<int, CubeMeshCombiner.BatchEntry> dictionary = new Dictionary<int, CubeMeshCombiner.BatchEntry>();
		if (b != null)
		{
			// Removed cubes are processed before added ones, so an added cube's pixels are written
			// last and override any clearing from a removal.
			for (int k = b.Count - 1; k >= 0; k--)
			{
				int hashCode = b[k].gridPosition.GetHashCode();
				Cube cube = b[k];
				List<CubeMeshCombiner.BatchEntry> list;
				if (this.chunkTextures.TryGetValue(hashCode, out list))
				{
					this.UpdateNeighbourPixels(cube, dictionary, true);
					this.UpdateCubePixels(cube, list, dictionary, true);
				}
			}
		}
		for (int l = a.Count - 1; l >= 0; l--)
		{
			int hashCode2 = a[l].gridPosition.GetHashCode();
			Cube cube2 = a[l];
			List<CubeMeshCombiner.BatchEntry> list2;
			// Cubes with no entry under their position hash are skipped.
			if (this.chunkTextures.TryGetValue(hashCode2, out list2))
			{
				this.UpdateNeighbourPixels(cube2, dictionary, false);
				this.UpdateCubePixels(cube2, list2, dictionary, false);
			}
		}
		if (dictionary.Count > 0)
		{
			this.ApplyShadowTextures(dictionary);
		}
	}

	/// <summary>
	/// Each cube owns seven consecutive shadow pixels from PixelOffset: face slots indexed by the
	/// face number and a seventh slot that UpdateNeighbourPixels reads as the "cube present"
	/// marker. Adding sets all seven alphas to 255 and removing sets them to 0.
	/// </summary>
	private void UpdateCubePixels(Cube packet, List<CubeMeshCombiner.BatchEntry> locationsList, Dictionary<int, CubeMeshCombiner.BatchEntry> texturesNeedingUpdate, bool isRemoved)
	{
		ConnectionNode connectionNode = packet.GetConnectionNode();
		for (int i = locationsList.Count - 1; i >= 0; i--)
		{
			CubeMeshCombiner.BatchEntry batchEntry = locationsList[i];
			Color32[] colors = batchEntry.ShadowPixels;
			if (!texturesNeedingUpdate.ContainsKey(batchEntry.FilterInstanceId))
			{
				texturesNeedingUpdate[batchEntry.FilterInstanceId] = batchEntry;
			}
			int num = batchEntry.PixelOffset;
			byte a2 = 0;
			if (!isRemoved)
			{
				a2 = byte.MaxValue;
			}
			colors[num].a = a2;
			colors[num + 1].a = a2;
			colors[num + 2].a = a2;
			colors[num + 3].a = a2;
			colors[num + 4].a = a2;
			colors[num + 5].a = a2;
			colors[num + 6].a = a2;
			if (isRemoved)
			{
				// For a removed cube, a face slot is set back to 255 only where the connected cube
				// still exists and faces back toward it.
				FasterList<ConnectionNode> connections = connectionNode.GetConnections();
				for (int j = connections.Count - 1; j >= 0; j--)
				{
					ConnectionNode connection = connections[j];
					Cube otherCube = connection.GetBlock();
					Quaternion packetRotation = AnchorPoint.IndexToRotation(packet.rotationIndex);
					ConnectionPoint connectionPoint = connectionNode.GetConnectionPoint(connection);
					Vector3 a3 = packetRotation * connectionPoint.direction;
					int num2 = (int)GridConversion.VectorToFace(a3);
					if (!otherCube.IsDestroyed())
					{
						Vector3 vector = -a3;
						Quaternion rotation = AnchorPoint.IndexToRotation(otherCube.rotationIndex);
						bool flag = CubeFaceExtensions.IsFacingDirection(otherCube.GetData(), rotation, vector);
						if (flag)
						{
							colors[num + num2].a = byte.MaxValue;
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Updates the face slot of each unvisited connected cube whose marker alpha is 255. The face
	/// index comes from the offset from the neighbour to this cube, so the slot changed is the
	/// neighbour's face toward this cube.
	/// </summary>
	private void UpdateNeighbourPixels(Cube packet, Dictionary<int, CubeMeshCombiner.BatchEntry> dictionary, bool removing)
	{
		FasterList<ConnectionNode> connections = packet.GetConnectionNode().GetConnections();
		for (int i = connections.Count - 1; i >= 0; i--)
		{
			ConnectionNode connection = connections[i];
			List<CubeMeshCombiner.BatchEntry> list;
			if (!connection.isVisited && this.chunkTextures.TryGetValue(connection.GetBlock().gridPosition.GetHashCode(), out list))
			{
				for (int j = 0; j < list.Count; j++)
				{
					CubeMeshCombiner.BatchEntry batchEntry = list[j];
					Color32[] colors = batchEntry.ShadowPixels;
					if (colors[batchEntry.PixelOffset + 6].a == 255)
					{
						if (!dictionary.ContainsKey(batchEntry.FilterInstanceId))
						{
							dictionary[batchEntry.FilterInstanceId] = batchEntry;
						}
						int dirIndex = (int)GridConversion.DirectionToFace((Int3)packet.gridPosition - (Int3)connection.GetBlock().gridPosition);
						if (removing)
						{
							// On removal, the neighbour's face toward this cube is cleared
							// unconditionally.
							colors[batchEntry.PixelOffset + dirIndex].a = 0;
						}
						else
						{
							Vector3 dirToOther = ((Int3)connection.GetBlock().gridPosition - (Int3)packet.gridPosition).ToVector3();
							// On addition, the face is set only when this cube faces the
							// neighbour.
							bool flag = CubeFaceExtensions.IsFacingDirection(packet.GetData(), AnchorPoint.IndexToRotation(packet.rotationIndex), dirToOther);
							if (flag)
							{
								colors[batchEntry.PixelOffset + dirIndex].a = byte.MaxValue;
							}
						}
					}
				}
			}
		}
	}

	private void UpdateHealthTint(FasterList<Cube> cubesToUpdate, Dictionary<int, CubeMeshCombiner.BatchEntry> texturesNeedingUpdate)
	{
		for (int i = cubesToUpdate.Count - 1; i >= 0; i--)
		{
			int hashCode = cubesToUpdate[i].gridPosition.GetHashCode();
			Cube cube = cubesToUpdate[i];
			// Full health gives 1 (alpha 255). Any damage caps the ratio at 0.2, so 80 of 100
			// health becomes 0.2, which gives alpha 51.
			float num = (float)cube.currentHealth / (float)cube.totalHealth;
			if (cube.currentHealth != cube.totalHealth)
			{
				num = Math.Min(num, 0.2f);
			}
			List<CubeMeshCombiner.BatchEntry> list;
			if (this.chunkTextures.TryGetValue(hashCode, out list))
			{
				for (int j = list.Count - 1; j >= 0; j--)
				{
					CubeMeshCombiner.BatchEntry batchEntry = list[j];
					Color32[] tintPixels = batchEntry.TintPixels;
					if (!texturesNeedingUpdate.ContainsKey(batchEntry.FilterInstanceId))
					{
						texturesNeedingUpdate[batchEntry.FilterInstanceId] = batchEntry;
					}
					// The tint texture has one pixel per cube, so the shadow offset is divided by
					// the pixel count per cube.
					int num2 = batchEntry.PixelOffset / ChunkSizeUtil.GetPixelsPerCube();
					byte b = (byte)(num * 255f);
					tintPixels[num2].a = b;
				}
			}
		}
	}

	/// <summary>
	/// Must be filled before any update call. It is keyed by gridPosition.GetHashCode(), so
	/// positions with equal hashes share one list.
	/// </summary>
	internal Dictionary<int, List<CubeMeshCombiner.BatchEntry>> chunkTextures;

	internal GameObject chunkObject;

	private struct ChunkIndex
	{
		public ChunkIndex(int x, int y)
		{
			this.X = x;
			this.Y = y;
		}

		public int X;

		public int Y;
	}
}
