// The protocol-buffers names ApiChannel's generated messages use, in the namespace they name
// (PlayerIOClient.Generic): thin forms of the ProtobufWire codec, so the same bytes go out.
namespace PlayerIOClient.Generic
{
	public enum WireType
	{
		Varint = 0,
		Fixed64 = 1,
		LengthDelimited = 2,
		Fixed32 = 5
	}

	/// <summary>ApiChannel's message contract; it is the client's message contract through these forms of the codec.</summary>
	public interface Message : Internal.IProtobufMessage
	{
		void Serialize(ICodedOutputStream writer, object sizeCacheId);
		void Deserialize(CodedInputStream reader);

		void Internal.IProtobufMessage.Serialize(BinaryWriter writer, object sizeCacheId) { Serialize(new CodedOutputStream(writer), sizeCacheId); }
		void Internal.IProtobufMessage.Deserialize(BinaryReader reader) { Deserialize(new CodedInputStream(reader)); }
	}

	public interface ICodedOutputStream
	{
		void WriteTag(int fieldNumber, WireType wireType);
		void WriteString(string value);
		void WriteInt32(int value);
		void WriteUInt32(uint value);
		void WriteInt64(long value);
		void WriteBool(bool value);
		void WriteMessage(Message message, object sizeCacheId);
	}

	public class CodedOutputStream : ICodedOutputStream
	{
		private readonly BinaryWriter writer;

		public CodedOutputStream(BinaryWriter writer) { this.writer = writer; }

		public void WriteTag(int fieldNumber, WireType wireType) { writer.WriteTag(fieldNumber, (Internal.WireType)wireType); }
		public void WriteString(string value) { writer.WriteString(value); }
		public void WriteInt32(int value) { writer.WriteInt32(value); }
		public void WriteUInt32(uint value) { writer.WriteUInt32(value); }
		public void WriteInt64(long value) { writer.WriteInt64(value); }
		public void WriteBool(bool value) { writer.WriteBool(value); }
		public void WriteMessage(Message message, object sizeCacheId) { writer.WriteMessage(message, sizeCacheId); }

		public static int GetTagSize(int fieldNumber) { return BinarySizeCalculator.GetTagSize(fieldNumber); }
		public static int GetStringSize(string value) { return BinarySizeCalculator.GetStringSize(value); }
		public static int GetInt32Size(int value) { return BinarySizeCalculator.GetInt32Size(value); }
		public static int GetUInt32Size(uint value) { return BinarySizeCalculator.GetUInt32Size(value); }
		public static int GetInt64Size(long value) { return BinarySizeCalculator.GetInt64Size(value); }
		public static int GetBoolSize(bool value) { return BinarySizeCalculator.GetBoolSize(value); }
		public static int GetMessageSize(Message message, object sizeCacheId) { return BinarySizeCalculator.GetMessageSize(message, sizeCacheId); }
	}

	public class CodedInputStream
	{
		private readonly BinaryReader reader;

		public CodedInputStream(BinaryReader reader) { this.reader = reader; }

		public bool ReadHeader(out int fieldNumber, out WireType wireType)
		{
			Internal.WireType type;
			bool read = reader.ReadHeader(out fieldNumber, out type);
			wireType = (WireType)type;
			return read;
		}

		public void Skip(int fieldNumber, WireType wireType) { reader.Skip(fieldNumber, (Internal.WireType)wireType); }
		public string ReadString() { return reader.ReadString(); }
		public int ReadInt32() { return reader.ReadInt32(); }
		public uint ReadUInt32() { return reader.ReadUInt32(); }
		public long ReadInt64() { return reader.ReadInt64(); }
		public bool ReadBool() { return reader.ReadBool(); }
		public T ReadMessage<T>(T message) where T : Message { return reader.ReadMessage(message); }
	}

	public class InvalidProtocolBufferException : Internal.ProtobufException
	{
		public InvalidProtocolBufferException(string message) : base(message) { }

		/// <summary>A field that arrived with the wrong wire type: InvalidProtobufStream.</summary>
		public class InvalidWireTypeException : InvalidProtobufStream
		{
			public InvalidWireTypeException(int fieldNumber, string fieldName) : base(fieldNumber, fieldName) { }
		}
	}
}

namespace PlayerIOClient.Internal
{
	using System.Collections.Generic;

	/// <summary>A channel like ApiChannelBase, whose Call its achievement and request callers use (247, 271-280).</summary>
	public abstract partial class ApiChannel : ApiChannelBase
	{
		/// <summary>DeleteRequestsCaller's missing half: the channel, the request ids and the conversion its CallAsync uses.</summary>
		public abstract partial class DeleteRequestsCaller<T>
		{
			public ApiChannel Channel;
			public List<string> RequestIds;
			private bool inUse;
			private Callback<T> onSuccess;

			public abstract T Convert(DeleteRequestsResponse output);
		}

		/// <summary>Arguments of the delete-requests call (247): the ids of the requests to delete.</summary>
		public class DeleteRequestsRequest : Generic.Message
		{
			private object cachedSizeId;
			private int cachedSize;
			public List<string> requestIds { get; set; }

			public void Serialize(Generic.ICodedOutputStream writer, object sizeCacheId)
			{
				if (requestIds != null) foreach (var id in requestIds) if (id != null) { writer.WriteTag(1, Generic.WireType.LengthDelimited); writer.WriteString(id); }
			}

			public void Deserialize(Generic.CodedInputStream reader)
			{
				int tag;
				Generic.WireType wireType;
				while (reader.ReadHeader(out tag, out wireType))
				{
					if (tag != 1) { reader.Skip(tag, wireType); continue; }
					if (wireType != Generic.WireType.LengthDelimited) throw new Generic.InvalidProtocolBufferException.InvalidWireTypeException(1, "RequestIds");
					if (requestIds == null) requestIds = new List<string>();
					requestIds.Add(reader.ReadString());
				}
			}

			public int CalculateSize(object sizeCacheId)
			{
				if (cachedSizeId == sizeCacheId) return cachedSize;
				int size = 0;
				if (requestIds != null) foreach (var id in requestIds) if (id != null) size += Generic.CodedOutputStream.GetTagSize(1) + Generic.CodedOutputStream.GetStringSize(id);
				cachedSizeId = sizeCacheId;
				cachedSize = size;
				return size;
			}
		}

		/// <summary>Reply of the delete-requests call (247): no fields.</summary>
		public class DeleteRequestsResponse : Generic.Message
		{
			public void Serialize(Generic.ICodedOutputStream writer, object sizeCacheId) { }

			public void Deserialize(Generic.CodedInputStream reader)
			{
				int tag;
				Generic.WireType wireType;
				while (reader.ReadHeader(out tag, out wireType)) reader.Skip(tag, wireType);
			}

			public int CalculateSize(object sizeCacheId) { return 0; }
		}

		/// <summary>AddProgressResponse's missing half: its size, as Serialize writes it.</summary>
		public partial class AddProgressResponse
		{
			public int CalculateSize(object sizeCacheId)
			{
				if (cachedSizeId == sizeCacheId) return cachedSize;
				int size = 0;
				if (achievement != null) size += Generic.CodedOutputStream.GetTagSize(1) + Generic.CodedOutputStream.GetMessageSize(achievement, sizeCacheId);
				if (completedNow) size += Generic.CodedOutputStream.GetTagSize(2) + Generic.CodedOutputStream.GetBoolSize(completedNow);
				cachedSizeId = sizeCacheId;
				cachedSize = size;
				return size;
			}
		}
	}
}
