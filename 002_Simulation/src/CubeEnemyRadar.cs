/*
 * Drives a radar dish on a player's cube. It periodically scans enemy players' cubes for the
 * nearest one within a horizontal range, turns the dish toward that target or spins it when there
 * is none, and lights a row of distance indicators. Start resolves the owning entity and its team
 * through RegistryAccess, copies the inspector range and power, then calls OnEnable itself so that
 * PlayerRadarLinks and OwnerEvents registrations happen once the radar is initialised. Update runs
 * the scan, the rotation and the indicators in that order every frame, and all three share
 * target_rb and the myFrameCount throttle. Players entering or leaving range are kept in a set and
 * announced through PlayerRadarLinks on each transition.
 */
using System;
using System.Collections.Generic;
using Svelto.IoC;
using UnityEngine;

public sealed class CubeEnemyRadar : MonoBehaviour
{
    [Inject]
	internal GameStateService RegistryAccess { private get; set; }
    [Inject]
	internal RadarEventHub PlayerRadarLinks { private get; set; }
    [Inject]
	internal StatusBroadcaster ContextServices { private get; set; }
    [Inject]
	internal RadarJammerTracker TargetFilter { private get; set; }
    [Inject]
	internal ConnectivityNotifier OwnerEvents { private get; set; }

    public Transform horizTrans;
    public Transform vertTrans;

    public float rotationSpeed = 1.0f;
    public float minDishAngle = 300;
    public float maxDishAngle = 345;

    public float range = 50f;
    public float antiJammerPower = 3f;
    /// <summary>
    /// Lit by IterateIndicators from index 0 upward as the target gets closer; null entries are
    /// skipped wherever the array is walked.
    /// </summary>
    public GameObject[] indicators;

    private Rigidbody target_rb;
    /// <summary>
    /// Per-instance counter that throttles LookForTarget and IterateIndicators. It is seeded from
    /// globalFrameCount, so radars started one after another begin at different counts and scan on
    /// different frames.
    /// </summary>
    private int myFrameCount;
    /// <summary>
    /// Enemy players currently within range. Membership changes only in ManagePlayerIdInRange,
    /// RemoveFromRange and OnDisable, so each enter or leave event is raised once per transition.
    /// </summary>
    private HashSet<int> playersInRangeList = new HashSet<int>();

    private bool isOnMyTeam;

    /// <summary>
    /// Shared by every radar instance and only ever increased, in Start.
    /// </summary>
    private static int globalFrameCount;

    /// <summary>
    /// Guards OnEnable and OnDisable, because Unity calls OnEnable before Start on first
    /// activation, when the owner id and team are not yet known.
    /// </summary>
    private bool initialised = false;

    /// <summary>
    /// Range and power as fixed at Start. GetRange, GetPower and the scan read these copies, so
    /// editing range or antiJammerPower afterwards has no effect.
    /// </summary>
    private float alias_range;

    private float alias_power;

    public float GetRange()
    {
        return alias_range;
    }

    public float GetPower()
    {
        return alias_power;
    }

    private int _ownerId;
    public int ownerId { get { return _ownerId; } }

	private void SetOwnerId (int ownerId)
	{
        _ownerId = ownerId;
	}

    /// <summary>
    /// Registered with OwnerEvents while the radar is enabled; it drops the id without raising
    /// RadarLeft.
    /// </summary>
    private void RemoveFromRange(int playerId)
    {
        playersInRangeList.Remove(playerId);
    }

    // Use this for initialization
    void Start()
    {
        myFrameCount = globalFrameCount;
        globalFrameCount++;

        alias_range = range;

        alias_power = antiJammerPower;

        // Hide all indicators at start
        foreach(GameObject indicator in indicators)
        {
            if(indicator != null)
            {
                indicator.SetActive(false);
            }
        }

        // Owner id and team come from the root object of this part's hierarchy, so every radar
        // under the same root reports the same owner.
        GameObject rootRigidbody = GameObjectUtils.FindRootObject(transform);

        SetOwnerId(RegistryAccess.GetEntityID (rootRigidbody));

		isOnMyTeam = RegistryAccess.IsOnMyTeam(ownerId);

        initialised = true;
        
        // OnEnable is called directly because the automatic call already ran while initialised was
        // false. Without this call the radar would never be added to PlayerRadarLinks or
        // OwnerEvents on its first activation.
        OnEnable();
        // Starts the same sound event that LookForTarget stops when a target is acquired and posts
        // again when the target is lost.
        Fabric.EventManager.Instance.PostEvent(ResourceStrings.DecodeString(-1506108212), Fabric.EventAction.PlaySound, null, gameObject);
    }

    private void LookForTarget()
    {
        // Only execute once every 30 frames; we don't need to run it
        // every frame, and doing so has a big performance impact
        if(myFrameCount > 30)
        {
            List<int> players = RegistryAccess.GetListOfPlayerIdsInMatch();

            Rigidbody lastTarget = null;
            Rigidbody previousTarget = target_rb;
            // Cleared before the loop so that a scan finding no eligible cube leaves the radar
            // with no target.
            target_rb = null;
            Vector3 currentPosition;
            float distance;

            // note the lowest recorded distance so far
            float lowestDistance = Mathf.Infinity;

            // Find all player cubes
            for (int i = 0; i < players.Count; i++)
            {
                int playerId = players[i];

                // in this loop, we're checking the status of the person who is trying to find
                // a target. So skip anyone who is on our team.
                if(CheckIfOnSameTeam(playerId))
                {
                    // skip this player
                    continue;
                }

                // otherwise
                else
                {
                    List<CubeAnchor> cubes = RegistryAccess.GetCubeForPlayer(playerId);

                    if (cubes != null && cubes.Count > 0)
                    {
                        // Only the first anchor of each player is considered.
                        lastTarget = cubes[0].rigidBody;
                        if (lastTarget != null)
                        {
                            currentPosition = lastTarget.transform.position;
                            // Flattening the target to the dish's height makes the range test and
                            // the nearest-target test horizontal only.
                            currentPosition.y = vertTrans.position.y;
                            // Use sqrMagnitude for distance because it is much faster and
                            // sufficient in this case.  See the Vector3.sqrMagnitude docs
                            distance = (vertTrans.position - currentPosition).sqrMagnitude;
                            // Compared against the squared range. For example, a range of 50 gives
                            // 2500, so a cube 40 units away (1600) is in range and one 60 units
                            // away (3600) is not.
                            bool inRange = distance < (alias_range * alias_range);
                            // Range membership is updated for every enemy with a live body,
                            // including jammed ones, before the jamming check decides whether that
                            // enemy can be the target.
                            ManagePlayerIdInRange(inRange, playerId);

                            // Keeps the closest in-range enemy that TargetFilter does not report
                            // as jammed.
                            if (inRange && distance < lowestDistance && !TargetFilter.IsJammed(playerId))
                            {
                                lowestDistance = distance;
                                target_rb = lastTarget;
                            }
                        }
                    }
                }
            }

            // Sounds are posted only when the chosen target changes and the owner is the local
            // player, not on every scan.
            if (target_rb != previousTarget) 
            {
                if (RegistryAccess.IsLocalPlayer(ownerId))
                {
                    if (target_rb == null)
                    {
                        Fabric.EventManager.Instance.PostEvent(ResourceStrings.DecodeString(-1506108271), Fabric.EventAction.PlaySound, null, gameObject);
                        Fabric.EventManager.Instance.PostEvent(ResourceStrings.DecodeString(-1506108212), Fabric.EventAction.PlaySound, null, gameObject);
                    }
                    else
                    {
                        Fabric.EventManager.Instance.PostEvent(ResourceStrings.DecodeString(-1506108038), Fabric.EventAction.PlaySound, null, gameObject);
                        Fabric.EventManager.Instance.PostEvent(ResourceStrings.DecodeString(-1506108212), Fabric.EventAction.StopSound, null, gameObject);
                    }
                }

            }

            myFrameCount = 0;
        }
        else
        {
            myFrameCount++;
        }
    }

    private bool CheckIfOnSameTeam(int otherPlayersId)
    {
        // isOnMyTeam holds the owner's side relative to the local player, so equal answers mean
        // the owner and the other player are on the same side, whichever team the local player is
        // on.
        if (RegistryAccess.IsOnMyTeam(otherPlayersId) == isOnMyTeam) 
        {
            return true;
        }

        return false;
    }

    private void ManagePlayerIdInRange(bool inRange, int cubePlayerId)
    {
        // The set keeps repeated in-range scans silent: RadarEntered fires only when an id is
        // first added, and RadarLeft only when it is removed.
        if (inRange && !playersInRangeList.Contains(cubePlayerId))
        {
            PlayerRadarLinks.RaiseRadarEntered(cubePlayerId, this);
            playersInRangeList.Add(cubePlayerId);
        }
        else if (!inRange && playersInRangeList.Contains(cubePlayerId))
        {
            PlayerRadarLinks.RaiseRadarLeft(cubePlayerId, this);
            playersInRangeList.Remove(cubePlayerId);
        }
    }

    /// <summary>
    /// Returns the live set itself, so callers see later changes, and any change they make alters
    /// the radar's own tracking.
    /// </summary>
    public HashSet<int> GetPlayersInRangeList()
    {
        return playersInRangeList;
    }

    private void RotateRadar()
    {
        // If we found a target, point it at them
        if (target_rb != null)
        {
            float angle;

            // In horiz / yaw
            Vector3 objectToAlign = (target_rb.worldCenterOfMass) - vertTrans.position;

            float d = Vector3.Dot(objectToAlign, horizTrans.forward);
            Vector3 orthogonalToSlide = objectToAlign - (horizTrans.forward * (d));
            orthogonalToSlide.Normalize();

            angle = Vector3.Angle(orthogonalToSlide, horizTrans.up);

            var sine = -1 * Mathf.Sign(Vector3.Dot(orthogonalToSlide, horizTrans.right));

            // Caps the turn at rotationSpeed degrees per second. For example, a speed of 90 at
            // 0.02 s per frame allows 1.8 degrees, so a 10-degree error takes several frames to
            // close.
            if (angle > rotationSpeed * Time.deltaTime)
            {
                angle = rotationSpeed * Time.deltaTime;
            }

            horizTrans.Rotate(new Vector3(0, 0, (angle * sine)), Space.Self);

            // In vert / pitch
            d = Vector3.Dot(objectToAlign, vertTrans.forward);
            orthogonalToSlide = objectToAlign - (vertTrans.forward * (d));
            orthogonalToSlide.Normalize();

            angle = Vector3.Angle(orthogonalToSlide, vertTrans.up);

            sine = -1 * Mathf.Sign(Vector3.Dot(orthogonalToSlide, vertTrans.right));

            if (angle > rotationSpeed * Time.deltaTime)
            {
                angle = rotationSpeed * Time.deltaTime;
            }

            // A pitch step that would land strictly between minDishAngle and maxDishAngle is
            // skipped entirely. With the defaults of 300 and 345, a dish at local z 350 asked to
            // move -10 degrees would reach 340, so it stays where it is.
            var futureVertAngle = (angle * sine) + vertTrans.localEulerAngles.z;

            if (futureVertAngle > minDishAngle && futureVertAngle < maxDishAngle)
            {
                return;
            }

            vertTrans.Rotate(new Vector3(0, 0, (angle * sine)), Space.Self);
        }
        // Else, rotate it around for now
        else
        {
            // With no target, the dish sweeps by spinning the horizontal part at rotationSpeed
            // degrees per second.
            horizTrans.Rotate(new Vector3(0, 0, rotationSpeed * Time.deltaTime));
        }
    }

    private void IterateIndicators()
    {
        // Only execute once every 30 frames; we don't need to run it
        // every frame, and doing so has a big performance impact
        if (myFrameCount > 30)
        {
            if (target_rb != null)
            {
                float distance = Vector3.Distance(target_rb.worldCenterOfMass, vertTrans.position);
                // Indicator i lights when the target is closer than the range minus i steps. For
                // example, a range of 50 with five indicators gives steps of 10, so at distance 25
                // indicators 0 to 2 (limits 50, 40, 30) are on and 3 and 4 are off. This distance
                // is full 3D to the centre of mass, unlike the flattened scan.
                float incremental_alias_range = alias_range / indicators.Length;

                for (int i = 0; i < indicators.Length; i++)
                {
                    if (distance < (alias_range) - (i * incremental_alias_range))
                    {
                        if (indicators[i] != null)
                        {
                            indicators[i].SetActive(true);
                        }
                    }
                    else
                    {
                        if (indicators[i] != null)
                        {
                            indicators[i].SetActive(false);
                        }
                    }
                }
            }
            else
            {
                // Hide all indicators
                foreach (GameObject indicator in indicators)
                {
                    if (indicator != null)
                    {
                        indicator.SetActive(false);
                    }
                }
            }
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Order matters: the scan updates target_rb and the shared counter, which RotateRadar and
        // IterateIndicators then read.
        LookForTarget();

        RotateRadar();

        IterateIndicators();
    }

    private void OnDisable()
    {
        if (initialised)
        {
            // Every tracked player is told the radar left before the set is cleared, so a
            // re-enabled radar starts with no one in range and raises fresh enter events.
            foreach (int playerId in playersInRangeList)
            {
                PlayerRadarLinks.RaiseRadarLeft(playerId, this);
            }
            playersInRangeList.Clear();

            PlayerRadarLinks.RaiseRadarChanged(ownerId, isOnMyTeam, this);
            OwnerEvents.RemoveAction(RemoveFromRange);
        }
    }

    private void OnEnable() 
	{
        if (initialised)
        {
            // OnDisable undoes this registration, so each enable and disable pair adds and removes
            // the radar and the RemoveFromRange callback once.
            PlayerRadarLinks.RaiseRadarAdded(ownerId, this);
            OwnerEvents.AddAction(RemoveFromRange);
        }
    }
}
