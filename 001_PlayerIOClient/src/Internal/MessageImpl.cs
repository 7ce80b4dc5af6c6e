using System;
using System.Collections.Generic;

namespace PlayerIOClient.Internal
{
	/// <summary>
	/// The Message that Message.Create builds: a type and the values in the order they were added.
	/// </summary>
	[Serializable]
	internal class MessageImpl : Message
	{
		private readonly string type;
		private readonly List<object> values = new List<object>();

		public MessageImpl(string type, params object[] parameters)
		{
			this.type = type;
			if (parameters != null) Add(parameters);
		}

		public override string Type { get { return type; } }
		public override uint Count { get { return (uint)values.Count; } }
		public override object this[uint index] { get { return values[(int)index]; } }

		public override object[] ToArray() { return values.ToArray(); }

		private T Get<T>(uint index)
		{
			if (index >= Count) throw new IndexOutOfRangeException("Message has no value at index " + index + " (count " + Count + ")");
			object value = values[(int)index];
			if (!(value is T)) throw new InvalidCastException("Value " + index + " of message '" + type + "' is " + (value == null ? "null" : value.GetType().Name) + ", not " + typeof(T).Name);
			return (T)value;
		}

		public override string GetString(uint index) { return Get<string>(index); }
		public override byte[] GetByteArray(uint index) { return Get<byte[]>(index); }
		public override bool GetBoolean(uint index) { return Get<bool>(index); }
		public override double GetDouble(uint index) { return Get<double>(index); }
		public override float GetFloat(uint index) { return Get<float>(index); }
		public override int GetInteger(uint index) { return Get<int>(index); }
		public override int GetInt(uint index) { return GetInteger(index); }
		public override uint GetUInt(uint index) { return Get<uint>(index); }
		public override uint GetUnsignedInteger(uint index) { return GetUInt(index); }
		public override long GetLong(uint index) { return Get<long>(index); }
		public override ulong GetULong(uint index) { return Get<ulong>(index); }
		public override ulong GetUnsignedLong(uint index) { return GetULong(index); }

		public override void Add(string value) { values.Add(value); }
		public override void Add(int value) { values.Add(value); }
		public override void Add(uint value) { values.Add(value); }
		public override void Add(long value) { values.Add(value); }
		public override void Add(ulong value) { values.Add(value); }
		public override void Add(byte[] value) { values.Add(value); }
		public override void Add(float value) { values.Add(value); }
		public override void Add(double value) { values.Add(value); }
		public override void Add(bool value) { values.Add(value); }

		public override void Add(params object[] parameters)
		{
			foreach (object value in parameters)
			{
				if (value is string || value is int || value is uint || value is long || value is ulong || value is byte[] || value is float || value is double || value is bool)
					values.Add(value);
				else
					throw new ArgumentException("Message values can only be string, int, uint, long, ulong, byte[], float, double or bool, not " + (value == null ? "null" : value.GetType().Name));
			}
		}

		public override string ToString()
		{
			return "msg.Type = " + type + ", " + values.Count + " values";
		}
	}
}
