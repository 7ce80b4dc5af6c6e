/*
 * Wraps one int and stores it as a single byte. Serialize writes exactly one byte and Deserialize
 * reads one back, so a value round-trips only when it lies between 0 and 255.
 */
using System;
using System.IO;

sealed class ByteValueData : SerializableData
{
    int value;

    public ByteValueData(int value)
    {
        SetValue(value);
    }

    public ByteValueData(byte[] content) : base(content) { }

    internal int GetValue()
    {
        return value;
    }

    void SetValue(int value)
    {
        this.value = value;
    }

    public override byte[] Serialize()
    {
        using (var ms = new MemoryStream())
        {
            using (var writer = new BinaryWriter(ms))
            {
                // Convert.ToByte throws OverflowException for values below 0 or above 255, so
                // out-of-range values fail here rather than wrapping.
                writer.Write(Convert.ToByte(GetValue()));

                return ms.ToArray();
            }
        }
    }

    public override void Deserialize(byte[] dataStream)
    {
        using (var ms = new MemoryStream(dataStream))
        {
            using (var reader = new BinaryReader(ms))
            {
                SetValue(Convert.ToInt32(reader.ReadByte()));
            }
        }
    }
}
