using System.Collections.Generic;

namespace PlayerIOClient.Internal
{
	/// <summary>Wire types as Messages.cs names them; the values are the ones on the wire.</summary>
	public enum BinaryFieldType
	{
		Varint = 0,
		Fixed64 = 1,
		LengthDelimited = 2,
		Fixed32 = 5
	}

	/// <summary>The message contract of Messages.cs: IProtobufMessage under its name there.</summary>
	public interface IMessage : IProtobufMessage { }

	/// <summary>Holds the exception Messages.cs throws for a field that arrived with the wrong wire type.</summary>
	public static class BinaryReader
	{
		public class UnexpectedFieldException : ProtobufException.InvalidProtobufStream
		{
			public UnexpectedFieldException(int fieldNumber, string fieldName) : base(fieldNumber, fieldName) { }
		}
	}

	/// <summary>WireConversion's dictionary conversion, into Messages' IdValuePair list.</summary>
	internal static class MessageHelper
	{
		public static List<Messages.IdValuePair> Convert(Dictionary<string, string> values)
		{
			return WireConversion.Convert<Messages.IdValuePair>(values);
		}
	}

	/// <summary>A channel like ApiChannelBase, whose Call its callers use (resolve 13, join room).</summary>
	public abstract partial class Messages : ApiChannelBase
	{
		/// <summary>A key/value argument: ManagementClient's KeyValue.</summary>
		public class IdValuePair : ManagementClient.KeyValue, IMessage { }

		/// <summary>The PlayerInsight state of a reply: ManagementClient's PlayerInsightState.</summary>
		public class PlayerInsightState : ManagementClient.PlayerInsightState, IMessage { }

		/// <summary>NamedArgumentsMessage's missing half: a name, its arguments and a flag, in the order its fields stand.</summary>
		public partial class NamedArgumentsMessage
		{
			public string Name { get { return _name; } set { _name = value; } }
			public List<IdValuePair> Arguments { get { return _arguments; } set { _arguments = value; } }
			public bool Flag { get { return _flag; } set { _flag = value; } }

			public void Serialize(identifier1022 writer, object sizeCacheId)
			{
				if (Name != null) { writer.WriteTag(1, WireType.LengthDelimited); writer.WriteString(Name); }
				if (Arguments != null) foreach (var x in Arguments) if (x != null) { writer.WriteTag(2, WireType.LengthDelimited); writer.WriteMessage(x, sizeCacheId); }
				if (Flag) { writer.WriteTag(3, WireType.Varint); writer.WriteBool(Flag); }
			}

			public void Deserialize(identifier1020 reader)
			{
				int fieldNumber;
				WireType wireType;
				while (reader.ReadHeader(out fieldNumber, out wireType))
				{
					switch (fieldNumber)
					{
						case 1: if (wireType == WireType.LengthDelimited) { Name = reader.ReadString(); } else { throw new ProtobufException.InvalidProtobufStream(1, "Name"); } break;
						case 2: if (wireType == WireType.LengthDelimited) { if (Arguments == null) Arguments = new List<IdValuePair>(); Arguments.Add(reader.ReadMessage(new IdValuePair())); } else { throw new ProtobufException.InvalidProtobufStream(2, "Arguments"); } break;
						case 3: if (wireType == WireType.Varint) { Flag = reader.ReadBool(); } else { throw new ProtobufException.InvalidProtobufStream(3, "Flag"); } break;
						default: reader.Skip(fieldNumber, wireType); break;
					}
				}
			}

			public int CalculateSize(object sizeCacheId)
			{
				if (cachedSizeId == sizeCacheId) return cachedSize;
				int size = 0;
				if (Name != null) size += identifier1021.GetTagSize(1) + identifier1021.GetStringSize(Name);
				if (Arguments != null) foreach (var x in Arguments) if (x != null) size += identifier1021.GetTagSize(2) + identifier1021.GetMessageSize(x, sizeCacheId);
				if (Flag) size += identifier1021.GetTagSize(3) + identifier1021.GetBoolSize(Flag);
				cachedSizeId = sizeCacheId;
				cachedSize = size;
				return size;
			}
		}
	}
}
