/*
 * Connects a FireTiming controller to the character. Every LateUpdate it hands the controller this
 * GameObject, and character input with slot 12 above 0.5 makes it reset its stats.
 * timingController must be assigned before the first LateUpdate, or a NullReferenceException is
 * thrown.
 */
using Framework.ES;
using Svelto.IoC;
using UnityEngine;

public class FireTimingMonoBehaviour : MonoBehaviour, CharacterInputComponent, IComponent, IInputComponent
{
	internal FireTiming timingController;

	private RailGunAudioPlayer _timingSource;

	private GameStateService2 _timingInput;

	private GameStateService _timingEffects;

	private RequestScheduler _timingAudio;

	[Inject]
	internal RailGunAudioPlayer TimingSource
	{
		get
		{
			return this._timingSource;
		}
		set
		{
			this._timingSource = value;
		}
	}

	[Inject]
	internal GameStateService2 TimingInput
	{
		get
		{
			return this._timingInput;
		}
		set
		{
			this._timingInput = value;
		}
	}

	[Inject]
	internal GameStateService TimingEffects
	{
		get
		{
			return this._timingEffects;
		}
		set
		{
			this._timingEffects = value;
		}
	}

	[Inject]
	internal RequestScheduler TimingAudio
	{
		get
		{
			return this._timingAudio;
		}
		set
		{
			this._timingAudio = value;
		}
	}

	private void LateUpdate()
	{
		this.timingController.SetModel(base.gameObject);
	}

	public void HandleCharacterInput(InputCharacterData data)
	{
		// Slot 12 is treated as a button: any value above 0.5 counts as pressed, and the reset
		// repeats on every input call while it stays pressed.
		if (data.data[12] > 0.5f)
		{
			this.timingController.ResetStats();
		}
	}
}
