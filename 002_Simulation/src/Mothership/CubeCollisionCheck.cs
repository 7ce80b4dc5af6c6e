/*
 * Briefly lets a newly placed cube's child rigidbodies take part in physics for one step, so that
 * contacts with robot or hatch layer objects are passed to the PlacementGlitchDetector as pairs to
 * ignore. Start unfreezes the rigidbodies and starts Reset. Reset waits one fixed update, makes
 * the rigidbodies kinematic again and then removes this component, so collisions are only caught
 * in that window.
 */
using System.Collections;
using UnityEngine;

namespace Mothership
{
    public class CubeCollisionCheck : MonoBehaviour
    {
        private int _robotLayer;
        private int _hatchLayer;

        private Rigidbody[] _childRigidbodies;

        private PlacementGlitchDetector _glitchDetector;

        /// <summary>
        /// SetHandler must be called before the first physics step, because OnCollisionEnter calls
        /// the handler without a null check.
        /// </summary>
        internal PlacementGlitchDetector GetHandler()
        {
            return _glitchDetector;
        }

        internal void SetHandler(PlacementGlitchDetector handler)
        {
            _glitchDetector = handler;
        }

        void Start()
        {
            _robotLayer = Layers.Robot;
            _hatchLayer = Layers.Hatch;

            _childRigidbodies = GetComponentsInChildren<Rigidbody>(true);
            foreach (Rigidbody rb in _childRigidbodies)
            {
                // A body that is not kinematic but has every axis frozen still gets collision
                // callbacks, and the contact does not move it.
                rb.isKinematic = false;
                rb.constraints = RigidbodyConstraints.FreezeAll;
            }

            TaskRunner.Instance.Run(Reset());
        }

        void OnCollisionEnter(Collision collision)
        {
            GameObject others = collision.collider.gameObject;
            if (others.layer == _robotLayer || others.layer == _hatchLayer)
            {
                AddIgnoreCollision(base.gameObject, collision.gameObject);
            }
        }

        void AddIgnoreCollision(GameObject a, GameObject b)
        {
            GetHandler().IgnoreCollision(a, b);
            GetHandler().IgnoreCollision(b, a);
        }

        IEnumerator Reset()
        {
            yield return new WaitForFixedUpdate();
            foreach (Rigidbody rb in _childRigidbodies)
            {
                if (rb != null)
                {
                    rb.isKinematic = true;
                }
            }
            Destroy(this);
        }
    }
}
