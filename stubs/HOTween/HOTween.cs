// Stand-in for HOTween: a tween moves a named field or property of its target from its value at
// the first frame to the given one over the duration, on the engine stand-in's loop, and calls
// its callbacks; a sequence plays its parts one after the other. Nothing else of HOTween is here.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

namespace Holoville.HOTween
{
    public enum EaseType { Linear, EaseInSine, EaseOutSine }

    public static class TweenDelegate
    {
        public delegate void TweenCallback();
    }

    public class TweenParms
    {
        internal readonly List<KeyValuePair<string, object>> properties = new List<KeyValuePair<string, object>>();
        internal EaseType ease = EaseType.EaseOutSine;

        public TweenParms Prop(string name, object endValue)
        {
            properties.Add(new KeyValuePair<string, object>(name, endValue));
            return this;
        }

        public TweenParms Ease(EaseType easeType)
        {
            ease = easeType;
            return this;
        }
    }

    public class SequenceParms
    {
        internal TweenDelegate.TweenCallback onComplete;
        internal TweenDelegate.TweenCallback onUpdate;

        public SequenceParms OnComplete(TweenDelegate.TweenCallback callback)
        {
            onComplete = callback;
            return this;
        }

        public SequenceParms OnUpdate(TweenDelegate.TweenCallback callback)
        {
            onUpdate = callback;
            return this;
        }
    }

    public abstract class Tween
    {
        internal bool playing;
        internal bool killed;

        public bool isComplete { get; internal set; }

        public void Play()
        {
            if (killed || isComplete)
                return;
            playing = true;
            HOTween.Track(this);
        }

        public void Kill()
        {
            killed = true;
            playing = false;
        }

        public void Complete()
        {
            if (killed || isComplete)
                return;
            while (!Advance(float.MaxValue)) { }
        }

        /// <summary>Plays the tween again from its start.</summary>
        public void Restart()
        {
            if (killed)
                return;
            Rewind();
            isComplete = false;
            Play();
        }

        /// <summary>Moves the tween on by the given seconds; true once it has finished.</summary>
        internal abstract bool Advance(float seconds);

        /// <summary>Puts the tween back at its start (a tweener sets its members back to their start values).</summary>
        internal abstract void Rewind();
    }

    public class Tweener : Tween
    {
        readonly object target;
        readonly float duration;
        readonly TweenParms parms;
        float elapsed;
        object[] starts;

        internal Tweener(object target, float duration, TweenParms parms)
        {
            this.target = target;
            this.duration = duration;
            this.parms = parms;
        }

        internal override bool Advance(float seconds)
        {
            if (starts == null)
            {
                starts = new object[parms.properties.Count];
                for (int i = 0; i < starts.Length; i++)
                    starts[i] = Get(parms.properties[i].Key);
            }
            elapsed = Math.Min(duration, elapsed + seconds);
            float t = duration > 0f ? Eased(elapsed / duration) : 1f;
            for (int i = 0; i < starts.Length; i++)
                Set(parms.properties[i].Key, Lerp(starts[i], parms.properties[i].Value, t));
            if (elapsed < duration)
                return false;
            isComplete = true;
            return true;
        }

        internal override void Rewind()
        {
            elapsed = 0f;
            isComplete = false;
            if (starts != null)
                for (int i = 0; i < starts.Length; i++)
                    Set(parms.properties[i].Key, starts[i]);
        }

        float Eased(float t)
        {
            switch (parms.ease)
            {
                case EaseType.EaseInSine: return 1f - Mathf.Cos(t * Mathf.PI * 0.5f);
                case EaseType.EaseOutSine: return Mathf.Sin(t * Mathf.PI * 0.5f);
                default: return t;
            }
        }

        static object Lerp(object from, object to, float t)
        {
            switch (from)
            {
                case Vector3 a: return Vector3.Lerp(a, (Vector3)to, t);
                case Color a: return Color.Lerp(a, (Color)to, t);
                case float a: return a + (Convert.ToSingle(to) - a) * t;
                case int a: return (int)Math.Round(a + (Convert.ToSingle(to) - a) * t);
                default: return t < 1f ? from : to;
            }
        }

        const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        object Get(string name)
        {
            PropertyInfo property = target.GetType().GetProperty(name, Members);
            if (property != null)
                return property.GetValue(target);
            FieldInfo field = target.GetType().GetField(name, Members)
                ?? throw new ArgumentException("HOTween: " + target.GetType().Name + " has no member " + name);
            return field.GetValue(target);
        }

        void Set(string name, object value)
        {
            PropertyInfo property = target.GetType().GetProperty(name, Members);
            if (property != null)
                property.SetValue(target, value);
            else
                target.GetType().GetField(name, Members).SetValue(target, value);
        }
    }

    public class Sequence : Tween
    {
        readonly List<Tween> parts = new List<Tween>();
        readonly SequenceParms parms;
        int index;

        public Sequence() : this(new SequenceParms()) { }

        public Sequence(SequenceParms parms) => this.parms = parms;

        public void Append(Tween tween)
        {
            // A tween in a sequence is played by the sequence only.
            tween.playing = false;
            parts.Add(tween);
        }

        public void AppendInterval(float seconds) => parts.Add(new Interval(seconds));

        internal override void Rewind()
        {
            for (int i = parts.Count - 1; i >= 0; i--)
                parts[i].Rewind();
            index = 0;
        }

        internal override bool Advance(float seconds)
        {
            while (index < parts.Count && parts[index].Advance(seconds))
            {
                index++;
                seconds = 0f;
            }
            parms.onUpdate?.Invoke();
            if (index < parts.Count)
                return false;
            isComplete = true;
            parms.onComplete?.Invoke();
            return true;
        }

        sealed class Interval : Tween
        {
            readonly float seconds;
            float elapsed;

            public Interval(float seconds) => this.seconds = seconds;

            internal override bool Advance(float step) => (elapsed = Math.Min(seconds, elapsed + step)) >= seconds;

            internal override void Rewind() => elapsed = 0f;
        }
    }

    public class HOTween : MonoBehaviour
    {
        static readonly List<Tween> running = new List<Tween>();
        static HOTween driver;

        /// <summary>Starts a tween of the target's named members; it plays from the next frame.</summary>
        public static Tweener To(object target, float duration, TweenParms parms)
        {
            var tweener = new Tweener(target, duration, parms);
            tweener.Play();
            return tweener;
        }

        internal static void Track(Tween tween)
        {
            if (driver == null)
                driver = new GameObject("HOTween").AddComponent<HOTween>();
            if (!running.Contains(tween))
                running.Add(tween);
        }

        void Update()
        {
            foreach (Tween tween in running.ToArray())
                if (!tween.playing || tween.Advance(Time.deltaTime))
                    running.Remove(tween);
        }
    }
}

namespace Holoville.HOTween.Core
{
    // Named in using lines only; a namespace exists through a type.
    internal static class Namespace { }
}

namespace Holoville.HOTween.Core.Easing
{
    internal static class Namespace { }
}
