/*
 * One spawn tier: the bots it offers and the points needed to move past it.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

namespace Simulation
{
	[Serializable]
	public sealed class AISpawnLevel {

		public int NumRPsToNextSpawnLevel = 20;

		public List<AIBot> SpawnableAI = new List<AIBot>();
	}
}
