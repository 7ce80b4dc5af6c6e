/*
 * Draws a wire box gizmo for one team base trigger, placed by the layout's center, offset and
 * rotation for triggerIndex and sized from the bounds entry.
 */
using UnityEngine;

public class TeamBaseTriggerRenderer : MonoBehaviour {

	void OnDrawGizmos()
	{
		if (this.layout != null && this.bounds != null)
		{
			var size = this.bounds.extents[1] - this.bounds.extents[0];

			Matrix4x4 translation = Matrix4x4.identity;
			translation.SetTRS(this.layout.GetTeamBaseCenter(this.triggerIndex), Quaternion.identity, Vector3.one);

			Matrix4x4 rotation = Matrix4x4.identity;
			rotation.SetTRS(this.layout.GetTeamBaseOffset(this.triggerIndex), this.layout.GetTeamBaseRoatation(this.triggerIndex), Vector3.one);

			// The center is translated first and then rotated, and the offset is added last.
			Gizmos.matrix = rotation * translation;
			Gizmos.DrawWireCube(Vector3.zero, size);
		}
	}

	internal GameStateService layout;
	internal int triggerIndex;
	internal AnchorEntry bounds;
}
