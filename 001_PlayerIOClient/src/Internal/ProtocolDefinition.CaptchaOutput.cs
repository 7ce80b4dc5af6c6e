/*
 * Holds the captcha reply, a key and an image URL, and encodes them as protocol buffer fields 1
 * and 2, both length-delimited strings. Serialize writes only non-null fields, Deserialize reads
 * them back and skips unknown field numbers, and CalculateSize predicts the encoded byte count and
 * caches it per sizeCacheId object.
 */
namespace PlayerIOClient.Internal
{
    public abstract partial class ProtocolDefinition
    {
        public class GetCaptchaOutput : Message
        {
            private object _sizeCacheId;
            private int _cachedSize = 0;

            private string _CaptchaKey = null;
            public string CaptchaKey
            {
                get { return this._CaptchaKey; }
                set { this._CaptchaKey = value; }
            }

            private string _CaptchaImageUrl = null;
            public string CaptchaImageUrl
            {
                get { return this._CaptchaImageUrl; }
                set { this._CaptchaImageUrl = value; }
            }

            public void Serialize(CodedOutput writer, object sizeCacheId)
            {
                // A null string is left out entirely, so after a round trip it reads back as null.
                // An empty string is still written and reads back as empty.
                if (this.CaptchaKey != null)
                {
                    writer.WriteTag(1, Datatype.LengthDelimited);
                    writer.WriteString(this.CaptchaKey);
                }
                if (this.CaptchaImageUrl != null)
                {
                    writer.WriteTag(2, Datatype.LengthDelimited);
                    writer.WriteString(this.CaptchaImageUrl);
                }
            }

            public void Deserialize(CodedInput reader)
            {
                int num;
                Datatype type;
                // Reads headers until the input runs out. A known field with the wrong wire type
                // throws, an unknown number is skipped, and a repeated field overwrites the
                // earlier value.
                while (reader.ReadHeader(out num, out type))
                {
                    switch (num)
                    {
                    case 1:
                        if (type == Datatype.LengthDelimited)
                        {
                            this.CaptchaKey = reader.ReadString();
                        }
                        else
                        {
                            throw new ProtocolBufferException.UnexpectedType(1, "CaptchaKey");
                        }
                        break;
                    case 2:
                        if (type == Datatype.LengthDelimited)
                        {
                            this.CaptchaImageUrl = reader.ReadString();
                        }
                        else
                        {
                            throw new ProtocolBufferException.UnexpectedType(2, "CaptchaImageUrl");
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
                // The comparison is by reference: passing the same id object again returns the
                // stored size even if a property was set since, so callers must pass a fresh id
                // after changing the message.
                if (this._sizeCacheId == sizeCacheId)
                {
                    return this._cachedSize;
                }
                var size = 0;
                if (this.CaptchaKey != null)
                {
                    // Under protobuf encoding, a key of "abc" costs 1 tag byte plus 1 length byte
                    // plus 3 bytes, 5 in all.
                    size += CodedSize.GetTagSize(1) + CodedSize.GetStringSize(this.CaptchaKey);
                }
                if (this.CaptchaImageUrl != null)
                {
                    size += CodedSize.GetTagSize(2) + CodedSize.GetStringSize(this.CaptchaImageUrl);
                }
                _sizeCacheId = sizeCacheId;
                _cachedSize = size;
                return size;
            }
        }
    }
}
