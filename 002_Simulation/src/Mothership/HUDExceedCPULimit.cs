/*
 * When CubePlacementController reports that a cube cannot be afforded, plays the Animation
 * component on this object and posts a Fabric sound event. The listener is added in Start and
 * removed in OnDestroy, so CpuLimit must be injected before Start runs.
 */
using UnityEngine;
using Fabric;
using Svelto.IoC;

namespace Mothership
{
    public sealed class HUDExceedCPULimit : MonoBehaviour
    {
        Animation _animation;

        CubePlacementController _cubePlacementController;
        [Inject]
        internal CubePlacementController CpuLimit
        {
            private get { return _cubePlacementController; }
            set { _cubePlacementController = value; }
        }

        void Start()
        {
            _animation = GetComponent<Animation>();
            CpuLimit.AddOnCannotAfford(new System.Action(OnCPULimitExceeded));
        }

        void OnDestroy()
        {
            CpuLimit.RemoveOnCannotAfford(new System.Action(OnCPULimitExceeded));
        }

        void OnCPULimitExceeded()
        {
            _animation.Play();

            // Play sound.
            EventManager.Instance.PostEvent("Streak.Combat.CPULimit", EventAction.PlaySound);
        }
    }
}
