/*
 * Moves a fired plasma ball along a ballistic arc computed from its launch time instead of by
 * physics. It stops the ball when it exceeds its range or time, or when it hits something. Each
 * Update ray-casts the path around the current frame. On a hit, the local player's copy reports
 * the blast to the PlasmaShot, and every copy deactivates itself. Near the end of range or
 * lifetime, the trail and particles fade.
 */
using System;
using UnityEngine;

public sealed class PlasmaCannonProjectile : MonoBehaviour
{
	internal void Initialize(bool isLocalPlayer, Vector3 position, Vector3 forward, PlasmaShot plasmaController, GameStateService gameState)
	{
		this._localPlayer = isLocalPlayer;
		this._position = position;
		this._plasmaController = plasmaController;
		this._gameState = gameState;
		this._layersCollideWith = this._plasmaController.GetProjectileLayer();
		this._layersIgnoreCollision = this._plasmaController.GetChainLayer();
		this._layersImpactVoxels = this._plasmaController.GetHitLayer();
		this._layersImpactWater = this._plasmaController.GetImpactLayer();
		this._startTime = Time.time;
		this._startingVelocity = forward;
		this._gravity = Physics.gravity;
		this._maxRange = this._plasmaController.GetMaxRange();
		this._maxTime = this._plasmaController.GetMaxTime();
		this._transform = base.transform;
		this._transform.position = position;
		this._transform.rotation = Quaternion.LookRotation(Vector3.up, forward);
		this._trailRenderer = base.GetComponentInChildren<TrailRenderer>();
		this._trailDuration = this._trailRenderer.time;
		this._particleSystems = base.GetComponentsInChildren<ParticleSystem>();
	}

	internal Vector3 GetCurrentPosition()
	{
		float time = Time.time - this._startTime;
		return this.CalculatePosition(time);
	}

	private Vector3 CalculatePosition(float t)
	{
		// Position is start + v*t + g*t*t/2; for v = (0,10,0), g = (0,-9.81,0) and t = 1, the ball
		// has risen 5.095.
		Vector3 b = this._startingVelocity * t;
		Vector3 b2 = 0.5f * this._gravity * t * t;
		return this._position + b + b2;
	}

	private void DisableTrail()
	{
		this._trailRenderer.time = this._trailDuration;
		foreach (ParticleSystem particleSystem in this._particleSystems)
		{
			particleSystem.startColor = Color.white;
		}
	}

	private void FadeOutTrail(float distanceTravelled, float timeTravelled)
	{
		// Fading starts at 80 percent of range or time. With maxRange 100, a distance of 90 gives
		// 1 - 10/20 = 0.5 of the trail length and alpha. A factor not yet past its 80 percent mark
		// exceeds 1, so the smaller factor decides.
		float num = this._maxRange * 0.8f;
		float num2 = this._maxTime * 0.8f;
		if (distanceTravelled > num || timeTravelled > num2)
		{
			float num3 = 1f - 1f / (this._maxRange - num) * (distanceTravelled - num);
			float num4 = 1f - 1f / (this._maxTime - num2) * (timeTravelled - num2);
			float num5 = Mathf.Min(num3, num4);
			this._trailRenderer.time = this._trailDuration * num5;
			foreach (ParticleSystem particleSystem in this._particleSystems)
			{
				particleSystem.startColor = new Color(1f, 1f, 1f, num5);
			}
		}
	}

	private void Update()
	{
		float num = Vector3.Distance(this._position, this._transform.position);
		float num2 = Time.time - this._startTime;
		this.FadeOutTrail(num, num2);
		if (num > this._maxRange || num2 > this._maxTime)
		{
			this.DisableTrail();
			base.gameObject.SetActive(false);
		}
		else
		{
			this._currentPosition = this.GetCurrentPosition();
			// The cast runs from one frame's time before now to one frame after, so consecutive
			// casts overlap and leave no gap along the path.
			this._prevPosition = this.CalculatePosition(Time.time - this._startTime - Time.deltaTime);
			this._nextPosition = this.CalculatePosition(Time.time - this._startTime + Time.deltaTime);
			if (!this.AdvancePosition(this._prevPosition, this._nextPosition))
			{
				Vector3 vector = this._nextPosition - this._currentPosition;
				Vector3 forward = Vector3.Cross(vector, this._transform.right);
				this._transform.position = this._currentPosition;
				this._transform.rotation = Quaternion.LookRotation(forward, vector);
			}
		}
	}

	private bool AdvancePosition(Vector3 start, Vector3 end)
	{
		Vector3 vector = end - start;
		// The sum of absolute components is never shorter than the true length, so the ray always
		// reaches the segment's end.
		float num = Mathf.Abs(vector.x) + Mathf.Abs(vector.y) + Mathf.Abs(vector.z);
		vector.Normalize();
		bool flag = Physics.Raycast(start, vector, out this._hitInfo, num, this._layersCollideWith);
		if (!flag)
		{
			Vector3 origin = start + vector * num;
			// A ray cast back from the far end finds water-layer colliders the forward ray missed,
			// for example one the segment starts inside. The hit point is then moved to the
			// segment start.
			flag = Physics.Raycast(origin, -vector, out this._hitInfo, num, this._layersImpactWater);
			if (flag)
			{
				this._hitInfo.point = start;
			}
		}
		if (flag)
		{
			bool flag2 = false;
			Byte3 zero = Byte3.zero;
			int val = 0;
			int num2 = 1 << this._hitInfo.collider.gameObject.layer;
			bool flag3 = (num2 & this._layersImpactWater) != 0;
			if ((num2 & this._layersImpactVoxels) != 0)
			{
				// On voxel layers the hit is refined to the first enabled voxel along the ray, and
				// the point moves to that voxel's world position.
				flag2 = BeamHitResolver.FindFirstEnabledVoxel(this._hitInfo.collider.transform, this._hitInfo.point, start, vector, num, this._gameState, new Byte3?(this._plasmaController.GetInitialLocalPosition()), ref zero, out val);
				if (flag2)
				{
					this._hitInfo.point = GridConversion.GetWorldPositionOf(zero, val, this._gameState);
				}
			}
			if (!flag2)
			{
				// With no voxel found, a new cast against the chain layer mask alone decides
				// whether the ball stops; flag3 still reflects the first hit's layer.
				flag = Physics.Raycast(start, vector, out this._hitInfo, num, this._layersIgnoreCollision);
			}
			if (flag)
			{
				// Only the local player's copy applies the blast; other copies only deactivate.
				if (this._localPlayer)
				{
					float timeTravelled = Time.time - this._startTime;
					this._plasmaController.ApplyBlast(flag2, flag3, zero, val, this._position, this._hitInfo.point, this._hitInfo.normal, timeTravelled);
				}
				this.DisableTrail();
				base.gameObject.SetActive(false);
				return true;
			}
		}
		return false;
	}

	private Vector3 _position;

	private Vector3 _startingVelocity;

	private float _startTime;

	private PlasmaShot _plasmaController;

	private GameStateService _gameState;

	private bool _localPlayer;

	private int _layersCollideWith;

	private int _layersImpactVoxels;

	private int _layersImpactWater;

	private int _layersIgnoreCollision;

	private Vector3 _gravity;

	private float _maxRange;

	private float _maxTime;

	private Transform _transform;

	private RaycastHit _hitInfo;

	private TrailRenderer _trailRenderer;

	private float _trailDuration;

	private ParticleSystem[] _particleSystems;

	private Vector3 _currentPosition;

	private Vector3 _nextPosition;

	private Vector3 _prevPosition;
}
