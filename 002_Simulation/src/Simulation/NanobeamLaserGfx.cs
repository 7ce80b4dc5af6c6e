/*
 * Shows one beam by scaling this object's local z with distance and aiming a child beam transform
 * at an end point, using HOTween sequences for the grow and shrink. StartBeam and StopBeam set
 * IsActive at once and may run a short scale tween. During that tween IsTweening is true and
 * UpdateBeam does nothing. Once no tween runs, UpdateBeam rescales and re-aims the beam on each
 * call.
 */
using UnityEngine;
using Holoville.HOTween;
using Holoville.HOTween.Core;
namespace Simulation {


	public class NanoBeamLaserGfx : MonoBehaviour {

		public Transform beam;
		public float beamScaleFactor = 2.5f;
		
		Vector3 _endPos;
		
		Transform _camera;
		
		bool _active;
		public bool IsActive{
			get {
				return _active;
			}
		}
		
		Sequence _sequence;
		
		public bool IsTweening {
			get {
				return _sequence != null;
			}
		}
		
		float _maxRange;
		public float MaxRange{
			get {
				return _maxRange;
			}
			set {
				_maxRange = value;
			}
		}
		
		void Awake() {
			_camera = Camera.main.transform;
		}
		
		public void StartBeam(bool useTween, float distance, TweenDelegate.TweenCallback onComplete) {
			gameObject.SetActive(true);
			_active = true;
			
			if (useTween) {
				if (_sequence != null)
					_sequence.Kill();
				
				// The duration scales with the share of max range. For example, distance 50 with
				// MaxRange 100 tweens z to 125 over 0.05 s.
				_sequence = Beam(distance * beamScaleFactor, distance / MaxRange * 0.1f, () => {
					_sequence = null;
					onComplete();
				});
			}
			else {
				if (_sequence != null) {
					_sequence.Kill();
					_sequence = null;
				}
				var t = transform;
				var scale = t.localScale;
				scale.z = distance * beamScaleFactor;
				t.localScale = scale;
				onComplete();
			}
		}
		
		public void StopBeam(bool useTween) {
			
			_active = false;
			if (useTween) {
				if (_sequence != null)
					_sequence.Kill();
				
				// Shrinks z to 0 over 0.1 s and only then hides the object; IsActive is already
				// false during the shrink.
				_sequence = Beam(0, 0.1f, () => {
					_sequence = null;
					gameObject.SetActive(false);
				});
			}
			else {
				_sequence = null;
				gameObject.SetActive(false);
			}
		}
		
		public void UpdateBeam(Vector3 endPos, float distance) {
			if (_sequence == null) {
				var t = transform;
				_endPos = endPos;
				var scale = t.localScale;
				scale.z = distance * beamScaleFactor;
				t.localScale = scale;
				UpdateBeamTransform();
			}
		}
		
		void UpdateBeamTransform() {
			// Uses the direction to the camera as the up hint, so the beam's up axis leans toward
			// the camera while it points at _endPos.
			Vector3 up = _camera.position - beam.position;
			beam.LookAt(_endPos, up);
		}
		
		Sequence Beam(float beamFactor, float duration, TweenDelegate.TweenCallback onComplete, TweenDelegate.TweenCallback onUpdate = null) {
			var seq = new Sequence(new SequenceParms().OnComplete(onComplete).OnUpdate(onUpdate));
			
			Vector3 scale = transform.localScale;
			scale.z = beamFactor;
			seq.Append(HOTween.To (transform, duration, new TweenParms ().Prop ("localScale", scale).Ease (EaseType.EaseOutSine)));
			seq.Play();
			
			return seq;
		}
		
		void OnDisable() {
			if (_sequence != null)
				_sequence.Kill();
		}
	}
}
