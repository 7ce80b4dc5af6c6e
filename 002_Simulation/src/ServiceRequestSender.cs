using System;
using Svelto.IoC;
using Svelto.ServiceLayer;

/// <summary>
/// Sends a request keyed by a uint id and passes the ClusterData reply or the failure to the
/// caller.
/// </summary>
internal sealed class ServiceRequestSender : InjectableBehaviour
{
  private IServiceRequestFactory _requestFactory;

  [Inject]
  public IServiceRequestFactory RequestFactory
  {
    private get
    {
      return this._requestFactory;
    }
    set
    {
      this._requestFactory = value;
    }
  }

  public void OnDependenciesInjected()
  {
  }

  public void SendUintRequest(uint id, Action<ClusterData> onSuccess, Action<ServiceBehaviour> onFailure)
  {
    IRequestMarker request = this.RequestFactory.Create<IRequestMarker, uint>(id);
    request.SetAnswer(new ServiceAnswer<ClusterData>(onSuccess, onFailure));
    request.Execute();
  }
}
