/*
 * Drives the visuals and sound of a beam weapon that switches between a normal beam and an
 * attacking beam. StartBeamState begins whichever beam the flags select. UpdateBeamState is then
 * called repeatedly: it swaps beams when the attacking condition (locked and not active) changes,
 * and keeps the beam and impact effect aimed. StopBeam ends the beam with a tween and Deactivate
 * ends it without one. Muzzle flashes and the sound events posted through the Fabric EventManager
 * are toggled along with each beam, and a single impact effect at a time is tracked, chosen from
 * the ShareFlags and placed at the beam's end.
 */
using Fabric;
using UnityEngine;
using Holoville.HOTween;
using Holoville.HOTween.Core;
namespace Simulation {
	public class NanoBeamGfxController : MonoBehaviour {
	
		/// <summary>
		/// Both beams start hidden, and the switching code shows one at a time, apart from the
		/// overlap while a switch is in progress.
		/// </summary>
		public NanoBeamLaserGfx NormalBeam;
		public NanoBeamGfx AttackingBeam;

		/// <summary>
		/// The impact effect currently shown, or null; SetActiveImpactEffect and
		/// DeactivateImpactEffect keep it in step.
		/// </summary>
		private GameObject _activeImpactEffect;
		/// <summary>
		/// The effect object the ground-hit sound was last posted on, or null.
		/// DeactivateImpactEffect stops that sound and clears this field, which lets
		/// UpdateActiveEffects post the sound again when an effect is selected anew.
		/// </summary>
		private GameObject _impactSoundSource;

		/// <summary>
		/// These effect objects are assigned only through the setter-only properties below. The
		/// muzzle flashes are toggled directly on every start, stop and switch, so they need to be
		/// set before a beam starts.
		/// </summary>
		private GameObject _impactEffect;
		public GameObject HealingEffect{
			set {
				_impactEffect = value;
			}
		}
		
		private GameObject _attackImpactEffect;
		public GameObject AttackingEffect{
			set {
				_attackImpactEffect = value;
			}
		}
		
		private GameObject _dustEffect;
		public GameObject DustImpactEffect{
			set {
				_dustEffect = value;
			}
		}
		
		private GameObject _hitSelfEffect;
		public GameObject HitSelfEffect{
			set {
				_hitSelfEffect = value;
			}
		}
		
		private GameObject _muzzleFlash;
		public GameObject MuzzleFlash{
			set {
				_muzzleFlash = value;
			}
		}
		
		private GameObject _muzzleFlashAttack;
		public GameObject MuzzleFlashAttack{
			set {
				_muzzleFlashAttack = value;
			}
		}	
		
		/// <summary>
		/// Holds the sound event names posted to EventManager; it is read on every start, stop and
		/// switch.
		/// </summary>
		private BeamEffects _effects;
		public BeamEffects Effects{
			get {
				return _effects;
			}
			set {
				_effects = value;
			}
		}
		
		/// <summary>
		/// Write-only. The normal beam divides by this range to get its tween time, so set it
		/// before a beam starts.
		/// </summary>
		public float MaxRange{
			set {
				NormalBeam.MaxRange = value;
				AttackingBeam.MaxRange = value;
			}
		}
	
		/// <summary>
		/// StartBeam on either beam activates its GameObject again.
		/// </summary>
		void Start() {
			NormalBeam.gameObject.SetActive(false);
			AttackingBeam.gameObject.SetActive(false);
		}
	
		internal void UpdateBeamState(Vector3 destForTank, float distance, ShareFlags trueAttackResult, Vector3 trueEndPoint) {
			// Attacking means locked but not active. For example, IsLocked true with IsActive
			// false selects the attacking beam, while IsLocked true with IsActive true keeps the
			// normal one.
			var attacking = trueAttackResult.IsLocked && !trueAttackResult.IsActive;
			// The switch happens only on the call where the condition turns true. The normal beam
			// is hidden without a tween inside the callback given to the attacking beam's
			// StartBeam, so it stays visible until that callback runs.
			if (attacking && !AttackingBeam.IsActive) {
				AttackingBeam.StartBeam(true, distance, () => {
					UpdateActiveEffects(trueAttackResult.IsLocked,
					                      trueAttackResult.IsLinked,
					                      trueAttackResult.IsActive,
					                      trueAttackResult.IsReady);
					UpdateEffectsTransforms(destForTank, trueEndPoint);
					NormalBeam.StopBeam(false);
				});
				_muzzleFlashAttack.SetActive(true);
				_muzzleFlashAttack.particleSystem.Play(true);			
				_muzzleFlash.SetActive(false);
				_muzzleFlash.particleSystem.Stop(true);

				EventManager.Instance.PostEvent (Effects.DisruptorStart, EventAction.PlaySound, null, gameObject);
				EventManager.Instance.PostEvent (Effects.DisruptorLoop, EventAction.PlaySound, null, gameObject);
				EventManager.Instance.PostEvent (Effects.LaserLoop, EventAction.StopSound, null, gameObject);
				
			}
			else if (!attacking && AttackingBeam.IsActive) {
				// The switch back happens when the attacking condition ends: the attacking beam
				// tweens out while the normal beam tweens in, and the loop sounds swap from
				// disruptor to laser.
				AttackingBeam.StopBeam(true);
				NormalBeam.StartBeam(true, distance, () => {
					UpdateActiveEffects(trueAttackResult.IsLocked,
					                      trueAttackResult.IsLinked,
					                      trueAttackResult.IsActive,
					                      trueAttackResult.IsReady);
					UpdateEffectsTransforms(destForTank, trueEndPoint);
				});
				
				_muzzleFlashAttack.SetActive(false);
				_muzzleFlashAttack.particleSystem.Stop(true);
				_muzzleFlash.SetActive(true);
				_muzzleFlash.particleSystem.Play(true);

				EventManager.Instance.PostEvent (Effects.DisruptorEnd, EventAction.PlaySound, null, gameObject);
				EventManager.Instance.PostEvent (Effects.DisruptorLoop, EventAction.StopSound, null, gameObject);
				EventManager.Instance.PostEvent (Effects.LaserLoop, EventAction.PlaySound, null, gameObject);
			}
			// While either beam is scaling, this per-call update is skipped and the start
			// callbacks refresh the impact effect instead. Otherwise the visible beam is re-aimed
			// at destForTank and rescaled to distance on each call.
			if (!AttackingBeam.IsTweening && !NormalBeam.IsTweening) {
				if (NormalBeam.IsActive) {
					NormalBeam.UpdateBeam (destForTank, distance);
				}
				if (AttackingBeam.IsActive) {
					AttackingBeam.UpdateBeam (destForTank, distance);
				}
				UpdateActiveEffects(trueAttackResult.IsLocked, trueAttackResult.IsLinked, trueAttackResult.IsActive, trueAttackResult.IsReady);
				UpdateEffectsTransforms(destForTank, trueEndPoint);
			}
		}
	
		/// <summary>
		/// Starts a beam without checking what is already shown. UpdateBeamState never starts the
		/// normal beam unless it is switching back from the attacking beam, so this call has to
		/// come first.
		/// </summary>
		internal void StartBeamState(Vector3 destForTank, float distance, ShareFlags trueAttackResult, Vector3 trueEndPoint) {
			bool useTween = true;
			var attacking = trueAttackResult.IsLocked && !trueAttackResult.IsActive;

			if (attacking) {
				AttackingBeam.StartBeam(useTween, distance, () => {
					UpdateActiveEffects(trueAttackResult.IsLocked,
					                      trueAttackResult.IsLinked,
					                      trueAttackResult.IsActive,
					                      trueAttackResult.IsReady);
					UpdateEffectsTransforms(destForTank, trueEndPoint);
				});
				EventManager.Instance.PostEvent (Effects.DisruptorStart, EventAction.PlaySound, null, gameObject);
				EventManager.Instance.PostEvent (Effects.DisruptorLoop, EventAction.PlaySound, null, gameObject);
				_muzzleFlashAttack.SetActive(true);
				_muzzleFlashAttack.particleSystem.Play(true);
			}
			else {
				NormalBeam.StartBeam(useTween, distance, () => {
					UpdateActiveEffects(trueAttackResult.IsLocked,
					                      trueAttackResult.IsLinked,
					                      trueAttackResult.IsActive,
					                      trueAttackResult.IsReady);
					UpdateEffectsTransforms(destForTank, trueEndPoint);
				});
				EventManager.Instance.PostEvent (Effects.LaserLoop, EventAction.PlaySound, null, gameObject);
				EventManager.Instance.PostEvent (Effects.LaserStart, EventAction.PlaySound, null, gameObject);
				_muzzleFlash.SetActive(true);
				_muzzleFlash.particleSystem.Play(true);
			}
		}
		
		/// <summary>
		/// Tweened stop. The impact effect and its sound end at once, and each active beam shrinks
		/// out with its end sound played and its muzzle flash turned off.
		/// </summary>
		public void StopBeam() {
			
			DeactivateImpactEffect(_activeImpactEffect);
			
			if (AttackingBeam.IsActive) {
				AttackingBeam.StopBeam(true);
				EventManager.Instance.PostEvent (Effects.DisruptorEnd, EventAction.PlaySound, null, gameObject);
				EventManager.Instance.PostEvent (Effects.DisruptorLoop, EventAction.StopSound, null, gameObject);
				_muzzleFlashAttack.SetActive(false);
				_muzzleFlashAttack.particleSystem.Stop(true);
			}
			if (NormalBeam.IsActive) {
				NormalBeam.StopBeam(true);
				EventManager.Instance.PostEvent (Effects.LaserLoop, EventAction.StopSound, null, gameObject);
				EventManager.Instance.PostEvent (Effects.LaserEnd, EventAction.PlaySound, null, gameObject);
				_muzzleFlash.SetActive(false);
				_muzzleFlash.particleSystem.Stop(true);
			}
		}

		/// <summary>
		/// Does nothing when the effect is already the active one, so calling it on every update
		/// does not restart its particles. Otherwise the old effect and any ground-hit sound are
		/// stopped first.
		/// </summary>
		private void SetActiveImpactEffect(GameObject value) {
			if (_activeImpactEffect != value) {
				DeactivateImpactEffect(_activeImpactEffect);
				
				_activeImpactEffect = value;
				value.SetActive(true);
				value.particleSystem.Play(true);
			}
		}

		/// <summary>
		/// Always stops the tracked ground-hit sound, but clears _activeImpactEffect only when the
		/// given object is active. Particles are cleared so that a later Play starts fresh.
		/// </summary>
		private void DeactivateImpactEffect(GameObject value) {
			if (_impactSoundSource != null) {
				EventManager.Instance.PostEvent (Effects.AudioHitGround, EventAction.StopSound, null, _impactSoundSource);
				_impactSoundSource = null;
			}

			if (value != null && value.activeSelf) {
				value.particleSystem.Stop(true);
				value.particleSystem.Clear(true);
				value.SetActive(false);
				_activeImpactEffect = null;
			}
		}
		
		/// <summary>
		/// Callers pass IsLocked, IsLinked, IsActive and IsReady in that order, and the first true
		/// flag, checked in the order active, locked, ready, picks the effect. Trace: if
		/// _hitSelfEffect is shown and the next call selects _dustEffect, SetActiveImpactEffect
		/// stops the ground sound and nulls its source, so the check below sees a new source and
		/// posts the sound on the dust effect.
		/// </summary>
		void UpdateActiveEffects(bool didHitEnemy, bool didHitOwnTank, bool didHitObstacle, bool didHitPowerup) {

			if (didHitObstacle) {
				SetActiveImpactEffect(_hitSelfEffect);
				if (_impactSoundSource != _hitSelfEffect) {
					_impactSoundSource = _hitSelfEffect;
					EventManager.Instance.PostEvent (Effects.AudioHitGround, EventAction.PlaySound, null, _impactSoundSource);
				}
			}
			else if (didHitEnemy) {
				// When locked, the linked flag selects _impactEffect and its absence selects
				// _attackImpactEffect; this branch posts no ground-hit sound.
				SetActiveImpactEffect(!didHitOwnTank ? _attackImpactEffect : _impactEffect);
			}
			else if (didHitPowerup) {
				SetActiveImpactEffect(_dustEffect);
				if (_impactSoundSource != _dustEffect) {
					_impactSoundSource = _dustEffect;
					EventManager.Instance.PostEvent (Effects.AudioHitGround, EventAction.PlaySound, null, _impactSoundSource);
				}
			}
			else {
				// With no flag set, any impact effect and its sound are removed.
				DeactivateImpactEffect(_activeImpactEffect);
			}
		}
		
		/// <summary>
		/// Places the effect at the first argument and turns it with LookRotation of the second,
		/// which the callers pass as trueEndPoint.
		/// </summary>
		void UpdateEffectsTransforms(Vector3 beamPosition, Vector3 beamDirection) {
			if (_activeImpactEffect != null) {
				var rotation = Quaternion.LookRotation(beamDirection);	
				_activeImpactEffect.transform.position = beamPosition;
				_activeImpactEffect.transform.rotation = rotation;
			}
		}
		
		/// <summary>
		/// Immediate shutdown with no tweens and no end sounds. The loop sounds are stopped and
		/// impact cleanup is done only while an EventManager instance exists.
		/// </summary>
		public void Deactivate() {
			if (AttackingBeam.IsActive) {
				AttackingBeam.StopBeam(false);
				_muzzleFlashAttack.SetActive(false);
				_muzzleFlashAttack.particleSystem.Stop(true);
			}
			if (NormalBeam.IsActive) {
				NormalBeam.StopBeam(false);
				_muzzleFlash.SetActive(false);
				_muzzleFlash.particleSystem.Stop(true);
			}
			if(EventManager.Instance != null)
			{
				DeactivateImpactEffect(_activeImpactEffect);
			
				EventManager.Instance.PostEvent (Effects.DisruptorLoop, EventAction.StopSound, null, gameObject);
				EventManager.Instance.PostEvent (Effects.LaserLoop, EventAction.StopSound, null, gameObject);
				if (_impactSoundSource != null) {
					EventManager.Instance.PostEvent (Effects.AudioHitGround, EventAction.StopSound, null, _impactSoundSource);
					_impactSoundSource = null;
				}
			}
		}
	}
}
