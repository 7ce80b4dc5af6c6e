using System;
using System.Collections.Generic;

internal sealed class NetworkEventBus
{
	private Dictionary<NetworkEvents.NetworkEvent, EventHandler> _events = new Dictionary<NetworkEvents.NetworkEvent, EventHandler>();

	/// <summary>
	/// Repeated subscriptions to one event are combined into a multicast handler; each is invoked
	/// once per Raise.
	/// </summary>
	public void Subscribe(NetworkEvents.NetworkEvent ev, EventHandler action)
	{
		if (_events.ContainsKey(ev))
			_events[ev] += action;
		else
			_events.Add(ev, action);
	}

	public void Raise(NetworkEvents.NetworkEvent ev, EventArgs args)
	{
		EdsConsole.Print("Sending event: " + ev);

		EventHandler evs;
		// Raising an event nobody subscribed to is a no-op; handlers get a null sender.
		if(_events.TryGetValue(ev, out evs))
			evs(null, args);
	}

	public void RaiseEmpty(NetworkEvents.NetworkEvent ev)
	{
		Raise(ev, EventArgs.Empty);
	}
}
