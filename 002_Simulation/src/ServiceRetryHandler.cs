/*
 * Sends one IBonusRequest2 service request when a connectivity change passes Session.epn, or when
 * a world switch begins and Session.epl() holds. The two flags keep more than one request from
 * starting. Hooks are installed on injection only if ConfigFlags.dyx() is true.
 */
using Svelto.Context;
using Svelto.IoC;

using System.Collections;

using UnityEngine;

sealed class ServiceRetryHandler : InjectableBehaviour, IWaitForFrameworkDestruction
{
    [Inject]
    public ConnectivityNotifier Connectivity { private get; set; }
    [Inject]
    public ConfigFlags Worlds { private get; set; }
    [Inject]
    public GameStateService Session { private get; set; }
    [Inject]
    public Svelto.ServiceLayer.IServiceRequestFactory RequestFactory { private get; set; }
    [Inject]
    public DelayCalculator RetryPolicy { private get; set; }

    public void OnDependenciesInjected()
    {
        if (ConfigFlags.dyx())
        {
            // The callback added with dhx is removed with dhy when the framework is destroyed.
            Connectivity.dhx(OnConnectivityChanged);
            Worlds.OnWorldIsSwitching.Add(WaitForWorldSwitch());
        }
    }

    public void OnFrameworkDestroyed()
    {
        if (Connectivity != null)
            Connectivity.dhy(OnConnectivityChanged);
    }

    void OnConnectivityChanged(int status, int code)
    {
        if (Session.epn(status) && !requestStarted)
            SendRequest(0.5f);
    }

    /// <summary>
    /// Waits up to 6 seconds for a pending request, then may send one delayed by
    /// RetryPolicy.ged(Session.epk()). It then waits again, still measured from the same start
    /// time, so the whole run ends at most 6 seconds after it begins.
    /// </summary>
    IEnumerator WaitForWorldSwitch()
    {
        var startTime = Time.time;
        while (requestPending && Time.time < startTime + 6f)
            yield return null;

        if (!requestStarted && Session.epl())
        {
            var delay = RetryPolicy.ged(Session.epk());
            SendRequest(delay);
        }

        while (requestPending && Time.time < startTime + 6f)
            yield return null;
    }

    void SendRequest(float delay)
    {
        // requestStarted stays true after success, so later triggers send nothing; only a failure
        // clears it.
        requestStarted = true;
        requestPending = true;
        var request = RequestFactory.Create<IBonusRequest2>();
        request.SetAnswer(new Svelto.ServiceLayer.ServiceAnswer(OnRequestDone, OnRequestFailed));
        request.Inject(delay);
        request.Execute();
    }

    void OnRequestDone()
    {
        requestPending = false;
    }

    void OnRequestFailed(Svelto.ServiceLayer.ServiceBehaviour behaviour)
    {
        // Clearing both flags lets the next trigger send a new request.
        requestStarted = false;
        requestPending = false;
        ErrorWindow.ShowStandardErrorWindow(behaviour);
    }

    bool requestStarted;
    bool requestPending;
}
