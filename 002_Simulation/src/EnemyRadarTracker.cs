/*
 * Tracks which enemy radars cover the local player and keeps per-player spot counts in the minimap
 * controller in step with that. After the spawn listener fires, it subscribes to radar events and
 * starts a task that periodically measures each tracked enemy radar against the registered
 * receiver with the longest range. A radar that comes into range adds one to the spot count of
 * every player in its range list, and leaving subtracts one. The in-range set records which radars
 * are counted, so each change applies only once.
 */
using Svelto.Context;
using Svelto.IoC;
using Svelto.Tasks;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

sealed class EnemyRadarTracker : InjectableBehaviour, IWaitForFrameworkDestruction
{
    [Inject]
    internal GameStateService GameStateService { private get; set; }

    [Inject]
    internal RadarEventHub RadarService { private get; set; }

    [Inject]
    internal MachineSpawner ReceiverService { private get; set; }

    [Inject]
    internal MinimapRadarController PlayerCountService { private get; set; }

    public void OnDependenciesInjected()
    {
        ReceiverService.AddSpawnListener(new Action<GameObject>(LocalPlayerAddedCallback));
    }

    /// <summary>
    /// A non-local player leaving the range of a radar that is already counted loses one spot; the
    /// entered handler below adds one under the same rule.
    /// </summary>
    private void OnLocalPlayerLeftRange(int playerId, CubeEnemyRadar radar)
    {
        if (!GameStateService.IsLocalPlayer(playerId))
        {
            if (_cubeEnemyRadarsInRangeOfLocalPlayer.Contains(radar))
                PlayerCountService.AddSpotCount(playerId, -1);
        }
    }

    private void OnLocalPlayerEnteredRange(int playerId, CubeEnemyRadar radar)
    {
        if (!GameStateService.IsLocalPlayer(playerId))
        {
            if (_cubeEnemyRadarsInRangeOfLocalPlayer.Contains(radar))
                PlayerCountService.AddSpotCount(playerId, 1);
        }
    }

    private void LocalPlayerAddedCallback(GameObject localPlayer)
    {
        // Nothing is tracked until the spawn callback runs, because the subscriptions and the task
        // only start here.
        RadarService.AddRadarAddedListener(new Action<int, CubeEnemyRadar>(UpdateCubeEnemyList));
        RadarService.AddRadarChangedListener(new Action<int, bool, CubeEnemyRadar>(UpdateCubeEnemyList));

        RadarService.AddRadarEnteredListener(new Action<int, CubeEnemyRadar>(OnLocalPlayerEnteredRange));
        RadarService.AddRadarLeftListener(new Action<int, CubeEnemyRadar>(OnLocalPlayerLeftRange));

        _visibilityTask = TaskRunner.Instance.CreateTask(UpdateVisibility());
        _visibilityTask.Start();
    }

    private IEnumerator UpdateVisibility()
    {
        int tick = 0;

        while (true)
        {
            // Wrapping before the check makes the first pass run at once, then again every 30th
            // step as tick returns to 0.
            tick %= 30;

            if (tick == 0 && _maxPlayerPassValueReceiver != null)
            {
                foreach (CubeEnemyRadar enemy in enemies)
                {
                    Vector3 enemyPosition = enemy.vertTrans.position;
                    // Lifting the enemy to the receiver's height means only horizontal distance is
                    // compared. With range 10, offsets of 6 and 8 give 36+64=100, which is not
                    // below 100, so that enemy counts as out of range.
                    enemyPosition.y = _maxPlayerPassValueReceiver.transform.position.y;
                    float sqrDistance = (_maxPlayerPassValueReceiver.transform.position - enemyPosition).sqrMagnitude;
                    float range = _maxPlayerPassValueReceiver.GetRange();
                    bool inRange = sqrDistance < range * range;
                    BroadcastPlayerHit(inRange, enemy);
                }
            }

            tick++;

            yield return null;
        }
    }

    public void RegisterReceiver(CubeRadarReceiver receiver)
    {
        _radarReceivers.Add(receiver);

        // The first receiver, or one with a strictly longer range, becomes the measuring receiver;
        // an equal range keeps the current one.
        if (!_maxPlayerPassValueReceiver || receiver.GetRange() > _maxPlayerPassValueReceiver.GetRange())
            _maxPlayerPassValueReceiver = receiver;
    }

    public void UnregisterReceiver(CubeRadarReceiver receiver)
    {
        _radarReceivers.Remove(receiver);

        if (receiver == _maxPlayerPassValueReceiver)
        {
            // Losing the measuring receiver undoes every count it produced, so the next pass
            // recounts from an empty set using the newly chosen receiver.
            _maxPlayerPassValueReceiver = null;

            foreach (CubeEnemyRadar radar in _cubeEnemyRadarsInRangeOfLocalPlayer)
                BroadcastPlayerHit(radar, false);

            _cubeEnemyRadarsInRangeOfLocalPlayer.Clear();
            PassMaxRangeToPlayersInRange();
        }
    }

    public void OnFrameworkDestroyed()
    {
        RadarService.RemoveRadarAddedListener(new Action<int, CubeEnemyRadar>(UpdateCubeEnemyList));
        RadarService.RemoveRadarChangedListener(new Action<int, bool, CubeEnemyRadar>(UpdateCubeEnemyList));
        RadarService.RemoveRadarEnteredListener(new Action<int, CubeEnemyRadar>(OnLocalPlayerEnteredRange));

        RadarService.RemoveRadarLeftListener(new Action<int, CubeEnemyRadar>(OnLocalPlayerLeftRange));

        ReceiverService.RemoveSpawnListener(new Action<GameObject>(LocalPlayerAddedCallback));

        if (_visibilityTask != null)
            _visibilityTask.Stop();

        _visibilityTask = null;
    }

    private void UpdateCubeEnemyList(int attacker, CubeEnemyRadar cubeEnemyRadar)
    {
        // Only non-local enemy radars are tracked, and the list is not checked for duplicates.
        if (!GameStateService.IsLocalPlayer(attacker) && GameStateService.IsAttackerAnEnemy(attacker))
            enemies.Add(cubeEnemyRadar);
    }

    private void UpdateCubeEnemyList(int destinationPlayerId, bool remove, CubeEnemyRadar cubeEnemyRadar)
    {
        if (!GameStateService.IsLocalPlayer(destinationPlayerId))
        {
            if (remove)
            {
                // A removed radar leaves both collections without any count change being
                // broadcast.
                enemies.Remove(cubeEnemyRadar);
                _cubeEnemyRadarsInRangeOfLocalPlayer.Remove(cubeEnemyRadar);
            }
        }
    }

    private void PassMaxRangeToPlayersInRange()
    {
        // Starting at 0 means a receiver with range 0 or less is never chosen, so the field stays
        // null when no receiver has a positive range.
        float highestRange = 0;

        for (int i = 0; i < _radarReceivers.Count; ++i)
        {
            float vectorRange = _radarReceivers[i].GetRange();

            if (vectorRange > highestRange)
            {
                highestRange = vectorRange;
                _maxPlayerPassValueReceiver = _radarReceivers[i];
            }
        }
    }

    private void BroadcastPlayerHit(bool hit, CubeEnemyRadar cubeEnemyRadar)
    {
        // Acts only on a change of state, so repeated passes with the same result never count a
        // radar twice.
        if (hit && !_cubeEnemyRadarsInRangeOfLocalPlayer.Contains(cubeEnemyRadar))
        {
            BroadcastPlayerHit(cubeEnemyRadar, true);
            _cubeEnemyRadarsInRangeOfLocalPlayer.Add(cubeEnemyRadar);
        }
        else if (!hit && _cubeEnemyRadarsInRangeOfLocalPlayer.Contains(cubeEnemyRadar))
        {
            BroadcastPlayerHit(cubeEnemyRadar, false);
            _cubeEnemyRadarsInRangeOfLocalPlayer.Remove(cubeEnemyRadar);
        }
    }

    private void BroadcastPlayerHit(CubeEnemyRadar cubeEnemyRadar, bool hit)
    {
        HashSet<int> playersInRangeList = cubeEnemyRadar.GetPlayersInRangeList();

        // With two players listed and hit false, each of them gets -1.
        foreach (int item in playersInRangeList)
            PlayerCountService.AddSpotCount(item, !hit ? -1 : 1);
    }

    public List<CubeEnemyRadar> GetTrackedEnemies()
    {
        return enemies;
    }

    private List<CubeRadarReceiver> _radarReceivers = new List<CubeRadarReceiver>();
    private HashSet<CubeEnemyRadar> _cubeEnemyRadarsInRangeOfLocalPlayer = new HashSet<CubeEnemyRadar>();
    private List<CubeEnemyRadar> enemies = new List<CubeEnemyRadar>();
    private TaskRoutine _visibilityTask;
    /// <summary>
    /// While this is null the visibility checks are skipped, until a receiver is registered or
    /// chosen again.
    /// </summary>
    private CubeRadarReceiver _maxPlayerPassValueReceiver;
}
