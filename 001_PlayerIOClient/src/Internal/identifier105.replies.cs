using System.Collections.Generic;

namespace PlayerIOClient.Internal
{
	/// <summary>
	/// The generated messages identifier105's calls name that the files do not hold, and the missing
	/// halves of the partial ones, written the way Protobuf.cs generates them.
	/// </summary>
	public abstract partial class identifier105
	{
		/// <summary>Connect's reply (method 10): ManagementClient's AuthenticateOutput.</summary>
		public class identifier119 : ManagementClient.AuthenticateOutput, identifier996 { }

		/// <summary>Authenticate's reply: AuthenticateOutputProto.</summary>
		public class identifier141 : AuthenticateOutputProto, identifier996 { }

		/// <summary>
		/// A message whose fields no caller sets or reads: it writes nothing and skips every field it reads.
		/// </summary>
		public abstract class identifier1024 : identifier996
		{
			public void Serialize(identifier1022 writer, object sizeCacheId) { }

			public void Deserialize(identifier1020 reader)
			{
				int fieldNumber;
				identifier1000 wireType;
				while (reader.ReadHeader(out fieldNumber, out wireType)) reader.Skip(fieldNumber, wireType);
			}

			public int CalculateSize(object sizeCacheId) { return 0; }
		}

		/// <summary>A BigDB object changeset of SaveObjectChanges.</summary>
		public class identifier268 : identifier1024 { }
		/// <summary>PayVaultUsePaymentInfo's reply.</summary>
		public class identifier379 : identifier1024 { }
		/// <summary>NotificationsRefresh's reply.</summary>
		public class identifier394 : identifier1024 { }
		/// <summary>A notification endpoint of NotificationsRegisterEndpoints.</summary>
		public class identifier397 : identifier1024 { }
		/// <summary>NotificationsRegisterEndpoints' reply.</summary>
		public class identifier406 : identifier1024 { }

		/// <summary>A resource use reported by ServerHeartbeat.</summary>
		public class identifier703 : identifier1024 { }
		/// <summary>ServerHeartbeat's reply.</summary>
		public class identifier720 : identifier1024 { }
		/// <summary>DevServerLogin's reply.</summary>
		public class identifier734 : identifier1024 { }
		/// <summary>SocialRefresh's reply.</summary>
		public class identifier748 : identifier1024 { }
		/// <summary>A profile of SocialLoadProfiles.</summary>
		public class identifier752 : identifier1024 { }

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
				if (identifier265 != 0) { writer.WriteTag(1, identifier1000.Varint); writer.WriteInt32((int)identifier265); }
				if (identifier266 != null) foreach (var x in identifier266) if (x != null) { writer.WriteTag(2, identifier1000.LengthDelimited); writer.WriteMessage(x, sizeCacheId); }
				if (identifier267) { writer.WriteTag(3, identifier1000.Varint); writer.WriteBool(identifier267); }
			}

			public void Deserialize(identifier1020 reader)
			{
				int fieldNumber;
				identifier1000 wireType;
				while (reader.ReadHeader(out fieldNumber, out wireType))
				{
					switch (fieldNumber)
					{
						case 1: if (wireType == identifier1000.Varint) { identifier265 = (LockType)reader.ReadInt32(); } else { throw new identifier1015.identifier1016(1, "LockType"); } break;
						case 2: if (wireType == identifier1000.LengthDelimited) { if (identifier266 == null) identifier266 = new List<identifier268>(); identifier266.Add(reader.ReadMessage(new identifier268())); } else { throw new identifier1015.identifier1016(2, "Changesets"); } break;
						case 3: if (wireType == identifier1000.Varint) { identifier267 = reader.ReadBool(); } else { throw new identifier1015.identifier1016(3, "CreateIfMissing"); } break;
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
				if (identifier297 != null) foreach (var x in identifier297) if (x != null) { writer.WriteTag(1, identifier1000.LengthDelimited); writer.WriteMessage(x, sizeCacheId); }
			}

			public void Deserialize(identifier1020 reader)
			{
				int fieldNumber;
				identifier1000 wireType;
				while (reader.ReadHeader(out fieldNumber, out wireType))
				{
					if (fieldNumber != 1) { reader.Skip(fieldNumber, wireType); continue; }
					if (wireType != identifier1000.LengthDelimited) throw new identifier1015.identifier1016(1, "Objects");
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
				identifier1000 wireType;
				while (reader.ReadHeader(out fieldNumber, out wireType))
				{
					if (fieldNumber != 1) { reader.Skip(fieldNumber, wireType); continue; }
					if (wireType != identifier1000.LengthDelimited) throw new identifier1015.identifier1016(1, "Items");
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
		public class identifier574 : RegisterErrorProto, identifier996
		{
			public int identifier575 { get { return ErrorCode; } }
			public string identifier576 { get { return Message; } }
			public string identifier577 { get { return UsernameError; } }
			public string identifier578 { get { return PasswordError; } }
			public string identifier579 { get { return EmailError; } }
			public string identifier580 { get { return CaptchaError; } }
		}

		/// <summary>GetGameAssemblyUrl's arguments.</summary>
		public class identifier724 : identifier996
		{
			private object cachedSizeId;
			private int cachedSize;
			public string identifier725 { get; set; }
			public string identifier726 { get; set; }
			public string identifier727 { get; set; }

			public void Serialize(identifier1022 writer, object sizeCacheId)
			{
				if (identifier725 != null) { writer.WriteTag(1, identifier1000.LengthDelimited); writer.WriteString(identifier725); }
				if (identifier726 != null) { writer.WriteTag(2, identifier1000.LengthDelimited); writer.WriteString(identifier726); }
				if (identifier727 != null) { writer.WriteTag(3, identifier1000.LengthDelimited); writer.WriteString(identifier727); }
			}

			public void Deserialize(identifier1020 reader)
			{
				int fieldNumber;
				identifier1000 wireType;
				while (reader.ReadHeader(out fieldNumber, out wireType))
				{
					switch (fieldNumber)
					{
						case 1: if (wireType == identifier1000.LengthDelimited) { identifier725 = reader.ReadString(); } else { throw new identifier1015.identifier1016(1, "ClusterAccessKey"); } break;
						case 2: if (wireType == identifier1000.LengthDelimited) { identifier726 = reader.ReadString(); } else { throw new identifier1015.identifier1016(2, "GameCodeId"); } break;
						case 3: if (wireType == identifier1000.LengthDelimited) { identifier727 = reader.ReadString(); } else { throw new identifier1015.identifier1016(3, "MachineId"); } break;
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
		public class identifier728 : identifier996
		{
			private object cachedSizeId;
			private int cachedSize;
			public List<string> identifier729 { get; set; }

			public void Serialize(identifier1022 writer, object sizeCacheId)
			{
				if (identifier729 != null) foreach (var x in identifier729) if (x != null) { writer.WriteTag(1, identifier1000.LengthDelimited); writer.WriteString(x); }
			}

			public void Deserialize(identifier1020 reader)
			{
				int fieldNumber;
				identifier1000 wireType;
				while (reader.ReadHeader(out fieldNumber, out wireType))
				{
					switch (fieldNumber)
					{
						case 1: if (wireType == identifier1000.LengthDelimited) { if (identifier729 == null) identifier729 = new List<string>(); identifier729.Add(reader.ReadString()); } else { throw new identifier1015.identifier1016(1, "Urls"); } break;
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
		public class identifier731 : identifier996
		{
			private object cachedSizeId;
			private int cachedSize;
			public string identifier732 { get; set; }
			public string identifier733 { get; set; }

			public void Serialize(identifier1022 writer, object sizeCacheId)
			{
				if (identifier732 != null) { writer.WriteTag(1, identifier1000.LengthDelimited); writer.WriteString(identifier732); }
				if (identifier733 != null) { writer.WriteTag(2, identifier1000.LengthDelimited); writer.WriteString(identifier733); }
			}

			public void Deserialize(identifier1020 reader)
			{
				int fieldNumber;
				identifier1000 wireType;
				while (reader.ReadHeader(out fieldNumber, out wireType))
				{
					switch (fieldNumber)
					{
						case 1: if (wireType == identifier1000.LengthDelimited) { identifier732 = reader.ReadString(); } else { throw new identifier1015.identifier1016(1, "Username"); } break;
						case 2: if (wireType == identifier1000.LengthDelimited) { identifier733 = reader.ReadString(); } else { throw new identifier1015.identifier1016(2, "Password"); } break;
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
		public class identifier739 : identifier996
		{
			private object cachedSizeId;
			private int cachedSize;
			public string identifier740 { get; set; }

			public void Serialize(identifier1022 writer, object sizeCacheId)
			{
				if (identifier740 != null) { writer.WriteTag(1, identifier1000.LengthDelimited); writer.WriteString(identifier740); }
			}

			public void Deserialize(identifier1020 reader)
			{
				int fieldNumber;
				identifier1000 wireType;
				while (reader.ReadHeader(out fieldNumber, out wireType))
				{
					switch (fieldNumber)
					{
						case 1: if (wireType == identifier1000.LengthDelimited) { identifier740 = reader.ReadString(); } else { throw new identifier1015.identifier1016(1, "Message"); } break;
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
		public class identifier742 : identifier996
		{
			private object cachedSizeId;
			private int cachedSize;
			public string identifier743 { get; set; }

			public void Serialize(identifier1022 writer, object sizeCacheId)
			{
				if (identifier743 != null) { writer.WriteTag(1, identifier1000.LengthDelimited); writer.WriteString(identifier743); }
			}

			public void Deserialize(identifier1020 reader)
			{
				int fieldNumber;
				identifier1000 wireType;
				while (reader.ReadHeader(out fieldNumber, out wireType))
				{
					switch (fieldNumber)
					{
						case 1: if (wireType == identifier1000.LengthDelimited) { identifier743 = reader.ReadString(); } else { throw new identifier1015.identifier1016(1, "MachineId"); } break;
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
		public class identifier744 : identifier996
		{
			private object cachedSizeId;
			private int cachedSize;
			public List<int> identifier745 { get; set; }

			public void Serialize(identifier1022 writer, object sizeCacheId)
			{
				if (identifier745 != null) foreach (var x in identifier745) { writer.WriteTag(1, identifier1000.Varint); writer.WriteInt32(x); }
			}

			public void Deserialize(identifier1020 reader)
			{
				int fieldNumber;
				identifier1000 wireType;
				while (reader.ReadHeader(out fieldNumber, out wireType))
				{
					switch (fieldNumber)
					{
						case 1: if (wireType == identifier1000.Varint) { if (identifier745 == null) identifier745 = new List<int>(); identifier745.Add(reader.ReadInt32()); } else { throw new identifier1015.identifier1016(1, "Values"); } break;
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
		public class identifier759 : identifier996
		{
			private object cachedSizeId;
			private int cachedSize;
			public List<string> identifier760 { get; set; }

			public void Serialize(identifier1022 writer, object sizeCacheId)
			{
				if (identifier760 != null) foreach (var x in identifier760) if (x != null) { writer.WriteTag(1, identifier1000.LengthDelimited); writer.WriteString(x); }
			}

			public void Deserialize(identifier1020 reader)
			{
				int fieldNumber;
				identifier1000 wireType;
				while (reader.ReadHeader(out fieldNumber, out wireType))
				{
					switch (fieldNumber)
					{
						case 1: if (wireType == identifier1000.LengthDelimited) { if (identifier760 == null) identifier760 = new List<string>(); identifier760.Add(reader.ReadString()); } else { throw new identifier1015.identifier1016(1, "UserIds"); } break;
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
		public class identifier761 : identifier996
		{
			private object cachedSizeId;
			private int cachedSize;
			public List<identifier752> identifier762 { get; set; }

			public void Serialize(identifier1022 writer, object sizeCacheId)
			{
				if (identifier762 != null) foreach (var x in identifier762) if (x != null) { writer.WriteTag(1, identifier1000.LengthDelimited); writer.WriteMessage(x, sizeCacheId); }
			}

			public void Deserialize(identifier1020 reader)
			{
				int fieldNumber;
				identifier1000 wireType;
				while (reader.ReadHeader(out fieldNumber, out wireType))
				{
					switch (fieldNumber)
					{
						case 1: if (wireType == identifier1000.LengthDelimited) { if (identifier762 == null) identifier762 = new List<identifier752>(); identifier762.Add(reader.ReadMessage(new identifier752())); } else { throw new identifier1015.identifier1016(1, "Profiles"); } break;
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

	}
}
