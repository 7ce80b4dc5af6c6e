/*
 * Counts down calls and disables the mesh renderer on the call that reaches zero; later calls, or
 * a starting count of zero or less, do nothing.
 */
using UnityEngine;

internal sealed class RendererVisibilityCounter
{
	private int remainingCount;

	private MeshRenderer meshRenderer;

	public RendererVisibilityCounter(int count, MeshRenderer renderer)
	{
		remainingCount = count;
		meshRenderer = renderer;
	}

	public void DecrementAndHide()
	{
		if (remainingCount > 0)
		{
			remainingCount--;
			if (remainingCount == 0 && !(meshRenderer == null))
			{
				meshRenderer.enabled = false;
			}
		}
	}
}
