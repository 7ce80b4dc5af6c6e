using UnityEngine;
using System.Collections.Generic;
using Framework.Tick;

/*
	track calculations done once per tick
	track setup torque and friction done per track
*/
internal sealed class TankTrackDrive : IPhysicallyTickable, ITickable
{
	#region Static

	//how quickly to increase friction to maximum
	public static InterpollationCurve throttleCurve = InterpollationCurve.InverseSquare;

	//how quickly to increase the intensity of the input based
	public static InterpollationCurve brakeCurve = InterpollationCurve.FastIncrease;

	#endregion

	Rigidbody _associatedMachine;

	float _currentInputIntensity = 0f;

	int _frictionControlTimer = 0;

	//tracks that are currently attached to the machine
	List<CubeTankTrack> _attachedTracks = new List<CubeTankTrack>();

	//tracks that were once attached but have been detached, keeping track of them allows for dynamically adding and remove tracks from the machine
	List<CubeTankTrack> _currentlyDetachedTracks = new List<CubeTankTrack>();

	//state for the machine
	float _currentBrakeInput = 0f;
	float _forwardAxis = 0;
	float _horizontalAxis = 0;
	float _lastForwardAxis = 0;
	float _lastHorizontalAxis = 0;
	float _averageMachineRPM = 0;

	float[] _trackYOffsetFromMachineCOM;
	float[] _trackDifferenceWithMachineCom;
	float[] _trackFriction;

	TrackSimulation _motorAssist;

	IMachineControl _input;

	//tank machine state
	float _maxVelocity = 0f;
	float _timeSinceSpeedChange = 1f;

	/// <summary>
	/// Does nothing for a machine with no tracks: it is never added to the ticker, so neither tick
	/// runs and _motorAssist stays null.
	/// </summary>
	public void Initialise(Rigidbody machine, IMachineControl earlyVehicleSpecific, ITicker tickSystem)
	{
		CubeTankTrack[] tracks = machine.GetComponentsInChildren<CubeTankTrack>();

		if (tracks.Length == 0)
			return;

		_input = earlyVehicleSpecific;
		_associatedMachine = machine;

		_attachedTracks.AddRange(tracks);

		tickSystem.Add(this);
		tickSystem.AddPhysical(this);

		// Sizes the per-track arrays from the track count now; later recalculations reuse those
		// arrays, so they never grow past the tracks found here.
		RecalculateTrackPositions();

		_motorAssist = new TrackSimulation(_associatedMachine, tracks);
	}

	public void Tick(float deltaTime)
	{
		if (_associatedMachine == null || !_associatedMachine.gameObject.activeInHierarchy)
			return;

		UpdateState();

		_motorAssist.ndx(deltaTime);

		_vm_VisualiseMachineTracks();
	}

	public void PhysicsTick(float deltaTime)
	{
		if (_associatedMachine == null || !_associatedMachine.gameObject.activeInHierarchy)
			return;

		SetupTrackProperties(deltaTime);

		PerformTorqueCalculations(deltaTime);

		CalculateMachineFriction();
	}

	void UpdateState()
	{
		_forwardAxis = _input.forwardAxis;
		_horizontalAxis = _input.horizontalAxis;
	}

	void SetupTrackProperties(float deltaTime)
	{
		bool refreshTrackProperties = false;

		// Mass is compared rounded to whole units, so small float drift does not trigger a
		// refresh; losing or gaining cubes usually does.
		if (Mathf.RoundToInt(_associatedMachine.mass) != Mathf.RoundToInt(_lastFrameMass))
		{
			_lastFrameMass = _associatedMachine.mass;
			refreshTrackProperties = true;
		}

		//update the state for the tracks
		for (int i = _attachedTracks.Count - 1; i >= 0; i--)
		{
			CubeTankTrack track = _attachedTracks[i];
			// A deactivated track is parked rather than dropped so it can be re-added if it
			// reactivates; a destroyed track (null) is just removed.
			if (track != null && !track.gameObject.activeSelf)
			{
				_currentlyDetachedTracks.Add(track);
				
				GameObjectUtils.RemoveAtSwap(_attachedTracks, i);

				refreshTrackProperties = true;
			}
			else if (track == null)
				GameObjectUtils.RemoveAtSwap(_attachedTracks, i);
			else
				track.CalculatRPM();
		}

		for (int i = _currentlyDetachedTracks.Count - 1; i >= 0; i--)
		{
			CubeTankTrack track = _currentlyDetachedTracks[i];

			if (track != null && track.gameObject.activeSelf)
			{
				_attachedTracks.Add(track);
				GameObjectUtils.RemoveAtSwap(_currentlyDetachedTracks, i);

				refreshTrackProperties = true;
			}
		}

		// Any change starts a 2 second settle period; changes during an active period do not
		// restart it, so the recalculation runs once at its end.
		if (refreshTrackProperties && _timeSinceSpeedChange <= 0f)
			_timeSinceSpeedChange = 2f;

		// _timeSinceSpeedChange starts at 1, so the first averages are computed one second after
		// spawning, not at once.
		if (_timeSinceSpeedChange > 0f)
		{
			_timeSinceSpeedChange -= deltaTime;

			if (_timeSinceSpeedChange <= 0f)
			{
				_maxVelocity = _getMachineMaxVelocity();
				_machineMotorizedBrakeTorque();
				_machineAcceleration = _getMachineAcceleration();
				RecalculateTrackPositions();
			}
		}

		_averageMachineRPM = _getAverageRPM();

		_lastForwardAxis = _forwardAxis;
		_lastHorizontalAxis = _horizontalAxis;
	}

	void PerformTorqueCalculations(float deltaTime)
	{
		CubeTankTrack track;

		//get the current input intensity
		float inputIntensity = _getCurrentInputIntensity(deltaTime);

		// Either axis counts as input, so turning in place also drives the tracks.
		bool accelerate = _forwardAxis != 0f || _horizontalAxis != 0f;

		//calculate the acceleration the machine wishes to summon, only if the player is inserting input
		float acceleration = 0f;

		if (accelerate)
		{
			float machineFriction = _getMachineFrictionFactor();
			acceleration = machineFriction * inputIntensity;
		}

		for (int i = _attachedTracks.Count - 1; i >= 0; i--)
		{
			track = _attachedTracks[i];

			float brakeForce = _currentBrakeInput;

			float slipIntensity = _getTrackSlipFromHorizontalDeflection(track);

			float finalAcceleration = acceleration * slipIntensity;

			// Cuts drive once a track already spins faster than its maxRPM scaled by current
			// intensity, e.g. maxRPM 300 at intensity 0.5 caps drive at 150.
			if (Mathf.Abs(track.qop()) > track.maxRPM * inputIntensity)
				finalAcceleration = 0;

			track.SetTorque(finalAcceleration, brakeForce);
			track.UpdateLoad();
		}
	}

	/// <summary>
	/// Returns +1, -1 or clutchTurnScalar. Turning left drives right-side tracks forward; left
	/// tracks reverse when stationary (pivot turn) or use clutchTurnScalar while moving. Reversing
	/// flips the sign.
	/// </summary>
	float _getTrackSlipFromHorizontalDeflection(CubeTankTrack track)
	{
		float slip = 0;

		if (_horizontalAxis < 0f)
		{
			if (track.qoc != CubeTankTrack.MachineSide.left)
				slip = 1f;
			else
			{
				if (_forwardAxis == 0f)
					slip = -1f;
				else
					slip = track.clutchTurnScalar;
			}
		}
		else if (_horizontalAxis > 0f)
		{
			if (track.qoc != CubeTankTrack.MachineSide.right)
				slip = 1f;
			else
			{
				if (_forwardAxis == 0f)
					slip = -1f;
				else
					slip = track.clutchTurnScalar;
			}

		}
		else if (_forwardAxis != 0)
			slip = 1f;

		if (_forwardAxis < 0f)
			slip = -slip;

		//check to see if track is upside-down, and if so flip it's slipage factor
		if (Vector3.Dot(_associatedMachine.transform.right, track.transform.up) > 0f)
			slip = -slip;

		return slip;
	}

	float _machineAcceleration = 1f;

	float _getAverageRPM()
	{
		if (_attachedTracks.Count == 0)
			return 0f;

		float averageRPM = 0f;

		for (int i = _attachedTracks.Count - 1; i >= 0; i--)
			averageRPM += _attachedTracks[i].qoq();

		averageRPM /= _attachedTracks.Count;

		return averageRPM;
	}

	/// <summary>
	/// Despite the name this averages maxTorque across tracks; it scales the drive torque in
	/// _getMachineFrictionFactor.
	/// </summary>
	float _getMachineMaxVelocity()
	{
		float maxVelocity = 0f;

		int tally = 0;

		for (int i = _attachedTracks.Count - 1; i >= 0; i--)
		{
			maxVelocity += _attachedTracks[i].maxTorque;
			tally++;
		}

		if (tally > 0)
			maxVelocity /= tally;

		return maxVelocity;
	}

	float _getMachineFrictionFactor()
	{
		float velocityFactor = CurveMath.Evaluate(_averageMachineRPM, 1f, throttleCurve);
		return _maxVelocity * velocityFactor;
	}

	float _lastFrameMass = 0f;

	void _machineMotorizedBrakeTorque()
	{
		_currentBrakeInput = 0f;

		int tally = 0;

		for (int i = _attachedTracks.Count - 1; i >= 0; i--)
		{
			CubeTankTrack track = _attachedTracks[i];

			_currentBrakeInput += track.motorizedBrakeTorque;
			tally++;
		}

		if (tally > 0)
			_currentBrakeInput /= tally;
	}

	float _getMachineAcceleration()
	{
		float acceleration = 0f;

		int tally = 0;

		for (int i = _attachedTracks.Count - 1; i >= 0; i--)
		{
			acceleration += _attachedTracks[i].acceleration;

			tally++;
		}

		if (tally > 0)
			acceleration /= tally;

		return acceleration;
	}

	/// <summary>
	/// Intensity ramps 0..1 over _machineAcceleration seconds, e.g. acceleration 2 at 0.02s per
	/// tick adds 0.01 per tick. Held input only ramps while at least one axis is unchanged from the
	/// last tick.
	/// </summary>
	float _getCurrentInputIntensity(float deltaTime)
	{
		if (_forwardAxis == 0f && _horizontalAxis == 0f)
			_currentInputIntensity = Mathf.Clamp01(_currentInputIntensity - deltaTime / _machineAcceleration);
		else if (_lastForwardAxis == _forwardAxis || _lastHorizontalAxis == _horizontalAxis)
			_currentInputIntensity = Mathf.Clamp01(_currentInputIntensity + deltaTime / _machineAcceleration);

		return CurveMath.Evaluate(_currentInputIntensity, 1f, TankTrackDrive.brakeCurve);
	}

	/// <summary>
	/// Updates friction on one track per physics tick in round-robin, spreading the cost; each
	/// track refreshes every Count ticks.
	/// </summary>
	void CalculateMachineFriction()
	{
		if (_attachedTracks.Count == 0)
			return;

		//do one track per tick to determine friction factor
		_frictionControlTimer++;

		// Wraps the index when it passes the end, which also covers tracks removed since the last
		// tick.
		if (_frictionControlTimer >= _attachedTracks.Count)
			_frictionControlTimer = 0;

		CubeTankTrack instance = _attachedTracks[_frictionControlTimer];

		instance.UpdateFriction(_averageMachineRPM);
	}

	void RecalculateTrackPositions()
	{
		if (_trackYOffsetFromMachineCOM == null)
		{
			_trackYOffsetFromMachineCOM = new float[_attachedTracks.Count];
			_trackDifferenceWithMachineCom = new float[_attachedTracks.Count];
			_trackFriction = new float[_attachedTracks.Count];
		}

		_RecalculateTrackPositions();
	}

	void _RecalculateTrackPositions()
	{
		if (_attachedTracks.Count == 0)
			return;

		//determine the tracks farthest apart in the forward direction
		Vector3 center = _associatedMachine.worldCenterOfMass;

		float highestTrack = float.MinValue;
		float lowestTrack = float.MaxValue;

		Vector3 forward = _associatedMachine.transform.forward;

		//calculate spatial view
		for (int i = 0; i < _attachedTracks.Count; i++)
		{
			// Offset along the machine's forward axis, rounded to 0.1 so near-equal tracks group
			// together.
			_trackYOffsetFromMachineCOM[i] = (float)System.Math.Round(Vector3.Dot(_attachedTracks[i].qoa.position - center, forward), 1);

			if (_trackYOffsetFromMachineCOM[i] > highestTrack)
				highestTrack = _trackYOffsetFromMachineCOM[i];

			if (_trackYOffsetFromMachineCOM[i] < lowestTrack)
				lowestTrack = _trackYOffsetFromMachineCOM[i];
		}

		float differenceBetweenTracks = highestTrack - lowestTrack;

		// Tracks all within 0.1 units of each other would divide by near zero, so the span falls
		// back to 1.
		if (differenceBetweenTracks < 0.1f)
			differenceBetweenTracks = 1f;

		float highestTrackAS0To1 = Mathf.Abs(highestTrack);
		highestTrackAS0To1 /= differenceBetweenTracks;
		float lowestTrackAS0To1 = Mathf.Abs(lowestTrack);
		lowestTrackAS0To1 /= differenceBetweenTracks;

		float frontMostTrack = Mathf.Min(highestTrackAS0To1, lowestTrackAS0To1);
		float backMostTrack = Mathf.Max(highestTrackAS0To1, lowestTrackAS0To1);

		float operableDistanceBetweenTracks = backMostTrack - frontMostTrack;

		int itemsThatWerePushedAround = 0;

		float forwardPushAway = 0;
		float backwardPushAway = 0;

		for (int i = 0; i < _attachedTracks.Count; i++)
		{
			float comparitiveYPos = _trackYOffsetFromMachineCOM[i] - lowestTrack;

			// Normalises each track to 0..1 along the span: 0 is the rearmost track, 1 the
			// frontmost.
			_trackDifferenceWithMachineCom[i] = comparitiveYPos / differenceBetweenTracks;

			float affectedPointsDist = 1f - (lowestTrackAS0To1 + _trackDifferenceWithMachineCom[i] * operableDistanceBetweenTracks);

			// Only tracks strictly between the ends (0.05 to 0.95) shift the end weights; end
			// tracks do not.
			if (_trackDifferenceWithMachineCom[i] > 0.05f && _trackDifferenceWithMachineCom[i] < 0.95f)
			{
				itemsThatWerePushedAround++;

				forwardPushAway += 0.5f * affectedPointsDist * (1f - _trackDifferenceWithMachineCom[i]);
				backwardPushAway += 0.5f * affectedPointsDist * (_trackDifferenceWithMachineCom[i]);
			}
		}

		if (itemsThatWerePushedAround > 0)
		{
			forwardPushAway /= itemsThatWerePushedAround;
			backwardPushAway /= itemsThatWerePushedAround;

			highestTrackAS0To1 -= forwardPushAway;
			lowestTrackAS0To1 -= backwardPushAway;
		}

		float totalTrackFriction = 0f;

		//calculate the friction each track produces
		for (int i = 0; i < _attachedTracks.Count; i++)
		{
			//calculate the friction each track has

			_trackFriction[i] = Mathf.Clamp01(1f - (lowestTrackAS0To1 + _trackDifferenceWithMachineCom[i] * operableDistanceBetweenTracks));

			totalTrackFriction += _trackFriction[i];
		}

		// If every track ends up with near-zero friction, all are reset to full so the machine is
		// not left without grip.
		if (totalTrackFriction < 0.1f)
			for (int i = 0; i < _attachedTracks.Count; i++)
				_trackFriction[i] = 1f;
	}

	void _vm_VisualiseMachineTracks()
	{
	}
}
