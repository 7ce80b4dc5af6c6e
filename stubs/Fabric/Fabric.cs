// Stand-in for the Fabric audio library: events are accepted and no sound plays; an event counts
// as active from a PlaySound until its StopSound.
using System.Collections.Generic;
using UnityEngine;

namespace Fabric
{
    public enum EventAction { PlaySound, StopSound, SetPitch, SetVolume, AddPreset }

    public class EventManager
    {
        static EventManager instance;
        readonly HashSet<string> active = new HashSet<string>();

        public static EventManager Instance => instance ??= new EventManager();

        public bool PostEvent(string eventName) => PostEvent(eventName, EventAction.PlaySound, null, null);

        public bool PostEvent(string eventName, EventAction action) => PostEvent(eventName, action, null, null);

        public bool PostEvent(string eventName, EventAction action, object parameter, GameObject source)
        {
            if (action == EventAction.PlaySound)
                active.Add(eventName);
            else if (action == EventAction.StopSound)
                active.Remove(eventName);
            return true;
        }

        public bool IsEventActive(string eventName, GameObject source) => active.Contains(eventName);

        /// <summary>Sets a parameter of an event's sound (nothing is heard, so nothing changes).</summary>
        public void SetParameter(string eventName, string parameterName, float value, GameObject source) { }
    }

    /// <summary>A mixer group; its volume is kept, nothing is heard.</summary>
    public class GroupComponent : MonoBehaviour
    {
        public float Volume = 1f;
    }
}

namespace Fabric.Authoring
{
    // Named in a using line only; a namespace exists through a type.
    internal static class Namespace { }
}
