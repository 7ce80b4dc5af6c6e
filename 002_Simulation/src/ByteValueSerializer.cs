/// <summary>
/// Serializes one integer as a single byte and reads it back: Serialize writes only the low eight
/// bits of byteValue, and Deserialize reads the first byte of the array into byteValue.
/// </summary>
internal sealed class ByteValueSerializer : SerializableData {
    public int byteValue;

    public ByteValueSerializer(byte[] a) : base(a) {
    }

    public ByteValueSerializer(int a) {
        byteValue = a;
    }

    public override byte[] Serialize() {
        using (var stream = new System.IO.MemoryStream()) {
            using (var writer = new System.IO.BinaryWriter(stream)) {
                // The cast drops the higher bits, so 300 is written as 44 and -1 as 255.
                writer.Write((byte)byteValue);
                return stream.ToArray();
            }
        }
    }

    public override void Deserialize(byte[] a) {
        using (var stream = new System.IO.MemoryStream(a)) {
            using (var reader = new System.IO.BinaryReader(stream)) {
                // The value read back always lies in 0 to 255.
                byteValue = reader.ReadByte();
            }
        }
    }
}
