/*
 * Holds tunable weapon timing tables and zoom fields of view, editable in the Inspector. Start
 * pushes them into static settings on CubeTargetSelector, ItemRotationController, RequestProvider
 * and WeaponAccuracyCalculator. What each array index means is decided by those receivers.
 */
using Svelto.IoC;
using UnityEngine;

public sealed class FireTimingData : MonoBehaviour
{
	public float[] groupFirePeriod = new float[]
	{
		0.5f,
		0.385f,
		0.31f,
		0.258f,
		0.2f
	};

	public float[] plasmaFirePeriod = new float[]
	{
		2f,
		3.6f,
		4.86f,
		5.832f,
		6.56f,
		7.08f
	};

	public float plasmaFlamFirePeriod = 0.015f;

	public float[] railFirePeriod = new float[]
	{
		20f,
		0.3f,
		0.3f,
		0.3f,
		0.3f,
		0.3f
	};

	public float[] railReloadDuration = new float[]
	{
		8f,
		12f,
		15f,
		17.5f,
		19f,
		20f
	};

	public float accuracyNonRecoverTime = 0.2f;

	public float accuracyDecayTime = 0.1f;

	public float laserCannonZoomedFoV = 60f;

	public float plasmaCannonZoomedFoV = 45f;

	public float railGunZoomedFov = 15f;

	private AimZoomController _timingProvider;

	[Inject]
	internal AimZoomController TimingProvider
	{
		private get
		{
			return this._timingProvider;
		}
		set
		{
			this._timingProvider = value;
		}
	}

	public void Start()
	{
		this.WriteTimingData();
	}

	/// <summary>
	/// This runs once, in Start, so Inspector edits made later in play mode do not reach the static
	/// settings. Code that reads those settings before this Start runs sees whatever they held
	/// before.
	/// </summary>
	private void WriteTimingData()
	{
		CubeTargetSelector.SetCooldownTable(this.groupFirePeriod);
		CubeTargetSelector.SharedSpeed2 = this.laserCannonZoomedFoV;
		ItemRotationController.SetCooldownDuration(this.plasmaFlamFirePeriod);
		ItemRotationController.SetDistanceSteps(this.plasmaFirePeriod);
		ItemRotationController.sharedSpeed = this.plasmaCannonZoomedFoV;
		RequestProvider.SetFirePeriods(this.railFirePeriod);
		RequestProvider.SetReloadDurations(this.railReloadDuration);
		RequestProvider.RailGunZoomedFov = this.railGunZoomedFov;
		WeaponAccuracyCalculator.RecoveryDelaySeconds = this.accuracyNonRecoverTime;
		WeaponAccuracyCalculator.RecentFireWindowSeconds = this.accuracyDecayTime;
	}
}
