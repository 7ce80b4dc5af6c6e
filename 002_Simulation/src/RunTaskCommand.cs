using Svelto.IoC;

internal sealed class RunTaskCommand : ICommand
{
  private GameStartRequest _request;
  private PlatoonCoordinator _saveStateProvider;
  private ConfigFlags _taskFactory;

  public RunTaskCommand(GameStartRequest request)
  {
    this._request = request;
  }

  [Inject]
  public PlatoonCoordinator SaveStateProvider
  {
    private get
    {
      return this._saveStateProvider;
    }
    set
    {
      this._saveStateProvider = value;
    }
  }

  [Inject]
  public ConfigFlags TaskFactory
  {
    get
    {
      return this._taskFactory;
    }
    private set
    {
      this._taskFactory = value;
    }
  }

  /// <summary>
  /// Starts the task first. Only the room owner reports the seat count.
  /// </summary>
  public void Execute()
  {
    TaskRunner.Instance.Run(this.TaskFactory.CreateStartTask(this._request));
    if (this.SaveStateProvider.IsRoomOwner())
      Telemetry.TrackRetryCount(this.SaveStateProvider.GetSeatCount());
  }
}
