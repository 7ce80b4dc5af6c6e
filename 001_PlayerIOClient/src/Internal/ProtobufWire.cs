// The codec's writer, reader and sizes stand in namespace PlayerIOClient under the names Messages.cs
// gives them; the generated ApiChannelBase messages name them identifier1022/1020/1021.
global using identifier1022 = PlayerIOClient.BinaryWriter;
global using identifier1020 = PlayerIOClient.BinaryReader;
global using identifier1021 = PlayerIOClient.BinarySizeCalculator;
using System;
using System.IO;
using System.Text;

namespace PlayerIOClient.Internal
{
	/// <summary>
	/// A protocol-buffers message as Protobuf.cs generates it: it writes its fields, reads them back,
	/// and knows its encoded size (cached per sizeCacheId, so one pass sizes nested messages once).
	/// </summary>
	public interface IProtobufMessage
	{
		void Serialize(identifier1022 writer, object sizeCacheId);
		void Deserialize(identifier1020 reader);
		int CalculateSize(object sizeCacheId);
	}

	/// <summary>Wire types of the protocol-buffers encoding; the values are the ones on the wire.</summary>
	public enum WireType
	{
		Varint = 0,
		Fixed64 = 1,
		LengthDelimited = 2,
		Fixed32 = 5
	}

	/// <summary>Scalar field types the generator knows.</summary>
	public enum ProtobufFieldType
	{
		Double, Float, Int32, Int64, UInt32, UInt64, SInt32, SInt64, Fixed32, Fixed64, SFixed32, SFixed64, Bool, String, Bytes
	}

	/// <summary>Field options the generator knows.</summary>
	public enum ProtobufFieldOption
	{
		Optional, Required, Repeated
	}

	/// <summary>
	/// A protocol-buffers encoding error; InvalidProtobufStream is a field that arrived with the wrong wire type.
	/// </summary>
	public class ProtobufException : Exception
	{
		public ProtobufException(string message) : base(message) { }

		public class InvalidProtobufStream : ProtobufException
		{
			public InvalidProtobufStream(int fieldNumber, string fieldName)
				: base("Invalid protobuf stream: field " + fieldNumber + " (" + fieldName + ") has an unexpected wire type") { }
		}

		/// <summary>InvalidProtobufStream under the name ProtocolDefinition's messages throw (through the ProtocolBufferException alias).</summary>
		public class UnexpectedType : InvalidProtobufStream
		{
			public UnexpectedType(int fieldNumber, string fieldName) : base(fieldNumber, fieldName) { }
		}

		/// <summary>InvalidProtobufStream under the name Internal/PlayerIO.cs's messages throw (through the CodedErrors alias).</summary>
		public class ReadingException : InvalidProtobufStream
		{
			public ReadingException(int fieldNumber, string fieldName) : base(fieldNumber, fieldName) { }
		}

		/// <summary>InvalidProtobufStream under the name Protocol's messages throw.</summary>
		public class InvalidWireType : InvalidProtobufStream
		{
			public InvalidWireType(int fieldNumber, string fieldName) : base(fieldNumber, fieldName) { }
		}

		/// <summary>InvalidProtobufStream under the name Service's messages throw (through the ProtocolBufferException alias).</summary>
		public class MissingField : InvalidProtobufStream
		{
			public MissingField(int fieldNumber, string fieldName) : base(fieldNumber, fieldName) { }
		}

		/// <summary>InvalidProtobufStream under the name ChannelContract's messages throw (through the InvalidProtocolBufferException alias).</summary>
		public class IncorrectWireTypeForField : InvalidProtobufStream
		{
			public IncorrectWireTypeForField(int fieldNumber, string fieldName) : base(fieldNumber, fieldName) { }
		}

		/// <summary>InvalidProtobufStream under the name Protocol.cs's messages throw (through the MessageException alias).</summary>
		public class InvalidDeserializationException : InvalidProtobufStream
		{
			public InvalidDeserializationException(int fieldNumber, string fieldName) : base(fieldNumber, fieldName) { }
		}

		/// <summary>InvalidProtobufStream under the name PlayerIOChannel's messages throw (through the ProtoErrors alias).</summary>
		public class UnexpectedWireTypeException : InvalidProtobufStream
		{
			public UnexpectedWireTypeException(int fieldNumber, string fieldName) : base(fieldNumber, fieldName) { }
		}
	}

	/// <summary>Reads and writes whole protocol-buffers messages on a stream.</summary>
	public static class Serializer
	{
		public static void Serialize(Stream stream, IProtobufMessage message)
		{
			message.Serialize(new identifier1022(stream), new object());
		}

		public static byte[] Serialize(IProtobufMessage message)
		{
			var stream = new MemoryStream();
			Serialize(stream, message);
			return stream.ToArray();
		}

		public static T Deserialize<T>(Stream stream) where T : IProtobufMessage, new()
		{
			T message = new T();
			message.Deserialize(new identifier1020(stream));
			return message;
		}
	}
}

namespace PlayerIOClient
{
	using PlayerIOClient.Internal;

	/// <summary>Writes protocol-buffers fields to a stream.</summary>
	public class BinaryWriter
	{
		// The sizes ChannelContract's messages ask the writer for (through the ProtoWriter alias): BinarySizeCalculator's.
		public static int GetMessageSize(IProtobufMessage message, object sizeCacheId) { return BinarySizeCalculator.GetMessageSize(message, sizeCacheId); }
		public static int GetStringSize(string value) { return BinarySizeCalculator.GetStringSize(value); }
		public static int GetBoolSize(bool value) { return BinarySizeCalculator.GetBoolSize(value); }
		public static int GetInt32Size(int value) { return BinarySizeCalculator.GetInt32Size(value); }

		private readonly Stream stream;

		public BinaryWriter(Stream stream) { this.stream = stream; }

		public void WriteTag(int fieldNumber, BinaryFieldType wireType) { WriteTag(fieldNumber, (WireType)wireType); }
		public void WriteTag(int fieldNumber, WireType wireType) { WriteVarint((ulong)(uint)((fieldNumber << 3) | (int)wireType)); }
		public void WriteString(string value) { WriteBytes(Encoding.UTF8.GetBytes(value)); }
		public void WriteBytes(byte[] value) { WriteVarint((ulong)value.Length); stream.Write(value, 0, value.Length); }
		public void WriteInt32(int value) { WriteVarint((ulong)(long)value); }
		public void WriteInt64(long value) { WriteVarint((ulong)value); }
		public void WriteUInt32(uint value) { WriteVarint(value); }
		public void WriteBool(bool value) { WriteVarint(value ? 1UL : 0UL); }
		public void WriteFloat(float value) { WriteLittleEndian(BitConverter.GetBytes(value)); }
		public void WriteDouble(double value) { WriteLittleEndian(BitConverter.GetBytes(value)); }

		public void WriteMessage(IProtobufMessage message, object sizeCacheId)
		{
			WriteVarint((ulong)message.CalculateSize(sizeCacheId));
			message.Serialize(this, sizeCacheId);
		}

		private void WriteLittleEndian(byte[] bytes)
		{
			if (!BitConverter.IsLittleEndian) Array.Reverse(bytes);
			stream.Write(bytes, 0, bytes.Length);
		}

		private void WriteVarint(ulong value)
		{
			while (value >= 0x80)
			{
				stream.WriteByte((byte)(value | 0x80));
				value >>= 7;
			}
			stream.WriteByte((byte)value);
		}
	}

	/// <summary>Reads protocol-buffers fields; a nested message reads up to its own length only.</summary>
	public class BinaryReader
	{
		private readonly byte[] data;
		private int position;
		private int limit;

		public BinaryReader(Stream stream)
		{
			var copy = new MemoryStream();
			stream.CopyTo(copy);
			data = copy.ToArray();
			limit = data.Length;
		}

		/// <summary>Reads the next field header; false at the end of the current message.</summary>
		public bool ReadHeader(out int fieldNumber, out BinaryFieldType wireType)
		{
			WireType type;
			bool read = ReadHeader(out fieldNumber, out type);
			wireType = (BinaryFieldType)type;
			return read;
		}

		public void Skip(int fieldNumber, BinaryFieldType wireType) { Skip(fieldNumber, (WireType)wireType); }

		public bool ReadHeader(out int fieldNumber, out WireType wireType)
		{
			if (position >= limit)
			{
				fieldNumber = 0;
				wireType = WireType.Varint;
				return false;
			}
			uint tag = (uint)ReadVarint();
			fieldNumber = (int)(tag >> 3);
			wireType = (WireType)(tag & 7);
			return true;
		}

		public void Skip(int fieldNumber, WireType wireType)
		{
			switch (wireType)
			{
				case WireType.Varint: ReadVarint(); break;
				case WireType.Fixed64: Take(8); break;
				case WireType.Fixed32: Take(4); break;
				case WireType.LengthDelimited: Take((int)ReadVarint()); break;
				default: throw new ProtobufException("Cannot skip field " + fieldNumber + " of wire type " + (int)wireType);
			}
		}

		public string ReadString() { return Encoding.UTF8.GetString(ReadBytes()); }
		public int ReadInt32() { return (int)ReadVarint(); }
		public long ReadInt64() { return (long)ReadVarint(); }
		public uint ReadUInt32() { return (uint)ReadVarint(); }
		public bool ReadBool() { return ReadVarint() != 0; }
		public float ReadFloat() { return BitConverter.ToSingle(TakeLittleEndian(4), 0); }
		public double ReadDouble() { return BitConverter.ToDouble(TakeLittleEndian(8), 0); }

		public byte[] ReadBytes()
		{
			int length = (int)ReadVarint();
			byte[] bytes = new byte[length];
			Array.Copy(data, Take(length), bytes, 0, length);
			return bytes;
		}

		public T ReadMessage<T>(T message) where T : IProtobufMessage
		{
			int length = (int)ReadVarint();
			int outerLimit = limit;
			limit = position + length;
			if (limit > outerLimit) throw new ProtobufException("Truncated protobuf message");
			message.Deserialize(this);
			position = limit;
			limit = outerLimit;
			return message;
		}

		private int Take(int count)
		{
			if (count < 0 || position + count > limit) throw new ProtobufException("Truncated protobuf stream");
			int start = position;
			position += count;
			return start;
		}

		private byte[] TakeLittleEndian(int count)
		{
			byte[] bytes = new byte[count];
			Array.Copy(data, Take(count), bytes, 0, count);
			if (!BitConverter.IsLittleEndian) Array.Reverse(bytes);
			return bytes;
		}

		private ulong ReadVarint()
		{
			ulong value = 0;
			for (int shift = 0; shift < 64; shift += 7)
			{
				byte b = data[Take(1)];
				value |= (ulong)(b & 0x7F) << shift;
				if (b < 0x80) return value;
			}
			throw new ProtobufException("Malformed varint");
		}
	}

	/// <summary>Encoded sizes of protocol-buffers fields, matching what BinaryWriter writes.</summary>
	public static class BinarySizeCalculator
	{
		/// <summary>InvalidProtobufStream under the name Channel's messages throw (through the ProtocolParser alias).</summary>
		public class WireTypeException : Internal.ProtobufException.InvalidProtobufStream
		{
			public WireTypeException(int fieldNumber, string fieldName) : base(fieldNumber, fieldName) { }
		}

		public static int GetTagSize(int fieldNumber) { return VarintSize((uint)(fieldNumber << 3)); }
		public static int GetStringSize(string value) { return LengthDelimitedSize(Encoding.UTF8.GetByteCount(value)); }
		public static int GetBytesSize(byte[] value) { return LengthDelimitedSize(value.Length); }
		public static int GetInt32Size(int value) { return value < 0 ? 10 : VarintSize((uint)value); }
		public static int GetInt64Size(long value) { return VarintSize((ulong)value); }
		public static int GetUInt32Size(uint value) { return VarintSize(value); }
		public static int GetBoolSize(bool value) { return 1; }
		public static int GetFloatSize(float value) { return 4; }
		public static int GetDoubleSize(double value) { return 8; }
		public static int GetMessageSize(IProtobufMessage message, object sizeCacheId) { return LengthDelimitedSize(message.CalculateSize(sizeCacheId)); }

		private static int LengthDelimitedSize(int length) { return VarintSize((uint)length) + length; }

		private static int VarintSize(ulong value)
		{
			int size = 1;
			while (value >= 0x80) { value >>= 7; size++; }
			return size;
		}
	}
}
