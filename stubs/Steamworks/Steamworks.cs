// Stand-in for Steamworks.NET: Steam is never running here, so asking for the Steam user fails
// and no callback (such as a purchase authorization) ever arrives.
using System;

namespace Steamworks
{
    public struct CSteamID
    {
        public ulong m_SteamID;
    }

    public struct MicroTxnAuthorizationResponse_t
    {
        public ulong m_ulOrderID;
        public byte m_bAuthorized;
    }

    public static class SteamUser
    {
        public static CSteamID GetSteamID() => throw new InvalidOperationException("Steam is not running.");
    }

    /// <summary>Registers for a Steam callback; with no Steam client it is never called.</summary>
    public class Callback<T>
    {
        public delegate void DispatchDelegate(T param);

        DispatchDelegate dispatch;

        public Callback(DispatchDelegate dispatch) => this.dispatch = dispatch;

        public void Unregister() => dispatch = null;
    }
}
