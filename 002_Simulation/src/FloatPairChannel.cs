/*
 * Event channel carrying two floats. Listeners are added and removed under a lock on the instance,
 * while Publish calls them without locking. The empty starting delegate keeps Invoke from ever
 * seeing null.
 */
using System;
using System.Runtime.CompilerServices;

sealed class FloatPairChannel
{
    Action<float, float> _onValue = delegate { };

    [MethodImpl(MethodImplOptions.Synchronized)]
    public void AddValueListener(Action<float, float> listener)
    {
        _onValue += listener;
    }

    [MethodImpl(MethodImplOptions.Synchronized)]
    public void RemoveValueListener(Action<float, float> listener)
    {
        _onValue -= listener;
    }

    public void Publish(float first, float second)
    {
        _onValue.Invoke(first, second);
    }
}
