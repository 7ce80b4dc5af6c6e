using UnityEngine;
using Xunit;

public class NetworkCompressionTests
{
    [Fact]
    public void PositionAndRotationSurviveTheThirteenByteMessage()
    {
        var rotation = Quaternion.Euler(10f, 200f, -30f);
        // The negated quaternion is the same rotation; it is sent with a positive w.
        var sent = new PositionRotationMessage(new Vector3(12.34f, -5.5f, 300f), new Quaternion(-rotation.x, -rotation.y, -rotation.z, -rotation.w), 257);
        byte[] bytes = sent.Serialize();
        Assert.Equal(13, bytes.Length);

        var received = new PositionRotationMessage(bytes);
        Assert.True(Vector3.Distance(sent.Position, received.Position) < 0.02f);
        Assert.True(Quaternion.Angle(rotation, received.Rotation) < 0.1f);
        Assert.Equal(1, received.ShotIndex);
    }

    [Fact]
    public void TurretAnglesComeBackWrappedToPlusMinus180()
    {
        var received = new CompressedTransformState(new CompressedTransformState(3, 350f, 45f).Serialize());
        Assert.Equal(3, received.index);
        Assert.InRange(received.angleX, -11.5f, -8.5f);
        Assert.InRange(received.angleY, 43.6f, 46.4f);
    }
}
