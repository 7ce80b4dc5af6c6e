/*
 * A waypoint that links to NextNode and draws itself as blue editor gizmos, with DestinationRadius
 * shown as a faint sphere. Its position is a copy of the transform position taken in Awake and
 * refreshed on each gizmo draw.
 */
using UnityEngine;

namespace Simulation {


	public sealed class PathNode : MonoBehaviour
	{
		public PathNode NextNode;
		public float DestinationRadius = 1;
		public float PathRadius = 1;

		[System.NonSerialized]
		internal PathController owningPath;

		Vector3 _position;
		public Vector3 position{ get { return _position;} }
		
		void UpdateComponentReferences(){
			_position = transform.position;
		}

		void Awake() {
			UpdateComponentReferences();
		}
		
		void OnDrawGizmos()
		{
			UpdateComponentReferences();
			
			//path pointer
			Gizmos.color = Color.blue;
			
			Gizmos.DrawSphere(position, 0.2f);
			if (NextNode!=null)
				Gizmos.DrawLine(position, NextNode.transform.position);
			
			Gizmos.color = new Color(0, 0, 1, 0.1f);
			Gizmos.DrawSphere(position, DestinationRadius);
		}
	}
}
