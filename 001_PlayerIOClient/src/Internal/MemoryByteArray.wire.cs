namespace PlayerIOClient.Internal
{
	/// <summary>A growing buffer of bytes written in order (MemoryByteArray keeps one in memory).</summary>
	abstract class ByteArray
	{
		public abstract long Position { get; }

		public abstract void Write(byte value);

		public abstract void Write(byte[] bytes, int offset, int count);
	}
}
