/*
 * Lets the local player mark enemies with a spot key. Input passes a repeat delay and a cooldown,
 * then a picker finds the visible enemy nearest the camera's view axis that a linecast can reach.
 * The id is sent over the network and recorded with the time it was last seen. Tick drops entries
 * not refreshed within fifteen seconds and fires the lost listeners. A locally controlled turret
 * instead shows the marker view. OnDependenciesInjected must run first, since it creates the list
 * and subscribes to clear messages.
 */
using Fabric;
using NetworkEvents;
using System;
using System.Collections.Generic;
using UnityEngine;

sealed class SpottedEnemyTracker : InjectableBehaviour, CharacterInputComponent, Framework.ES.IComponent, Framework.Tick.ITickable, IInputComponent
{
    /// <summary>
    /// Pairs an enemy id with the time it was last spotted; Tick sets the id to INVALID_INSTANCE_ID
    /// to mark the entry for removal.
    /// </summary>
    private sealed class TrackedSpotting
    {
        public int enemyId;
        public float lastSeenTime;

        public TrackedSpotting(int instanceId, float t)
        {
            enemyId = instanceId;
            lastSeenTime = t;
        }
    }

    private const int INVALID_INSTANCE_ID = -1;
    private const float INVALID_TIME = -1f;
    private const float BUTTON_REPEAT_DELAY_S = 0.1f;
    private const float SPOT_COOLDOWN_S = 5f;
    private const float SPOTTED_DURATION_S = 15f;
    /// <summary>
    /// Compared against squared magnitudes to avoid square roots: 81796 is 286 squared, so enemies
    /// farther than 286 units from the camera are ignored. The linecast falloff starts at 10 units
    /// (100 squared).
    /// </summary>
    private const float MAX_SPOTTING_DIST_SQR = 81796f;
    private const float LINECAST_FALLOFF_START_SQR = 100f;
    private const float MAX_LINECAST_WIDTH_MULT = 25f;
    private const float BOUNDS_FUDGE_MULT = 1.414f;

    private List<TrackedSpotting> m_spottedList;
    /// <summary>
    /// Both timers start one cooldown or one repeat delay before time zero, so a press any time
    /// after startup passes both checks.
    /// </summary>
    private float m_timeLastC = -5f;
    private float m_timeLastClick = -0.1f;

    private Transform m_characterTransform;
    private Simulation.SpottedMarkerView m_markerView;
    /// <summary>
    /// Time a turret was last spotted; Tick resets it to INVALID_TIME once SPOTTED_DURATION_S has
    /// passed.
    /// </summary>
    private float m_timeTurretSpotted = -1.0f;
    /// <summary>
    /// Last class-specific spotting sound, checked so that a new one does not start while it is
    /// still playing.
    /// </summary>
    private string m_currentSpottedSound = string.Empty;

    /// <summary>
    /// Empty delegates let these be invoked with no listeners attached.
    /// </summary>
    private Action<int> m_onSpottedWithId = delegate { };
    private Action<int> m_onLost = delegate { };
    private Action<float> m_onSendSpotEvent = delegate { };

    [Svelto.IoC.Inject]
    public GameStateService EnemyRegistry { private get; set; }

    [Svelto.IoC.Inject]
    public StatusBroadcaster EventBus { private get; set; }

    [Svelto.IoC.Inject]
    public EventDispatcher2 NetworkSender { private get; set; }

    public void AddSpottedListener(Action<int> callback)
    {
        m_onSpottedWithId += callback;
    }

    public void RemoveSpottedListener(Action<int> callback)
    {
        m_onSpottedWithId -= callback;
    }

    public void AddLostListener(Action<int> callback)
    {
        m_onLost += callback;
    }

    public void RemoveLostListener(Action<int> callback)
    {
        m_onLost -= callback;
    }

    public void AddAlertListener(Action<float> callback)
    {
        m_onSendSpotEvent += callback;
    }

    public void RemoveAlertListener(Action<float> callback)
    {
        m_onSendSpotEvent -= callback;
    }

    /// <summary>
    /// Broadcasts the spot over the network, then records it locally; Spot does only the local
    /// part.
    /// </summary>
    private void OnSpot(int instanceId)
    {
        NetworkSender.RequestNetworkEvent(NetworkEvent.EnemySpotted, new ByteValueSerializer(instanceId));
        SpotEnemyWithInstanceId(instanceId);
    }

    private void OnLost(int id)
    {
        m_onLost(id);
    }

    public void Spot(int instanceId)
    {
        SpotEnemyWithInstanceId(instanceId);
    }

    /// <summary>
    /// serviceName is not used. Entries are removed without firing the lost listeners.
    /// </summary>
    private void ClearSpottedForInstance(int instanceId, string serviceName)
    {
        m_spottedList.RemoveAll(tempData => tempData.enemyId == instanceId);
    }

    public void HandleCharacterInput(InputCharacterData data)
    {
        if (data.data[(int)EInputFunction.KeySpot] > 0 && !EnemyRegistry.IsSpectating() && TimeSinceLastButtonPress() > BUTTON_REPEAT_DELAY_S)
        {
            // The click time updates on every accepted press, even during cooldown, so holding the
            // key gives at most one attempt (or fail sound) per 0.1 s.
            m_timeLastClick = CurrentTime();

            // m_timeLastC is set after every spot attempt, hit or miss, so the cooldown follows each.
            if (TimeSinceLastSpotted() > SPOT_COOLDOWN_S)
            {
                int id = GetViewedEnemyClosestToReticle();
                if (id != INVALID_INSTANCE_ID)
                {
                    OnSpot(id);
                }
                else
                {
                    SpottedFailCooldownSound();
                }

                m_timeLastC = CurrentTime();
                // Listeners receive the cooldown length after every attempt, hit or miss.
                m_onSendSpotEvent(SPOT_COOLDOWN_S);
            }
            else
            {
                SpottedFailCooldownSound();
            }
        }
    }

    public void OnDependenciesInjected()
    {
        m_spottedList = new List<TrackedSpotting>();

        EventBus.AddMessageListener(ClearSpottedForInstance);
    }

    public void SetMarkerView(Simulation.SpottedMarkerView markerView)
    {
        m_markerView = markerView;
    }

    public void Tick(float dt)
    {
        float currentTime = CurrentTime();
        // Entries are only marked here and removed afterwards, because removing from the list
        // inside foreach would throw. Example: last seen at 100 and checked at 115.1 gives 15.1 >
        // 15, so the entry is lost.
        foreach (TrackedSpotting data in m_spottedList)
        {
            if (TimeDelta(data.lastSeenTime, currentTime) > SPOTTED_DURATION_S)
            {
                OnLost(data.enemyId);
                data.enemyId = INVALID_INSTANCE_ID;
            }
        }

        m_spottedList.RemoveAll(tempData => tempData.enemyId == INVALID_INSTANCE_ID);

        if (m_timeTurretSpotted > 0f && TimeDelta(m_timeTurretSpotted, currentTime) > SPOTTED_DURATION_S)
        {
            m_timeTurretSpotted = INVALID_TIME;
        }
    }

    private void SpotEnemyWithInstanceId(int instanceId)
    {
        int id = instanceId;
        // Instances not locally controlled are treated as enemies; locally controlled turrets get
        // the ally path, and anything else is ignored.
        if (!EnemyRegistry.IsInstanceIdLocallyControlled(id))
        {
            // Spotted listeners fire on every spot, including refreshes, but the enemy sound plays
            // only the first time an id enters the list.
            m_onSpottedWithId(id);
            TrackedSpotting data = m_spottedList.Find(tempData => tempData.enemyId == id);

            if (data == null)
            {
                PlaySpottedEnemySound(id);

                var newData = new TrackedSpotting(id, CurrentTime());
                m_spottedList.Add(newData);
            }
            else
            {
                // Re-spotting a tracked enemy restarts its fifteen-second window.
                data.lastSeenTime = CurrentTime();
            }
        }
        else if (EnemyRegistry.IsInstanceIdTurret(id))
        {
            // m_markerView is set only by SetMarkerView, so that must be called before a turret
            // can be spotted.
            m_markerView.Show(SPOTTED_DURATION_S);

            m_timeTurretSpotted = CurrentTime();
            PlaySpottedAllySound();
        }
    }

    private int GetViewedEnemyClosestToReticle()
    {
        int result = INVALID_INSTANCE_ID;
        float minDist = float.MaxValue;

        if (m_characterTransform == null)
        {
            // The main camera's transform is cached on first use and not looked up again.
            m_characterTransform = Camera.main.transform;
        }

        Vector3 viewPos = m_characterTransform.position;

        // Picks the visible enemy closest to the view axis that a linecast can reach.
        foreach (int instanceId in EnemyRegistry.GetAllEnemyInstanceIDs())
        {
            var entity = EnemyRegistry.GetEntityByInstanceId(instanceId);
            if (entity == null)
            {
                continue;
            }

            Rigidbody rb = EnemyRegistry.GetControllers(instanceId)[0].realRigidbody;

            Renderer renderer = entity.GetComponentInChildren<Renderer>();

            if (renderer == null)
            {
                continue;
            }
            else if (!renderer.isVisible)
            {
                continue;
            }

            Vector3 centerToClosestHullPoint = rb.worldCenterOfMass - viewPos;

            float dist = centerToClosestHullPoint.sqrMagnitude;
            if (dist > MAX_SPOTTING_DIST_SQR)
            {
                continue;
            }

            Vector3 relViewPosPlayerPos = rb.worldCenterOfMass - viewPos;

            float relViewPosPlayerPosMagSquared = Vector3.Dot(relViewPosPlayerPos, relViewPosPlayerPos);
            float dSqr = Vector3.Dot(relViewPosPlayerPos, m_characterTransform.forward);
            // |v|² − (v·f)² with the unit forward f is the squared distance of the enemy's centre
            // from the view axis. For example, v=(3,0,4) and f=(0,0,1) give 25−16=9, i.e. 3 units
            // off axis.
            float isAheadSqr = relViewPosPlayerPosMagSquared - (dSqr * dSqr);

            ClusterResult cluster = EnemyRegistry.GetCluster(instanceId);

            Bounds bb = cluster.GetCharacterControllerData().GetActiveMaxBounds();

            // The squared length of the extents is the squared half-diagonal of the bounds.
            float boundingBoxDiagLenSquared = bb.extents.sqrMagnitude;

            // The further away the target, the higher the multiplier in the linecast check below
            float linecastWidthMultiplier = relViewPosPlayerPosMagSquared > LINECAST_FALLOFF_START_SQR ? Mathf.Lerp(1, MAX_LINECAST_WIDTH_MULT, Mathf.InverseLerp(LINECAST_FALLOFF_START_SQR, MAX_SPOTTING_DIST_SQR, relViewPosPlayerPosMagSquared)) : 1;

            // The cheap tests come first, so the linecast runs only for enemies within the widened
            // bounds and closer to the axis than the best found so far. The smallest off-axis
            // distance wins.
            if (isAheadSqr < (boundingBoxDiagLenSquared * BOUNDS_FUDGE_MULT * linecastWidthMultiplier)
                && isAheadSqr < minDist
                && Physics.Linecast(viewPos, rb.worldCenterOfMass, out RaycastHit rayHit, Layers.hitboxEnemyLayerMask))
            {
                // If the first hitbox hit belongs to another object's root, the centre counts as
                // blocked and the corners are tried.
                var root = GameObjectUtils.FindRootObject(rayHit.collider.transform);

                if (root == entity)
                {
                    minDist = isAheadSqr;
                    result = instanceId;
                }
                else
                {
                    // The center of mass may be hidden while part of the bounding box
                    // is still in view, so from every corner of the box, do another linecast.

                    Transform playerTransform = rb.transform;
                    foreach (Vector3 dir in GetAllLocalVec3Directions(bb))
                    {
                        Vector3 toRayPoint = playerTransform.TransformPoint(dir);

                        bool b = Physics.Linecast(viewPos, toRayPoint, out RaycastHit hit, Layers.hitboxEnemyLayerMask);
                        // A corner counts if its linecast hits nothing on the mask or hits this
                        // entity; the first such corner accepts the enemy.
                        if (!b || (b && GameObjectUtils.FindRootObject(hit.collider.transform) == entity))
                        {
                            minDist = isAheadSqr;
                            result = instanceId;
                            break;
                        }
                    }
                }
            }
        }

        return result;
    }

    /// <summary>
    /// Returns the eight corners of the bounds, one for each sign combination of the extents, in
    /// the rigidbody's local space.
    /// </summary>
    private Vector3[] GetAllLocalVec3Directions(Bounds bounds)
    {
        Vector3[] dirs = new Vector3[8];
        dirs[0] = bounds.center + bounds.extents;
        dirs[1] = bounds.center - bounds.extents;
        dirs[2] = bounds.center + new Vector3(bounds.extents.x, bounds.extents.y, -bounds.extents.z);
        dirs[3] = bounds.center + new Vector3(-bounds.extents.x, bounds.extents.y, -bounds.extents.z);
        dirs[4] = bounds.center + new Vector3(-bounds.extents.x, -bounds.extents.y, bounds.extents.z);
        dirs[5] = bounds.center + new Vector3(bounds.extents.x, -bounds.extents.y, bounds.extents.z);
        dirs[6] = bounds.center + new Vector3(bounds.extents.x, -bounds.extents.y, -bounds.extents.z);
        dirs[7] = bounds.center + new Vector3(-bounds.extents.x, bounds.extents.y, bounds.extents.z);
        return dirs;
    }

    private void PlaySpottedEnemySound(int instanceId)
    {
        EventManager.Instance.PostEvent(AT.SFX_UI_Enemy_First_Spot, EventAction.PlaySound);

        // The first-spot sound always plays, but the class-specific sound starts only if the
        // previous one has finished, so overlapping spottings do not stack.
        if (!EventManager.Instance.IsEventActive(m_currentSpottedSound, null))
        {
            m_currentSpottedSound = GetSpottingAudioName(MachineCatalog.GetRobotClass(EnemyRegistry.GetRobotNameForInstanceId(instanceId)));
            EventManager.Instance.PostEvent(m_currentSpottedSound, EventAction.PlaySound);
        }
    }

    private void PlaySpottedAllySound()
    {
        EventManager.Instance.PostEvent(AT.SFX_UI_Defend_Mode, EventAction.PlaySound);
    }

    private void SpottedFailCooldownSound()
    {
        EventManager.Instance.PostEvent(AT.SFX_UI_Spotting_Failed, EventAction.PlaySound);
    }

    /// <summary>
    /// Classes not listed, and unknown, fall back to the same sound used for a spotted ally turret.
    /// </summary>
    private string GetSpottingAudioName(RobotClass role)
    {
        switch (role)
        {
            case RobotClass.unknown:
                return AT.SFX_UI_Defend_Mode;
            case RobotClass.Gunbed:
                return AT.SFX_UI_Spot_Vette_Locked_Up;
            case RobotClass.Scout:
                return AT.SFX_UI_Spot_Vette_Scout;
            case RobotClass.ScoutWalker:
                return AT.SFX_UI_Spot_Vette_Scout_Walker;
            case RobotClass.ScoutCruiser:
                return AT.SFX_UI_Spot_Vette_Scout_Cruiser;
            case RobotClass.ScoutDrone:
                return AT.SFX_UI_Spot_Vette_Scout_Drone;
            case RobotClass.ScoutFlier:
                return AT.SFX_UI_Spot_Vette_Scout_Flier;
            case RobotClass.ScoutHover:
                return AT.SFX_UI_Spot_Vette_Scout_Hover;
            case RobotClass.ScoutTank:
                return AT.SFX_UI_Spot_Vette_Scout_Tank;
            case RobotClass.SMGDrone:
                return AT.SFX_UI_Spot_Vette_SMG_Drone;
            case RobotClass.Interceptor:
                return AT.SFX_UI_Spot_Vette_SMG_Flier;
            case RobotClass.SMGHover:
                return AT.SFX_UI_Spot_Vette_SMG_Hover;
            case RobotClass.SMGCruiser:
                return AT.SFX_UI_Spot_Vette_SMG_Cruiser;
            case RobotClass.SMGTank:
                return AT.SFX_UI_Spot_Vette_SMG_Tank;
            case RobotClass.SMGWalker:
                return AT.SFX_UI_Spot_Vette_SMG_Walker;
            case RobotClass.PlasmaDrone:
                return AT.SFX_UI_Spot_Vette_Plasma_Drone;
            case RobotClass.PlasmaBomber:
                return AT.SFX_UI_Spot_Vette_Plasma_Flier;
            case RobotClass.PlasmaHover:
                return AT.SFX_UI_Spot_Vette_Plasma_Hover;
            case RobotClass.PlasmaCruiser:
                return AT.SFX_UI_Spot_Vette_Plasma_Cruiser;
            case RobotClass.PlasmaTank:
                return AT.SFX_UI_Spot_Vette_Plasma_Tank;
            case RobotClass.PlasmaWalker:
                return AT.SFX_UI_Spot_Vette_Plasma_Walker;
            case RobotClass.RailDrone:
                return AT.SFX_UI_Spot_Vette_Rail_Drone;
            case RobotClass.RailFlier:
                return AT.SFX_UI_Spot_Vette_Rail_Flier;
            case RobotClass.RailHover:
                return AT.SFX_UI_Spot_Vette_Rail_Hover;
            case RobotClass.RailCruiser:
                return AT.SFX_UI_Spot_Vette_Rail_Cruiser;
            case RobotClass.RailTank:
                return AT.SFX_UI_Spot_Vette_Rail_Tank;
            case RobotClass.RailWalker:
                return AT.SFX_UI_Spot_Vette_Rail_Walker;
            case RobotClass.NanoDrone:
                return AT.SFX_UI_Spot_Vette_Nano_Drone;
            case RobotClass.NanoFlier:
                return AT.SFX_UI_Spot_Vette_Nano_Flier;
            case RobotClass.NanoHover:
                return AT.SFX_UI_Spot_Vette_Nano_Hover;
            case RobotClass.NanoCruiser:
                return AT.SFX_UI_Spot_Vette_Nano_Cruiser;
            case RobotClass.NanoTank:
                return AT.SFX_UI_Spot_Vette_Nano_Tank;
            case RobotClass.NanoWalker:
                return AT.SFX_UI_Spot_Vette_Nano_Walker;
            case RobotClass.TeslaDrone:
                return AT.SFX_UI_Spot_Vette_Tesla_Drone;
            case RobotClass.TeslaFlier:
                return AT.SFX_UI_Spot_Vette_Tesla_Flier;
            case RobotClass.TeslaHover:
                return AT.SFX_UI_Spot_Vette_Tesla_Hover;
            case RobotClass.TeslaCruiser:
                return AT.SFX_UI_Spot_Vette_Tesla_Cruiser;
            case RobotClass.TeslaTank:
                return AT.SFX_UI_Spot_Vette_Tesla_Tank;
            case RobotClass.TeslaWalker:
                return AT.SFX_UI_Spot_Vette_Tesla_Walker;
            default:
                return AT.SFX_UI_Defend_Mode;
        }
    }

    private float TimeDelta(float t0, float t1)
    {
        return t1 - t0;
    }

    private float TimeSinceLastSpotted()
    {
        return TimeDelta(m_timeLastC, CurrentTime());
    }

    private float TimeSinceLastButtonPress()
    {
        return TimeDelta(m_timeLastClick, CurrentTime());
    }

    private float CurrentTime()
    {
        // Real time ignores Time.timeScale, so cooldowns and the spotted duration run in real
        // seconds even when game time is scaled.
        return Time.realtimeSinceStartup;
    }
}
