/// <summary>
/// Stores differences between successive samples in a ring buffer: with size 3, samples 10, 13 and
/// 19 store 10, 3 and 6. GetAverage divides by the array length, so here it returns 19/3, and empty
/// slots count as zero until IsFull.
/// </summary>
internal sealed class RollingAverageSampler {
    private float[] samples;
    private float lastValue;
    private int index;
    private int count;

    public RollingAverageSampler(int size)
    {
        this.samples = new float[size];
    }

    public void AddSample(float a)
    {
        this.samples[this.index] = a - this.lastValue;
        this.lastValue = a;
        if (this.count < this.samples.Length) {
            this.count++;
        }
        this.index++;
        if (this.index == this.samples.Length) {
            this.index = 0;
        }
    }

    public bool IsFull()
    {
        return this.count == this.samples.Length;
    }

    public float GetAverage()
    {
        float num = 0f;
        for (int i = 0; i < this.samples.Length; i++) {
            num += this.samples[i];
        }
        return num / (float)this.samples.Length;
    }
}
