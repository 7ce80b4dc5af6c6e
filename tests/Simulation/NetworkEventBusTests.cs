using System;
using System.Collections.Generic;
using NetworkEvents;
using Xunit;

public class NetworkEventBusTests
{
    [Fact]
    public void EveryHandlerOfAnEventRunsOnceAndOtherEventsAreQuiet()
    {
        var bus = new NetworkEventBus();
        var seen = new List<string>();
        bus.Subscribe(NetworkEvent.GameWon, (s, e) => seen.Add("first"));
        bus.Subscribe(NetworkEvent.GameWon, (s, e) => seen.Add("second"));
        bus.RaiseEmpty(NetworkEvent.GameLost);
        bus.RaiseEmpty(NetworkEvent.GameWon);
        Assert.Equal(new List<string> { "first", "second" }, seen);
    }
}
