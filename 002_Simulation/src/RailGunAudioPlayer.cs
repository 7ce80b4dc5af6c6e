/*
 * Posts rail gun charge sounds to Fabric's EventManager, each one on the GameObject passed in. The
 * event names and pitch scale start from built-in defaults, the names decoded through
 * ResourceStrings, until ApplySettings replaces all four. A charge runs StartCharging, then
 * UpdatePitch as the charge grows, then StopCharging or PlayChargeComplete.
 */
using UnityEngine;
using Fabric;

internal sealed class RailGunAudioPlayer
{
	private string m_chargeSoundEvent = ResourceStrings.DecodeString(-1506136786);

	private string m_fullyChargedSoundEvent = ResourceStrings.DecodeString(-1506136817);

	private string m_chargeCompleteSoundEvent = ResourceStrings.DecodeString(-1506136606);

	/// <summary>
	/// The charge loop's pitch is 1 plus charge times this scale, so with the default a full charge
	/// of 1 gives 1.15.
	/// </summary>
	private float m_chargeToPitchScale = 0.15f;

	public RailGunAudioPlayer()
	{
	}

	public void ApplySettings(RailGunAudioSettings audioSettings)
	{
		this.m_chargeSoundEvent = audioSettings.chargeSound;
		this.m_fullyChargedSoundEvent = audioSettings.fullyChargedSound;
		this.m_chargeCompleteSoundEvent = audioSettings.chargeCompleteSound;
		this.m_chargeToPitchScale = audioSettings.pitchChange;
	}

	public void StartCharging(GameObject _source)
	{
		EventManager.Instance.PostEvent(this.m_chargeSoundEvent, EventAction.PlaySound, null, _source);
		// Resetting the pitch to 1 keeps a previous charge's pitch from carrying over.
		EventManager.Instance.PostEvent(this.m_chargeSoundEvent, EventAction.SetPitch, 1f, _source);
	}

	public void UpdatePitch(float _chargePercentage, GameObject _source)
	{
		// Example: charge 0.5 with scale 0.15 gives 1.075. The input is not clamped, so values
		// above 1 raise the pitch further.
		float parameterValue = 1f + _chargePercentage * this.m_chargeToPitchScale;
		EventManager.Instance.PostEvent(this.m_chargeSoundEvent, EventAction.SetPitch, parameterValue, _source);
	}

	public void PlayChargeComplete(GameObject _source)
	{
		EventManager.Instance.PostEvent(this.m_chargeCompleteSoundEvent, EventAction.PlaySound, null, _source);
	}

	public void StopCharging(GameObject _source)
	{
		EventManager.Instance.PostEvent(this.m_chargeSoundEvent, EventAction.StopSound, null, _source);
		// After stopping the charge loop, it also plays the charge-complete event.
		EventManager.Instance.PostEvent(this.m_chargeCompleteSoundEvent, EventAction.PlaySound, null, _source);
	}

	public void StopFullyCharged(GameObject _source)
	{
		// Only stops the fully-charged event; no method of this class posts PlaySound for it.
		EventManager.Instance.PostEvent(this.m_fullyChargedSoundEvent, EventAction.StopSound, null, _source);
	}
}
