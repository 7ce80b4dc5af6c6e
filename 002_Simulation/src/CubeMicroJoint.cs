/*
 * Connects this cube's hinge joint to the nearest rigidbody above it, then moves the cube under
 * the object returned by GameObjectUtils.FindParentRigidbodyObject.
 */
using UnityEngine;
using Svelto.Communication.SignalChain;


public sealed class CubeMicroJoint : MonoBehaviour 
{
    CubeInstance cubeInstance;

    HingeJoint joint;

	void Start () 
    {
        var rigidBody = FindRigidBodyWithParent(transform.parent);
        // the hinge joint is attached to the cube
	    joint = hingeJoint;

        FindAttatchedCubeInstance();
        // Connected before reparenting, so the body found in the original hierarchy is the one
        // used.
        joint.connectedBody = rigidBody;

        GameObject theHand = GameObjectUtils.FindParentRigidbodyObject(transform.parent);

        if (theHand != null)
        {
            transform.parent = theHand.transform;
        }

	}

    Rigidbody FindRigidBodyWithParent(Transform t)
    {
        while(t != null)
        {
            if (t.rigidbody != null)
            {
                return t.rigidbody;
            }

            t = t.parent;
        }

        return null;
    }

	void FindAttatchedCubeInstance()
    {
        // Starts at this transform and stops at the first CubeInstance found.
        for (Transform t = transform; t != null && cubeInstance == null; t = t.parent)
        {
            cubeInstance = t.GetComponent<CubeInstance>();
        }
	}
}
