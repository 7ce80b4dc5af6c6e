/*
 * Copies the inspector-set worldSwitchTime into the injected ConfigFlags' timeToSwitch when the
 * object starts.
 */
using UnityEngine;
using Svelto.IoC;

public sealed class WorldSwitchData : MonoBehaviour
{
	[Inject]
	internal ConfigFlags TimingSettings
	{
		private get
		{
			return this.worldSwitchTimeDefinition;
		}
		set
		{
			this.worldSwitchTimeDefinition = value;
		}
	}

	private void Start()
	{
		// This assumes ConfigFlags was injected before Start runs; otherwise the getter returns
		// null and this line throws.
		this.TimingSettings.timeToSwitch = this.worldSwitchTime;
    }
  
    public float worldSwitchTime;

	private ConfigFlags worldSwitchTimeDefinition;
}
