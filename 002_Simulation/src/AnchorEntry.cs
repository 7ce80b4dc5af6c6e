/*
 * Mutable record of Vector3 positions plus an enabled flag that defaults to true.
 */
using UnityEngine;

internal sealed class AnchorEntry
{
	public Vector3[] positions;
	public bool enabled = true;
}
