using UnityEngine;
using Xunit;

public class CurveTests
{
    [Fact]
    public void BobbedHeightShrinksSharplyTowardTheMaximumAndClampsAtIt()
    {
        var ticker = new SinusoidalOffsetTicker();
        ticker.SetMaxHeight(100f);
        Assert.Equal(new Vector3(1f, 10f, 2f), ticker.ComputeBobbedPosition(new Vector3(1f, 10f, 2f), 0f));
        Assert.Equal(2.5f, ticker.ComputeBobbedPosition(new Vector3(0f, 10f, 0f), 50f).y, 3);
        Assert.Equal(0f, ticker.ComputeBobbedPosition(new Vector3(0f, 10f, 0f), 150f).y, 3);

        ticker.Tick(1.8f);
        Assert.Equal(8.1f, ticker.ComputeBobbedPosition(new Vector3(0f, 10f, 0f), 0f).y, 2);
    }
}
