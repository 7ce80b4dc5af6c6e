/*
 * Starts the mothership music through Fabric whenever the injected channel sends a positive first
 * value; other values are ignored. The listener is added once dependencies are injected.
 */
using Svelto.IoC;
using UnityEngine;

public sealed class MusicManager : MonoBehaviour, InjectableBehaviour
{
    public string MusicEventName = "Mothership.MothershipMusic.Play";

    FloatPairChannel _hudToggleChannel;
    [Inject]
    internal FloatPairChannel HudToggleChannel
    {
        private get { return _hudToggleChannel; }
        set { _hudToggleChannel = value; }
    }
    public void OnDependenciesInjected()
    {
        HudToggleChannel.AddValueListener(new System.Action<float, float>((a, b) =>
        {
            if (a > 0f)
                StartMusic();
        }));
    }

    void StartMusic()
    {
        // MusicEventName can be changed in the inspector to play a different Fabric event.
        Fabric.EventManager.Instance.PostEvent(MusicEventName, Fabric.EventAction.PlaySound, null, null);
    }

    void StopMusic()
    {
        Fabric.EventManager.Instance.PostEvent(MusicEventName, Fabric.EventAction.StopSound, null, null);
    }
}
