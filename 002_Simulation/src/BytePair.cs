using System;
using System.IO;

internal sealed class BytePair : SerializableData
{
    int _firstValue;
    int _secondValue;

    /// <summary>
    /// The parameters are in the order second, then first, which is the same order used on the
    /// wire.
    /// </summary>
    public BytePair(int secondValue_, int firstValue_)
    {
        SetFirstValue(firstValue_);
        SetSecondValue(secondValue_);
    }

    public BytePair(byte[] bytes_)
        : base(bytes_)
    {
    }

    public int GetFirstValue()
    {
        return _firstValue;
    }

    void SetFirstValue(int value_)
    {
        _firstValue = value_;
    }

    public int GetSecondValue()
    {
        return _secondValue;
    }

    void SetSecondValue(int value_)
    {
        _secondValue = value_;
    }

    public override byte[] Serialize()
    {
        MemoryStream stream = new MemoryStream();

        using (BinaryWriter writer = new BinaryWriter(stream))
        {
            // Each value takes one byte. Convert.ToByte throws for values outside 0 to 255, so 300
            // for example fails instead of wrapping.
            writer.Write(Convert.ToByte(GetSecondValue()));
            writer.Write(Convert.ToByte(GetFirstValue()));

            return stream.ToArray();
        }
    }

    public override void Deserialize(byte[] bytes_)
    {
        MemoryStream stream = new MemoryStream(bytes_);

        using (BinaryReader reader = new BinaryReader(stream))
        {
            // The read order must match the write order in Serialize: the second value, then the
            // first.
            SetSecondValue(Convert.ToInt32(reader.ReadByte()));
            SetFirstValue(Convert.ToInt32(reader.ReadByte()));
        }
    }
}
