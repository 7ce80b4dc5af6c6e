/*
 * Request body for connection initialization, encoded as protocol buffer fields 1 to 6: four plain
 * strings, a repeated string list of segments and a repeated embedded ClientInfoPair message.
 * Serialize writes fields in number order and omits nulls. Deserialize accepts fields in any order
 * and appends repeated entries. CalculateSize must give the same byte count that Serialize
 * produces, and both pass one sizeCacheId down to the nested pairs. When adding a field, keep its
 * number, wire type and null check the same in all three methods.
 */
using System.Collections.Generic;

namespace PlayerIOClient.Internal
{
    public abstract partial class ProtocolDefinition
    {
        public class InitializeConnectionInput : Message
        {
            /// <summary>
            /// Together with _cachedSize, remembers the result of the last CalculateSize and the id
            /// object it was computed for.
            /// </summary>
            private object _sizeCacheId;
            private int _cachedSize = 0;

            private string _GameId = null;
            public string GameId
            {
                get { return this._GameId; }
                set { this._GameId = value; }
            }

            private string _AccessToken = null;
            public string AccessToken
            {
                get { return this._AccessToken; }
                set { this._AccessToken = value; }
            }

            private string _PartnerId = null;
            public string PartnerId
            {
                get { return this._PartnerId; }
                set { this._PartnerId = value; }
            }

            /// <summary>
            /// Repeated field 4: each element becomes its own tag-4 entry on the wire rather than
            /// one packed block.
            /// </summary>
            private List<string> _PlayerInsightSegments = null;
            public List<string> PlayerInsightSegments
            {
                get { return this._PlayerInsightSegments; }
                set { this._PlayerInsightSegments = value; }
            }

            private string _ClientAPI = null;
            public string ClientAPI
            {
                get { return this._ClientAPI; }
                set { this._ClientAPI = value; }
            }

            private List<ClientInfoPair> _ClientInfo = null;
            public List<ClientInfoPair> ClientInfo
            {
                get { return this._ClientInfo; }
                set { this._ClientInfo = value; }
            }

            /// <summary>
            /// Field numbers and wire types are the contract with Deserialize, which matches on the
            /// number and throws on a mismatched type. Renumbering one side alone breaks decoding.
            /// </summary>
            public void Serialize(CodedOutput writer, object sizeCacheId)
            {
                if (this.GameId != null)
                {
                    writer.WriteTag(1, Datatype.LengthDelimited);
                    writer.WriteString(this.GameId);
                }
                if (this.AccessToken != null)
                {
                    writer.WriteTag(2, Datatype.LengthDelimited);
                    writer.WriteString(this.AccessToken);
                }
                if (this.PartnerId != null)
                {
                    writer.WriteTag(3, Datatype.LengthDelimited);
                    writer.WriteString(this.PartnerId);
                }
                // A null or empty list writes nothing, so after a round trip either one comes back
                // as null rather than as an empty list.
                if (this.PlayerInsightSegments != null && this.PlayerInsightSegments.Count > 0)
                {
                    foreach (var item in this.PlayerInsightSegments)
                    {
                        // Null entries are dropped, so a list of ["a", null, "b"] is sent as two
                        // entries and decodes to a two-item list.
                        if (item != null)
                        {
                            writer.WriteTag(4, Datatype.LengthDelimited);
                            writer.WriteString(item);
                        }
                    }
                }
                if (this.ClientAPI != null)
                {
                    writer.WriteTag(5, Datatype.LengthDelimited);
                    writer.WriteString(this.ClientAPI);
                }
                if (this.ClientInfo != null && this.ClientInfo.Count > 0)
                {
                    foreach (var item in this.ClientInfo)
                    {
                        if (item != null)
                        {
                            writer.WriteTag(6, Datatype.LengthDelimited);
                            // Passes sizeCacheId on, so the pair is sized under the same id that
                            // CalculateSize used for it.
                            writer.WriteMessage(item, sizeCacheId);
                        }
                    }
                }
            }

            public void Deserialize(CodedInput reader)
            {
                int num;
                Datatype type;
                // Loops until ReadHeader reports no more fields. Fields may arrive in any order,
                // and a repeated singular field keeps its last value.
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
                        if (type == Datatype.LengthDelimited)
                        {
                            this.AccessToken = reader.ReadString();
                        }
                        else
                        {
                            throw new ProtocolBufferException.UnexpectedType(2, "AccessToken");
                        }
                        break;
                    case 3:
                        if (type == Datatype.LengthDelimited)
                        {
                            this.PartnerId = reader.ReadString();
                        }
                        else
                        {
                            throw new ProtocolBufferException.UnexpectedType(3, "PartnerId");
                        }
                        break;
                    case 4:
                        if (type == Datatype.LengthDelimited)
                        {
                            // The list is created on the first tag-4 entry. If the property
                            // already held a list, new entries are appended to it instead of
                            // replacing it.
                            if (this.PlayerInsightSegments == null)
                            {
                                this.PlayerInsightSegments = new List<string>();
                            }
                            this.PlayerInsightSegments.Add(reader.ReadString());
                        }
                        else
                        {
                            throw new ProtocolBufferException.UnexpectedType(4, "PlayerInsightSegments");
                        }
                        break;
                    case 5:
                        if (type == Datatype.LengthDelimited)
                        {
                            this.ClientAPI = reader.ReadString();
                        }
                        else
                        {
                            throw new ProtocolBufferException.UnexpectedType(5, "ClientAPI");
                        }
                        break;
                    case 6:
                        if (type == Datatype.LengthDelimited)
                        {
                            if (this.ClientInfo == null)
                            {
                                this.ClientInfo = new List<ClientInfoPair>();
                            }
                            // Each tag-6 entry is decoded into a fresh ClientInfoPair and
                            // appended, so pairs keep the order they have in the input.
                            this.ClientInfo.Add(reader.ReadMessage<ClientInfoPair>(new ClientInfoPair()));
                        }
                        else
                        {
                            throw new ProtocolBufferException.UnexpectedType(6, "ClientInfo");
                        }
                        break;
                    default:
                        // Unknown field numbers are skipped by their wire type, so input that
                        // carries extra fields still decodes.
                        reader.Skip(num, type);
                        break;
                    }
                }
            }

            public int CalculateSize(object sizeCacheId)
            {
                // When the id object is the same as last time, returns the stored size without
                // walking the fields, even if properties changed since. Use a new id after edits.
                if (this._sizeCacheId == sizeCacheId)
                {
                    return this._cachedSize;
                }
                var size = 0;
                if (this.GameId != null)
                {
                    size += CodedSize.GetTagSize(1) + CodedSize.GetStringSize(this.GameId);
                }
                if (this.AccessToken != null)
                {
                    size += CodedSize.GetTagSize(2) + CodedSize.GetStringSize(this.AccessToken);
                }
                if (this.PartnerId != null)
                {
                    size += CodedSize.GetTagSize(3) + CodedSize.GetStringSize(this.PartnerId);
                }
                if (this.PlayerInsightSegments != null && this.PlayerInsightSegments.Count > 0)
                {
                    foreach (var item in this.PlayerInsightSegments)
                    {
                        if (item != null)
                        {
                            // Each segment costs its own tag byte plus a length prefix and its
                            // bytes. Segments "x" and "yz" add (1+1+1)+(1+1+2)=7 under protobuf
                            // encoding.
                            size += CodedSize.GetTagSize(4) + CodedSize.GetStringSize(item);
                        }
                    }
                }
                if (this.ClientAPI != null)
                {
                    size += CodedSize.GetTagSize(5) + CodedSize.GetStringSize(this.ClientAPI);
                }
                if (this.ClientInfo != null && this.ClientInfo.Count > 0)
                {
                    foreach (var item in this.ClientInfo)
                    {
                        if (item != null)
                        {
                            // The same id goes to the nested size call, which ties each pair's
                            // size to this encoding pass.
                            size += CodedSize.GetTagSize(6) + CodedSize.GetMessageSize(item, sizeCacheId);
                        }
                    }
                }
                // The id is stored only after the full sum, so an exception partway through leaves
                // the earlier cache intact.
                _sizeCacheId = sizeCacheId;
                _cachedSize = size;
                return size;
            }
        }
    }
}
