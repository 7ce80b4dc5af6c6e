using System.Collections.Generic;

namespace PlayerIOClient.Internal
{
	/// <summary>
	/// The generated messages identifier105's calls name that the files do not hold, and the missing
	/// halves of the partial ones, written the way Protobuf.cs generates them.
	/// </summary>
	public abstract partial class identifier105
	{
		/// <summary>Connect's reply: the token, user and PlayerInsight state, the shape of RegisterOutputProto.</summary>
		public class identifier119 : RegisterOutputProto, identifier996 { }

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
	}
}
