// The names ChannelContract's generated messages give the protocol-buffers codec of ProtobufWire.cs.
global using ProtoWireType = PlayerIOClient.Internal.WireType;
global using InvalidProtocolBufferException = PlayerIOClient.Internal.ProtobufException;

namespace PlayerIOClient.Internal
{
	/// <summary>A channel like ApiChannelBase, whose Call its achievement and state callers use (280-311).</summary>
	public abstract partial class ChannelContract : ApiChannelBase
	{
		/// <summary>The message contract of this channel's requests and replies.</summary>
		public interface ProtoObject : IProtobufMessage { }

		/// <summary>An achievement of a progress reply; nothing in the first commit reads its fields.</summary>
		public class ChannelAchievement : identifier1024, ProtoObject { }

		/// <summary>The player's state a load-state reply carries; nothing in the first commit reads its fields.</summary>
		public class CompleteChannelState : identifier1024, ProtoObject { }

		/// <summary>Arguments of the achievement progress call (280).</summary>
		public class GetAchievementProgressParams : ProtoObject
		{
			private object cachedSizeId;
			private int cachedSize;
			public string AchievementId { get; set; }
			public int ProgressDelta { get; set; }

			public void Serialize(identifier1022 writer, object sizeCacheId)
			{
				if (AchievementId != null) { writer.WriteTag(1, WireType.LengthDelimited); writer.WriteString(AchievementId); }
				if (ProgressDelta != 0) { writer.WriteTag(2, WireType.Varint); writer.WriteInt32(ProgressDelta); }
			}

			public void Deserialize(identifier1020 reader)
			{
				int fieldNumber;
				WireType wireType;
				while (reader.ReadHeader(out fieldNumber, out wireType))
				{
					switch (fieldNumber)
					{
						case 1: if (wireType == WireType.LengthDelimited) { AchievementId = reader.ReadString(); } else { throw new ProtobufException.InvalidProtobufStream(1, "AchievementId"); } break;
						case 2: if (wireType == WireType.Varint) { ProgressDelta = reader.ReadInt32(); } else { throw new ProtobufException.InvalidProtobufStream(2, "ProgressDelta"); } break;
						default: reader.Skip(fieldNumber, wireType); break;
					}
				}
			}

			public int CalculateSize(object sizeCacheId)
			{
				if (cachedSizeId == sizeCacheId) return cachedSize;
				int size = 0;
				if (AchievementId != null) size += identifier1021.GetTagSize(1) + identifier1021.GetStringSize(AchievementId);
				if (ProgressDelta != 0) size += identifier1021.GetTagSize(2) + identifier1021.GetInt32Size(ProgressDelta);
				cachedSizeId = sizeCacheId;
				cachedSize = size;
				return size;
			}
		}

		/// <summary>GetAchievementProgressOutput's missing half: the achievement and whether it was completed now, as its size counts them.</summary>
		public partial class GetAchievementProgressOutput
		{
			private object cachedSizeId;
			private int cachedSize;
			public ChannelAchievement Achievement { get; set; }
			public bool CompletedNow { get; set; }

			public void Serialize(ProtoWriter writer, object sizeCacheId)
			{
				if (Achievement != null) { writer.WriteTag(1, ProtoWireType.LengthDelimited); writer.WriteMessage(Achievement, sizeCacheId); }
				if (CompletedNow) { writer.WriteTag(2, ProtoWireType.Varint); writer.WriteBool(CompletedNow); }
			}

			public void Deserialize(ProtoReader reader)
			{
				int fieldId;
				ProtoWireType wireType;
				while (reader.ReadHeader(out fieldId, out wireType))
				{
					switch (fieldId)
					{
						case 1: if (wireType == ProtoWireType.LengthDelimited) { Achievement = reader.ReadMessage(new ChannelAchievement()); } else { throw new InvalidProtocolBufferException.IncorrectWireTypeForField(1, "Achievement"); } break;
						case 2: if (wireType == ProtoWireType.Varint) { CompletedNow = reader.ReadBool(); } else { throw new InvalidProtocolBufferException.IncorrectWireTypeForField(2, "CompletedNow"); } break;
						default: reader.Skip(fieldId, wireType); break;
					}
				}
			}
		}

		/// <summary>ChannelKeyValue's missing half: its value and wire form.</summary>
		public partial class ChannelKeyValue
		{
			public int Value { get { return _Value; } set { _Value = value; } }

			public void Serialize(ProtoWriter writer, object sizeCacheId)
			{
				if (Key != null) { writer.WriteTag(1, ProtoWireType.LengthDelimited); writer.WriteString(Key); }
				if (Value != 0) { writer.WriteTag(2, ProtoWireType.Varint); writer.WriteInt32(Value); }
			}

			public void Deserialize(ProtoReader reader)
			{
				int fieldId;
				ProtoWireType wireType;
				while (reader.ReadHeader(out fieldId, out wireType))
				{
					switch (fieldId)
					{
						case 1: if (wireType == ProtoWireType.LengthDelimited) { Key = reader.ReadString(); } else { throw new InvalidProtocolBufferException.IncorrectWireTypeForField(1, "Key"); } break;
						case 2: if (wireType == ProtoWireType.Varint) { Value = reader.ReadInt32(); } else { throw new InvalidProtocolBufferException.IncorrectWireTypeForField(2, "Value"); } break;
						default: reader.Skip(fieldId, wireType); break;
					}
				}
			}

			public int CalculateSize(object sizeCacheId)
			{
				if (cachedSizeId == sizeCacheId) return cachedSize;
				int num = 0;
				if (Key != null) num += 1 + ProtoWriter.GetStringSize(Key);
				if (Value != 0) num += 1 + ProtoWriter.GetInt32Size(Value);
				cachedSizeId = sizeCacheId;
				cachedSize = num;
				return num;
			}
		}
	}
}
