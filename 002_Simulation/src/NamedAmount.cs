/// <summary>
/// Plain data pair of a text label and a float amount.
/// </summary>
sealed class NamedAmount
{
    public string label;
    public float amount;
}
