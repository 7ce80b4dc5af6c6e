/*
 * Defines two network records, each of which puts six compressed position components in front of
 * its base record's bytes. Serialize writes the six values, then the base record's length as a
 * 32-bit integer, then the base bytes. Deserialize reads the same fields in the same order and
 * hands exactly that many bytes back to the base class. Writer and reader must stay in step field
 * for field, since nothing in the stream marks which value is which.
 */
using System;
using System.IO;
using System.Collections.Generic;
using UnityEngine;

// For positions and vectors we use DataCompressor to intelligently pack
// values into 16 bit rather than a full 32 bit float. The data packets use
// the BinaryWriter and BinaryReader classes for packing data.

internal sealed class MovingPointRecord : RecordBase
{
    /// <summary>
    /// Public fields rather than properties, because Deserialize assigns their x, y and z in place,
    /// which a Vector3 property would not allow.
    /// </summary>
    public Vector3 StartPosition;
    public Vector3 EndPosition;

    /// <summary>
    /// The shared arguments go to RecordBase; only the two positions are kept here.
    /// </summary>
    public MovingPointRecord(
        Vector3 startPosition, Vector3 endPosition,
        Vector3 targetPosition, int originFace, Byte3 gridPosition,
        List<ObjectConnection> connectionPoints,
        float spawnTime
    )
    : base(
        originFace, targetPosition,
        gridPosition, connectionPoints, spawnTime
    )
    {
        this.StartPosition = startPosition;
        this.EndPosition = endPosition;
    }

    /// <summary>
    /// The body is empty, so restoring fields from the bytes rests entirely on the base
    /// constructor.
    /// </summary>
    public MovingPointRecord(Byte[] inStream) : base(inStream)
    {
    }

    public override Byte[] Serialize()
    {
        var stream = new MemoryStream();
        using (var w = new BinaryWriter(stream))
        {
            // Each component is written as a 16-bit value, so the six together take 12 bytes and
            // are read back with ReadInt16.
            w.Write(DataCompressor.CompressFloat(
                StartPosition.x,
                DataCompressor.CompressionType.MachinePosition
            ));
            w.Write(DataCompressor.CompressFloat(
                StartPosition.y,
                DataCompressor.CompressionType.MachinePosition
            ));
            w.Write(DataCompressor.CompressFloat(
                StartPosition.z,
                DataCompressor.CompressionType.MachinePosition
            ));

            w.Write(DataCompressor.CompressFloat(
                EndPosition.x,
                DataCompressor.CompressionType.MachinePosition
            ));
            w.Write(DataCompressor.CompressFloat(
                EndPosition.y,
                DataCompressor.CompressionType.MachinePosition
            ));
            w.Write(DataCompressor.CompressFloat(
                EndPosition.z,
                DataCompressor.CompressionType.MachinePosition
            ));

            // The length prefix lets Deserialize take exactly the base record's bytes; with a
            // 20-byte base the whole record is 12 + 4 + 20 = 36 bytes.
            Byte[] baseSerialised = base.Serialize();
            w.Write(baseSerialised.Length);
            w.Write(baseSerialised);

            // ToArray is taken inside the using block, before disposing the writer closes the
            // stream.
            return stream.ToArray();
        }
    }

    public override void Deserialize(Byte[] inStream)
    {
        var stream = new MemoryStream(inStream);
        using (var r = new BinaryReader(stream))
        {
            // Fields are read back in the order Serialize wrote them: start x, y, z, then end x,
            // y, z.
            StartPosition.x = DataCompressor.DecompressFloat(
                r.ReadInt16(),
                DataCompressor.CompressionType.MachinePosition
            );
            StartPosition.y = DataCompressor.DecompressFloat(
                r.ReadInt16(),
                DataCompressor.CompressionType.MachinePosition
            );
            StartPosition.z = DataCompressor.DecompressFloat(
                r.ReadInt16(),
                DataCompressor.CompressionType.MachinePosition
            );

            EndPosition.x = DataCompressor.DecompressFloat(
                r.ReadInt16(),
                DataCompressor.CompressionType.MachinePosition
            );
            EndPosition.y = DataCompressor.DecompressFloat(
                r.ReadInt16(),
                DataCompressor.CompressionType.MachinePosition
            );
            EndPosition.z = DataCompressor.DecompressFloat(
                r.ReadInt16(),
                DataCompressor.CompressionType.MachinePosition
            );

            // Reads the 32-bit length written by Serialize and passes exactly that many following
            // bytes to the base class.
            int baseLength = r.ReadInt32();
            Byte[] baseSerialised = r.ReadBytes(baseLength);
            base.Deserialize(baseSerialised);
        }
    }
}

/// <summary>
/// Same layout as MovingPointRecord, with Position and Offset in place of the start and end points
/// and BlockRecordBase as the inner record.
/// </summary>
internal sealed class MovingBlockRecord : BlockRecordBase
{
    public Vector3 Position;
    public Vector3 Offset;

    /// <summary>
    /// Everything except the position and offset passes through to BlockRecordBase.
    /// </summary>
    public MovingBlockRecord(
        Vector3 position, Vector3 offset,
        Byte3 gridPosition,
        int originFace, bool originalBlock,
        bool addFirstUpdate,
        Vector3 targetPosition, int cubeType,
        Byte3 previousGridPosition,
        List<ObjectConnection> connectionPoints,
        List<ObjectConnection> originConnectionPoints,
        float spawnTime)
        : base(gridPosition, originFace, originalBlock,
            addFirstUpdate, targetPosition, cubeType,
            previousGridPosition, connectionPoints,
            originConnectionPoints, spawnTime)
    {
        this.Position = position;
        this.Offset = offset;
    }
        
    public MovingBlockRecord(Byte[] inStream) : base(inStream)
    {
    }


    public override Byte[] Serialize()
    {
        var stream = new MemoryStream();
        using (var w = new BinaryWriter(stream))
        {
            // Position and then Offset, each as three 16-bit compressed components; Deserialize
            // must read them in this order.
            w.Write(DataCompressor.CompressFloat(
                Position.x,
                DataCompressor.CompressionType.MachinePosition
            ));
            w.Write(DataCompressor.CompressFloat(
                Position.y,
                DataCompressor.CompressionType.MachinePosition
            ));
            w.Write(DataCompressor.CompressFloat(
                Position.z,
                DataCompressor.CompressionType.MachinePosition
            ));

            w.Write(DataCompressor.CompressFloat(
                Offset.x,
                DataCompressor.CompressionType.MachinePosition
            ));
            w.Write(DataCompressor.CompressFloat(
                Offset.y,
                DataCompressor.CompressionType.MachinePosition
            ));
            w.Write(DataCompressor.CompressFloat(
                Offset.z,
                DataCompressor.CompressionType.MachinePosition
            ));

            // The base bytes follow a 32-bit length so the reader can take exactly that span.
            Byte[] baseSerialised = base.Serialize();
            w.Write(baseSerialised.Length);
            w.Write(baseSerialised);
            return stream.ToArray();
        }
    }

    public override void Deserialize(Byte[] inStream)
    {
        var stream = new MemoryStream(inStream);
        using (var r = new BinaryReader(stream))
        {
            // Mirrors Serialize: 12 bytes of components, then the length-prefixed base bytes.
            Position.x = DataCompressor.DecompressFloat(
                r.ReadInt16(),
                DataCompressor.CompressionType.MachinePosition
            );
            Position.y = DataCompressor.DecompressFloat(
                r.ReadInt16(),
                DataCompressor.CompressionType.MachinePosition
            );
            Position.z = DataCompressor.DecompressFloat(
                r.ReadInt16(),
                DataCompressor.CompressionType.MachinePosition
            );

            Offset.x = DataCompressor.DecompressFloat(
                r.ReadInt16(),
                DataCompressor.CompressionType.MachinePosition
            );
            Offset.y = DataCompressor.DecompressFloat(
                r.ReadInt16(),
                DataCompressor.CompressionType.MachinePosition
            );
            Offset.z = DataCompressor.DecompressFloat(
                r.ReadInt16(),
                DataCompressor.CompressionType.MachinePosition
            );

            int baseLength = r.ReadInt32();
            Byte[] baseSerialised = r.ReadBytes(baseLength);
            base.Deserialize(baseSerialised);
        }
    }
}
