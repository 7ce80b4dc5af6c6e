/*
 * Passes its inspector settings, the repair duration, white-out material, scale-up and fade-in
 * durations, to the injected repair controller's Initialize once injection completes.
 */
using UnityEngine;
using Svelto.IoC;
	
		public sealed class AutoRepairData : MonoBehaviour, InjectableBehaviour
		{
		public Material whiteOutMaterial;

		public float scaleUpDuration = 0.25f;
		public float fadeInDuration = 0.25f;
		public float repairAnimationDuration = 1.0f;

		[Inject]internal MothershipRepairController RepairEffects { private get; set; }

		public void OnDependenciesInjected()
			{
			RepairEffects.Initialize(repairAnimationDuration, whiteOutMaterial, scaleUpDuration, fadeInDuration);
			}
		}
