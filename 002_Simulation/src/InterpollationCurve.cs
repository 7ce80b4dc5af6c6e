/// <summary>
/// The shape CurveMath gives a value between zero and its maximum.
/// </summary>
public enum InterpollationCurve
{
	InverseSquare,
	SharpInverseSquare,
	FastIncrease
}
