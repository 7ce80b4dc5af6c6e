/*
 * Represents a protobuf message with no fields. Serialize writes nothing, Deserialize consumes and
 * discards every field it meets, and CalculateSize yields 0, cached against the sizeCacheId like
 * the other messages.
 */
namespace PlayerIOClient.Internal {
    public abstract partial class ApiChannelBase {
        public class identifier640 : IProtobufMessage {
            public void Serialize(identifier1022 writer, object sizeCacheId) {
            }

            public void Deserialize(identifier1020 reader) {
                int fieldNumber;
                WireType wireType;
                // Skipping instead of failing lets any incoming field pass without error.
                while (reader.ReadHeader(out fieldNumber, out wireType)) {
                    reader.Skip(fieldNumber, wireType);
                }
            }

            object cachedSizeId;
            int cachedSize;
            public int CalculateSize(object sizeCacheId) {
                if (cachedSizeId == sizeCacheId) {
                    return cachedSize;
                }
                int size = 0;
                cachedSizeId = sizeCacheId;
                cachedSize = size;
                return size;
            }
        }
    }
}
