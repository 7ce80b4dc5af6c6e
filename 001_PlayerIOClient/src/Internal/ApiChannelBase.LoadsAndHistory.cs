/*
 * Defines protobuf request and response messages and typed caller classes for several channel
 * operations. Each message class writes its non-default fields in Serialize, reads them back by
 * tag and wire type in Deserialize, and reports its encoded byte count from CalculateSize, which
 * keeps the result per sizeCacheId token. The caller classes copy their public fields into a
 * request message and hand it to Channel.Call together with a fixed number: 97, 100, 103 or 160.
 * The generic callers pass the response through an abstract Convert before returning it or giving
 * it to a success callback. Call blocks, while CallAsync stores the success callback, passes
 * onError straight to the channel, and refuses to start a second time while inUse is set.
 */
using System;
using System.Collections.Generic;

namespace PlayerIOClient.Internal
{
public abstract partial class ApiChannelBase
    {
        public partial class identifier296 : IProtobufMessage
        {

            /// <summary>
            /// Sums one tag plus the nested message size for every non-null entry of identifier297,
            /// so a null or empty list gives 0. The total is stored with the token, so a later call
            /// passing the same sizeCacheId object, compared by reference, returns cachedSize
            /// without walking the list again, even if the list changed in between.
            /// </summary>
            public int CalculateSize(object sizeCacheId)
            {
                if (cachedSizeId == sizeCacheId) return cachedSize;

                int size = 0;
                if (identifier297 != null && identifier297.Count > 0)
                {
                    foreach (ApiChannelBase.identifier249 value in identifier297)
                    {
                        // GetMessageSize is given the same token, so each nested size is computed
                        // under it as well.
                        if (value != null) size += identifier1021.GetTagSize(1) + identifier1021.GetMessageSize(value, sizeCacheId);
                    }
                }

                // The token and size are stored only after the sum completes, so an exception from
                // a nested size leaves the earlier cache as it was.
                cachedSizeId = sizeCacheId;
                cachedSize = size;
                return size;
            }
        }

        /// <summary>
        /// Typed caller for 97. On each Call or CallAsync, Table, Index, StartIndexValue,
        /// StopIndexValue and Limit are copied into a new identifier290 request, and the subclass's
        /// Convert turns the identifier296 reply into T.
        /// </summary>
        public abstract class identifier298<T>
        {

            /// <summary>
            /// Must be assigned before Call or CallAsync, because both dereference it directly; a
            /// null Channel makes them throw NullReferenceException.
            /// </summary>
            public ApiChannelBase Channel;
            /// <summary>
            /// Set by the first CallAsync and cleared nowhere in this class, so an instance accepts
            /// a single asynchronous call; Call never looks at it.
            /// </summary>
            private bool inUse;
            /// <summary>
            /// Stored by CallAsync and read by success after Convert; it may be null, and then the
            /// converted result is dropped.
            /// </summary>
            private Callback<T> onSuccess;

            public string Table;
            public string Index;
            /// <summary>
            /// Assigned into the request by reference, not copied, so the request and this field
            /// share one list object.
            /// </summary>
            public List<ApiChannelBase.identifier231> StartIndexValue;
            public List<ApiChannelBase.identifier231> StopIndexValue;
            public int Limit;

            /// <summary>
            /// Supplied by subclasses. It runs on both paths: directly in Call, and inside success
            /// for CallAsync.
            /// </summary>
            public abstract T Convert(ApiChannelBase.identifier296 output);

            /// <summary>
            /// Blocks on the channel and converts its reply. Nothing here catches anything, so an
            /// exception from Channel.Call or Convert reaches the caller.
            /// </summary>
            public T Call()
            {
                return Convert(Channel.Call<ApiChannelBase.identifier290, ApiChannelBase.identifier296, PlayerIOError>(97, new ApiChannelBase.identifier290()
                {
                    identifier291 = Table,
                    identifier292 = Index,
                    identifier293 = StartIndexValue,
                    identifier294 = StopIndexValue,
                    identifier295 = Limit
                }));
            }

            /// <summary>
            /// Checks and sets inUse before starting, so a second CallAsync on the same instance
            /// throws instead of replacing the stored callback. The reply goes to success for
            /// conversion, and onError is handed to the channel unchanged.
            /// </summary>
            public void CallAsync(Callback<T> onSuccess, Callback<PlayerIOError> onError)
            {
                if (!inUse)
                {
                    inUse = true;
                    // Stored before the channel call so that success already finds it if the
                    // channel completes at once.
                    this.onSuccess = onSuccess;
                    // The request is built from the field values at the moment CallAsync runs, so
                    // later changes to Table or Limit do not alter it; the two lists are still
                    // shared by reference.
                    Channel.Call<ApiChannelBase.identifier290, ApiChannelBase.identifier296, PlayerIOError>(97, new ApiChannelBase.identifier290()
                    {
                        identifier291 = Table,
                        identifier292 = Index,
                        identifier293 = StartIndexValue,
                        identifier294 = StopIndexValue,
                        identifier295 = Limit
                    }, success, onError);
                }
                else throw new Exception("Caller already in use");
            }

            /// <summary>
            /// Callback given to Channel.Call. An exception thrown by Convert arises here, and this
            /// method does not route it to onError.
            /// </summary>
            private void success(ApiChannelBase.identifier296 output)
            {
                T result = Convert(output);
                if (onSuccess != null) onSuccess(result);
            }
    }

        /// <summary>
        /// Request message with table (tag 1), index (tag 2) and repeated start and stop index
        /// values (tags 3 and 4), all length-delimited.
        /// </summary>
        public class identifier299 : IProtobufMessage
        {

            /// <summary>
            /// Starts null, so a first CalculateSize call that passes a null token matches it at
            /// once and returns cachedSize, which is still 0.
            /// </summary>
            private object cachedSizeId;
            /// <summary>
            /// Byte count last computed under cachedSizeId.
            /// </summary>
            private int cachedSize;
            private string table;
            private string index;
            private List<ApiChannelBase.identifier231> startIndexValue;
            private List<ApiChannelBase.identifier231> stopIndexValue;

            public string identifier300 {
                get { return table; }
                set { table = value; }
            }

            public string identifier301 {
                get { return index; }
                set { index = value; }
            }

            public List<ApiChannelBase.identifier231> identifier302 {
                get { return startIndexValue; }
                set { startIndexValue = value; }
            }

            public List<ApiChannelBase.identifier231> identifier303 {
                get { return stopIndexValue; }
                set { stopIndexValue = value; }
            }

            /// <summary>
            /// Writes fields in tag order 1 to 4 and skips nulls; an empty string is non-null, so
            /// it is still written with its tag. Each list entry gets its own tag 3 or tag 4
            /// record, so two start values give two tag 3 records in list order. Keep these
            /// conditions in step with CalculateSize, which counts the same fields under the same
            /// tests.
            /// </summary>
            public void Serialize(identifier1022 writer, object sizeCacheId)
            {
                if (identifier300 != null)
                {
                    writer.WriteTag(1, WireType.LengthDelimited);
                    writer.WriteString(identifier300);
                }
                if (identifier301 != null)
                {
                    writer.WriteTag(2, WireType.LengthDelimited);
                    writer.WriteString(identifier301);
                }
                // Null and empty lists both write nothing, so the receiver cannot tell them apart.
                if (identifier302 != null && identifier302.Count > 0)
                {
                    foreach (ApiChannelBase.identifier231 value in identifier302)
                    {
                        // Null entries are dropped: a list [a, null, b] is written as two records
                        // and reads back as [a, b].
                        if (value != null)
                        {
                            writer.WriteTag(3, WireType.LengthDelimited);
                            writer.WriteMessage(value, sizeCacheId);
                        }
                    }
                }
                if (identifier303 != null && identifier303.Count > 0)
                {
                    foreach (ApiChannelBase.identifier231 value in identifier303)
                    {
                        if (value != null)
                        {
                            writer.WriteTag(4, WireType.LengthDelimited);
                            writer.WriteMessage(value, sizeCacheId);
                        }
                    }
                }
            }

            /// <summary>
            /// Reads headers until ReadHeader returns false. A known tag with a length-delimited
            /// wire type is assigned; any other wire type on a known tag throws
            /// InvalidProtobufStream with the tag and a field label. Unknown tags are skipped, so
            /// extra fields do not stop reading. A repeated tag 1 or 2 overwrites the earlier
            /// string, while tags 3 and 4 append.
            /// </summary>
            public void Deserialize(identifier1020 reader)
            {
                int tag;
                WireType wireType;
                while (reader.ReadHeader(out tag, out wireType))
                {
                    switch (tag)
                    {
                        case 1:
                            if (wireType == WireType.LengthDelimited)
                            {
                                identifier300 = reader.ReadString();
                            }
                            else
                            {
                                // The label only names the field in the error; it plays no part in
                                // parsing.
                                throw new ProtobufException.InvalidProtobufStream(1, "Table");
                            }
                            break;
                        case 2:
                            if (wireType == WireType.LengthDelimited)
                            {
                                identifier301 = reader.ReadString();
                            }
                            else
                            {
                                throw new ProtobufException.InvalidProtobufStream(2, "Index");
                            }
                            break;
                        case 3:
                            if (wireType == WireType.LengthDelimited)
                            {
                                // The list is created only when a tag 3 record arrives, so a
                                // message without start values leaves the property null rather
                                // than empty. Reading into an instance that already holds a list
                                // appends to that list.
                                if (identifier302 == null) identifier302 = new List<ApiChannelBase.identifier231>();
                                // Each nested value is read into a new identifier231 instance.
                                identifier302.Add(reader.ReadMessage<ApiChannelBase.identifier231>(new ApiChannelBase.identifier231()));
                            }
                            else
                            {
                                throw new ProtobufException.InvalidProtobufStream(3, "StartIndexValue");
                            }
                            break;
                        case 4:
                            if (wireType == WireType.LengthDelimited)
                            {
                                if (identifier303 == null) identifier303 = new List<ApiChannelBase.identifier231>();
                                identifier303.Add(reader.ReadMessage<ApiChannelBase.identifier231>(new ApiChannelBase.identifier231()));
                            }
                            else
                            {
                                throw new ProtobufException.InvalidProtobufStream(4, "StopIndexValue");
                            }
                            break;
                        default:
                            reader.Skip(tag, wireType);
                            break;
                    }
                }
            }

            /// <summary>
            /// Mirrors Serialize: for each field Serialize would write, it adds the tag size plus
            /// the value size. For example, with only table set the result is GetTagSize(1) +
            /// GetStringSize(table), and the index and list branches add 0.
            /// </summary>
            public int CalculateSize(object sizeCacheId)
            {
                // Compared by reference. A different token always recomputes; the same token
                // returns the stored figure even if fields were changed after it was computed.
                if (cachedSizeId == sizeCacheId) return cachedSize;

                int size = 0;
                if (identifier300 != null)
                {
                    size += identifier1021.GetTagSize(1) + identifier1021.GetStringSize(identifier300);
                }
                if (identifier301 != null)
                {
                    size += identifier1021.GetTagSize(2) + identifier1021.GetStringSize(identifier301);
                }
                if (identifier302 != null && identifier302.Count > 0)
                {
                    foreach (ApiChannelBase.identifier231 value in identifier302)
                    {
                        if (value != null) size += identifier1021.GetTagSize(3) + identifier1021.GetMessageSize(value, sizeCacheId);
                    }
                }
                if (identifier303 != null && identifier303.Count > 0)
                {
                    foreach (ApiChannelBase.identifier231 value in identifier303)
                    {
                        if (value != null) size += identifier1021.GetTagSize(4) + identifier1021.GetMessageSize(value, sizeCacheId);
                    }
                }

                cachedSizeId = sizeCacheId;
                cachedSize = size;
                return size;
            }
        }

        /// <summary>
        /// Empty message: Serialize writes nothing and Deserialize skips every field it meets, so
        /// any content is accepted and dropped.
        /// </summary>
        public class identifier304 : IProtobufMessage
        {

            private object cachedSizeId;
            private int cachedSize;

            public void Serialize(identifier1022 writer, object sizeCacheId) { }

            public void Deserialize(identifier1020 reader)
            {
                int tag;
                WireType wireType;
                while (reader.ReadHeader(out tag, out wireType)) reader.Skip(tag, wireType);
            }

            /// <summary>
            /// Always returns 0; the token bookkeeping does not change the result.
            /// </summary>
            public int CalculateSize(object sizeCacheId)
            {
                if (cachedSizeId == sizeCacheId) return cachedSize;

                int size = 0;

                cachedSizeId = sizeCacheId;
                cachedSize = size;
                return size;
            }
        }

        /// <summary>
        /// Caller for 100 with no Convert. The identifier304 reply carries no fields, so completion
        /// is signalled only by calling the parameterless onSuccess.
        /// </summary>
        public class identifier305
        {

            public ApiChannelBase Channel;
            private bool inUse;
            private Callback onSuccess;

            public string Table;
            public string Index;
            public List<ApiChannelBase.identifier231> StartIndexValue;
            public List<ApiChannelBase.identifier231> StopIndexValue;

            /// <summary>
            /// Blocks until the channel returns and discards the reply; unlike the generic callers
            /// it returns nothing.
            /// </summary>
            public void Call()
            {
                Channel.Call<ApiChannelBase.identifier299, ApiChannelBase.identifier304, PlayerIOError>(100, new ApiChannelBase.identifier299()
                {
                    identifier300 = Table,
                    identifier301 = Index,
                    identifier302 = StartIndexValue,
                    identifier303 = StopIndexValue
                });
            }

            /// <summary>
            /// Same single-use guard as the other callers: the first call sets inUse, and nothing
            /// in this class clears it, so calling again on the same instance throws.
            /// </summary>
            public void CallAsync(Callback onSuccess, Callback<PlayerIOError> onError)
            {
                if (!inUse)
                {
                    inUse = true;
                    this.onSuccess = onSuccess;
                    Channel.Call<ApiChannelBase.identifier299, ApiChannelBase.identifier304, PlayerIOError>(100, new ApiChannelBase.identifier299()
                    {
                        identifier300 = Table,
                        identifier301 = Index,
                        identifier302 = StartIndexValue,
                        identifier303 = StopIndexValue
                    }, success, onError);
                }
                else throw new Exception("Caller already in use");
            }

            /// <summary>
            /// The output parameter is ignored; only its arrival matters.
            /// </summary>
            private void success(ApiChannelBase.identifier304 output)
            {
                if (onSuccess != null) onSuccess();
            }
    }

        /// <summary>
        /// Empty request used for 103. It writes zero bytes and skips any fields it reads.
        /// </summary>
        public class identifier306 : IProtobufMessage
        {

            private object cachedSizeId;
            private int cachedSize;

            public void Serialize(identifier1022 writer, object sizeCacheId) { }

            public void Deserialize(identifier1020 reader)
            {
                int tag;
                WireType wireType;
                while (reader.ReadHeader(out tag, out wireType)) reader.Skip(tag, wireType);
            }

            public int CalculateSize(object sizeCacheId)
            {
                if (cachedSizeId == sizeCacheId) return cachedSize;

                int size = 0;

                cachedSizeId = sizeCacheId;
                cachedSize = size;
                return size;
            }
        }

        /// <summary>
        /// Reply for 103, holding one nested identifier249 under tag 1.
        /// </summary>
        public class identifier307 : IProtobufMessage
        {

            private object cachedSizeId;
            private int cachedSize;
            private ApiChannelBase.identifier249 playerObject;

            public ApiChannelBase.identifier249 identifier308 {
                get { return playerObject; }
                set { playerObject = value; }
            }

            /// <summary>
            /// Writes the nested object only when it is set, so a null property gives an empty
            /// message.
            /// </summary>
            public void Serialize(identifier1022 writer, object sizeCacheId)
            {
                if (identifier308 != null)
                {
                    writer.WriteTag(1, WireType.LengthDelimited);
                    writer.WriteMessage(identifier308, sizeCacheId);
                }
            }

            public void Deserialize(identifier1020 reader)
            {
                int tag;
                WireType wireType;
                while (reader.ReadHeader(out tag, out wireType))
                {
                    switch (tag)
                    {
                        case 1:
                            if (wireType == WireType.LengthDelimited)
                            {
                                // A repeated tag 1 replaces the earlier object rather than merging
                                // into it, because each read starts from a new instance.
                                identifier308 = reader.ReadMessage<ApiChannelBase.identifier249>(new ApiChannelBase.identifier249());
                            }
                            else
                            {
                                throw new ProtobufException.InvalidProtobufStream(1, "PlayerObject");
                            }
                            break;
                        default:
                            reader.Skip(tag, wireType);
                            break;
                    }
                }
            }

            /// <summary>
            /// With the object unset the size is 0. When it is set, the size is the tag cost plus
            /// the nested size computed under the same token.
            /// </summary>
            public int CalculateSize(object sizeCacheId)
            {
                if (cachedSizeId == sizeCacheId) return cachedSize;

                int size = 0;
                if (identifier308 != null)
                {
                    size += identifier1021.GetTagSize(1) + identifier1021.GetMessageSize(identifier308, sizeCacheId);
                }

                cachedSizeId = sizeCacheId;
                cachedSize = size;
                return size;
            }
        }

        /// <summary>
        /// Caller for 103. It sends the empty identifier306, converts the identifier307 reply, and
        /// has no request fields of its own.
        /// </summary>
        public abstract class identifier309<T>
        {

            public ApiChannelBase Channel;
            private bool inUse;
            private Callback<T> onSuccess;

            public abstract T Convert(ApiChannelBase.identifier307 output);

            /// <summary>
            /// A new empty request is built on every call, and the result of Convert is returned
            /// directly.
            /// </summary>
            public T Call()
            {
                return Convert(Channel.Call<ApiChannelBase.identifier306, ApiChannelBase.identifier307, PlayerIOError>(103, new ApiChannelBase.identifier306()));
            }

            public void CallAsync(Callback<T> onSuccess, Callback<PlayerIOError> onError)
            {
                if (!inUse)
                {
                    inUse = true;
                    this.onSuccess = onSuccess;
                    Channel.Call<ApiChannelBase.identifier306, ApiChannelBase.identifier307, PlayerIOError>(103, new ApiChannelBase.identifier306(), success, onError);
                }
                else throw new Exception("Caller already in use");
            }

            /// <summary>
            /// Convert runs before the null check on onSuccess, so it executes even when no
            /// callback was supplied.
            /// </summary>
            private void success(ApiChannelBase.identifier307 output)
            {
                T result = Convert(output);
                if (onSuccess != null) onSuccess(result);
            }
    }

        /// <summary>
        /// Request carrying two unsigned varints: page (tag 1) and pageSize (tag 2).
        /// </summary>
        public class identifier310 : IProtobufMessage
        {

            private object cachedSizeId;
            private int cachedSize;
            private uint page;
            private uint pageSize;

            public uint identifier311 {
                get { return page; }
                set { page = value; }
            }

            public uint identifier312 {
                get { return pageSize; }
                set { pageSize = value; }
            }

            /// <summary>
            /// Zero is the default and is not written, so page 0 and an absent page look the same
            /// to the receiver. For example, page 0 with pageSize 20 writes only the tag 2 record.
            /// </summary>
            public void Serialize(identifier1022 writer, object sizeCacheId)
            {
                if (identifier311 != 0u)
                {
                    writer.WriteTag(1, WireType.Varint);
                    writer.WriteUInt32(identifier311);
                }
                if (identifier312 != 0u)
                {
                    writer.WriteTag(2, WireType.Varint);
                    writer.WriteUInt32(identifier312);
                }
            }

            public void Deserialize(identifier1020 reader)
            {
                int tag;
                WireType wireType;
                // A wrong wire type for tag 1 or 2 throws; a later record for the same tag
                // overwrites the earlier value.
                while (reader.ReadHeader(out tag, out wireType))
                {
                    switch (tag)
                    {
                        case 1:
                            if (wireType == WireType.Varint)
                            {
                                identifier311 = reader.ReadUInt32();
                            }
                            else
                            {
                                throw new ProtobufException.InvalidProtobufStream(1, "Page");
                            }
                            break;
                        case 2:
                            if (wireType == WireType.Varint)
                            {
                                identifier312 = reader.ReadUInt32();
                            }
                            else
                            {
                                throw new ProtobufException.InvalidProtobufStream(2, "PageSize");
                            }
                            break;
                        default:
                            reader.Skip(tag, wireType);
                            break;
                    }
                }
            }

            /// <summary>
            /// Example: page 3 with pageSize 0 gives GetTagSize(1) + GetUInt32Size(3), and the
            /// pageSize branch adds nothing. In the protobuf wire format, a field number below 16
            /// together with its wire type fits in one tag byte.
            /// </summary>
            public int CalculateSize(object sizeCacheId)
            {
                if (cachedSizeId == sizeCacheId) return cachedSize;

                int size = 0;
                if (identifier311 != 0u)
                {
                    size += identifier1021.GetTagSize(1) + identifier1021.GetUInt32Size(identifier311);
                }
                if (identifier312 != 0u)
                {
                    size += identifier1021.GetTagSize(2) + identifier1021.GetUInt32Size(identifier312);
                }

                cachedSizeId = sizeCacheId;
                cachedSize = size;
                return size;
            }
        }

        /// <summary>
        /// Reply holding a repeated list of identifier315 entries under tag 1.
        /// </summary>
        public class identifier313 : IProtobufMessage
        {

            private object cachedSizeId;
            private int cachedSize;
            private List<ApiChannelBase.identifier315> entries;

            public List<ApiChannelBase.identifier315> identifier314 {
                get { return entries; }
                set { entries = value; }
            }

            public void Serialize(identifier1022 writer, object sizeCacheId)
            {
                if (identifier314 != null && identifier314.Count > 0)
                {
                    foreach (ApiChannelBase.identifier315 value in identifier314)
                    {
                        if (value != null)
                        {
                            writer.WriteTag(1, WireType.LengthDelimited);
                            writer.WriteMessage(value, sizeCacheId);
                        }
                    }
                }
            }

            public void Deserialize(identifier1020 reader)
            {
                int tag;
                WireType wireType;
                while (reader.ReadHeader(out tag, out wireType))
                {
                    switch (tag)
                    {
                        case 1:
                            if (wireType == WireType.LengthDelimited)
                            {
                                // Created on the first entry, so a reply with no entries leaves
                                // the property null; Convert implementations meet both null and
                                // non-empty lists.
                                if (identifier314 == null) identifier314 = new List<ApiChannelBase.identifier315>();
                                identifier314.Add(reader.ReadMessage<ApiChannelBase.identifier315>(new ApiChannelBase.identifier315()));
                            }
                            else
                            {
                                throw new ProtobufException.InvalidProtobufStream(1, "Entries");
                            }
                            break;
                        default:
                            reader.Skip(tag, wireType);
                            break;
                    }
                }
            }

            public int CalculateSize(object sizeCacheId)
            {
                if (cachedSizeId == sizeCacheId) return cachedSize;

                int size = 0;
                if (identifier314 != null && identifier314.Count > 0)
                {
                    foreach (ApiChannelBase.identifier315 value in identifier314)
                    {
                        if (value != null) size += identifier1021.GetTagSize(1) + identifier1021.GetMessageSize(value, sizeCacheId);
                    }
                }

                cachedSizeId = sizeCacheId;
                cachedSize = size;
                return size;
            }
        }

        /// <summary>
        /// Entry message with amount (int32 varint, tag 1), type (tag 2), timestamp (int64 varint,
        /// tag 3), repeated itemKeys strings (tag 4), and reason, providerTransactionId and
        /// providerPrice (tags 5 to 7).
        /// </summary>
        public class identifier315 : IProtobufMessage
        {

            private object cachedSizeId;
            private int cachedSize;
            private int amount;
            private string type;
            private long timestamp;
            /// <summary>
            /// Repeated field: each key travels as its own tag 4 string record.
            /// </summary>
            private List<string> itemKeys;
            private string reason;
            private string providerTransactionId;
            private string providerPrice;

            public int identifier316 {
                get { return amount; }
                set { amount = value; }
            }

            public string identifier317 {
                get { return type; }
                set { type = value; }
            }

            public long identifier318 {
                get { return timestamp; }
                set { timestamp = value; }
            }

            public List<string> identifier319 {
                get { return itemKeys; }
                set { itemKeys = value; }
            }

            public string identifier320 {
                get { return reason; }
                set { reason = value; }
            }

            public string identifier321 {
                get { return providerTransactionId; }
                set { providerTransactionId = value; }
            }

            public string identifier322 {
                get { return providerPrice; }
                set { providerPrice = value; }
            }

            /// <summary>
            /// Numbers are written only when non-zero and strings only when non-null, so a zero
            /// amount or timestamp cannot be told from an absent one after a round trip. Fields go
            /// out in tag order 1 to 7, and CalculateSize follows the same branches.
            /// </summary>
            public void Serialize(identifier1022 writer, object sizeCacheId)
            {
                if (identifier316 != 0)
                {
                    writer.WriteTag(1, WireType.Varint);
                    writer.WriteInt32(identifier316);
                }
                if (identifier317 != null)
                {
                    writer.WriteTag(2, WireType.LengthDelimited);
                    writer.WriteString(identifier317);
                }
                if (identifier318 != 0L)
                {
                    writer.WriteTag(3, WireType.Varint);
                    writer.WriteInt64(identifier318);
                }
                if (identifier319 != null && identifier319.Count > 0)
                {
                    // Example: itemKeys ["x", null, "y"] writes two tag 4 records and reads back
                    // as ["x", "y"].
                    foreach (string value in identifier319)
                    {
                        if (value != null)
                        {
                            writer.WriteTag(4, WireType.LengthDelimited);
                            writer.WriteString(value);
                        }
                    }
                }
                if (identifier320 != null)
                {
                    writer.WriteTag(5, WireType.LengthDelimited);
                    writer.WriteString(identifier320);
                }
                if (identifier321 != null)
                {
                    writer.WriteTag(6, WireType.LengthDelimited);
                    writer.WriteString(identifier321);
                }
                if (identifier322 != null)
                {
                    writer.WriteTag(7, WireType.LengthDelimited);
                    writer.WriteString(identifier322);
                }
            }

            /// <summary>
            /// Tags 1 and 3 require varint and tags 2 and 4 to 7 require length-delimited records;
            /// any other pairing for these tags throws with the field label, and all other tags are
            /// skipped.
            /// </summary>
            public void Deserialize(identifier1020 reader)
            {
                int tag;
                WireType wireType;
                while (reader.ReadHeader(out tag, out wireType))
                {
                    switch (tag)
                    {
                        case 1:
                            if (wireType == WireType.Varint)
                            {
                                identifier316 = reader.ReadInt32();
                            }
                            else
                            {
                                throw new ProtobufException.InvalidProtobufStream(1, "Amount");
                            }
                            break;
                        case 2:
                            if (wireType == WireType.LengthDelimited)
                            {
                                identifier317 = reader.ReadString();
                            }
                            else
                            {
                                throw new ProtobufException.InvalidProtobufStream(2, "Type");
                            }
                            break;
                        case 3:
                            if (wireType == WireType.Varint)
                            {
                                identifier318 = reader.ReadInt64();
                            }
                            else
                            {
                                throw new ProtobufException.InvalidProtobufStream(3, "Timestamp");
                            }
                            break;
                        case 4:
                            if (wireType == WireType.LengthDelimited)
                            {
                                // Item keys accumulate across tag 4 records, and the list stays
                                // null when none arrive.
                                if (identifier319 == null) identifier319 = new List<string>();
                                identifier319.Add(reader.ReadString());
                            }
                            else
                            {
                                throw new ProtobufException.InvalidProtobufStream(4, "ItemKeys");
                            }
                            break;
                        case 5:
                            if (wireType == WireType.LengthDelimited)
                            {
                                identifier320 = reader.ReadString();
                            }
                            else
                            {
                                throw new ProtobufException.InvalidProtobufStream(5, "Reason");
                            }
                            break;
                        case 6:
                            if (wireType == WireType.LengthDelimited)
                            {
                                identifier321 = reader.ReadString();
                            }
                            else
                            {
                                throw new ProtobufException.InvalidProtobufStream(6, "ProviderTransactionId");
                            }
                            break;
                        case 7:
                            if (wireType == WireType.LengthDelimited)
                            {
                                identifier322 = reader.ReadString();
                            }
                            else
                            {
                                throw new ProtobufException.InvalidProtobufStream(7, "ProviderPrice");
                            }
                            break;
                        default:
                            reader.Skip(tag, wireType);
                            break;
                    }
                }
            }

            /// <summary>
            /// Follows Serialize branch for branch. An entry with only amount and type set gives
            /// GetTagSize(1) + GetInt32Size(amount) + GetTagSize(2) + GetStringSize(type), and
            /// every other branch adds nothing.
            /// </summary>
            public int CalculateSize(object sizeCacheId)
            {
                if (cachedSizeId == sizeCacheId) return cachedSize;

                int size = 0;
                if (identifier316 != 0)
                {
                    size += identifier1021.GetTagSize(1) + identifier1021.GetInt32Size(identifier316);
                }
                if (identifier317 != null)
                {
                    size += identifier1021.GetTagSize(2) + identifier1021.GetStringSize(identifier317);
                }
                if (identifier318 != 0L)
                {
                    size += identifier1021.GetTagSize(3) + identifier1021.GetInt64Size(identifier318);
                }
                if (identifier319 != null && identifier319.Count > 0)
                {
                    foreach (string value in identifier319)
                    {
                        if (value != null) size += identifier1021.GetTagSize(4) + identifier1021.GetStringSize(value);
                    }
                }
                if (identifier320 != null)
                {
                    size += identifier1021.GetTagSize(5) + identifier1021.GetStringSize(identifier320);
                }
                if (identifier321 != null)
                {
                    size += identifier1021.GetTagSize(6) + identifier1021.GetStringSize(identifier321);
                }
                if (identifier322 != null)
                {
                    size += identifier1021.GetTagSize(7) + identifier1021.GetStringSize(identifier322);
                }

                cachedSizeId = sizeCacheId;
                cachedSize = size;
                return size;
            }
        }

        /// <summary>
        /// Caller for 160. Page and PageSize are copied into an identifier310 request on each call,
        /// and the identifier313 reply goes through Convert.
        /// </summary>
        public abstract class identifier323<T>
        {

            public ApiChannelBase Channel;
            private bool inUse;
            private Callback<T> onSuccess;

            /// <summary>
            /// Left at 0, these are omitted from the request entirely, because identifier310 skips
            /// zero values.
            /// </summary>
            public uint Page;
            public uint PageSize;

            public abstract T Convert(ApiChannelBase.identifier313 output);

            public T Call()
            {
                return Convert(Channel.Call<ApiChannelBase.identifier310, ApiChannelBase.identifier313, PlayerIOError>(160, new ApiChannelBase.identifier310()
                {
                    identifier311 = Page,
                    identifier312 = PageSize
                }));
            }

            /// <summary>
            /// Single-use like the other callers, so fetching another page asynchronously needs
            /// another instance.
            /// </summary>
            public void CallAsync(Callback<T> onSuccess, Callback<PlayerIOError> onError)
            {
                if (!inUse)
                {
                    inUse = true;
                    this.onSuccess = onSuccess;
                    Channel.Call<ApiChannelBase.identifier310, ApiChannelBase.identifier313, PlayerIOError>(160, new ApiChannelBase.identifier310()
                    {
                        identifier311 = Page,
                        identifier312 = PageSize
                    }, success, onError);
                }
                else throw new Exception("Caller already in use");
            }

            private void success(ApiChannelBase.identifier313 output)
            {
                T result = Convert(output);
                if (onSuccess != null) onSuccess(result);
            }
    }

        /// <summary>
        /// Request with one optional string, lastVersion, under tag 1; leaving it null sends an
        /// empty message.
        /// </summary>
        public class identifier324 : IProtobufMessage
        {

            private object cachedSizeId;
            private int cachedSize;
            private string lastVersion;

            public string identifier325 {
                get { return lastVersion; }
                set { lastVersion = value; }
            }

            public void Serialize(identifier1022 writer, object sizeCacheId)
            {
                if (identifier325 != null)
                {
                    writer.WriteTag(1, WireType.LengthDelimited);
                    writer.WriteString(identifier325);
                }
            }

            public void Deserialize(identifier1020 reader)
            {
                int tag;
                WireType wireType;
                while (reader.ReadHeader(out tag, out wireType))
                {
                    switch (tag)
                    {
                        case 1:
                            if (wireType == WireType.LengthDelimited)
                            {
                                identifier325 = reader.ReadString();
                            }
                            else
                            {
                                throw new ProtobufException.InvalidProtobufStream(1, "LastVersion");
                            }
                            break;
                        default:
                            reader.Skip(tag, wireType);
                            break;
                    }
                }
            }

            public int CalculateSize(object sizeCacheId)
            {
                if (cachedSizeId == sizeCacheId) return cachedSize;

                int size = 0;
                if (identifier325 != null)
                {
                    size += identifier1021.GetTagSize(1) + identifier1021.GetStringSize(identifier325);
                }

                cachedSizeId = sizeCacheId;
                cachedSize = size;
                return size;
            }
        }

        /// <summary>
        /// Reply wrapping one nested identifier328 under tag 1.
        /// </summary>
        public class identifier326 : IProtobufMessage
        {

            private object cachedSizeId;
            private int cachedSize;
            private ApiChannelBase.identifier328 vaultContents;

            public ApiChannelBase.identifier328 identifier327 {
                get { return vaultContents; }
                set { vaultContents = value; }
            }

            public void Serialize(identifier1022 writer, object sizeCacheId)
            {
                if (identifier327 != null)
                {
                    writer.WriteTag(1, WireType.LengthDelimited);
                    writer.WriteMessage(identifier327, sizeCacheId);
                }
            }

            public void Deserialize(identifier1020 reader)
            {
                int tag;
                WireType wireType;
                while (reader.ReadHeader(out tag, out wireType))
                {
                    switch (tag)
                    {
                        case 1:
                            if (wireType == WireType.LengthDelimited)
                            {
                                // A new identifier328 is created for each tag 1 record, so a
                                // repeated record replaces the earlier contents.
                                identifier327 = reader.ReadMessage<ApiChannelBase.identifier328>(new ApiChannelBase.identifier328());
                            }
                            else
                            {
                                throw new ProtobufException.InvalidProtobufStream(1, "VaultContents");
                            }
                            break;
                        default:
                            reader.Skip(tag, wireType);
                            break;
                    }
                }
            }

            /// <summary>
            /// Adds the tag plus the nested size, computed under the same token, only when the
            /// contents are set; otherwise the result is 0.
            /// </summary>
            public int CalculateSize(object sizeCacheId)
            {
                if (cachedSizeId == sizeCacheId) return cachedSize;

                int size = 0;
                if (identifier327 != null)
                {
                    size += identifier1021.GetTagSize(1) + identifier1021.GetMessageSize(identifier327, sizeCacheId);
                }

                cachedSizeId = sizeCacheId;
                cachedSize = size;
                return size;
            }
        }

        public partial class identifier328 : IProtobufMessage
        {

            /// <summary>
            /// Backing fields for version (string, tag 1), coins (int32 varint, tag 2) and repeated
            /// items of identifier332 (tag 3); the properties below wrap them without checks.
            /// </summary>
            private object cachedSizeId;
            private int cachedSize;
            private string version;
            /// <summary>
            /// Serialize does not write zero coins, so 0 and an absent value read back the same.
            /// </summary>
            private int coins;
            private List<ApiChannelBase.identifier332> items;

            public string identifier329 {
                get { return version; }
                set { version = value; }
            }

            public int identifier330 {
                get { return coins; }
                set { coins = value; }
            }

            public List<ApiChannelBase.identifier332> identifier331 {
                get { return items; }
                set { items = value; }
            }

            /// <summary>
            /// Writes version, coins and each non-null item in tag order. A null or empty item list
            /// writes nothing, and an empty version string is still written because only null is
            /// skipped.
            /// </summary>
            public void Serialize(identifier1022 writer, object sizeCacheId)
            {
                if (identifier329 != null)
                {
                    writer.WriteTag(1, WireType.LengthDelimited);
                    writer.WriteString(identifier329);
                }
                if (identifier330 != 0)
                {
                    writer.WriteTag(2, WireType.Varint);
                    writer.WriteInt32(identifier330);
                }
                if (identifier331 != null && identifier331.Count > 0)
                {
                    foreach (ApiChannelBase.identifier332 value in identifier331)
                    {
                        if (value != null)
                        {
                            writer.WriteTag(3, WireType.LengthDelimited);
                            writer.WriteMessage(value, sizeCacheId);
                        }
                    }
                }
            }

            /// <summary>
            /// Tags 1 and 3 need length-delimited records and tag 2 needs a varint; a mismatch
            /// throws with the field label. Items are appended, each read into a new identifier332,
            /// and other tags are skipped.
            /// </summary>
            public void Deserialize(identifier1020 reader)
            {
                int tag;
                WireType wireType;
                while (reader.ReadHeader(out tag, out wireType))
                {
                    switch (tag)
                    {
                        case 1:
                            if (wireType == WireType.LengthDelimited)
                            {
                                identifier329 = reader.ReadString();
                            }
                            else
                            {
                                throw new ProtobufException.InvalidProtobufStream(1, "Version");
                            }
                            break;
                        case 2:
                            if (wireType == WireType.Varint)
                            {
                                identifier330 = reader.ReadInt32();
                            }
                            else
                            {
                                throw new ProtobufException.InvalidProtobufStream(2, "Coins");
                            }
                            break;
                        case 3:
                            if (wireType == WireType.LengthDelimited)
                            {
                                // The items list is allocated only on the first item, so a reply
                                // without items leaves it null.
                                if (identifier331 == null) identifier331 = new List<ApiChannelBase.identifier332>();
                                identifier331.Add(reader.ReadMessage<ApiChannelBase.identifier332>(new ApiChannelBase.identifier332()));
                            }
                            else
                            {
                                throw new ProtobufException.InvalidProtobufStream(3, "Items");
                            }
                            break;
                        default:
                            reader.Skip(tag, wireType);
                            break;
                    }
                }
            }
        }
    }
}
