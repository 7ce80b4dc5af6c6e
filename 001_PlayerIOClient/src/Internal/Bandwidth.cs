/*
 * Receives notice of sent and received traffic and of the connection closing.
 */
namespace PlayerIOClient.Internal
{
    abstract class Bandwidth
    {
        public abstract void Sent(int bytes, int messages);

        public abstract void Received(int bytes, int messages);

        public abstract void Closed();
    }
}
