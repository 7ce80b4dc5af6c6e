/*
 * Converts a position, a rotation and a shot index to a byte array and back. Serialize compresses
 * the vector and quaternion with DataCompressor's machine settings, then writes their components
 * followed by one byte. Deserialize reads the same values in the same order and decompresses them,
 * so both methods must change together.
 */
using System.IO;
using UnityEngine;

internal sealed class PositionRotationMessage : SerializableData
{
    public Vector3 Position;
    public Quaternion Rotation;
    public int ShotIndex;

    public PositionRotationMessage(byte[] array) : base(array)
    {
    }

    public PositionRotationMessage(Vector3 position, Quaternion rotation, int shotIndex)
    {
        Position = position;
        Rotation = rotation;
        ShotIndex = shotIndex;
    }


    public override byte[] Serialize()
    {
        MemoryStream memoryStream = new MemoryStream();
        byte[] buffer;

        // The writer is disposed inside the memory stream's using block, and ToArray is taken
        // before either is disposed.
        using (memoryStream)
        {
            BinaryWriter writer = new BinaryWriter(memoryStream);
            using (writer)
            {
                DataCompressor.V3Compressed position = DataCompressor.CompressVector3(Position, DataCompressor.CompressionType.MachinePosition);
                DataCompressor.Q3Compressed rotation = DataCompressor.CompressQuaternion(Rotation, DataCompressor.CompressionType.MachineRotation);
                writer.Write(position.x);
                writer.Write(position.y);
                writer.Write(position.z);
                // Only three rotation components are written; DecompressQuaternion rebuilds the
                // rotation from them.
                writer.Write(rotation.x);
                writer.Write(rotation.y);
                writer.Write(rotation.z);
                // The cast keeps only the low 8 bits, so a shot index must stay within 0 to 255;
                // for example, 300 reads back as 44.
                writer.Write((byte)ShotIndex);

                buffer = memoryStream.ToArray();
            }
        }
        return buffer;
    }

    public override void Deserialize(byte[] data)
    {
        MemoryStream memoryStream = new MemoryStream(data);
        using (memoryStream)
        {
            BinaryReader reader = new BinaryReader(memoryStream);
            using (reader)
            {
                DataCompressor.V3Compressed position = default(DataCompressor.V3Compressed);
                DataCompressor.Q3Compressed rotation = default(DataCompressor.Q3Compressed);
                // Six Int16 reads and then a byte: the order and widths must match what Serialize
                // writes, or every later field is misread.
                position.x = reader.ReadInt16();
                position.y = reader.ReadInt16();
                position.z = reader.ReadInt16();
                rotation.x = reader.ReadInt16();
                rotation.y = reader.ReadInt16();
                rotation.z = reader.ReadInt16();
                Position = DataCompressor.DecompressVector3(position, DataCompressor.CompressionType.MachinePosition);
                Rotation = DataCompressor.DecompressQuaternion(rotation, DataCompressor.CompressionType.MachineRotation);
                ShotIndex = reader.ReadByte();
            }
        }
    }
}
