/*
 * Unity-side shell of the plasma weapon. It builds a PlasmaShot presenter once dependencies arrive
 * and forwards lifecycle calls to it. Its public fields hold the prefabs and tuning values. Each
 * frame Tick runs in Update and EndFire in LateUpdate, so firing ends after every Update of that
 * frame.
 */
using Svelto.IoC;
using UnityEngine;

public sealed class PlasmaCannon : BaseWeapon, InjectableBehaviour
{
	[Inject]
	private DependencyContainer Container { get; set; }

	[Inject]
	private CubeDamageDistributor DamageDistributor { get; set; }

	[Inject]
	private CountdownEffects CountdownEffects { get; set; }

	internal override WeaponController GetPresenter()
	{
		return this._plasmaShot;
	}

	public override void OnDependenciesInjected()
	{
		// Created before the base call, so GetPresenter returns it from then on.
		this._plasmaShot = new PlasmaShot(this.Container, this.CountdownEffects, this.DamageDistributor, this);
		base.OnDependenciesInjected();
	}

	private void Start()
	{
		this._plasmaShot.Initialize(this);
	}

	private void OnEnable()
	{
		// Skipped while the presenter does not exist yet.
		if (this._plasmaShot != null)
		{
			this._plasmaShot.OnActivated();
		}
	}

	private void OnDisable()
	{
		if (this._plasmaShot != null)
		{
			this._plasmaShot.OnDeactivated();
		}
	}

	private void Update()
	{
		this._plasmaShot.Tick();
	}

	private void LateUpdate()
	{
		this._plasmaShot.EndFire();
	}

	public GameObject ProjectilePrefab;

	public GameObject ProjectilePrefab_E;

	public GameObject SuccessfulImpactPrefab;

	public GameObject SuccessfulImpactPrefab_E;

	public GameObject HitSelfPrefab;

	public GameObject SecondaryImpactPrefab;

	public GameObject SecondaryImpactPrefab_E;

	public GameObject SecondaryImpactElectroplatePrefab;

	public GameObject SecondaryImpactElectroplatePrefab_E;

	public int damageAtEdge = 1;

	public float maxRange = 1f;

	public float maxTime = 3f;

	public float timeToFullDamage = 1f;

	public float explosionRadius = 1f;

	public float startingRadiusScale = 0.5f;

	public string chargeSound = ResourceStrings.DecodeString(-1506141836);

	public string chargeFinishedSound = ResourceStrings.DecodeString(-1506141886);

	private PlasmaShot _plasmaShot;
}
