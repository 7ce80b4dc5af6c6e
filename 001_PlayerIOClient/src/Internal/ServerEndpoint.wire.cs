using System.Collections.Generic;

namespace PlayerIOClient.Internal
{
	/// <summary>
	/// The messages ServerEndpoint names: those the other channels hold under other names are
	/// those classes; the arguments are written out here.
	/// </summary>
	public abstract partial class ApiChannelBase
	{
		public class identifier412 : PlayerIOChannel.NotificationsNotification { }
		public class identifier417 : PlayerIOChannel.NotificationsSendOutput { }
		public class identifier423 : PlayerIOChannel.NotificationsEndpointId { }
		public class identifier426 : PlayerIOChannel.NotificationsToggleEndpointsOutput { }
		public class identifier433 : Channel.Messages_ep { }
		/// <summary>Game requests send reply (241): no fields.</summary>
		public class identifier441 : identifier1024 { }
		public class identifier445 : Channel.Gets { }
		public class identifier458 : Channel.GetRequestsOutput { }
		public class identifier464 : ApiChannel.GetResponse { }
		public class identifier480 : ApiChannel.UserAchievements { }
		public class identifier487 : ApiChannel.SetProgressResponse { }
		public class identifier494 : ApiChannel.AddProgressResponse { }
		public class identifier501 : ChannelContract.UpdateAchievementProgressOutput { }
		public class identifier507 : ChannelContract.CompleteAchievementProgressOutput { }
		public class identifier567 : RegisterOutputProto { }
		public class identifier594 : AuthenticateOutputProto { }
		public class identifier585 : RecoverPasswordOutputProto { }

		public class identifier587 : AuthenticateArgsProto
		{
			public string identifier588 { get { return GameId; } set { GameId = value; } }
			public string identifier589 { get { return UserId; } set { UserId = value; } }
			public string identifier590 { get { return GameAuthToken; } set { GameAuthToken = value; } }
			public List<string> identifier591 { get { return PlayerInsightSegments; } set { PlayerInsightSegments = value; } }
			public string identifier592 { get { return ClientAPI; } set { ClientAPI = value; } }
			public List<identifier116> identifier593 { get { return ClientInfo; } set { ClientInfo = value; } }
		}

		public class identifier582 : RecoverPasswordArgsProto
		{
			public string identifier583 { get { return GameId; } set { GameId = value; } }
			public string identifier584 { get { return UsernameOrEmail; } set { UsernameOrEmail = value; } }
		}

		/// <summary>Notifications send arguments (219): the notifications.</summary>
		public class identifier410 : IProtobufMessage
		{
			private object cachedSizeId;
			private int cachedSize;
			public List<identifier412> identifier411 { get; set; }

			public void Serialize(identifier1022 writer, object sizeCacheId)
			{
				if (identifier411 != null) foreach (var x in identifier411) if (x != null) { writer.WriteTag(1, WireType.LengthDelimited); writer.WriteMessage(x, sizeCacheId); }
			}

			public void Deserialize(identifier1020 reader)
			{
				int fieldNumber;
				WireType wireType;
				while (reader.ReadHeader(out fieldNumber, out wireType))
				{
					switch (fieldNumber)
					{
						case 1: if (wireType == WireType.LengthDelimited) { if (identifier411 == null) identifier411 = new List<identifier412>(); identifier411.Add(reader.ReadMessage(new identifier412())); } else { throw new ProtobufException.InvalidProtobufStream(1, "Notifications"); } break;
						default: reader.Skip(fieldNumber, wireType); break;
					}
				}
			}

			public int CalculateSize(object sizeCacheId)
			{
				if (cachedSizeId == sizeCacheId) return cachedSize;
				int size = 0;
				if (identifier411 != null) foreach (var x in identifier411) if (x != null) size += identifier1021.GetTagSize(1) + identifier1021.GetMessageSize(x, sizeCacheId);
				cachedSizeId = sizeCacheId;
				cachedSize = size;
				return size;
			}
		}

		/// <summary>Notifications toggle arguments (222): the last version, the endpoints and whether they are enabled.</summary>
		public class identifier419 : IProtobufMessage
		{
			private object cachedSizeId;
			private int cachedSize;
			public string identifier420 { get; set; }
			public List<identifier423> identifier421 { get; set; }
			public bool identifier422 { get; set; }

			public void Serialize(identifier1022 writer, object sizeCacheId)
			{
				if (identifier420 != null) { writer.WriteTag(1, WireType.LengthDelimited); writer.WriteString(identifier420); }
				if (identifier421 != null) foreach (var x in identifier421) if (x != null) { writer.WriteTag(2, WireType.LengthDelimited); writer.WriteMessage(x, sizeCacheId); }
				if (identifier422) { writer.WriteTag(3, WireType.Varint); writer.WriteBool(identifier422); }
			}

			public void Deserialize(identifier1020 reader)
			{
				int fieldNumber;
				WireType wireType;
				while (reader.ReadHeader(out fieldNumber, out wireType))
				{
					switch (fieldNumber)
					{
						case 1: if (wireType == WireType.LengthDelimited) { identifier420 = reader.ReadString(); } else { throw new ProtobufException.InvalidProtobufStream(1, "LastVersion"); } break;
						case 2: if (wireType == WireType.LengthDelimited) { if (identifier421 == null) identifier421 = new List<identifier423>(); identifier421.Add(reader.ReadMessage(new identifier423())); } else { throw new ProtobufException.InvalidProtobufStream(2, "Endpoints"); } break;
						case 3: if (wireType == WireType.Varint) { identifier422 = reader.ReadBool(); } else { throw new ProtobufException.InvalidProtobufStream(3, "Enabled"); } break;
						default: reader.Skip(fieldNumber, wireType); break;
					}
				}
			}

			public int CalculateSize(object sizeCacheId)
			{
				if (cachedSizeId == sizeCacheId) return cachedSize;
				int size = 0;
				if (identifier420 != null) size += identifier1021.GetTagSize(1) + identifier1021.GetStringSize(identifier420);
				if (identifier421 != null) foreach (var x in identifier421) if (x != null) size += identifier1021.GetTagSize(2) + identifier1021.GetMessageSize(x, sizeCacheId);
				if (identifier422) size += identifier1021.GetTagSize(3) + identifier1021.GetBoolSize(identifier422);
				cachedSizeId = sizeCacheId;
				cachedSize = size;
				return size;
			}
		}

		/// <summary>Notifications delete arguments (225): the last version and the endpoints.</summary>
		public class identifier430 : IProtobufMessage
		{
			private object cachedSizeId;
			private int cachedSize;
			public string identifier431 { get; set; }
			public List<identifier423> identifier432 { get; set; }

			public void Serialize(identifier1022 writer, object sizeCacheId)
			{
				if (identifier431 != null) { writer.WriteTag(1, WireType.LengthDelimited); writer.WriteString(identifier431); }
				if (identifier432 != null) foreach (var x in identifier432) if (x != null) { writer.WriteTag(2, WireType.LengthDelimited); writer.WriteMessage(x, sizeCacheId); }
			}

			public void Deserialize(identifier1020 reader)
			{
				int fieldNumber;
				WireType wireType;
				while (reader.ReadHeader(out fieldNumber, out wireType))
				{
					switch (fieldNumber)
					{
						case 1: if (wireType == WireType.LengthDelimited) { identifier431 = reader.ReadString(); } else { throw new ProtobufException.InvalidProtobufStream(1, "LastVersion"); } break;
						case 2: if (wireType == WireType.LengthDelimited) { if (identifier432 == null) identifier432 = new List<identifier423>(); identifier432.Add(reader.ReadMessage(new identifier423())); } else { throw new ProtobufException.InvalidProtobufStream(2, "Endpoints"); } break;
						default: reader.Skip(fieldNumber, wireType); break;
					}
				}
			}

			public int CalculateSize(object sizeCacheId)
			{
				if (cachedSizeId == sizeCacheId) return cachedSize;
				int size = 0;
				if (identifier431 != null) size += identifier1021.GetTagSize(1) + identifier1021.GetStringSize(identifier431);
				if (identifier432 != null) foreach (var x in identifier432) if (x != null) size += identifier1021.GetTagSize(2) + identifier1021.GetMessageSize(x, sizeCacheId);
				cachedSizeId = sizeCacheId;
				cachedSize = size;
				return size;
			}
		}

		/// <summary>Game requests send arguments (241): the type, data and recipients.</summary>
		public class identifier437 : IProtobufMessage
		{
			private object cachedSizeId;
			private int cachedSize;
			public string identifier438 { get; set; }
			public List<identifier116> identifier439 { get; set; }
			public List<string> identifier440 { get; set; }

			public void Serialize(identifier1022 writer, object sizeCacheId)
			{
				if (identifier438 != null) { writer.WriteTag(1, WireType.LengthDelimited); writer.WriteString(identifier438); }
				if (identifier439 != null) foreach (var x in identifier439) if (x != null) { writer.WriteTag(2, WireType.LengthDelimited); writer.WriteMessage(x, sizeCacheId); }
				if (identifier440 != null) foreach (var x in identifier440) if (x != null) { writer.WriteTag(3, WireType.LengthDelimited); writer.WriteString(x); }
			}

			public void Deserialize(identifier1020 reader)
			{
				int fieldNumber;
				WireType wireType;
				while (reader.ReadHeader(out fieldNumber, out wireType))
				{
					switch (fieldNumber)
					{
						case 1: if (wireType == WireType.LengthDelimited) { identifier438 = reader.ReadString(); } else { throw new ProtobufException.InvalidProtobufStream(1, "RequestType"); } break;
						case 2: if (wireType == WireType.LengthDelimited) { if (identifier439 == null) identifier439 = new List<identifier116>(); identifier439.Add(reader.ReadMessage(new identifier116())); } else { throw new ProtobufException.InvalidProtobufStream(2, "RequestData"); } break;
						case 3: if (wireType == WireType.LengthDelimited) { if (identifier440 == null) identifier440 = new List<string>(); identifier440.Add(reader.ReadString()); } else { throw new ProtobufException.InvalidProtobufStream(3, "RequestRecipients"); } break;
						default: reader.Skip(fieldNumber, wireType); break;
					}
				}
			}

			public int CalculateSize(object sizeCacheId)
			{
				if (cachedSizeId == sizeCacheId) return cachedSize;
				int size = 0;
				if (identifier438 != null) size += identifier1021.GetTagSize(1) + identifier1021.GetStringSize(identifier438);
				if (identifier439 != null) foreach (var x in identifier439) if (x != null) size += identifier1021.GetTagSize(2) + identifier1021.GetMessageSize(x, sizeCacheId);
				if (identifier440 != null) foreach (var x in identifier440) if (x != null) size += identifier1021.GetTagSize(3) + identifier1021.GetStringSize(x);
				cachedSizeId = sizeCacheId;
				cachedSize = size;
				return size;
			}
		}

		/// <summary>Game requests refresh arguments (244): the play codes.</summary>
		public class identifier443 : IProtobufMessage
		{
			private object cachedSizeId;
			private int cachedSize;
			public List<string> identifier444 { get; set; }

			public void Serialize(identifier1022 writer, object sizeCacheId)
			{
				if (identifier444 != null) foreach (var x in identifier444) if (x != null) { writer.WriteTag(1, WireType.LengthDelimited); writer.WriteString(x); }
			}

			public void Deserialize(identifier1020 reader)
			{
				int fieldNumber;
				WireType wireType;
				while (reader.ReadHeader(out fieldNumber, out wireType))
				{
					switch (fieldNumber)
					{
						case 1: if (wireType == WireType.LengthDelimited) { if (identifier444 == null) identifier444 = new List<string>(); identifier444.Add(reader.ReadString()); } else { throw new ProtobufException.InvalidProtobufStream(1, "PlayCodes"); } break;
						default: reader.Skip(fieldNumber, wireType); break;
					}
				}
			}

			public int CalculateSize(object sizeCacheId)
			{
				if (cachedSizeId == sizeCacheId) return cachedSize;
				int size = 0;
				if (identifier444 != null) foreach (var x in identifier444) if (x != null) size += identifier1021.GetTagSize(1) + identifier1021.GetStringSize(x);
				cachedSizeId = sizeCacheId;
				cachedSize = size;
				return size;
			}
		}

		/// <summary>Game requests delete arguments (247): the request ids.</summary>
		public class identifier456 : IProtobufMessage
		{
			private object cachedSizeId;
			private int cachedSize;
			public List<string> identifier457 { get; set; }

			public void Serialize(identifier1022 writer, object sizeCacheId)
			{
				if (identifier457 != null) foreach (var x in identifier457) if (x != null) { writer.WriteTag(1, WireType.LengthDelimited); writer.WriteString(x); }
			}

			public void Deserialize(identifier1020 reader)
			{
				int fieldNumber;
				WireType wireType;
				while (reader.ReadHeader(out fieldNumber, out wireType))
				{
					switch (fieldNumber)
					{
						case 1: if (wireType == WireType.LengthDelimited) { if (identifier457 == null) identifier457 = new List<string>(); identifier457.Add(reader.ReadString()); } else { throw new ProtobufException.InvalidProtobufStream(1, "RequestIds"); } break;
						default: reader.Skip(fieldNumber, wireType); break;
					}
				}
			}

			public int CalculateSize(object sizeCacheId)
			{
				if (cachedSizeId == sizeCacheId) return cachedSize;
				int size = 0;
				if (identifier457 != null) foreach (var x in identifier457) if (x != null) size += identifier1021.GetTagSize(1) + identifier1021.GetStringSize(x);
				cachedSizeId = sizeCacheId;
				cachedSize = size;
				return size;
			}
		}

		/// <summary>Achievements refresh arguments (271): the last version.</summary>
		public class identifier462 : IProtobufMessage
		{
			private object cachedSizeId;
			private int cachedSize;
			public string identifier463 { get; set; }

			public void Serialize(identifier1022 writer, object sizeCacheId)
			{
				if (identifier463 != null) { writer.WriteTag(1, WireType.LengthDelimited); writer.WriteString(identifier463); }
			}

			public void Deserialize(identifier1020 reader)
			{
				int fieldNumber;
				WireType wireType;
				while (reader.ReadHeader(out fieldNumber, out wireType))
				{
					switch (fieldNumber)
					{
						case 1: if (wireType == WireType.LengthDelimited) { identifier463 = reader.ReadString(); } else { throw new ProtobufException.InvalidProtobufStream(1, "LastVersion"); } break;
						default: reader.Skip(fieldNumber, wireType); break;
					}
				}
			}

			public int CalculateSize(object sizeCacheId)
			{
				if (cachedSizeId == sizeCacheId) return cachedSize;
				int size = 0;
				if (identifier463 != null) size += identifier1021.GetTagSize(1) + identifier1021.GetStringSize(identifier463);
				cachedSizeId = sizeCacheId;
				cachedSize = size;
				return size;
			}
		}

		/// <summary>Achievements load arguments (274): the users.</summary>
		public class identifier476 : IProtobufMessage
		{
			private object cachedSizeId;
			private int cachedSize;
			public List<string> identifier477 { get; set; }

			public void Serialize(identifier1022 writer, object sizeCacheId)
			{
				if (identifier477 != null) foreach (var x in identifier477) if (x != null) { writer.WriteTag(1, WireType.LengthDelimited); writer.WriteString(x); }
			}

			public void Deserialize(identifier1020 reader)
			{
				int fieldNumber;
				WireType wireType;
				while (reader.ReadHeader(out fieldNumber, out wireType))
				{
					switch (fieldNumber)
					{
						case 1: if (wireType == WireType.LengthDelimited) { if (identifier477 == null) identifier477 = new List<string>(); identifier477.Add(reader.ReadString()); } else { throw new ProtobufException.InvalidProtobufStream(1, "UserIds"); } break;
						default: reader.Skip(fieldNumber, wireType); break;
					}
				}
			}

			public int CalculateSize(object sizeCacheId)
			{
				if (cachedSizeId == sizeCacheId) return cachedSize;
				int size = 0;
				if (identifier477 != null) foreach (var x in identifier477) if (x != null) size += identifier1021.GetTagSize(1) + identifier1021.GetStringSize(x);
				cachedSizeId = sizeCacheId;
				cachedSize = size;
				return size;
			}
		}

		/// <summary>Achievements load reply (274): each user's achievements.</summary>
		public class identifier478 : IProtobufMessage
		{
			private object cachedSizeId;
			private int cachedSize;
			public List<identifier480> identifier479 { get; set; }

			public void Serialize(identifier1022 writer, object sizeCacheId)
			{
				if (identifier479 != null) foreach (var x in identifier479) if (x != null) { writer.WriteTag(1, WireType.LengthDelimited); writer.WriteMessage(x, sizeCacheId); }
			}

			public void Deserialize(identifier1020 reader)
			{
				int fieldNumber;
				WireType wireType;
				while (reader.ReadHeader(out fieldNumber, out wireType))
				{
					switch (fieldNumber)
					{
						case 1: if (wireType == WireType.LengthDelimited) { if (identifier479 == null) identifier479 = new List<identifier480>(); identifier479.Add(reader.ReadMessage(new identifier480())); } else { throw new ProtobufException.InvalidProtobufStream(1, "UserAchievements"); } break;
						default: reader.Skip(fieldNumber, wireType); break;
					}
				}
			}

			public int CalculateSize(object sizeCacheId)
			{
				if (cachedSizeId == sizeCacheId) return cachedSize;
				int size = 0;
				if (identifier479 != null) foreach (var x in identifier479) if (x != null) size += identifier1021.GetTagSize(1) + identifier1021.GetMessageSize(x, sizeCacheId);
				cachedSizeId = sizeCacheId;
				cachedSize = size;
				return size;
			}
		}

		/// <summary>Achievement progress set arguments (277).</summary>
		public class identifier484 : IProtobufMessage
		{
			private object cachedSizeId;
			private int cachedSize;
			public string identifier485 { get; set; }
			public int identifier486 { get; set; }

			public void Serialize(identifier1022 writer, object sizeCacheId)
			{
				if (identifier485 != null) { writer.WriteTag(1, WireType.LengthDelimited); writer.WriteString(identifier485); }
				if (identifier486 != 0) { writer.WriteTag(2, WireType.Varint); writer.WriteInt32(identifier486); }
			}

			public void Deserialize(identifier1020 reader)
			{
				int fieldNumber;
				WireType wireType;
				while (reader.ReadHeader(out fieldNumber, out wireType))
				{
					switch (fieldNumber)
					{
						case 1: if (wireType == WireType.LengthDelimited) { identifier485 = reader.ReadString(); } else { throw new ProtobufException.InvalidProtobufStream(1, "AchievementId"); } break;
						case 2: if (wireType == WireType.Varint) { identifier486 = reader.ReadInt32(); } else { throw new ProtobufException.InvalidProtobufStream(2, "Progress"); } break;
						default: reader.Skip(fieldNumber, wireType); break;
					}
				}
			}

			public int CalculateSize(object sizeCacheId)
			{
				if (cachedSizeId == sizeCacheId) return cachedSize;
				int size = 0;
				if (identifier485 != null) size += identifier1021.GetTagSize(1) + identifier1021.GetStringSize(identifier485);
				if (identifier486 != 0) size += identifier1021.GetTagSize(2) + identifier1021.GetInt32Size(identifier486);
				cachedSizeId = sizeCacheId;
				cachedSize = size;
				return size;
			}
		}

		/// <summary>Achievement progress add arguments (280).</summary>
		public class identifier491 : IProtobufMessage
		{
			private object cachedSizeId;
			private int cachedSize;
			public string identifier492 { get; set; }
			public int identifier493 { get; set; }

			public void Serialize(identifier1022 writer, object sizeCacheId)
			{
				if (identifier492 != null) { writer.WriteTag(1, WireType.LengthDelimited); writer.WriteString(identifier492); }
				if (identifier493 != 0) { writer.WriteTag(2, WireType.Varint); writer.WriteInt32(identifier493); }
			}

			public void Deserialize(identifier1020 reader)
			{
				int fieldNumber;
				WireType wireType;
				while (reader.ReadHeader(out fieldNumber, out wireType))
				{
					switch (fieldNumber)
					{
						case 1: if (wireType == WireType.LengthDelimited) { identifier492 = reader.ReadString(); } else { throw new ProtobufException.InvalidProtobufStream(1, "AchievementId"); } break;
						case 2: if (wireType == WireType.Varint) { identifier493 = reader.ReadInt32(); } else { throw new ProtobufException.InvalidProtobufStream(2, "ProgressDelta"); } break;
						default: reader.Skip(fieldNumber, wireType); break;
					}
				}
			}

			public int CalculateSize(object sizeCacheId)
			{
				if (cachedSizeId == sizeCacheId) return cachedSize;
				int size = 0;
				if (identifier492 != null) size += identifier1021.GetTagSize(1) + identifier1021.GetStringSize(identifier492);
				if (identifier493 != 0) size += identifier1021.GetTagSize(2) + identifier1021.GetInt32Size(identifier493);
				cachedSizeId = sizeCacheId;
				cachedSize = size;
				return size;
			}
		}

		/// <summary>Achievement progress max arguments (283).</summary>
		public class identifier498 : IProtobufMessage
		{
			private object cachedSizeId;
			private int cachedSize;
			public string identifier499 { get; set; }
			public int identifier500 { get; set; }

			public void Serialize(identifier1022 writer, object sizeCacheId)
			{
				if (identifier499 != null) { writer.WriteTag(1, WireType.LengthDelimited); writer.WriteString(identifier499); }
				if (identifier500 != 0) { writer.WriteTag(2, WireType.Varint); writer.WriteInt32(identifier500); }
			}

			public void Deserialize(identifier1020 reader)
			{
				int fieldNumber;
				WireType wireType;
				while (reader.ReadHeader(out fieldNumber, out wireType))
				{
					switch (fieldNumber)
					{
						case 1: if (wireType == WireType.LengthDelimited) { identifier499 = reader.ReadString(); } else { throw new ProtobufException.InvalidProtobufStream(1, "AchievementId"); } break;
						case 2: if (wireType == WireType.Varint) { identifier500 = reader.ReadInt32(); } else { throw new ProtobufException.InvalidProtobufStream(2, "Progress"); } break;
						default: reader.Skip(fieldNumber, wireType); break;
					}
				}
			}

			public int CalculateSize(object sizeCacheId)
			{
				if (cachedSizeId == sizeCacheId) return cachedSize;
				int size = 0;
				if (identifier499 != null) size += identifier1021.GetTagSize(1) + identifier1021.GetStringSize(identifier499);
				if (identifier500 != 0) size += identifier1021.GetTagSize(2) + identifier1021.GetInt32Size(identifier500);
				cachedSizeId = sizeCacheId;
				cachedSize = size;
				return size;
			}
		}

		/// <summary>Achievement progress complete arguments (286).</summary>
		public class identifier505 : IProtobufMessage
		{
			private object cachedSizeId;
			private int cachedSize;
			public string identifier506 { get; set; }

			public void Serialize(identifier1022 writer, object sizeCacheId)
			{
				if (identifier506 != null) { writer.WriteTag(1, WireType.LengthDelimited); writer.WriteString(identifier506); }
			}

			public void Deserialize(identifier1020 reader)
			{
				int fieldNumber;
				WireType wireType;
				while (reader.ReadHeader(out fieldNumber, out wireType))
				{
					switch (fieldNumber)
					{
						case 1: if (wireType == WireType.LengthDelimited) { identifier506 = reader.ReadString(); } else { throw new ProtobufException.InvalidProtobufStream(1, "AchievementId"); } break;
						default: reader.Skip(fieldNumber, wireType); break;
					}
				}
			}

			public int CalculateSize(object sizeCacheId)
			{
				if (cachedSizeId == sizeCacheId) return cachedSize;
				int size = 0;
				if (identifier506 != null) size += identifier1021.GetTagSize(1) + identifier1021.GetStringSize(identifier506);
				cachedSizeId = sizeCacheId;
				cachedSize = size;
				return size;
			}
		}

	}
}
