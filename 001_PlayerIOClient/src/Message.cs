/*
 * Declares the abstract contract for a typed message: a type string plus an ordered list of
 * values, read by uint index and appended with Add overloads. Create is the only concrete member,
 * and it returns a MessageImpl built from the given type and parameters.
 */
using System;
using PlayerIOClient.Internal;

namespace PlayerIOClient
{
	/// <summary>
	/// Represents an message instance
	/// </summary>
	[Serializable]
	public abstract class Message
	{
		public abstract string Type { get; }
		public abstract uint Count { get; }
		public abstract object this[uint index] { get; }
		public abstract object[] ToArray();
		public abstract string GetString(uint index);
		public abstract byte[] GetByteArray(uint index);
		public abstract bool GetBoolean(uint index);
		public abstract double GetDouble(uint index);
		public abstract float GetFloat(uint index);
		public abstract int GetInteger(uint index);
		/// <summary>
		/// GetInteger and GetInt are declared side by side with the same signature, as are GetUInt
		/// with GetUnsignedInteger and GetULong with GetUnsignedLong.
		/// </summary>
		public abstract int GetInt(uint index);
		public abstract uint GetUInt(uint index);
		public abstract uint GetUnsignedInteger(uint index);
		public abstract long GetLong(uint index);
		public abstract ulong GetULong(uint index);
		public abstract ulong GetUnsignedLong(uint index);
		public abstract void Add(string value);
		public abstract void Add(int value);
		public abstract void Add(uint value);
		public abstract void Add(long value);
		public abstract void Add(ulong value);
		public abstract void Add(byte[] value);
		public abstract void Add(float value);
		public abstract void Add(double value);
		public abstract void Add(bool value);
		/// <summary>
		/// Takes any number of values in one call; which types it accepts depends on the
		/// implementing class.
		/// </summary>
		public abstract void Add(params object[] parameters);
		
		/// <summary>
		/// Creates a new message
		/// </summary>
		/// <param name="type">The message type</param>
		/// <param name="parameters">The message parameters</param>
		/// <returns>A newly created message</returns>
		public static Message Create(string type, params object[] parameters)
		{
			return new MessageImpl(type, parameters);
		}
	}
}
