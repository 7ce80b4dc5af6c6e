/*
 * A network message with no payload: Serialize always yields one zero byte and Deserialize ignores
 * its input.
 */
using UnityEngine;

sealed class PingMessage : NetworkViewEntity
{
    public PingMessage(byte[] data) : base(data)
    {
    }

    public PingMessage(NetworkViewID networkViewID)
    {
        networkViewId = networkViewID;
    }

    public override byte[] Serialize()
    {
        return new byte[1];
    }

    public override void Deserialize(byte[] p0)
    {
    }
}
