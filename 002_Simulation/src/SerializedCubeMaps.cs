/*
 * Carries three count tables keyed by small ints and converts them to and from a compact binary
 * layout. Serialize writes the primary, secondary and total maps in that order, and Deserialize
 * reads them back in the same order, replacing whatever maps were held before.
 */
using System;
using System.Collections.Generic;
using System.IO;

sealed class SerializedCubeMaps : SerializableData
{
    Dictionary<int, Dictionary<uint, uint>> primaryCounts;

    Dictionary<int, Dictionary<uint, uint>> secondaryCounts;

    Dictionary<int, uint> totalCounts;

    public SerializedCubeMaps(Dictionary<int, Dictionary<uint, uint>> primaryCounts, Dictionary<int, Dictionary<uint, uint>> secondaryCounts, Dictionary<int, uint> totalCounts)
    {
        SetPrimaryCounts(primaryCounts);
        SetSecondaryCounts(secondaryCounts);
        SetTotalCounts(totalCounts);
    }

    public SerializedCubeMaps(byte[] content) : base(content) { }

    public Dictionary<int, Dictionary<uint, uint>>  GetPrimaryCounts()
    {
        return primaryCounts;
    }

    void SetPrimaryCounts(Dictionary<int, Dictionary<uint, uint>> value)
    {
        primaryCounts = value;
    }

    public Dictionary<int, Dictionary<uint, uint>>  GetSecondaryCounts()
    {
        return secondaryCounts;
    }

    void SetSecondaryCounts(Dictionary<int, Dictionary<uint, uint>> value)
    {
        secondaryCounts = value;
    }

    public Dictionary<int, uint> GetTotalCounts()
    {
        return totalCounts;
    }

    void SetTotalCounts(Dictionary<int, uint> value)
    {
        totalCounts = value;
    }

    public override byte[]  Serialize()
    {
        using (var ms = new MemoryStream())
        {
            using (var writer = new BinaryWriter(ms))
            {
                // Each nested map is laid out as a byte entry count, then per entry a byte key, an
                // Int32 inner count and that many UInt32 key/value pairs, little-endian as
                // BinaryWriter writes them. Convert.ToByte throws OverflowException for outer
                // counts or keys outside 0 to 255. Example: {2: {10: 5}} becomes 01, 02, 01 00 00
                // 00, 0A 00 00 00, 05 00 00 00, which is 14 bytes.
                writer.Write  (Convert.ToByte(GetPrimaryCounts().Count));

                foreach (var val in GetPrimaryCounts())
                {
                    writer.Write  (Convert.ToByte(val.Key));
                    writer.Write       (val.Value.Keys.Count);

                    foreach (var dict in val.Value)
                    {
                        writer.Write(dict.Key);
                        writer.Write(dict.Value);
                    }
                }

                writer.Write  (Convert.ToByte(GetSecondaryCounts().Count));

                foreach (var val in GetSecondaryCounts())
                {
                    writer.Write    (Convert.ToByte(val.Key));
                    writer.Write         (val.Value.Keys.Count);

                    foreach (var dict in val.Value)
                    {
                        writer.Write(dict.Key);
                        writer.Write(dict.Value);
                    }
                }

                // Totals use a byte count, then a byte key and a UInt32 value per entry, so each
                // entry takes five bytes.
                writer.Write  (Convert.ToByte(GetTotalCounts().Count));

                foreach (var val in GetTotalCounts())
                {
                    writer.Write  (Convert.ToByte(val.Key));
                    writer.Write        (val.Value);
                }

                return ms.ToArray();
            }
        }
    }

    public override void    Deserialize(byte[] dataStream)
    {
        // Fresh maps replace the old ones before any reading, so a stream that ends early leaves
        // them partly filled and throws EndOfStreamException. A duplicate key in the stream makes
        // Add throw ArgumentException.
        SetPrimaryCounts(new Dictionary<int, Dictionary<uint, uint>>());
        SetSecondaryCounts(new Dictionary<int, Dictionary<uint, uint>>());
        SetTotalCounts(new Dictionary<int, uint>());

        using (var ms = new MemoryStream(dataStream))
        {
            using (var reader = new BinaryReader(ms))
            {
                int dataSize = Convert.ToInt32(reader.ReadByte());

                for (int i = 0; i < dataSize; ++i)
                {
                    // Keys come back in the range 0 to 255 because they were written as single
                    // bytes.
                    int  key = Convert.ToInt32(reader.ReadByte());
                    var dict    = new Dictionary<uint, uint>();
                    GetPrimaryCounts().Add(key, dict);

                    int  dataValSize = reader.ReadInt32();

                    for (int j = 0; j < dataValSize; ++j)
                    {
                        uint    dictKey = reader.ReadUInt32();
                        uint    dictValue = reader.ReadUInt32();

                        dict.Add(dictKey, dictValue);
                    }
                }

                dataSize                        = Convert.ToInt32(reader.ReadByte());

                for (int i = 0; i < dataSize; ++i)
                {
                    int  key    = Convert.ToInt32(reader.ReadByte());
                    var dict        = new Dictionary<uint, uint>();
                    GetSecondaryCounts().Add(key, dict);

                    int  dataValSize = reader.ReadInt32();

                    for (int j = 0; j < dataValSize; ++j)
                    {
                        uint    dictKey     = reader.ReadUInt32();
                        uint    dictValue       = reader.ReadUInt32();

                        dict.Add(dictKey, dictValue);
                    }
                }


                dataSize    = Convert.ToInt32(reader.ReadByte());
                for (int i = 0; i < dataSize; ++i)
                {
                    int  key    = Convert.ToInt32(reader.ReadByte());
                    uint value      = reader.ReadUInt32();

                    GetTotalCounts().Add(key, value);
                }
            }
        }
    }
}
