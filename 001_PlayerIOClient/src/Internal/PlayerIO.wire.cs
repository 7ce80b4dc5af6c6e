// The names Internal/PlayerIO.cs's generated messages give the protocol-buffers codec of
// ProtobufWire.cs.
global using CodedInputStream = PlayerIOClient.BinaryReader;
global using CodedOutputStream = PlayerIOClient.BinaryWriter;
global using SizeCalculator = PlayerIOClient.BinarySizeCalculator;
global using CodedErrors = PlayerIOClient.Internal.ProtobufException;

using System.Collections.Generic;

namespace PlayerIOClient.Internal
{
	/// <summary>A channel like ApiChannelBase, whose Call its callers use (PayVault buy 178 and the rest).</summary>
	public abstract partial class PlayerIO : ApiChannelBase
	{
		/// <summary>The message contract of this channel: IProtobufMessage.</summary>
		public interface ICodedMessage : IProtobufMessage { }
		/// <summary>An item to buy: ApiChannelBase's identifier358 (item key and payload).</summary>
		public class PurchaseItem : identifier358, ICodedMessage { }
		/// <summary>The PayVault contents a reply carries: ApiChannelBase's identifier328.</summary>
		public class VaultContents : identifier328, ICodedMessage { }
		/// <summary>A key/value property: identifier116.</summary>
		public class StringPair : identifier116, ICodedMessage { }

		/// <summary>WireConversion's dictionary conversion, into this channel's StringPair list.</summary>
		internal static class PairConverter
		{
			public static List<StringPair> Convert(Dictionary<string, string> values)
			{
				return WireConversion.Convert<StringPair>(values);
			}
		}

		/// <summary>BuyItemsRequest's missing half: its items and their writer (field 1, as Deserialize reads them).</summary>
		public partial class BuyItemsRequest
		{
			private object cachedSizeId;
			private int cachedSize;
			public List<PurchaseItem> Items { get; set; }

			public void Serialize(CodedOutputStream writer, object sizeCacheId)
			{
				if (Items != null) foreach (var x in Items) if (x != null) { writer.WriteTag(1, WireType.LengthDelimited); writer.WriteMessage(x, sizeCacheId); }
			}
		}

		/// <summary>Endpoint's missing half: a name, an address, its properties and a flag, in the order its fields stand.</summary>
		public partial class Endpoint
		{
			public string Name { get { return name; } set { name = value; } }
			public string Address { get { return address; } set { address = value; } }
			public List<StringPair> Properties { get { return properties; } set { properties = value; } }
			public bool Flag { get { return flag; } set { flag = value; } }

			public void Serialize(identifier1022 writer, object sizeCacheId)
			{
				if (Name != null) { writer.WriteTag(1, WireType.LengthDelimited); writer.WriteString(Name); }
				if (Address != null) { writer.WriteTag(2, WireType.LengthDelimited); writer.WriteString(Address); }
				if (Properties != null) foreach (var x in Properties) if (x != null) { writer.WriteTag(3, WireType.LengthDelimited); writer.WriteMessage(x, sizeCacheId); }
				if (Flag) { writer.WriteTag(4, WireType.Varint); writer.WriteBool(Flag); }
			}

			public void Deserialize(identifier1020 reader)
			{
				int fieldNumber;
				WireType wireType;
				while (reader.ReadHeader(out fieldNumber, out wireType))
				{
					switch (fieldNumber)
					{
						case 1: if (wireType == WireType.LengthDelimited) { Name = reader.ReadString(); } else { throw new ProtobufException.InvalidProtobufStream(1, "Name"); } break;
						case 2: if (wireType == WireType.LengthDelimited) { Address = reader.ReadString(); } else { throw new ProtobufException.InvalidProtobufStream(2, "Address"); } break;
						case 3: if (wireType == WireType.LengthDelimited) { if (Properties == null) Properties = new List<StringPair>(); Properties.Add(reader.ReadMessage(new StringPair())); } else { throw new ProtobufException.InvalidProtobufStream(3, "Properties"); } break;
						case 4: if (wireType == WireType.Varint) { Flag = reader.ReadBool(); } else { throw new ProtobufException.InvalidProtobufStream(4, "Flag"); } break;
						default: reader.Skip(fieldNumber, wireType); break;
					}
				}
			}

			public int CalculateSize(object sizeCacheId)
			{
				if (cachedSizeId == sizeCacheId) return cachedSize;
				int size = 0;
				if (Name != null) size += identifier1021.GetTagSize(1) + identifier1021.GetStringSize(Name);
				if (Address != null) size += identifier1021.GetTagSize(2) + identifier1021.GetStringSize(Address);
				if (Properties != null) foreach (var x in Properties) if (x != null) size += identifier1021.GetTagSize(3) + identifier1021.GetMessageSize(x, sizeCacheId);
				if (Flag) size += identifier1021.GetTagSize(4) + identifier1021.GetBoolSize(Flag);
				cachedSizeId = sizeCacheId;
				cachedSize = size;
				return size;
			}
		}
	}
}
