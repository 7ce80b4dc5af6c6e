/*
 * Handles a pulse part that gives its rigidbody an upward impulse and a roll torque, with sounds
 * and a pooled fire effect. On the local player's cube, Update watches the PulseAR input: pressing
 * records the charge start and asks HarSignals to start charging, releasing asks it to apply
 * forces, and holding for more than two seconds while active asks it every frame. The cube
 * registers itself with HarSignals while enabled. On other players' cubes, a PulseAR flag only
 * plays the fire effect and is then cleared.
 */
using System;
using Svelto.IoC;
using UnityEngine;

public sealed class CubeHAR : MonoBehaviour
{
    [Inject]
    internal CubeSequencer HarSignals { private get; set; }

    [Inject]
    internal GameStateService RegistryAccess { private get; set; }

    [Inject]
    internal GameObjectPool EffectPool { get; set; }

    public bool isActive = false;
    public ParticleSystem[] loopSFX;
    public GameObject fireSFX;
    public int level;

    public float maxMass;
    public float accel;
    public float torqueNoWings;
    public float torqueWithWings;
    public string activeSound;
    public string loopSound;
    public string fireSound;
    public string chargeSound;

    private bool wings;
    private bool isLocalPlayer;

    /// <summary>
    /// Time.time when the current press began; ApplyForces and FireSFX measure the charge from this
    /// value.
    /// </summary>
    private float chargeTime;
    /// <summary>
    /// True between a press and its release, so each press and each release is acted on once.
    /// </summary>
    private bool pressing;

    private bool initialised;
    private Rigidbody _rigidBody;

    public Rigidbody RB
    {
        get { return _rigidBody; }
        set { _rigidBody = value; }
    }

    private Transform _rigidbodyTransform;

    public Transform cacheRBT
    {
        get { return _rigidbodyTransform; }
        set { _rigidbodyTransform = value; }
    }

    private CubeInput _cubeInput;

    public CubeInput cubeInput
    {
        set
        {
            _cubeInput = value;
        }
        private get
        {
           return _cubeInput;
        }
    }

    private bool _applyForces;

    public bool applyForces
    {
        get { return _applyForces; }
        set { _applyForces = value; }
    }

    private void Awake()
    {
        // Each pulse part owns its own input component, which Update reads through _cubeInput.
        cubeInput = gameObject.AddComponent<CubeInput>() as CubeInput;
    }

    private void Start()
    {
        if (transform.parent != null)
        {
            RB = transform.parent.rigidbody;
            cacheRBT = RB.transform;
        }

        // Wings or legs anywhere under the parent select torqueWithWings instead of torqueNoWings.
        if (transform.parent.GetComponentInChildren<CubeAerofoil>() != null)
        {
            wings = true;
        }

        if (transform.parent.GetComponentInChildren<Simulation.CubeLeg>() != null)
        {
            wings = true;
        }

        GameObject rootRigidbody = GameObjectUtils.FindRootObject(transform);

        int playerId = RegistryAccess.GetEntityID(rootRigidbody);

        isLocalPlayer = RegistryAccess.IsLocalPlayer(playerId);

        initialised = true;

        // Called directly because Unity's first OnEnable ran before Start set initialised and
        // isLocalPlayer.
        OnEnable();

        SetParticleEmitters(false);

		// One fire effect is created up front, kept inactive and given an AutoRecycleBehaviour
		// that points back at the pool.
		EffectPool.Preallocate(fireSFX, 1, it =>
		{
            it.SetActive(false);
            var myAutoRecycleBehaviour = it.AddComponent<AutoRecycleBehaviour>();
            myAutoRecycleBehaviour.SetPool(EffectPool);
        });
    }

    private void SetParticleEmitters(bool onOff)
    {
        foreach (ParticleSystem ps in loopSFX)
        {
            if (ps != null)
            {
                if (onOff)
                {
                    ps.Play();
                }
                else
                {
                    ps.Stop();
                }
            }
        }
    }

    public void Activate()
    {
        SetParticleEmitters(true);
        isActive = true;
    }

    public void Deactivate()
    {
        SetParticleEmitters(false);
        isActive = false;
        Fabric.EventManager.Instance.PostEvent(chargeSound, Fabric.EventAction.StopSound, null, gameObject);
    }

    public void ApplyForces(bool useTime)
    {
        // With useTime set, a charge older than two seconds does nothing here; that case is
        // handled by the hold path in IsLocalPlayer, which passes false.
        if (useTime && Time.time - chargeTime > 2f)
        {
            return;
        }
			
		// Grows linearly from 1 to 2 over the first two seconds of charge. For example, a 1-second
		// hold gives 1.5, and any hold past 2 seconds stays at 2.
		float magMultiplier = 1f + 0.5f * Mathf.Clamp(Time.time - chargeTime, 0f, 2f) * 1f;
		// The impulse points up and half a unit against the body's forward, normalised, then
		// scaled by the mass (capped at maxMass) times accel. The charge multiplier does not
		// affect it.
		Vector3 fwd = Vector3.up - 0.5f * cacheRBT.forward;
		fwd.Normalize();
		fwd *= Mathf.Clamp(RB.mass, 0f, maxMass) * accel;
		RB.AddForce(fwd, ForceMode.Impulse);
		float num; 
		if (wings)
		{
			// Torque grows with the tilt between world up and the body's up, in degrees times
			// 1/360. For example, a 90-degree tilt gives 0.25 times the capped mass, the torque
			// setting and the multiplier.
			num = 0.002777778f * Vector3.Angle(Vector3.up, cacheRBT.up) * Mathf.Clamp(RB.mass, 0f, maxMass) * torqueWithWings * magMultiplier;
		}
		else
		{
			num = 0.002777778f * Vector3.Angle(Vector3.up, cacheRBT.up) * Mathf.Clamp(RB.mass, 0f, maxMass) * torqueNoWings * magMultiplier;
		}
		// The sign of the torque around the body's forward axis depends on whether its right side
		// or its left side points more toward world up.
		float angleToPos = Vector3.Angle(Vector3.up, cacheRBT.right);
		float right = Vector3.Angle(Vector3.up, -cacheRBT.right);
		if (angleToPos < right) 
		{
			RB.AddTorque(cacheRBT.forward * -num, ForceMode.Impulse);
		}
		else 
		{
			RB.AddTorque(cacheRBT.forward * num, ForceMode.Impulse);
		}
    }

    public void FireSFX(bool useTime)
    {
        if (useTime && Time.time - chargeTime > 2f)
        {
            return;
        }

        GameObject go = EffectPool.Use(fireSFX);
        go.SetActive(true);
        go.transform.position = transform.position;
        go.transform.parent = transform;
        ParticleSystem sys = go.GetComponentInChildren<ParticleSystem>();
        // Simulate with restart resets a reused pooled effect before it plays again.
        sys.Simulate(0, true, true);
        sys.Play(true);
        Fabric.EventManager.Instance.PostEvent(chargeSound, Fabric.EventAction.StopSound, null, gameObject);
        Fabric.EventManager.Instance.PostEvent(activeSound, Fabric.EventAction.StopSound, null, gameObject);
        Fabric.EventManager.Instance.PostEvent(loopSound, Fabric.EventAction.StopSound, null, gameObject);
        Fabric.EventManager.Instance.PostEvent(fireSound, Fabric.EventAction.PlaySound, null, gameObject);

    }

    public void StartCharge()
    {
        Fabric.EventManager.Instance.PostEvent(chargeSound, Fabric.EventAction.PlaySound, null, gameObject);
    }

    private void Update()
    {
        if (isLocalPlayer)
        {
            IsLocalPlayer ();
        }
        else
        {
            IsOtherPlayer ();
        }
    }

    void IsLocalPlayer()
    {
        // Release edge: the press ends and forces are requested with the two-second limit applied.
        if (!_cubeInput.PulseAR && pressing)
        {
            pressing = false;
            HarSignals.ApplyForces(true);
        }
        // Press edge: records the charge start once per press.
        if (_cubeInput.PulseAR && !pressing)
        {
            chargeTime = Time.time;
            HarSignals.StartCharge();
            pressing = true;
        }

        // After more than two seconds of holding, forces are requested every frame for as long as
        // isActive stays true.
        if (_cubeInput.PulseAR && pressing && isActive && Time.time - chargeTime > 2f)
        {
            HarSignals.ApplyForces(false);
        }
    }

    void IsOtherPlayer()
    {
        if (_cubeInput.PulseAR)
        {
            FireSFX(false);
            // Clearing the flag limits each received pulse to one effect.
            _cubeInput.ClearPulseAR();
        }
    }

    private void OnEnable()
    {
        if (initialised && isLocalPlayer)
        {
            HarSignals.AddCube(this);
        }
    }

    private void OnDisable()
    {
        if (initialised && isLocalPlayer)
        {
            HarSignals.RemoveCube(this);
        }
    }
}
