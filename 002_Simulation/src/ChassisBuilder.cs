/*
 * Builds a physics body for a machine from its cube list: a new root object gets a child with a
 * kinematic Rigidbody, and the cube visuals and extra transforms are parented under that child.
 * Mass, drag and centre of mass are summed from the cubes and applied through a closure that is
 * stored on the MachineContext so it can be applied again later. UpdateCentreOfMass adjusts the
 * current rigidbody values by a batch of added or removed cubes instead of summing the whole list
 * again.
 */
using Svelto.DataStructures;
using System;
using System.Collections;
using UnityEngine;

internal static class ChassisBuilder
{
	public static CubeAnchor CreateChassis(MachineContext machineContext, FasterList<Transform> parts, FasterList<Cube> cubes, Transform[] extraParts, Vector3 startLocalPosition, Vector3 centerOfMass, Quaternion localRotation, CubeEventHub cubeEventHub)
	{
		GameObject gameObject = new GameObject("StandInMothership");
		CubeAnchor cubeAnchor = ChassisBuilder.SpawnAssembledRobotOn(machineContext, parts, cubes, extraParts, cubeEventHub, gameObject.transform);
		// The root ends at centerOfMass minus localRotation times (centerOfMass minus
		// startLocalPosition), so the local point centerOfMass minus startLocalPosition lands on
		// world centerOfMass. Example: start at the origin, centre (1,0,0), and a 90 degree turn
		// mapping (1,0,0) to (0,0,-1) give position (1,0,1).
		Vector3 vector = centerOfMass - startLocalPosition;
		Vector3 lhs = startLocalPosition + localRotation * vector;
		gameObject.transform.position = startLocalPosition + centerOfMass - lhs;
		gameObject.transform.rotation = localRotation * gameObject.transform.rotation;
		return cubeAnchor;
	}

	private static CubeAnchor SpawnAssembledRobotOn(MachineContext machineContext, FasterList<Transform> parts, FasterList<Cube> cubes, Transform[] extraParts, CubeEventHub cubeEventHub, Transform parent)
	{
		// The CubeAnchor gets this child's parent, the root, while the Rigidbody lives on the
		// child and starts kinematic with centre of mass zero and a unit inertia tensor.
		GameObject gameObject = new GameObject("Centre of mass");
		Transform transform = gameObject.transform;
		transform.parent = parent;
		CubeAnchor cubeAnchor = new CubeAnchor(parts, gameObject.transform.parent.gameObject);
		cubeAnchor.robotRigidbody = gameObject.AddComponent<Rigidbody>();
		cubeAnchor.robotRigidbody.inertiaTensor = Vector3.one;
		cubeAnchor.robotRigidbody.inertiaTensorRotation = Quaternion.identity;
		cubeAnchor.robotRigidbody.useGravity = true;
		cubeAnchor.robotRigidbody.isKinematic = true;
		cubeAnchor.robotRigidbody.centerOfMass = Vector3.zero;
		cubeAnchor.robotRigidbody.inertiaTensor = Vector3.one;
		cubeAnchor.robotRigidbody.inertiaTensorRotation = Quaternion.identity;
		gameObject.AddComponent<InactiveTerrainDetector>();
		ChassisBuilder.InstantiateMachineComponents(machineContext, cubeAnchor.robotRigidbody, cubes, extraParts, cubeEventHub);
		return cubeAnchor;
	}

	/// <summary>
	/// Building the closure already applies the new values once without moving the body; invoking
	/// it applies them again.
	/// </summary>
	public static Action<bool, bool> CreateDragAction(Rigidbody robotRigidbody, FasterList<Cube> cubes, int cubeCount, int previousCubeCount, bool addCubes)
	{
		return ChassisBuilder.UpdateCentreOfMass(robotRigidbody, cubes, cubeCount, previousCubeCount, addCubes);
	}

	private static void InstantiateMachineComponents(MachineContext machineContext, Rigidbody robotRigidbody, FasterList<Cube> cubes, Transform[] extraParts, CubeEventHub cubeEventHub)
	{
		// The first application happens before any visual is attached. The second, with
		// instantiatingNewMachine set, comes after the visuals and extra parts are parented and
		// also schedules an end-of-frame reapplication.
		Action<bool, bool> value = ChassisBuilder.InitialiseCentreOfMass(robotRigidbody, cubes);
		ChassisBuilder.RemoveNonConnectedChassis(robotRigidbody.transform, cubes, cubeEventHub);
		ChassisBuilder.ResetExternalObjectParent(robotRigidbody.transform, extraParts);
		value(true, true);
		machineContext.onChanged = value;
	}

	private static Action<bool, bool> InitialiseCentreOfMass(Rigidbody robotRigidbody, FasterList<Cube> cubes)
	{
		// Mass, drag and angular drag are plain sums. The centre of mass is the mass-weighted mean
		// of each cube's world-scaled grid position plus its rotated, scaled-down own centre.
		// Example: masses 1 and 3 at x 0 and x 4 give (0 + 12) / 4 = 3.
		float cachedDamagableMass = 0f;
		float cachedDamagableDrag = 0f;
		float cachedDamagableAngularDrag = 0f;
		Vector3 cachedRobotCenterOfMass = Vector3.zero;
		for (int i = 0; i < cubes.Count; i++)
		{
			Cube cube = cubes[i];
			cachedDamagableMass += cube.CubeMass;
			cachedDamagableDrag += cube.CubeDrag;
			cachedDamagableAngularDrag += cube.CubeAngularDrag;
			Quaternion rotation = AnchorPoint.IndexToRotation(cube.Rotation);
			cachedRobotCenterOfMass += (GridConversion.ByteToWorldPosition(cube.GridPosition) + GridConversion.ScaleDownVector(rotation * cube.CenterOfMass)) * cube.CubeMass;
		}
		cachedRobotCenterOfMass /= cachedDamagableMass;
		Action<bool, bool> action = delegate(bool clearRobotPosition, bool instantiatingNewMachine)
		{
			// The sums are captured, but cubes.Count is read on each call, so drag is averaged
			// over the list size at that moment.
			ChassisBuilder.UpdateCentreOfMassValues(robotRigidbody, cubes.Count, cachedDamagableDrag, cachedDamagableAngularDrag, cachedDamagableMass, cachedRobotCenterOfMass, clearRobotPosition, instantiatingNewMachine);
		};
		action(true, false);
		return action;
	}

	private static Action<bool, bool> UpdateCentreOfMass(Rigidbody robotRigidbody, FasterList<Cube> cubes, int cubeCount, int previousCubeCount, bool addCubes)
	{
		// Drag is stored as a per-cube average, so multiplying by previousCubeCount recovers the
		// sum, and centerOfMass times mass recovers the weighted sum. Example: mass 4, centre x 3,
		// drag 0.5 over 2 cubes, minus one cube of mass 3 at x 4 with drag 0.6, leaves mass 1,
		// centre 0 and drag sum 0.4.
		float cachedDamagableDrag = robotRigidbody.drag * previousCubeCount;
		float cachedDamagableAngularDrag = robotRigidbody.angularDrag * previousCubeCount;
		float cachedDamagableMass = robotRigidbody.mass;
		Vector3 cachedRobotCenterOfMass = robotRigidbody.centerOfMass * cachedDamagableMass;
		for (int i = 0; i < cubes.Count; i++)
		{
			Cube cube = cubes[i];
			float value = (!addCubes) ? -1f : 1f;
			cachedDamagableMass += cube.CubeMass * value;
			cachedDamagableDrag += cube.CubeDrag * value;
			cachedDamagableAngularDrag += cube.CubeAngularDrag * value;
			Quaternion rotation = AnchorPoint.IndexToRotation(cube.Rotation);
			cachedRobotCenterOfMass += (GridConversion.ByteToWorldPosition(cube.GridPosition) + GridConversion.ScaleDownVector(rotation * cube.CenterOfMass)) * cube.CubeMass * value;
		}
		cachedRobotCenterOfMass /= cachedDamagableMass;
		Action<bool, bool> action = delegate(bool clearRobotPosition, bool instantiatingNewMachine)
		{
			// cubeCount is the divisor because cubes holds only the batch being added or removed.
			ChassisBuilder.UpdateCentreOfMassValues(robotRigidbody, cubeCount, cachedDamagableDrag, cachedDamagableAngularDrag, cachedDamagableMass, cachedRobotCenterOfMass, clearRobotPosition, instantiatingNewMachine);
		};
		action(false, false);
		return action;
	}

	public static void ReparentParts(Transform robotRootTransform, Transform[] parts)
	{
		int num = parts.Length;
		// The tensor is read before any child changes and written back afterwards, so whatever the
		// reparenting does to it doesn't persist.
		Vector3 inertiaTensor = robotRootTransform.rigidbody.inertiaTensor;
		Quaternion inertiaTensorRotation = robotRootTransform.rigidbody.inertiaTensorRotation;
		for (int i = 0; i < num; i++)
		{
			Transform part = parts[i];
			if (part.parent != robotRootTransform)
			{
				part.parent = robotRootTransform;
			}
			part.gameObject.SetActive(true);
			part.localRotation = Quaternion.identity;
			// After reparenting, position is still the world position, so the part's local offset
			// becomes its former world coordinates.
			part.localPosition = part.position;
		}
		robotRootTransform.rigidbody.inertiaTensor = inertiaTensor;
		robotRootTransform.rigidbody.inertiaTensorRotation = inertiaTensorRotation;
	}

	private static void RemoveNonConnectedChassis(Transform robotRootTransform, FasterList<Cube> cubes, CubeEventHub cubeEventHub)
	{
		// Each cube gets a fresh visual. Root cubes and cubes outside the chassis category keep it
		// under the body; the visual of every other chassis cube is destroyed.
		for (int i = cubes.Count - 1; i >= 0; i--)
		{
			Cube cube = cubes[i];
			GameObject original = cubeEventHub.CreateVisualCube(cube.GridPosition);
			if (cube.IsRoot)
			{
				original.transform.parent = robotRootTransform;
			}
			else if (!ChassisBuilder.IsCubeOfTypeChassis(cube))
			{
				original.transform.parent = robotRootTransform;
			}
			else
			{
				UnityEngine.Object.Destroy(original);
			}
		}
	}

	private static bool IsCubeOfTypeChassis(Cube cube)
	{
		return cube.GetData().category == CubeCategory.Chassis;
	}

	private static void ResetExternalObjectParent(Transform robotRootTransform, Transform[] extraParts)
	{
		if (extraParts == null)
		{
			return;
		}
		int num = extraParts.Length;
		for (int i = 0; i < num; i++)
		{
			extraParts[i].parent = robotRootTransform;
		}
	}

	private static IEnumerator ClearCentreOfMassCoroutine(Rigidbody robotRigidbody, Vector3 cachedRobotCenterOfMass)
	{
		// The centre of mass is written once more after the frame's other updates. Unity's null
		// comparison skips a body destroyed meanwhile.
		yield return new WaitForEndOfFrame();
		if (robotRigidbody != null)
		{
			robotRigidbody.centerOfMass = cachedRobotCenterOfMass;
		}
	}

	private static void UpdateCentreOfMassValues(Rigidbody robotRigidbody, int cubeCount, float cachedDamagableDrag, float cachedDamagableAngularDrag, float cachedDamagableMass, Vector3 cachedRobotCenterOfMass, bool clearRobotPosition, bool instantiatingNewMachine)
	{
		robotRigidbody.mass = ((cachedDamagableMass > 0f) ? cachedDamagableMass : 1f);
		// Both branches set the centre of mass and may schedule the reapplication; only this one
		// first moves the body to the world origin.
		if (clearRobotPosition)
		{
			robotRigidbody.transform.position = Vector3.zero;
			robotRigidbody.centerOfMass = cachedRobotCenterOfMass;
			if (instantiatingNewMachine)
			{
				TaskRunner.Instance.Run(ChassisBuilder.ClearCentreOfMassCoroutine(robotRigidbody, cachedRobotCenterOfMass));
			}
		}
		else
		{
			robotRigidbody.centerOfMass = cachedRobotCenterOfMass;
			if (instantiatingNewMachine)
			{
				TaskRunner.Instance.Run(ChassisBuilder.ClearCentreOfMassCoroutine(robotRigidbody, cachedRobotCenterOfMass));
			}
		}
		// Drag sums become per-cube averages, e.g. 1.5 over 3 cubes gives 0.5, which
		// UpdateCentreOfMass later multiplies back.
		float num = 1f / (float)cubeCount;
		robotRigidbody.drag = cachedDamagableDrag * num;
		robotRigidbody.angularDrag = cachedDamagableAngularDrag * num;
	}
}
