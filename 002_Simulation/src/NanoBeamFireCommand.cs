using NetworkEvents;
using Svelto.IoC;

internal sealed class NanoBeamFireCommand : CommandBase, ICommand
{
  /// <summary>
  /// Set by SetPayload. If the payload isn't CommandData, it becomes null and null is what gets
  /// dispatched.
  /// </summary>
  private CommandData _data;
  private EventDispatcher2 _networkEventBus;

  [Inject]
  public EventDispatcher2 NetworkEventBus
  {
    private get
    {
      return this._networkEventBus;
    }
    set
    {
      this._networkEventBus = value;
    }
  }

  /// <summary>
  /// Returns this so the payload and Execute can be chained.
  /// </summary>
  public ICommand SetArgument<T>(T payload)
  {
    this._data = payload as CommandData;
    return this;
  }

  public void Execute()
  {
    this.NetworkEventBus.Dispatch(NetworkEvent.NanoBeamFireState, this._data);
  }
}
