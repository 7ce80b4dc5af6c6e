/*
 * In multiplayer only, listens to StatusBroadcaster. For each status update whose entity
 * GameStateService reports as ready, it plays the assigned clip after animationDelay seconds.
 * Registering and unregistering use the same mode check, so they stay paired.
 */
using System.Collections;
using Mothership;
using Svelto.IoC;
using Svelto.Tasks.Enumerators;
using UnityEngine;

public sealed class MultiplayerLoadedAnimation : MonoBehaviour, InjectableBehaviour
{
    public AnimationClip clip;
    public float animationDelay;

    StatusBroadcaster _statusBroadcaster;
    [Inject]
    internal StatusBroadcaster StatusBroadcaster
    {
        private get { return _statusBroadcaster; }
        set { _statusBroadcaster = value; }
    }
    GameStateService _gameStateService;
    [Inject]
    internal GameStateService GameState
    {
        private get { return _gameStateService; }
        set { _gameStateService = value; }
    }
    public void OnDependenciesInjected()
    {
        if (ConfigFlags.IsCurrentGameModeMultiplayer())
        {
            Register();
        }
    }

    void OnDestroy()
    {
        if (ConfigFlags.IsCurrentGameModeMultiplayer())
        {
            UnRegister();
        }
    }

    void Register()
    {
        StatusBroadcaster.AddStatusListener(new System.Action<int, string, MachineContext>(OnPlayerHealthChanged));
    }

    void UnRegister()
    {
        StatusBroadcaster.RemoveStatusListener(new System.Action<int, string, MachineContext>(OnPlayerHealthChanged));
    }

    void OnPlayerHealthChanged(int index, string status, MachineContext objectState)
    {
        if (GameState.IsEntityReady(index))
        {
            // Every ready update starts its own countdown, so several updates play the clip
            // several times.
            TaskRunner.Instance.Run(DelayedScreenFade(animationDelay));
        }
    }

    IEnumerator DelayedScreenFade(float delay)
    {
        // The delay is counted down by frame time. A delay of zero or less plays the clip at once,
        // without waiting a frame.
        while((delay-=Time.deltaTime)>0)
            yield return null;

        PerformClosingActions();
    }
    void PerformClosingActions()
    {
        // The object may be destroyed during the wait; Unity's overloaded null check on this then
        // skips playing the clip.
        if (this != null && animation != null && clip != null)
        {
            animation.Play(clip.name);
        }
    }
}
