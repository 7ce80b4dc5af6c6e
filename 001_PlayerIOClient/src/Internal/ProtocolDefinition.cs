/*
 * Request body for fetching a captcha: a game id string as protocol buffer field 1 and the wanted
 * Width and Height as varint fields 2 and 3. Serialize writes fields that are not at their
 * defaults, Deserialize reads them back and skips unknown numbers, and CalculateSize counts the
 * bytes Serialize would write, memoized per sizeCacheId object.
 */
namespace PlayerIOClient.Internal
{
    public abstract partial class ProtocolDefinition
    {
        public class GetCaptchaInput : Message
        {
            private object _sizeCacheId;
            private int _cachedSize = 0;

            private string _GameId = null;
            public string GameId
            {
                get { return this._GameId; }
                set { this._GameId = value; }
            }

            /// <summary>
            /// Width and Height default to 0, which Serialize treats as unset. A zero dimension is
            /// never sent, and an absent field leaves 0.
            /// </summary>
            private int _Width = 0;
            public int Width
            {
                get { return this._Width; }
                set { this._Width = value; }
            }

            private int _Height = 0;
            public int Height
            {
                get { return this._Height; }
                set { this._Height = value; }
            }

            public void Serialize(CodedOutput writer, object sizeCacheId)
            {
                if (this.GameId != null)
                {
                    writer.WriteTag(1, Datatype.LengthDelimited);
                    writer.WriteString(this.GameId);
                }
                if (this.Width != 0)
                {
                    writer.WriteTag(2, Datatype.Varint);
                    // Under protobuf varint encoding, a width of 300 takes two bytes after its
                    // one-byte tag, since values from 128 to 16383 need two.
                    writer.WriteInt32(this.Width);
                }
                if (this.Height != 0)
                {
                    writer.WriteTag(3, Datatype.Varint);
                    writer.WriteInt32(this.Height);
                }
            }

            public void Deserialize(CodedInput reader)
            {
                int num;
                Datatype type;
                // Any field order is accepted. A dimension sent as a length-delimited field throws
                // UnexpectedType rather than being parsed.
                while (reader.ReadHeader(out num, out type))
                {
                    switch (num)
                    {
                    case 1:
                        if (type == Datatype.LengthDelimited)
                        {
                            this.GameId = reader.ReadString();
                        }
                        else
                        {
                            throw new ProtocolBufferException.UnexpectedType(1, "GameId");
                        }
                        break;
                    case 2:
                        if (type == Datatype.Varint)
                        {
                            this.Width = reader.ReadInt32();
                        }
                        else
                        {
                            throw new ProtocolBufferException.UnexpectedType(2, "Width");
                        }
                        break;
                    case 3:
                        if (type == Datatype.Varint)
                        {
                            this.Height = reader.ReadInt32();
                        }
                        else
                        {
                            throw new ProtocolBufferException.UnexpectedType(3, "Height");
                        }
                        break;
                    default:
                        reader.Skip(num, type);
                        break;
                    }
                }
            }

            public int CalculateSize(object sizeCacheId)
            {
                // Returns the stored size when the same id object is passed again, without
                // checking whether GameId, Width or Height changed.
                if (this._sizeCacheId == sizeCacheId)
                {
                    return this._cachedSize;
                }
                var size = 0;
                if (this.GameId != null)
                {
                    size += CodedSize.GetTagSize(1) + CodedSize.GetStringSize(this.GameId);
                }
                if (this.Width != 0)
                {
                    // Example: Width 300 and Height 200 add (1+2)+(1+2)=6 bytes, and a GameId of
                    // "g1" adds 1+1+2=4, for 10 in all.
                    size += CodedSize.GetTagSize(2) + CodedSize.GetInt32Size(this.Width);
                }
                if (this.Height != 0)
                {
                    size += CodedSize.GetTagSize(3) + CodedSize.GetInt32Size(this.Height);
                }
                _sizeCacheId = sizeCacheId;
                _cachedSize = size;
                return size;
            }
        }
    }
}
