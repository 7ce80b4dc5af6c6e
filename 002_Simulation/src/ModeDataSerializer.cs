/*
 * Stores a RequestKind as bytes. Serialize writes the enum's int value as four bytes through
 * BinaryWriter, and Deserialize reads an Int32 from the start of the array and casts it back, so
 * the writer and reader need the same RequestKind numbering.
 */
using System.IO;

internal sealed class ModeDataSerializer : SerializableData {
    public RequestKind Mode;

    public ModeDataSerializer(byte[] a) : base(a)
    {
    }

    public ModeDataSerializer(RequestKind a)
    {
        this.Mode = a;
    }

    public override byte[] Serialize()
    {
        using (MemoryStream stream = new MemoryStream())
        {
            using (BinaryWriter writer = new BinaryWriter(stream)) {
                writer.Write((int)this.Mode);
                byte[] buffer = stream.ToArray();
                return buffer;
            }
        }
    }

    public override void Deserialize(byte[] data)
    {
        using (MemoryStream stream = new MemoryStream(data))
        {
            using (BinaryReader reader = new BinaryReader(stream)) {
                this.Mode = (RequestKind)reader.ReadInt32();
            }
        }
    }
}
