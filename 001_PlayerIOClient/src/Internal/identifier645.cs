/*
 * Encodes, decodes and sizes a protobuf message made of six strings, one bool, a repeated int32
 * list and six uints, under tags 1–5 and 10–18. Serialize and CalculateSize walk the properties in
 * the same order with the same presence rules, so the computed length matches the bytes emitted; a
 * change to one must be mirrored in the other. Deserialize accepts the same tags and enforces each
 * field's wire type. It appends port values to a list it creates on demand and skips everything
 * else. CalculateSize caches its result against the sizeCacheId object.
 */
using System;
using System.Collections.Generic;

namespace PlayerIOClient.Internal {
    public abstract partial class ApiChannelBase {
        public class identifier645 : IProtobufMessage {
            public string identifier646 {
                get { return clusterAccessKey; }
                set { clusterAccessKey = value; }
            }

            string clusterAccessKey;
            /// <summary>
            /// false is the absent state. It is never written, and a stream without tag 2 leaves
            /// the current value as it was.
            /// </summary>
            public bool identifier647 {
                get { return isDevelopmentServer; }
                set { isDevelopmentServer = value; }
            }

            bool isDevelopmentServer;
            /// <summary>
            /// The setter stores the list reference as given. Deserialize appends to whatever list
            /// is held, so a list the caller supplies is extended in place. A null list is replaced
            /// by a new one on the first port read.
            /// </summary>
            public List<int> identifier648 {
                get { return ports; }
                set { ports = value; }
            }

            List<int> ports;
            public string identifier649 {
                get { return machineName; }
                set { machineName = value; }
            }

            string machineName;
            public string identifier650 {
                get { return version; }
                set { version = value; }
            }

            string version;
            public string identifier651 {
                get { return machineId; }
                set { machineId = value; }
            }

            string machineId;
            public string identifier652 {
                get { return os; }
                set { os = value; }
            }

            string os;
            public string identifier653 {
                get { return cpu; }
                set { cpu = value; }
            }

            string cpu;
            /// <summary>
            /// Each uint property treats 0 as absent on the wire, so the receiver cannot tell 0
            /// from unset.
            /// </summary>
            public uint identifier654 {
                get { return cpuCores; }
                set { cpuCores = value; }
            }

            uint cpuCores;
            public uint identifier655 {
                get { return cpuLogicalCores; }
                set { cpuLogicalCores = value; }
            }

            uint cpuLogicalCores;
            public uint identifier656 {
                get { return cpuAddressWidth; }
                set { cpuAddressWidth = value; }
            }

            uint cpuAddressWidth;
            public uint identifier657 {
                get { return cpuMaxClockSpeed; }
                set { cpuMaxClockSpeed = value; }
            }

            uint cpuMaxClockSpeed;
            public uint identifier658 {
                get { return ramMegabytes; }
                set { ramMegabytes = value; }
            }

            uint ramMegabytes;
            public uint identifier659 {
                get { return ramSpeed; }
                set { ramSpeed = value; }
            }

            uint ramSpeed;
            /// <summary>
            /// Properties are emitted in ascending tag order, 1–5 then 10–18. Null strings, a false
            /// bool, a null or empty port list and zero uints are skipped.
            /// </summary>
            public void Serialize(identifier1022 writer, object sizeCacheId) {
                if (identifier646 != null) {
                    writer.WriteTag(1, WireType.LengthDelimited);
                    writer.WriteString(identifier646);
                }
                if (identifier647) {
                    writer.WriteTag(2, WireType.Varint);
                    writer.WriteBool(identifier647);
                }
                // Ports are written unpacked: each element gets its own tag-3 varint key. Unlike
                // the scalar uints, a port of 0 is still written, because only the list itself is
                // checked for presence. For example, [80, 0] yields two records.
                if (identifier648 != null && identifier648.Count > 0) {
                    foreach (var element in identifier648) {
                        writer.WriteTag(3, WireType.Varint);
                        writer.WriteInt32(element);
                    }
                }
                if (identifier649 != null) {
                    writer.WriteTag(4, WireType.LengthDelimited);
                    writer.WriteString(identifier649);
                }
                if (identifier650 != null) {
                    writer.WriteTag(5, WireType.LengthDelimited);
                    writer.WriteString(identifier650);
                }
                // Numbering jumps from 5 to 10. Tags 6–9 are never written here, and when received
                // they fall to the default skip in Deserialize.
                if (identifier651 != null) {
                    writer.WriteTag(10, WireType.LengthDelimited);
                    writer.WriteString(identifier651);
                }
                if (identifier652 != null) {
                    writer.WriteTag(11, WireType.LengthDelimited);
                    writer.WriteString(identifier652);
                }
                if (identifier653 != null) {
                    writer.WriteTag(12, WireType.LengthDelimited);
                    writer.WriteString(identifier653);
                }
                // Tags 13–18 follow one pattern: a varint key and WriteUInt32, only for nonzero
                // values. A receiver that reads none of them sees all six as 0.
                if (identifier654 != 0u) {
                    writer.WriteTag(13, WireType.Varint);
                    writer.WriteUInt32(identifier654);
                }
                if (identifier655 != 0u) {
                    writer.WriteTag(14, WireType.Varint);
                    writer.WriteUInt32(identifier655);
                }
                if (identifier656 != 0u) {
                    writer.WriteTag(15, WireType.Varint);
                    writer.WriteUInt32(identifier656);
                }
                if (identifier657 != 0u) {
                    writer.WriteTag(16, WireType.Varint);
                    writer.WriteUInt32(identifier657);
                }
                if (identifier658 != 0u) {
                    writer.WriteTag(17, WireType.Varint);
                    writer.WriteUInt32(identifier658);
                }
                if (identifier659 != 0u) {
                    writer.WriteTag(18, WireType.Varint);
                    writer.WriteUInt32(identifier659);
                }
            }

            /// <summary>
            /// Loops until ReadHeader reports no further header. Scalars are assigned, so a
            /// repeated tag keeps its last value, while tag-3 values accumulate. Fields absent from
            /// the stream keep their earlier values, so reusing an instance mixes old and new data.
            /// </summary>
            public void Deserialize(identifier1020 reader) {
                int fieldNumber;
                WireType wireType;
                while (reader.ReadHeader(out fieldNumber, out wireType)) {
                    switch (fieldNumber) {
                    case 1:
                        if (wireType == WireType.LengthDelimited) {
                            identifier646 = reader.ReadString();
                        } else {
                            // Any wire-type mismatch throws with the field number and a label.
                            // Fields decoded earlier in the loop stay assigned.
                            throw new ProtobufException.InvalidProtobufStream(1, "ClusterAccessKey");
                        }
                        break;
                    case 2:
                        if (wireType == WireType.Varint) {
                            identifier647 = reader.ReadBool();
                        } else {
                            throw new ProtobufException.InvalidProtobufStream(2, "IsDevelopmentServer");
                        }
                        break;
                    case 3:
                        // Only the unpacked varint form is accepted for ports. A packed,
                        // length-delimited tag 3 counts as a wire-type error and aborts the read.
                        if (wireType == WireType.Varint) {
                            // The list is created only when a port arrives, so a fresh instance
                            // that receives no tag-3 records keeps the property null rather than
                            // empty.
                            if (identifier648 == null) {
                                identifier648 = new List<int>();
                            }
                            // Values are appended in stream order, which keeps the order Serialize
                            // wrote them in.
                            identifier648.Add(reader.ReadInt32());
                        } else {
                            throw new ProtobufException.InvalidProtobufStream(3, "Ports");
                        }
                        break;
                    case 4:
                        if (wireType == WireType.LengthDelimited) {
                            identifier649 = reader.ReadString();
                        } else {
                            throw new ProtobufException.InvalidProtobufStream(4, "MachineName");
                        }
                        break;
                    case 5:
                        if (wireType == WireType.LengthDelimited) {
                            identifier650 = reader.ReadString();
                        } else {
                            throw new ProtobufException.InvalidProtobufStream(5, "Version");
                        }
                        break;
                    case 10:
                        if (wireType == WireType.LengthDelimited) {
                            identifier651 = reader.ReadString();
                        } else {
                            throw new ProtobufException.InvalidProtobufStream(10, "MachineId");
                        }
                        break;
                    case 11:
                        if (wireType == WireType.LengthDelimited) {
                            identifier652 = reader.ReadString();
                        } else {
                            throw new ProtobufException.InvalidProtobufStream(11, "os");
                        }
                        break;
                    case 12:
                        if (wireType == WireType.LengthDelimited) {
                            identifier653 = reader.ReadString();
                        } else {
                            throw new ProtobufException.InvalidProtobufStream(12, "cpu");
                        }
                        break;
                    case 13:
                        if (wireType == WireType.Varint) {
                            // ReadUInt32 is used for tags 13–18, matching the WriteUInt32 calls in
                            // Serialize.
                            identifier654 = reader.ReadUInt32();
                        } else {
                            throw new ProtobufException.InvalidProtobufStream(13, "cpuCores");
                        }
                        break;
                    case 14:
                        if (wireType == WireType.Varint) {
                            identifier655 = reader.ReadUInt32();
                        } else {
                            throw new ProtobufException.InvalidProtobufStream(14, "cpuLogicalCores");
                        }
                        break;
                    case 15:
                        if (wireType == WireType.Varint) {
                            identifier656 = reader.ReadUInt32();
                        } else {
                            throw new ProtobufException.InvalidProtobufStream(15, "cpuAddressWidth");
                        }
                        break;
                    case 16:
                        if (wireType == WireType.Varint) {
                            identifier657 = reader.ReadUInt32();
                        } else {
                            throw new ProtobufException.InvalidProtobufStream(16, "cpuMaxClockSpeed");
                        }
                        break;
                    case 17:
                        if (wireType == WireType.Varint) {
                            identifier658 = reader.ReadUInt32();
                        } else {
                            throw new ProtobufException.InvalidProtobufStream(17, "ramMegabytes");
                        }
                        break;
                    case 18:
                        if (wireType == WireType.Varint) {
                            identifier659 = reader.ReadUInt32();
                        } else {
                            throw new ProtobufException.InvalidProtobufStream(18, "ramSpeed");
                        }
                        break;
                    // Unknown tags, including 6–9, are consumed by wire type and ignored.
                    default:
                        reader.Skip(fieldNumber, wireType);
                        break;
                    }
                }
            }

            object cachedSizeId;
            int cachedSize;
            /// <summary>
            /// The cache hit is a reference comparison on object. The same sizeCacheId returns the
            /// stored total even if properties changed since, so changes must come before a new id
            /// is used.
            /// </summary>
            public int CalculateSize(object sizeCacheId) {
                if (cachedSizeId == sizeCacheId) {
                    return cachedSize;
                }
                int size = 0;
                // Each branch here mirrors a branch in Serialize. A condition that differs between
                // the two makes the computed length disagree with the bytes written.
                if (identifier646 != null) {
                    size += identifier1021.GetTagSize(1) + identifier1021.GetStringSize(identifier646);
                }
                if (identifier647) {
                    size += identifier1021.GetTagSize(2) + identifier1021.GetBoolSize(identifier647);
                }
                // Each port adds its own key plus its varint length. For [80, 443] under standard
                // protobuf encoding: 80 takes a 1-byte key and 1 value byte, and 443 takes a
                // 1-byte key and 2 value bytes because it exceeds 127. The total is 5.
                if (identifier648 != null && identifier648.Count > 0) {
                    foreach (var element in identifier648) {
                        size += identifier1021.GetTagSize(3) + identifier1021.GetInt32Size(element);
                    }
                }
                if (identifier649 != null) {
                    size += identifier1021.GetTagSize(4) + identifier1021.GetStringSize(identifier649);
                }
                if (identifier650 != null) {
                    size += identifier1021.GetTagSize(5) + identifier1021.GetStringSize(identifier650);
                }
                // Tags 10–12 still fit a one-byte key under protobuf encoding, since (12 << 3) | 2
                // = 98, which is below 128.
                if (identifier651 != null) {
                    size += identifier1021.GetTagSize(10) + identifier1021.GetStringSize(identifier651);
                }
                if (identifier652 != null) {
                    size += identifier1021.GetTagSize(11) + identifier1021.GetStringSize(identifier652);
                }
                if (identifier653 != null) {
                    size += identifier1021.GetTagSize(12) + identifier1021.GetStringSize(identifier653);
                }
                if (identifier654 != 0u) {
                    size += identifier1021.GetTagSize(13) + identifier1021.GetUInt32Size(identifier654);
                }
                if (identifier655 != 0u) {
                    size += identifier1021.GetTagSize(14) + identifier1021.GetUInt32Size(identifier655);
                }
                if (identifier656 != 0u) {
                    size += identifier1021.GetTagSize(15) + identifier1021.GetUInt32Size(identifier656);
                }
                if (identifier657 != 0u) {
                    // From tag 16 the key needs two bytes under protobuf varint encoding, because
                    // 16 << 3 = 128 no longer fits in seven bits. So identifier657 = 3000 adds 2
                    // key bytes plus 2 value bytes, 4 in all.
                    size += identifier1021.GetTagSize(16) + identifier1021.GetUInt32Size(identifier657);
                }
                if (identifier658 != 0u) {
                    size += identifier1021.GetTagSize(17) + identifier1021.GetUInt32Size(identifier658);
                }
                if (identifier659 != 0u) {
                    size += identifier1021.GetTagSize(18) + identifier1021.GetUInt32Size(identifier659);
                }
                // The id and total are stored together after the sum completes.
                cachedSizeId = sizeCacheId;
                cachedSize = size;
                return size;
            }
        }
    }
}
