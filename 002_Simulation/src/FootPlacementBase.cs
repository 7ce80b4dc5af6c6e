/*
 * Probes the ground for a set of legs with raycasts. AddLeg and RemoveLeg keep activeLegs and
 * legSolver in step. Subclasses implement UpdatePlacement and UpdateTarget, and they call
 * UpdateLegVelocity before PlaceLeg so that cfu and cfv hold this frame's motion. PlaceLeg tries a
 * velocity-led ray and then a tilted fallback ray, marks the leg grounded or not, and records
 * groundDistance. TryFindGround accepts hits whose surface faces the ray and can move the leg's
 * target cfs one frame ahead of the hit point.
 */
using System.Collections.Generic;
using Simulation;
using UnityEngine;

internal abstract class FootPlacementBase
{
	/// <summary>
	/// An override should call the base, or activeLegs and legSolver drift apart.
	/// </summary>
	public virtual void AddLeg(CubeLeg leg)
	{
		this.activeLegs.Add(leg);
		this.legSolver.hut(leg);
	}

	public virtual void RemoveLeg(CubeLeg leg)
	{
		this.activeLegs.Remove(leg);
		this.legSolver.huu(leg);
	}

	/// <summary>
	/// cfu becomes the change in ver() since the previous call divided by deltaTime, and cfw stores
	/// ver() for the next call. Example: a move of 0.5 over 0.02 s gives cfv 25. deltaTime must be
	/// above zero, or cfu becomes infinite or NaN.
	/// </summary>
	protected void UpdateLegVelocity(CubeLeg leg, float deltaTime)
	{
		leg.vfj().cfu = (leg.ver() - leg.vfj().cfw) / deltaTime;
		leg.vfj().cfv = leg.vfj().cfu.magnitude;
		leg.vfj().cfw = leg.ver();
		Debug.DrawRay(leg.vet(), leg.vfj().cfu, Color.yellow);
	}

	protected void PlaceLeg(CubeLeg leg, float deltaTime)
	{
		if (!this.isDisabled)
		{
			// Example: cfv 3 with ntm() 6 gives speedFactor 0.5. Values above ntm() clamp to 1.
			float speedFactor = Mathf.Clamp01(leg.vfj().cfv / leg.vfn().ntm());
			Vector3 origin = leg.ver() + leg.vff() * leg.footOffsetToLegBase;
			Vector3 direction = leg.vez();
			if (!leg.vfj().cfy)
			{
				// While cfy is false, the first ray leans toward the direction of motion by up to
				// validLegRadius at full speed.
				direction += leg.vfj().cfu.normalized * leg.validLegRadius * speedFactor;
			}
			RaycastHit hit;
			bool found = this.TryFindGround(leg, origin, direction, leg.maxLegLength, out hit, deltaTime);
			if (found)
			{
				leg.vfj().cgl(true);
				this.groundDistance = Vector3.Distance(origin, hit.point);
				return;
			}
			// The fallback starts a quarter of the foot offset from ver(). It tilts vez() by 45
			// degrees times speedFactor, for example 22.5 degrees at 0.5, around an axis built
			// from cfu with its vff() component removed.
			origin = leg.ver() + leg.vff() * leg.footOffsetToLegBase * 0.25f;
			float upwardSpeed = Vector3.Dot(leg.vff(), leg.vfj().cfu);
			Quaternion rotation = Quaternion.AngleAxis(45f * speedFactor, Vector3.Cross((leg.vfj().cfu - leg.vff() * upwardSpeed).normalized, leg.vez()));
			direction = rotation * leg.vez();
			found = this.TryFindGround(leg, origin, direction, leg.maxLegLength, out hit, deltaTime);
			if (found)
			{
				leg.vfj().cgl(true);
				// This distance is measured from ver(), not from the fallback origin.
				this.groundDistance = Vector3.Distance(leg.ver(), hit.point);
				return;
			}
		}
		// Reached when placement is disabled or both rays miss. groundDistance float.MaxValue
		// means no ground.
		leg.vfj().cgl(false);
		this.groundDistance = float.MaxValue;
	}

	/// <summary>
	/// Returns true for any accepted hit, even when cfs is left unchanged. When cfs does move, it
	/// is placed cfu * deltaTime past the hit point, and it is copied to cfz while cfy is set.
	/// </summary>
	private bool TryFindGround(CubeLeg leg, Vector3 origin, Vector3 direction, float maxDistance, out RaycastHit hit, float deltaTime)
	{
		Debug.DrawRay(origin, direction * maxDistance, Color.green);
		if (Physics.Raycast(origin, direction, out hit, maxDistance, this.raycastMask) && this.IsFacingRay(hit, direction))
		{
			if ((leg.vfl().gkh && !leg.vfl().gki) || !this.IsWithinRadius(leg, hit.point, leg.validLegRadius, deltaTime))
			{
				leg.vfj().cfs = hit.point + leg.vfj().cfu * deltaTime;
				if (leg.vfj().cfy)
				{
					leg.vfj().cfz = leg.vfj().cfs;
				}
			}
			return true;
		}
		return false;
	}

	/// <summary>
	/// Compares the squared length against radius squared, which avoids a square root.
	/// </summary>
	private bool IsWithinRadius(CubeLeg leg, Vector3 point, float radius, float deltaTime)
	{
		return (leg.ver() + leg.vff() * leg.footOffsetToLegBase + leg.vez() * leg.vfj().cft - leg.vfj().cfs + leg.vfj().cfu * deltaTime).sqrMagnitude <= radius * radius;
	}

	private bool IsFacingRay(RaycastHit hit, Vector3 direction)
	{
		// The hit is accepted only when the dot product of the normal and the ray is below
		// 0.087156. A normal pointing against the ray passes; one pointing along it fails.
		float dot = Vector3.Dot(hit.normal, direction);
		return dot < 0.087156f;
	}

	public abstract void UpdatePlacement(float deltaTime);

	public abstract void UpdateTarget(float deltaTime);

	protected PhysicsBody legSolver;

	protected List<CubeLeg> activeLegs = new List<CubeLeg>();

	protected float groundDistance = float.MaxValue;

	protected int raycastMask = Layers.dcc;

	protected bool isDisabled;
}
