using Xunit;

public class TimingTests
{
    [Fact]
    public void CooldownTimerFiresEachTimeTheDurationIsReachedAndRestartsFromZero()
    {
        int fired = 0;
        var timer = new CooldownTimer(() => fired++, 1f);
        timer.Advance(0.6f);
        Assert.Equal(0, fired);
        timer.Advance(0.6f);
        Assert.Equal(1, fired);
        timer.Advance(0.6f);
        Assert.Equal(1, fired);
        timer.Advance(0.6f);
        Assert.Equal(2, fired);
    }

    [Fact]
    public void RollingAverageSamplerAveragesDifferencesOverTheWholeBuffer()
    {
        var sampler = new RollingAverageSampler(4);
        sampler.AddSample(10f);
        sampler.AddSample(12f);
        sampler.AddSample(15f);
        Assert.False(sampler.IsFull());
        Assert.Equal(3.75f, sampler.GetAverage());
        sampler.AddSample(16f);
        Assert.True(sampler.IsFull());
        sampler.AddSample(20f);
        Assert.Equal((2f + 3f + 1f + 4f) / 4f, sampler.GetAverage());
    }
}
