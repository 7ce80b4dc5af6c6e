/*
 * Binary form of one player's state: owner, state, label, health, position, rotation and a map of
 * item counts. Serialize writes the fields in a fixed order, with position and rotation packed by
 * DataCompressor. Deserialize reads them back in the same order, so the two methods must change
 * together.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

internal sealed class PlayerSnapshot : SerializableData
{
    public int ownerId;
    public int stateId;
    public Dictionary<uint, int> itemCounts = new Dictionary<uint, int>();
    
    public Vector3 position;

    public Quaternion rotation;

    public string label;

    public int health;

    /// <summary>
    /// In C#, field initializers run before the base(data) call, so itemCounts already exists if
    /// the base constructor reads data into it.
    /// </summary>
    public PlayerSnapshot(byte[] data) : base(data)
    {
    }

    public PlayerSnapshot(Dictionary<uint, int> counts, int owner, int state, Vector3 snapshotPosition, Quaternion snapshotRotation, string snapshotLabel, int snapshotHealth)
    {
        // Stores the caller's dictionary reference, so later changes to it show up in Serialize.
        this.itemCounts = counts;
        this.ownerId = owner;
        this.stateId = state;
        this.label = snapshotLabel;
        this.health = snapshotHealth;
        this.position = snapshotPosition;
        this.rotation = snapshotRotation;
    }

    public override byte[] Serialize()
    {
        byte[] result;
        using (MemoryStream memoryStream = new MemoryStream())
        {
            using (BinaryWriter binaryWriter = new BinaryWriter(memoryStream))
            {
                // Each id is written as one byte, keeping only its low 8 bits: an ownerId of 300
                // is sent as 44 and read back as 44.
                binaryWriter.Write((byte)this.ownerId);
                binaryWriter.Write((byte)this.stateId);
                // BinaryWriter writes the string with a length prefix and throws on a null label.
                binaryWriter.Write(this.label);
                binaryWriter.Write(this.health);
                DataCompressor.V3Compressed v3Compressed = DataCompressor.CompressVector3(this.position, DataCompressor.CompressionType.MachinePosition);
                // Deserialize reads each component as Int16, so the compressed fields must stay
                // 16-bit for the layout to line up.
                binaryWriter.Write(v3Compressed.x);
                binaryWriter.Write(v3Compressed.y);
                binaryWriter.Write(v3Compressed.z);
                DataCompressor.Q3Compressed q3Compressed = DataCompressor.CompressQuaternion(this.rotation, DataCompressor.CompressionType.MachineRotation);
                binaryWriter.Write(q3Compressed.x);
                binaryWriter.Write(q3Compressed.y);
                binaryWriter.Write(q3Compressed.z);
                // The count comes before the pairs; each pair is a UInt32 key followed by an Int32
                // value.
                binaryWriter.Write(this.itemCounts.Count);
                foreach (KeyValuePair<uint, int> current in this.itemCounts)
                {
                    binaryWriter.Write(current.Key);
                    binaryWriter.Write(current.Value);
                }
                result = memoryStream.ToArray();
            }
        }
        return result;
    }

    public override void Deserialize(byte[] data)
    {
        using (MemoryStream memoryStream = new MemoryStream(data))
        {
            using (BinaryReader binaryReader = new BinaryReader(memoryStream))
            {
                this.ownerId = (int)binaryReader.ReadByte();
                this.stateId = (int)binaryReader.ReadByte();
                this.label = binaryReader.ReadString();
                this.health = binaryReader.ReadInt32();
                DataCompressor.V3Compressed v3Compressed = new DataCompressor.V3Compressed
                {
                    x = binaryReader.ReadInt16(),
                    y = binaryReader.ReadInt16(),
                    z = binaryReader.ReadInt16()
                };
                this.position = DataCompressor.DecompressVector3(v3Compressed, DataCompressor.CompressionType.MachinePosition);
                DataCompressor.Q3Compressed q3Compressed = new DataCompressor.Q3Compressed
                {
                    x = binaryReader.ReadInt16(),
                    y = binaryReader.ReadInt16(),
                    z = binaryReader.ReadInt16()
                };
                this.rotation = DataCompressor.DecompressQuaternion(q3Compressed, DataCompressor.CompressionType.MachineRotation);
                int num = binaryReader.ReadInt32();
                for (int i = 0; i < num; i++)
                {
                    uint key = binaryReader.ReadUInt32();
                    int value = binaryReader.ReadInt32();
                    // Add throws on a key that is already present, including one left over from
                    // earlier contents of the dictionary.
                    this.itemCounts.Add(key, value);
                }
            }
        }
    }
}
