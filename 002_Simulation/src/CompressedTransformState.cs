/*
 * Packs an index and two rotation angles into a byte payload and restores them from one; Serialize
 * and Deserialize handle the same three fields in the same order, so a change to one side must be
 * matched on the other.
 */
using System.IO;

internal sealed class CompressedTransformState : SerializableData
{
    public int index;
    public float angleX;
    public float angleY;

    public override byte[] Serialize()
    {
        byte[] res = null;

        using (MemoryStream buffer = new MemoryStream())
        {
            using (BinaryWriter data = new BinaryWriter(buffer))
            {
                // The cast keeps only the low 8 bits, so an index outside 0 to 255 wraps; 300 is
                // stored as 44.
                data.Write((byte)index);
                data.Write(DataCompressor.CompressFloatAsByte(angleX, DataCompressor.CompressionType.MachineRotation));
                data.Write(DataCompressor.CompressFloatAsByte(angleY, DataCompressor.CompressionType.MachineRotation));
            }

            res = buffer.ToArray();
        }

        return res;
    }

    public override void Deserialize(byte[] decode)
    {
        using (MemoryStream buffer = new MemoryStream(decode))
        {
            using (BinaryReader data = new BinaryReader(buffer))
            {
                index = data.ReadByte();
                // Angles come back only as precisely as the MachineRotation byte compression keeps
                // them, not as the exact floats that were written.
                angleX = DataCompressor.DecompressFloatAsByte(data.ReadByte(), DataCompressor.CompressionType.MachineRotation);
                angleY = DataCompressor.DecompressFloatAsByte(data.ReadByte(), DataCompressor.CompressionType.MachineRotation);
            }
        }
    }

    public CompressedTransformState(int index, float angleX, float angleY)
    {
        this.index = index;
        this.angleX = angleX;
        this.angleY = angleY;
    }

    public CompressedTransformState(byte[] state) : base(state)
    {
    }
}
