// The names ProtocolDefinition's and Protocol's generated messages give the protocol-buffers codec
// of ProtobufWire.cs: the same writer, reader, sizes, wire types and exception.
global using Datatype = PlayerIOClient.Internal.WireType;
global using CodedOutput = PlayerIOClient.BinaryWriter;
global using CodedInput = PlayerIOClient.BinaryReader;
global using CodedSize = PlayerIOClient.BinarySizeCalculator;
global using ProtocolBufferException = PlayerIOClient.Internal.ProtobufException;
global using Wire = PlayerIOClient.Internal.BinaryFieldType;
global using CodedFormatWriter = PlayerIOClient.BinaryWriter;
global using CodedFormatReader = PlayerIOClient.BinaryReader;
global using CodedFormatSize = PlayerIOClient.BinarySizeCalculator;
global using MessageWriter = PlayerIOClient.BinaryWriter;
global using MessageReader = PlayerIOClient.BinaryReader;
global using Base128Type = PlayerIOClient.Internal.WireType;
global using MessageException = PlayerIOClient.Internal.ProtobufException;

using System.Collections.Generic;

namespace PlayerIOClient.Internal
{
	/// <summary>A channel like ApiChannelBase, whose Call its callers use (session stats 510, BigDB saves).</summary>
	public abstract partial class Protocol : ApiChannelBase
	{
		/// <summary>The message contract of this channel's requests and replies.</summary>
		public interface Message : IProtobufMessage { }

		/// <summary>A stored object (key, version, properties): ApiChannelBase's identifier249.</summary>
		public class BigDBObject : identifier249, Message { }
		/// <summary>A named property: ApiChannelBase's identifier228.</summary>
		public class ObjectProperty : identifier228, Message { }
		/// <summary>A table and keys: ApiChannelBase's identifier258.</summary>
		public class BigDBObjectId : identifier258, Message { }
		/// <summary>A typed value: ApiChannelBase's identifier231.</summary>
		public class ValueObject : identifier231, Message { }
	}

	/// <summary>
	/// A channel like ApiChannelBase, whose Call its callers use (captcha 415, initialize connection
	/// 418, Steam connect 421).
	/// </summary>
	public abstract partial class ProtocolDefinition : ApiChannelBase
	{
		/// <summary>The message contract of this channel's requests and replies.</summary>
		public interface Message : IProtobufMessage { }

		/// <summary>A client info key/value: ManagementClient's KeyValue.</summary>
		public class ClientInfoPair : ManagementClient.KeyValue, Message { }

		/// <summary>The PlayerInsight state of a reply: ManagementClient's PlayerInsightState.</summary>
		public class PlayerInsightState : ManagementClient.PlayerInsightState, Message { }

		/// <summary>WireConversion's dictionary conversion, into this channel's ClientInfoPair list.</summary>
		internal static class ConversionUtils
		{
			public static List<ClientInfoPair> Convert(Dictionary<string, string> values)
			{
				return WireConversion.Convert<ClientInfoPair>(values);
			}
		}

		/// <summary>SteamConnectOutput's wire half (Steam connect's reply, method 421).</summary>
		public partial class SteamConnectOutput
		{
			public void Serialize(identifier1022 writer, object sizeCacheId)
			{
				if (Token != null) { writer.WriteTag(1, WireType.LengthDelimited); writer.WriteString(Token); }
				if (UserId != null) { writer.WriteTag(2, WireType.LengthDelimited); writer.WriteString(UserId); }
				if (ShowBranding) { writer.WriteTag(3, WireType.Varint); writer.WriteBool(ShowBranding); }
				if (GameFSRedirectMap != null) { writer.WriteTag(4, WireType.LengthDelimited); writer.WriteString(GameFSRedirectMap); }
				if (PartnerId != null) { writer.WriteTag(5, WireType.LengthDelimited); writer.WriteString(PartnerId); }
				if (PlayerInsightState != null) { writer.WriteTag(6, WireType.LengthDelimited); writer.WriteMessage(PlayerInsightState, sizeCacheId); }
			}

			public void Deserialize(identifier1020 reader)
			{
				int fieldNumber;
				WireType wireType;
				while (reader.ReadHeader(out fieldNumber, out wireType))
				{
					switch (fieldNumber)
					{
						case 1: if (wireType == WireType.LengthDelimited) { Token = reader.ReadString(); } else { throw new ProtobufException.InvalidProtobufStream(1, "Token"); } break;
						case 2: if (wireType == WireType.LengthDelimited) { UserId = reader.ReadString(); } else { throw new ProtobufException.InvalidProtobufStream(2, "UserId"); } break;
						case 3: if (wireType == WireType.Varint) { ShowBranding = reader.ReadBool(); } else { throw new ProtobufException.InvalidProtobufStream(3, "ShowBranding"); } break;
						case 4: if (wireType == WireType.LengthDelimited) { GameFSRedirectMap = reader.ReadString(); } else { throw new ProtobufException.InvalidProtobufStream(4, "GameFSRedirectMap"); } break;
						case 5: if (wireType == WireType.LengthDelimited) { PartnerId = reader.ReadString(); } else { throw new ProtobufException.InvalidProtobufStream(5, "PartnerId"); } break;
						case 6: if (wireType == WireType.LengthDelimited) { PlayerInsightState = reader.ReadMessage(new PlayerInsightState()); } else { throw new ProtobufException.InvalidProtobufStream(6, "PlayerInsightState"); } break;
						default: reader.Skip(fieldNumber, wireType); break;
					}
				}
			}

			public int CalculateSize(object sizeCacheId)
			{
				if (cachedSizeId == sizeCacheId) return cachedSize;
				int size = 0;
				if (Token != null) size += identifier1021.GetTagSize(1) + identifier1021.GetStringSize(Token);
				if (UserId != null) size += identifier1021.GetTagSize(2) + identifier1021.GetStringSize(UserId);
				if (ShowBranding) size += identifier1021.GetTagSize(3) + identifier1021.GetBoolSize(ShowBranding);
				if (GameFSRedirectMap != null) size += identifier1021.GetTagSize(4) + identifier1021.GetStringSize(GameFSRedirectMap);
				if (PartnerId != null) size += identifier1021.GetTagSize(5) + identifier1021.GetStringSize(PartnerId);
				if (PlayerInsightState != null) size += identifier1021.GetTagSize(6) + identifier1021.GetMessageSize(PlayerInsightState, sizeCacheId);
				cachedSizeId = sizeCacheId;
				cachedSize = size;
				return size;
			}
		}
	}
}
