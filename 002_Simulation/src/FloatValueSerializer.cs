/*
 * Stores one float as bytes. Serialize writes Value through BinaryWriter as four little-endian
 * bytes, and Deserialize reads the first four bytes of the given array back into Value, throwing
 * EndOfStreamException if fewer are present.
 */
using System.IO;

internal sealed class FloatValueSerializer : SerializableData {
    public float Value;

    public FloatValueSerializer(byte[] a) : base(a)
    {
    }

    public FloatValueSerializer(float a)
    {
        this.Value = a;
    }

    public override byte[] Serialize()
    {
        using (MemoryStream stream = new MemoryStream()) {
            using (BinaryWriter writer = new BinaryWriter(stream)) {
                writer.Write(this.Value);
                byte[] buffer = stream.ToArray();
                return buffer;
            }
        }
    }

    public override void Deserialize(byte[] data)
    {
        using (MemoryStream stream = new MemoryStream(data)) {
            using (BinaryReader reader = new BinaryReader(stream)) {
                this.Value = reader.ReadSingle();
            }
        }
    }
}
