using System;
using Svelto.Context;
using Svelto.IoC;

/// <summary>
/// Clears the chat controller whenever the framework initialises or resets, or when the object
/// events hub fires.
/// </summary>
internal sealed class FrameworkDependencyHandler : InjectableBehaviour, IWaitForFrameworkDestruction
{
  private FrameworkEvents _applicationEvents;
  private ObjectEventsHub _objectEvents;
  private ChatController _contextController;

  [Inject]
  internal FrameworkEvents ApplicationEvents
  {
    private get
    {
      return this._applicationEvents;
    }
    set
    {
      this._applicationEvents = value;
    }
  }

  [Inject]
  internal ObjectEventsHub ObjectEvents
  {
    private get
    {
      return this._objectEvents;
    }
    set
    {
      this._objectEvents = value;
    }
  }

  [Inject]
  internal ChatController ContextController
  {
    private get
    {
      return this._contextController;
    }
    set
    {
      this._contextController = value;
    }
  }

  public void OnDependenciesInjected()
  {
    this.ApplicationEvents.AddOnInitialised(new Action(this.OnFrameworkEvent));
    this.ApplicationEvents.AddOnReset(new Action(this.OnFrameworkEvent));
    this.ObjectEvents.AddListener(new Action(this.OnFrameworkEvent));
  }

  public void OnFrameworkDestroyed()
  {
    this.ApplicationEvents.RemoveOnInitialised(new Action(this.OnFrameworkEvent));
    this.ApplicationEvents.RemoveOnReset(new Action(this.OnFrameworkEvent));
    this.ObjectEvents.RemoveListener(new Action(this.OnFrameworkEvent));
  }

  private void OnFrameworkEvent()
  {
    this.ContextController.Reset();
  }
}
