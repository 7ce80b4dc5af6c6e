/*
 * Connects the rail gun to Unity. It receives services through Svelto property injection and
 * builds a RailGunShot from them once injection finishes, then forwards Unity lifecycle callbacks
 * to that shot. Start passes the weapon to hsf, and Update calls Tick each frame. LateUpdate calls
 * EndFire, so EndFire runs after every Update of the frame, including Tick. GetPresenter exposes
 * the same shot as the weapon's controller.
 */
using Fabric;
using Svelto.Context;
using Svelto.IoC;
using UnityEngine;

public sealed class RailGun : BaseWeapon
{
    private RailGunShot shot;
    public GameObject ProjectilePrefab;

    public GameObject ProjectilePrefab_E;

    public GameObject SuccessfulImpactPrefab;

    public GameObject SuccessfulImpactPrefab_E;

    public GameObject SuccessfulImpactElectroplatePrefab;

    public GameObject SuccessfulImpactElectroplatePrefab_E;

    public GameObject ImpactPrefab;

    public GameObject ImpactSelfPrefab;

    public GameObject chargingPrefab;

    public GameObject chargedPrefab;
    private GameObjectFactory gameObjectFactory;
    private DependencyContainer configuration;
    private CubeDamageDistributor poolService;
    private CubeEventHub soundService;
    private ResourceManager audioService;
    private RequestScheduler effectService;
    /// <summary>
    /// Each injected property has a private getter and an internal setter, so the container writes
    /// the service while only this class reads it.
    /// </summary>
    [Inject]
    internal GameObjectFactory GameObjectFactory
    {
        private get
        {
            return gameObjectFactory;
        }
        set
        {
            gameObjectFactory = value;
        }
    }
    [Inject]
    internal DependencyContainer Configuration
    {
        private get
        {
            return configuration;
        }
        set
        {
            configuration = value;
        }
    }
    [Inject]
    internal CubeDamageDistributor PoolService
    {
        private get
        {
            return poolService;
        }
        set
        {
            poolService = value;
        }
    }
    [Inject]
    internal CubeEventHub SoundService
    {
        private get
        {
            return soundService;
        }
        set
        {
            soundService = value;
        }
    }
    [Inject]
    internal ResourceManager AudioService
    {
        private get
        {
            return audioService;
        }
        set
        {
            audioService = value;
        }
    }
    [Inject]
    internal RequestScheduler EffectService
    {
        private get
        {
            return effectService;
        }
        set
        {
            effectService = value;
        }
    }
    internal override WeaponController GetPresenter()
	{
        return shot;
    }
	public override void OnDependenciesInjected()
	{
        // Creates the shot from the injected services before the base class finishes its own
        // injection handling. Until this runs, shot is null and GetPresenter returns null.
        shot = new RailGunShot(Configuration, DataProvider, PoolService, AudioService, EffectService, this); base.OnDependenciesInjected(); 
	}
    private void OnEnable()
    {
        // Skips activation while OnDependenciesInjected has not yet created the shot.
        if (shot != null)
        {
            shot.OnActivated();
        }
    }

    private void OnDisable()
	{
        if (shot != null)
        {
            shot.OnDeactivated();
        }

    }
	private void Start()
	{
        shot.hsf(this);
    }

	private void Update()
	{
        shot.Tick();
    }
	private void LateUpdate()
	{
        shot.EndFire(); 
	}

}
