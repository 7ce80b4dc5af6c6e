/*
 * Registers the path with the injected AIMindFactory and gathers every PathNode on this object and
 * its children. It points each node back at this path and picks a random starting node when none
 * is set, which needs at least one node.
 */
using UnityEngine;
using Svelto.IoC;

namespace Simulation {
	public sealed class PathController : MonoBehaviour
	{
		public PathNode StartingNode;
		public bool IsLargePath;

		[Inject] 
		internal AIMindFactory Services { private get; set; }
		
		PathNode[] _nodes;
		public PathNode[] nodes{ get { return _nodes;} }
		
		void UpdateComponentReferences(){
			_nodes = GetComponentsInChildren<PathNode>();
		}
		
		void Start() {
			Services.RegisterPathController(this);

			UpdateComponentReferences();

			foreach (var node in nodes) {
				node.owningPath = this;
			}
			
			if(StartingNode==null){
				StartingNode = nodes[Random.Range(0, nodes.Length)];
			}
		}
	}
}
