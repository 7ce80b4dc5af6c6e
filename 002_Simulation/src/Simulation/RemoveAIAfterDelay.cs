/*
 * Removes itself and reports its mind to the AIMindFactory when its lifetime runs out. It does the
 * same when the object has stayed within respawnDistance across a window of position samples taken
 * once per second. Both checks pause while the mind is paused.
 */
using UnityEngine;
using Svelto.IoC;
using System.Collections.Generic;

namespace Simulation{
	public sealed class RemoveAIAfterDelay : MonoBehaviour
	{
		[Inject]
		internal AIMindFactory Services{ private get; set;}

		Transform _transform;
		
		List<Vector3> _stuckPositions = new List<Vector3>();
		
		float _lifeTime;
		public float totalLifeTime{ 
			private get{
				return _lifeTime;
			}
			set{
				_lifeTime = value;
			}
		}
		
		float _stuckTimer;// respawn if stuck for too long
		public float respawnAfterStuck{
			private get{
				return _stuckTimer;
			}
			set{
				_stuckTimer = value;
			}
		}
		
		float _respawnDistance;
		public float respawnDistance{
			private get{
				return _respawnDistance;
			}
			set{
				_respawnDistance = value;
			}
		}

		AIMind _mind;
		public AIMind mind{
			private get{
				return _mind;
			}
			set{
				_mind = value;
			}
		}
		
		void Start()
		{
			_transform = transform;
			// Squared once so samples can be compared with sqrMagnitude; the setter therefore has
			// to run before Start.
			respawnDistance *= respawnDistance;
		}
		
		void Update()
		{
			if(mind.isPaused)
				return;

			totalLifeTime -= Time.deltaTime;
			if(totalLifeTime<0){
				Respawn();
			}

			CheckStuck();
		}
		
		float stuckCheckTimer = 1.0f;
		
		void CheckStuck()
		{
			stuckCheckTimer -= Time.deltaTime;
			if(stuckCheckTimer<0)
			{
				stuckCheckTimer = 1.0f;

				// The window length in seconds, truncated. With respawnAfterStuck 5 and
				// respawnDistance 2, a respawn happens once five samples all lie within 2 units of
				// the latest one; a value below 1 respawns on the first check.
				int trampleTicks = (int)respawnAfterStuck;

				var currentPos = _transform.position;
				_stuckPositions.Add(currentPos);

				if(_stuckPositions.Count>trampleTicks)
					_stuckPositions.RemoveAt(0);

				if(_stuckPositions.Count>=trampleTicks)
				{
					foreach (var pos in _stuckPositions)
					{
						if ((currentPos - pos).sqrMagnitude>respawnDistance)
							return;
					}
				
					Respawn();
				}
			}
		}

		void Respawn ()
		{
			Services.NotifyMindCreated(this.mind);
			Destroy(this);
		}
	}
}
