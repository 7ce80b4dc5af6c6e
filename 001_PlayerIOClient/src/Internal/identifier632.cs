/*
 * Encodes and decodes a six-field response message in protobuf wire format and computes its
 * encoded length. Serialize and CalculateSize use the same presence rules, so the computed size
 * matches what Serialize emits: null strings, a null nested message and a false bool are left out.
 * Deserialize fills the properties from a reader. It rejects a known field that arrives with the
 * wrong wire type and passes over unknown fields. CalculateSize stores its result against the
 * sizeCacheId object, so repeated queries with that id are not recomputed.
 */
namespace PlayerIOClient.Internal {
    public abstract partial class ApiChannelBase {
        public partial class identifier632 : IProtobufMessage {
            public void Serialize(identifier1022 writer, object sizeCacheId) {
                if (identifier633 != null) {
                    writer.WriteTag(1, WireType.LengthDelimited);
                    writer.WriteString(identifier633);
                }
                if (identifier634 != null) {
                    writer.WriteTag(2, WireType.LengthDelimited);
                    writer.WriteString(identifier634);
                }
                if (identifier635) {
                    writer.WriteTag(3, WireType.Varint);
                    writer.WriteBool(identifier635);
                }
                if (identifier636 != null) {
                    writer.WriteTag(4, WireType.LengthDelimited);
                    writer.WriteString(identifier636);
                }
                if (identifier637 != null) {
                    writer.WriteTag(5, WireType.LengthDelimited);
                    writer.WriteString(identifier637);
                }
                if (identifier638 != null) {
                    writer.WriteTag(6, WireType.LengthDelimited);
                    writer.WriteMessage(identifier638, sizeCacheId);
                }
            }

            /// <summary>
            /// Reads until ReadHeader reports no further header. Properties are only assigned,
            /// never cleared. Fields missing from the stream keep whatever the instance already
            /// held, and a field that appears twice ends with its last value.
            /// </summary>
            public void Deserialize(identifier1020 reader) {
                int fieldNumber;
                WireType wireType;
                while (reader.ReadHeader(out fieldNumber, out wireType)) {
                    switch (fieldNumber) {
                    case 1:
                        if (wireType == WireType.LengthDelimited) {
                            identifier633 = reader.ReadString();
                        } else {
                            // A wire-type mismatch aborts the whole read with an exception
                            // carrying the field number and a label. Properties set in earlier
                            // iterations stay set.
                            throw new ProtobufException.InvalidProtobufStream(1, "Token");
                        }
                        break;
                    case 2:
                        if (wireType == WireType.LengthDelimited) {
                            identifier634 = reader.ReadString();
                        } else {
                            throw new ProtobufException.InvalidProtobufStream(2, "UserId");
                        }
                        break;
                    case 3:
                        if (wireType == WireType.Varint) {
                            identifier635 = reader.ReadBool();
                        } else {
                            throw new ProtobufException.InvalidProtobufStream(3, "ShowBranding");
                        }
                        break;
                    case 4:
                        if (wireType == WireType.LengthDelimited) {
                            identifier636 = reader.ReadString();
                        } else {
                            throw new ProtobufException.InvalidProtobufStream(4, "GameFSRedirectMap");
                        }
                        break;
                    case 5:
                        if (wireType == WireType.LengthDelimited) {
                            identifier637 = reader.ReadString();
                        } else {
                            throw new ProtobufException.InvalidProtobufStream(5, "PartnerId");
                        }
                        break;
                    case 6:
                        if (wireType == WireType.LengthDelimited) {
                            // Each occurrence builds a fresh identifier126, so a repeated field 6
                            // replaces the earlier nested message instead of merging into it.
                            identifier638 = reader.ReadMessage<ApiChannelBase.identifier126>(new ApiChannelBase.identifier126());
                        } else {
                            throw new ProtobufException.InvalidProtobufStream(6, "PlayerInsightState");
                        }
                        break;
                    default:
                        // Field numbers outside 1–6 are consumed according to their wire type and
                        // discarded without error.
                        reader.Skip(fieldNumber, wireType);
                        break;
                    }
                }
            }

            /// <summary>
            /// The cache test is reference equality on object. Passing the same sizeCacheId again
            /// returns the stored size even if properties changed in between, so a new id is needed
            /// after any change. The id is also passed to the nested message's size calculation.
            /// </summary>
            public int CalculateSize(object sizeCacheId) {
                if (cachedSizeId == sizeCacheId) {
                    return cachedSize;
                }
                int size = 0;
                if (identifier633 != null) {
                    size += identifier1021.GetTagSize(1) + identifier1021.GetStringSize(identifier633);
                }
                if (identifier634 != null) {
                    size += identifier1021.GetTagSize(2) + identifier1021.GetStringSize(identifier634);
                }
                if (identifier635) {
                    size += identifier1021.GetTagSize(3) + identifier1021.GetBoolSize(identifier635);
                }
                if (identifier636 != null) {
                    size += identifier1021.GetTagSize(4) + identifier1021.GetStringSize(identifier636);
                }
                if (identifier637 != null) {
                    size += identifier1021.GetTagSize(5) + identifier1021.GetStringSize(identifier637);
                }
                if (identifier638 != null) {
                    size += identifier1021.GetTagSize(6) + identifier1021.GetMessageSize(identifier638, sizeCacheId);
                }
                // The id and size are stored together only after the full sum, so an exception
                // during the sum leaves the previous cache entry in place.
                cachedSizeId = sizeCacheId;
                cachedSize = size;
                return size;
            }
        }
    }
}
