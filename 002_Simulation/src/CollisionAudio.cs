/*
 * Plays impact and rubbing sounds for a rigidbody through the Fabric EventManager. A collision
 * picks a sound family from the other object's tag or layer, fires a one-shot impact scaled by
 * relative speed, and registers that family's rub sound with a stop deadline two seconds away.
 * Every physics step, FixedUpdate stops rubs whose deadline has passed, schedules stops for rubs
 * not flagged active, and feeds the remaining rubs a parameter taken from the body's speed.
 * activeSounds holds each rub's start time and pendingStops its stop time, both keyed by event
 * name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Fabric;
using Svelto.DataStructures;
using UnityEngine;

public partial class CollisionAudio : MonoBehaviour
{
	private void Awake()
	{
		// Cached for UpdateRubSounds, which reads the body's velocity on every physics step.
		this.body = base.GetComponent<Rigidbody>();
	}

	private void OnCollisionEnter(Collision collisionInfo)
	{
		if (collisionInfo.contacts.Length < 1)
		{
			return;
		}
		if (collisionInfo.contacts[0].thisCollider is WheelCollider)
		{
			return;
		}
		// Relative speed is scaled by 0.25 and clamped to 0–1. For example, 2 gives 0.5 and 8
		// gives 1. A zero speed keeps 0.7.
		float num = 0.7f;
		float magnitude = collisionInfo.relativeVelocity.magnitude;
		if (magnitude > 0f)
		{
			num = magnitude;
			num *= 0.25f;
			num = Mathf.Clamp(num, 0f, 1f);
		}
		if (collisionInfo.gameObject.tag == "BigDaddy")
		{
			// Above 6 uses the big impact, above 3 up to 6 the medium one, and 3 or less the light
			// one. The same thresholds apply to every family.
			if (magnitude > 6f)
			{
				this.PlayImpact("block_impact_big", num);
			}
			else if (magnitude > 3f)
			{
				this.PlayImpact("block_impact_medium", num);
			}
			else
			{
				this.PlayImpact("block_impact_light", num);
			}
			this.UpdateRub("block_rub", 0f, CollisionAudio.AudioUpdateMode.Impact);
		}
		else if (collisionInfo.gameObject.layer == Layers.Shield)
		{
			if (magnitude > 6f)
			{
				this.PlayImpact("shield_impact_big", num);
			}
			else if (magnitude > 3f)
			{
				this.PlayImpact("shield_impact_medium", num);
			}
			else
			{
				this.PlayImpact("shield_impact_light", num);
			}
			this.UpdateRub("shield_rub", 0f, CollisionAudio.AudioUpdateMode.Impact);
		}
		else if (collisionInfo.gameObject.layer == Layers.Armor)
		{
			if (magnitude > 6f)
			{
				this.PlayImpact("armor_impact_big", num);
			}
			else if (magnitude > 3f)
			{
				this.PlayImpact("armor_impact_medium", num);
			}
			else
			{
				this.PlayImpact("armor_impact_light", num);
			}
			this.UpdateRub("armor_rub", 0f, CollisionAudio.AudioUpdateMode.Impact);
		}
		else
		{
			if (magnitude > 6f)
			{
				this.PlayImpact("block_impact_big", num);
			}
			else if (magnitude > 3f)
			{
				this.PlayImpact("block_impact_medium", num);
			}
			else
			{
				this.PlayImpact("block_impact_light", num);
			}
			this.UpdateRub("block_rub", 0f, CollisionAudio.AudioUpdateMode.Impact);
		}
	}

	private void OnCollisionExit(Collision collisionInfo)
	{
		// Each contact schedules a stop for the rub family that matches the other collider, using
		// the same tag and layer order as the enter handler.
		foreach (ContactPoint contactPoint in collisionInfo.contacts)
		{
			if (contactPoint.otherCollider.gameObject.tag == "BigDaddy")
			{
				this.ScheduleStop("block_rub");
			}
			else if (contactPoint.otherCollider.gameObject.layer == Layers.Shield)
			{
				this.ScheduleStop("shield_rub");
			}
			else if (contactPoint.otherCollider.gameObject.layer == Layers.Armor)
			{
				this.ScheduleStop("armor_rub");
			}
			else
			{
				this.ScheduleStop("block_rub");
			}
		}
	}

	private void PlayImpact(string a, float b)
	{
		EventManager.Instance.PostEvent(a, EventAction.PlaySound, null, base.gameObject);
		EventManager.Instance.SetParameter(a, "RelativeVelocity", b, base.gameObject);
	}

	private void UpdateRub(string a, float b, CollisionAudio.AudioUpdateMode c)
	{
		// An impact moves the stop deadline two seconds out, overwriting any shorter pending stop.
		if (c == CollisionAudio.AudioUpdateMode.Impact)
		{
			this.pendingStops[a] = Time.time + 2f;
		}
		// The first call only records a start time 0.05 s ahead. A later call after that time
		// posts the play event once and sets the time to float.MaxValue so the sound is not posted
		// again.
		if (!this.activeSounds.ContainsKey(a))
		{
			this.activeSounds[a] = Time.time + 0.05f;
		}
		else
		{
			if (Time.time > this.activeSounds[a])
			{
				this.activeSounds[a] = float.MaxValue;
				EventManager.Instance.PostEvent(a, EventAction.PlaySound, null, base.gameObject);
			}
			if (c == CollisionAudio.AudioUpdateMode.Continuous)
			{
				EventManager.Instance.SetParameter(a, "RelativeVelocity", b, base.gameObject);
			}
		}
	}

	private void FixedUpdate()
	{
		for (int num = 0; num < this.pendingStops.Keys.Count; num++)
		{
			// Keys are re-copied on every pass because StopSound removes entries; num-- repeats
			// the index that a removed key's successor has moved into.
			string text = Enumerable.ToArray<string>(this.pendingStops.Keys)[num];
			if (this.pendingStops[text] < Time.time && this.StopSound(text))
			{
				num--;
			}
		}
		// An active flag is consumed once per step; without it, an active rub is scheduled to
		// stop.
		if (this.shieldRubActive)
		{
			this.shieldRubActive = false;
		}
		else if (this.activeSounds.ContainsKey("shield_rub"))
		{
			this.ScheduleStop("shield_rub");
		}
		if (this.armorRubActive)
		{
			this.armorRubActive = false;
		}
		else if (this.activeSounds.ContainsKey("armor_rub"))
		{
			this.ScheduleStop("armor_rub");
		}
		if (this.blockRubActive)
		{
			this.blockRubActive = false;
		}
		else if (this.activeSounds.ContainsKey("block_rub"))
		{
			this.ScheduleStop("block_rub");
		}
		this.UpdateRubSounds();
	}

	private void UpdateRubSounds()
	{
		// The parameter is half the body's speed, for example 10 m/s gives 5.
		float num = this.body.velocity.magnitude * 0.5f;
		this.soundKeys.Clear();
		// Keys are copied first because UpdateRub writes into activeSounds, which cannot change
		// while it is being enumerated.
		this.soundKeys.AddRange(this.activeSounds.Keys, this.activeSounds.Count);
		for (int num2 = this.soundKeys.Count - 1; num2 >= 0; num2--)
		{
			this.UpdateRub(this.soundKeys[num2], num, CollisionAudio.AudioUpdateMode.Continuous);
		}
	}

	private void ScheduleStop(string a)
	{
		// A pending stop is never shortened: an existing deadline is kept, and the parameter is
		// zeroed only when the stop is first scheduled.
		if (!this.pendingStops.ContainsKey(a))
		{
			this.pendingStops.Add(a, Time.time + 0.05f);
			EventManager.Instance.SetParameter(a, "RelativeVelocity", 0f, base.gameObject);
		}
	}

	private bool StopSound(string a)
	{
		// Returns false for a sound that never started, leaving its pending stop in place.
		if (this.activeSounds.ContainsKey(a))
		{
			EventManager.Instance.PostEvent(a, EventAction.StopSound, null, base.gameObject);
			this.activeSounds.Remove(a);
			this.pendingStops.Remove(a);
			return true;
		}
		return false;
	}

	private Dictionary<string, float> activeSounds = new Dictionary<string, float>();

	private Dictionary<string, float> pendingStops = new Dictionary<string, float>();

	private bool shieldRubActive;

	private bool armorRubActive;

	private bool blockRubActive;

	private Rigidbody body;

	private FasterList<string> soundKeys = new FasterList<string>();
}
