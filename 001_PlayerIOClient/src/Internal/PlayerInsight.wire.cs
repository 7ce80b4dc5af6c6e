using System.Collections.Generic;

namespace PlayerIOClient.Internal
{
	/// <summary>The Player Insight messages ServerEndpoint names (methods 301, 304, 307, 311; 314's are identifier532/535).</summary>
	public abstract partial class ApiChannelBase
	{
		/// <summary>Player Insight refresh (301): no arguments.</summary>
		public class identifier511 : identifier1024 { }

		/// <summary>Player Insight refresh (301): the player's state.</summary>
		public class identifier512 : IProtobufMessage
		{
			private object cachedSizeId;
			private int cachedSize;
			public identifier126 identifier513 { get; set; }

			public void Serialize(identifier1022 writer, object sizeCacheId)
			{
				if (identifier513 != null) { writer.WriteTag(1, WireType.LengthDelimited); writer.WriteMessage(identifier513, sizeCacheId); }
			}

			public void Deserialize(identifier1020 reader)
			{
				int fieldNumber;
				WireType wireType;
				while (reader.ReadHeader(out fieldNumber, out wireType))
				{
					switch (fieldNumber)
					{
						case 1: if (wireType == WireType.LengthDelimited) { identifier513 = reader.ReadMessage(new identifier126()); } else { throw new ProtobufException.InvalidProtobufStream(1, "State"); } break;
						default: reader.Skip(fieldNumber, wireType); break;
					}
				}
			}

			public int CalculateSize(object sizeCacheId)
			{
				if (cachedSizeId == sizeCacheId) return cachedSize;
				int size = 0;
				if (identifier513 != null) size += identifier1021.GetTagSize(1) + identifier1021.GetMessageSize(identifier513, sizeCacheId);
				cachedSizeId = sizeCacheId;
				cachedSize = size;
				return size;
			}
		}

		/// <summary>Player Insight set segments (304): the segments to set.</summary>
		public class identifier515 : IProtobufMessage
		{
			private object cachedSizeId;
			private int cachedSize;
			public List<string> identifier516 { get; set; }

			public void Serialize(identifier1022 writer, object sizeCacheId)
			{
				if (identifier516 != null) foreach (var x in identifier516) if (x != null) { writer.WriteTag(1, WireType.LengthDelimited); writer.WriteString(x); }
			}

			public void Deserialize(identifier1020 reader)
			{
				int fieldNumber;
				WireType wireType;
				while (reader.ReadHeader(out fieldNumber, out wireType))
				{
					switch (fieldNumber)
					{
						case 1: if (wireType == WireType.LengthDelimited) { if (identifier516 == null) identifier516 = new List<string>(); identifier516.Add(reader.ReadString()); } else { throw new ProtobufException.InvalidProtobufStream(1, "Segments"); } break;
						default: reader.Skip(fieldNumber, wireType); break;
					}
				}
			}

			public int CalculateSize(object sizeCacheId)
			{
				if (cachedSizeId == sizeCacheId) return cachedSize;
				int size = 0;
				if (identifier516 != null) foreach (var x in identifier516) if (x != null) size += identifier1021.GetTagSize(1) + identifier1021.GetStringSize(x);
				cachedSizeId = sizeCacheId;
				cachedSize = size;
				return size;
			}
		}

		/// <summary>Player Insight set segments (304): the player's state after the change.</summary>
		public class identifier517 : IProtobufMessage
		{
			private object cachedSizeId;
			private int cachedSize;
			public identifier126 identifier518 { get; set; }

			public void Serialize(identifier1022 writer, object sizeCacheId)
			{
				if (identifier518 != null) { writer.WriteTag(1, WireType.LengthDelimited); writer.WriteMessage(identifier518, sizeCacheId); }
			}

			public void Deserialize(identifier1020 reader)
			{
				int fieldNumber;
				WireType wireType;
				while (reader.ReadHeader(out fieldNumber, out wireType))
				{
					switch (fieldNumber)
					{
						case 1: if (wireType == WireType.LengthDelimited) { identifier518 = reader.ReadMessage(new identifier126()); } else { throw new ProtobufException.InvalidProtobufStream(1, "State"); } break;
						default: reader.Skip(fieldNumber, wireType); break;
					}
				}
			}

			public int CalculateSize(object sizeCacheId)
			{
				if (cachedSizeId == sizeCacheId) return cachedSize;
				int size = 0;
				if (identifier518 != null) size += identifier1021.GetTagSize(1) + identifier1021.GetMessageSize(identifier518, sizeCacheId);
				cachedSizeId = sizeCacheId;
				cachedSize = size;
				return size;
			}
		}

		/// <summary>Player Insight track invited by (307): who invited the player, and through which channel.</summary>
		public class identifier520 : IProtobufMessage
		{
			private object cachedSizeId;
			private int cachedSize;
			public string identifier521 { get; set; }
			public string identifier522 { get; set; }

			public void Serialize(identifier1022 writer, object sizeCacheId)
			{
				if (identifier521 != null) { writer.WriteTag(1, WireType.LengthDelimited); writer.WriteString(identifier521); }
				if (identifier522 != null) { writer.WriteTag(2, WireType.LengthDelimited); writer.WriteString(identifier522); }
			}

			public void Deserialize(identifier1020 reader)
			{
				int fieldNumber;
				WireType wireType;
				while (reader.ReadHeader(out fieldNumber, out wireType))
				{
					switch (fieldNumber)
					{
						case 1: if (wireType == WireType.LengthDelimited) { identifier521 = reader.ReadString(); } else { throw new ProtobufException.InvalidProtobufStream(1, "InvitingUserId"); } break;
						case 2: if (wireType == WireType.LengthDelimited) { identifier522 = reader.ReadString(); } else { throw new ProtobufException.InvalidProtobufStream(2, "InvitationChannel"); } break;
						default: reader.Skip(fieldNumber, wireType); break;
					}
				}
			}

			public int CalculateSize(object sizeCacheId)
			{
				if (cachedSizeId == sizeCacheId) return cachedSize;
				int size = 0;
				if (identifier521 != null) size += identifier1021.GetTagSize(1) + identifier1021.GetStringSize(identifier521);
				if (identifier522 != null) size += identifier1021.GetTagSize(2) + identifier1021.GetStringSize(identifier522);
				cachedSizeId = sizeCacheId;
				cachedSize = size;
				return size;
			}
		}

		/// <summary>Player Insight track invited by (307): no fields.</summary>
		public class identifier523 : identifier1024 { }

		/// <summary>Player Insight track events (311): the events.</summary>
		public class identifier525 : IProtobufMessage
		{
			private object cachedSizeId;
			private int cachedSize;
			public List<identifier527> identifier526 { get; set; }

			public void Serialize(identifier1022 writer, object sizeCacheId)
			{
				if (identifier526 != null) foreach (var x in identifier526) if (x != null) { writer.WriteTag(1, WireType.LengthDelimited); writer.WriteMessage(x, sizeCacheId); }
			}

			public void Deserialize(identifier1020 reader)
			{
				int fieldNumber;
				WireType wireType;
				while (reader.ReadHeader(out fieldNumber, out wireType))
				{
					switch (fieldNumber)
					{
						case 1: if (wireType == WireType.LengthDelimited) { if (identifier526 == null) identifier526 = new List<identifier527>(); identifier526.Add(reader.ReadMessage(new identifier527())); } else { throw new ProtobufException.InvalidProtobufStream(1, "Events"); } break;
						default: reader.Skip(fieldNumber, wireType); break;
					}
				}
			}

			public int CalculateSize(object sizeCacheId)
			{
				if (cachedSizeId == sizeCacheId) return cachedSize;
				int size = 0;
				if (identifier526 != null) foreach (var x in identifier526) if (x != null) size += identifier1021.GetTagSize(1) + identifier1021.GetMessageSize(x, sizeCacheId);
				cachedSizeId = sizeCacheId;
				cachedSize = size;
				return size;
			}
		}

		/// <summary>Player Insight event: its type and value.</summary>
		public class identifier527 : IProtobufMessage
		{
			private object cachedSizeId;
			private int cachedSize;
			public string identifier528 { get; set; }
			public int identifier529 { get; set; }

			public void Serialize(identifier1022 writer, object sizeCacheId)
			{
				if (identifier528 != null) { writer.WriteTag(1, WireType.LengthDelimited); writer.WriteString(identifier528); }
				if (identifier529 != 0) { writer.WriteTag(2, WireType.Varint); writer.WriteInt32(identifier529); }
			}

			public void Deserialize(identifier1020 reader)
			{
				int fieldNumber;
				WireType wireType;
				while (reader.ReadHeader(out fieldNumber, out wireType))
				{
					switch (fieldNumber)
					{
						case 1: if (wireType == WireType.LengthDelimited) { identifier528 = reader.ReadString(); } else { throw new ProtobufException.InvalidProtobufStream(1, "EventType"); } break;
						case 2: if (wireType == WireType.Varint) { identifier529 = reader.ReadInt32(); } else { throw new ProtobufException.InvalidProtobufStream(2, "Value"); } break;
						default: reader.Skip(fieldNumber, wireType); break;
					}
				}
			}

			public int CalculateSize(object sizeCacheId)
			{
				if (cachedSizeId == sizeCacheId) return cachedSize;
				int size = 0;
				if (identifier528 != null) size += identifier1021.GetTagSize(1) + identifier1021.GetStringSize(identifier528);
				if (identifier529 != 0) size += identifier1021.GetTagSize(2) + identifier1021.GetInt32Size(identifier529);
				cachedSizeId = sizeCacheId;
				cachedSize = size;
				return size;
			}
		}

		/// <summary>Player Insight track events (311): no fields.</summary>
		public class identifier530 : identifier1024 { }

	}

	/// <summary>The Player Insight calls of Internal.PlayerInsight, in the field names it reads.</summary>
	public abstract partial class Channel
	{
		/// <summary>A player's Player Insight state: the players online and the segment of each group.</summary>
		public class InsightState
		{
			public int playersOnline;
			public List<Segment> segments;

			public static implicit operator InsightState(ManagementClient.PlayerInsightState state)
			{
				if (state == null) return null;
				var result = new InsightState { playersOnline = state.PlayersOnline, segments = new List<Segment>() };
				if (state.Segments != null)
					foreach (var segment in state.Segments)
						result.segments.Add(new Segment { group = segment.Key, name = segment.Value });
				return result;
			}
		}

		public class Segment
		{
			public string group;
			public string name;
		}

		public class InsightEvent
		{
			public string type;
			public int value;
		}

		public void PlayerInsightRefresh(Callback<InsightState> onSuccess, Callback<PlayerIOError> onError)
		{
			Call<identifier511, identifier512, PlayerIOError>(301, new identifier511(), result => { if (onSuccess != null) onSuccess(result.identifier513); }, onError);
		}

		public void PlayerInsightSetSegments(List<string> segments, Callback<InsightState> onSuccess, Callback<PlayerIOError> onError)
		{
			Call<identifier515, identifier517, PlayerIOError>(304, new identifier515 { identifier516 = segments }, result => { if (onSuccess != null) onSuccess(result.identifier518); }, onError);
		}

		public void PlayerInsightTrackInvitedBy(string invitingUserId, string invitationChannel, Callback onSuccess, Callback<PlayerIOError> onError)
		{
			Call<identifier520, identifier523, PlayerIOError>(307, new identifier520 { identifier521 = invitingUserId, identifier522 = invitationChannel }, result => { if (onSuccess != null) onSuccess(); }, onError);
		}

		public void PlayerInsightTrackEvents(List<InsightEvent> events, Callback onSuccess, Callback<PlayerIOError> onError)
		{
			var items = events.ConvertAll(e => new identifier527 { identifier528 = e.type, identifier529 = e.value });
			Call<identifier525, identifier530, PlayerIOError>(311, new identifier525 { identifier526 = items }, result => { if (onSuccess != null) onSuccess(); }, onError);
		}

		public void PlayerInsightTrackExternalPayment(string currency, int amount, Callback onSuccess, Callback<PlayerIOError> onError)
		{
			Call<identifier532, identifier535, PlayerIOError>(314, new identifier532 { identifier533 = currency, identifier534 = amount }, result => { if (onSuccess != null) onSuccess(); }, onError);
		}
	}
}
