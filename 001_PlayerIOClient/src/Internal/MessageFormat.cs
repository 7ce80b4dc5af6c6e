/*
 * Defines how a byte range is decoded into messages for a handler.
 */
namespace PlayerIOClient.Internal
{
    abstract class MessageFormat
    {
        public abstract void Deserialize(byte[] bytes, int start, int count, EntityMessageHandler messageHandler);

    }
}
