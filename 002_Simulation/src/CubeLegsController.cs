/*
 * Drives a legged machine's rigidbody from per-leg forces. UpdatePlacement reads digital input
 * into inputDirection and a jump request. UpdateTarget then checks mass, handles jumping and
 * mid-air stabilisation and, for each active leg, adds height, damping, movement, standing,
 * speed-limit and swagger forces at the leg's position. Each leg's cfr holds an even share of the
 * rigidbody's mass divided by its diminishing-returns scale. A jump flags every leg cfx, which
 * stops leg forces until up input is released and a cooldown runs out.
 */
using System;
using UnityEngine;
using Object = System.Object;
using Vector3 = UnityEngine.Vector3;
using Quaternion = UnityEngine.Quaternion;

internal
sealed class CubeLegsController : FootPlacementBase
{
	public
	CubeLegsController(GameObject machineRoot, CubeSequencer sequencer)
	{
		// Any sequencer change runs StartJumpCooldown, so every active leg is flagged cfx and its
		// forces pause for the cooldown, as after a jump.
		sequencer.AddChangeListener(StartJumpCooldown);
		machineRigidbody = machineRoot.GetComponentInChildren<Rigidbody>();
		// This may be null when no child has the component; ReadInput then leaves inputDirection
		// at its last value, which starts at zero.
		inputWrapper = machineRoot.GetComponentInChildren<MachineInputWrapper>();
		legSolver = new PhysicsBody(machineRigidbody.gameObject);
		raycastMask = Layers.dcd;
	}

	public override
	void AddLeg(Simulation.CubeLeg leg)
	{
		base.AddLeg(leg);
		// Each leg's mass share depends on the leg count, so adding or removing a leg recomputes
		// every share.
		UpdateLegMasses();
	}

	public override
	void RemoveLeg(Simulation.CubeLeg leg)
	{
		base.RemoveLeg(leg);
		UpdateLegMasses();
	}

	public override
	void UpdatePlacement(Single deltaTime)
	{
		if (activeLegs.Count <= 0)
		{
			return;
		}
		// UpdateTarget reads the inputDirection and jumpRequested set here, so it acts on the
		// input from the most recent UpdatePlacement.
		UpdateInput();
		legSolver.huv(deltaTime);
	}

	public override
	void UpdateTarget(Single deltaTime)
	{
		if (activeLegs.Count <= 0)
		{
			return;
		}
		// The first UpdateTarget call with legs present does nothing; hasSkippedFirstUpdate is
		// never reset, so this happens once per controller.
		if (!hasSkippedFirstUpdate)
		{
			hasSkippedFirstUpdate = true;
			return;
		}
		// Masses are refreshed before any force is computed, and UpdateJump may set cfx on all
		// legs before ApplyLegForces checks it for each leg.
		CheckMassChanged();
		UpdateJump(deltaTime);
		StabiliseInAir(deltaTime);
		for (Int32 i = 0; i < activeLegs.Count; i++)
		{
			UpdateLeg(activeLegs[i], deltaTime);
		}
	}

	private
	void UpdateInput()
	{
		ReadInput();
		UpdateJumpRequest();
	}

	private
	void UpdateLeg(Simulation.CubeLeg leg, Single deltaTime)
	{
		leg.vfw();
		// A leg whose cfq is false is set up once: its velocity fields are zeroed and cfs and cfw
		// are both set to vfu().
		if (!leg.vfj().cfq)
		{
			InitialiseLeg(leg, deltaTime);
		}
		UpdateTargetHeight(leg);
		PlaceLeg(leg, deltaTime);
		UpdateLegVelocity(leg, deltaTime);
		ApplyLegForces(leg, deltaTime);
	}

	private
	void InitialiseLeg(Simulation.CubeLeg leg, Single deltaTime)
	{
		leg.vfj().cfq = true;
		leg.vfj().cfu = Vector3.zero;
		leg.vfj().cfv = 0f;
		leg.vfj().cfs = leg.vfj().cfw = leg.vfu();
	}

	private
	void ApplyLegForces(Simulation.CubeLeg leg, Single deltaTime)
	{
		UpdateStandingState(leg);
		// No force is applied while the leg is flagged cfx or the controller is disabled after a
		// jump; when cgk() is false, AddForceAtPosition still runs but with a zero force.
		if (!leg.vfj().cfx && !isDisabled)
		{
			Vector3 force = Vector3.zero;
			Vector3 direction = GetLocalInputDirection(leg);
			if (leg.vfj().cgk())
			{
				force += CalculateHeightForce(leg);
				force += CalculateVerticalDampingForce(leg);
				force += CalculateMovementForce(leg, direction);
				force += CalculateStandingForce(leg);
				force += CalculateSpeedLimitForce(leg);
				force += CalculateSwaggerForce(leg);
			}
			machineRigidbody.AddForceAtPosition(force, leg.vet());
		}
	}

	private
	Vector3 GetLocalInputDirection(Simulation.CubeLeg leg)
	{
		// The machine-wide input is remapped into the frame of the leg's face by a rotation about
		// up and a reflection, and cga adds a second reflection; a face with no case keeps the
		// input as it is. Example on Front: reflecting across forward negates z, so (1,0,1)
		// becomes (1,0,-1), and with cga set the reflection across right then gives (-1,0,-1).
		Vector3 direction = inputDirection;
		switch (leg.vfj().cgi())
		{
			case CubeFace.Front:
			direction = Vector3.Reflect(direction, Vector3.forward);
			if (leg.vfj().cga)
			{
				direction = Vector3.Reflect(direction, Vector3.right);
			}
			break;
			case CubeFace.Back:
			direction = RotateAroundAxis(direction, 180f, Vector3.up);
			direction = Vector3.Reflect(direction, Vector3.forward);
			if (leg.vfj().cga)
			{
				direction = Vector3.Reflect(direction, Vector3.right);
			}
			break;
			case CubeFace.Left:
			direction = RotateAroundAxis(direction, -90f, Vector3.up);
			direction = Vector3.Reflect(direction, Vector3.right);
			if (leg.vfj().cga)
			{
				direction = Vector3.Reflect(direction, Vector3.forward);
			}
			break;
			case CubeFace.Right:
			direction = RotateAroundAxis(direction, 90f, Vector3.up);
			direction = Vector3.Reflect(direction, Vector3.right);
			if (leg.vfj().cga)
			{
				direction = Vector3.Reflect(direction, Vector3.forward);
			}
			break;
		}
		return direction;
	}

	private
	Vector3 RotateAroundAxis(Vector3 vector, Single angle, Vector3 axis)
	{
		Quaternion rotation = Quaternion.AngleAxis(angle, axis);
		return rotation * vector;
	}

	private
	void ReadInput()
	{
		// Each axis collapses to -1, 0 or 1 by sign alone, so analogue magnitude is dropped and
		// the planar sqrMagnitude can only be 0, 1 or 2.
		if (inputWrapper != null)
		{
			inputDirection = Vector3.zero;
			if (inputWrapper.horizontalAxis > 0f)
			{
				inputDirection.x = 1f;
			}
			else if (inputWrapper.horizontalAxis < 0f)
			{
				inputDirection.x = -1f;
			}
			else
			{
				inputDirection.x = 0f;
			}
			if (inputWrapper.moveUpwards)
			{
				inputDirection.y = 1f;
			}
			else if (inputWrapper.moveDown)
			{
				inputDirection.y = -1f;
			}
			else
			{
				inputDirection.y = 0f;
			}
			if (inputWrapper.forwardAxis > 0f)
			{
				inputDirection.z = 1f;
			}
			else if (inputWrapper.forwardAxis < 0f)
			{
				inputDirection.z = -1f;
			}
			else
			{
				inputDirection.z = 0f;
			}
			// While moving backwards the sideways component is inverted; for example, (1,0,-1)
			// becomes (-1,0,-1).
			if (inputDirection.z < -0.5f)
			{
				inputDirection.x = -inputDirection.x;
			}
		}
	}

	private
	void UpdateJumpRequest()
	{
		// The request is cleared on every call, so it stays true only until the next
		// UpdatePlacement.
		jumpRequested = false;
		if (inputDirection.y > 0f)
		{
			if (!isDisabled)
			{
				for (Int32 i = 0; i < activeLegs.Count; i++)
				{
					// No jump is requested while any leg is still flagged cfx from a previous jump
					// or cooldown.
					if (activeLegs[i].vfj().cfx)
					{
						return;
					}
				}
				jumpRequested = true;
			}
		}
		else
		{
			// Releasing up input clears the isDisabled that UpdateJump set on jumping; until then
			// no leg forces apply and no new jump is requested.
			isDisabled = false;
		}
	}

	private
	void UpdateTargetHeight(Simulation.CubeLeg leg)
	{
		if (inputDirection.y < 0f)
		{
			leg.vfj().cft = leg.vfn().nta();
		}
		else
		{
			leg.vfj().cft = leg.vfn().nsz();
		}
	}

	private
	void UpdateStandingState(Simulation.CubeLeg leg)
	{
		Vector3 planarInput = inputDirection;
		planarInput.y = 0f;
		if (!leg.vfj().cfy)
		{
			// With quantised input, this threshold means the planar input is exactly zero; on
			// entering the standing state, the anchor cfz is captured from cfs for
			// CalculateStandingForce.
			if (planarInput.sqrMagnitude < 0.1f)
			{
				leg.vfj().cfy = true;
				leg.vfj().cfz = leg.vfj().cfs;
			}
		}
		else if (planarInput.sqrMagnitude >= 0.1f)
		{
			leg.vfj().cfy = false;
		}
	}

	private
	Vector3 CalculateHeightForce(Simulation.CubeLeg leg)
	{
		Vector3 force = Vector3.zero;
		force = leg.vfn().ntd() * GetHeightDirection(leg);
		Single upFactor = Vector3.Dot(Vector3.up, force.normalized);
		// upFactor maps the dot product from -1..1 onto 0..1, so a value below 0.5 means the force
		// points below horizontal. Such a force is cut by downwardForceReduction times the
		// absolute dot: a straight-down force loses half, a horizontal one loses nothing.
		upFactor = (upFactor + 1f) * 0.5f;
		if (upFactor < 0.5f)
		{
			force -= force * downwardForceReduction * Mathf.Abs(upFactor * 2f - 1f);
		}
		force *= leg.diminishingReturns.currentDiminishingReturnsScale;
		Debug.DrawRay(leg.vet(), force * 0.001f, Color.white);
		return force;
	}

	private
	Vector3 CalculateVerticalDampingForce(Simulation.CubeLeg leg)
	{
		Vector3 force = Vector3.zero;
		Single verticalSpeed = Vector3.Dot(leg.vfj().cfu, leg.vex());
		// heightFactor is 1 at the target height and falls linearly to 0 once groundDistance is
		// cft or more away; for example, cft 2 and groundDistance 3 give 1 - 0.5 * 1 = 0.5.
		Single heightFactor = 1f - 1f / leg.vfj().cft * Mathf.Clamp(Mathf.Abs(groundDistance - leg.vfj().cft), 0f, leg.vfj().cft);
		// Damping is proportional to the leg's speed along vex() and is clamped to plus or minus
		// ntg().
		Single damping = Mathf.Clamp(leg.vfn().ntj() * verticalSpeed, -leg.vfn().ntg(), leg.vfn().ntg());
		force = leg.vez() * damping * heightFactor * leg.diminishingReturns.currentDiminishingReturnsScale;
		Debug.DrawRay(leg.vet(), force * 0.001f, Color.red);
		return force;
	}

	private
	Vector3 GetHeightDirection(Simulation.CubeLeg leg)
	{
		// The direction is a piecewise ramp: full vex() well below the target, full vez() well
		// above it, and within ntb() of the target it scales linearly to zero. For example, cft 1,
		// ntb 0.5 and groundDistance 0.8 give vex() * 0.4.
		if (groundDistance < leg.vfj().cft - leg.vfn().ntb())
		{
			return leg.vex();
		}
		if (groundDistance < leg.vfj().cft)
		{
			return leg.vex() * (leg.vfj().cft - groundDistance) / leg.vfn().ntb();
		}
		if (groundDistance > leg.vfj().cft + leg.vfn().ntb())
		{
			return leg.vez();
		}
		if (groundDistance > leg.vfj().cft)
		{
			return leg.vez() * (groundDistance - leg.vfj().cft) / leg.vfn().ntb();
		}
		return Vector3.zero;
	}

	private
	Vector3 CalculateMovementForce(Simulation.CubeLeg leg, Vector3 direction)
	{
		Vector3 force = Vector3.zero;
		// On each planar axis, input beyond 0.1 accelerates along the matching leg axis, and
		// near-zero input brakes along vfd() or vff() instead.
		if (direction.x > 0.1f)
		{
			force += CalculateAccelerationForce(leg, leg.vfb(), leg.vfn().nte(), Mathf.Abs(direction.x));
		}
		else if (direction.x < -0.1f)
		{
			force += CalculateAccelerationForce(leg, leg.vfd(), leg.vfn().nte(), Mathf.Abs(direction.x));
		}
		else if (direction.x < 0.1f && direction.x > -0.1f)
		{
			if (leg.vfj().cgg())
			{
				force += CalculateBrakingForce(leg, leg.vfd(), leg.vfn().ntk());
			}
			else
			{
				force += CalculateBrakingForce(leg, leg.vfd(), leg.vfn().ntk());
			}
		}
		if (direction.z > 0.1f)
		{
			force += CalculateAccelerationForce(leg, leg.vfh(), leg.vfn().ntf(), Mathf.Abs(direction.z));
		}
		else if (direction.z < -0.1f)
		{
			force += CalculateAccelerationForce(leg, leg.vff(), leg.vfn().ntf(), Mathf.Abs(direction.z));
		}
		else if (direction.z < 0.1f && direction.z > -0.1f)
		{
			if (leg.vfj().cgg())
			{
				force += CalculateBrakingForce(leg, leg.vff(), leg.vfn().ntk());
			}
			else
			{
				force += CalculateBrakingForce(leg, leg.vff(), leg.vfn().ntk());
			}
		}
		return force;
	}

	private
	Vector3 CalculateAccelerationForce(Simulation.CubeLeg leg, Vector3 axis, Single strength, Single inputScale)
	{
		Single currentSpeed = Vector3.Dot(axis, leg.vfj().cfu);
		// speedFactor is 1 at rest, 0 at ntm() and negative above it, clamped at -1; for example,
		// ntm 10 and a speed of 5 along the axis give 0.5.
		Single speedFactor = Mathf.Clamp(1f - currentSpeed / leg.vfn().ntm(), -1f, 1f);
		Single magnitude = speedFactor * strength * inputScale;
		magnitude *= leg.diminishingReturns.currentDiminishingReturnsScale;
		Vector3 force = axis * magnitude;
		return force;
	}

	private
	Vector3 CalculateBrakingForce(Simulation.CubeLeg leg, Vector3 axis, Single strength)
	{
		Single speed = Vector3.Dot(leg.vfj().cfu, axis);
		Single magnitude = Mathf.Clamp(strength * speed, -leg.vfn().ntg(), leg.vfn().ntg());
		magnitude *= leg.diminishingReturns.currentDiminishingReturnsScale;
		// The axis appears in both the dot product and the direction, so braking opposes velocity
		// along that line whatever the sign of the axis.
		Vector3 force = -axis * magnitude;
		Debug.DrawRay(leg.vet(), force * 0.001f, Color.red);
		return force;
	}

	private
	Vector3 CalculateStandingForce(Simulation.CubeLeg leg)
	{
		Vector3 force = Vector3.zero;
		if (leg.vfj().cfy)
		{
			// This pulls the leg back towards the cfz anchor captured when it stopped. Offsets
			// from ver() are measured along vfb() and vff(), the forward one less
			// footOffsetToLegBase, and each is divided by validLegRadius.
			Single lateralOffset = Vector3.Dot(leg.vfb(), leg.vfj().cfz - leg.ver());
			Single lateralFactor = lateralOffset / leg.validLegRadius;
			Single forwardOffset = Vector3.Dot(leg.vff(), leg.vfj().cfz - leg.ver()) - leg.footOffsetToLegBase;
			Single forwardFactor = forwardOffset / leg.validLegRadius;
			force = (leg.vfb() * lateralFactor + leg.vff() * forwardFactor) * leg.vfn().nth() * leg.diminishingReturns.currentDiminishingReturnsScale;
			Debug.DrawRay(leg.vet(), force * 0.001f, Color.grey);
		}
		return force;
	}

	private
	Vector3 CalculateSpeedLimitForce(Simulation.CubeLeg leg)
	{
		Single maxSpeed = leg.vfn().ntm();
		Vector3 force = Vector3.zero;
		if (leg.vfj().cgk() && leg.vfj().cfv > maxSpeed)
		{
			Single limitSpeed = leg.vfn().ntn();
			Single factor = 1f;
			// The push against velocity ramps from 0 at ntm() to full nti() at ntn(), and is full
			// at once if ntn() is not above ntm(); for example, ntm 10, ntn 20 and cfv 15 give a
			// factor of 0.5.
			if (limitSpeed > maxSpeed)
			{
				factor = Mathf.Clamp01((leg.vfj().cfv - maxSpeed) / (limitSpeed - maxSpeed));
			}
			force = -1f * leg.vfj().cfu.normalized * leg.vfn().nti() * factor;
			Debug.DrawRay(leg.vet(), force * 0.001f, Color.red);
		}
		return force;
	}

	private
	Vector3 CalculateSwaggerForce(Simulation.CubeLeg leg)
	{
		Vector3 force = Vector3.zero;
		if (!leg.vfj().cfy && !leg.vfl().gkh)
		{
			// Swagger applies only while the leg is not standing and vfl().gkh is false;
			// swaggerDirection is rotated by vdt's rotation.
			force = leg.vdt.rotation * leg.swaggerDirection.normalized * leg.vfn().ntl() * leg.diminishingReturns.currentDiminishingReturnsScale;
			Debug.DrawRay(leg.vet(), force * 0.001f, new Color(1f, 0.5f, 0f));
		}
		return force;
	}

	private
	void UpdateJump(Single deltaTime)
	{
		Int32 i;
		Int32 j;
		Int32 k;
		Boolean anyJumping = false;
		Boolean allReady = true;
		// anyJumping is true if any leg has cfx; allReady is true only if every leg reports cgm().
		for (i = 0; i < activeLegs.Count; i++)
		{
			anyJumping |= activeLegs[i].vfj().cfx;
			allReady &= activeLegs[i].vfj().cgm();
		}
		if (!anyJumping)
		{
			if (jumpRequested)
			{
				if (allReady)
				{
					jumpRequested = false;
					isDisabled = true;
					// StartJumpCooldown flags every leg cfx, and isDisabled stays true until up is
					// released, so the cooldown below does not count down before then.
					StartJumpCooldown();
					Single totalJumpHeight = 0f;
					for (j = 0; j < activeLegs.Count; j++)
					{
						totalJumpHeight += activeLegs[j].vfn().ntc();
					}
					Single averageJumpHeight = totalJumpHeight / activeLegs.Count;
					// This is the launch speed needed to reach the average jump height under
					// gravity, v = sqrt(2gh). For example, an average of 2 with gravity 9.81 gives
					// about 6.26 along the rigidbody's up, applied as a velocity change that
					// ignores mass.
					Single jumpSpeed = Mathf.Sqrt(2f * averageJumpHeight * UnityEngine.Physics.gravity.magnitude);
					machineRigidbody.AddForce(machineRigidbody.transform.up * jumpSpeed, ForceMode.VelocityChange);
				}
			}
		}
		else if (!isDisabled)
		{
			// The cooldown ticks only after isDisabled is cleared; when it expires, every leg's
			// cfx clears and leg forces resume.
			jumpCooldownRemaining -= deltaTime;
			if (jumpCooldownRemaining <= 0f)
			{
				for (k = 0; k < activeLegs.Count; k++)
				{
					activeLegs[k].vfj().cfx = false;
				}
			}
		}
	}

	private
	void StartJumpCooldown()
	{
		jumpCooldownRemaining = jumpCooldown;
		for (Int32 i = 0; i < activeLegs.Count; i++)
		{
			activeLegs[i].vfj().cfx = true;
		}
	}

	private
	void StabiliseInAir(Single deltaTime)
	{
		Int32 axis;
		Single maxCorrection;
		Int32 legIndex;
		Single timeInAir;
		Boolean anyGrounded = false;
		for (legIndex = 0; legIndex < activeLegs.Count; legIndex++)
		{
			if (activeLegs[legIndex].vfj().cgk())
			{
				anyGrounded = true;
				break;
			}
		}
		if (!anyGrounded && machineRigidbody != null)
		{
			// Real time since startup is used, so time scale does not affect the stabilisation
			// window of stabilisationFullDuration plus stabilisationFadeDuration seconds.
			timeInAir = Time.realtimeSinceStartup - lastGroundedTime;
			if (timeInAir < stabilisationFullDuration + stabilisationFadeDuration)
			{
				Vector3 correction = Vector3.zero;
				Vector3 tilt = machineRigidbody.transform.localRotation.eulerAngles;
				tilt.y = 0f;
				// Euler angles arrive in the range 0..360, and wrapping values above 180 gives
				// signed tilts; for example, 350 becomes -10.
				if (tilt.x > 180f)
				{
					tilt.x = tilt.x - 360f;
				}
				if (tilt.z > 180f)
				{
					tilt.z = tilt.z - 360f;
				}
				// Angular velocity is converted from radians to degrees per second and into local
				// axes; yaw is dropped, so only the x and z axes are corrected.
				Vector3 localAngularVelocity = Quaternion.Inverse(machineRigidbody.transform.rotation) * (machineRigidbody.angularVelocity * 57.29578f);
				localAngularVelocity.y = 0f;
				Single lookAheadFactor;
				Vector3 targetTilt = -tilt;
				Vector3 lookAheadScale = Vector3.zero;
				maxCorrection = maxStabilisationCorrection;
				if (timeInAir > stabilisationFullDuration)
				{
					// Correction strength fades linearly to zero across the fade window; for
					// example, 1.5 s airborne with both durations at 1 gives 90 * 0.5 = 45. Inside
					// the window it stays above zero, so the division below is defined.
					maxCorrection *= 1f - Mathf.Clamp01((timeInAir - stabilisationFullDuration) / stabilisationFadeDuration);
				}
				lookAheadFactor = stabilisationLookAhead / maxCorrection;
				Vector3 predictedRotation = localAngularVelocity;
				for (axis = 0; axis < 3; axis++)
				{
					if (axis != 1)
					{
						lookAheadScale[axis] = lookAheadFactor;
						predictedRotation[axis] *= lookAheadScale[axis];
						// If the spin rate scaled by lookAheadFactor exceeds targetTilt on that
						// axis, the step opposes the current spin; otherwise its sign depends on
						// whether the spin rate exceeds maxCorrection.
						if (Mathf.Abs(predictedRotation[axis]) > targetTilt[axis])
						{
							correction[axis] = -maxCorrection * deltaTime * Mathf.Sign(localAngularVelocity[axis]);
						}
						else
						{
							correction[axis] = -maxCorrection * deltaTime * Mathf.Sign(Mathf.Abs(localAngularVelocity[axis]) - maxCorrection);
						}
					}
				}
				// correction is in degrees for this tick and is converted to radians for the local
				// velocity-change torque.
				machineRigidbody.AddRelativeTorque(correction * 0.0174532924f, ForceMode.VelocityChange);
				Debug.DrawLine(machineRigidbody.worldCenterOfMass, machineRigidbody.worldCenterOfMass + machineRigidbody.transform.up, Color.blue);
				Debug.DrawRay(machineRigidbody.worldCenterOfMass + machineRigidbody.transform.up, correction, Color.blue);
			}
		}
		else
		{
			// This is refreshed on every tick while any leg reports cgk(), so timeInAir counts
			// from the last grounded tick.
			lastGroundedTime = Time.realtimeSinceStartup;
		}
	}

	private
	void CheckMassChanged()
	{
		// The rounded comparison ignores small drift; for example, 100.2 and 100.4 both round to
		// 100 and trigger nothing.
		if (Mathf.RoundToInt(machineRigidbody.mass) != Mathf.RoundToInt(cachedMass))
		{
			UpdateLegMasses();
		}
	}

	private
	void UpdateLegMasses()
	{
		if (machineRigidbody != null)
		{
			cachedMass = machineRigidbody.mass;
			// The even share comes before scaling; for example, mass 120 over 4 legs gives 30,
			// which is then divided by each leg's diminishing-returns scale for the current leg
			// count.
			Single massPerLeg = cachedMass / activeLegs.Count;
			for (Int32 i = 0; i < activeLegs.Count; i++)
			{
				Simulation.CubeLeg leg = activeLegs[i];
				leg.vfj().cfr = massPerLeg / leg.diminishingReturns.CalculateDiminishingReturnsScale(activeLegs.Count);
			}
		}
	}

	private
	MachineInputWrapper inputWrapper;
	private
	Vector3 inputDirection;
	private
	Single lastGroundedTime;
	private
	Single cachedMass;
	private
	Single jumpCooldownRemaining;
	private
	Boolean jumpRequested;
	private
	Rigidbody machineRigidbody;
	private
	Boolean hasSkippedFirstUpdate;
	/// <summary>
	/// The stabilisation values are in degrees and seconds: the look-ahead, the per-second
	/// correction cap before fading, and the full-strength and fade windows.
	/// </summary>
	private
	Single stabilisationLookAhead = 60f;
	private
	Single maxStabilisationCorrection = 90f;
	private
	Single stabilisationFullDuration = 1f;
	private
	Single stabilisationFadeDuration = 1f;
	/// <summary>
	/// Seconds that legs stay flagged cfx once isDisabled has cleared.
	/// </summary>
	private
	Single jumpCooldown = 0.6f;
	/// <summary>
	/// Fraction of a straight-down height force that CalculateHeightForce removes.
	/// </summary>
	private
	Single downwardForceReduction = 0.5f;
}
