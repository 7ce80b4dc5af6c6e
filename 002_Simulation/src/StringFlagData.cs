/*
 * Serializable string-plus-flag message with a fixed binary layout: a 32-bit length, the string's
 * ASCII bytes, then one bool byte. For example, "ab" with true gives 4 + 2 + 1 = 7 bytes.
 */
using System.IO;
using System.Text;

internal sealed class StringFlagData : SerializableData
{
	public string value;
	public bool flag;

	public StringFlagData(byte[] data) : base(data)
	{
	}

	public StringFlagData(string value)
	{
		this.value = value;
		flag = false;
	}

	public StringFlagData(string value, bool flag)
	{
		this.value = value;
		this.flag = flag;
	}

	public override byte[] Serialize()
	{
		using (MemoryStream stream = new MemoryStream())
		{
			using (BinaryWriter writer = new BinaryWriter(stream))
			{
				writer.Write(value.Length);
				// ASCII turns any non-ASCII character into '?', so such text does not round-trip,
				// but the byte count still equals value.Length.
				writer.Write(Encoding.ASCII.GetBytes(value));
				writer.Write(flag);
			}
			return stream.ToArray();
		}
	}

	public override void Deserialize(byte[] data)
	{
		using (MemoryStream stream = new MemoryStream(data))
		{
			using (BinaryReader reader = new BinaryReader(stream))
			{
				// Reads must follow the write order exactly: length first, then that many bytes,
				// then the flag.
				int length = reader.ReadInt32();
				value = Encoding.ASCII.GetString(reader.ReadBytes(length));
				flag = reader.ReadBoolean();
			}
		}
	}
}
