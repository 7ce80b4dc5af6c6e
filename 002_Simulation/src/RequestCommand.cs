/*
 * Requests a server value, then records a telemetry trade with that value and the cost read at
 * Execute time. The countdown state is read only when the answer arrives. A failure shows an error
 * window that offers the request's retry.
 */
using Svelto.IoC;
using Svelto.ServiceLayer;

internal sealed class RequestCommand : ICommand
{
    [Inject]
    public IServiceRequestFactory RequestFactory { private get; set; }

    [Inject]
    public PremiumPurchaseController PlayerModel { private get; set; }

    public void Execute()
    {
        _currentCost = MachineCatalog.GetCurrentCost();
        ServerTimeRequest request = RequestFactory.Create<ServerTimeRequest>();
        request.SetAnswer(new ServiceAnswer<uint>(value => Telemetry.TrackItemTraded(value, _currentCost, PlayerModel.IsCountingDown()), OnRequestFailed));
        request.Execute();
    }

    private void OnRequestFailed(ServiceBehaviour behaviour)
    {
        ErrorWindow.ShowErrorWindow(new GenericErrorData(behaviour.errorTitle, behaviour.errorBody, ResourceStrings.DecodeString(-1506112093), behaviour.Retry));
    }

    private uint _currentCost;
}
