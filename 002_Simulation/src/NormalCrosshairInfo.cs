/*
 * Serializable holder for the root object of the normal crosshair, set in the inspector.
 */
using System;
using UnityEngine;

[Serializable]
public sealed class NormalCrosshairInfo
{
	public GameObject CrosshairParent;
}
