/*
 * Each frame, adds Unity's Time.deltaTime to the injected server time value, so that value
 * advances with local frame time.
 */
using UnityEngine;

public sealed class ServerTimeClientTicker : MonoBehaviour
{
    private IServerTimeClient _serverTime;

    [Svelto.IoC.Inject]
    public IServerTimeClient serverTime
    {
        private get { return _serverTime; }
        set { _serverTime = value; }
    }

    void Update()
    {
        serverTime.time += Time.deltaTime;
    }
}
