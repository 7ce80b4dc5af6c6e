/*
 * Applies per-quality-level terrain settings at startup: the first Terrain found gets its pixel
 * error, basemap distance, shadow casting, detail density, detail distance and material template
 * from the TerrainQSetting at the current Unity quality level's index, and the shadow and material
 * values are then logged.
 */
using UnityEngine;

/// <summary>
/// Serializable so each entry can be edited in the inspector; the initializers are the defaults for
/// new entries.
/// </summary>
[System.Serializable]
public sealed class TerrainQSetting
{
    public Material alternativeMaterial;
    public int pixelError = 10;
    public int baseMapDist = 200;
    public bool castShadows = true;
    public float detailDensity = 1f;
    public int detailDistance = 80;
}

sealed public class TerrainQualitySetter : MonoBehaviour
{
    //---------------------------------------------------------------------
	// MonoBehaviour fields
	//---------------------------------------------------------------------

    public TerrainQSetting[] qualityLevelSettings;

    //---------------------------------------------------------------------
    // MonoBehaviour callbacks
    //---------------------------------------------------------------------

    void Start()
    {
        Terrain t = FindObjectOfType<Terrain> ();
		// The quality level is used directly as an array index, so qualityLevelSettings needs one
		// entry per quality level, in the same order as the project's levels.
		int qualitylevel = QualitySettings.GetQualityLevel ();
		t.heightmapPixelError = qualityLevelSettings[qualitylevel].pixelError;
        t.basemapDistance = qualityLevelSettings[qualitylevel].baseMapDist;
		t.castShadows = qualityLevelSettings[qualitylevel].castShadows;
        t.detailObjectDensity = qualityLevelSettings[qualitylevel].detailDensity;
        t.detailObjectDistance = qualityLevelSettings[qualitylevel].detailDistance;
		t.materialTemplate = qualityLevelSettings[qualitylevel].alternativeMaterial;

		Print.LogWarning("setting shadows for terrain to this value: " + t.castShadows);
		Print.LogWarning("setting terrain material to this value: " + (t.materialTemplate != null ? t.materialTemplate.name : "null"));
    }
}
