/*
 * Serializable settings for one spawnable AI machine: its prefab, size flag, name, shooting and
 * speed values, and the class, weapon and armour values stored for it.
 */
using UnityEngine;
using System;

namespace Simulation
{
	
	[Serializable]
	public sealed class AIBot
	{           
		public GameObject Machine;
        public bool LargeMachine;
        public string botName = "Random";      

        // Shooting
        public AIShootingInfo ShootingInfo;

        // Movement
        public float MaxSafeSpeed = 25.0f;
        public float MaxTurningSpeed = 90.0f;

        public RobotClass robotClass;
        public WeaponCategory weaponCategory;
        public int armourTier;
	}
}
