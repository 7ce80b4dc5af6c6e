/*
 * Carries a host list array to event handlers; the array is stored as given.
 */
using System;
using UnityEngine;

internal sealed class HostListEventArgs : EventArgs
{
    public HostData[] Hosts;

    public HostListEventArgs(HostData[] hostDt)
    {
        Hosts = hostDt;
    }
}
