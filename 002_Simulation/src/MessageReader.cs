/*
 * Decodes length-prefixed uint maps from a PlayerIO message.
 */
using System.Collections.Generic;

using PlayerIOClient;

internal sealed class MessageReader
{
    public MessageReader()
    {
    }
    /// <summary>
    /// Reads a count at index, then that many key/value uint pairs: starting at 3 with a count of 2
    /// reads slots 4 to 7 and returns 8. A repeated key throws from Dictionary.Add.
    /// </summary>
    public static uint ReadUIntDictionary(Message message, uint index, out Dictionary<uint, uint> values)
    {
        int count = message.GetInt(index);
        index = index + 1;
        values = new Dictionary<uint, uint>(count);
        int entry;
        for (entry = 0; entry < count; entry = entry + 1)
        {
            values.Add(message.GetUInt(index), message.GetUInt(index + 1));
            index = index + 2;
        }
        return index;
    }
}
