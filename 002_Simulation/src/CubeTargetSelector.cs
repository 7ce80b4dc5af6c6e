/*
 * Decides which of a machine's registered weapons may fire next, alternating between weapons to
 * the left and right of their common centre. Adding or removing a weapon rebuilds the side lists
 * and takes the cooldown from a static table indexed by weapon count. UpdateFiring counts the
 * cooldown down and, once it runs out, picks nextWeapon from the side opposite the last shot.
 * CanFireAt then returns true only for that weapon and restarts the cooldown. Events fire when the
 * first weapon is added and when the last one is removed.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using UnityEngine;

internal sealed class CubeTargetSelector : FireTiming
{
	/// <summary>
	/// Static, so one value is shared by every instance.
	/// </summary>
	public static float SharedSpeed2;

	/// <summary>
	/// Shared by all instances. It starts empty, so every machine has zero cooldown until
	/// SetCooldownTable installs a table.
	/// </summary>
	private static float[] cooldownTable;

	private float currentCooldown;

	private List<InstantProjectileHandler> weapons;

	private List<InstantProjectileHandler> leftWeapons;

	private List<InstantProjectileHandler> rightWeapons;

	private int leftIndex;

	private int rightIndex;

	private float cooldownTimer;

	private bool firedLeftLast;

	private InstantProjectileHandler nextWeapon;

	private bool fired;

	private bool firedThisFrame;

	private IMachineControl machineControl;

	private GameObject machineRoot;

	private Action onLastRemoved;

	private Action onFirstAdded;

	public CubeTargetSelector(GameObject root)
	{
		weapons = new List<InstantProjectileHandler>();
		leftWeapons = new List<InstantProjectileHandler>();
		rightWeapons = new List<InstantProjectileHandler>();
		// The timer starts just above zero, so the first pick waits for one countdown step.
		cooldownTimer = 0.01f;
		// Empty delegates let Invoke be called without a null check.
		onLastRemoved = delegate { };
		onFirstAdded = delegate { };
		machineRoot = root;
		if (cooldownTable == null)
		{
			// It is replaced only when null, so a table installed earlier survives new instances.
			cooldownTable = new float[0];
		}
	}

	[MethodImpl(MethodImplOptions.Synchronized)]
	[SpecialName]
	public void AddOnLastRemoved(Action handler)
	{
		onLastRemoved = (Action)Delegate.Combine(onLastRemoved, handler);
	}

	[MethodImpl(MethodImplOptions.Synchronized)]
	[SpecialName]
	public void RemoveOnLastRemoved(Action handler)
	{
		onLastRemoved = (Action)Delegate.Remove(onLastRemoved, handler);
	}

	[MethodImpl(MethodImplOptions.Synchronized)]
	[SpecialName]
	public void AddOnFirstAdded(Action handler)
	{
		onFirstAdded = (Action)Delegate.Combine(onFirstAdded, handler);
	}

	[MethodImpl(MethodImplOptions.Synchronized)]
	[SpecialName]
	public void RemoveOnFirstAdded(Action handler)
	{
		onFirstAdded = (Action)Delegate.Remove(onFirstAdded, handler);
	}

	public static float[] GetCooldownTable()
	{
		return cooldownTable;
	}

	public static void SetCooldownTable(float[] table)
	{
		cooldownTable = table;
	}

	[SpecialName]
	public float CurrentCooldown()
	{
		return currentCooldown;
	}

	[SpecialName]
	public int WeaponCount()
	{
		return weapons.Count;
	}

	[SpecialName]
	public int CandidateTotal()
	{
		return weapons.Count;
	}

	[SpecialName]
	public void SetSharedSpeed(float speed)
	{
		SharedSpeed2 = speed;
	}

	[SpecialName]
	public float SharedSpeed()
	{
		return SharedSpeed2;
	}

	[SpecialName]
	public bool IsEnabled()
	{
		return true;
	}

	[SpecialName]
	public bool IsFired()
	{
		return fired;
	}

	[SpecialName]
	public bool IsFiredThisFrame()
	{
		return firedThisFrame;
	}

	[SpecialName]
	public float CooldownFraction()
	{
		// For example, a cooldown of 2 with 0.5 left on the timer gives 1 − 0.25 = 0.75. A zero
		// cooldown reports full readiness.
		if (currentCooldown != 0f)
		{
			return Mathf.Clamp01(1f - cooldownTimer / currentCooldown);
		}
		else
		{
			return 1f;
		}
	}

	public void OnIdle()
	{
	}

	public void OnIndexChanged(int index)
	{
	}

	public void RegisterTarget(WeaponController weapon)
	{
		AddWeapon(weapon as InstantProjectileHandler);
	}

	private void AddWeapon(WeaponController weapon)
	{
		// The count is checked before Add, so the event fires only on the change from zero weapons
		// to one.
		if (WeaponCount() == 0)
		{
			onFirstAdded.Invoke();
		}
		weapons.Add(weapon as InstantProjectileHandler);
		RebuildSides();
	}

	public void UnregisterTarget(WeaponController weapon)
	{
		RemoveWeapon(weapon as InstantProjectileHandler);
	}

	private void RemoveWeapon(WeaponController weapon)
	{
		if (weapons.Contains(weapon as InstantProjectileHandler))
		{
			weapons.Remove(weapon as InstantProjectileHandler);
		}
		// The sides are rebuilt even when the weapon was not in the list.
		RebuildSides();
		if (WeaponCount() == 0)
		{
			onLastRemoved.Invoke();
		}
	}

	private void RebuildSides()
	{
		// With 3 weapons and a 5-entry table, the cooldown is table[2]; with 7 weapons it clamps
		// to table[4].
		int activeCount = Mathf.Min(weapons.Count, cooldownTable.Length);
		if (activeCount == 0)
		{
			currentCooldown = 0f;
		}
		else
		{
			currentCooldown = cooldownTable[activeCount - 1];
		}
		Vector3 sum = Vector3.zero;
		int count = weapons.Count;
		for (int i = 0; i < count; i++)
		{
			sum += weapons[i].WeaponTransform.position;
		}
		Vector3 center = Vector3.zero;
		if (count > 0)
		{
			// The centre is the mean weapon position, and each weapon's side is judged against it
			// along the machine root's right axis.
			center = sum / count;
		}
		// Any pending pick is dropped because it may no longer be in a list.
		nextWeapon = null;
		rightWeapons.Clear();
		leftWeapons.Clear();
		Vector3 offset;
		float side;
		Vector3 right;
		Vector3 forward;
		right = machineRoot.transform.right;
		forward = machineRoot.transform.forward;
		for (int i = 0; i < count; i++)
		{
			offset = weapons[i].WeaponTransform.position - center;
			side = Vector3.Dot(offset, right);
			float front = Vector3.Dot(offset, forward);
			// A weapon exactly on the centre line goes right if it is in front of the centre and
			// left otherwise.
			if (side > 0f)
			{
				rightWeapons.Add(weapons[i]);
			}
			else if (side < 0f)
			{
				leftWeapons.Add(weapons[i]);
			}
			else if (front > 0f)
			{
				rightWeapons.Add(weapons[i]);
			}
			else
			{
				leftWeapons.Add(weapons[i]);
			}
		}
		// Each list is ordered by descending Stats.Level, so higher-level weapons come first in
		// the rotation.
		weapons.Sort(CompareByLevel);
		rightWeapons.Sort(CompareByLevel);
		leftWeapons.Sort(CompareByLevel);
	}

	public void UpdateFiring(GameObject machine)
	{
		if (machineControl == null)
		{
			FindMachineControl(machine);
		}
		if (machineControl == null)
		{
			return;
		}
		// Indexes wrap to 0 before use, because a pick may have advanced them past the end or the
		// lists may have shrunk.
		if (leftIndex >= leftWeapons.Count)
		{
			leftIndex = 0;
		}
		if (rightIndex >= rightWeapons.Count)
		{
			rightIndex = 0;
		}
		if (cooldownTimer > 0f)
		{
			cooldownTimer -= Time.deltaTime;
		}
		if (cooldownTimer <= 0f && nextWeapon == null)
		{
			// Left is used when the last shot was on the right or there are no right weapons. For
			// example, with two left weapons and one right weapon the order is L0, R0, L1, R0, L0.
			if ((!firedLeftLast || rightWeapons.Count == 0) && leftWeapons.Count > 0)
			{
				nextWeapon = leftWeapons[leftIndex++];
				firedLeftLast = true;
			}
			else if (rightWeapons.Count > 0)
			{
				nextWeapon = rightWeapons[rightIndex++];
				firedLeftLast = false;
			}
		}
		// fired stays true while fire1 is at 0.1 or above and resets once the input drops below
		// that.
		if (machineControl.fire1 < 0.1f)
		{
			fired = false;
		}
		// This is reset on every update, so it reports only shots granted since the latest
		// UpdateFiring call.
		firedThisFrame = false;
	}

	private void FindMachineControl(GameObject machine)
	{
		MonoBehaviour[] scripts = machine.GetComponents<MonoBehaviour>();
		foreach (MonoBehaviour script in scripts)
		{
			// The first component implementing IMachineControl is used, and the search repeats on
			// each update until one is found.
			if (script is IMachineControl)
			{
				machineControl = script as IMachineControl;
				break;
			}
		}
	}

	public bool CanFireAt(WeaponController weapon)
	{
		return TryFire(weapon as InstantProjectileHandler);
	}

	private bool TryFire(InstantProjectileHandler weapon)
	{
		// Only the chosen weapon gets true. Any other caller gets false and the state is left
		// unchanged.
		if (cooldownTimer <= 0f)
		{
			if (nextWeapon == weapon)
			{
				nextWeapon = null;
				cooldownTimer = currentCooldown;
				fired = true;
				firedThisFrame = true;
				return true;
			}
		}
		return false;
	}

	private int CompareByLevel(WeaponController first, WeaponController second)
	{
		int firstLevel = first.Stats.Level;
		int secondLevel = second.Stats.Level;
		// The comparison sorts in descending order. Because List.Sort is not stable, weapons with
		// equal levels may change order between rebuilds.
		if (firstLevel > secondLevel)
		{
			return -1;
		}
		else if (secondLevel > firstLevel)
		{
			return 1;
		}
		else
		{
			return 0;
		}
	}
}
