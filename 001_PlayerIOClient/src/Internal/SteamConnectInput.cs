/*
 * Request body for connecting with a Steam session, encoded as protocol buffer fields 1 to 6.
 * These are game id, Steam app id and session ticket strings, repeated segment strings at field 4,
 * a client API string, and repeated ClientInfoPair messages at field 6. Field 1 and fields 4 to 6
 * share numbers and wire types with InitializeConnectionInput, while fields 2 and 3 carry the app
 * id and ticket. Serialize, Deserialize and CalculateSize must agree on every field's number, type
 * and null handling. The size pass and the write pass share one sizeCacheId, so nested pairs are
 * sized consistently.
 */
using System.Collections.Generic;

namespace PlayerIOClient.Internal
{
    public abstract partial class ProtocolDefinition
    {
        public class SteamConnectInput : Message
        {
            /// <summary>
            /// Together with _cachedSize, holds the last CalculateSize result and the id object it
            /// belongs to.
            /// </summary>
            private object _sizeCacheId;
            private int _cachedSize = 0;

            private string _GameId = null;
            public string GameId
            {
                get { return this._GameId; }
                set { this._GameId = value; }
            }

            private string _SteamAppId = null;
            public string SteamAppId
            {
                get { return this._SteamAppId; }
                set { this._SteamAppId = value; }
            }

            private string _SteamSessionTicket = null;
            public string SteamSessionTicket
            {
                get { return this._SteamSessionTicket; }
                set { this._SteamSessionTicket = value; }
            }

            /// <summary>
            /// Repeated field: every element is written as a separate tag-4 entry.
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

            public void Serialize(CodedOutput writer, object sizeCacheId)
            {
                // Each string is written only when it is not null. An empty string is still sent,
                // so empty and null stay distinct after a round trip.
                if (this.GameId != null)
                {
                    writer.WriteTag(1, Datatype.LengthDelimited);
                    writer.WriteString(this.GameId);
                }
                if (this.SteamAppId != null)
                {
                    writer.WriteTag(2, Datatype.LengthDelimited);
                    writer.WriteString(this.SteamAppId);
                }
                if (this.SteamSessionTicket != null)
                {
                    writer.WriteTag(3, Datatype.LengthDelimited);
                    writer.WriteString(this.SteamSessionTicket);
                }
                // A null or empty list sends nothing and decodes back to null, not to an empty
                // list.
                if (this.PlayerInsightSegments != null && this.PlayerInsightSegments.Count > 0)
                {
                    foreach (var segment in this.PlayerInsightSegments)
                    {
                        // Null segments are dropped: ["a", null] goes out as one entry and comes
                        // back as a one-item list.
                        if (segment != null)
                        {
                            writer.WriteTag(4, Datatype.LengthDelimited);
                            writer.WriteString(segment);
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
                    foreach (var pair in this.ClientInfo)
                    {
                        if (pair != null)
                        {
                            writer.WriteTag(6, Datatype.LengthDelimited);
                            // The shared sizeCacheId goes to WriteMessage, so each pair is encoded
                            // under the same id that CalculateSize used for it.
                            writer.WriteMessage(pair, sizeCacheId);
                        }
                    }
                }
            }

            public void Deserialize(CodedInput reader)
            {
                int num;
                Datatype type;
                // Reads until ReadHeader returns false. Fields can come in any order, a repeated
                // singular field keeps its last value, and a known number with the wrong wire type
                // throws.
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
                            this.SteamAppId = reader.ReadString();
                        }
                        else
                        {
                            throw new ProtocolBufferException.UnexpectedType(2, "SteamAppId");
                        }
                        break;
                    case 3:
                        if (type == Datatype.LengthDelimited)
                        {
                            this.SteamSessionTicket = reader.ReadString();
                        }
                        else
                        {
                            throw new ProtocolBufferException.UnexpectedType(3, "SteamSessionTicket");
                        }
                        break;
                    case 4:
                        if (type == Datatype.LengthDelimited)
                        {
                            // The list is created on the first segment only. If the property
                            // already held a list, decoding appends to it rather than replacing
                            // it.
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
                            // Each tag-6 entry is decoded into a new ClientInfoPair and appended
                            // in input order, following the same reuse rule as the segment list.
                            this.ClientInfo.Add(reader.ReadMessage<ClientInfoPair>(new ClientInfoPair()));
                        }
                        else
                        {
                            throw new ProtocolBufferException.UnexpectedType(6, "ClientInfo");
                        }
                        break;
                    default:
                        // Skips numbers this message does not define, by their wire type, so input
                        // with extra fields still decodes.
                        reader.Skip(num, type);
                        break;
                    }
                }
            }

            public int CalculateSize(object sizeCacheId)
            {
                // A reference match on the id returns the old size even if a property changed
                // since. Pass a new id object after edits.
                if (this._sizeCacheId == sizeCacheId)
                {
                    return this._cachedSize;
                }
                var size = 0;
                if (this.GameId != null)
                {
                    size += CodedSize.GetTagSize(1) + CodedSize.GetStringSize(this.GameId);
                }
                if (this.SteamAppId != null)
                {
                    size += CodedSize.GetTagSize(2) + CodedSize.GetStringSize(this.SteamAppId);
                }
                if (this.SteamSessionTicket != null)
                {
                    // A string's length prefix is itself a varint, so a 200-byte ticket costs 1
                    // tag byte + 2 length bytes + 200 = 203 bytes.
                    size += CodedSize.GetTagSize(3) + CodedSize.GetStringSize(this.SteamSessionTicket);
                }
                if (this.PlayerInsightSegments != null && this.PlayerInsightSegments.Count > 0)
                {
                    foreach (var segment in this.PlayerInsightSegments)
                    {
                        if (segment != null)
                        {
                            // Each kept segment adds its own tag and length prefix: "x" and "yz"
                            // add 3 + 4 = 7 bytes.
                            size += CodedSize.GetTagSize(4) + CodedSize.GetStringSize(segment);
                        }
                    }
                }
                if (this.ClientAPI != null)
                {
                    size += CodedSize.GetTagSize(5) + CodedSize.GetStringSize(this.ClientAPI);
                }
                if (this.ClientInfo != null && this.ClientInfo.Count > 0)
                {
                    foreach (var pair in this.ClientInfo)
                    {
                        if (pair != null)
                        {
                            // The same id is handed to the nested size call, which ties each
                            // pair's size to this pass.
                            size += CodedSize.GetTagSize(6) + CodedSize.GetMessageSize(pair, sizeCacheId);
                        }
                    }
                }
                // The id is saved only after the total is complete, so an exception partway
                // through leaves the previous cache in place.
                _sizeCacheId = sizeCacheId;
                _cachedSize = size;
                return size;
            }
        }
    }
}
