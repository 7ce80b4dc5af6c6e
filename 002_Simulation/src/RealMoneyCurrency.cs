/// <summary>
/// The real-money currencies prices are shown in.
/// </summary>
public enum RealMoneyCurrency
{
	USD,
	EUR,
	GBP,
	PLN,
	RUB,
	YEN
}
