/*
 * Plays one of two sound events through Fabric's EventManager whenever RobotTierMonitor reports a
 * state change, but only while the monitor says the tier is reached. The listener is added once
 * dependencies are injected and removed when the framework is torn down.
 */
using System;
using UnityEngine;
using Svelto.Context;
using Svelto.IoC;
using Fabric;

internal sealed class AudioStateSync : InjectableBehaviour, IWaitForFrameworkDestruction
{
	private RobotTierMonitor m_container;

	/// <summary>
	/// Both event names are decoded through ResourceStrings when the instance is constructed.
	/// </summary>
	private string m_maxSoundEvent = ResourceStrings.DecodeString(-1506137520);

	private string m_normalSoundEvent = ResourceStrings.DecodeString(-1506137568);

	public AudioStateSync()
	{
	}

	[Inject]
	internal RobotTierMonitor Container
	{
		private get
		{
			return this.m_container;
		}
		set
		{
			this.m_container = value;
		}
	}

	public void OnDependenciesInjected()
	{
		this.Container.AddStateListener(new Action<bool>(this.OnStateChanged));
	}

	public void OnFrameworkDestroyed()
	{
		this.Container.RemoveStateListener(new Action<bool>(this.OnStateChanged));
	}

	private void OnStateChanged(bool isMax)
	{
		// With the tier not reached, the change passes silently, whatever isMax says.
		if (this.Container.GetTierReached())
		{
			this.PlayStateSound(isMax);
		}
	}

	private void PlayStateSound(bool isMax)
	{
		if (isMax)
		{
			EventManager.Instance.PostEvent(this.m_maxSoundEvent, EventAction.PlaySound, null, null);
		}
		else
		{
			EventManager.Instance.PostEvent(this.m_normalSoundEvent, EventAction.PlaySound, null, null);
		}
	}
}
