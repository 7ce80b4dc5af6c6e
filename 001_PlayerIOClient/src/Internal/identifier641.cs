/*
 * Carries a byte array under tag 1 and a string under tag 2, with protobuf encode, decode and size
 * routines that share the same presence rules. A null value is neither written nor counted, but an
 * empty one is. Deserialize rejects either known tag when it arrives with a wire type other than
 * length-delimited, and skips all other tags.
 */
namespace PlayerIOClient.Internal {
    public abstract partial class ApiChannelBase {
        public class identifier641 : IProtobufMessage {
            public byte[] identifier642 {
                get { return publicKey; }
                set { publicKey = value; }
            }

            byte[] publicKey;
            public string identifier643 {
                get { return nonce; }
                set { nonce = value; }
            }

            string nonce;
            /// <summary>
            /// Tag 1 is written before tag 2, the same order CalculateSize sums them in.
            /// </summary>
            public void Serialize(identifier1022 writer, object sizeCacheId) {
                if (identifier642 != null) {
                    writer.WriteTag(1, WireType.LengthDelimited);
                    writer.WriteBytes(identifier642);
                }
                if (identifier643 != null) {
                    writer.WriteTag(2, WireType.LengthDelimited);
                    writer.WriteString(identifier643);
                }
            }

            /// <summary>
            /// Assignment overwrites, so a repeated tag keeps its last value. Tags absent from the
            /// stream leave the current property untouched.
            /// </summary>
            public void Deserialize(identifier1020 reader) {
                int fieldNumber;
                WireType wireType;
                while (reader.ReadHeader(out fieldNumber, out wireType)) {
                    switch (fieldNumber) {
                    case 1:
                        if (wireType == WireType.LengthDelimited) {
                            identifier642 = reader.ReadBytes();
                        } else {
                            throw new ProtobufException.InvalidProtobufStream(1, "PublicKey");
                        }
                        break;
                    case 2:
                        if (wireType == WireType.LengthDelimited) {
                            identifier643 = reader.ReadString();
                        } else {
                            throw new ProtobufException.InvalidProtobufStream(2, "Nonce");
                        }
                        break;
                    default:
                        reader.Skip(fieldNumber, wireType);
                        break;
                    }
                }
            }

            object cachedSizeId;
            int cachedSize;
            /// <summary>
            /// Returns the stored size whenever the same sizeCacheId object is passed again,
            /// regardless of later changes to identifier642 or identifier643. A different id
            /// recomputes the size and replaces the cache.
            /// </summary>
            public int CalculateSize(object sizeCacheId) {
                if (cachedSizeId == sizeCacheId) {
                    return cachedSize;
                }
                int size = 0;
                if (identifier642 != null) {
                    size += identifier1021.GetTagSize(1) + identifier1021.GetBytesSize(identifier642);
                }
                if (identifier643 != null) {
                    size += identifier1021.GetTagSize(2) + identifier1021.GetStringSize(identifier643);
                }
                cachedSizeId = sizeCacheId;
                cachedSize = size;
                return size;
            }
        }
    }
}
