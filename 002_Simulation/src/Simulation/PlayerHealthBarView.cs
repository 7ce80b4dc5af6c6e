/*
 * Animates a round health bar. A red sprite's fill shows remaining health, and a white sprite's
 * fill, rotated by whiteTransform, tweens to show each loss or gain before settling. Hits arrive
 * through UpdateBar, which shows a damage number summed within the frame, updates health and fades
 * the panel in. Changes that arrive while a white animation runs are summed and played once it
 * finishes, and the panel fades out only when nothing is pending.
 */
using UnityEngine;
using Fabric;
using Holoville.HOTween;
using Svelto.IoC;
using Svelto.ES;

namespace Simulation {


	public class PlayerHealthBarView : MonoBehaviour {
		
		#region [ Serialized Fields ]
		
		public UILabel healthPercentLabel;
		public UILabel damageLabel;
		public UIPanel panel;
		
		public Transform whiteTransform;
		public UISprite red;
		public UISprite white;

		#endregion
		
		#region [ Private Fields ]
		
		int _health;
		int _totalHealth;
		/// <summary>
		/// Health changes waiting for the running animation, each as a share of total health.
		/// </summary>
		float _animeAmount;
		/// <summary>
		/// These start values are captured when each animation begins, so the update callbacks can
		/// apply offsets from them.
		/// </summary>
		float _redStart;
		float _whiteStart;
		float _angleStart;
		/// <summary>
		/// True from UpdateWhiteSprite until an ending tween completes; it queues new changes and
		/// holds off the panel fade-out.
		/// </summary>
		bool _updating;
		/// <summary>
		/// True from a hit's fade-in until the fade-out starts, so repeated hits do not restart the
		/// fade-in.
		/// </summary>
		bool _hitAlpha;
		/// <summary>
		/// Damage summed over one frame and reset in LateUpdate.
		/// </summary>
		int _accumDamage;
		
		Sequence _effectSequence;
		Sequence _healthSequence;
		Sequence _hitAlphaSequence;

		#endregion
		[Inject]
		internal PlayerHealthBarPresenter Services { private get; set; }

		void Start() {
			Services.SetHealthBarView(this);
		}
	
		void LateUpdate() {
			_accumDamage = 0;
		}
		
		public void InitHealth(int currentHealth, int totalHealth) {
			_totalHealth = totalHealth;
			_health = currentHealth;

			// This is the missing fraction. With total 200 and current 150 it is 0.25, which turns
			// the white marker 90 degrees and lowers the red fill by 0.25; the label uses integer
			// division and shows 75%.
			float normalizedHealth = (float)(_totalHealth - _health) / (float)_totalHealth;
			whiteTransform.rotation = Quaternion.Euler(new Vector3(0.0f, 0.0f, whiteTransform.rotation.z + normalizedHealth * 360));
			red.fillAmount -= normalizedHealth;
			
			healthPercentLabel.text = ((_health * 100) / _totalHealth).ToString() + "%";
		}
		
		public void UpdateHealth(int deltaHealth) {
			_health += deltaHealth;
			healthPercentLabel.text = ((_health * 100) / _totalHealth).ToString() + "%";
			
			float playerHit = (float)deltaHealth / (float)_totalHealth;
			
			// During an animation the change is queued: two hits of -0.1 leave -0.2 to play next.
			if (_updating)
				_animeAmount += playerHit;
			else
				UpdateWhiteSprite(playerHit);
		}
		
		//to continue last change
		void LastChanges() {
			// Runs after each ending tween. A queued change starts the next animation; otherwise
			// the panel fade-out begins.
			if (_animeAmount != 0)
				UpdateWhiteSprite(_animeAmount);
			else
				EndHitAlpha();
		}
		
		/// <summary>
		/// Collapses the white fill to zero without touching red, which already shrank during the
		/// decrement tween.
		/// </summary>
		void FirstEndAnimation() {
			if (_effectSequence != null)
				_effectSequence.Kill();
			
			_effectSequence = new Sequence(new SequenceParms().OnComplete(() => {
				_updating = false;
				LastChanges();
			})
			);
			_effectSequence.Append(HOTween.To(white, 0.1f, new TweenParms().Prop("fillAmount", 0).Ease(EaseType.EaseInSine)));
			_effectSequence.Play();
		}
		
		void FirstEndAnimationUpdate() {
			if (_effectSequence != null)
				_effectSequence.Kill();
			
			// Records the white fill so UpdateRevert can measure how much it has shrunk. Healing
			// 0.1 moves white back from 0.1 to 0, which raises red by 0.1 and turns the marker
			// back 36 degrees.
			_whiteStart = white.fillAmount;
			_effectSequence = new Sequence(new SequenceParms().OnUpdate(UpdateRevert).OnComplete(() => { 
				_updating = false;
				LastChanges();
			})
			);
			_effectSequence.Append(HOTween.To(white, 0.1f, new TweenParms().Prop("fillAmount", 0).Ease(EaseType.EaseInSine)));
			_effectSequence.Play();
		}
		
		void UpdateAnimation() {
			float whiteFill = white.fillAmount;
			whiteTransform.rotation = Quaternion.Euler(new Vector3(0.0f, 0.0f, _angleStart + whiteFill * 360));
			// White grows as red shrinks by the same amount, both measured from the values at the
			// start.
			red.fillAmount = _redStart - whiteFill;
		}
		
		void UpdateRevert() {
			float amount = _whiteStart - white.fillAmount;
			whiteTransform.rotation = Quaternion.Euler(new Vector3(0.0f, 0.0f, _angleStart - amount * 360));
			red.fillAmount = _redStart + amount;
		}
		
		
		//update 
		void UpdateWhiteSprite(float animeAmount) {
			if (whiteTransform != null) {
				_angleStart = whiteTransform.eulerAngles.z;
				_redStart = red.fillAmount;
				_updating = true;
				_animeAmount = 0;
				// Losses take the decrement path with a positive amount. Gains and zero take the
				// increment path, where red changes only during the revert that follows.
				if (animeAmount < 0.0f)
					HealthAnimDecrement(-animeAmount);
				else
					HealthAnimIncrement(animeAmount);
			}
		}
		
		void HealthAnimDecrement(float animeValue) {
			if (_effectSequence != null)
				_effectSequence.Kill();
			
			_effectSequence = new Sequence(new SequenceParms().OnUpdate(() => { 
				UpdateAnimation();
			}).OnComplete(whiteDecrement));
			_effectSequence.Append(HOTween.To(white, 0.2f, new TweenParms().Prop("fillAmount", animeValue).Ease(EaseType.EaseOutSine)));
			_effectSequence.Play();
		}
		
		void HealthAnimIncrement(float animeValue) {
			if (_effectSequence != null)
				_effectSequence.Kill();
			
			_effectSequence = new Sequence(new SequenceParms().OnComplete(whiteIncrement));
			_effectSequence.Append(HOTween.To(white, 0.2f, new TweenParms().Prop("fillAmount", animeValue).Ease(EaseType.EaseOutSine)));
			_effectSequence.Play();
		}
		
		//hit alpha
		void HitAlphaIN() {
			if (_hitAlphaSequence != null)
				_hitAlphaSequence.Kill();
			
			_hitAlphaSequence = new Sequence(new SequenceParms().OnComplete(() => {
				EndHitAlpha();
			})
			);
			// Fades the panel in over 0.2 s; on completion it tries the fade-out, which waits if
			// an animation is running.
			_hitAlphaSequence.Append(HOTween.To(panel, 0.2f, new TweenParms().Prop("alpha", 1).Ease(EaseType.EaseOutSine)));
			_hitAlphaSequence.Play();
		}
		
		//hit alpha
		void EndHitAlpha() {
			// Skipped while an animation runs, and LastChanges calls it again once no changes are
			// queued. After a 1.5 s hold the panel fades out over 0.5 s.
			if (!_updating) {
				if (_hitAlphaSequence != null)
					_hitAlphaSequence.Kill();
				
				_hitAlpha = false;
				
				_hitAlphaSequence = new Sequence();
				_hitAlphaSequence.AppendInterval(1.5f);
				_hitAlphaSequence.Append(HOTween.To(panel, 0.5f, new TweenParms().Prop("alpha", 0).Ease(EaseType.EaseInSine)));
				_hitAlphaSequence.Play();
			}
		}
		
		void HitAlpha() {
			if (!_hitAlpha) {
				_hitAlpha = true;
				if (_hitAlphaSequence != null)
					_hitAlphaSequence.Kill();
				
				HitAlphaIN();
			}
		}
		
		
		//damage on screen text
		//
		Sequence _damageSequence;
		
		public void UpdateBar(int delta) {
			// Two -10 hits in one frame show -20. A hit on the next frame starts from zero again
			// because LateUpdate resets the sum.
			_accumDamage += delta;
			if (_accumDamage > 0)
				damageLabel.text = "+" + _accumDamage.ToString();
			else
				damageLabel.text = _accumDamage.ToString();
			
			// The label fades in over 0.2 s, holds for 1.0 s and fades out over 0.3 s. A hit
			// during that time restarts the same sequence instead of building a new one.
			if (_damageSequence == null) {
				_damageSequence = new Sequence(new SequenceParms().OnComplete(() => {
					_damageSequence = null;
				}));
				Color c = damageLabel.color;
				c.a = 1;
				_damageSequence.Append(HOTween.To(damageLabel, 0.2f, new TweenParms().Prop("color", c).Ease(EaseType.EaseInSine)));
				
				c.a = 0;
				_damageSequence.AppendInterval(1.0f);
				_damageSequence.Append(HOTween.To(damageLabel, 0.3f, new TweenParms().Prop("color", c).Ease(EaseType.EaseOutSine)));
				_damageSequence.Play();
			} else {
				_damageSequence.Restart();
			}
			
			UpdateHealth(delta);
			
			HitAlpha();
		}

		void OnDestroy() {
			if (Services != null)
				Services.UnsubscribeHealth();

			if (_damageSequence != null)
				_damageSequence.Kill();
			
			if (_effectSequence != null)
				_effectSequence.Kill();
			
			if (_hitAlphaSequence != null)
				_hitAlphaSequence.Kill();
		}
		
		#region [ Tween Callbacks ]
		
		void whiteDecrement () {
			FirstEndAnimation();
		}

		void whiteIncrement () {
			FirstEndAnimationUpdate();
		}
		
		#endregion
	}
}
