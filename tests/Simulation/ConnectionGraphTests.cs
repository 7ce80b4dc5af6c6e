using UnityEngine;
using Xunit;

public class ConnectionGraphTests
{
    static ConnectionNode Node(Byte3 cell, int build)
    {
        var node = new ConnectionNode();
        var data = new PersistentCubeData();
        data.connectionPoints.Add(new ConnectionPoint { direction = Vector3.up });
        node.SetBlock(new Cube(node, data, cell, build));
        return node;
    }

    [Fact]
    public void NodesOfPlacedCubesLinkWithDepthAndUnlinkBothWays()
    {
        ConnectionNode seat = Node(new Byte3(1, 1, 1), 0);
        ConnectionNode above = Node(new Byte3(1, 2, 1), 1);
        ConnectionPoint point = seat.GetConnectionPoints()[0];

        seat.AddConnection(above, point);
        above.SetParent(seat);
        Assert.Same(above, seat.GetBlock().GetAnchor().GetConnections()[0]);
        Assert.Same(point, seat.GetConnectionPoint(above));
        Assert.Equal(seat.GetDepth() + 1, above.GetDepth());
        Assert.Contains(above, seat.GetParents());

        seat.RemoveChild(above);
        Assert.Empty(seat.GetChildren());
        Assert.Empty(seat.GetParents());

        // Disconnecting a node drops its links on both sides.
        ConnectionNode side = Node(new Byte3(2, 1, 1), 2);
        seat.AddConnection(side, point);
        side.AddConnection(seat, point);
        side.DisconnectAll();
        Assert.DoesNotContain(side, seat.GetConnections());
        Assert.Empty(side.GetConnections());
        Assert.Empty(seat.GetChildren());
    }
}
