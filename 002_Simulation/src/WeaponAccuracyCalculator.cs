/*
 * Tracks two inaccuracy factors for one weapon, each clamped to 0 to 1: repeatFireFactor from
 * sustained or instant firing, and movementFactor from speed and gun rotation. Bind must run
 * before Update or ComputeSpreadDegrees, since it fetches the weapon controller and its
 * WeaponAccuracy settings from the tracker. Each Update advances both factors by frame time. It
 * then sets the spread angle to the base degrees plus each factor times its maximum degrees.
 */
using UnityEngine;

internal sealed class WeaponAccuracyCalculator
{
	public static float RecoveryDelaySeconds;

	public static float RecentFireWindowSeconds;

	private WeaponAccuracyTracker tracker;

	private float repeatFireFactor;

	private float movementFactor;

	private bool wasFiring;

	private float fireStartTime;

	private WeaponController weapon;

	private WeaponAccuracy accuracy;

	public WeaponAccuracyCalculator(WeaponAccuracyTracker accuracyTracker)
	{
		tracker = accuracyTracker;
	}

	public bool IsWeaponFiring()
	{
		return weapon.IsCoolingDown();
	}

	public Cube GetWeaponData()
	{
		return weapon.GetCurrentTarget();
	}

	public float ComputeSpreadDegrees()
	{
		// Blends the two factors weighted by their degree shares. With 2 movement and 6 repeat
		// degrees, a repeat factor of 0.5 and a movement factor of 1.0 give 0.5*0.75 + 1.0*0.25 =
		// 0.625. With no inaccuracy degrees it returns 0 rather than dividing by zero.
		float sumWeights = accuracy.MovementInAccuracyDegrees + accuracy.RepeatFireInAccuracyTotalDegrees;
		float a = 0f;
		if (sumWeights <= 0f)
		{
			return 0f;
		}
		a += repeatFireFactor * (accuracy.RepeatFireInAccuracyTotalDegrees / sumWeights);
		return a + movementFactor * (accuracy.MovementInAccuracyDegrees / sumWeights);
	}

	public bool IsTrackerDisabled()
	{
		return tracker != null && !tracker.gameObject.activeSelf;
	}

	public void Bind()
	{
		weapon = tracker.GetComponent<BaseWeapon>().__nd0bd664163c4aab615d3183d();
		accuracy = weapon.Accuracy;
	}

	public void Update()
	{
		UpdateRepeatFire();
		UpdateMovement();
		weapon.SetSpreadAngle(accuracy.BaseInAccuracyDegrees + movementFactor * accuracy.MovementInAccuracyDegrees + repeatFireFactor * accuracy.RepeatFireInAccuracyTotalDegrees);
	}

	private void UpdateRepeatFire()
	{
		if (weapon.Group != null)
		{
			// While __n9300d126705cd5ee695bc89c holds, or the last shot falls within
			// RecentFireWindowSeconds, the factor climbs. With a 2 s decay time and 0.02 s frames,
			// it gains 0.01 per frame.
			if (weapon.Group.__n9300d126705cd5ee695bc89c() || Time.time - weapon.GetLastFireTime() < RecentFireWindowSeconds)
			{
				if (repeatFireFactor < 1f && accuracy.RepeatFireInAccuracyDecayTime > 0f)
				{
					repeatFireFactor = Mathf.Clamp01(repeatFireFactor + Time.deltaTime / accuracy.RepeatFireInAccuracyDecayTime);
				}
			}
			else if (Time.time - fireStartTime > RecoveryDelaySeconds && repeatFireFactor > 0f && accuracy.RepeatFireInAccuracyRecoveryTime > 0f)
			{
				repeatFireFactor = Mathf.Clamp01(repeatFireFactor - Time.deltaTime / accuracy.RepeatFireInAccuracyRecoveryTime);
			}
			// This instant kick is a share of the total degrees: 1.5 of 6 degrees adds 0.25.
			if (weapon.Group.__n53bba11b106d9e42c6c1b091() && accuracy.RepeatFireInAccuracyTotalDegrees > 0f)
			{
				repeatFireFactor = Mathf.Clamp01(repeatFireFactor + accuracy.FireInstantAccuracyDecayDegrees / accuracy.RepeatFireInAccuracyTotalDegrees);
			}
			// fireStartTime is taken only on the first frame of firing, so recovery waits
			// RecoveryDelaySeconds from when firing began.
			if (weapon.Group.__n9300d126705cd5ee695bc89c())
			{
				if (!wasFiring)
				{
					fireStartTime = Time.time;
					wasFiring = true;
				}
			}
			else
			{
				wasFiring = false;
			}
		}
	}

	private void UpdateMovement()
	{
		Vector3 linearVelocity = weapon.GetLinearVelocity();
		float sqrMagnitude = linearVelocity.sqrMagnitude;
		float increase = 0f;
		bool changed = false;
		// Speeds are compared squared to avoid a square root. Above the max threshold the factor
		// rises at the decay rate, or jumps to full when no decay time is set.
		if (sqrMagnitude > accuracy.MovementMaxThresholdSpeed * accuracy.MovementMaxThresholdSpeed)
		{
			if (accuracy.MovementInAccuracyDecayTime > 0f)
			{
				increase = Mathf.Max(increase, Time.deltaTime / accuracy.MovementInAccuracyDecayTime);
				changed = true;
			}
			else
			{
				increase = 1f;
				changed = true;
			}
		}
		else if (sqrMagnitude > accuracy.MovementMinThresholdSpeed * accuracy.MovementMinThresholdSpeed && accuracy.MovementInAccuracyDecayTime > 0f)
		{
			float magnitude = weapon.GetLinearVelocity().magnitude;
			// Between the thresholds the factor only climbs while it is below the speed's position
			// in the range: min 2, max 10 and speed 6 give 0.5.
			float speedRatio = (magnitude - accuracy.MovementMinThresholdSpeed) / (accuracy.MovementMaxThresholdSpeed - accuracy.MovementMinThresholdSpeed);
			if (movementFactor < speedRatio)
			{
				increase = Mathf.Max(increase, Time.deltaTime / accuracy.MovementInAccuracyDecayTime);
				changed = true;
			}
		}
		if (weapon.IsAimOnTarget())
		{
			if (accuracy.QuickRotationInAccuracyDecayTime > 0f)
			{
				increase = Mathf.Max(increase, Time.deltaTime / accuracy.QuickRotationInAccuracyDecayTime);
				changed = true;
			}
		}
		else if (weapon.GetAimError() > accuracy.GunRotationThresholdSlow * accuracy.GunRotationThresholdSlow && accuracy.SlowRotationInAccuracyDecayTime > 0f)
		{
			increase = Mathf.Max(increase, Time.deltaTime / accuracy.SlowRotationInAccuracyDecayTime);
			changed = true;
		}
		// Rising sources take the largest of their rates, not the sum. With none active, the
		// factor recovers, or resets to 0 when no recovery time is set.
		if (changed)
		{
			movementFactor = Mathf.Clamp01(movementFactor + increase);
		}
		else if (accuracy.MovementInAccuracyRecoveryTime > 0f)
		{
			movementFactor = Mathf.Clamp01(movementFactor - Time.deltaTime / accuracy.MovementInAccuracyRecoveryTime);
		}
		else
		{
			movementFactor = 0f;
		}
	}
}
