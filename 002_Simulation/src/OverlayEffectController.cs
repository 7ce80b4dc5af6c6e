/*
 * Flashes a screen overlay when blocks take damage or are repaired. Both event handlers add each
 * block's Tier into one accumulator and set a flag, and LateUpdate turns that frame's sum into an
 * intensity once, so many events in one frame give a single flash. A flash starts only when it
 * would be brighter than the overlay is now. It runs as a HOTween sequence that fades in, fades
 * out and then disables the overlay.
 */
using System;
using Holoville.HOTween;
using Holoville.HOTween.Core;
using Holoville.HOTween.Core.Easing;
using Svelto.DataStructures;
using Svelto.IoC;
using Svelto.Tasks;
using UnityEngine;

public class OverlayEffectController : MonoBehaviour, InjectableBehaviour
{
	[Inject]
	internal GameStateService DamageContext { private get; set; }

	[Inject]
	internal ConnectivityNotifier DamageEvents { private get; set; }

	public void OnDependenciesInjected()
	{
		this.DamageEvents.AddDamageListener(new Action<int, FasterList<Cube>, bool>(this.HealthHasGoneDown));
		this.DamageEvents.AddRepairListener(new Action<int, FasterList<Cube>>(this.HealthHaveGoneUp));
	}

	private void OnDestroy()
	{
		// Removing with newly built delegates works because delegates to the same method and
		// target compare equal.
		this.DamageEvents.RemoveDamageListener(new Action<int, FasterList<Cube>, bool>(this.HealthHasGoneDown));
		this.DamageEvents.RemoveRepairListener(new Action<int, FasterList<Cube>>(this.HealthHaveGoneUp));
		if (this._damageTween != null)
		{
			this._damageTween.Kill();
		}
	}

	private void HealthHaveGoneUp(int playerID, FasterList<Cube> healths)
	{
		for (int i = 0; i < healths.Count; i++)
		{
			this.damage += healths[i].Tier;
		}
		this._process = true;
	}

	private void HealthHasGoneDown(int playerID, FasterList<Cube> healths, bool goingToDieTogether)
	{
		for (int i = 0; i < healths.Count; i++)
		{
			this.damage += healths[i].Tier;
		}
		this._process = true;
	}

	private void LateUpdate()
	{
		if (this._process)
		{
			// Example: tiers summing to 1600 give 1600/2000 = 0.8, minus 0.5 is 0.3, which lies
			// inside [0.1, 0.5]; any sum up to 1200 clamps to minIntensity.
			this.damage /= this._maxDamage;
			this.damage -= 1f - this.maxIntensity;
			this.newIntensity = Mathf.Clamp(this.damage, this.minIntensity, this.maxIntensity);
			// A hit weaker than the flash in progress is dropped rather than restarting it.
			if (this.newIntensity > this.effect.intensity)
			{
				this.TriggerEffect();
			}
			this.damage = 0f;
			this._process = false;
		}
	}

	private void TriggerEffect()
	{
		if (this._damageTween != null)
		{
			this._damageTween.Kill();
		}
		this.effect.enabled = true;
		this._damageTween = new Sequence(new SequenceParms().OnComplete(new TweenDelegate.TweenCallback(this._damageComplete)));
		this._damageTween.Append(HOTween.To(this.effect, this.fadeInTime, new TweenParms().Prop(ResourceStrings.DecodeString(-1506142076), this.newIntensity).Ease(EaseType.EaseOutSine)));
		this._damageTween.Append(HOTween.To(this.effect, this.fadeOutTime, new TweenParms().Prop(ResourceStrings.DecodeString(-1506142076), 0).Ease(EaseType.EaseInSine)));
		this._damageTween.Play();
	}

	private void _damageComplete()
	{
		this.effect.enabled = false;
		this._damageTween = null;
	}

	public ScreenOverlay effect;

	public float minIntensity = 0.1f;

	public float maxIntensity = 0.5f;

	public float fadeInTime = 0.2f;

	public float fadeOutTime = 1.8f;

	public float _maxDamage = 2000f;

	private float newIntensity;

	private Sequence _damageTween;

	private float damage;

	private bool _process;
}
