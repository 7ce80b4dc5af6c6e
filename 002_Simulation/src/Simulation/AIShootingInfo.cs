/*
 * Per-bot shooting tuning: the firing cone, the path radius used while approaching a seen target,
 * and the target-search limits.
 */
using UnityEngine;
using System;

namespace Simulation
{
	[Serializable]
	public sealed class AIShootingInfo
	{
		public float TargetAcquisitionAngle = 180.0f;
		public float FollowTargetWithinRanges = 50;
		public float TargetApproachPathRadius = 4;
		public float ShootWithinDegrees = 5;
		public bool RequireLineOfSightToFindTarget = true;
	}
}
