/// <summary>
/// Mutable float holder; every reference to one instance sees the same Amount.
/// </summary>
sealed class ScalarValue
{
    public float    Amount;

    public ScalarValue(float amount)
    {
        this.Amount = amount;
    }
}
