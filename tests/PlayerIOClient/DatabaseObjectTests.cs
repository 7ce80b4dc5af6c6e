using System.Linq;
using PlayerIOClient;
using Xunit;

public class DatabaseObjectTests
{
    [Fact]
    public void PropertyPathsCreateNestedObjectsAndArraysShiftOnRemove()
    {
        var player = new DatabaseObject();
        player.Set("stats.kills", 5).Set("name", "alice");
        Assert.Equal(5, player.GetObject("stats").GetInt("kills"));
        Assert.True(player.Contains("stats.kills"));
        Assert.False(player.Contains("stats.deaths"));
        player.Remove("stats.kills");
        Assert.False(player.Contains("stats.kills"));

        var robots = new DatabaseArray().Add("tank").Add("jet").Add("walker");
        player.Set("robots", robots);
        robots.RemoveAt(0);
        Assert.Equal("jet", player.GetArray("robots").GetString(0));
        Assert.Equal(2, robots.Count);
        Assert.Equal("walker", player.GetString("robots.1"));

        // Shrinking drops every index at or above the new count, whatever order they were set in.
        var slots = new DatabaseArray();
        slots.Set(4, "late").Set(3, "early").Set(0, "kept");
        slots.Count = 3;
        Assert.Equal(new object[] { "kept" }, ((System.Collections.IEnumerable)slots).Cast<object>());
    }

    [Fact]
    public void ObjectsKeepOneParentAndNoCycles()
    {
        var root = new DatabaseObject();
        var child = new DatabaseObject();
        root.Set("child", child);
        Assert.Equal(PlayerIOClient.ErrorCode.CircularReference, Assert.Throws<PlayerIOError>(() => child.Set("root", root)).ErrorCode);
        Assert.Equal(PlayerIOClient.ErrorCode.CircularReference, Assert.Throws<PlayerIOError>(() => new DatabaseObject().Set("again", child)).ErrorCode);
        root.Remove("child");
        new DatabaseObject().Set("moved", child);
        Assert.Throws<PlayerIOError>(() => root.Set("name", (string)null));
        Assert.Throws<PlayerIOError>(() => root.Set("when", System.DateTime.MaxValue));
    }
}
