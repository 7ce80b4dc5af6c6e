using System.Collections.Generic;

namespace PlayerIOClient.Internal
{
	/// <summary>
	/// The generated messages ApiChannelBase's calls name that the files do not hold, and the missing
	/// halves of the partial ones, written the way Protobuf.cs generates them.
	/// </summary>
	public abstract partial class ApiChannelBase
	{
		/// <summary>Connect's reply (method 10): ManagementClient's AuthenticateOutput.</summary>
		public class identifier119 : ManagementClient.AuthenticateOutput, IProtobufMessage { }

		/// <summary>Authenticate's reply: AuthenticateOutputProto.</summary>
		public class identifier141 : AuthenticateOutputProto, IProtobufMessage { }

		/// <summary>
		/// A message whose fields no caller sets or reads: it writes nothing and skips every field it reads.
		/// </summary>
		public abstract class identifier1024 : IProtobufMessage
		{
			public void Serialize(identifier1022 writer, object sizeCacheId) { }

			public void Deserialize(identifier1020 reader)
			{
				int fieldNumber;
				WireType wireType;
				while (reader.ReadHeader(out fieldNumber, out wireType)) reader.Skip(fieldNumber, wireType);
			}

			public int CalculateSize(object sizeCacheId) { return 0; }
		}

		/// <summary>A BigDB object changeset of SaveObjectChanges: the object's table and key, the version it must still have, the changed properties, and whether they replace the whole object (the fields of Protocol's BigDBChangeset).</summary>
		public class identifier268 : IProtobufMessage
		{
			private object cachedSizeId;
			private int cachedSize;
			public string Table { get; set; }
			public string Key { get; set; }
			public string OnlyIfVersion { get; set; }
			public List<identifier228> Changes { get; set; }
			public bool FullOverwrite { get; set; }

			public void Serialize(identifier1022 writer, object sizeCacheId)
			{
				if (Table != null) { writer.WriteTag(1, WireType.LengthDelimited); writer.WriteString(Table); }
				if (Key != null) { writer.WriteTag(2, WireType.LengthDelimited); writer.WriteString(Key); }
				if (OnlyIfVersion != null) { writer.WriteTag(3, WireType.LengthDelimited); writer.WriteString(OnlyIfVersion); }
				if (Changes != null) foreach (var x in Changes) if (x != null) { writer.WriteTag(4, WireType.LengthDelimited); writer.WriteMessage(x, sizeCacheId); }
				if (FullOverwrite) { writer.WriteTag(5, WireType.Varint); writer.WriteBool(FullOverwrite); }
			}

			public void Deserialize(identifier1020 reader)
			{
				int fieldNumber;
				WireType wireType;
				while (reader.ReadHeader(out fieldNumber, out wireType))
				{
					switch (fieldNumber)
					{
						case 1: if (wireType == WireType.LengthDelimited) { Table = reader.ReadString(); } else { throw new ProtobufException.InvalidProtobufStream(1, "Table"); } break;
						case 2: if (wireType == WireType.LengthDelimited) { Key = reader.ReadString(); } else { throw new ProtobufException.InvalidProtobufStream(2, "Key"); } break;
						case 3: if (wireType == WireType.LengthDelimited) { OnlyIfVersion = reader.ReadString(); } else { throw new ProtobufException.InvalidProtobufStream(3, "OnlyIfVersion"); } break;
						case 4: if (wireType == WireType.LengthDelimited) { if (Changes == null) Changes = new List<identifier228>(); Changes.Add(reader.ReadMessage(new identifier228())); } else { throw new ProtobufException.InvalidProtobufStream(4, "Changes"); } break;
						case 5: if (wireType == WireType.Varint) { FullOverwrite = reader.ReadBool(); } else { throw new ProtobufException.InvalidProtobufStream(5, "FullOverwrite"); } break;
						default: reader.Skip(fieldNumber, wireType); break;
					}
				}
			}

			public int CalculateSize(object sizeCacheId)
			{
				if (cachedSizeId == sizeCacheId) return cachedSize;
				int size = 0;
				if (Table != null) size += identifier1021.GetTagSize(1) + identifier1021.GetStringSize(Table);
				if (Key != null) size += identifier1021.GetTagSize(2) + identifier1021.GetStringSize(Key);
				if (OnlyIfVersion != null) size += identifier1021.GetTagSize(3) + identifier1021.GetStringSize(OnlyIfVersion);
				if (Changes != null) foreach (var x in Changes) if (x != null) size += identifier1021.GetTagSize(4) + identifier1021.GetMessageSize(x, sizeCacheId);
				if (FullOverwrite) size += identifier1021.GetTagSize(5) + identifier1021.GetBoolSize(FullOverwrite);
				cachedSizeId = sizeCacheId;
				cachedSize = size;
				return size;
			}
		}
		/// <summary>PayVaultUsePaymentInfo's reply: Internal.PlayerIO's UseBuyInfoResponse (the provider's results and the vault).</summary>
		public class identifier379 : PlayerIO.UseBuyInfoResponse { }
		/// <summary>NotificationsRefresh's reply: PlayerIOChannel's NotificationsRefreshOutput.</summary>
		public class identifier394 : PlayerIOChannel.NotificationsRefreshOutput { }
		/// <summary>A notification endpoint of NotificationsRegisterEndpoints: PlayerIOChannel's NotificationsEndpoint.</summary>
		public class identifier397 : PlayerIOChannel.NotificationsEndpoint { }
		/// <summary>NotificationsRegisterEndpoints' reply: PlayerIOChannel's NotificationsRegisterEndpointsOutput.</summary>
		public class identifier406 : PlayerIOChannel.NotificationsRegisterEndpointsOutput { }

		/// <summary>A resource use reported by ServerHeartbeat.</summary>
		public class identifier703 : identifier1024 { }
		/// <summary>ServerHeartbeat's reply.</summary>
		public class identifier720 : identifier1024 { }
		/// <summary>DevServerLogin's reply.</summary>
		public class identifier734 : identifier1024 { }
		/// <summary>SocialRefresh reply (601): the player's profile, friends and blocked users.</summary>
		public class identifier748 : IProtobufMessage
		{
			private object cachedSizeId;
			private int cachedSize;
			public identifier752 identifier749 { get; set; }
			public List<identifier752> identifier750 { get; set; }
			public List<string> identifier751 { get; set; }

			public void Serialize(identifier1022 writer, object sizeCacheId)
			{
				if (identifier749 != null) { writer.WriteTag(1, WireType.LengthDelimited); writer.WriteMessage(identifier749, sizeCacheId); }
				if (identifier750 != null) foreach (var x in identifier750) if (x != null) { writer.WriteTag(2, WireType.LengthDelimited); writer.WriteMessage(x, sizeCacheId); }
				if (identifier751 != null) foreach (var x in identifier751) if (x != null) { writer.WriteTag(3, WireType.LengthDelimited); writer.WriteString(x); }
			}

			public void Deserialize(identifier1020 reader)
			{
				int fieldNumber;
				WireType wireType;
				while (reader.ReadHeader(out fieldNumber, out wireType))
				{
					switch (fieldNumber)
					{
						case 1: if (wireType == WireType.LengthDelimited) { identifier749 = reader.ReadMessage(new identifier752()); } else { throw new ProtobufException.InvalidProtobufStream(1, "Profile"); } break;
						case 2: if (wireType == WireType.LengthDelimited) { if (identifier750 == null) identifier750 = new List<identifier752>(); identifier750.Add(reader.ReadMessage(new identifier752())); } else { throw new ProtobufException.InvalidProtobufStream(2, "Friends"); } break;
						case 3: if (wireType == WireType.LengthDelimited) { if (identifier751 == null) identifier751 = new List<string>(); identifier751.Add(reader.ReadString()); } else { throw new ProtobufException.InvalidProtobufStream(3, "Blocked"); } break;
						default: reader.Skip(fieldNumber, wireType); break;
					}
				}
			}

			public int CalculateSize(object sizeCacheId)
			{
				if (cachedSizeId == sizeCacheId) return cachedSize;
				int size = 0;
				if (identifier749 != null) size += identifier1021.GetTagSize(1) + identifier1021.GetMessageSize(identifier749, sizeCacheId);
				if (identifier750 != null) foreach (var x in identifier750) if (x != null) size += identifier1021.GetTagSize(2) + identifier1021.GetMessageSize(x, sizeCacheId);
				if (identifier751 != null) foreach (var x in identifier751) if (x != null) size += identifier1021.GetTagSize(3) + identifier1021.GetStringSize(x);
				cachedSizeId = sizeCacheId;
				cachedSize = size;
				return size;
			}
		}

		/// <summary>A social profile.</summary>
		public class identifier752 : IProtobufMessage
		{
			private object cachedSizeId;
			private int cachedSize;
			public string identifier753 { get; set; }
			public string identifier754 { get; set; }
			public string identifier755 { get; set; }
			public long identifier756 { get; set; }
			public string identifier757 { get; set; }

			public void Serialize(identifier1022 writer, object sizeCacheId)
			{
				if (identifier753 != null) { writer.WriteTag(1, WireType.LengthDelimited); writer.WriteString(identifier753); }
				if (identifier754 != null) { writer.WriteTag(2, WireType.LengthDelimited); writer.WriteString(identifier754); }
				if (identifier755 != null) { writer.WriteTag(3, WireType.LengthDelimited); writer.WriteString(identifier755); }
				if (identifier756 != 0) { writer.WriteTag(4, WireType.Varint); writer.WriteInt64(identifier756); }
				if (identifier757 != null) { writer.WriteTag(5, WireType.LengthDelimited); writer.WriteString(identifier757); }
			}

			public void Deserialize(identifier1020 reader)
			{
				int fieldNumber;
				WireType wireType;
				while (reader.ReadHeader(out fieldNumber, out wireType))
				{
					switch (fieldNumber)
					{
						case 1: if (wireType == WireType.LengthDelimited) { identifier753 = reader.ReadString(); } else { throw new ProtobufException.InvalidProtobufStream(1, "UserId"); } break;
						case 2: if (wireType == WireType.LengthDelimited) { identifier754 = reader.ReadString(); } else { throw new ProtobufException.InvalidProtobufStream(2, "DisplayName"); } break;
						case 3: if (wireType == WireType.LengthDelimited) { identifier755 = reader.ReadString(); } else { throw new ProtobufException.InvalidProtobufStream(3, "AvatarUrl"); } break;
						case 4: if (wireType == WireType.Varint) { identifier756 = reader.ReadInt64(); } else { throw new ProtobufException.InvalidProtobufStream(4, "LastOnline"); } break;
						case 5: if (wireType == WireType.LengthDelimited) { identifier757 = reader.ReadString(); } else { throw new ProtobufException.InvalidProtobufStream(5, "CountryCode"); } break;
						default: reader.Skip(fieldNumber, wireType); break;
					}
				}
			}

			public int CalculateSize(object sizeCacheId)
			{
				if (cachedSizeId == sizeCacheId) return cachedSize;
				int size = 0;
				if (identifier753 != null) size += identifier1021.GetTagSize(1) + identifier1021.GetStringSize(identifier753);
				if (identifier754 != null) size += identifier1021.GetTagSize(2) + identifier1021.GetStringSize(identifier754);
				if (identifier755 != null) size += identifier1021.GetTagSize(3) + identifier1021.GetStringSize(identifier755);
				if (identifier756 != 0) size += identifier1021.GetTagSize(4) + identifier1021.GetInt64Size(identifier756);
				if (identifier757 != null) size += identifier1021.GetTagSize(5) + identifier1021.GetStringSize(identifier757);
				cachedSizeId = sizeCacheId;
				cachedSize = size;
				return size;
			}
		}


		public partial class identifier697
		{
			public int CalculateSize(object sizeCacheId)
			{
				if (cachedSizeId == sizeCacheId) return cachedSize;
				int size = 0;
				if (identifier698 != null) size += identifier1021.GetTagSize(1) + identifier1021.GetStringSize(identifier698);
				if (identifier699 != 0) size += identifier1021.GetTagSize(2) + identifier1021.GetInt32Size(identifier699);
				if (identifier700 != null) foreach (var x in identifier700) if (x != null) size += identifier1021.GetTagSize(3) + identifier1021.GetMessageSize(x, sizeCacheId);
				if (identifier701 != null) foreach (var x in identifier701) size += identifier1021.GetTagSize(4) + identifier1021.GetUInt32Size(x);
				if (identifier702 != null) foreach (var x in identifier702) if (x != null) size += identifier1021.GetTagSize(5) + identifier1021.GetStringSize(x);
				cachedSizeId = sizeCacheId;
				cachedSize = size;
				return size;
			}
		}

		public partial class identifier264
		{
			public LockType identifier265 { get { return hi; } set { hi = value; } }
			public List<identifier268> identifier266 { get { return hj; } set { hj = value; } }
			public bool identifier267 { get { return hk; } set { hk = value; } }

			public void Serialize(identifier1022 writer, object sizeCacheId)
			{
				if (identifier265 != 0) { writer.WriteTag(1, WireType.Varint); writer.WriteInt32((int)identifier265); }
				if (identifier266 != null) foreach (var x in identifier266) if (x != null) { writer.WriteTag(2, WireType.LengthDelimited); writer.WriteMessage(x, sizeCacheId); }
				if (identifier267) { writer.WriteTag(3, WireType.Varint); writer.WriteBool(identifier267); }
			}

			public void Deserialize(identifier1020 reader)
			{
				int fieldNumber;
				WireType wireType;
				while (reader.ReadHeader(out fieldNumber, out wireType))
				{
					switch (fieldNumber)
					{
						case 1: if (wireType == WireType.Varint) { identifier265 = (LockType)reader.ReadInt32(); } else { throw new ProtobufException.InvalidProtobufStream(1, "LockType"); } break;
						case 2: if (wireType == WireType.LengthDelimited) { if (identifier266 == null) identifier266 = new List<identifier268>(); identifier266.Add(reader.ReadMessage(new identifier268())); } else { throw new ProtobufException.InvalidProtobufStream(2, "Changesets"); } break;
						case 3: if (wireType == WireType.Varint) { identifier267 = reader.ReadBool(); } else { throw new ProtobufException.InvalidProtobufStream(3, "CreateIfMissing"); } break;
						default: reader.Skip(fieldNumber, wireType); break;
					}
				}
			}

			public int CalculateSize(object sizeCacheId)
			{
				if (cachedSizeId == sizeCacheId) return cachedSize;
				int size = 0;
				if (identifier265 != 0) size += identifier1021.GetTagSize(1) + identifier1021.GetInt32Size((int)identifier265);
				if (identifier266 != null) foreach (var x in identifier266) if (x != null) size += identifier1021.GetTagSize(2) + identifier1021.GetMessageSize(x, sizeCacheId);
				if (identifier267) size += identifier1021.GetTagSize(3) + identifier1021.GetBoolSize(identifier267);
				cachedSizeId = sizeCacheId;
				cachedSize = size;
				return size;
			}
		}

		public partial class identifier296
		{
			private object cachedSizeId;
			private int cachedSize;
			public List<identifier249> identifier297 { get; set; }

			public void Serialize(identifier1022 writer, object sizeCacheId)
			{
				if (identifier297 != null) foreach (var x in identifier297) if (x != null) { writer.WriteTag(1, WireType.LengthDelimited); writer.WriteMessage(x, sizeCacheId); }
			}

			public void Deserialize(identifier1020 reader)
			{
				int fieldNumber;
				WireType wireType;
				while (reader.ReadHeader(out fieldNumber, out wireType))
				{
					if (fieldNumber != 1) { reader.Skip(fieldNumber, wireType); continue; }
					if (wireType != WireType.LengthDelimited) throw new ProtobufException.InvalidProtobufStream(1, "Objects");
					if (identifier297 == null) identifier297 = new List<identifier249>();
					identifier297.Add(reader.ReadMessage(new identifier249()));
				}
			}
		}

		public partial class identifier364
		{
			public void Deserialize(identifier1020 reader)
			{
				int fieldNumber;
				WireType wireType;
				while (reader.ReadHeader(out fieldNumber, out wireType))
				{
					if (fieldNumber != 1) { reader.Skip(fieldNumber, wireType); continue; }
					if (wireType != WireType.LengthDelimited) throw new ProtobufException.InvalidProtobufStream(1, "Items");
					if (identifier365 == null) identifier365 = new List<identifier358>();
					identifier365.Add(reader.ReadMessage(new identifier358()));
				}
			}

			public int CalculateSize(object sizeCacheId)
			{
				if (cachedSizeId == sizeCacheId) return cachedSize;
				int size = 0;
				if (identifier365 != null) foreach (var x in identifier365) if (x != null) size += identifier1021.GetTagSize(1) + identifier1021.GetMessageSize(x, sizeCacheId);
				cachedSizeId = sizeCacheId;
				cachedSize = size;
				return size;
			}
		}

		/// <summary>WebserviceOnlineTest's arguments (none).</summary>
		public class identifier738 : identifier1024 { }
		/// <summary>SocialRefresh's arguments (none).</summary>
		public class identifier747 : identifier1024 { }

		/// <summary>A registration error reply: RegisterErrorProto, under the names GetError reads.</summary>
		public class identifier574 : RegisterErrorProto, IProtobufMessage
		{
			public int identifier575 { get { return ErrorCode; } }
			public string identifier576 { get { return Message; } }
			public string identifier577 { get { return UsernameError; } }
			public string identifier578 { get { return PasswordError; } }
			public string identifier579 { get { return EmailError; } }
			public string identifier580 { get { return CaptchaError; } }
		}

		/// <summary>GetGameAssemblyUrl's arguments.</summary>
		public class identifier724 : IProtobufMessage
		{
			private object cachedSizeId;
			private int cachedSize;
			public string identifier725 { get; set; }
			public string identifier726 { get; set; }
			public string identifier727 { get; set; }

			public void Serialize(identifier1022 writer, object sizeCacheId)
			{
				if (identifier725 != null) { writer.WriteTag(1, WireType.LengthDelimited); writer.WriteString(identifier725); }
				if (identifier726 != null) { writer.WriteTag(2, WireType.LengthDelimited); writer.WriteString(identifier726); }
				if (identifier727 != null) { writer.WriteTag(3, WireType.LengthDelimited); writer.WriteString(identifier727); }
			}

			public void Deserialize(identifier1020 reader)
			{
				int fieldNumber;
				WireType wireType;
				while (reader.ReadHeader(out fieldNumber, out wireType))
				{
					switch (fieldNumber)
					{
						case 1: if (wireType == WireType.LengthDelimited) { identifier725 = reader.ReadString(); } else { throw new ProtobufException.InvalidProtobufStream(1, "ClusterAccessKey"); } break;
						case 2: if (wireType == WireType.LengthDelimited) { identifier726 = reader.ReadString(); } else { throw new ProtobufException.InvalidProtobufStream(2, "GameCodeId"); } break;
						case 3: if (wireType == WireType.LengthDelimited) { identifier727 = reader.ReadString(); } else { throw new ProtobufException.InvalidProtobufStream(3, "MachineId"); } break;
						default: reader.Skip(fieldNumber, wireType); break;
					}
				}
			}

			public int CalculateSize(object sizeCacheId)
			{
				if (cachedSizeId == sizeCacheId) return cachedSize;
				int size = 0;
				if (identifier725 != null) size += identifier1021.GetTagSize(1) + identifier1021.GetStringSize(identifier725);
				if (identifier726 != null) size += identifier1021.GetTagSize(2) + identifier1021.GetStringSize(identifier726);
				if (identifier727 != null) size += identifier1021.GetTagSize(3) + identifier1021.GetStringSize(identifier727);
				cachedSizeId = sizeCacheId;
				cachedSize = size;
				return size;
			}
		}

		/// <summary>GetGameAssemblyUrl's reply.</summary>
		public class identifier728 : IProtobufMessage
		{
			private object cachedSizeId;
			private int cachedSize;
			public List<string> identifier729 { get; set; }

			public void Serialize(identifier1022 writer, object sizeCacheId)
			{
				if (identifier729 != null) foreach (var x in identifier729) if (x != null) { writer.WriteTag(1, WireType.LengthDelimited); writer.WriteString(x); }
			}

			public void Deserialize(identifier1020 reader)
			{
				int fieldNumber;
				WireType wireType;
				while (reader.ReadHeader(out fieldNumber, out wireType))
				{
					switch (fieldNumber)
					{
						case 1: if (wireType == WireType.LengthDelimited) { if (identifier729 == null) identifier729 = new List<string>(); identifier729.Add(reader.ReadString()); } else { throw new ProtobufException.InvalidProtobufStream(1, "Urls"); } break;
						default: reader.Skip(fieldNumber, wireType); break;
					}
				}
			}

			public int CalculateSize(object sizeCacheId)
			{
				if (cachedSizeId == sizeCacheId) return cachedSize;
				int size = 0;
				if (identifier729 != null) foreach (var x in identifier729) if (x != null) size += identifier1021.GetTagSize(1) + identifier1021.GetStringSize(x);
				cachedSizeId = sizeCacheId;
				cachedSize = size;
				return size;
			}
		}

		/// <summary>DevServerLogin's arguments.</summary>
		public class identifier731 : IProtobufMessage
		{
			private object cachedSizeId;
			private int cachedSize;
			public string identifier732 { get; set; }
			public string identifier733 { get; set; }

			public void Serialize(identifier1022 writer, object sizeCacheId)
			{
				if (identifier732 != null) { writer.WriteTag(1, WireType.LengthDelimited); writer.WriteString(identifier732); }
				if (identifier733 != null) { writer.WriteTag(2, WireType.LengthDelimited); writer.WriteString(identifier733); }
			}

			public void Deserialize(identifier1020 reader)
			{
				int fieldNumber;
				WireType wireType;
				while (reader.ReadHeader(out fieldNumber, out wireType))
				{
					switch (fieldNumber)
					{
						case 1: if (wireType == WireType.LengthDelimited) { identifier732 = reader.ReadString(); } else { throw new ProtobufException.InvalidProtobufStream(1, "Username"); } break;
						case 2: if (wireType == WireType.LengthDelimited) { identifier733 = reader.ReadString(); } else { throw new ProtobufException.InvalidProtobufStream(2, "Password"); } break;
						default: reader.Skip(fieldNumber, wireType); break;
					}
				}
			}

			public int CalculateSize(object sizeCacheId)
			{
				if (cachedSizeId == sizeCacheId) return cachedSize;
				int size = 0;
				if (identifier732 != null) size += identifier1021.GetTagSize(1) + identifier1021.GetStringSize(identifier732);
				if (identifier733 != null) size += identifier1021.GetTagSize(2) + identifier1021.GetStringSize(identifier733);
				cachedSizeId = sizeCacheId;
				cachedSize = size;
				return size;
			}
		}

		/// <summary>WebserviceOnlineTest's reply.</summary>
		public class identifier739 : IProtobufMessage
		{
			private object cachedSizeId;
			private int cachedSize;
			public string identifier740 { get; set; }

			public void Serialize(identifier1022 writer, object sizeCacheId)
			{
				if (identifier740 != null) { writer.WriteTag(1, WireType.LengthDelimited); writer.WriteString(identifier740); }
			}

			public void Deserialize(identifier1020 reader)
			{
				int fieldNumber;
				WireType wireType;
				while (reader.ReadHeader(out fieldNumber, out wireType))
				{
					switch (fieldNumber)
					{
						case 1: if (wireType == WireType.LengthDelimited) { identifier740 = reader.ReadString(); } else { throw new ProtobufException.InvalidProtobufStream(1, "Message"); } break;
						default: reader.Skip(fieldNumber, wireType); break;
					}
				}
			}

			public int CalculateSize(object sizeCacheId)
			{
				if (cachedSizeId == sizeCacheId) return cachedSize;
				int size = 0;
				if (identifier740 != null) size += identifier1021.GetTagSize(1) + identifier1021.GetStringSize(identifier740);
				cachedSizeId = sizeCacheId;
				cachedSize = size;
				return size;
			}
		}

		/// <summary>GetServerInfo's arguments.</summary>
		public class identifier742 : IProtobufMessage
		{
			private object cachedSizeId;
			private int cachedSize;
			public string identifier743 { get; set; }

			public void Serialize(identifier1022 writer, object sizeCacheId)
			{
				if (identifier743 != null) { writer.WriteTag(1, WireType.LengthDelimited); writer.WriteString(identifier743); }
			}

			public void Deserialize(identifier1020 reader)
			{
				int fieldNumber;
				WireType wireType;
				while (reader.ReadHeader(out fieldNumber, out wireType))
				{
					switch (fieldNumber)
					{
						case 1: if (wireType == WireType.LengthDelimited) { identifier743 = reader.ReadString(); } else { throw new ProtobufException.InvalidProtobufStream(1, "MachineId"); } break;
						default: reader.Skip(fieldNumber, wireType); break;
					}
				}
			}

			public int CalculateSize(object sizeCacheId)
			{
				if (cachedSizeId == sizeCacheId) return cachedSize;
				int size = 0;
				if (identifier743 != null) size += identifier1021.GetTagSize(1) + identifier1021.GetStringSize(identifier743);
				cachedSizeId = sizeCacheId;
				cachedSize = size;
				return size;
			}
		}

		/// <summary>GetServerInfo's reply.</summary>
		public class identifier744 : IProtobufMessage
		{
			private object cachedSizeId;
			private int cachedSize;
			public List<int> identifier745 { get; set; }

			public void Serialize(identifier1022 writer, object sizeCacheId)
			{
				if (identifier745 != null) foreach (var x in identifier745) { writer.WriteTag(1, WireType.Varint); writer.WriteInt32(x); }
			}

			public void Deserialize(identifier1020 reader)
			{
				int fieldNumber;
				WireType wireType;
				while (reader.ReadHeader(out fieldNumber, out wireType))
				{
					switch (fieldNumber)
					{
						case 1: if (wireType == WireType.Varint) { if (identifier745 == null) identifier745 = new List<int>(); identifier745.Add(reader.ReadInt32()); } else { throw new ProtobufException.InvalidProtobufStream(1, "Values"); } break;
						default: reader.Skip(fieldNumber, wireType); break;
					}
				}
			}

			public int CalculateSize(object sizeCacheId)
			{
				if (cachedSizeId == sizeCacheId) return cachedSize;
				int size = 0;
				if (identifier745 != null) foreach (var x in identifier745) size += identifier1021.GetTagSize(1) + identifier1021.GetInt32Size(x);
				cachedSizeId = sizeCacheId;
				cachedSize = size;
				return size;
			}
		}

		/// <summary>SocialLoadProfiles' arguments.</summary>
		public class identifier759 : IProtobufMessage
		{
			private object cachedSizeId;
			private int cachedSize;
			public List<string> identifier760 { get; set; }

			public void Serialize(identifier1022 writer, object sizeCacheId)
			{
				if (identifier760 != null) foreach (var x in identifier760) if (x != null) { writer.WriteTag(1, WireType.LengthDelimited); writer.WriteString(x); }
			}

			public void Deserialize(identifier1020 reader)
			{
				int fieldNumber;
				WireType wireType;
				while (reader.ReadHeader(out fieldNumber, out wireType))
				{
					switch (fieldNumber)
					{
						case 1: if (wireType == WireType.LengthDelimited) { if (identifier760 == null) identifier760 = new List<string>(); identifier760.Add(reader.ReadString()); } else { throw new ProtobufException.InvalidProtobufStream(1, "UserIds"); } break;
						default: reader.Skip(fieldNumber, wireType); break;
					}
				}
			}

			public int CalculateSize(object sizeCacheId)
			{
				if (cachedSizeId == sizeCacheId) return cachedSize;
				int size = 0;
				if (identifier760 != null) foreach (var x in identifier760) if (x != null) size += identifier1021.GetTagSize(1) + identifier1021.GetStringSize(x);
				cachedSizeId = sizeCacheId;
				cachedSize = size;
				return size;
			}
		}

		/// <summary>SocialLoadProfiles' reply.</summary>
		public class identifier761 : IProtobufMessage
		{
			private object cachedSizeId;
			private int cachedSize;
			public List<identifier752> identifier762 { get; set; }

			public void Serialize(identifier1022 writer, object sizeCacheId)
			{
				if (identifier762 != null) foreach (var x in identifier762) if (x != null) { writer.WriteTag(1, WireType.LengthDelimited); writer.WriteMessage(x, sizeCacheId); }
			}

			public void Deserialize(identifier1020 reader)
			{
				int fieldNumber;
				WireType wireType;
				while (reader.ReadHeader(out fieldNumber, out wireType))
				{
					switch (fieldNumber)
					{
						case 1: if (wireType == WireType.LengthDelimited) { if (identifier762 == null) identifier762 = new List<identifier752>(); identifier762.Add(reader.ReadMessage(new identifier752())); } else { throw new ProtobufException.InvalidProtobufStream(1, "Profiles"); } break;
						default: reader.Skip(fieldNumber, wireType); break;
					}
				}
			}

			public int CalculateSize(object sizeCacheId)
			{
				if (cachedSizeId == sizeCacheId) return cachedSize;
				int size = 0;
				if (identifier762 != null) foreach (var x in identifier762) if (x != null) size += identifier1021.GetTagSize(1) + identifier1021.GetMessageSize(x, sizeCacheId);
				cachedSizeId = sizeCacheId;
				cachedSize = size;
				return size;
			}
		}

	
		/// <summary>Connect's arguments (method 10): ManagementClient's AuthenticateArgs, under the names Connect sets.</summary>
		public class identifier107 : ManagementClient.AuthenticateArgs, IProtobufMessage
		{
			public string identifier108 { get { return GameId; } set { GameId = value; } }
			public string identifier109 { get { return ConnectionId; } set { ConnectionId = value; } }
			public string identifier110 { get { return UserId; } set { UserId = value; } }
			public string identifier111 { get { return Auth; } set { Auth = value; } }
			public string identifier112 { get { return PartnerId; } set { PartnerId = value; } }
			public List<string> identifier113 { get { return PlayerInsightSegments; } set { PlayerInsightSegments = value; } }
			public string identifier114 { get { return ClientAPI; } set { ClientAPI = value; } }
			public List<identifier116> identifier115 { set { ClientInfo = value?.ConvertAll<ManagementClient.KeyValue>(pair => pair); } }
		}

		/// <summary>DeleteObjects' reply.</summary>
		public class identifier280 : identifier1024 { }
		/// <summary>PartnerPayTrigger's reply.</summary>
		public class identifier386 : identifier1024 { }
		/// <summary>PartnerPaySetTag's reply.</summary>
		public class identifier390 : identifier1024 { }

		public partial class identifier164
		{
			private object cachedSizeId;
			private int cachedSize;
			private string et;
			private List<identifier116> eu;
			private bool ev;
		}

		public partial class identifier532
		{
			private object cachedSizeId;
			private int cachedSize;
			private int nh;
			public string identifier533 { get; set; }
		}

		public partial class identifier632
		{
			private object cachedSizeId;
			private int cachedSize;
			public string identifier633 { get; set; }
			public string identifier634 { get; set; }
			public bool identifier635 { get; set; }
			public string identifier636 { get; set; }
			public string identifier637 { get; set; }
			public identifier126 identifier638 { get; set; }
		}

		/// <summary>Authenticate's arguments.</summary>
		public class identifier133 : IProtobufMessage
		{
			private object cachedSizeId;
			private int cachedSize;
			public string identifier134 { get; set; }
			public string identifier135 { get; set; }
			public List<identifier116> identifier136 { get; set; }
			public List<string> identifier137 { get; set; }
			public string identifier138 { get; set; }
			public List<identifier116> identifier139 { get; set; }
			public List<string> identifier140 { get; set; }

			public void Serialize(identifier1022 writer, object sizeCacheId)
			{
				if (identifier134 != null) { writer.WriteTag(1, WireType.LengthDelimited); writer.WriteString(identifier134); }
				if (identifier135 != null) { writer.WriteTag(2, WireType.LengthDelimited); writer.WriteString(identifier135); }
				if (identifier136 != null) foreach (var x in identifier136) if (x != null) { writer.WriteTag(3, WireType.LengthDelimited); writer.WriteMessage(x, sizeCacheId); }
				if (identifier137 != null) foreach (var x in identifier137) if (x != null) { writer.WriteTag(4, WireType.LengthDelimited); writer.WriteString(x); }
				if (identifier138 != null) { writer.WriteTag(5, WireType.LengthDelimited); writer.WriteString(identifier138); }
				if (identifier139 != null) foreach (var x in identifier139) if (x != null) { writer.WriteTag(6, WireType.LengthDelimited); writer.WriteMessage(x, sizeCacheId); }
				if (identifier140 != null) foreach (var x in identifier140) if (x != null) { writer.WriteTag(7, WireType.LengthDelimited); writer.WriteString(x); }
			}

			public void Deserialize(identifier1020 reader)
			{
				int fieldNumber;
				WireType wireType;
				while (reader.ReadHeader(out fieldNumber, out wireType))
				{
					switch (fieldNumber)
					{
						case 1: if (wireType == WireType.LengthDelimited) { identifier134 = reader.ReadString(); } else { throw new ProtobufException.InvalidProtobufStream(1, "GameId"); } break;
						case 2: if (wireType == WireType.LengthDelimited) { identifier135 = reader.ReadString(); } else { throw new ProtobufException.InvalidProtobufStream(2, "ConnectionId"); } break;
						case 3: if (wireType == WireType.LengthDelimited) { if (identifier136 == null) identifier136 = new List<identifier116>(); identifier136.Add(reader.ReadMessage(new identifier116())); } else { throw new ProtobufException.InvalidProtobufStream(3, "AuthenticationArguments"); } break;
						case 4: if (wireType == WireType.LengthDelimited) { if (identifier137 == null) identifier137 = new List<string>(); identifier137.Add(reader.ReadString()); } else { throw new ProtobufException.InvalidProtobufStream(4, "PlayerInsightSegments"); } break;
						case 5: if (wireType == WireType.LengthDelimited) { identifier138 = reader.ReadString(); } else { throw new ProtobufException.InvalidProtobufStream(5, "ClientAPI"); } break;
						case 6: if (wireType == WireType.LengthDelimited) { if (identifier139 == null) identifier139 = new List<identifier116>(); identifier139.Add(reader.ReadMessage(new identifier116())); } else { throw new ProtobufException.InvalidProtobufStream(6, "ClientInfo"); } break;
						case 7: if (wireType == WireType.LengthDelimited) { if (identifier140 == null) identifier140 = new List<string>(); identifier140.Add(reader.ReadString()); } else { throw new ProtobufException.InvalidProtobufStream(7, "PlayCodes"); } break;
						default: reader.Skip(fieldNumber, wireType); break;
					}
				}
			}

			public int CalculateSize(object sizeCacheId)
			{
				if (cachedSizeId == sizeCacheId) return cachedSize;
				int size = 0;
				if (identifier134 != null) size += identifier1021.GetTagSize(1) + identifier1021.GetStringSize(identifier134);
				if (identifier135 != null) size += identifier1021.GetTagSize(2) + identifier1021.GetStringSize(identifier135);
				if (identifier136 != null) foreach (var x in identifier136) if (x != null) size += identifier1021.GetTagSize(3) + identifier1021.GetMessageSize(x, sizeCacheId);
				if (identifier137 != null) foreach (var x in identifier137) if (x != null) size += identifier1021.GetTagSize(4) + identifier1021.GetStringSize(x);
				if (identifier138 != null) size += identifier1021.GetTagSize(5) + identifier1021.GetStringSize(identifier138);
				if (identifier139 != null) foreach (var x in identifier139) if (x != null) size += identifier1021.GetTagSize(6) + identifier1021.GetMessageSize(x, sizeCacheId);
				if (identifier140 != null) foreach (var x in identifier140) if (x != null) size += identifier1021.GetTagSize(7) + identifier1021.GetStringSize(x);
				cachedSizeId = sizeCacheId;
				cachedSize = size;
				return size;
			}
		}

		/// <summary>CreateRoom's arguments.</summary>
		public class identifier155 : IProtobufMessage
		{
			private object cachedSizeId;
			private int cachedSize;
			public string identifier156 { get; set; }
			public string identifier157 { get; set; }
			public bool identifier158 { get; set; }
			public List<identifier116> identifier159 { get; set; }
			public bool identifier160 { get; set; }

			public void Serialize(identifier1022 writer, object sizeCacheId)
			{
				if (identifier156 != null) { writer.WriteTag(1, WireType.LengthDelimited); writer.WriteString(identifier156); }
				if (identifier157 != null) { writer.WriteTag(2, WireType.LengthDelimited); writer.WriteString(identifier157); }
				if (identifier158) { writer.WriteTag(3, WireType.Varint); writer.WriteBool(identifier158); }
				if (identifier159 != null) foreach (var x in identifier159) if (x != null) { writer.WriteTag(4, WireType.LengthDelimited); writer.WriteMessage(x, sizeCacheId); }
				if (identifier160) { writer.WriteTag(5, WireType.Varint); writer.WriteBool(identifier160); }
			}

			public void Deserialize(identifier1020 reader)
			{
				int fieldNumber;
				WireType wireType;
				while (reader.ReadHeader(out fieldNumber, out wireType))
				{
					switch (fieldNumber)
					{
						case 1: if (wireType == WireType.LengthDelimited) { identifier156 = reader.ReadString(); } else { throw new ProtobufException.InvalidProtobufStream(1, "RoomId"); } break;
						case 2: if (wireType == WireType.LengthDelimited) { identifier157 = reader.ReadString(); } else { throw new ProtobufException.InvalidProtobufStream(2, "RoomType"); } break;
						case 3: if (wireType == WireType.Varint) { identifier158 = reader.ReadBool(); } else { throw new ProtobufException.InvalidProtobufStream(3, "Visible"); } break;
						case 4: if (wireType == WireType.LengthDelimited) { if (identifier159 == null) identifier159 = new List<identifier116>(); identifier159.Add(reader.ReadMessage(new identifier116())); } else { throw new ProtobufException.InvalidProtobufStream(4, "RoomData"); } break;
						case 5: if (wireType == WireType.Varint) { identifier160 = reader.ReadBool(); } else { throw new ProtobufException.InvalidProtobufStream(5, "IsDevRoom"); } break;
						default: reader.Skip(fieldNumber, wireType); break;
					}
				}
			}

			public int CalculateSize(object sizeCacheId)
			{
				if (cachedSizeId == sizeCacheId) return cachedSize;
				int size = 0;
				if (identifier156 != null) size += identifier1021.GetTagSize(1) + identifier1021.GetStringSize(identifier156);
				if (identifier157 != null) size += identifier1021.GetTagSize(2) + identifier1021.GetStringSize(identifier157);
				if (identifier158) size += identifier1021.GetTagSize(3) + identifier1021.GetBoolSize(identifier158);
				if (identifier159 != null) foreach (var x in identifier159) if (x != null) size += identifier1021.GetTagSize(4) + identifier1021.GetMessageSize(x, sizeCacheId);
				if (identifier160) size += identifier1021.GetTagSize(5) + identifier1021.GetBoolSize(identifier160);
				cachedSizeId = sizeCacheId;
				cachedSize = size;
				return size;
			}
		}

		/// <summary>CreateRoom's reply.</summary>
		public class identifier161 : IProtobufMessage
		{
			private object cachedSizeId;
			private int cachedSize;
			public string identifier162 { get; set; }

			public void Serialize(identifier1022 writer, object sizeCacheId)
			{
				if (identifier162 != null) { writer.WriteTag(1, WireType.LengthDelimited); writer.WriteString(identifier162); }
			}

			public void Deserialize(identifier1020 reader)
			{
				int fieldNumber;
				WireType wireType;
				while (reader.ReadHeader(out fieldNumber, out wireType))
				{
					switch (fieldNumber)
					{
						case 1: if (wireType == WireType.LengthDelimited) { identifier162 = reader.ReadString(); } else { throw new ProtobufException.InvalidProtobufStream(1, "RoomId"); } break;
						default: reader.Skip(fieldNumber, wireType); break;
					}
				}
			}

			public int CalculateSize(object sizeCacheId)
			{
				if (cachedSizeId == sizeCacheId) return cachedSize;
				int size = 0;
				if (identifier162 != null) size += identifier1021.GetTagSize(1) + identifier1021.GetStringSize(identifier162);
				cachedSizeId = sizeCacheId;
				cachedSize = size;
				return size;
			}
		}

		/// <summary>SaveObjectChanges' reply.</summary>
		public class identifier274 : IProtobufMessage
		{
			private object cachedSizeId;
			private int cachedSize;
			public List<string> identifier275 { get; set; }

			public void Serialize(identifier1022 writer, object sizeCacheId)
			{
				if (identifier275 != null) foreach (var x in identifier275) if (x != null) { writer.WriteTag(1, WireType.LengthDelimited); writer.WriteString(x); }
			}

			public void Deserialize(identifier1020 reader)
			{
				int fieldNumber;
				WireType wireType;
				while (reader.ReadHeader(out fieldNumber, out wireType))
				{
					switch (fieldNumber)
					{
						case 1: if (wireType == WireType.LengthDelimited) { if (identifier275 == null) identifier275 = new List<string>(); identifier275.Add(reader.ReadString()); } else { throw new ProtobufException.InvalidProtobufStream(1, "Versions"); } break;
						default: reader.Skip(fieldNumber, wireType); break;
					}
				}
			}

			public int CalculateSize(object sizeCacheId)
			{
				if (cachedSizeId == sizeCacheId) return cachedSize;
				int size = 0;
				if (identifier275 != null) foreach (var x in identifier275) if (x != null) size += identifier1021.GetTagSize(1) + identifier1021.GetStringSize(x);
				cachedSizeId = sizeCacheId;
				cachedSize = size;
				return size;
			}
		}

		/// <summary>DeleteObjects' arguments.</summary>
		public class identifier278 : IProtobufMessage
		{
			private object cachedSizeId;
			private int cachedSize;
			public List<identifier258> identifier279 { get; set; }

			public void Serialize(identifier1022 writer, object sizeCacheId)
			{
				if (identifier279 != null) foreach (var x in identifier279) if (x != null) { writer.WriteTag(1, WireType.LengthDelimited); writer.WriteMessage(x, sizeCacheId); }
			}

			public void Deserialize(identifier1020 reader)
			{
				int fieldNumber;
				WireType wireType;
				while (reader.ReadHeader(out fieldNumber, out wireType))
				{
					switch (fieldNumber)
					{
						case 1: if (wireType == WireType.LengthDelimited) { if (identifier279 == null) identifier279 = new List<identifier258>(); identifier279.Add(reader.ReadMessage(new identifier258())); } else { throw new ProtobufException.InvalidProtobufStream(1, "ObjectIds"); } break;
						default: reader.Skip(fieldNumber, wireType); break;
					}
				}
			}

			public int CalculateSize(object sizeCacheId)
			{
				if (cachedSizeId == sizeCacheId) return cachedSize;
				int size = 0;
				if (identifier279 != null) foreach (var x in identifier279) if (x != null) size += identifier1021.GetTagSize(1) + identifier1021.GetMessageSize(x, sizeCacheId);
				cachedSizeId = sizeCacheId;
				cachedSize = size;
				return size;
			}
		}

		/// <summary>LoadMatchingObjects' arguments.</summary>
		public class identifier282 : IProtobufMessage
		{
			private object cachedSizeId;
			private int cachedSize;
			public string identifier283 { get; set; }
			public string identifier284 { get; set; }
			public List<identifier231> identifier285 { get; set; }
			public int identifier286 { get; set; }

			public void Serialize(identifier1022 writer, object sizeCacheId)
			{
				if (identifier283 != null) { writer.WriteTag(1, WireType.LengthDelimited); writer.WriteString(identifier283); }
				if (identifier284 != null) { writer.WriteTag(2, WireType.LengthDelimited); writer.WriteString(identifier284); }
				if (identifier285 != null) foreach (var x in identifier285) if (x != null) { writer.WriteTag(3, WireType.LengthDelimited); writer.WriteMessage(x, sizeCacheId); }
				if (identifier286 != 0) { writer.WriteTag(4, WireType.Varint); writer.WriteInt32(identifier286); }
			}

			public void Deserialize(identifier1020 reader)
			{
				int fieldNumber;
				WireType wireType;
				while (reader.ReadHeader(out fieldNumber, out wireType))
				{
					switch (fieldNumber)
					{
						case 1: if (wireType == WireType.LengthDelimited) { identifier283 = reader.ReadString(); } else { throw new ProtobufException.InvalidProtobufStream(1, "Table"); } break;
						case 2: if (wireType == WireType.LengthDelimited) { identifier284 = reader.ReadString(); } else { throw new ProtobufException.InvalidProtobufStream(2, "Index"); } break;
						case 3: if (wireType == WireType.LengthDelimited) { if (identifier285 == null) identifier285 = new List<identifier231>(); identifier285.Add(reader.ReadMessage(new identifier231())); } else { throw new ProtobufException.InvalidProtobufStream(3, "IndexValue"); } break;
						case 4: if (wireType == WireType.Varint) { identifier286 = reader.ReadInt32(); } else { throw new ProtobufException.InvalidProtobufStream(4, "Limit"); } break;
						default: reader.Skip(fieldNumber, wireType); break;
					}
				}
			}

			public int CalculateSize(object sizeCacheId)
			{
				if (cachedSizeId == sizeCacheId) return cachedSize;
				int size = 0;
				if (identifier283 != null) size += identifier1021.GetTagSize(1) + identifier1021.GetStringSize(identifier283);
				if (identifier284 != null) size += identifier1021.GetTagSize(2) + identifier1021.GetStringSize(identifier284);
				if (identifier285 != null) foreach (var x in identifier285) if (x != null) size += identifier1021.GetTagSize(3) + identifier1021.GetMessageSize(x, sizeCacheId);
				if (identifier286 != 0) size += identifier1021.GetTagSize(4) + identifier1021.GetInt32Size(identifier286);
				cachedSizeId = sizeCacheId;
				cachedSize = size;
				return size;
			}
		}

		/// <summary>LoadMatchingObjects' reply.</summary>
		public class identifier287 : IProtobufMessage
		{
			private object cachedSizeId;
			private int cachedSize;
			public List<identifier249> identifier288 { get; set; }

			public void Serialize(identifier1022 writer, object sizeCacheId)
			{
				if (identifier288 != null) foreach (var x in identifier288) if (x != null) { writer.WriteTag(1, WireType.LengthDelimited); writer.WriteMessage(x, sizeCacheId); }
			}

			public void Deserialize(identifier1020 reader)
			{
				int fieldNumber;
				WireType wireType;
				while (reader.ReadHeader(out fieldNumber, out wireType))
				{
					switch (fieldNumber)
					{
						case 1: if (wireType == WireType.LengthDelimited) { if (identifier288 == null) identifier288 = new List<identifier249>(); identifier288.Add(reader.ReadMessage(new identifier249())); } else { throw new ProtobufException.InvalidProtobufStream(1, "Objects"); } break;
						default: reader.Skip(fieldNumber, wireType); break;
					}
				}
			}

			public int CalculateSize(object sizeCacheId)
			{
				if (cachedSizeId == sizeCacheId) return cachedSize;
				int size = 0;
				if (identifier288 != null) foreach (var x in identifier288) if (x != null) size += identifier1021.GetTagSize(1) + identifier1021.GetMessageSize(x, sizeCacheId);
				cachedSizeId = sizeCacheId;
				cachedSize = size;
				return size;
			}
		}

		/// <summary>LoadIndexRange's arguments.</summary>
		public class identifier290 : IProtobufMessage
		{
			private object cachedSizeId;
			private int cachedSize;
			public string identifier291 { get; set; }
			public string identifier292 { get; set; }
			public List<identifier231> identifier293 { get; set; }
			public List<identifier231> identifier294 { get; set; }
			public int identifier295 { get; set; }

			public void Serialize(identifier1022 writer, object sizeCacheId)
			{
				if (identifier291 != null) { writer.WriteTag(1, WireType.LengthDelimited); writer.WriteString(identifier291); }
				if (identifier292 != null) { writer.WriteTag(2, WireType.LengthDelimited); writer.WriteString(identifier292); }
				if (identifier293 != null) foreach (var x in identifier293) if (x != null) { writer.WriteTag(3, WireType.LengthDelimited); writer.WriteMessage(x, sizeCacheId); }
				if (identifier294 != null) foreach (var x in identifier294) if (x != null) { writer.WriteTag(4, WireType.LengthDelimited); writer.WriteMessage(x, sizeCacheId); }
				if (identifier295 != 0) { writer.WriteTag(5, WireType.Varint); writer.WriteInt32(identifier295); }
			}

			public void Deserialize(identifier1020 reader)
			{
				int fieldNumber;
				WireType wireType;
				while (reader.ReadHeader(out fieldNumber, out wireType))
				{
					switch (fieldNumber)
					{
						case 1: if (wireType == WireType.LengthDelimited) { identifier291 = reader.ReadString(); } else { throw new ProtobufException.InvalidProtobufStream(1, "Table"); } break;
						case 2: if (wireType == WireType.LengthDelimited) { identifier292 = reader.ReadString(); } else { throw new ProtobufException.InvalidProtobufStream(2, "Index"); } break;
						case 3: if (wireType == WireType.LengthDelimited) { if (identifier293 == null) identifier293 = new List<identifier231>(); identifier293.Add(reader.ReadMessage(new identifier231())); } else { throw new ProtobufException.InvalidProtobufStream(3, "StartIndexValue"); } break;
						case 4: if (wireType == WireType.LengthDelimited) { if (identifier294 == null) identifier294 = new List<identifier231>(); identifier294.Add(reader.ReadMessage(new identifier231())); } else { throw new ProtobufException.InvalidProtobufStream(4, "StopIndexValue"); } break;
						case 5: if (wireType == WireType.Varint) { identifier295 = reader.ReadInt32(); } else { throw new ProtobufException.InvalidProtobufStream(5, "Limit"); } break;
						default: reader.Skip(fieldNumber, wireType); break;
					}
				}
			}

			public int CalculateSize(object sizeCacheId)
			{
				if (cachedSizeId == sizeCacheId) return cachedSize;
				int size = 0;
				if (identifier291 != null) size += identifier1021.GetTagSize(1) + identifier1021.GetStringSize(identifier291);
				if (identifier292 != null) size += identifier1021.GetTagSize(2) + identifier1021.GetStringSize(identifier292);
				if (identifier293 != null) foreach (var x in identifier293) if (x != null) size += identifier1021.GetTagSize(3) + identifier1021.GetMessageSize(x, sizeCacheId);
				if (identifier294 != null) foreach (var x in identifier294) if (x != null) size += identifier1021.GetTagSize(4) + identifier1021.GetMessageSize(x, sizeCacheId);
				if (identifier295 != 0) size += identifier1021.GetTagSize(5) + identifier1021.GetInt32Size(identifier295);
				cachedSizeId = sizeCacheId;
				cachedSize = size;
				return size;
			}
		}

		/// <summary>PayVaultGive's reply.</summary>
		public class identifier366 : IProtobufMessage
		{
			private object cachedSizeId;
			private int cachedSize;
			public identifier328 identifier367 { get; set; }

			public void Serialize(identifier1022 writer, object sizeCacheId)
			{
				if (identifier367 != null) { writer.WriteTag(1, WireType.LengthDelimited); writer.WriteMessage(identifier367, sizeCacheId); }
			}

			public void Deserialize(identifier1020 reader)
			{
				int fieldNumber;
				WireType wireType;
				while (reader.ReadHeader(out fieldNumber, out wireType))
				{
					switch (fieldNumber)
					{
						case 1: if (wireType == WireType.LengthDelimited) { identifier367 = reader.ReadMessage(new identifier328()); } else { throw new ProtobufException.InvalidProtobufStream(1, "VaultContents"); } break;
						default: reader.Skip(fieldNumber, wireType); break;
					}
				}
			}

			public int CalculateSize(object sizeCacheId)
			{
				if (cachedSizeId == sizeCacheId) return cachedSize;
				int size = 0;
				if (identifier367 != null) size += identifier1021.GetTagSize(1) + identifier1021.GetMessageSize(identifier367, sizeCacheId);
				cachedSizeId = sizeCacheId;
				cachedSize = size;
				return size;
			}
		}

		/// <summary>PayVaultPaymentInfo's arguments.</summary>
		public class identifier369 : IProtobufMessage
		{
			private object cachedSizeId;
			private int cachedSize;
			public string identifier370 { get; set; }
			public List<identifier116> identifier371 { get; set; }
			public List<identifier358> identifier372 { get; set; }

			public void Serialize(identifier1022 writer, object sizeCacheId)
			{
				if (identifier370 != null) { writer.WriteTag(1, WireType.LengthDelimited); writer.WriteString(identifier370); }
				if (identifier371 != null) foreach (var x in identifier371) if (x != null) { writer.WriteTag(2, WireType.LengthDelimited); writer.WriteMessage(x, sizeCacheId); }
				if (identifier372 != null) foreach (var x in identifier372) if (x != null) { writer.WriteTag(3, WireType.LengthDelimited); writer.WriteMessage(x, sizeCacheId); }
			}

			public void Deserialize(identifier1020 reader)
			{
				int fieldNumber;
				WireType wireType;
				while (reader.ReadHeader(out fieldNumber, out wireType))
				{
					switch (fieldNumber)
					{
						case 1: if (wireType == WireType.LengthDelimited) { identifier370 = reader.ReadString(); } else { throw new ProtobufException.InvalidProtobufStream(1, "Provider"); } break;
						case 2: if (wireType == WireType.LengthDelimited) { if (identifier371 == null) identifier371 = new List<identifier116>(); identifier371.Add(reader.ReadMessage(new identifier116())); } else { throw new ProtobufException.InvalidProtobufStream(2, "PurchaseArguments"); } break;
						case 3: if (wireType == WireType.LengthDelimited) { if (identifier372 == null) identifier372 = new List<identifier358>(); identifier372.Add(reader.ReadMessage(new identifier358())); } else { throw new ProtobufException.InvalidProtobufStream(3, "Items"); } break;
						default: reader.Skip(fieldNumber, wireType); break;
					}
				}
			}

			public int CalculateSize(object sizeCacheId)
			{
				if (cachedSizeId == sizeCacheId) return cachedSize;
				int size = 0;
				if (identifier370 != null) size += identifier1021.GetTagSize(1) + identifier1021.GetStringSize(identifier370);
				if (identifier371 != null) foreach (var x in identifier371) if (x != null) size += identifier1021.GetTagSize(2) + identifier1021.GetMessageSize(x, sizeCacheId);
				if (identifier372 != null) foreach (var x in identifier372) if (x != null) size += identifier1021.GetTagSize(3) + identifier1021.GetMessageSize(x, sizeCacheId);
				cachedSizeId = sizeCacheId;
				cachedSize = size;
				return size;
			}
		}

		/// <summary>PayVaultPaymentInfo's reply.</summary>
		public class identifier373 : IProtobufMessage
		{
			private object cachedSizeId;
			private int cachedSize;
			public List<identifier116> identifier374 { get; set; }

			public void Serialize(identifier1022 writer, object sizeCacheId)
			{
				if (identifier374 != null) foreach (var x in identifier374) if (x != null) { writer.WriteTag(1, WireType.LengthDelimited); writer.WriteMessage(x, sizeCacheId); }
			}

			public void Deserialize(identifier1020 reader)
			{
				int fieldNumber;
				WireType wireType;
				while (reader.ReadHeader(out fieldNumber, out wireType))
				{
					switch (fieldNumber)
					{
						case 1: if (wireType == WireType.LengthDelimited) { if (identifier374 == null) identifier374 = new List<identifier116>(); identifier374.Add(reader.ReadMessage(new identifier116())); } else { throw new ProtobufException.InvalidProtobufStream(1, "ProviderArguments"); } break;
						default: reader.Skip(fieldNumber, wireType); break;
					}
				}
			}

			public int CalculateSize(object sizeCacheId)
			{
				if (cachedSizeId == sizeCacheId) return cachedSize;
				int size = 0;
				if (identifier374 != null) foreach (var x in identifier374) if (x != null) size += identifier1021.GetTagSize(1) + identifier1021.GetMessageSize(x, sizeCacheId);
				cachedSizeId = sizeCacheId;
				cachedSize = size;
				return size;
			}
		}

		/// <summary>PayVaultUsePaymentInfo's arguments.</summary>
		public class identifier376 : IProtobufMessage
		{
			private object cachedSizeId;
			private int cachedSize;
			public string identifier377 { get; set; }
			public List<identifier116> identifier378 { get; set; }

			public void Serialize(identifier1022 writer, object sizeCacheId)
			{
				if (identifier377 != null) { writer.WriteTag(1, WireType.LengthDelimited); writer.WriteString(identifier377); }
				if (identifier378 != null) foreach (var x in identifier378) if (x != null) { writer.WriteTag(2, WireType.LengthDelimited); writer.WriteMessage(x, sizeCacheId); }
			}

			public void Deserialize(identifier1020 reader)
			{
				int fieldNumber;
				WireType wireType;
				while (reader.ReadHeader(out fieldNumber, out wireType))
				{
					switch (fieldNumber)
					{
						case 1: if (wireType == WireType.LengthDelimited) { identifier377 = reader.ReadString(); } else { throw new ProtobufException.InvalidProtobufStream(1, "Provider"); } break;
						case 2: if (wireType == WireType.LengthDelimited) { if (identifier378 == null) identifier378 = new List<identifier116>(); identifier378.Add(reader.ReadMessage(new identifier116())); } else { throw new ProtobufException.InvalidProtobufStream(2, "ProviderArguments"); } break;
						default: reader.Skip(fieldNumber, wireType); break;
					}
				}
			}

			public int CalculateSize(object sizeCacheId)
			{
				if (cachedSizeId == sizeCacheId) return cachedSize;
				int size = 0;
				if (identifier377 != null) size += identifier1021.GetTagSize(1) + identifier1021.GetStringSize(identifier377);
				if (identifier378 != null) foreach (var x in identifier378) if (x != null) size += identifier1021.GetTagSize(2) + identifier1021.GetMessageSize(x, sizeCacheId);
				cachedSizeId = sizeCacheId;
				cachedSize = size;
				return size;
			}
		}

		/// <summary>PartnerPayTrigger's arguments.</summary>
		public class identifier383 : IProtobufMessage
		{
			private object cachedSizeId;
			private int cachedSize;
			public string identifier384 { get; set; }
			public uint identifier385 { get; set; }

			public void Serialize(identifier1022 writer, object sizeCacheId)
			{
				if (identifier384 != null) { writer.WriteTag(1, WireType.LengthDelimited); writer.WriteString(identifier384); }
				if (identifier385 != 0) { writer.WriteTag(2, WireType.Varint); writer.WriteUInt32(identifier385); }
			}

			public void Deserialize(identifier1020 reader)
			{
				int fieldNumber;
				WireType wireType;
				while (reader.ReadHeader(out fieldNumber, out wireType))
				{
					switch (fieldNumber)
					{
						case 1: if (wireType == WireType.LengthDelimited) { identifier384 = reader.ReadString(); } else { throw new ProtobufException.InvalidProtobufStream(1, "Key"); } break;
						case 2: if (wireType == WireType.Varint) { identifier385 = reader.ReadUInt32(); } else { throw new ProtobufException.InvalidProtobufStream(2, "Count"); } break;
						default: reader.Skip(fieldNumber, wireType); break;
					}
				}
			}

			public int CalculateSize(object sizeCacheId)
			{
				if (cachedSizeId == sizeCacheId) return cachedSize;
				int size = 0;
				if (identifier384 != null) size += identifier1021.GetTagSize(1) + identifier1021.GetStringSize(identifier384);
				if (identifier385 != 0) size += identifier1021.GetTagSize(2) + identifier1021.GetUInt32Size(identifier385);
				cachedSizeId = sizeCacheId;
				cachedSize = size;
				return size;
			}
		}

		/// <summary>PartnerPaySetTag's arguments.</summary>
		public class identifier388 : IProtobufMessage
		{
			private object cachedSizeId;
			private int cachedSize;
			public string identifier389 { get; set; }

			public void Serialize(identifier1022 writer, object sizeCacheId)
			{
				if (identifier389 != null) { writer.WriteTag(1, WireType.LengthDelimited); writer.WriteString(identifier389); }
			}

			public void Deserialize(identifier1020 reader)
			{
				int fieldNumber;
				WireType wireType;
				while (reader.ReadHeader(out fieldNumber, out wireType))
				{
					switch (fieldNumber)
					{
						case 1: if (wireType == WireType.LengthDelimited) { identifier389 = reader.ReadString(); } else { throw new ProtobufException.InvalidProtobufStream(1, "PartnerId"); } break;
						default: reader.Skip(fieldNumber, wireType); break;
					}
				}
			}

			public int CalculateSize(object sizeCacheId)
			{
				if (cachedSizeId == sizeCacheId) return cachedSize;
				int size = 0;
				if (identifier389 != null) size += identifier1021.GetTagSize(1) + identifier1021.GetStringSize(identifier389);
				cachedSizeId = sizeCacheId;
				cachedSize = size;
				return size;
			}
		}

		/// <summary>NotificationsRefresh's arguments.</summary>
		public class identifier392 : IProtobufMessage
		{
			private object cachedSizeId;
			private int cachedSize;
			public string identifier393 { get; set; }

			public void Serialize(identifier1022 writer, object sizeCacheId)
			{
				if (identifier393 != null) { writer.WriteTag(1, WireType.LengthDelimited); writer.WriteString(identifier393); }
			}

			public void Deserialize(identifier1020 reader)
			{
				int fieldNumber;
				WireType wireType;
				while (reader.ReadHeader(out fieldNumber, out wireType))
				{
					switch (fieldNumber)
					{
						case 1: if (wireType == WireType.LengthDelimited) { identifier393 = reader.ReadString(); } else { throw new ProtobufException.InvalidProtobufStream(1, "LastVersion"); } break;
						default: reader.Skip(fieldNumber, wireType); break;
					}
				}
			}

			public int CalculateSize(object sizeCacheId)
			{
				if (cachedSizeId == sizeCacheId) return cachedSize;
				int size = 0;
				if (identifier393 != null) size += identifier1021.GetTagSize(1) + identifier1021.GetStringSize(identifier393);
				cachedSizeId = sizeCacheId;
				cachedSize = size;
				return size;
			}
		}

		/// <summary>NotificationsRegisterEndpoints' arguments.</summary>
		public class identifier403 : IProtobufMessage
		{
			private object cachedSizeId;
			private int cachedSize;
			public string identifier404 { get; set; }
			public List<identifier397> identifier405 { get; set; }

			public void Serialize(identifier1022 writer, object sizeCacheId)
			{
				if (identifier404 != null) { writer.WriteTag(1, WireType.LengthDelimited); writer.WriteString(identifier404); }
				if (identifier405 != null) foreach (var x in identifier405) if (x != null) { writer.WriteTag(2, WireType.LengthDelimited); writer.WriteMessage(x, sizeCacheId); }
			}

			public void Deserialize(identifier1020 reader)
			{
				int fieldNumber;
				WireType wireType;
				while (reader.ReadHeader(out fieldNumber, out wireType))
				{
					switch (fieldNumber)
					{
						case 1: if (wireType == WireType.LengthDelimited) { identifier404 = reader.ReadString(); } else { throw new ProtobufException.InvalidProtobufStream(1, "LastVersion"); } break;
						case 2: if (wireType == WireType.LengthDelimited) { if (identifier405 == null) identifier405 = new List<identifier397>(); identifier405.Add(reader.ReadMessage(new identifier397())); } else { throw new ProtobufException.InvalidProtobufStream(2, "Endpoints"); } break;
						default: reader.Skip(fieldNumber, wireType); break;
					}
				}
			}

			public int CalculateSize(object sizeCacheId)
			{
				if (cachedSizeId == sizeCacheId) return cachedSize;
				int size = 0;
				if (identifier404 != null) size += identifier1021.GetTagSize(1) + identifier1021.GetStringSize(identifier404);
				if (identifier405 != null) foreach (var x in identifier405) if (x != null) size += identifier1021.GetTagSize(2) + identifier1021.GetMessageSize(x, sizeCacheId);
				cachedSizeId = sizeCacheId;
				cachedSize = size;
				return size;
			}
		}

		/// <summary>Steam connect arguments (method 421).</summary>
		public class identifier625 : IProtobufMessage
		{
			private object cachedSizeId;
			private int cachedSize;
			public string identifier626 { get; set; }
			public string identifier627 { get; set; }
			public string identifier628 { get; set; }
			public List<string> identifier629 { get; set; }
			public string identifier630 { get; set; }
			public List<identifier116> identifier631 { get; set; }

			public void Serialize(identifier1022 writer, object sizeCacheId)
			{
				if (identifier626 != null) { writer.WriteTag(1, WireType.LengthDelimited); writer.WriteString(identifier626); }
				if (identifier627 != null) { writer.WriteTag(2, WireType.LengthDelimited); writer.WriteString(identifier627); }
				if (identifier628 != null) { writer.WriteTag(3, WireType.LengthDelimited); writer.WriteString(identifier628); }
				if (identifier629 != null) foreach (var x in identifier629) if (x != null) { writer.WriteTag(4, WireType.LengthDelimited); writer.WriteString(x); }
				if (identifier630 != null) { writer.WriteTag(5, WireType.LengthDelimited); writer.WriteString(identifier630); }
				if (identifier631 != null) foreach (var x in identifier631) if (x != null) { writer.WriteTag(6, WireType.LengthDelimited); writer.WriteMessage(x, sizeCacheId); }
			}

			public void Deserialize(identifier1020 reader)
			{
				int fieldNumber;
				WireType wireType;
				while (reader.ReadHeader(out fieldNumber, out wireType))
				{
					switch (fieldNumber)
					{
						case 1: if (wireType == WireType.LengthDelimited) { identifier626 = reader.ReadString(); } else { throw new ProtobufException.InvalidProtobufStream(1, "GameId"); } break;
						case 2: if (wireType == WireType.LengthDelimited) { identifier627 = reader.ReadString(); } else { throw new ProtobufException.InvalidProtobufStream(2, "SteamAppId"); } break;
						case 3: if (wireType == WireType.LengthDelimited) { identifier628 = reader.ReadString(); } else { throw new ProtobufException.InvalidProtobufStream(3, "SteamSessionTicket"); } break;
						case 4: if (wireType == WireType.LengthDelimited) { if (identifier629 == null) identifier629 = new List<string>(); identifier629.Add(reader.ReadString()); } else { throw new ProtobufException.InvalidProtobufStream(4, "PlayerInsightSegments"); } break;
						case 5: if (wireType == WireType.LengthDelimited) { identifier630 = reader.ReadString(); } else { throw new ProtobufException.InvalidProtobufStream(5, "ClientAPI"); } break;
						case 6: if (wireType == WireType.LengthDelimited) { if (identifier631 == null) identifier631 = new List<identifier116>(); identifier631.Add(reader.ReadMessage(new identifier116())); } else { throw new ProtobufException.InvalidProtobufStream(6, "ClientInfo"); } break;
						default: reader.Skip(fieldNumber, wireType); break;
					}
				}
			}

			public int CalculateSize(object sizeCacheId)
			{
				if (cachedSizeId == sizeCacheId) return cachedSize;
				int size = 0;
				if (identifier626 != null) size += identifier1021.GetTagSize(1) + identifier1021.GetStringSize(identifier626);
				if (identifier627 != null) size += identifier1021.GetTagSize(2) + identifier1021.GetStringSize(identifier627);
				if (identifier628 != null) size += identifier1021.GetTagSize(3) + identifier1021.GetStringSize(identifier628);
				if (identifier629 != null) foreach (var x in identifier629) if (x != null) size += identifier1021.GetTagSize(4) + identifier1021.GetStringSize(x);
				if (identifier630 != null) size += identifier1021.GetTagSize(5) + identifier1021.GetStringSize(identifier630);
				if (identifier631 != null) foreach (var x in identifier631) if (x != null) size += identifier1021.GetTagSize(6) + identifier1021.GetMessageSize(x, sizeCacheId);
				cachedSizeId = sizeCacheId;
				cachedSize = size;
				return size;
			}
		}
	}
}
