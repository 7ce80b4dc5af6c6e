using System.Collections.Generic;
using UnityEngine;

namespace Framework.Tick
{
    /// <summary>
    /// The ticker of a composition root: a hidden behaviour calls the tickables from the engine's
    /// Update, FixedUpdate and LateUpdate, in the order they were added. A tickable added or removed
    /// during a tick takes effect from the next one.
    /// </summary>
    public sealed class PublicUnityAPI : ITicker
    {
        readonly List<ITickable> tickables = new List<ITickable>();
        readonly List<IPhysicallyTickable> physical = new List<IPhysicallyTickable>();
        readonly List<ILateTickable> late = new List<ILateTickable>();

        public PublicUnityAPI()
        {
            var host = new GameObject("PublicUnityAPI");
            Object.DontDestroyOnLoad(host);
            host.AddComponent<TickBehaviour>().ticker = this;
        }

        public void Add(ITickable tickable) => tickables.Add(tickable);
        public void Remove(ITickable tickable) => tickables.Remove(tickable);
        public void AddPhysical(IPhysicallyTickable tickable) => physical.Add(tickable);
        public void RemovePhysical(IPhysicallyTickable tickable) => physical.Remove(tickable);
        public void AddLate(ILateTickable tickable) => late.Add(tickable);
        public void RemoveLate(ILateTickable tickable) => late.Remove(tickable);

        sealed class TickBehaviour : MonoBehaviour
        {
            internal PublicUnityAPI ticker;

            void Update()
            {
                foreach (ITickable tickable in ticker.tickables.ToArray())
                    tickable.Tick(Time.deltaTime);
            }

            void FixedUpdate()
            {
                foreach (IPhysicallyTickable tickable in ticker.physical.ToArray())
                    tickable.PhysicsTick(Time.fixedDeltaTime);
            }

            void LateUpdate()
            {
                foreach (ILateTickable tickable in ticker.late.ToArray())
                    tickable.LateTick(Time.deltaTime);
            }
        }
    }
}
