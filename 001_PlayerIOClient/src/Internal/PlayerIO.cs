/*
 * Defines request and response messages that encode themselves as numbered fields with wire types,
 * and caller classes that each send one request through a PlayerIO channel and return the
 * converted response. Each message has three methods that work together. CalculateSize adds up tag
 * and payload sizes and caches the total per size-cache id. Serialize writes the same fields under
 * the same null and zero checks. Deserialize reads headers until the stream ends and skips tags it
 * does not know. Each caller copies its public fields into a new request, passes it with a fixed
 * number to Channel.Call, and runs the subclass's Convert on the response.
 */
namespace PlayerIOClient.Internal
{
    public abstract partial class PlayerIO {
        public partial class BuyItemsRequest : ICodedMessage {
            /// <summary>
            /// Reads field headers until ReadHeader reports the end of input. Field 1 must be
            /// length-delimited, and each occurrence appends one PurchaseItem, so three field-1
            /// entries in the stream give a list of three. Other tags go to the reader's Skip, so
            /// extra fields in the input are ignored. A known tag with a different wire type throws
            /// ReadingException with the field number and name.
            /// </summary>
            public void Deserialize(CodedInputStream reader) {
                int tag;
                WireType wt;
                while (reader.ReadHeader(out tag, out wt)) {
                    switch (tag) {
                        // Tags not matched below land here. The break only leaves the switch, so
                        // the while loop reads the next header exactly as continue does in the
                        // known cases.
                        default:
                            reader.Skip(tag, wt);
                            break;
                        
                        case 1:
                            if (wt == WireType.LengthDelimited) {
                                // The list is created only when the first element arrives, so
                                // input with no field-1 entries leaves Items null rather than
                                // empty. If Items already held a list before Deserialize, new
                                // entries are appended to that existing list.
                                if (Items == null) {
                                    Items = new global::System.Collections.Generic.List<PurchaseItem>();
                                }
                                Items.Add(reader.ReadMessage(new PurchaseItem()));
                                continue;
                            } else {
                                // A field-1 header with the wrong wire type stops reading at once,
                                // leaving any items already appended in place.
                                throw new CodedErrors.ReadingException(1, "Items");
                            }
                    }
                }
            }
            /// <summary>
            /// Returns the stored total when called again with the same sizeCacheId object; the
            /// comparison is by reference because both operands are typed object. A pass that asks
            /// for the size several times therefore walks the items once. If Items changes after a
            /// size has been cached under an id, that id keeps returning the old total, so a new id
            /// is needed after any change.
            /// </summary>
            public int CalculateSize(object sizeCacheId) {
                if (sizeCacheId == cachedSizeId) {
                    return cachedSize;
                }
                
                int 
                    totalbitsizeofthismessageobject = 0;
                // Null entries add nothing here, which matches the other messages' Serialize
                // methods skipping them. Example: if GetTagSize(1) returns 1 and each item's
                // GetMessageSize returns 12, two items plus one null entry total 2 × (1 + 12) =
                // 26.
                if (Items != null && Items.Count > 0) {
                    foreach (PurchaseItem iter in Items) {
                        if (iter == null) {
                            continue;
                        }
                        // The same sizeCacheId is passed to each nested item, so each item can
                        // cache its own size under the id of this pass.
                        totalbitsizeofthismessageobject += SizeCalculator.GetTagSize(1) + SizeCalculator.GetMessageSize(iter, sizeCacheId);
                    }
                }
                
                // The id and total are stored only after the full sum is known. A later call with
                // the same id then returns this value without walking the list again.
                cachedSizeId = sizeCacheId;
                cachedSize = totalbitsizeofthismessageobject;
                return totalbitsizeofthismessageobject;
            }
        }
        
        /// <summary>
        /// Response holding one optional nested VaultContents under field 1. A null VaultContents
        /// is neither written nor counted, and reading input without field 1 leaves it null.
        /// </summary>
        public class BuyItemsResponse : ICodedMessage {
            public VaultContents VaultContents { get; set; }
            /// <summary>
            /// Writes field 1 only when VaultContents is set, and passes the same sizeCacheId on to
            /// the nested message. The null check here matches the one in CalculateSize, so both
            /// methods cover the same fields.
            /// </summary>
            public void Serialize(CodedOutputStream writer, object sizeCacheId) {
                if (VaultContents != null) {
                    writer.WriteTag(1, WireType.LengthDelimited);
                    writer.WriteMessage(VaultContents, sizeCacheId);
                }
            }
            public void Deserialize(CodedInputStream reader) {
                int tag;
                WireType wt;
                while (reader.ReadHeader(out tag, out wt)) {
                    switch (tag) {
                        default:
                            reader.Skip(tag, wt);
                            break;
                        
                        case 1:
                            if (wt == WireType.LengthDelimited) {
                                // A field 1 that appears more than once replaces the earlier
                                // value, so the last VaultContents in the stream is kept.
                                VaultContents = reader.ReadMessage(new VaultContents());
                                continue;
                            } else {
                                throw new CodedErrors.ReadingException(1, "VaultContents");
                            }
                    }
                }
            }
            public int CalculateSize(object sizeCacheId) {
                if (sizeCacheId == cachedSizeId) {
                    return cachedSize;
                }
                
                int 
                    totalbitsizeofthismessageobject = 0;
                if (VaultContents != null) {
                    // With VaultContents null the total stays 0, which describes an empty message
                    // body.
                    totalbitsizeofthismessageobject += SizeCalculator.GetTagSize(1) + SizeCalculator.GetMessageSize(VaultContents, sizeCacheId);
                }
                
                cachedSizeId = sizeCacheId;
                cachedSize = totalbitsizeofthismessageobject;
                return totalbitsizeofthismessageobject;
            }
            /// <summary>
            /// Records which sizeCacheId object the cachedSize below was computed for; the pair
            /// starts as null and 0.
            /// </summary>
            private object cachedSizeId;
            private int cachedSize;
        }
        
        /// <summary>
        /// Base for callers that send a BuyItemsRequest; a subclass supplies Convert to turn the
        /// response into T. Channel must be assigned before Call or CallAsync, because both go
        /// through it.
        /// </summary>
        public abstract class BuyItemsCaller<T> {
            public PlayerIO Channel;
            private bool inUse;
            private Callback<T> onSuccess;
            /// <summary>
            /// Copied into the request by reference, so the request and this caller share one list
            /// object, not a copy.
            /// </summary>
            public global::System.Collections.Generic.List<PurchaseItem> Items;
            public abstract T Convert(BuyItemsResponse output);
            /// <summary>
            /// Synchronous path: Channel.Call returns the response directly, and it is converted
            /// and returned. This method neither checks nor sets inUse, so it can run any number of
            /// times, including after CallAsync.
            /// </summary>
            public T Call() {
                BuyItemsRequest request = new BuyItemsRequest();
                request.Items = Items;
                // The same number, 178, is passed here and in CallAsync; keep the two equal when
                // editing either path.
                BuyItemsResponse response = Channel.Call<BuyItemsRequest, BuyItemsResponse, PlayerIOError>(178, request);
                return Convert(response);
            }
            /// <summary>
            /// Permits one asynchronous call per instance. inUse is set before sending and nothing
            /// in this class clears it, so a second CallAsync on the same object throws. The
            /// success callback is stored in a field for success to read later, while onError is
            /// handed straight to Channel.Call.
            /// </summary>
            public void CallAsync(Callback<T> onSuccess, Callback<PlayerIOError> onError) {
                if (inUse) {
                    throw new global::System.Exception("Caller already in use");
                }
                inUse = true;
                this.onSuccess = onSuccess;
                BuyItemsRequest request = new BuyItemsRequest();
                request.Items = Items;
                // The private success method is wrapped as the response callback, so Convert runs
                // on the response before the caller's onSuccess sees it.
                Channel.Call<BuyItemsRequest, BuyItemsResponse, PlayerIOError>(178, request, new Callback<BuyItemsResponse>(success), onError);
            }
            /// <summary>
            /// Convert runs even when no onSuccess was given, so any work or exception in Convert
            /// happens either way. Its result is passed on only if a callback exists.
            /// </summary>
            private void success(BuyItemsResponse output) {
                T result = Convert(output);
                if (onSuccess != null) {
                    onSuccess(result);
                }
            }
        }
        
        /// <summary>
        /// Request with an optional Provider string in field 1, repeated StringPair arguments in
        /// field 2 and repeated PurchaseItems in field 3.
        /// </summary>
        public class GetBuyInfoRequest : ICodedMessage {
            public string Provider { get; set; }
            public global::System.Collections.Generic.List<StringPair> PurchaseArguments { get; set; }
            public global::System.Collections.Generic.List<PurchaseItem> Items { get; set; }
            /// <summary>
            /// Writes fields in the order 1, 2, 3, the same order CalculateSize sums them. Each
            /// repeated entry gets its own tag followed by a length-delimited body. Null entries
            /// are skipped in both methods, which keeps the written fields and the computed size in
            /// step.
            /// </summary>
            public void Serialize(CodedOutputStream writer, object sizeCacheId) {
                if (Provider != null) {
                    writer.WriteTag(1, WireType.LengthDelimited);
                    writer.WriteString(Provider);
                }
                if (PurchaseArguments != null && PurchaseArguments.Count > 0) {
                    foreach (StringPair iter in PurchaseArguments) {
                        if (iter == null) {
                            continue;
                        }
                        writer.WriteTag(2, WireType.LengthDelimited);
                        writer.WriteMessage(iter, sizeCacheId);
                    }
                }
                if (Items != null && Items.Count > 0) {
                    foreach (PurchaseItem iter in Items) {
                        if (iter == null) {
                            continue;
                        }
                        writer.WriteTag(3, WireType.LengthDelimited);
                        writer.WriteMessage(iter, sizeCacheId);
                    }
                }
            }
            public void Deserialize(CodedInputStream reader) {
                int tag;
                WireType wt;
                while (reader.ReadHeader(out tag, out wt)) {
                    switch (tag) {
                        default:
                            reader.Skip(tag, wt);
                            break;
                        
                        case 1:
                            if (wt == WireType.LengthDelimited) {
                                // Each field-1 occurrence replaces Provider, so the last one read
                                // is kept.
                                Provider = reader.ReadString();
                                continue;
                            } else {
                                throw new CodedErrors.ReadingException(1, "Provider");
                            }
                        
                        case 2:
                            if (wt == WireType.LengthDelimited) {
                                // As with Items below, the list is created on first use, so an
                                // absent field 2 leaves PurchaseArguments null.
                                if (PurchaseArguments == null) {
                                    PurchaseArguments = new global::System.Collections.Generic.List<StringPair>();
                                }
                                PurchaseArguments.Add(reader.ReadMessage(new StringPair()));
                                continue;
                            } else {
                                throw new CodedErrors.ReadingException(2, "PurchaseArguments");
                            }
                        
                        case 3:
                            if (wt == WireType.LengthDelimited) {
                                if (Items == null) {
                                    Items = new global::System.Collections.Generic.List<PurchaseItem>();
                                }
                                Items.Add(reader.ReadMessage(new PurchaseItem()));
                                continue;
                            } else {
                                throw new CodedErrors.ReadingException(3, "Items");
                            }
                    }
                }
            }
            /// <summary>
            /// Example: with Provider set, one argument and Items null or empty, the total is
            /// GetTagSize(1) + GetStringSize(Provider) + GetTagSize(2) + GetMessageSize(argument).
            /// The conditions here must stay the same as in Serialize, so the size and the written
            /// fields agree.
            /// </summary>
            public int CalculateSize(object sizeCacheId) {
                if (sizeCacheId == cachedSizeId) {
                    return cachedSize;
                }
                
                int 
                    totalbitsizeofthismessageobject = 0;
                if (Provider != null) {
                    totalbitsizeofthismessageobject += SizeCalculator.GetTagSize(1) + SizeCalculator.GetStringSize(Provider);
                }
                if (PurchaseArguments != null && PurchaseArguments.Count > 0) {
                    foreach (StringPair iter in PurchaseArguments) {
                        if (iter == null) {
                            continue;
                        }
                        totalbitsizeofthismessageobject += SizeCalculator.GetTagSize(2) + SizeCalculator.GetMessageSize(iter, sizeCacheId);
                    }
                }
                if (Items != null && Items.Count > 0) {
                    foreach (PurchaseItem iter in Items) {
                        if (iter == null) {
                            continue;
                        }
                        totalbitsizeofthismessageobject += SizeCalculator.GetTagSize(3) + SizeCalculator.GetMessageSize(iter, sizeCacheId);
                    }
                }
                
                cachedSizeId = sizeCacheId;
                cachedSize = totalbitsizeofthismessageobject;
                return totalbitsizeofthismessageobject;
            }
            /// <summary>
            /// Same size cache as the other messages: the last id seen and the total computed under
            /// it.
            /// </summary>
            private object cachedSizeId;
            private int cachedSize;
        }
        
        /// <summary>
        /// Response whose only content is repeated StringPair values in field 1. A response with no
        /// such entries deserializes with ProviderArguments left null.
        /// </summary>
        public class GetBuyInfoResponse : ICodedMessage {
            public global::System.Collections.Generic.List<StringPair> ProviderArguments { get; set; }
            public void Serialize(CodedOutputStream writer, object sizeCacheId) {
                if (ProviderArguments != null && ProviderArguments.Count > 0) {
                    foreach (StringPair iter in ProviderArguments) {
                        if (iter == null) {
                            continue;
                        }
                        writer.WriteTag(1, WireType.LengthDelimited);
                        writer.WriteMessage(iter, sizeCacheId);
                    }
                }
            }
            /// <summary>
            /// Same loop shape as the other messages: field 1 appends, other tags are skipped, and
            /// the wrong wire type on field 1 throws.
            /// </summary>
            public void Deserialize(CodedInputStream reader) {
                int tag;
                WireType wt;
                while (reader.ReadHeader(out tag, out wt)) {
                    switch (tag) {
                        default:
                            reader.Skip(tag, wt);
                            break;
                        
                        case 1:
                            if (wt == WireType.LengthDelimited) {
                                if (ProviderArguments == null) {
                                    ProviderArguments = new global::System.Collections.Generic.List<StringPair>();
                                }
                                ProviderArguments.Add(reader.ReadMessage(new StringPair()));
                                continue;
                            } else {
                                throw new CodedErrors.ReadingException(1, "ProviderArguments");
                            }
                    }
                }
            }
            public int CalculateSize(object sizeCacheId) {
                if (sizeCacheId == cachedSizeId) {
                    return cachedSize;
                }
                
                int 
                    totalbitsizeofthismessageobject = 0;
                // Each non-null pair adds its tag size plus nested size. A list holding only nulls
                // gives the same total, 0, as a null list.
                if (ProviderArguments != null && ProviderArguments.Count > 0) {
                    foreach (StringPair iter in ProviderArguments) {
                        if (iter == null) {
                            continue;
                        }
                        totalbitsizeofthismessageobject += SizeCalculator.GetTagSize(1) + SizeCalculator.GetMessageSize(iter, sizeCacheId);
                    }
                }
                
                cachedSizeId = sizeCacheId;
                cachedSize = totalbitsizeofthismessageobject;
                return totalbitsizeofthismessageobject;
            }
            private object cachedSizeId;
            private int cachedSize;
        }
        
        /// <summary>
        /// Caller for GetBuyInfoRequest with the same single-use CallAsync rule as BuyItemsCaller.
        /// The request comes from CreateRequest, which both paths share, so the field values at the
        /// moment of the call decide what is sent.
        /// </summary>
        public abstract class GetBuyInfoCaller<T> {
            public PlayerIO Channel;
            private bool inUse;
            private Callback<T> onSuccess;
            public string Provider;
            /// <summary>
            /// Kept as a dictionary on the caller and turned into the request's StringPair list by
            /// PairConverter.Convert each time a request is built.
            /// </summary>
            public global::System.Collections.Generic.Dictionary<string, string> PurchaseArguments;
            public global::System.Collections.Generic.List<PurchaseItem> Items;
            public abstract T Convert(GetBuyInfoResponse output);
            public T Call() {
                // Synchronous path with the number 181, the same number the asynchronous path
                // below uses.
                GetBuyInfoResponse response = Channel.Call<GetBuyInfoRequest, GetBuyInfoResponse, PlayerIOError>(181, CreateRequest());
                return Convert(response);
            }
            public void CallAsync(Callback<T> onSuccess, Callback<PlayerIOError> onError) {
                if (inUse) {
                    throw new global::System.Exception("Caller already in use");
                }
                inUse = true;
                this.onSuccess = onSuccess;
                Channel.Call<GetBuyInfoRequest, GetBuyInfoResponse, PlayerIOError>(181, CreateRequest(), new Callback<GetBuyInfoResponse>(success), onError);
            }
            /// <summary>
            /// Builds a new request on every call from the current field values. Provider and Items
            /// are assigned by reference, and PurchaseArguments goes through PairConverter.Convert.
            /// </summary>
            private GetBuyInfoRequest CreateRequest() {
                GetBuyInfoRequest request = new GetBuyInfoRequest();
                request.Provider = Provider;
                request.PurchaseArguments = PairConverter.Convert(PurchaseArguments);
                request.Items = Items;
                return request;
            }
            /// <summary>
            /// Converts first, then calls onSuccess only if one was supplied to CallAsync.
            /// </summary>
            private void success(GetBuyInfoResponse output) {
                T result = Convert(output);
                if (onSuccess != null) {
                    onSuccess(result);
                }
            }
        }
        
        /// <summary>
        /// Request with an optional Provider string in field 1 and repeated StringPair arguments in
        /// field 2. It follows the same skip-null and create-list-on-first-entry rules as
        /// GetBuyInfoRequest.
        /// </summary>
        public class UseBuyInfoRequest : ICodedMessage {
            public string Provider { get; set; }
            public global::System.Collections.Generic.List<StringPair> ProviderArguments { get; set; }
            public void Serialize(CodedOutputStream writer, object sizeCacheId) {
                if (Provider != null) {
                    writer.WriteTag(1, WireType.LengthDelimited);
                    writer.WriteString(Provider);
                }
                if (ProviderArguments != null && ProviderArguments.Count > 0) {
                    foreach (StringPair iter in ProviderArguments) {
                        if (iter == null) {
                            continue;
                        }
                        writer.WriteTag(2, WireType.LengthDelimited);
                        writer.WriteMessage(iter, sizeCacheId);
                    }
                }
            }
            /// <summary>
            /// Field 1 keeps the last Provider read, and field 2 appends one pair per occurrence.
            /// Unknown tags are skipped, and a wrong wire type on either known field throws
            /// ReadingException.
            /// </summary>
            public void Deserialize(CodedInputStream reader) {
                int tag;
                WireType wt;
                while (reader.ReadHeader(out tag, out wt)) {
                    switch (tag) {
                        default:
                            reader.Skip(tag, wt);
                            break;
                        
                        case 1:
                            if (wt == WireType.LengthDelimited) {
                                Provider = reader.ReadString();
                                continue;
                            } else {
                                throw new CodedErrors.ReadingException(1, "Provider");
                            }
                        
                        case 2:
                            if (wt == WireType.LengthDelimited) {
                                if (ProviderArguments == null) {
                                    ProviderArguments = new global::System.Collections.Generic.List<StringPair>();
                                }
                                ProviderArguments.Add(reader.ReadMessage(new StringPair()));
                                continue;
                            } else {
                                throw new CodedErrors.ReadingException(2, "ProviderArguments");
                            }
                    }
                }
            }
            /// <summary>
            /// Example: Provider null with two non-null pairs gives 2 × GetTagSize(2) plus the two
            /// pairs' message sizes.
            /// </summary>
            public int CalculateSize(object sizeCacheId) {
                if (sizeCacheId == cachedSizeId) {
                    return cachedSize;
                }
                
                int 
                    totalbitsizeofthismessageobject = 0;
                if (Provider != null) {
                    totalbitsizeofthismessageobject += SizeCalculator.GetTagSize(1) + SizeCalculator.GetStringSize(Provider);
                }
                if (ProviderArguments != null && ProviderArguments.Count > 0) {
                    foreach (StringPair iter in ProviderArguments) {
                        if (iter == null) {
                            continue;
                        }
                        totalbitsizeofthismessageobject += SizeCalculator.GetTagSize(2) + SizeCalculator.GetMessageSize(iter, sizeCacheId);
                    }
                }
                
                cachedSizeId = sizeCacheId;
                cachedSize = totalbitsizeofthismessageobject;
                return totalbitsizeofthismessageobject;
            }
            private object cachedSizeId;
            private int cachedSize;
        }
        
        /// <summary>
        /// Response with repeated ProviderResults in field 1 and a single VaultContents in field 2.
        /// The StringPairs accumulate as they are read, while VaultContents keeps only the last
        /// one.
        /// </summary>
        public class UseBuyInfoResponse : ICodedMessage {
            public global::System.Collections.Generic.List<StringPair> ProviderResults { get; set; }
            public VaultContents VaultContents { get; set; }
            /// <summary>
            /// Fields are written in order 1 then 2, the same order CalculateSize adds them. Null
            /// pairs and a null VaultContents are left out in both methods.
            /// </summary>
            public void Serialize(CodedOutputStream writer, object sizeCacheId) {
                if (ProviderResults != null && ProviderResults.Count > 0) {
                    foreach (StringPair iter in ProviderResults) {
                        if (iter == null) {
                            continue;
                        }
                        writer.WriteTag(1, WireType.LengthDelimited);
                        writer.WriteMessage(iter, sizeCacheId);
                    }
                }
                if (VaultContents != null) {
                    writer.WriteTag(2, WireType.LengthDelimited);
                    writer.WriteMessage(VaultContents, sizeCacheId);
                }
            }
            public void Deserialize(CodedInputStream reader) {
                int tag;
                WireType wt;
                while (reader.ReadHeader(out tag, out wt)) {
                    switch (tag) {
                        default:
                            reader.Skip(tag, wt);
                            break;
                        
                        case 1:
                            if (wt == WireType.LengthDelimited) {
                                if (ProviderResults == null) {
                                    ProviderResults = new global::System.Collections.Generic.List<StringPair>();
                                }
                                ProviderResults.Add(reader.ReadMessage(new StringPair()));
                                continue;
                            } else {
                                throw new CodedErrors.ReadingException(1, "ProviderResults");
                            }
                        
                        case 2:
                            if (wt == WireType.LengthDelimited) {
                                VaultContents = reader.ReadMessage(new VaultContents());
                                continue;
                            } else {
                                throw new CodedErrors.ReadingException(2, "VaultContents");
                            }
                    }
                }
            }
            /// <summary>
            /// Example: one pair and a VaultContents give GetTagSize(1) + GetMessageSize(pair) +
            /// GetTagSize(2) + GetMessageSize(VaultContents). With neither present the total is 0.
            /// </summary>
            public int CalculateSize(object sizeCacheId) {
                if (sizeCacheId == cachedSizeId) {
                    return cachedSize;
                }
                
                int 
                    totalbitsizeofthismessageobject = 0;
                if (ProviderResults != null && ProviderResults.Count > 0) {
                    foreach (StringPair iter in ProviderResults) {
                        if (iter == null) {
                            continue;
                        }
                        totalbitsizeofthismessageobject += SizeCalculator.GetTagSize(1) + SizeCalculator.GetMessageSize(iter, sizeCacheId);
                    }
                }
                if (VaultContents != null) {
                    totalbitsizeofthismessageobject += SizeCalculator.GetTagSize(2) + SizeCalculator.GetMessageSize(VaultContents, sizeCacheId);
                }
                
                cachedSizeId = sizeCacheId;
                cachedSize = totalbitsizeofthismessageobject;
                return totalbitsizeofthismessageobject;
            }
            private object cachedSizeId;
            private int cachedSize;
        }
        
        /// <summary>
        /// Caller for UseBuyInfoRequest. It has the same structure as GetBuyInfoCaller, but there
        /// are no Items and the number 184 is used on both paths.
        /// </summary>
        public abstract class UseBuyInfoCaller<T> {
            public PlayerIO Channel;
            private bool inUse;
            private Callback<T> onSuccess;
            public string Provider;
            public global::System.Collections.Generic.Dictionary<string, string> ProviderArguments;
            public abstract T Convert(UseBuyInfoResponse output);
            public T Call() {
                UseBuyInfoResponse response = Channel.Call<UseBuyInfoRequest, UseBuyInfoResponse, PlayerIOError>(184, CreateRequest());
                return Convert(response);
            }
            public void CallAsync(Callback<T> onSuccess, Callback<PlayerIOError> onError) {
                if (inUse) {
                    throw new global::System.Exception("Caller already in use");
                }
                inUse = true;
                this.onSuccess = onSuccess;
                Channel.Call<UseBuyInfoRequest, UseBuyInfoResponse, PlayerIOError>(184, CreateRequest(), new Callback<UseBuyInfoResponse>(success), onError);
            }
            /// <summary>
            /// Provider is assigned by reference; the dictionary becomes the request's StringPair
            /// list through PairConverter.Convert.
            /// </summary>
            private UseBuyInfoRequest CreateRequest() {
                UseBuyInfoRequest request = new UseBuyInfoRequest();
                request.Provider = Provider;
                request.ProviderArguments = PairConverter.Convert(ProviderArguments);
                return request;
            }
            private void success(UseBuyInfoResponse output) {
                T result = Convert(output);
                if (onSuccess != null) {
                    onSuccess(result);
                }
            }
        }
        
        /// <summary>
        /// Request with a Key string in field 1 and an unsigned Count in field 2, encoded as a
        /// varint.
        /// </summary>
        public class CachePurchaseRequest : ICodedMessage {
            public string Key { get; set; }
            public uint Count { get; set; }
            public void Serialize(CodedOutputStream writer, object sizeCacheId) {
                if (Key != null) {
                    writer.WriteTag(1, WireType.LengthDelimited);
                    writer.WriteString(Key);
                }
                // A Count of 0 is not written, which matches CalculateSize. Reading input without
                // field 2 leaves Count at its default of 0, so a zero Count survives a round trip
                // unchanged.
                if (Count != 0) {
                    writer.WriteTag(2, WireType.Varint);
                    writer.WriteUInt32(Count);
                }
            }
            public void Deserialize(CodedInputStream reader) {
                int tag;
                WireType wt;
                while (reader.ReadHeader(out tag, out wt)) {
                    switch (tag) {
                        default:
                            reader.Skip(tag, wt);
                            break;
                        
                        case 1:
                            if (wt == WireType.LengthDelimited) {
                                Key = reader.ReadString();
                                continue;
                            } else {
                                throw new CodedErrors.ReadingException(1, "Key");
                            }
                        
                        case 2:
                            // Count must arrive with the varint wire type; any other wire type on
                            // field 2 throws ReadingException.
                            if (wt == WireType.Varint) {
                                Count = reader.ReadUInt32();
                                continue;
                            } else {
                                throw new CodedErrors.ReadingException(2, "Count");
                            }
                    }
                }
            }
            public int CalculateSize(object sizeCacheId) {
                if (sizeCacheId == cachedSizeId) {
                    return cachedSize;
                }
                
                int 
                    totalbitsizeofthismessageobject = 0;
                if (Key != null) {
                    totalbitsizeofthismessageobject += SizeCalculator.GetTagSize(1) + SizeCalculator.GetStringSize(Key);
                }
                // Uses the varint size of Count from GetUInt32Size. Because 0 is skipped, a
                // request holding only a Key totals GetTagSize(1) + GetStringSize(Key).
                if (Count != 0) {
                    totalbitsizeofthismessageobject += SizeCalculator.GetTagSize(2) + SizeCalculator.GetUInt32Size(Count);
                }
                
                cachedSizeId = sizeCacheId;
                cachedSize = totalbitsizeofthismessageobject;
                return totalbitsizeofthismessageobject;
            }
            private object cachedSizeId;
            private int cachedSize;
        }
        
        /// <summary>
        /// Response with no fields. Serialize writes nothing, CalculateSize returns 0, and
        /// Deserialize reads and skips every field it meets, which consumes the whole body.
        /// </summary>
        public class CachePurchaseResponse : ICodedMessage {
            public void Serialize(CodedOutputStream writer, object sizeCacheId) {
            }
            public void Deserialize(CodedInputStream reader) {
                int tag;
                WireType wt;
                while (reader.ReadHeader(out tag, out wt)) {
                    switch (tag) {
                        default:
                            reader.Skip(tag, wt);
                            break;
                    }
                }
            }
            /// <summary>
            /// Still records the id, so repeated calls with the same id return the stored 0
            /// straight away.
            /// </summary>
            public int CalculateSize(object sizeCacheId) {
                if (sizeCacheId == cachedSizeId) {
                    return cachedSize;
                }
                
                int 
                    totalbitsizeofthismessageobject = 0;
                cachedSizeId = sizeCacheId;
                cachedSize = totalbitsizeofthismessageobject;
                return totalbitsizeofthismessageobject;
            }
            private object cachedSizeId;
            private int cachedSize;
        }
        
        /// <summary>
        /// Non-generic caller: there is no Convert, Call returns nothing and discards the response,
        /// and the success callback takes no arguments. CallAsync is limited to one call per
        /// instance, as in the generic callers.
        /// </summary>
        public class CachePurchaseCaller {
            public PlayerIO Channel;
            private bool inUse;
            private Callback onSuccess;
            public string Key;
            public uint Count;
            public void Call() {
                // The response is read but not kept; only the absence of an error tells the caller
                // the call went through.
                Channel.Call<CachePurchaseRequest, CachePurchaseResponse, PlayerIOError>(200, CreateRequest());
            }
            public void CallAsync(Callback onSuccess, Callback<PlayerIOError> onError) {
                if (inUse) {
                    throw new global::System.Exception("Caller already in use");
                }
                inUse = true;
                this.onSuccess = onSuccess;
                Channel.Call<CachePurchaseRequest, CachePurchaseResponse, PlayerIOError>(200, CreateRequest(), new Callback<CachePurchaseResponse>(success), onError);
            }
            /// <summary>
            /// Copies Key and Count from the fields into a new request; a Count of 0 here means
            /// field 2 is not written.
            /// </summary>
            private CachePurchaseRequest CreateRequest() {
                CachePurchaseRequest request = new CachePurchaseRequest();
                request.Key = Key;
                request.Count = Count;
                return request;
            }
            /// <summary>
            /// The response carries no data, so success only signals completion to onSuccess, if
            /// one was given.
            /// </summary>
            private void success(CachePurchaseResponse output) {
                if (onSuccess != null) {
                    onSuccess();
                }
            }
        }
        
        /// <summary>
        /// Request with one optional PartnerId string in field 1. A null PartnerId is neither
        /// written nor counted.
        /// </summary>
        public class SetPartnerRequest : ICodedMessage {
            public string PartnerId { get; set; }
            public void Serialize(CodedOutputStream writer, object sizeCacheId) {
                if (PartnerId != null) {
                    writer.WriteTag(1, WireType.LengthDelimited);
                    writer.WriteString(PartnerId);
                }
            }
            public void Deserialize(CodedInputStream reader) {
                int tag;
                WireType wt;
                while (reader.ReadHeader(out tag, out wt)) {
                    switch (tag) {
                        default:
                            reader.Skip(tag, wt);
                            break;
                        
                        case 1:
                            if (wt == WireType.LengthDelimited) {
                                PartnerId = reader.ReadString();
                                continue;
                            } else {
                                throw new CodedErrors.ReadingException(1, "PartnerId");
                            }
                    }
                }
            }
            public int CalculateSize(object sizeCacheId) {
                if (sizeCacheId == cachedSizeId) {
                    return cachedSize;
                }
                
                int 
                    totalbitsizeofthismessageobject = 0;
                if (PartnerId != null) {
                    totalbitsizeofthismessageobject += SizeCalculator.GetTagSize(1) + SizeCalculator.GetStringSize(PartnerId);
                }
                
                cachedSizeId = sizeCacheId;
                cachedSize = totalbitsizeofthismessageobject;
                return totalbitsizeofthismessageobject;
            }
            private object cachedSizeId;
            private int cachedSize;
        }
        
        /// <summary>
        /// Response with no fields, built the same way as CachePurchaseResponse: nothing is
        /// written, the size is 0, and all incoming fields are skipped.
        /// </summary>
        public class SetPartnerResponse : ICodedMessage {
            public void Serialize(CodedOutputStream writer, object sizeCacheId) {
            }
            public void Deserialize(CodedInputStream reader) {
                int tag;
                WireType wt;
                while (reader.ReadHeader(out tag, out wt)) {
                    switch (tag) {
                        default:
                            reader.Skip(tag, wt);
                            break;
                    }
                }
            }
            public int CalculateSize(object sizeCacheId) {
                if (sizeCacheId == cachedSizeId) {
                    return cachedSize;
                }
                
                int 
                    totalbitsizeofthismessageobject = 0;
                cachedSizeId = sizeCacheId;
                cachedSize = totalbitsizeofthismessageobject;
                return totalbitsizeofthismessageobject;
            }
            private object cachedSizeId;
            private int cachedSize;
        }
        
        /// <summary>
        /// Non-generic caller for SetPartnerRequest, using the number 203 on both paths. Its
        /// success callback takes no arguments, and CallAsync is limited to one call per instance.
        /// </summary>
        public class SetPartnerCaller {
            public PlayerIO Channel;
            private bool inUse;
            private Callback onSuccess;
            public string PartnerId;
            public void Call() {
                Channel.Call<SetPartnerRequest, SetPartnerResponse, PlayerIOError>(203, CreateRequest());
            }
            public void CallAsync(Callback onSuccess, Callback<PlayerIOError> onError) {
                if (inUse) {
                    throw new global::System.Exception("Caller already in use");
                }
                inUse = true;
                this.onSuccess = onSuccess;
                Channel.Call<SetPartnerRequest, SetPartnerResponse, PlayerIOError>(203, CreateRequest(), new Callback<SetPartnerResponse>(success), onError);
            }
            private SetPartnerRequest CreateRequest() {
                SetPartnerRequest request = new SetPartnerRequest();
                request.PartnerId = PartnerId;
                return request;
            }
            private void success(SetPartnerResponse output) {
                if (onSuccess != null) {
                    onSuccess();
                }
            }
        }
        
        /// <summary>
        /// Request with one optional LastVersion string in field 1. When it is null, Serialize
        /// writes nothing and CalculateSize returns 0.
        /// </summary>
        public class GetEndpointsRequest : ICodedMessage {
            public string LastVersion { get; set; }
            public void Serialize(CodedOutputStream writer, object sizeCacheId) {
                if (LastVersion != null) {
                    writer.WriteTag(1, WireType.LengthDelimited);
                    writer.WriteString(LastVersion);
                }
            }
            public void Deserialize(CodedInputStream reader) {
                int tag;
                WireType wt;
                while (reader.ReadHeader(out tag, out wt)) {
                    switch (tag) {
                        default:
                            reader.Skip(tag, wt);
                            break;
                        
                        case 1:
                            if (wt == WireType.LengthDelimited) {
                                LastVersion = reader.ReadString();
                                continue;
                            } else {
                                throw new CodedErrors.ReadingException(1, "LastVersion");
                            }
                    }
                }
            }
            public int CalculateSize(object sizeCacheId) {
                if (sizeCacheId == cachedSizeId) {
                    return cachedSize;
                }
                
                int 
                    totalbitsizeofthismessageobject = 0;
                if (LastVersion != null) {
                    totalbitsizeofthismessageobject += SizeCalculator.GetTagSize(1) + SizeCalculator.GetStringSize(LastVersion);
                }
                
                cachedSizeId = sizeCacheId;
                cachedSize = totalbitsizeofthismessageobject;
                return totalbitsizeofthismessageobject;
            }
            private object cachedSizeId;
            private int cachedSize;
        }
        
        /// <summary>
        /// Response with a Version string in field 1 and repeated Endpoint messages in field 2.
        /// </summary>
        public class GetEndpointsResponse : ICodedMessage {
            public string Version { get; set; }
            public global::System.Collections.Generic.List<Endpoint> Endpoints { get; set; }
            /// <summary>
            /// Version is written before the endpoints, and null endpoints are skipped, which
            /// matches how CalculateSize sums them.
            /// </summary>
            public void Serialize(CodedOutputStream writer, object sizeCacheId) {
                if (Version != null) {
                    writer.WriteTag(1, WireType.LengthDelimited);
                    writer.WriteString(Version);
                }
                if (Endpoints != null && Endpoints.Count > 0) {
                    foreach (Endpoint iter in Endpoints) {
                        if (iter == null) {
                            continue;
                        }
                        writer.WriteTag(2, WireType.LengthDelimited);
                        writer.WriteMessage(iter, sizeCacheId);
                    }
                }
            }
            public void Deserialize(CodedInputStream reader) {
                int tag;
                WireType wt;
                while (reader.ReadHeader(out tag, out wt)) {
                    switch (tag) {
                        default:
                            reader.Skip(tag, wt);
                            break;
                        
                        case 1:
                            if (wt == WireType.LengthDelimited) {
                                Version = reader.ReadString();
                                continue;
                            } else {
                                throw new CodedErrors.ReadingException(1, "Version");
                            }
                        
                        case 2:
                            if (wt == WireType.LengthDelimited) {
                                if (Endpoints == null) {
                                    Endpoints = new global::System.Collections.Generic.List<Endpoint>();
                                }
                                // Each occurrence of field 2 is read as a length-delimited nested
                                // message into a new Endpoint and appended, so the list keeps the
                                // order of the stream.
                                Endpoints.Add(reader.ReadMessage(new Endpoint()));
                                continue;
                            } else {
                                throw new CodedErrors.ReadingException(2, "Endpoints");
                            }
                    }
                }
            }
            public int CalculateSize(object sizeCacheId) {
                if (sizeCacheId == cachedSizeId) {
                    return cachedSize;
                }
                
                int 
                    totalbitsizeofthismessageobject = 0;
                if (Version != null) {
                    totalbitsizeofthismessageobject += SizeCalculator.GetTagSize(1) + SizeCalculator.GetStringSize(Version);
                }
                if (Endpoints != null && Endpoints.Count > 0) {
                    foreach (Endpoint iter in Endpoints) {
                        if (iter == null) {
                            continue;
                        }
                        // Each non-null endpoint adds its tag size and nested size, computed under
                        // the same sizeCacheId.
                        totalbitsizeofthismessageobject += SizeCalculator.GetTagSize(2) + SizeCalculator.GetMessageSize(iter, sizeCacheId);
                    }
                }
                
                cachedSizeId = sizeCacheId;
                cachedSize = totalbitsizeofthismessageobject;
                return totalbitsizeofthismessageobject;
            }
            private object cachedSizeId;
            private int cachedSize;
        }
        
        public partial class Endpoint : ICodedMessage {
            /// <summary>
            /// Endpoint keeps the same size-cache pair as the other messages here, alongside its
            /// own data fields.
            /// </summary>
            private object cachedSizeId;
            private int cachedSize;
            private string name;
            private string address;
            private global::System.Collections.Generic.List<StringPair> properties;
            private bool flag;
        }
    }
}
