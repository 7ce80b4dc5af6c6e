/*
 * Serializable group of crosshair objects, so they can be assigned together in the Unity
 * inspector.
 */
using UnityEngine;

[System.Serializable]
public sealed class NanoBeamCrosshairInfo
{
    public GameObject CrosshairParent; //The parent of the crosshair part
    public GameObject MoveablePart; //The part that the hitmarker indicator would target
    public GameObject RangeIndicator; //The range indicator for the base xhair
}
