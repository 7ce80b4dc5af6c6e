using UnityEngine;
using Xunit;

public class CubeFaceTests
{
    [Fact]
    public void ConnectionPointsAndFacesFollowTheCubeRotation()
    {
        var data = new PersistentCubeData();
        data.connectionPoints.Add(new ConnectionPoint { offset = Vector3.zero, direction = Vector3.right });
        data.occludingFaces.right = true;
        Quaternion turned = Quaternion.Euler(0f, 90f, 0f);

        // Turned a quarter about y, the cube's right faces world back.
        Assert.True(data.TryGetConnectionPoint(turned, Vector3.back, Vector3.zero, out ConnectionPoint point));
        Assert.Same(data.connectionPoints[0], point);
        Assert.False(data.HasConnectionPoint(turned, Vector3.right, Vector3.zero));
        Assert.False(data.HasConnectionPoint(turned, Vector3.back, Vector3.up));

        Assert.True(data.IsFacingDirection(turned, Vector3.back));
        Assert.False(data.IsFacingDirection(Quaternion.identity, Vector3.back));
    }
}
