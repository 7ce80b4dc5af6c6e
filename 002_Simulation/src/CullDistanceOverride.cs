/*
 * Makes the main camera draw the two ground camera layers out to its far clip plane, and can put
 * the earlier per-layer cull distances back.
 */
using System.Collections.Generic;
using UnityEngine;

sealed class CullDistanceOverride
{
    Dictionary<int, float> s_layerCullPreviousValues = new Dictionary<int, float>();

    bool _startOptimiserReceived;

    public void ApplyCullDistances()
    {
        Camera cam = Camera.main;
        float[] layerCullDistances = cam.layerCullDistances;

        // The original values are captured only on the first call, so repeated applies never
        // overwrite them with the overridden values.
        if(_startOptimiserReceived == false)
        {
            s_layerCullPreviousValues[Layers.GroundCamNormal] = layerCullDistances[Layers.GroundCamNormal];
            s_layerCullPreviousValues[Layers.GroundCamSpecial] = layerCullDistances[Layers.GroundCamSpecial];

            _startOptimiserReceived = true;
        }

        float refractionRenderingFarClipPlane = cam.farClipPlane;
        layerCullDistances[Layers.GroundCamNormal] = refractionRenderingFarClipPlane;
        layerCullDistances[Layers.GroundCamSpecial] = refractionRenderingFarClipPlane;

        // The array is assigned back because Camera.layerCullDistances returns a copy.
        cam.layerCullDistances = layerCullDistances;
    }


    public void RestoreCullDistances()
    {
        // There is nothing to restore if ApplyCullDistances never ran.
        if(_startOptimiserReceived == false)
            return;

        Camera cam = Camera.main;
        float[] layerCullDistances = cam.layerCullDistances;

        layerCullDistances[Layers.GroundCamNormal] = s_layerCullPreviousValues[Layers.GroundCamNormal];
        layerCullDistances[Layers.GroundCamSpecial] = s_layerCullPreviousValues[Layers.GroundCamSpecial];
        cam.layerCullDistances = layerCullDistances;
    }
}
