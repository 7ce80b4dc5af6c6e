/*
 * Holds sound event names and pitch and volume adjustments for the rail gun, all editable in the
 * inspector. Once Svelto injects the RailGunAudioPlayer, OnDependenciesInjected passes this whole
 * component to ApplySettings. Field values therefore need to be in place before injection
 * completes, because this class does not push later edits again.
 */
using Fabric;
using Svelto.IoC;
using Svelto.Context;
using UnityEngine;

public class RailGunAudioSettings : MonoBehaviour, InjectableBehaviour
{
    public string chargeSound = ResourceStrings.DecodeString(-1506136786);

    public string fullyChargedSound = ResourceStrings.DecodeString(-1506136817);

    public string chargeCompleteSound = ResourceStrings.DecodeString(-1506136606);

    public string allChargeCompleteSound = ResourceStrings.DecodeString(-1506136637);

    public string overheatSound = ResourceStrings.DecodeString(-1506136648);

    public string deactivateSound = ResourceStrings.DecodeString(-1506136698);

    public float pitchChange = 0.15f;

    public float chargedPitchChange;

    public float volumeChange = 0.15f;
    private RailGunAudioPlayer audioBinder;
    [Inject]
    internal RailGunAudioPlayer AudioBinder
    {
        private get
        {
            return audioBinder;
        }
        set
        {
            audioBinder = value;
        }
    }
    public void OnDependenciesInjected()
    {
        AudioBinder.ApplySettings(this);
    }
}
