/*
 * Shows a minutes-and-seconds time label; it registers with the mediator at injection and hides
 * itself in Start until something activates it.
 */
using UnityEngine;
using Svelto.IoC;

public sealed class GameTimer : MonoBehaviour, InjectableBehaviour
{
    public UILabel _timeLabel;
    
    IGameTimerMediator _registry;
    [Inject] internal IGameTimerMediator Registry { private get { return _registry; } set { _registry = value; } }

    public void OnDependenciesInjected()
    {
        Registry.Register(this);
    }

    void Start()
    {
        gameObject.SetActive(false);
    }

    public void SetTime(float seconds)
    {
        _timeLabel.text = GetStringFromFloat(seconds);
    }

    private string GetStringFromFloat(float floatSeconds)
    {
        // Example: 125.7 gives minutes 2 and seconds 5. Negative input floors downward, so -5
        // gives minutes -1 and seconds 55.
        int minutes= Mathf.FloorToInt(floatSeconds / 60F);
        int seconds= Mathf.FloorToInt(floatSeconds - minutes * 60);
        
        return minutes.ToString() + ResourceStrings.DecodeString(-1506109133) + seconds.ToString(ResourceStrings.DecodeString(-1506095691));
    }
}
