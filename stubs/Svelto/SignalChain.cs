// Stand-in for Svelto.Communication.SignalChain: messages sent to the listeners of a transform's
// hierarchy, or bubbled up from a transform to the nearest parent of a given type.
using UnityEngine;

namespace Svelto.Communication.SignalChain
{
    public interface IChainListener
    {
        void Listen<T>(T message);
    }

    /// <summary>Marks the top of a chain that bubbled signals look for.</summary>
    public interface IChainRoot { }

    public class SignalChain
    {
        readonly Transform root;

        public SignalChain(Transform root) => this.root = root;

        /// <summary>Hands the message to every listener on the root and below it.</summary>
        public void Send<T>(T message)
        {
            foreach (Component component in root.GetComponentsInChildren<Component>(true))
                if (component is IChainListener listener)
                    listener.Listen(message);
        }
    }

    public class BubbleSignal<TTarget> where TTarget : class
    {
        readonly Transform from;

        public BubbleSignal(Transform from) => this.from = from;

        /// <summary>Sends the message down the whole chain of the nearest TTarget above.</summary>
        public void Dispatch<T>(T message)
        {
            Transform target = FindTarget();
            if (target != null)
                new SignalChain(target).Send(message);
        }

        /// <summary>Sends the message to the nearest TTarget above alone.</summary>
        public void TargetedDispatch<T>(T message)
        {
            Transform target = FindTarget();
            if (target != null && target.GetComponent(typeof(TTarget)) is IChainListener listener)
                listener.Listen(message);
        }

        Transform FindTarget()
        {
            for (Transform t = from; t != null; t = t.parent)
                foreach (Component component in t.GetComponents<Component>())
                    if (component is TTarget)
                        return t;
            return null;
        }
    }
}
