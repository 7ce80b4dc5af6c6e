/*
 * Serializes a list of ints as a four-byte count followed by one byte per value, and reads that
 * layout back.
 */
using System;
using System.Collections.Generic;
using System.IO;

internal sealed class IntListSerializer : SerializableData
{
	private List<int> values;

	public IntListSerializer(List<int> values)
	{
		SetValues(values);
	}

	public IntListSerializer(byte[] data)
		: base(data)
	{
	}

	public List<int> GetValues()
	{
		return values;
	}

	private void SetValues(List<int> newValues)
	{
		values = newValues;
	}

	public override byte[] Serialize()
	{
		MemoryStream stream = new MemoryStream();
		try
		{
			BinaryWriter writer = new BinaryWriter(stream);
			try
			{
				writer.Write(GetValues().Count);
				for (int i = 0; i < GetValues().Count; i++)
				{
					// Each value is narrowed to one byte, so only 0 to 255 fit, and Convert.ToByte
					// throws OverflowException otherwise. For example, [3, 200] gives 4 count
					// bytes plus 2 value bytes, 6 in all.
					writer.Write(Convert.ToByte(GetValues()[i]));
				}
				return stream.ToArray();
			}
			finally
			{
				((IDisposable)writer).Dispose();
			}
		}
		finally
		{
			((IDisposable)stream).Dispose();
		}
	}

	public override void Deserialize(byte[] data)
	{
		// Any previous list is replaced, not appended to.
		SetValues(new List<int>());
		MemoryStream stream = new MemoryStream(data);
		try
		{
			BinaryReader reader = new BinaryReader(stream);
			try
			{
				int count = reader.ReadInt32();
				for (int i = 0; i < count; i++)
				{
					GetValues().Add(Convert.ToInt32(reader.ReadByte()));
				}
			}
			finally
			{
				((IDisposable)reader).Dispose();
			}
		}
		finally
		{
			((IDisposable)stream).Dispose();
		}
	}
}
