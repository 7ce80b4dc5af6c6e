/*
 * Applies thrust at a jet cube's position while the player presses the input matching the jet's
 * facing, and plays its exhaust particles to match. Each jet adds its own CubeInput in Awake, and
 * Update maps FacingDirection to one input direction. FixedUpdate pushes the parent rigidbody only
 * on the local machine, so remote copies show the particles without applying force.
 */
using UnityEngine;

public sealed class CubeJet : MonoBehaviour,  IDisableOffScreen, IRemoteMultiplayer
{
    public int Level = 1;

    public CubeFace FacingDirection { get; set; }

    public float ForceMagnitude = 1f;
    public float MaxVelocity = 1.0f;
    public DiminishingReturnsScalar diminishingReturns;
    public ParticleSystem[] jetParticleSystems;

    Rigidbody rigidBody;
    SinusoidalOffsetTicker forceLimiter;
    bool _isRemotePlayer;

    [Svelto.IoC.Inject] internal SinusoidalOffsetTicker ForceLimiter { private get { return forceLimiter; } set { forceLimiter = value; } }

    public CubeInput cubeInput { get; private set; }

    void SetCubeInput(CubeInput ch) { cubeInput = ch; }

    public Transform T { get; private set; }

    public bool input { get; private set; }

    void SetTransform(Transform value) { T = value; }
    void SetInput(bool result) { input = result; }

    public bool isRemotePlayer
    {
        set { _isRemotePlayer = value; }
    }

    void Awake()
    {
        SetTransform(transform);
        SetCubeInput(gameObject.AddComponent<CubeInput>());
    }

    void Start()
    {
        if (T.parent != null)
        {
            // Only the direct parent's rigidbody is used; without one, FixedUpdate never applies
            // force.
            rigidBody = T.parent.rigidbody;
        }

        foreach (var particleSystem in jetParticleSystems)
        {
            if (particleSystem != null)
            {
                particleSystem.Stop();
            }
        }
    }
    void AddForce()
	{
        if (input)
		{
			// Forward speed is clamped to 0..MaxVelocity before the curve is evaluated, so moving
			// backwards counts as zero speed and anything faster counts as MaxVelocity.
			float velocityDiff = CurveMath.Evaluate(Mathf.Clamp(Vector3.Dot(rigidBody.velocity, T.forward), 0, MaxVelocity), MaxVelocity, InterpollationCurve.SharpInverseSquare);

			Vector3 inputForce = T.forward * ForceMagnitude * velocityDiff * diminishingReturns.currentDiminishingReturnsScale;

            // ForceLimiter is injected, so it must be set before the first FixedUpdate with input
            // held.
            inputForce = ForceLimiter.ComputeBobbedPosition(inputForce, T.position.y);

            // Applying the force at the jet's position rather than at the centre of mass also
            // gives torque for off-centre jets.
            rigidBody.AddForceAtPosition(inputForce, T.position, ForceMode.Force);
		}
    }

	void UpdateParticleSystem()
    {
        foreach (var particleSystem in jetParticleSystems)
        {
            if (particleSystem != null)
            {
                if (!input)
                {
                    if (!particleSystem.isStopped)
                    {
                        particleSystem.Stop();
                    }
                }
                else if (!particleSystem.isPlaying)
                {
                    particleSystem.Play();
                }
            }
        }
    }

    void FixedUpdate()
    {
        if (rigidBody != null && !_isRemotePlayer)
        {
            AddForce();
        }
    }

    void Update()
    {
        ForceInputCheck();
        UpdateParticleSystem();
    }

    void ForceInputCheck()
    {
        switch (FacingDirection)
        {

            case CubeFace.Up:
                SetInput(cubeInput.Up);
                break;
            case CubeFace.Down:
                SetInput(cubeInput.Down);
                break;
            case CubeFace.Front:
                SetInput(cubeInput.Forward);
                break;
            case CubeFace.Back:
                SetInput(cubeInput.Back);
                break;
            case CubeFace.Right:
                SetInput(cubeInput.Right);
                break;
            case CubeFace.Left:
                SetInput(cubeInput.Left);
                break;
            // Any other face leaves the previous input value unchanged.
            default:
                break;
        }
    }

    public void Break()
    {
        // Removes only this component; the CubeInput added in Awake and the game object remain.
        Destroy(this);
    }
}
