/*
 * Plays countdown audio through the Fabric EventManager from one endless coroutine started when
 * dependencies are injected. At the end of every frame it posts the queued one-shot sounds, at
 * most one per slot, and clears the queue. It also advances the current music transition. While
 * time remains, it raises the from event's pitch and volume in proportion to the elapsed ratio.
 * When time runs out, it stops the from event once and starts the to event at full volume.
 * PlayMusicTransition replaces the current transition.
 */
using System.Collections;
using System.Collections.Generic;
using Fabric;
using Svelto.Context;
using Svelto.IoC;
using Svelto.Tasks;
using UnityEngine;
using Object = UnityEngine.Object;
using static Fabric.EventManager;

internal sealed class CountdownEffects : InjectableBehaviour
{
    private sealed class MusicTransition
    {
        public readonly string fromEvent;

        public readonly string toEvent;

        public bool isActive;

        float duration;

        float remaining;

        public MusicTransition(string from, string to, float transitionDuration)
        {
            fromEvent = from;
            toEvent = to;
            duration = transitionDuration;
            remaining = transitionDuration;
            isActive = true;
        }

        public float GetRemainingRatio()
        {
            // Falls from 1 at the start to 0 at the end, and goes negative once the elapsed time
            // overshoots.
            return remaining / duration;
        }

        public void Tick(float deltaTime)
        {
            remaining -= deltaTime;
        }
    }

    Dictionary<int, CountdownEffects.PendingEvent> pendingEvents = new Dictionary<int, CountdownEffects.PendingEvent>();

    CountdownEffects.MusicTransition currentTransition;

    /// <summary>
    /// Pitch starts at 0.8 and rises by up to 0.5, reaching 1.3 as the transition ends.
    /// </summary>
    System.Single basePitch = 0.8f;

    System.Single pitchRange = 0.5f;

    System.Single baseVolume = 1f;

    /// <summary>
    /// Left at 0, so the ramped volume stays at baseVolume 1 unless this field is set.
    /// </summary>
    System.Single volumeRange;

    System.Boolean fromMusicStarted;

    public void OnDependenciesInjected()
    {
        TaskRunner.Instance.Run(RunEffects());
    }

    private IEnumerator RunEffects()
    {
        while (true)
        {
            // Waiting for the end of the frame lets every QueueEvent call made during the frame
            // compete by priority before anything is posted.
            yield return new WaitForEndOfFrame();

            if (pendingEvents.Count > 0)
            {
                foreach (KeyValuePair<int, CountdownEffects.PendingEvent> pendingPair in pendingEvents)
                {
                    Instance.PostEvent(pendingPair.Value.eventName, EventAction.PlaySound, null, pendingPair.Value.source);
                }

                pendingEvents.Clear();
            }

            if (currentTransition != null)
            {
                currentTransition.Tick(Time.deltaTime);
                // Example: duration 2s and 0.5s elapsed give a remaining ratio of 0.75 and an
                // elapsed ratio of 0.25. That sets pitch to 0.8 + 0.25 * 0.5 = 0.925 and volume to
                // 1.
                if (currentTransition.GetRemainingRatio() > 0f)
                {
                    float elapsedRatio = 1f - currentTransition.GetRemainingRatio();
                    float pitch = basePitch + elapsedRatio * pitchRange;
                    float volume = baseVolume + elapsedRatio * volumeRange;
                    Instance.PostEvent(currentTransition.fromEvent, EventAction.SetPitch, pitch, null);
                    Instance.PostEvent(currentTransition.fromEvent, EventAction.SetVolume, volume, null);
                }
                else if (currentTransition.isActive)
                {
                    Instance.PostEvent(currentTransition.fromEvent, EventAction.StopSound, null, null);
                    Instance.PostEvent(currentTransition.toEvent, EventAction.PlaySound, null, null);
                    Instance.PostEvent(currentTransition.toEvent, EventAction.SetVolume, 1f, null);
                    currentTransition.isActive = false;
                    // Clearing the flag lets the next PlayMusicTransition start its from event
                    // again.
                    fromMusicStarted = false;
                }
            }
        }
    }

    public void QueueEvent(System.Int32 slot, System.Int32 priority, System.String eventName, UnityEngine.GameObject source)
    {
        // An occupied slot is replaced only by a strictly higher priority, so on a tie the first
        // event queued in the frame wins.
        if (!pendingEvents.ContainsKey(slot))
        {
            pendingEvents[slot] = new CountdownEffects.PendingEvent(priority, eventName, source);
        }
        else if (priority > pendingEvents[slot].priority)
        {
            pendingEvents[slot] = new CountdownEffects.PendingEvent(priority, eventName, source);
        }
    }

    public void PostSound(System.String eventName, UnityEngine.GameObject source)
    {
        Instance.PostEvent(eventName, EventAction.PlaySound, null, source);
    }

    public void PlayMusicTransition(int id, float duration, string fromEvent, string toEvent)
    {
        Instance.PostEvent(toEvent, EventAction.StopSound, null, null);
        // The from event is started only once across back-to-back transitions, until a transition
        // completes and clears the flag.
        if (!fromMusicStarted)
        {
            Instance.PostEvent(fromEvent, EventAction.PlaySound, null, null);
            fromMusicStarted = true;
        }

        // Replacing an unfinished transition drops its remaining time, so its stop-and-switch step
        // never runs.
        currentTransition = new CountdownEffects.MusicTransition(fromEvent, toEvent, duration);
    }

    private sealed class PendingEvent
    {
        public int priority;

        public string eventName;

        public GameObject source;

        public PendingEvent(int eventPriority, string name, UnityEngine.GameObject eventSource)
        {
            priority = eventPriority;
            eventName = name;
            source = eventSource;
        }
    }
}
