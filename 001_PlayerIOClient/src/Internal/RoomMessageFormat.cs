using System;
using System.IO;

namespace PlayerIOClient.Internal
{
	/// <summary>
	/// How a room connection puts a Message on the wire: a 4-byte length, then the type and each
	/// value with a one-byte tag. The room server reads and writes the same frames.
	/// </summary>
	public static class RoomMessageFormat
	{
		enum Tag : byte { String, Int, UInt, Long, ULong, Bool, Float, Double, Bytes }

		/// <summary>The connection's own requests and answers; the room's messages never start with \u0001.</summary>
		public const string Join = "\u0001join", Joined = "\u0001joined", Refused = "\u0001refused",
			Ping = "\u0001ping", Pong = "\u0001pong",
			LobbyJoin = "\u0001lobby-join", LobbyLeave = "\u0001lobby-leave", LobbyStore = "\u0001lobby-store",
			LobbyGet = "\u0001lobby-get", LobbyMessages = "\u0001lobby-messages",
			LobbyRemove = "\u0001lobby-remove", LobbyRemoved = "\u0001lobby-removed";

		public static byte[] Frame(Message message)
		{
			var body = new MemoryStream();
			var writer = new System.IO.BinaryWriter(body);
			writer.Write(message.Type);
			writer.Write((int)message.Count);
			foreach (object value in message.ToArray())
				WriteValue(writer, value);
			var frame = new MemoryStream();
			var framer = new System.IO.BinaryWriter(frame);
			framer.Write((int)body.Length);
			framer.Write(body.ToArray());
			return frame.ToArray();
		}

		static void WriteValue(System.IO.BinaryWriter writer, object value)
		{
			if (value is string) { writer.Write((byte)Tag.String); writer.Write((string)value); }
			else if (value is int) { writer.Write((byte)Tag.Int); writer.Write((int)value); }
			else if (value is uint) { writer.Write((byte)Tag.UInt); writer.Write((uint)value); }
			else if (value is long) { writer.Write((byte)Tag.Long); writer.Write((long)value); }
			else if (value is ulong) { writer.Write((byte)Tag.ULong); writer.Write((ulong)value); }
			else if (value is bool) { writer.Write((byte)Tag.Bool); writer.Write((bool)value); }
			else if (value is float) { writer.Write((byte)Tag.Float); writer.Write((float)value); }
			else if (value is double) { writer.Write((byte)Tag.Double); writer.Write((double)value); }
			else if (value is byte[]) { var bytes = (byte[])value; writer.Write((byte)Tag.Bytes); writer.Write(bytes.Length); writer.Write(bytes); }
			else throw new PlayerIOError(ErrorCode.GeneralError, "A message cannot carry a value of type " + (value == null ? "null" : value.GetType().Name));
		}

		/// <summary>Reads one frame; null when the stream ends before one starts.</summary>
		public static Message ReadFrame(Stream stream)
		{
			byte[] length = ReadExactly(stream, 4);
			if (length == null)
				return null;
			byte[] body = ReadExactly(stream, BitConverter.ToInt32(length, 0));
			if (body == null)
				throw new EndOfStreamException("The connection closed inside a message");
			var reader = new System.IO.BinaryReader(new MemoryStream(body));
			var message = new MessageImpl(reader.ReadString());
			int count = reader.ReadInt32();
			for (int i = 0; i < count; i++)
			{
				switch ((Tag)reader.ReadByte())
				{
					case Tag.String: message.Add(reader.ReadString()); break;
					case Tag.Int: message.Add(reader.ReadInt32()); break;
					case Tag.UInt: message.Add(reader.ReadUInt32()); break;
					case Tag.Long: message.Add(reader.ReadInt64()); break;
					case Tag.ULong: message.Add(reader.ReadUInt64()); break;
					case Tag.Bool: message.Add(reader.ReadBoolean()); break;
					case Tag.Float: message.Add(reader.ReadSingle()); break;
					case Tag.Double: message.Add(reader.ReadDouble()); break;
					case Tag.Bytes: message.Add(reader.ReadBytes(reader.ReadInt32())); break;
					default: throw new InvalidDataException("Unknown value tag in a room message");
				}
			}
			return message;
		}

		static byte[] ReadExactly(Stream stream, int count)
		{
			var buffer = new byte[count];
			int read = 0;
			while (read < count)
			{
				int n = stream.Read(buffer, read, count - read);
				if (n <= 0)
					return null;
				read += n;
			}
			return buffer;
		}
	}
}
