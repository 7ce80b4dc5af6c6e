using UnityEngine;

/// <summary>
/// Shapes a value between zero and its maximum into a factor between 0 and 1. With t the value
/// over the maximum (clamped to 0..1): InverseSquare gives 1 - t², falling slowly at first;
/// SharpInverseSquare gives (1 - t)², falling fast at first; FastIncrease gives 1 - (1 - t)²,
/// rising fast at first.
/// </summary>
public static class CurveMath
{
    public static float Evaluate(float value, float max, InterpollationCurve curve)
    {
        float t = max > 0f ? Mathf.Clamp01(value / max) : 1f;
        switch (curve)
        {
            case InterpollationCurve.InverseSquare: return 1f - t * t;
            case InterpollationCurve.SharpInverseSquare: return (1f - t) * (1f - t);
            default: return 1f - (1f - t) * (1f - t);
        }
    }
}
