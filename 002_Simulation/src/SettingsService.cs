/*
 * Sends one settings request, built from three boolean flags through the injected request factory.
 */
using System;
using Svelto.IoC;
using Svelto.ServiceLayer;

internal sealed class SettingsService
{
    private IServiceRequestFactory serviceRequestFactory;

    [Inject]
    public IServiceRequestFactory ServiceRequestFactory
    {
        private get
        {
            return this.serviceRequestFactory;
        }
        set
        {
            this.serviceRequestFactory = value;
        }
    }

    public void SendSettingsRequest(bool first, bool second, bool third)
    {
        SettingsRequest request = ServiceRequestFactory.Create<SettingsRequest, InputFlags>(new InputFlags(first, second, third));
        // A successful answer is ignored; a failure shows the standard error window with the
        // returned behaviour.
        request.SetAnswer(new ServiceAnswer<bool>(new System.Action<bool>(delegate(bool result)
        {
        }), new System.Action<ServiceBehaviour>(delegate(ServiceBehaviour behaviour)
        {
            ErrorWindow.ShowStandardErrorWindow(behaviour);
        })));
        request.Execute();
    }
}
