/// <summary>
/// Merges the renderers of a set of cubes into a few combined meshes, gives them shared data
/// textures, and disables the source renderers. CombineCubes runs three steps in order.
/// CollectMeshFilters groups each kept cube's mesh filters and rotation under the hash of its dmj
/// value. BatchBuilder turns those groups into batch objects, whose meshes MeshBuilder assembles.
/// UpdateDataTextures then writes health tint and contact shadow values into each batch's textures.
/// The entriesByKey dictionary links the steps: it starts with an empty list per cube key,
/// BuildBatch appends every BatchEntry to its cube's list, and the texture pass and the
/// ChunkMeshUpdater read it back.
/// </summary>
internal sealed class CubeMeshCombiner
    {
        public CubeMeshCombiner() { }

        /// <summary>
        /// Loaded once through Resources.Load when the class initializes. BuildBatch clones it for
        /// each batch to make the material that reads the merged color texture in slot 0.
        /// </summary>
        private static readonly UnityEngine.Material baseMaterial = (UnityEngine.Material)UnityEngine.Resources.Load(ResourceStrings.DecodeString(-1506143070));

        /// <summary>
        /// excluded is one cube transform that stays out of the combined mesh even when it would
        /// otherwise qualify, so its renderers are not disabled here. The dictionaries are created
        /// fresh on each call, so no state carries over between calls.
        /// </summary>
        internal static void CombineCubes(UnityEngine.Transform root, Svelto.DataStructures.FasterList<CubeEntry> cubes, UnityEngine.Transform excluded)
        {
            System.Collections.Generic.Dictionary<int, UnityEngine.MeshFilter[]> filtersByKey = new System.Collections.Generic.Dictionary<int, UnityEngine.MeshFilter[]>();
            System.Collections.Generic.Dictionary<int, System.Collections.Generic.List<CubeMeshCombiner.BatchEntry>> entriesByKey = new System.Collections.Generic.Dictionary<int, System.Collections.Generic.List<CubeMeshCombiner.BatchEntry>>();
            System.Collections.Generic.Dictionary<int, UnityEngine.Quaternion> rotationsByKey = new System.Collections.Generic.Dictionary<int, UnityEngine.Quaternion>();
            System.Collections.Generic.Dictionary<CubeTypeID, UnityEngine.MeshFilter[]> filtersByType = new System.Collections.Generic.Dictionary<CubeTypeID, UnityEngine.MeshFilter[]>();
            CollectMeshFilters(cubes, excluded, filtersByKey, entriesByKey, rotationsByKey, filtersByType);
            CreateCombinedObject(root, filtersByKey, entriesByKey, rotationsByKey);
            // Must come after CreateCombinedObject. The entry lists stay empty until BuildBatch
            // fills them, and PixelOffset is only set while the mesh is built, so an earlier
            // texture pass would find no entries to write.
            UpdateDataTextures(cubes, entriesByKey);
        }

        private static void CreateCombinedObject(UnityEngine.Transform root, System.Collections.Generic.Dictionary<int, UnityEngine.MeshFilter[]> filtersByKey, System.Collections.Generic.Dictionary<int, System.Collections.Generic.List<CubeMeshCombiner.BatchEntry>> entriesByKey, System.Collections.Generic.Dictionary<int, UnityEngine.Quaternion> rotationsByKey)
        {
            UnityEngine.GameObject combined = CubeMeshCombiner.BatchBuilder.CreateBatchObject(filtersByKey, entriesByKey, rotationsByKey);
            // The combined vertices already carry each cube's grid position and rotation. The
            // batch root therefore sits at zero offset and identity rotation under root.parent
            // instead of taking root's pose.
            combined.transform.parent = root.parent;
            combined.transform.localPosition = UnityEngine.Vector3.zero;
            combined.transform.localRotation = UnityEngine.Quaternion.identity;
            // The updater lives on root.parent and keeps the batch root plus the same entriesByKey
            // dictionary, which is fully populated by this point.
            ChunkMeshUpdater updater = root.parent.gameObject.AddComponent<ChunkMeshUpdater>();
            updater.chunkObject = combined;
            updater.chunkTextures = entriesByKey;
        }

        private static void CollectMeshFilters(Svelto.DataStructures.FasterList<CubeEntry> cubes, UnityEngine.Transform excluded, System.Collections.Generic.Dictionary<int, UnityEngine.MeshFilter[]> filtersByKey, System.Collections.Generic.Dictionary<int, System.Collections.Generic.List<CubeMeshCombiner.BatchEntry>> entriesByKey, System.Collections.Generic.Dictionary<int, UnityEngine.Quaternion> rotationsByKey, System.Collections.Generic.Dictionary<CubeTypeID, UnityEngine.MeshFilter[]> filtersByType)
        {
            for (int index = cubes.Count - 1; index >= 0; index--)
            {
                UnityEngine.Transform cubeTransform = cubes[index].bcr;
                int key;
                UnityEngine.MeshRenderer[] renderers;
                Cube cube = cubes[index].bcs;
                // A skipped cube gets no key in entriesByKey, so UpdateDataTextures ignores it and
                // its renderers stay enabled.
                if (ShouldSkipCube(cube, cubeTransform) || cubeTransform == excluded)
                    continue;
                // BatchBuilder later turns this key back into a grid position with Byte3.KeyGrid,
                // so the hash must encode the cube's grid cell.
                key = cube.dmj.GetHashCode();
                // Every MeshRenderer below the cube contributes its MeshFilter. At least one
                // renderer is needed, because renderers[0] is read for the rotation.
                renderers = cubeTransform.GetComponentsInChildren<UnityEngine.MeshRenderer>();
                System.Collections.Generic.List<UnityEngine.MeshFilter> filters = new System.Collections.Generic.List<UnityEngine.MeshFilter>();
                UnityEngine.Transform firstTransform = null;
                foreach (UnityEngine.MeshRenderer renderer in renderers)
                {
                    UnityEngine.MeshFilter filter = renderer.GetComponent<UnityEngine.MeshFilter>();
                    filters.Add(filter);
                    if (firstTransform == null)
                        firstTransform = renderer.transform.transform;
                }
                UnityEngine.Quaternion rotation;
                {
                    // Multiplying the hierarchy root's world-to-local matrix by the first
                    // renderer's local-to-world matrix gives that renderer's transform relative to
                    // transform.root, not relative to the root parameter. Column 2 is the forward
                    // axis and column 1 the up axis, so LookRotation rebuilds the relative
                    // rotation. For example, a renderer yawed 90 degrees under an unrotated root
                    // yields a 90-degree yaw. That one rotation is used for all filters of the
                    // cube.
                    UnityEngine.Matrix4x4 matrix = renderers[0].transform.root.worldToLocalMatrix * renderers[0].transform.localToWorldMatrix;
                    rotation = UnityEngine.Quaternion.LookRotation((UnityEngine.Vector3)matrix.GetColumn(2), (UnityEngine.Vector3)matrix.GetColumn(1));
                }
                // Dictionary.Add throws if two kept cubes share a dmj hash. Every kept cube starts
                // with an empty entry list that BuildBatch fills later.
                entriesByKey.Add(key, new System.Collections.Generic.List<CubeMeshCombiner.BatchEntry>());
                filtersByKey.Add(key, filters.ToArray());
                rotationsByKey[key] = rotation;
            }
        }

        /// <summary>
        /// Makes two passes over the same cubes. The first writes one tint pixel per entry from the
        /// cube's health. The second raises shadow alpha on faces that touch a combined neighbour.
        /// Entries of one batch share their pixel arrays and textures, so each touched texture is
        /// collected once by FilterInstanceId and uploaded after its pass.
        /// </summary>
        private static void UpdateDataTextures(Svelto.DataStructures.FasterList<CubeEntry> cubes, System.Collections.Generic.Dictionary<int, System.Collections.Generic.List<CubeMeshCombiner.BatchEntry>> entriesByKey)
        {
            ConnectionNode neighbour;
            CubeMeshCombiner.BatchEntry tintEntry;
            CubeMeshCombiner.BatchEntry shadowEntry;
            int cubeIndex;
            float healthRatio;
            int entryIndex;
            int shadowCubeIndex;
            Cube cube;
            int childIndex;
            int shadowEntryIndex;
            System.Collections.Generic.Dictionary<int, CubeMeshCombiner.BatchEntry> tintEntries = new System.Collections.Generic.Dictionary<int, CubeMeshCombiner.BatchEntry>();
            Cube damagedCube;
            CubeMeshCombiner.BatchEntry tintTarget;
            System.Collections.Generic.Dictionary<int, CubeMeshCombiner.BatchEntry> shadowEntries;
            CubeMeshCombiner.BatchEntry shadowTarget;
            Svelto.DataStructures.FasterList<ConnectionNode> children;
            int key;
            System.Collections.Generic.List<CubeMeshCombiner.BatchEntry> entries;
            UnityEngine.Color32[] tintPixels;
            int pixelIndex;
            System.Collections.Generic.Dictionary<int, CubeMeshCombiner.BatchEntry>.ValueCollection.Enumerator tintEnumerator;
            int cubeKey;
            System.Collections.Generic.List<CubeMeshCombiner.BatchEntry> cubeEntries;
            UnityEngine.Color32[] shadowPixels;
            int face;
            System.Collections.Generic.Dictionary<int, CubeMeshCombiner.BatchEntry>.ValueCollection.Enumerator shadowEnumerator;
            for (cubeIndex = 0; cubeIndex < cubes.Count; cubeIndex++)
            {
                damagedCube = cubes[cubeIndex].bcs;
                key = damagedCube.dmj.GetHashCode();
                // Full health keeps a ratio of 1 and alpha 255; any other ratio is capped at 0.2.
                // For example, 50/100 gives 0.5, capped to 0.2, so alpha is (byte)(0.2*255) = 51;
                // 10/100 gives 0.1, so alpha is 25.
                healthRatio = damagedCube.dmd / (float)damagedCube.dme;
                if (healthRatio != 1)
                    healthRatio = UnityEngine.Mathf.Min(healthRatio, 0.20F);
                UnityEngine.Color32 tint = new UnityEngine.Color32(0, 0, 0, (byte)(healthRatio * 255));
                // Cubes that CollectMeshFilters left out have no key here and are skipped.
                if (entriesByKey.TryGetValue(key, out entries))
                {
                    for (entryIndex = entries.Count - 1; entryIndex >= 0; entryIndex--)
                    {
                        tintEntry = entries[entryIndex];
                        tintPixels = tintEntry.TintPixels;
                        // Keeps one entry per batch filter, so that batch's tint texture is
                        // uploaded only once after all of its pixels are written.
                        if (!tintEntries.ContainsKey(tintEntry.FilterInstanceId))
                            tintEntries[tintEntry.FilterInstanceId] = tintEntry;
                        // PixelOffset is entryNumber times the pixels-per-cube count, so dividing
                        // recovers the entry number. The tint texture holds one pixel per entry;
                        // for example, entry 37 writes pixel 37.
                        pixelIndex = tintEntry.PixelOffset / ChunkSizeUtil.GetPixelsPerCube();
                        tintPixels[pixelIndex] = tint;
                    }
                }
            }
            tintEnumerator = tintEntries.Values.GetEnumerator();
            try
            {
                while (tintEnumerator.MoveNext())
                {
                    tintTarget = tintEnumerator.Current;
                    tintTarget.TintTexture.SetPixels32(tintTarget.TintPixels);
                    // Apply(false, false) skips mipmap updates and keeps the texture readable, so
                    // the same CPU array can be edited and uploaded again later.
                    tintTarget.TintTexture.Apply(false, false);
                }
            }
            finally
            {
                ((System.IDisposable)tintEnumerator).Dispose();
            }
            shadowEntries = new System.Collections.Generic.Dictionary<int, CubeMeshCombiner.BatchEntry>();
            for (shadowCubeIndex = 0; shadowCubeIndex < cubes.Count; shadowCubeIndex++)
            {
                cube = cubes[shadowCubeIndex].bcs;
                cubeKey = cube.dmj.GetHashCode();
                if (entriesByKey.TryGetValue(cubeKey, out cubeEntries))
                {
                    // Only the children of the cube's anchor are checked. A child counts when
                    // isVisited is false and its own dmj hash is in entriesByKey, meaning it was
                    // combined as well.
                    children = cube.GetAnchor().GetChildren();
                    for (childIndex = children.Count - 1; childIndex >= 0; childIndex--)
                    {
                        neighbour = children[childIndex];
                        if (!neighbour.isVisited && entriesByKey.ContainsKey(neighbour.GetBlock().dmj.GetHashCode()))
                        {
                            for (shadowEntryIndex = cubeEntries.Count - 1; shadowEntryIndex >= 0; shadowEntryIndex--)
                            {
                                shadowEntry = cubeEntries[shadowEntryIndex];
                                shadowPixels = shadowEntry.ShadowPixels;
                                if (!shadowEntries.ContainsKey(shadowEntry.FilterInstanceId))
                                    shadowEntries[shadowEntry.FilterInstanceId] = shadowEntry;
                                // The grid offset from cube to neighbour picks this cube's face
                                // index. That index selects one pixel inside the entry's block, at
                                // PixelOffset + face.
                                face = (int)GridConversion.DirectionToFace((Int3)neighbour.GetBlock().dmj - (Int3)cube.dmj);
                                // Alpha is raised to 255 only when
                                // CubeFaceExtensions.IsFacingDirection accepts three inputs: the
                                // neighbour's cube data, its rotation from dmm, and the offset
                                // from the neighbour back to this cube. The arrays start zeroed
                                // and this pass only writes 255, so a face that does not match
                                // keeps alpha 0.
                                if (CubeFaceExtensions.IsFacingDirection(neighbour.GetBlock().GetData(), AnchorPoint.IndexToRotation(neighbour.GetBlock().dmm), ((Int3)cube.dmj - (Int3)neighbour.GetBlock().dmj).ToVector3()))
                                    shadowPixels[shadowEntry.PixelOffset + face].a = 255;
                            }
                        }
                    }
                }
            }
            shadowEnumerator = shadowEntries.Values.GetEnumerator();
            try
            {
                while (shadowEnumerator.MoveNext())
                {
                    shadowTarget = shadowEnumerator.Current;
                    shadowTarget.ShadowTexture.SetPixels32(shadowTarget.ShadowPixels);
                    // Same upload as the tint pass, once per batch shadow texture.
                    shadowTarget.ShadowTexture.Apply(false, false);
                }
            }
            finally
            {
                ((System.IDisposable)shadowEnumerator).Dispose();
            }
        }

        /// <summary>
        /// Cosmetic cubes are skipped. So is any cube with a CubeWheel, BaseWeapon, CubeHoverBlade,
        /// CubeEnemyRadar, CubeJet, LightSwitcher or SkipCubeCombining behaviour anywhere in its
        /// hierarchy. Skipped cubes keep drawing with their own renderers.
        /// </summary>
        private static bool ShouldSkipCube(Cube cube, UnityEngine.Transform cubeTransform)
        {
            UnityEngine.MonoBehaviour[] behaviours = cubeTransform.GetComponentsInChildren<UnityEngine.MonoBehaviour>();
            if (cube.GetData().category == CubeCategory.Cosmetic)
                return true;
            for (int index = 0; index < behaviours.Length; index++)
            {
                UnityEngine.MonoBehaviour behaviour = behaviours[index];
                if (behaviour is CubeWheel || behaviour is BaseWeapon || behaviour is CubeHoverBlade || behaviour is CubeEnemyRadar || behaviour is CubeJet || behaviour is LightSwitcher)
                    return true;
                if (behaviour is SkipCubeCombining)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Splits the collected filters into batch objects that each stay under a vertex budget,
        /// and gives each batch its mesh, materials and data textures.
        /// </summary>
        internal sealed class BatchBuilder
        {
            public BatchBuilder() { }

            /// <summary>
            /// Uses Alpha8 when alphaOnly is set and ARGB32 otherwise, with no mipmaps. Point
            /// filtering and clamping make each pixel read exactly at its UV center, with no
            /// blending into neighbouring entries. The returned array is width*height long and all
            /// zero; callers keep it as the CPU copy they edit and re-upload.
            /// </summary>
            public static UnityEngine.Texture2D CreateDataTexture(int width, int height, out UnityEngine.Color32[] pixels, bool alphaOnly)
            {
                UnityEngine.Texture2D texture = new UnityEngine.Texture2D(width, height, !alphaOnly ? UnityEngine.TextureFormat.ARGB32 : UnityEngine.TextureFormat.Alpha8, false);
                texture.filterMode = UnityEngine.FilterMode.Point;
                texture.wrapMode = UnityEngine.TextureWrapMode.Clamp;
                pixels = new UnityEngine.Color32[width * height];
                return texture;
            }

            /// <summary>
            /// Creates one BatchEntry for each shared material of each filter of each cube key, and
            /// groups the entries by material. When the next entry would bring the running vertex
            /// total to 65000 or more, the gathered groups become a batch object through BuildBatch
            /// and counting restarts. The returned root holds all batch objects.
            /// </summary>
            public static UnityEngine.GameObject CreateBatchObject(System.Collections.Generic.Dictionary<int, UnityEngine.MeshFilter[]> filtersByKey, System.Collections.Generic.Dictionary<int, System.Collections.Generic.List<CubeMeshCombiner.BatchEntry>> entriesByKey, System.Collections.Generic.Dictionary<int, UnityEngine.Quaternion> rotationsByKey)
            {
                CubeMeshCombiner.BatchEntry entry;
                int materialIndex;
                System.Collections.Generic.Dictionary<UnityEngine.Material, System.Collections.Generic.List<CubeMeshCombiner.BatchEntry>> entriesByMaterial;
                System.Collections.Generic.List<UnityEngine.Material> materials;
                int vertexCount;
                int filterIndex;
                UnityEngine.Material[] sharedMaterials;
                UnityEngine.GameObject batchRoot = new UnityEngine.GameObject(ResourceStrings.DecodeString(-1506143123));
                entriesByMaterial = new System.Collections.Generic.Dictionary<UnityEngine.Material, System.Collections.Generic.List<CubeMeshCombiner.BatchEntry>>();
                materials = new System.Collections.Generic.List<UnityEngine.Material>();
                vertexCount = 0;
                UnityEngine.MeshFilter filter;
                UnityEngine.MeshRenderer renderer;
                System.Collections.Generic.List<CubeMeshCombiner.BatchEntry> materialEntries;
                UnityEngine.Quaternion rotation;
                System.Collections.Generic.Dictionary<int, UnityEngine.MeshFilter[]>.Enumerator enumerator = filtersByKey.GetEnumerator();
                try
                {
                    while (enumerator.MoveNext())
                    {
                        Byte3 gridPosition;
                        UnityEngine.Vector3 position;
                        System.Collections.Generic.KeyValuePair<int, UnityEngine.MeshFilter[]> pair = enumerator.Current;
                        for (filterIndex = 0; filterIndex < pair.Value.Length; filterIndex++)
                        {
                            // Position and rotation come from the cube's key, so all filters of
                            // one cube share them. They are not taken from the filter's own
                            // transform.
                            gridPosition = Byte3.KeyGrid(pair.Key);
                            position = GridConversion.ByteToWorldPosition(gridPosition);
                            rotation = rotationsByKey[pair.Key];
                            filter = pair.Value[filterIndex];
                            renderer = filter.renderer as UnityEngine.MeshRenderer;
                            if (renderer != null && filter.sharedMesh != null)
                            {
                                sharedMaterials = renderer.sharedMaterials;
                                for (materialIndex = 0; materialIndex < sharedMaterials.Length; materialIndex++)
                                {
                                    entry = new CubeMeshCombiner.BatchEntry();
                                    entry.LocalMatrix.SetTRS(position, rotation, GridConversion.ScaleDownVector(UnityEngine.Vector3.one));
                                    entry.Rotation = rotation;
                                    entry.SourceMesh = filter.sharedMesh;
                                    entry.SourceKey = pair.Key;
                                    // Material slot i draws submesh i, and slots beyond the mesh's
                                    // submesh count reuse the last submesh. For example, three
                                    // materials on a two-submesh mesh map to submeshes 0, 1, 1.
                                    entry.SubMeshIndex = System.Math.Min(materialIndex, entry.SourceMesh.subMeshCount - 1);
                                    // Each entry later copies the whole source mesh, so a mesh
                                    // with three materials counts its vertices three times. The
                                    // 65000 budget keeps each combined mesh under the 65535-vertex
                                    // limit of 16-bit indices.
                                    if (vertexCount + entry.SourceMesh.vertexCount < 65000)
                                    {
                                        if (!entriesByMaterial.TryGetValue(sharedMaterials[materialIndex], out materialEntries))
                                        {
                                            materialEntries = new System.Collections.Generic.List<CubeMeshCombiner.BatchEntry>();
                                            materialEntries.Add(entry);
                                            entriesByMaterial.Add(sharedMaterials[materialIndex], materialEntries);
                                            materials.Add(sharedMaterials[materialIndex]);
                                        }
                                        else
                                        {
                                            materialEntries.Add(entry);
                                        }
                                        vertexCount += entry.SourceMesh.vertexCount;
                                    }
                                    else
                                    {
                                        // Builds a batch from what has been gathered, then resets
                                        // the groups. materialIndex-- makes the loop retry the
                                        // same material so it opens the next batch. For example,
                                        // at 64900 vertices an entry adding 200 triggers a flush
                                        // and then lands in a fresh batch with a total of 200.
                                        BuildBatch(entriesByKey, batchRoot, entriesByMaterial, materials);
                                        entriesByMaterial.Clear();
                                        materials.Clear();
                                        vertexCount = 0;
                                        materialIndex--;
                                    }
                                }
                                // The source renderer is hidden once all its materials are queued,
                                // since the batch now draws its geometry.
                                renderer.enabled = false;
                            }
                        }
                    }
                }
                finally
                {
                    ((System.IDisposable)enumerator).Dispose();
                }
                // Builds a batch from whatever is still gathered after the last filter.
                BuildBatch(entriesByKey, batchRoot, entriesByMaterial, materials);
                return batchRoot;
            }

            /// <summary>
            /// Materials whose shader name matches get three consecutive pixels in the colors row,
            /// starting at the offset recorded in colorOffsets. Those pixels hold a first color, a
            /// second color whose alpha is replaced by a float property, and a third color. For
            /// example, the second matching material fills pixels 3, 4 and 5. The 64-pixel row has
            /// room for 21 such materials. Every other material is cloned into otherMaterials in
            /// list order, so textures set on it later leave the original untouched.
            /// </summary>
            private static void FillMaterialColors(System.Collections.Generic.List<UnityEngine.Material> materials, UnityEngine.Color32[] colors, ref System.Collections.Generic.Dictionary<UnityEngine.Material, int> colorOffsets, out System.Collections.Generic.List<UnityEngine.Material> otherMaterials)
            {
                int offset = 0;
                otherMaterials = new System.Collections.Generic.List<UnityEngine.Material>();
                for (int index = 0; index < materials.Count; index++)
                {
                    UnityEngine.Material material = materials[index];
                    if (material.shader.name == ResourceStrings.DecodeString(-1506143143))
                    {
                        colorOffsets.Add(material, offset);
                        colors[offset++] = (UnityEngine.Color32)material.GetColor(ResourceStrings.DecodeString(-1506107509));
                        UnityEngine.Color secondColor = material.GetColor(ResourceStrings.DecodeString(-1506143186));
                        secondColor.a = material.GetFloat(ResourceStrings.DecodeString(-1506143203));
                        colors[offset++] = (UnityEngine.Color32)secondColor;
                        colors[offset++] = (UnityEngine.Color32)material.GetColor(ResourceStrings.DecodeString(-1506096469));
                    }
                    else
                    {
                        otherMaterials.Add(new UnityEngine.Material(material));
                    }
                }
            }

            /// <summary>
            /// Sizes the texture for the total entry count across all groups, at pixels-per-cube
            /// pixels each, in rows of 224. The row count then gets height &amp; 3 added: 5 rows
            /// become 6, 6 become 8, 7 become 10, and 4 stays 4. The zeroed array is uploaded once.
            /// The returned count feeds the tint texture and the visibility counter.
            /// </summary>
            private static int CreateShadowTexture(System.Collections.Generic.Dictionary<UnityEngine.Material, System.Collections.Generic.List<CubeMeshCombiner.BatchEntry>> entriesByMaterial, out UnityEngine.Color32[] pixels, out int height, out UnityEngine.Texture2D texture)
            {
                int count = 0;
                System.Collections.Generic.KeyValuePair<UnityEngine.Material, System.Collections.Generic.List<CubeMeshCombiner.BatchEntry>> pair;
                System.Collections.Generic.Dictionary<UnityEngine.Material, System.Collections.Generic.List<CubeMeshCombiner.BatchEntry>>.Enumerator enumerator = entriesByMaterial.GetEnumerator();
                try
                {
                    while (enumerator.MoveNext())
                    {
                        pair = enumerator.Current;
                        count += pair.Value.Count;
                    }
                }
                finally
                {
                    ((System.IDisposable)enumerator).Dispose();
                }
                height = UnityEngine.Mathf.CeilToInt(count * ChunkSizeUtil.GetPixelsPerCube() / 224F);
                height += (height & 3);
                texture = CreateDataTexture(224, height, out pixels, true);
                texture.SetPixels32(pixels);
                texture.Apply();
                return count;
            }

            /// <summary>
            /// Holds one pixel per entry in rows of 32, with the same height adjustment. For
            /// example, 100 entries need ceil(100/32) = 4 rows, which stay 4; 70 entries need 3
            /// rows, which become 6. The count is returned unchanged.
            /// </summary>
            private static int CreateTintTexture(out UnityEngine.Color32[] pixels, int count, out UnityEngine.Texture2D texture)
            {
                int height = UnityEngine.Mathf.CeilToInt(count / 32F);
                height += (height & 3);
                texture = CreateDataTexture(32, height, out pixels, true);
                texture.SetPixels32(pixels);
                texture.Apply();
                return count;
            }

            /// <summary>
            /// Turns one set of material groups into a child object with its own mesh, materials,
            /// and shadow, tint and color textures. Every matching-shader material collapses into a
            /// single clone of baseMaterial that reads the color texture, and the other materials
            /// follow as clones. The entries are then linked to this batch's shared data and
            /// appended to their cube's list.
            /// </summary>
            private static void BuildBatch(System.Collections.Generic.Dictionary<int, System.Collections.Generic.List<CubeMeshCombiner.BatchEntry>> entriesByKey, UnityEngine.GameObject parent, System.Collections.Generic.Dictionary<UnityEngine.Material, System.Collections.Generic.List<CubeMeshCombiner.BatchEntry>> entriesByMaterial, System.Collections.Generic.List<UnityEngine.Material> materials)
            {
                int listIndex;
                int entryIndex;
                System.Collections.Generic.List<System.Collections.Generic.List<CubeMeshCombiner.BatchEntry>> entryLists;
                System.Collections.Generic.List<UnityEngine.Material> batchMaterials;
                UnityEngine.MeshRenderer renderer;
                int shadowMaterialIndex;
                int tintMaterialIndex;
                UnityEngine.GameObject batchObject;
                UnityEngine.MeshFilter filter;
                UnityEngine.Texture2D colorTexture;
                int entryCount = 0;
                UnityEngine.Material colorMaterial;
                UnityEngine.Color32[] colors;
                System.Collections.Generic.Dictionary<UnityEngine.Material, int> colorOffsets = new System.Collections.Generic.Dictionary<UnityEngine.Material, int>();
                batchObject = new UnityEngine.GameObject(ResourceStrings.DecodeString(-1506143220));
                batchObject.transform.parent = parent.transform;
                UnityEngine.Texture2D shadowTexture;
                UnityEngine.Texture2D tintTexture;
                RendererVisibilityCounter visibilityCounter;
                UnityEngine.Color32[] shadowPixels;
                int shadowHeight;
                entryCount = CreateShadowTexture(entriesByMaterial, out shadowPixels, out shadowHeight, out shadowTexture);
                UnityEngine.Color32[] tintPixels;
                CreateTintTexture(out tintPixels, entryCount, out tintTexture);
                colorTexture = CreateDataTexture(64, 1, out colors, false);
                FillMaterialColors(materials, colors, ref colorOffsets, out batchMaterials);
                colorTexture.SetPixels32(colors);
                colorTexture.Apply();
                colorMaterial = new UnityEngine.Material(CubeMeshCombiner.baseMaterial);
                colorMaterial.SetTexture(ResourceStrings.DecodeString(-1506142983), colorTexture);
                // Slot 0 is always this color material. MeshBuilder puts every matching-shader
                // group into submesh 0 and numbers the others from 1, so with no matching
                // materials submesh 0 stays empty.
                batchMaterials.Insert(0, colorMaterial);
                for (shadowMaterialIndex = 0; shadowMaterialIndex < batchMaterials.Count; shadowMaterialIndex++)
                    batchMaterials[shadowMaterialIndex].SetTexture(ResourceStrings.DecodeString(-1506142999), shadowTexture);
                for (tintMaterialIndex = 0; tintMaterialIndex < batchMaterials.Count; tintMaterialIndex++)
                    batchMaterials[tintMaterialIndex].SetTexture(ResourceStrings.DecodeString(-1506143033), tintTexture);
                filter = batchObject.AddComponent<UnityEngine.MeshFilter>();
                renderer = batchObject.AddComponent<UnityEngine.MeshRenderer>();
                renderer.castShadows = true;
                renderer.receiveShadows = false;
                renderer.gameObject.layer = Layers.dbs;
                entryLists = new System.Collections.Generic.List<System.Collections.Generic.List<CubeMeshCombiner.BatchEntry>>(entriesByMaterial.Values);
                // Submesh i is drawn with batchMaterials[i]. MeshBuilder numbers the other
                // submeshes in entriesByMaterial enumeration order, while batchMaterials follows
                // the materials list, so both must list the non-matching materials in the same
                // order.
                renderer.sharedMaterials = batchMaterials.ToArray();
                // Building the mesh also sets each entry's PixelOffset and replaces its
                // SubMeshIndex with its submesh in the combined mesh.
                filter.sharedMesh = CubeMeshCombiner.MeshBuilder.BuildCombinedMesh(entriesByMaterial, colorOffsets, shadowHeight);
                // One counter per batch, created with the entry count and the renderer, and stored
                // on every entry as Slot.
                visibilityCounter = new RendererVisibilityCounter(entryCount, renderer);
                for (listIndex = 0; listIndex < entryLists.Count; listIndex++)
                {
                    for (entryIndex = 0; entryIndex < entryLists[listIndex].Count; entryIndex++)
                    {
                        // Every entry of the batch references the same arrays and textures, so an
                        // edit through any one entry changes the whole batch's data.
                        // FilterInstanceId is how UpdateDataTextures tells batches apart.
                        entryLists[listIndex][entryIndex].ShadowPixels = shadowPixels;
                        entryLists[listIndex][entryIndex].TintPixels = tintPixels;
                        entryLists[listIndex][entryIndex].ShadowTexture = shadowTexture;
                        entryLists[listIndex][entryIndex].TintTexture = tintTexture;
                        entryLists[listIndex][entryIndex].SourceFilter = filter;
                        entryLists[listIndex][entryIndex].FilterInstanceId = filter.GetInstanceID();
                        entryLists[listIndex][entryIndex].Slot = visibilityCounter;
                        // SourceKey is always a key that CollectMeshFilters added, so this lookup
                        // always finds a list.
                        entriesByKey[entryLists[listIndex][entryIndex].SourceKey].Add(entryLists[listIndex][entryIndex]);
                    }
                }
            }
        }

        /// <summary>
        /// Record for one material of one cube mesh inside a batch. BatchBuilder fills the
        /// placement fields, MeshBuilder sets PixelOffset and rewrites SubMeshIndex, and BuildBatch
        /// attaches the batch-wide textures, arrays, filter and counter.
        /// </summary>
        internal sealed class BatchEntry
        {
            public UnityEngine.Mesh SourceMesh;
            public UnityEngine.MeshFilter SourceFilter;
            public int FilterInstanceId;
            public UnityEngine.Quaternion Rotation;
            public RendererVisibilityCounter Slot;
            public UnityEngine.Texture2D ShadowTexture;
            public UnityEngine.Texture2D TintTexture;
            /// <summary>
            /// Holds the source submesh index until MeshBuilder replaces it with the submesh in the
            /// combined mesh.
            /// </summary>
            public int SubMeshIndex;
            public UnityEngine.Matrix4x4 LocalMatrix;
            /// <summary>
            /// Start of this entry's pixel block in the shadow texture, equal to entryNumber times
            /// pixels per cube; face indices are added to it.
            /// </summary>
            public int PixelOffset;
            public int SourceKey;
            public UnityEngine.Color32[] ShadowPixels;
            public UnityEngine.Color32[] TintPixels;

            public BatchEntry() { }
        }

        /// <summary>
        /// Joins one batch's entries into a single mesh, with submesh 0 for the merged color
        /// material and one further submesh per other material.
        /// </summary>
        internal sealed class MeshBuilder
        {
            public MeshBuilder() { }

            /// <summary>
            /// Shared by all calls to BuildCombinedMesh and cleared at the start of each one, so
            /// results from a previous call never leak into the next mesh.
            /// </summary>
            private static System.Collections.Generic.Dictionary<int, System.Collections.Generic.List<int>> subMeshTriangles = new System.Collections.Generic.Dictionary<int, System.Collections.Generic.List<int>>();

            /// <summary>
            /// The first nonzero channel among r, g and b picks the axis. Exactly 1 means the
            /// positive side (up, forward, right), and any other nonzero value means the negative
            /// side; the result is rotated by the entry rotation. For example, g = 0.5 gives
            /// rotation * back. When r, g and b are all 0 the method returns Vector3.one, which
            /// matches no face.
            /// </summary>
            private static UnityEngine.Vector3 ColorToDirection(UnityEngine.Color color, UnityEngine.Quaternion rotation)
            {
                if (color.r != 0)
                {
                    if (color.r == 1)
                        return rotation * UnityEngine.Vector3.up;
                    else
                        return rotation * UnityEngine.Vector3.down;
                }
                else if (color.g != 0)
                {
                    if (color.g == 1)
                        return rotation * UnityEngine.Vector3.forward;
                    else
                        return rotation * UnityEngine.Vector3.back;
                }
                else if (color.b != 0)
                {
                    if (color.b == 1)
                        return rotation * UnityEngine.Vector3.right;
                    else
                        return rotation * UnityEngine.Vector3.left;
                }
                return UnityEngine.Vector3.one;
            }

            /// <summary>
            /// Unity's Vector3 == allows only a tiny tolerance, so a rotated direction must land
            /// almost exactly on an axis. Anything else, including Vector3.one, becomes
            /// CubeFace.Other.
            /// </summary>
            private static CubeFace DirectionToCubeFace(UnityEngine.Vector3 direction)
            {
                if (direction == UnityEngine.Vector3.up)
                    return CubeFace.Up;
                if (direction == UnityEngine.Vector3.down)
                    return CubeFace.Down;
                if (direction == UnityEngine.Vector3.left)
                    return CubeFace.Left;
                if (direction == UnityEngine.Vector3.right)
                    return CubeFace.Right;
                if (direction == UnityEngine.Vector3.forward)
                    return CubeFace.Front;
                if (direction == UnityEngine.Vector3.back)
                    return CubeFace.Back;
                return CubeFace.Other;
            }

            /// <summary>
            /// Works in two passes. The first totals vertices so every attribute array is allocated
            /// once. The second copies each entry's transformed geometry at a running vertex
            /// offset, writes per-vertex color coordinates and data UVs, and collects triangles by
            /// submesh. entryNumber runs across all groups, giving each entry its slot in the
            /// shadow and tint textures.
            /// </summary>
            public static UnityEngine.Mesh BuildCombinedMesh(System.Collections.Generic.Dictionary<UnityEngine.Material, System.Collections.Generic.List<CubeMeshCombiner.BatchEntry>> entriesByMaterial, System.Collections.Generic.Dictionary<UnityEngine.Material, int> colorOffsets, int shadowHeight)
            {
                int vertexOffset;
                UnityEngine.Mesh mesh;
                UnityEngine.Mesh sourceMesh;
                int totalVertices = 0;
                int vertexIndex;
                CubeMeshCombiner.BatchEntry entry;
                int subMesh;
                int entryNumber = 0;
                int colorOffset;
                int triangleIndex;
                int countIndex;
                System.Collections.Generic.List<CubeMeshCombiner.BatchEntry> entries;
                int sizeIndex;
                int buildIndex;
                UnityEngine.Color[] colors;
                int subMeshCount;
                int triangleCount;
                CubeMeshCombiner.BatchEntry sizeEntry;
                int[] triangles;
                int triangleOffset;
                UnityEngine.Matrix4x4 normalMatrix;
                int face;
                int[] sourceTriangles;
                System.Collections.Generic.List<CubeMeshCombiner.BatchEntry> countEntries;
                UnityEngine.Vector3[] vertices;
                UnityEngine.Vector3[] normals;
                UnityEngine.Vector4[] tangents;
                UnityEngine.Vector2[] uvs;
                UnityEngine.Vector2[] dataUvs;
                int subMeshKey;
                System.Collections.Generic.Dictionary<UnityEngine.Material, System.Collections.Generic.List<CubeMeshCombiner.BatchEntry>>.Enumerator countEnumerator = entriesByMaterial.GetEnumerator();
                try
                {
                    while (countEnumerator.MoveNext())
                    {
                        countEntries = countEnumerator.Current.Value;
                        for (countIndex = 0; countIndex < countEntries.Count; countIndex++)
                            totalVertices += countEntries[countIndex].SourceMesh.vertexCount;
                    }
                }
                finally
                {
                    ((System.IDisposable)countEnumerator).Dispose();
                }
                vertices = new UnityEngine.Vector3[totalVertices];
                normals = new UnityEngine.Vector3[totalVertices];
                tangents = new UnityEngine.Vector4[totalVertices];
                uvs = new UnityEngine.Vector2[totalVertices];
                dataUvs = new UnityEngine.Vector2[totalVertices];
                colors = new UnityEngine.Color[totalVertices];
                mesh = new UnityEngine.Mesh();
                mesh.name = ResourceStrings.DecodeString(-1506143050);
                subMesh = 0;
                subMeshCount = 1;
                vertexOffset = 0;
                subMeshTriangles.Clear();
                System.Collections.Generic.Dictionary<UnityEngine.Material, System.Collections.Generic.List<CubeMeshCombiner.BatchEntry>>.Enumerator enumerator = entriesByMaterial.GetEnumerator();
                int pixelX;
                int pixelY;
                System.Collections.Generic.Dictionary<int, System.Collections.Generic.List<int>>.KeyCollection.Enumerator keyEnumerator;
                try
                {
                    while (enumerator.MoveNext())
                    {
                        System.Collections.Generic.KeyValuePair<UnityEngine.Material, System.Collections.Generic.List<CubeMeshCombiner.BatchEntry>> pair = enumerator.Current;
                        entries = pair.Value;
                        colorOffset = -1;
                        // All matching-shader groups share submesh 0 and carry their color offset;
                        // every other group takes the next submesh number, starting at 1.
                        if (colorOffsets.ContainsKey(pair.Key))
                        {
                            subMesh = 0;
                            colorOffset = colorOffsets[pair.Key];
                        }
                        else
                        {
                            subMesh = subMeshCount++;
                        }
                        triangleCount = 0;
                        // Triangle counts use the source SubMeshIndex, which is overwritten only
                        // later in the loop.
                        for (sizeIndex = 0; sizeIndex < entries.Count; sizeIndex++)
                        {
                            sizeEntry = entries[sizeIndex];
                            if (sizeEntry.SourceMesh)
                                triangleCount += sizeEntry.SourceMesh.GetTriangles(sizeEntry.SubMeshIndex).Length;
                        }
                        triangles = new int[triangleCount];
                        triangleOffset = 0;
                        for (buildIndex = 0; buildIndex < entries.Count; buildIndex++)
                        {
                            entry = entries[buildIndex];
                            sourceMesh = entry.SourceMesh;
                            if (sourceMesh)
                            {
                                normalMatrix = entry.LocalMatrix;
                                // The inverse-transpose keeps normals and tangents perpendicular
                                // to their surfaces even when the matrix scales unevenly.
                                normalMatrix = normalMatrix.inverse.transpose;
                                // An attribute the source lacks, such as tangents or UVs, copies
                                // nothing and leaves zeros in this entry's range.
                                TransformVertices(sourceMesh.vertices, vertices, vertexOffset, entry.LocalMatrix);
                                TransformNormals(sourceMesh.normals, normals, vertexOffset, normalMatrix);
                                TransformTangents(sourceMesh.tangents, tangents, vertexOffset, normalMatrix);
                                CopyUvs(sourceMesh.uv, uvs, vertexOffset);
                                for (vertexIndex = vertexOffset; vertexIndex < vertexOffset + sourceMesh.vertices.Length; vertexIndex++)
                                {
                                    if (colorOffset >= 0)
                                        colors[vertexIndex] = new UnityEngine.Color((colorOffset + 0.5F) / 64, (colorOffset + 1.5F) / 64, (colorOffset + 2.5F) / 64, 0);
                                    else
                                        colors[vertexIndex] = UnityEngine.Color.black;
                                    // Face 6 is used when the source mesh has no color for this
                                    // vertex.
                                    face = 6;
                                    if (sourceMesh.colors.Length > vertexIndex - vertexOffset)
                                        face = (int)DirectionToCubeFace(ColorToDirection(sourceMesh.colors[vertexIndex - vertexOffset], entry.Rotation));
                                    // The data UV points at the center of pixel entryNumber *
                                    // pixels-per-cube + face in a 224-wide texture. For example,
                                    // index 450 gives x = 450 % 224 = 2 and y = 2, so the UV is
                                    // (2.5/224, 2.5/shadowHeight). UpdateDataTextures addresses
                                    // the same pixel as PixelOffset + face.
                                    pixelX = (entryNumber * ChunkSizeUtil.GetPixelsPerCube() + face) % 224;
                                    pixelY = UnityEngine.Mathf.FloorToInt((entryNumber * ChunkSizeUtil.GetPixelsPerCube() + face) / 224F);
                                    dataUvs[vertexIndex] = new UnityEngine.Vector2((pixelX + 0.5F) / 224, (pixelY + 0.5F) / shadowHeight);
                                }
                                // The source triangles are read before SubMeshIndex is
                                // overwritten. Their indices are shifted by vertexOffset so they
                                // point at this entry's copied vertices.
                                sourceTriangles = sourceMesh.GetTriangles(entry.SubMeshIndex);
                                entry.PixelOffset = entryNumber * ChunkSizeUtil.GetPixelsPerCube();
                                entry.SubMeshIndex = subMesh;
                                for (triangleIndex = 0; triangleIndex < sourceTriangles.Length; triangleIndex++)
                                    triangles[triangleIndex + triangleOffset] = sourceTriangles[triangleIndex] + vertexOffset;
                                triangleOffset += sourceTriangles.Length;
                                vertexOffset += sourceMesh.vertexCount;
                                entryNumber++;
                            }
                        }
                        // Several matching-shader groups append to the same submesh 0.
                        if (subMeshTriangles.ContainsKey(subMesh))
                        {
                            subMeshTriangles[subMesh].AddRange(triangles);
                        }
                        else
                        {
                            subMeshTriangles.Add(subMesh, new System.Collections.Generic.List<int>(triangles));
                        }
                    }
                }
                finally
                {
                    ((System.IDisposable)enumerator).Dispose();
                }
                // Vertices are assigned first because Unity checks the other arrays against the
                // vertex count. subMeshCount is set before SetTriangles so every collected submesh
                // index is valid.
                mesh.vertices = vertices;
                mesh.normals = normals;
                mesh.colors = colors;
                mesh.tangents = tangents;
                mesh.uv = uvs;
                mesh.uv2 = dataUvs;
                mesh.subMeshCount = subMeshCount;
                keyEnumerator = subMeshTriangles.Keys.GetEnumerator();
                try
                {
                    while (keyEnumerator.MoveNext())
                    {
                        subMeshKey = keyEnumerator.Current;
                        mesh.SetTriangles(subMeshTriangles[subMeshKey].ToArray(), subMeshKey);
                    }
                }
                finally
                {
                    ((System.IDisposable)keyEnumerator).Dispose();
                }
                return mesh;
            }

            /// <summary>
            /// Full point transform, including the entry's translation, written starting at offset.
            /// </summary>
            private static void TransformVertices(UnityEngine.Vector3[] source, UnityEngine.Vector3[] target, int offset, UnityEngine.Matrix4x4 matrix)
            {
                for (int index = 0; index < source.Length; index++)
                    target[index + offset] = matrix.MultiplyPoint(source[index]);
            }

            /// <summary>
            /// Transforms direction only, with no translation, and renormalizes the result.
            /// </summary>
            private static void TransformNormals(UnityEngine.Vector3[] source, UnityEngine.Vector3[] target, int offset, UnityEngine.Matrix4x4 matrix)
            {
                for (int index = 0; index < source.Length; index++)
                    target[index + offset] = matrix.MultiplyVector(source[index]).normalized;
            }

            /// <summary>
            /// Copies UVs unchanged, starting at offset.
            /// </summary>
            private static void CopyUvs(UnityEngine.Vector2[] source, UnityEngine.Vector2[] target, int offset)
            {
                System.Array.Copy(source, 0, target, offset, source.Length);
            }

            private static void CopyColors(UnityEngine.Color[] source, UnityEngine.Color[] target, int offset)
            {
                System.Array.Copy(source, 0, target, offset, source.Length);
            }

            /// <summary>
            /// Transforms the xyz direction and keeps w, the tangent's handedness sign, as it is.
            /// </summary>
            private static void TransformTangents(UnityEngine.Vector4[] source, UnityEngine.Vector4[] target, int offset, UnityEngine.Matrix4x4 matrix)
            {
                for (int index = 0; index < source.Length; index++)
                {
                    UnityEngine.Vector4 tangent = source[index];
                    UnityEngine.Vector3 direction = new UnityEngine.Vector3(tangent.x, tangent.y, tangent.z);
                    direction = matrix.MultiplyVector(direction).normalized;
                    target[index + offset] = new UnityEngine.Vector4(direction.x, direction.y, direction.z, tangent.w);
                }
            }
        }
    }
