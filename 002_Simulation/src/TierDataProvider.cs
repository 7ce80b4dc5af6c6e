/*
 * Loads tier data once from a service and hands its four lists to callers that ask for them.
 * OnDependenciesInjected sends the request. Until the reply arrives, RegisterOnTierDataLoaded
 * queues callbacks on onTierDataLoaded; after that, it calls them at once with the cached lists.
 */
using System;
using System.Collections.Generic;

using Svelto.IoC;
using Svelto.ServiceLayer;

internal sealed class TierDataProvider : InjectableBehaviour, ITierData
{
    private Action<List<float>, List<uint>, List<uint>, List<string>> onTierDataLoaded;
    private TierData tierData;
    private IServiceRequestFactory requestFactory;
    private static Action<List<float>, List<uint>, List<uint>, List<string>> emptyCallback;
    private static Action<List<float>, List<uint>, List<uint>, List<string>> loadedCallback;
    public TierDataProvider()
    {
        if (emptyCallback == null)
        {
            emptyCallback = new Action<List<float>, List<uint>, List<uint>, List<string>>(IgnoreTierData);
        }
        this.onTierDataLoaded = emptyCallback;
    }
    [Inject]
    public IServiceRequestFactory RequestFactory
    {
        private get
        {
            return this.requestFactory;
        }
        set
        {
            this.requestFactory = value;
        }
    }
    public void OnDependenciesInjected()
    {
        IServiceRequest request = this.RequestFactory.Create<ServiceRequestBase>().SetAnswer(new ServiceAnswer<TierData>(delegate(TierData data)
        {
            this.tierData = data;
            // Queued callbacks run once with the four lists. The chain is then replaced by a
            // no-op, which releases them so they never run again.
            this.onTierDataLoaded(this.tierData.mtx, this.tierData.mty, this.tierData.mtz, this.tierData.mua);
            if (TierDataProvider.loadedCallback == null)
            {
                TierDataProvider.loadedCallback = new Action<List<float>, List<uint>, List<uint>, List<string>>(TierDataProvider.IgnoreLateTierData);
            }
            this.onTierDataLoaded = TierDataProvider.loadedCallback;
        }, delegate(ServiceBehaviour behaviour)
        {
            // On failure nothing is cached, so later registrations keep queuing and the error
            // window is the only signal.
            ErrorWindow.ShowStandardErrorWindow(behaviour);
        }));
        request.Execute();
    }
    public void RegisterOnTierDataLoaded(Action<List<float>, List<uint>, List<uint>, List<string>> callback)
    {
        // Whether a callback runs now or later depends only on tierData being set. A callback
        // registered twice before the load runs twice.
        if (this.tierData != null)
        {
            callback(this.tierData.mtx, this.tierData.mty, this.tierData.mtz, this.tierData.mua);
        }
        else
        {
            this.onTierDataLoaded += callback;
        }
    }

    private static void IgnoreTierData(List<float> first, List<uint> second, List<uint> third, List<string> fourth)
    {
    }
    private static void IgnoreLateTierData(List<float> first, List<uint> second, List<uint> third, List<string> fourth)
    {
    }
}
