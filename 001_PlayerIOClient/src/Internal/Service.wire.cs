// The names Service's generated messages give the protocol-buffers codec of ProtobufWire.cs.
global using Reader = PlayerIOClient.BinaryReader;
global using Writer = PlayerIOClient.BinaryWriter;
global using ProtocolParser = PlayerIOClient.BinarySizeCalculator;

using System.IO;

namespace PlayerIOClient.Internal
{
	/// <summary>
	/// A channel like PlayerIOChannel, whose HTTP form (Http) is the channel PlayerIO.cs creates;
	/// its player token is the connection id under the name Http keeps it.
	/// </summary>
	public abstract partial class Service : PlayerIOChannel
	{
		/// <summary>The message contract of this channel: IProtobufMessage.</summary>
		public interface Message : IProtobufMessage { }

		public abstract string PlayerToken { get; set; }
		public override string connectionID { get { return PlayerToken; } set { PlayerToken = value; } }

		/// <summary>BeginViralLogin's arguments (method 524): the user name and password its caller sets.</summary>
		public class BeginViralLoginArgs : Message
		{
			private object cachedSizeId;
			private int cachedSize;
			public string Username { get; set; }
			public string Password { get; set; }

			public void Serialize(Writer writer, object sizeCacheId)
			{
				if (Username != null) { writer.WriteTag(1, Wire.LengthDelimited); writer.WriteString(Username); }
				if (Password != null) { writer.WriteTag(2, Wire.LengthDelimited); writer.WriteString(Password); }
			}

			public void Deserialize(Reader reader)
			{
				int nr;
				Wire wire;
				while (reader.ReadHeader(out nr, out wire))
				{
					if (nr == 1 && wire == Wire.LengthDelimited) Username = reader.ReadString();
					else if (nr == 2 && wire == Wire.LengthDelimited) Password = reader.ReadString();
					else if (nr == 1 || nr == 2) throw new ProtocolBufferException.MissingField(nr, nr == 1 ? "Username" : "Password");
					else reader.Skip(nr, wire);
				}
			}

			public int CalculateSize(object sizeCacheId)
			{
				if (cachedSizeId == sizeCacheId) return cachedSize;
				int size = 0;
				if (Username != null) size += ProtocolParser.GetTagSize(1) + ProtocolParser.GetStringSize(Username);
				if (Password != null) size += ProtocolParser.GetTagSize(2) + ProtocolParser.GetStringSize(Password);
				cachedSizeId = sizeCacheId;
				cachedSize = size;
				return size;
			}
		}

		/// <summary>BeginViralLoginOutput's missing half: its fields, size cache and writer (fields 1 and 2 as Deserialize reads them).</summary>
		public partial class BeginViralLoginOutput
		{
			private object cachedSizeId;
			private int cachedSize;
			public string ClusterAccessKey { get; set; }
			public string Username { get; set; }

			public void Serialize(Writer writer, object sizeCacheId)
			{
				if (ClusterAccessKey != null) { writer.WriteTag(1, Wire.LengthDelimited); writer.WriteString(ClusterAccessKey); }
				if (Username != null) { writer.WriteTag(2, Wire.LengthDelimited); writer.WriteString(Username); }
			}
		}

		/// <summary>ManagementClient's reading of an error reply, which Http's replies share.</summary>
		protected static E GetError<E>(Stream errorStream) where E : System.Exception
		{
			return ManagementClient.GetError<E>(errorStream);
		}
	}
}
