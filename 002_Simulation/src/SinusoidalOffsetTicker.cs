/*
 * Scales a position's height with a curve whose input is nudged by a slow sine wave that Tick
 * advances.
 */
using Framework.Tick;
using UnityEngine;

sealed class SinusoidalOffsetTicker : ITickable
{
    float _offset;
    float _angle;
    float _maxHeight = 1000f;

    public void SetMaxHeight(float maxHeight)
    {
        _maxHeight = maxHeight;
    }

    public Vector3 ComputeBobbedPosition(Vector3 position, float height)
    {
        // height + _offset is clamped to 0.._maxHeight before the curve is evaluated against
        // _maxHeight.
        float factor = CurveMath.Evaluate(Mathf.Clamp(height + _offset, 0f, _maxHeight), _maxHeight, InterpollationCurve.SharpInverseSquare);
        float y = position.y * factor;
        // Keeps x and z and replaces y with position.y scaled by the curve factor.
        return position - new Vector3(0f, position.y, 0f) + Vector3.up * y;
    }

    public void Tick(float deltaTime)
    {
        // The angle grows 50 degrees per second, so the ±10 offset repeats every 7.2 s; after 1.8
        // s it reaches +10.
        _angle += deltaTime * 50f;
        _offset = 10f * Mathf.Sin(Mathf.Deg2Rad * _angle);
    }
}
