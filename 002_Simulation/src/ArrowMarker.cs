/*
 * Bundles a target transform, its marker sprite and an offset, all assigned together by the
 * constructor.
 */
using UnityEngine;

internal sealed class ArrowMarker
{
	public Transform target;

	public UISprite icon;

	public Vector3 offset;

	public ArrowMarker(Transform target, UISprite icon, Vector3 offset)
	{
		this.target = target;
		this.icon = icon;
		this.offset = offset;
	}
}
