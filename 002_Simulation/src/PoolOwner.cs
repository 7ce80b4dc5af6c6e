/*
 * Mutable record holding an active flag, a collider, and start and end points that begin at zero.
 */
using UnityEngine;

internal sealed class PoolOwner
{
	public bool active;
	public Collider collider;
	public Vector3 start = Vector3.zero;
	public Vector3 end = Vector3.zero;
}
