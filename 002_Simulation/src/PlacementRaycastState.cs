/*
 * Holds the state of a cube placement raycast: the hit, whether a target was found, highlight and
 * selection flags, the grid position, a cube, an active flag and a lock. Callers write it in
 * groups through SetTargetState, SetCooldownAndLock and UpdateGridPosition and read it through
 * accessors.
 */
using System.Runtime.CompilerServices;
using UnityEngine;
internal sealed class PlacementRaycastState : CubeSelector
{
	private bool hasTarget;

	public float cooldown;

	private RaycastHit hit;

	private bool locked;

	private bool selected;

	private bool highlighted;

	private Int3 gridPosition;

	private bool active;

	private Cube cube;

	[SpecialName]
	public RaycastHit Hit()
	{
		return hit;
	}

	private void SetHit(RaycastHit value)
	{
		hit = value;
	}

	[SpecialName]
	public bool IsReady()
	{
		// Ready requires both a found target and a zero cooldown.
		return hasTarget && cooldown == 0f;
	}

	[SpecialName]
	public bool CanAct()
	{
		// A lock always blocks action; when unlocked, only the cooldown decides.
		return IsLocked() ? false : cooldown == 0f;
	}

	[SpecialName]
	public bool IsLocked()
	{
		return locked;
	}

	private void SetLocked(bool value)
	{
		locked = value;
	}

	[SpecialName]
	public bool IsSelected()
	{
		return selected;
	}

	private void SetSelected(bool value)
	{
		selected = value;
	}

	[SpecialName]
	public bool IsHighlighted()
	{
		return highlighted;
	}

	private void SetHighlighted(bool value)
	{
		highlighted = value;
	}

	[SpecialName]
	public Int3 GridPosition()
	{
		return gridPosition;
	}

	private void SetGridPosition(Int3 value)
	{
		gridPosition = value;
	}

	[SpecialName]
	public bool IsActive()
	{
		return active;
	}

	[SpecialName]
	public void SetActiveState(bool value)
	{
		active = value;
	}

	[SpecialName]
	public Cube Cube()
	{
		return cube;
	}

	public void SetCube(Cube value)
	{
		cube = value;
	}

	public void SetTargetState(RaycastHit raycastHit, bool targetFound, bool isHighlighted, bool isSelected)
	{
		SetHit(raycastHit);
		hasTarget = targetFound;
		SetHighlighted(isHighlighted);
		SetSelected(isSelected);
	}

	public void SetCooldownAndLock(bool onCooldown, bool isLocked)
	{
		// Here cooldown is only ever set to 0 or 1, which makes the zero checks act as a flag. The
		// field is public, though, so other code can store other values.
		cooldown = (!onCooldown) ? 0f : 1f;
		SetLocked(isLocked);
	}

	public void UpdateGridPosition(Int3 position)
	{
		SetGridPosition(position);
	}
}
