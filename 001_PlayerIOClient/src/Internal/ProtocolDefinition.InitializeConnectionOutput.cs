/*
 * Reply to connection initialization, decoded from protocol buffer fields 1 to 7: five strings, a
 * boolean at field 3 carried as a varint, and an embedded PlayerInsightState message at field 7.
 * Deserialize fills properties from the fields that arrive and skips unknown numbers. Serialize
 * and CalculateSize write and measure the same fields in number order, leaving out nulls and a
 * false ShowBranding. A field absent from the input leaves its property as it was, which on a new
 * instance is null or false.
 */
namespace PlayerIOClient.Internal
{
    public abstract partial class ProtocolDefinition
    {
        public class InitializeConnectionOutput : Message
        {
            /// <summary>
            /// Memo for CalculateSize: the last id object and the size computed under it.
            /// </summary>
            private object _sizeCacheId;
            private int _cachedSize = 0;

            private string _Token = null;
            public string Token
            {
                get { return this._Token; }
                set { this._Token = value; }
            }

            private string _UserId = null;
            public string UserId
            {
                get { return this._UserId; }
                set { this._UserId = value; }
            }

            /// <summary>
            /// Defaults to false, which is also what an absent field 3 leaves, so false and missing
            /// cannot be told apart.
            /// </summary>
            private bool _ShowBranding = false;
            public bool ShowBranding
            {
                get { return this._ShowBranding; }
                set { this._ShowBranding = value; }
            }

            private string _GameFSRedirectMap = null;
            public string GameFSRedirectMap
            {
                get { return this._GameFSRedirectMap; }
                set { this._GameFSRedirectMap = value; }
            }

            private string _FacebookUserId = null;
            public string FacebookUserId
            {
                get { return this._FacebookUserId; }
                set { this._FacebookUserId = value; }
            }

            private string _PartnerId = null;
            public string PartnerId
            {
                get { return this._PartnerId; }
                set { this._PartnerId = value; }
            }

            /// <summary>
            /// Embedded message at field 7. It stays null when the reply omits it, so readers must
            /// check for null before use.
            /// </summary>
            private PlayerInsightState _PlayerInsightState = null;
            public PlayerInsightState PlayerInsightState
            {
                get { return this._PlayerInsightState; }
                set { this._PlayerInsightState = value; }
            }

            public void Serialize(CodedOutput writer, object sizeCacheId)
            {
                // The null and false checks here must stay in step with those in CalculateSize, or
                // the two disagree on the byte count.
                if (this.Token != null)
                {
                    writer.WriteTag(1, Datatype.LengthDelimited);
                    writer.WriteString(this.Token);
                }
                if (this.UserId != null)
                {
                    writer.WriteTag(2, Datatype.LengthDelimited);
                    writer.WriteString(this.UserId);
                }
                // Only true is written, as tag 3 with varint type followed by a one-byte bool.
                // False produces no bytes.
                if (this.ShowBranding)
                {
                    writer.WriteTag(3, Datatype.Varint);
                    writer.WriteBool(this.ShowBranding);
                }
                if (this.GameFSRedirectMap != null)
                {
                    writer.WriteTag(4, Datatype.LengthDelimited);
                    writer.WriteString(this.GameFSRedirectMap);
                }
                if (this.FacebookUserId != null)
                {
                    writer.WriteTag(5, Datatype.LengthDelimited);
                    writer.WriteString(this.FacebookUserId);
                }
                if (this.PartnerId != null)
                {
                    writer.WriteTag(6, Datatype.LengthDelimited);
                    writer.WriteString(this.PartnerId);
                }
                if (this.PlayerInsightState != null)
                {
                    writer.WriteTag(7, Datatype.LengthDelimited);
                    // The nested state is written with the shared sizeCacheId, so its size stays
                    // in step with what CalculateSize counted.
                    writer.WriteMessage(this.PlayerInsightState, sizeCacheId);
                }
            }

            public void Deserialize(CodedInput reader)
            {
                int num;
                Datatype type;
                // Each header gives a field number and wire type. A later duplicate of a singular
                // field overwrites the earlier one, including field 7, which is replaced by a
                // newly decoded PlayerInsightState rather than merged.
                while (reader.ReadHeader(out num, out type))
                {
                    switch (num)
                    {
                    case 1:
                        if (type == Datatype.LengthDelimited)
                        {
                            // An empty string is stored as given. Only a missing field leaves the
                            // property null.
                            this.Token = reader.ReadString();
                        }
                        else
                        {
                            throw new ProtocolBufferException.UnexpectedType(1, "Token");
                        }
                        break;
                    case 2:
                        if (type == Datatype.LengthDelimited)
                        {
                            this.UserId = reader.ReadString();
                        }
                        else
                        {
                            throw new ProtocolBufferException.UnexpectedType(2, "UserId");
                        }
                        break;
                    case 3:
                        // Field 3 must arrive as a varint. A bool sent under another wire type
                        // throws UnexpectedType instead of being coerced.
                        if (type == Datatype.Varint)
                        {
                            this.ShowBranding = reader.ReadBool();
                        }
                        else
                        {
                            throw new ProtocolBufferException.UnexpectedType(3, "ShowBranding");
                        }
                        break;
                    case 4:
                        if (type == Datatype.LengthDelimited)
                        {
                            this.GameFSRedirectMap = reader.ReadString();
                        }
                        else
                        {
                            throw new ProtocolBufferException.UnexpectedType(4, "GameFSRedirectMap");
                        }
                        break;
                    case 5:
                        if (type == Datatype.LengthDelimited)
                        {
                            this.FacebookUserId = reader.ReadString();
                        }
                        else
                        {
                            throw new ProtocolBufferException.UnexpectedType(5, "FacebookUserId");
                        }
                        break;
                    case 6:
                        if (type == Datatype.LengthDelimited)
                        {
                            this.PartnerId = reader.ReadString();
                        }
                        else
                        {
                            throw new ProtocolBufferException.UnexpectedType(6, "PartnerId");
                        }
                        break;
                    case 7:
                        if (type == Datatype.LengthDelimited)
                        {
                            // A fresh PlayerInsightState instance is passed in and filled from the
                            // embedded bytes.
                            this.PlayerInsightState = reader.ReadMessage<PlayerInsightState>(new PlayerInsightState());
                        }
                        else
                        {
                            throw new ProtocolBufferException.UnexpectedType(7, "PlayerInsightState");
                        }
                        break;
                    default:
                        // Unknown numbers, such as an eighth field, are skipped by their wire type
                        // so the rest of the reply still decodes.
                        reader.Skip(num, type);
                        break;
                    }
                }
            }

            public int CalculateSize(object sizeCacheId)
            {
                // A cache hit is by reference on the id object. A changed property is not noticed
                // until a different id is passed.
                if (this._sizeCacheId == sizeCacheId)
                {
                    return this._cachedSize;
                }
                var size = 0;
                if (this.Token != null)
                {
                    size += CodedSize.GetTagSize(1) + CodedSize.GetStringSize(this.Token);
                }
                if (this.UserId != null)
                {
                    size += CodedSize.GetTagSize(2) + CodedSize.GetStringSize(this.UserId);
                }
                // Mirrors Serialize: a false flag adds nothing. When it is true, the tag and value
                // add 1 + 1 = 2 bytes under protobuf encoding.
                if (this.ShowBranding)
                {
                    size += CodedSize.GetTagSize(3) + CodedSize.GetBoolSize(this.ShowBranding);
                }
                if (this.GameFSRedirectMap != null)
                {
                    size += CodedSize.GetTagSize(4) + CodedSize.GetStringSize(this.GameFSRedirectMap);
                }
                if (this.FacebookUserId != null)
                {
                    size += CodedSize.GetTagSize(5) + CodedSize.GetStringSize(this.FacebookUserId);
                }
                if (this.PartnerId != null)
                {
                    size += CodedSize.GetTagSize(6) + CodedSize.GetStringSize(this.PartnerId);
                }
                if (this.PlayerInsightState != null)
                {
                    // Passes the same id into the nested size calculation, matching the id
                    // Serialize hands to WriteMessage.
                    size += CodedSize.GetTagSize(7) + CodedSize.GetMessageSize(this.PlayerInsightState, sizeCacheId);
                }
                // Stored only after the full sum, so the cache never holds a partial total.
                _sizeCacheId = sizeCacheId;
                _cachedSize = size;
                return size;
            }
        }
    }
}
