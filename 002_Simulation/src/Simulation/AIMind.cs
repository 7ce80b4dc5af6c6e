/*
 * Drives one spawned AI machine each frame. InitialiseBot builds the SteeringAgent from the
 * current speeds, so the speeds must be set first. InitialiseBot and the assignment of mySpawner
 * must both happen before Start. Start registers the mind and then builds the path follower, the
 * kinematic controller, the target finder and the shooter on top of that agent. Each unpaused
 * frame, AITick looks for a target, steers toward it or along the path, and turns the steering
 * into input on the agent. On destroy, the mind unregisters and frees a spawner slot.
 */
using Svelto.Context;
using Svelto.IoC;
using Svelto.DataStructures;

using UnityEngine;

namespace Simulation
{
    public sealed class AIMind : MonoBehaviour
    {
        float _maxSpeed;
        float _maxTurningSpeed;
        bool _largeMachine;
        float _totalLifeTime;
        float _respawnAfterStuck;
        float _respawnDistance;
        AIShootingInfo _shootingInfo;

        PathNode _nextPathNode;
        KinematicAIController _kinematicAIController;
        SteeringAgent2 _pathFollower;
        TargetAcquisition _targetFinder;
        ShootingBehaviour _shootingBehaviour;
        AIWeaponRaycast _aiWeaponRaycast;
        SteeringAgent _botData;
        [Inject]
        internal AIMindFactory Registry { private get; set; }
        [Inject]
        internal BoundsCalculator TargetProvider { private get; set; }
        [Inject]
        internal MonoBehaviourFactory BehaviourFactory { private get; set; }

        /// <summary>
        /// The speeds are floats, so the agent gets whatever values they hold at this call. Start
        /// then builds the follower and the shooter from this agent, so this must run before Start.
        /// </summary>
        internal void InitialiseBot(Cube cube, FasterList<Transform> transforms)
        {
            _botData = new SteeringAgent(gameObject, cube, transforms, maxSpeed, maxTurningSpeed);
        }

        public float maxSpeed {
            get { return _maxSpeed; }
            set { _maxSpeed = value; }
        }

        public float maxTurningSpeed {
            get { return _maxTurningSpeed; }
            set { _maxTurningSpeed = value; }
        }

        public bool largeMachine {
            get { return _largeMachine; }
            set { _largeMachine = value; }
        }

        public float totalLifeTime {
            get { return _totalLifeTime; }
            set { _totalLifeTime = value; }
        }

        public float respawnAfterStuck {
            get { return _respawnAfterStuck; }
            set { _respawnAfterStuck = value; }
        }

        public float respawnDistance {
            get { return _respawnDistance; }
            set { _respawnDistance = value; }
        }

        public AIShootingInfo shootingInfo {
            get { return _shootingInfo; }
            set { _shootingInfo = value; }
        }

        public Transform SelfTransform {
            get;
            private set;
        }

        public AISpawner mySpawner { 
            private get; 
            set;
        }

        internal SteeringAgent GetBotData()
        {
            return _botData;
        }

        public int aiIndex {
            get;
            set;
        }

        public bool isPaused
        {
            // This is false until Start adds the controller, so a mind is never reported paused
            // before it is set up.
            get { return _kinematicAIController != null && _kinematicAIController.isPaused; }
        }

        /// <summary>
        /// The getter and setter are asymmetric. The getter reports the follower's current node, or
        /// null before Start. The setter only stores a pending node, which AITick hands to the
        /// follower when the follower has none.
        /// </summary>
        public PathNode nextPathNode {
            get { return _pathFollower == null ? null : _pathFollower.GetCurrentNode(); }
            set { _nextPathNode = value; }
        }

        void Awake()
        {
            SelfTransform = transform;
            // This is added in Awake so it already exists when Start passes it to
            // ShootingBehaviour.
            _aiWeaponRaycast = gameObject.AddComponent<AIWeaponRaycast>();
        }

        void Start()
        {
            // Start reads mySpawner and GetBotData, so the spawner must have set mySpawner and
            // InitialiseBot must have run by this point.
            Registry.RegisterMind(this);
            
            _pathFollower = new SteeringAgent2(SelfTransform, maxSpeed, GetBotData());
            // The factory receives build as a callback, and build adds the component to this
            // GameObject.
            ToggleKinematicForVisibility obj = BehaviourFactory.Build<ToggleKinematicForVisibility>(build);
            obj.InitialiseKinematicVisibility(this.mySpawner.toggleKinematicInfo);
            _kinematicAIController = gameObject.AddComponent<KinematicAIController>();
            _kinematicAIController.Initialize(obj, _pathFollower, this.mySpawner.kinematicAIInfo);
            _targetFinder = new TargetAcquisition(SelfTransform, TargetProvider, shootingInfo);
            _shootingBehaviour = new ShootingBehaviour(SelfTransform, GetBotData().GetInputWrapper(), _aiWeaponRaycast, shootingInfo.ShootWithinDegrees);                                   

		}

		void Update()
        {
            if (isPaused) return;
            float deltaTime = Time.deltaTime;
            // A frame with zero delta time skips the tick entirely, for example when
            // Time.timeScale is 0.
            if (deltaTime > 0) AITick(deltaTime);
        }

		void AITick(float deltaTime)
        {
			// The pending node is only taken while the follower has no current node. After that,
			// the follower advances its own nodes.
			if (_pathFollower.GetCurrentNode() == null && _nextPathNode != null)
				_pathFollower.SetCurrentNode(_nextPathNode);

			var targetInSight = _targetFinder.UpdateTargetAcquisition();

            // Tick runs every frame whether or not a target is in sight. ShootAt is only called
            // when a target is.
            _shootingBehaviour.Tick(deltaTime);

			if (targetInSight ) 
            { 				
                // With a target in sight, the follower aims at the target's last known position
                // and uses the approach radius from shootingInfo, which defaults to 4.
                _pathFollower.SetTargetPosition(_targetFinder.GetLastTargetPosition());
                _pathFollower.SetLookAheadRadius(shootingInfo.TargetApproachPathRadius);
                _shootingBehaviour.ShootAt(_targetFinder.GetLastTargetPosition());
                
            }

            // Steering runs every frame, so without a target the bot keeps following its path. The
            // resulting direction becomes the agent's desired direction before the agent updates
            // its input for this frame.
            _pathFollower.Steer(deltaTime);
            GetBotData().SetDesiredDirection(_pathFollower.steering);
            GetBotData().UpdateInput(deltaTime);
        }

        void OnDestroy()
        {
            // FreeSpawnSlot rearms one idle spawner countdown, so a replacement can spawn
            // SpawnInterval seconds later.
            Registry.UnregisterMind(this);
            mySpawner.FreeSpawnSlot();
        }

        ToggleKinematicForVisibility build()
        {
            return gameObject.AddComponent<ToggleKinematicForVisibility>();
        }
    }
}
