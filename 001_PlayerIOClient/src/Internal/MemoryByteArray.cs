/*
 * Collects written bytes in a growable in-memory stream that starts with 128 bytes of capacity. It
 * exposes the write position and the accumulated bytes as an array.
 */
using System;
using System.IO;
using System.Linq;
namespace PlayerIOClient.Internal
{
    class MemoryByteArray : ByteArray, IDisposable
    {
        MemoryStream stream;

        public override long Position
        {
            get { return this.stream.Position; }
        }

        /// <summary>
        /// Moving the position back makes later writes overwrite existing bytes instead of
        /// appending.
        /// </summary>
        public void SetPosition(int position)
        {
            this.stream.Position = position;
        }
        public MemoryByteArray() 
        {
            this.stream = new MemoryStream(128);
        }
        /// <summary>
        /// ToArray returns the whole stream content as a new array, whatever the current position.
        /// </summary>
        public byte[] GetBytes()
        {
            this.stream.Flush();
            return this.stream.ToArray();
        }

        public override void Write(byte value)
        {
            this.stream.WriteByte(value);
        }

        public override void Write(byte[] bytes, int offset, int count)
        {
            this.stream.Write(bytes, offset, count);
        }

        public void Dispose()
        {
            this.stream.Dispose();
        }
    }
}
