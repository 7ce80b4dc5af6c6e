/*
 * Defines protocol-buffer message classes nested in ApiChannelBase, along with abstract caller
 * classes that send some of those messages over the channel. Each message writes only the fields
 * that differ from their defaults. It computes its encoded size with a cache keyed by the identity
 * of a token object, and reads fields back by tag, skipping unknown tags and throwing on a known
 * tag that arrives with the wrong wire type. Each caller copies its public request fields into a
 * request message and passes it with a fixed numeric method id to Channel.Call. It then hands the
 * response message to an abstract Convert. Call returns the converted value directly, while
 * CallAsync routes the response through a private success handler to a stored callback.
 */
namespace PlayerIOClient.Internal
{
	public abstract partial class ApiChannelBase
	{
		public partial class identifier328 : IProtobufMessage
		{
			/// <summary>
			/// Sums a tag term plus a value term for each field that is set: identifier329 when
			/// non-null, identifier330 when non-zero, and one tag-3 entry per non-null element of
			/// identifier331. A repeated call with the same sizeCacheId object returns cachedSize
			/// without recomputing, so fields changed between two such calls are not reflected; a
			/// new token forces a fresh sum. Element sizes receive the same token, so one token
			/// covers the whole nested tree for one pass.
			/// </summary>
			public int CalculateSize (object sizeCacheId)
			{
				// Both sides are typed object, so this is reference equality: a different token
				// instance always misses the cache, even if it looks equal.
				if (cachedSizeId == sizeCacheId)
					return cachedSize;
				int _size = 0;
				if (identifier329 != null)
				_size += identifier1021.GetTagSize (1) + identifier1021.GetStringSize (identifier329);
				if (identifier330 != 0)
				_size += identifier1021.GetTagSize (2) + identifier1021.GetInt32Size (identifier330);
				// The Count check only avoids an empty loop; a null list and an empty list both
				// add nothing.
				if (identifier331 != null && 0 < identifier331.Count)
				{
					foreach (global::PlayerIOClient.Internal.ApiChannelBase.identifier332 element in identifier331)
					{
						// Null elements add nothing; for example, a list [a, null, b] contributes
						// two tag-3 terms, not three.
						if (element != null)
						_size += identifier1021.GetTagSize (3) + identifier1021.GetMessageSize (element, sizeCacheId);
					}
				}
				// The token and size are stored only after the full sum, so an exception part way
				// through leaves the previous cache entry in place.
				cachedSizeId = sizeCacheId;
				cachedSize = _size;
				return _size;
			}
		}

		/// <summary>
		/// Message with string fields at tags 1 and 2, a 64-bit integer at tag 3 and a repeated
		/// identifier228 message at tag 4.
		/// </summary>
		public class identifier332 : IProtobufMessage
		{
			/// <summary>
			/// Token from the last CalculateSize call, compared by reference; cachedSize is valid
			/// only while the same token is passed again.
			/// </summary>
			private object cachedSizeId;
			private int cachedSize;

			private string id = null;
			public string identifier333 {
				get { return id; }
				set { id = value; }
			}

			private string itemKey = null;
			public string identifier334 {
				get { return itemKey; }
				set { itemKey = value; }
			}

			private long purchaseDate = 0;
			public long identifier335 {
				get { return purchaseDate; }
				set { purchaseDate = value; }
			}

			private System.Collections.Generic.List<global::PlayerIOClient.Internal.ApiChannelBase.identifier228> properties;
			public System.Collections.Generic.List<global::PlayerIOClient.Internal.ApiChannelBase.identifier228> identifier336 {
				get { return properties; }
				set { properties = value; }
			}
			/// <summary>
			/// Writes the fields in tag order. Null strings, a zero identifier335 and null list
			/// elements are left out, so a reader sees them as absent and keeps its own defaults.
			/// These conditions mirror CalculateSize; if one is changed without the other, the size
			/// reported for this message no longer matches the bytes written.
			/// </summary>
			public void Serialize (identifier1022 writer, object sizeCacheId)
			{
				if (identifier333 != null)
				{
					writer.WriteTag (1, global::PlayerIOClient.Internal.WireType.LengthDelimited);
					writer.WriteString (identifier333);
				}
				if (identifier334 != null)
				{
					writer.WriteTag (2, global::PlayerIOClient.Internal.WireType.LengthDelimited);
					writer.WriteString (identifier334);
				}
				// Zero is the default, so a value of 0 is indistinguishable on the wire from an
				// unset field.
				if (identifier335 != 0)
				{
					writer.WriteTag (3, global::PlayerIOClient.Internal.WireType.Varint);
					writer.WriteInt64 (identifier335);
				}
				if (identifier336 != null)
				{
					// Each element becomes its own tag-4 entry, which is how a repeated field is
					// encoded; nested messages receive the same sizeCacheId as this one.
					foreach (global::PlayerIOClient.Internal.ApiChannelBase.identifier228 element in identifier336)
					{
						if (element != null)
						{
							writer.WriteTag (4, global::PlayerIOClient.Internal.WireType.LengthDelimited);
							writer.WriteMessage (element, sizeCacheId);
						}
					}
				}
			}
			/// <summary>
			/// Reads headers until ReadHeader returns false and dispatches on the field number.
			/// Tags this class does not know are passed to reader.Skip rather than failing. A known
			/// tag with any other wire type throws InvalidProtobufStream carrying the tag and the
			/// field name. When a scalar tag repeats, the last value read wins.
			/// </summary>
			public void Deserialize (identifier1020 reader)
			{
				int tag;
				WireType type;
				while (reader.ReadHeader (out tag, out type))
				{
					switch (tag)
					{
						// Placing default first does not change dispatch; it only handles tags not
						// matched by a case below.
						default:
							reader.Skip (tag, type);
							break;
						case 1:
							if (type == global::PlayerIOClient.Internal.WireType.LengthDelimited)
							{
								identifier333 = reader.ReadString();
							}
							else
							{
								throw new ProtobufException.InvalidProtobufStream (1, "Id");
							}
							break;
						case 2:
							if (type == global::PlayerIOClient.Internal.WireType.LengthDelimited)
							{
								identifier334 = reader.ReadString();
							}
							else
							{
								throw new ProtobufException.InvalidProtobufStream (2, "ItemKey");
							}
							break;
						case 3:
							if (type == global::PlayerIOClient.Internal.WireType.Varint)
							{
								identifier335 = reader.ReadInt64();
							}
							else
							{
								throw new ProtobufException.InvalidProtobufStream (3, "PurchaseDate");
							}
							break;
						case 4:
							if (type == global::PlayerIOClient.Internal.WireType.LengthDelimited)
							{
								// The list is created on the first tag-4 entry. If the object
								// already holds a list, decoded elements are appended to it rather
								// than replacing it.
								if (identifier336 == null)
								{
								identifier336 = new System.Collections.Generic.List<global::PlayerIOClient.Internal.ApiChannelBase.identifier228>();
								}
								// Each entry decodes into a fresh identifier228 instance handed to
								// ReadMessage.
								identifier336.Add (reader.ReadMessage<ApiChannelBase.identifier228> (new global::PlayerIOClient.Internal.ApiChannelBase.identifier228()));
							}
							else
							{
								throw new ProtobufException.InvalidProtobufStream (4, "Properties");
							}
							break;
					}
				}
			}

			/// <summary>
			/// Uses the same conditions as Serialize. For example, with identifier333 set,
			/// identifier334 null, identifier335 zero and two non-null properties, the result is
			/// one tag-1 string term plus two tag-4 message terms.
			/// </summary>
			public int CalculateSize (object sizeCacheId)
			{
				if (cachedSizeId == sizeCacheId)
					return cachedSize;
				int _size = 0;
				if (identifier333 != null)
				_size += identifier1021.GetTagSize (1) + identifier1021.GetStringSize (identifier333);
				if (identifier334 != null)
				_size += identifier1021.GetTagSize (2) + identifier1021.GetStringSize (identifier334);
				if (identifier335 != 0)
				_size += identifier1021.GetTagSize (3) + identifier1021.GetInt64Size (identifier335);
				if (identifier336 != null && 0 < identifier336.Count)
				{
					foreach (global::PlayerIOClient.Internal.ApiChannelBase.identifier228 element in identifier336)
					{
						if (element != null)
						_size += identifier1021.GetTagSize (4) + identifier1021.GetMessageSize (element, sizeCacheId);
					}
				}
				cachedSizeId = sizeCacheId;
				cachedSize = _size;
				return _size;
			}
		}

		/// <summary>
		/// Caller for method id 163. It sends identifier324 with LastVersion as identifier325 and
		/// turns the identifier326 response into T through Convert. Channel must be assigned before
		/// either call.
		/// </summary>
		public abstract class identifier337<T>
		{
			public global::PlayerIOClient.Internal.ApiChannelBase Channel;

			/// <summary>
			/// Set by CallAsync; once it is true, any further CallAsync on this instance throws.
			/// </summary>
			private bool inUse = false;
			private Callback<T> onSuccess;

			/// <summary>
			/// Sent as identifier325 on every call; this class only reads it and never updates it
			/// from the response.
			/// </summary>
			public string LastVersion = null;

			/// <summary>
			/// Implemented by a subclass; both Call and the asynchronous success path go through
			/// it, so it decides T for either route.
			/// </summary>
			public abstract T Convert (global::PlayerIOClient.Internal.ApiChannelBase.identifier326 output);
			/// <summary>
			/// Synchronous path: Channel.Call returns the identifier326 response, and Convert maps
			/// it to T. Call neither checks nor sets inUse.
			/// </summary>
			public T Call ()
			{
				return Convert (Channel.Call<global::PlayerIOClient.Internal.ApiChannelBase.identifier324, global::PlayerIOClient.Internal.ApiChannelBase.identifier326, PlayerIOError> (163,
				new global::PlayerIOClient.Internal.ApiChannelBase.identifier324 ()
				{
					identifier325 = LastVersion,

				}));
			}
			/// <summary>
			/// Stores onSuccess before starting the request so that success can reach it; onError
			/// goes straight to Channel.Call and does not pass through this class.
			/// </summary>
			public void CallAsync (Callback<T> onSuccess, Callback<PlayerIOError> onError)
			{
				// A second CallAsync on the same instance throws here, even after the first has
				// completed.
				if (inUse)
					throw new System.Exception ("Caller already in use");
				inUse = true;
				this.onSuccess = onSuccess;
				Channel.Call<global::PlayerIOClient.Internal.ApiChannelBase.identifier324, global::PlayerIOClient.Internal.ApiChannelBase.identifier326, PlayerIOError> (163,
				new global::PlayerIOClient.Internal.ApiChannelBase.identifier324 ()
				{
					identifier325 = LastVersion,

				}, new Callback<global::PlayerIOClient.Internal.ApiChannelBase.identifier326> (success), onError);
			}
			/// <summary>
			/// Response handler registered with Channel.Call. It always runs Convert, then invokes
			/// onSuccess only when one was supplied, so a null onSuccess still converts the output.
			/// </summary>
			private void success (global::PlayerIOClient.Internal.ApiChannelBase.identifier326 output)
			{
				T result = Convert (output);
				if (onSuccess != null) onSuccess (result);
			}
		}

		/// <summary>
		/// Message carrying a repeated string at tag 1.
		/// </summary>
		public class identifier338 : IProtobufMessage
		{
			private object cachedSizeId;
			private int cachedSize;

			/// <summary>
			/// The setter stores the given list instance itself, so a caller's list and this
			/// message share one object.
			/// </summary>
			private System.Collections.Generic.List<string> ids;
			public System.Collections.Generic.List<string> identifier339 {
				get { return ids; }
				set { ids = value; }
			}
			/// <summary>
			/// Writes one tag-1 entry per non-null string; for example, ["a", null, "b"] yields two
			/// entries, and a reader gets back a two-element list.
			/// </summary>
			public void Serialize (identifier1022 writer, object sizeCacheId)
			{
				if (identifier339 != null)
				{
					foreach (string element in identifier339)
					{
						if (element != null)
						{
							writer.WriteTag (1, WireType.LengthDelimited);
							writer.WriteString (
							element);
						}
					}
				}
			}
			/// <summary>
			/// Unknown tags are skipped; tag 1 with a non-length-delimited wire type throws
			/// InvalidProtobufStream.
			/// </summary>
			public void Deserialize (identifier1020 reader)
			{
				int tag;
				WireType type;
				while (reader.ReadHeader (out tag, out type))
				{
					switch (tag)
					{
						default:
							reader.Skip (tag, type);
							break;
						case 1:
							if (type == global::PlayerIOClient.Internal.WireType.LengthDelimited)
							{
								// The list is created lazily, so a sender's empty list arrives as
								// null rather than as an empty list.
								if (identifier339 == null)
								{
								identifier339 = new System.Collections.Generic.List<string>();
								}
								identifier339.Add (reader.ReadString());
							}
							else
							{
								throw new ProtobufException.InvalidProtobufStream (1, "Ids");
							}
							break;
					}
				}
			}

			/// <summary>
			/// Adds a tag term and a string term for each non-null string, using the same filter as
			/// Serialize; a null or empty list gives 0.
			/// </summary>
			public int CalculateSize (object sizeCacheId)
			{
				if (cachedSizeId == sizeCacheId)
					return cachedSize;
				int _size = 0;
				if (identifier339 != null && 0 < identifier339.Count)
				{
					foreach (string element in identifier339)
					{
						if (element != null)
						_size += identifier1021.GetTagSize (1) + identifier1021.GetStringSize (element);
					}
				}
				cachedSizeId = sizeCacheId;
				cachedSize = _size;
				return _size;
			}
		}

		/// <summary>
		/// Message wrapping a single identifier328 at tag 1.
		/// </summary>
		public class identifier340 : IProtobufMessage
		{
			private object cachedSizeId;
			private int cachedSize;

			private global::PlayerIOClient.Internal.ApiChannelBase.identifier328 vaultContents = null;
			public global::PlayerIOClient.Internal.ApiChannelBase.identifier328 identifier341 {
				get { return vaultContents; }
				set { vaultContents = value; }
			}
			public void Serialize (identifier1022 writer, object sizeCacheId)
			{
				// A null identifier341 writes nothing, so the encoded message is empty.
				if (identifier341 != null)
				{
					writer.WriteTag (1, global::PlayerIOClient.Internal.WireType.LengthDelimited);
					writer.WriteMessage (identifier341, sizeCacheId);
				}
			}
			public void Deserialize (identifier1020 reader)
			{
				int tag;
				WireType type;
				while (reader.ReadHeader (out tag, out type))
				{
					switch (tag)
					{
						default:
							reader.Skip (tag, type);
							break;
						case 1:
							if (type == global::PlayerIOClient.Internal.WireType.LengthDelimited)
							{
								// ReadMessage fills a new identifier328; a second tag-1 entry
								// replaces the first rather than merging into it.
								identifier341 = reader.ReadMessage<ApiChannelBase.identifier328> (new global::PlayerIOClient.Internal.ApiChannelBase.identifier328());
							}
							else
							{
								throw new ProtobufException.InvalidProtobufStream (1, "VaultContents");
							}
							break;
					}
				}
			}

			public int CalculateSize (object sizeCacheId)
			{
				if (cachedSizeId == sizeCacheId)
					return cachedSize;
				int _size = 0;
				if (identifier341 != null)
				_size += identifier1021.GetTagSize (1) + identifier1021.GetMessageSize (identifier341, sizeCacheId);
				cachedSizeId = sizeCacheId;
				cachedSize = _size;
				return _size;
			}
		}

		/// <summary>
		/// Caller for method id 166. It sends Ids in an identifier338 and turns the identifier340
		/// response into T through Convert.
		/// </summary>
		public abstract class identifier342<T>
		{
			public global::PlayerIOClient.Internal.ApiChannelBase Channel;

			private bool inUse = false;
			private Callback<T> onSuccess;

			/// <summary>
			/// The request receives this same list instance, not a copy; null or empty sends no
			/// tag-1 entries.
			/// </summary>
			public System.Collections.Generic.List<string> Ids;

			public abstract T Convert (global::PlayerIOClient.Internal.ApiChannelBase.identifier340 output);
			/// <summary>
			/// Synchronous path: the response goes straight to Convert, and inUse is not involved.
			/// </summary>
			public T Call ()
			{
				return Convert (Channel.Call<global::PlayerIOClient.Internal.ApiChannelBase.identifier338, global::PlayerIOClient.Internal.ApiChannelBase.identifier340, PlayerIOError> (166,
				new global::PlayerIOClient.Internal.ApiChannelBase.identifier338 ()
				{
					identifier339 = Ids,

				}));
			}
			/// <summary>
			/// Accepts only one asynchronous call per instance; the stored onSuccess is used later
			/// by success.
			/// </summary>
			public void CallAsync (Callback<T> onSuccess, Callback<PlayerIOError> onError)
			{
				if (inUse)
					throw new System.Exception ("Caller already in use");
				inUse = true;
				this.onSuccess = onSuccess;
				Channel.Call<global::PlayerIOClient.Internal.ApiChannelBase.identifier338, global::PlayerIOClient.Internal.ApiChannelBase.identifier340, PlayerIOError> (166,
				new global::PlayerIOClient.Internal.ApiChannelBase.identifier338 ()
				{
					identifier339 = Ids,

				}, new Callback<global::PlayerIOClient.Internal.ApiChannelBase.identifier340> (success), onError);
			}
			/// <summary>
			/// Converts first, then calls onSuccess only if it is non-null.
			/// </summary>
			private void success (global::PlayerIOClient.Internal.ApiChannelBase.identifier340 output)
			{
				T result = Convert (output);
				if (onSuccess != null) onSuccess (result);
			}
		}

		/// <summary>
		/// Message with an unsigned 32-bit value at tag 1 (varint) and a string at tag 2.
		/// </summary>
		public class identifier343 : IProtobufMessage
		{
			private object cachedSizeId;
			private int cachedSize;

			private uint amount = 0;
			public uint identifier344 {
				get { return amount; }
				set { amount = value; }
			}

			private string reason = null;
			public string identifier345 {
				get { return reason; }
				set { reason = value; }
			}
			public void Serialize (identifier1022 writer, object sizeCacheId)
			{
				// An amount of 0 is not written; for example, identifier344 = 0 with identifier345
				// = "x" encodes only the tag-2 entry.
				if (identifier344 != 0)
				{
					writer.WriteTag (1, global::PlayerIOClient.Internal.WireType.Varint);
					writer.WriteUInt32 (identifier344);
				}
				if (identifier345 != null)
				{
					writer.WriteTag (2, global::PlayerIOClient.Internal.WireType.LengthDelimited);
					writer.WriteString (identifier345);
				}
			}
			/// <summary>
			/// Tag 1 must be a varint and tag 2 length-delimited; any other wire type on either
			/// throws, and other tags are skipped.
			/// </summary>
			public void Deserialize (identifier1020 reader)
			{
				int tag;
				WireType type;
				while (reader.ReadHeader (out tag, out type))
				{
					switch (tag)
					{
						default:
							reader.Skip (tag, type);
							break;
						case 1:
							if (type == global::PlayerIOClient.Internal.WireType.Varint)
							{
								identifier344 = reader.ReadUInt32();
							}
							else
							{
								throw new ProtobufException.InvalidProtobufStream (1, "Amount");
							}
							break;
						case 2:
							if (type == global::PlayerIOClient.Internal.WireType.LengthDelimited)
							{
								identifier345 = reader.ReadString();
							}
							else
							{
								throw new ProtobufException.InvalidProtobufStream (2, "Reason");
							}
							break;
					}
				}
			}

			/// <summary>
			/// For example, a non-zero identifier344 with a null identifier345 adds only the tag-1
			/// term and the UInt32 size of that value.
			/// </summary>
			public int CalculateSize (object sizeCacheId)
			{
				if (cachedSizeId == sizeCacheId)
					return cachedSize;
				int _size = 0;
				if (identifier344 != 0)
				_size += identifier1021.GetTagSize (1) + identifier1021.GetUInt32Size (identifier344);
				if (identifier345 != null)
				_size += identifier1021.GetTagSize (2) + identifier1021.GetStringSize (identifier345);
				cachedSizeId = sizeCacheId;
				cachedSize = _size;
				return _size;
			}
		}

		/// <summary>
		/// Message wrapping a single identifier328 at tag 1, encoded like identifier340.
		/// </summary>
		public class identifier346 : IProtobufMessage
		{
			private object cachedSizeId;
			private int cachedSize;

			private global::PlayerIOClient.Internal.ApiChannelBase.identifier328 vaultContents = null;
			public global::PlayerIOClient.Internal.ApiChannelBase.identifier328 identifier347 {
				get { return vaultContents; }
				set { vaultContents = value; }
			}
			public void Serialize (identifier1022 writer, object sizeCacheId)
			{
				if (identifier347 != null)
				{
					writer.WriteTag (1, global::PlayerIOClient.Internal.WireType.LengthDelimited);
					writer.WriteMessage (identifier347, sizeCacheId);
				}
			}
			public void Deserialize (identifier1020 reader)
			{
				int tag;
				WireType type;
				while (reader.ReadHeader (out tag, out type))
				{
					switch (tag)
					{
						default:
							reader.Skip (tag, type);
							break;
						case 1:
							if (type == global::PlayerIOClient.Internal.WireType.LengthDelimited)
							{
								// A repeated tag-1 entry replaces the earlier nested message.
								identifier347 = reader.ReadMessage<ApiChannelBase.identifier328> (new global::PlayerIOClient.Internal.ApiChannelBase.identifier328());
							}
							else
							{
								throw new ProtobufException.InvalidProtobufStream (1, "VaultContents");
							}
							break;
					}
				}
			}

			public int CalculateSize (object sizeCacheId)
			{
				if (cachedSizeId == sizeCacheId)
					return cachedSize;
				int _size = 0;
				// Passes the same token down so the nested size is cached for this pass.
				if (identifier347 != null)
				_size += identifier1021.GetTagSize (1) + identifier1021.GetMessageSize (identifier347, sizeCacheId);
				cachedSizeId = sizeCacheId;
				cachedSize = _size;
				return _size;
			}
		}

		/// <summary>
		/// Caller for method id 169. It sends Amount and Reason in an identifier343 and turns the
		/// identifier346 response into T through Convert.
		/// </summary>
		public abstract class identifier348<T>
		{
			public global::PlayerIOClient.Internal.ApiChannelBase Channel;

			private bool inUse = false;
			private Callback<T> onSuccess;

			/// <summary>
			/// These defaults match the message defaults, so a caller that leaves both untouched
			/// sends a request with no fields encoded.
			/// </summary>
			public uint Amount = 0;

			public string Reason = null;

			public abstract T Convert (global::PlayerIOClient.Internal.ApiChannelBase.identifier346 output);
			public T Call ()
			{
				// Synchronous path: Amount and Reason are read at call time, so changes made
				// before each call are what get sent.
				return Convert (Channel.Call<global::PlayerIOClient.Internal.ApiChannelBase.identifier343, global::PlayerIOClient.Internal.ApiChannelBase.identifier346, PlayerIOError> (169,
				new global::PlayerIOClient.Internal.ApiChannelBase.identifier343 ()
				{
					identifier344 = Amount,
					identifier345 = Reason,

				}));
			}
			/// <summary>
			/// Once inUse is set, a second CallAsync on this instance throws; onError goes directly
			/// to Channel.Call.
			/// </summary>
			public void CallAsync (Callback<T> onSuccess, Callback<PlayerIOError> onError)
			{
				if (inUse)
					throw new System.Exception ("Caller already in use");
				inUse = true;
				this.onSuccess = onSuccess;
				Channel.Call<global::PlayerIOClient.Internal.ApiChannelBase.identifier343, global::PlayerIOClient.Internal.ApiChannelBase.identifier346, PlayerIOError> (169,
				new global::PlayerIOClient.Internal.ApiChannelBase.identifier343 ()
				{
					identifier344 = Amount,
					identifier345 = Reason,

				}, new Callback<global::PlayerIOClient.Internal.ApiChannelBase.identifier346> (success), onError);
			}
			/// <summary>
			/// Converts the identifier346 response, then invokes onSuccess if one was supplied.
			/// </summary>
			private void success (global::PlayerIOClient.Internal.ApiChannelBase.identifier346 output)
			{
				T result = Convert (output);
				if (onSuccess != null) onSuccess (result);
			}
		}

		/// <summary>
		/// Message with the same layout as identifier343: an unsigned value at tag 1 and a string
		/// at tag 2.
		/// </summary>
		public class identifier349 : IProtobufMessage
		{
			private object cachedSizeId;
			private int cachedSize;

			private uint amount = 0;
			public uint identifier350 {
				get { return amount; }
				set { amount = value; }
			}

			private string reason = null;
			public string identifier351 {
				get { return reason; }
				set { reason = value; }
			}
			public void Serialize (identifier1022 writer, object sizeCacheId)
			{
				// Zero and null are the defaults and are skipped, keeping the encoding in step
				// with CalculateSize.
				if (identifier350 != 0)
				{
					writer.WriteTag (1, global::PlayerIOClient.Internal.WireType.Varint);
					writer.WriteUInt32 (identifier350);
				}
				if (identifier351 != null)
				{
					writer.WriteTag (2, global::PlayerIOClient.Internal.WireType.LengthDelimited);
					writer.WriteString (identifier351);
				}
			}
			/// <summary>
			/// Unknown tags are skipped; a wrong wire type on tag 1 or 2 throws
			/// InvalidProtobufStream naming the field.
			/// </summary>
			public void Deserialize (identifier1020 reader)
			{
				int tag;
				WireType type;
				while (reader.ReadHeader (out tag, out type))
				{
					switch (tag)
					{
						default:
							reader.Skip (tag, type);
							break;
						case 1:
							if (type == global::PlayerIOClient.Internal.WireType.Varint)
							{
								identifier350 = reader.ReadUInt32();
							}
							else
							{
								throw new ProtobufException.InvalidProtobufStream (1, "Amount");
							}
							break;
						case 2:
							if (type == global::PlayerIOClient.Internal.WireType.LengthDelimited)
							{
								identifier351 = reader.ReadString();
							}
							else
							{
								throw new ProtobufException.InvalidProtobufStream (2, "Reason");
							}
							break;
					}
				}
			}

			/// <summary>
			/// Returns the cached size when the token object matches; otherwise it sums the terms
			/// for the fields that are set.
			/// </summary>
			public int CalculateSize (object sizeCacheId)
			{
				if (cachedSizeId == sizeCacheId)
					return cachedSize;
				int _size = 0;
				if (identifier350 != 0)
				_size += identifier1021.GetTagSize (1) + identifier1021.GetUInt32Size (identifier350);
				if (identifier351 != null)
				_size += identifier1021.GetTagSize (2) + identifier1021.GetStringSize (identifier351);
				cachedSizeId = sizeCacheId;
				cachedSize = _size;
				return _size;
			}
		}

		/// <summary>
		/// Message wrapping a single identifier328 at tag 1, used as the response for method id
		/// 172.
		/// </summary>
		public class identifier352 : IProtobufMessage
		{
			private object cachedSizeId;
			private int cachedSize;

			private global::PlayerIOClient.Internal.ApiChannelBase.identifier328 vaultContents = null;
			public global::PlayerIOClient.Internal.ApiChannelBase.identifier328 identifier353 {
				get { return vaultContents; }
				set { vaultContents = value; }
			}
			public void Serialize (identifier1022 writer, object sizeCacheId)
			{
				if (identifier353 != null)
				{
					writer.WriteTag (1, global::PlayerIOClient.Internal.WireType.LengthDelimited);
					writer.WriteMessage (identifier353, sizeCacheId);
				}
			}
			public void Deserialize (identifier1020 reader)
			{
				int tag;
				WireType type;
				while (reader.ReadHeader (out tag, out type))
				{
					switch (tag)
					{
						default:
							reader.Skip (tag, type);
							break;
						case 1:
							if (type == global::PlayerIOClient.Internal.WireType.LengthDelimited)
							{
								// Each tag-1 entry decodes into a new identifier328, so the last
								// one wins.
								identifier353 = reader.ReadMessage<ApiChannelBase.identifier328> (new global::PlayerIOClient.Internal.ApiChannelBase.identifier328());
							}
							else
							{
								throw new ProtobufException.InvalidProtobufStream (1, "VaultContents");
							}
							break;
					}
				}
			}

			public int CalculateSize (object sizeCacheId)
			{
				if (cachedSizeId == sizeCacheId)
					return cachedSize;
				int _size = 0;
				if (identifier353 != null)
				_size += identifier1021.GetTagSize (1) + identifier1021.GetMessageSize (identifier353, sizeCacheId);
				cachedSizeId = sizeCacheId;
				cachedSize = _size;
				return _size;
			}
		}

		/// <summary>
		/// Caller for method id 172. It sends Amount and Reason in an identifier349 and turns the
		/// identifier352 response into T through Convert.
		/// </summary>
		public abstract class identifier354<T>
		{
			public global::PlayerIOClient.Internal.ApiChannelBase Channel;

			private bool inUse = false;
			private Callback<T> onSuccess;

			public uint Amount = 0;

			public string Reason = null;

			public abstract T Convert (global::PlayerIOClient.Internal.ApiChannelBase.identifier352 output);
			/// <summary>
			/// Synchronous path: the response goes straight to Convert, and inUse is not involved.
			/// </summary>
			public T Call ()
			{
				return Convert (Channel.Call<global::PlayerIOClient.Internal.ApiChannelBase.identifier349, global::PlayerIOClient.Internal.ApiChannelBase.identifier352, PlayerIOError> (172,
				new global::PlayerIOClient.Internal.ApiChannelBase.identifier349 ()
				{
					identifier350 = Amount,
					identifier351 = Reason,

				}));
			}
			/// <summary>
			/// Once inUse is set, a second CallAsync on this instance throws; the stored onSuccess
			/// is used later by success.
			/// </summary>
			public void CallAsync (Callback<T> onSuccess, Callback<PlayerIOError> onError)
			{
				if (inUse)
					throw new System.Exception ("Caller already in use");
				inUse = true;
				this.onSuccess = onSuccess;
				Channel.Call<global::PlayerIOClient.Internal.ApiChannelBase.identifier349, global::PlayerIOClient.Internal.ApiChannelBase.identifier352, PlayerIOError> (172,
				new global::PlayerIOClient.Internal.ApiChannelBase.identifier349 ()
				{
					identifier350 = Amount,
					identifier351 = Reason,

				}, new Callback<global::PlayerIOClient.Internal.ApiChannelBase.identifier352> (success), onError);
			}
			/// <summary>
			/// Converts first, then calls onSuccess only if it is non-null.
			/// </summary>
			private void success (global::PlayerIOClient.Internal.ApiChannelBase.identifier352 output)
			{
				T result = Convert (output);
				if (onSuccess != null) onSuccess (result);
			}
		}

		/// <summary>
		/// Message with a repeated identifier358 at tag 1 and a boolean at tag 2.
		/// </summary>
		public class identifier355 : IProtobufMessage
		{
			private object cachedSizeId;
			private int cachedSize;

			private System.Collections.Generic.List<global::PlayerIOClient.Internal.ApiChannelBase.identifier358> items;
			public System.Collections.Generic.List<global::PlayerIOClient.Internal.ApiChannelBase.identifier358> identifier356 {
				get { return items; }
				set { items = value; }
			}

			private bool storeItems = false;
			public bool identifier357 {
				get { return storeItems; }
				set { storeItems = value; }
			}
			public void Serialize (identifier1022 writer, object sizeCacheId)
			{
				// Each non-null element becomes its own tag-1 entry; null elements are dropped and
				// do not appear on the reader's side.
				if (identifier356 != null)
				{
					foreach (global::PlayerIOClient.Internal.ApiChannelBase.identifier358 element in identifier356)
					{
						if (element != null)
						{
							writer.WriteTag (1, global::PlayerIOClient.Internal.WireType.LengthDelimited);
							writer.WriteMessage (element, sizeCacheId);
						}
					}
				}
				// Only true is written; false is the default and produces no bytes.
				if (identifier357)
				{
					writer.WriteTag (2, global::PlayerIOClient.Internal.WireType.Varint);
					writer.WriteBool (identifier357);
				}
			}
			public void Deserialize (identifier1020 reader)
			{
				int tag;
				WireType type;
				while (reader.ReadHeader (out tag, out type))
				{
					switch (tag)
					{
						default:
							reader.Skip (tag, type);
							break;
						case 1:
							if (type == global::PlayerIOClient.Internal.WireType.LengthDelimited)
							{
								// Created on the first tag-1 entry; existing lists are appended to
								// rather than replaced.
								if (identifier356 == null)
								{
								identifier356 = new System.Collections.Generic.List<global::PlayerIOClient.Internal.ApiChannelBase.identifier358>();
								}
								identifier356.Add (reader.ReadMessage<ApiChannelBase.identifier358> (new global::PlayerIOClient.Internal.ApiChannelBase.identifier358()));
							}
							else
							{
								throw new ProtobufException.InvalidProtobufStream (1, "Items");
							}
							break;
						case 2:
							if (type == global::PlayerIOClient.Internal.WireType.Varint)
							{
								// The last tag-2 entry read sets the final value.
								identifier357 = reader.ReadBool();
							}
							else
							{
								throw new ProtobufException.InvalidProtobufStream (2, "StoreItems");
							}
							break;
					}
				}
			}

			public int CalculateSize (object sizeCacheId)
			{
				if (cachedSizeId == sizeCacheId)
					return cachedSize;
				int _size = 0;
				if (identifier356 != null && 0 < identifier356.Count)
				{
					foreach (global::PlayerIOClient.Internal.ApiChannelBase.identifier358 element in identifier356)
					{
						if (element != null)
						_size += identifier1021.GetTagSize (1) + identifier1021.GetMessageSize (element, sizeCacheId);
					}
				}
				// Equivalent to the if (identifier357) test in Serialize, so the two stay in step.
				if (identifier357 != false)
				_size += identifier1021.GetTagSize (2) + identifier1021.GetBoolSize (identifier357);
				cachedSizeId = sizeCacheId;
				cachedSize = _size;
				return _size;
			}
		}

		/// <summary>
		/// Message with a string at tag 1 and a repeated identifier228 at tag 2.
		/// </summary>
		public class identifier358 : IProtobufMessage
		{
			private object cachedSizeId;
			private int cachedSize;

			private string itemKey = null;
			public string identifier359 {
				get { return itemKey; }
				set { itemKey = value; }
			}

			private System.Collections.Generic.List<global::PlayerIOClient.Internal.ApiChannelBase.identifier228> payload;
			public System.Collections.Generic.List<global::PlayerIOClient.Internal.ApiChannelBase.identifier228> identifier360 {
				get { return payload; }
				set { payload = value; }
			}
			/// <summary>
			/// A null identifier359 and null payload elements are omitted; each remaining element
			/// is written as a separate tag-2 entry.
			/// </summary>
			public void Serialize (identifier1022 writer, object sizeCacheId)
			{
				if (identifier359 != null)
				{
					writer.WriteTag (1, global::PlayerIOClient.Internal.WireType.LengthDelimited);
					writer.WriteString (identifier359);
				}
				if (identifier360 != null)
				{
					foreach (global::PlayerIOClient.Internal.ApiChannelBase.identifier228 element in identifier360)
					{
						if (element != null)
						{
							writer.WriteTag (2, global::PlayerIOClient.Internal.WireType.LengthDelimited);
							writer.WriteMessage (element, sizeCacheId);
						}
					}
				}
			}
			public void Deserialize (identifier1020 reader)
			{
				int tag;
				WireType type;
				while (reader.ReadHeader (out tag, out type))
				{
					switch (tag)
					{
						default:
							reader.Skip (tag, type);
							break;
						case 1:
							if (type == global::PlayerIOClient.Internal.WireType.LengthDelimited)
							{
								identifier359 = reader.ReadString();
							}
							else
							{
								throw new ProtobufException.InvalidProtobufStream (1, "ItemKey");
							}
							break;
						case 2:
							if (type == global::PlayerIOClient.Internal.WireType.LengthDelimited)
							{
								// A sender's empty payload list arrives here as null, because the
								// list is created only when the first tag-2 entry is read.
								if (identifier360 == null)
								{
								identifier360 = new System.Collections.Generic.List<global::PlayerIOClient.Internal.ApiChannelBase.identifier228>();
								}
								identifier360.Add (reader.ReadMessage<ApiChannelBase.identifier228> (new global::PlayerIOClient.Internal.ApiChannelBase.identifier228()));
							}
							else
							{
								throw new ProtobufException.InvalidProtobufStream (2, "Payload");
							}
							break;
					}
				}
			}

			/// <summary>
			/// For example, identifier359 set and a payload of [p, null] gives one tag-1 string
			/// term plus one tag-2 message term.
			/// </summary>
			public int CalculateSize (object sizeCacheId)
			{
				if (cachedSizeId == sizeCacheId)
					return cachedSize;
				int _size = 0;
				if (identifier359 != null)
				_size += identifier1021.GetTagSize (1) + identifier1021.GetStringSize (identifier359);
				if (identifier360 != null && 0 < identifier360.Count)
				{
					foreach (global::PlayerIOClient.Internal.ApiChannelBase.identifier228 element in identifier360)
					{
						if (element != null)
						_size += identifier1021.GetTagSize (2) + identifier1021.GetMessageSize (element, sizeCacheId);
					}
				}
				cachedSizeId = sizeCacheId;
				cachedSize = _size;
				return _size;
			}
		}

		/// <summary>
		/// Message wrapping a single identifier328 at tag 1, used as the response for method id
		/// 175.
		/// </summary>
		public class identifier361 : IProtobufMessage
		{
			private object cachedSizeId;
			private int cachedSize;

			private global::PlayerIOClient.Internal.ApiChannelBase.identifier328 vaultContents = null;
			public global::PlayerIOClient.Internal.ApiChannelBase.identifier328 identifier362 {
				get { return vaultContents; }
				set { vaultContents = value; }
			}
			public void Serialize (identifier1022 writer, object sizeCacheId)
			{
				if (identifier362 != null)
				{
					writer.WriteTag (1, global::PlayerIOClient.Internal.WireType.LengthDelimited);
					writer.WriteMessage (identifier362, sizeCacheId);
				}
			}
			public void Deserialize (identifier1020 reader)
			{
				int tag;
				WireType type;
				while (reader.ReadHeader (out tag, out type))
				{
					switch (tag)
					{
						default:
							reader.Skip (tag, type);
							break;
						case 1:
							if (type == global::PlayerIOClient.Internal.WireType.LengthDelimited)
							{
								// A new identifier328 is decoded for each tag-1 entry, replacing
								// any earlier one.
								identifier362 = reader.ReadMessage<ApiChannelBase.identifier328> (new global::PlayerIOClient.Internal.ApiChannelBase.identifier328());
							}
							else
							{
								throw new ProtobufException.InvalidProtobufStream (1, "VaultContents");
							}
							break;
					}
				}
			}

			public int CalculateSize (object sizeCacheId)
			{
				if (cachedSizeId == sizeCacheId)
					return cachedSize;
				int _size = 0;
				// Forwards the same token so the nested size is cached for this pass.
				if (identifier362 != null)
				_size += identifier1021.GetTagSize (1) + identifier1021.GetMessageSize (identifier362, sizeCacheId);
				cachedSizeId = sizeCacheId;
				cachedSize = _size;
				return _size;
			}
		}

		/// <summary>
		/// Caller for method id 175. It sends Items and StoreItems in an identifier355 and turns
		/// the identifier361 response into T through Convert.
		/// </summary>
		public abstract class identifier363<T>
		{
			public global::PlayerIOClient.Internal.ApiChannelBase Channel;

			private bool inUse = false;
			private Callback<T> onSuccess;

			/// <summary>
			/// Passed by reference into the request; null or empty sends no tag-1 entries.
			/// </summary>
			public System.Collections.Generic.List<global::PlayerIOClient.Internal.ApiChannelBase.identifier358> Items;

			/// <summary>
			/// False is the default and is not encoded, so only true changes the request bytes.
			/// </summary>
			public bool StoreItems = false;

			public abstract T Convert (global::PlayerIOClient.Internal.ApiChannelBase.identifier361 output);
			public T Call ()
			{
				// Synchronous path: Items and StoreItems are read when Call runs, and inUse is not
				// involved.
				return Convert (Channel.Call<global::PlayerIOClient.Internal.ApiChannelBase.identifier355, global::PlayerIOClient.Internal.ApiChannelBase.identifier361, PlayerIOError> (175,
				new global::PlayerIOClient.Internal.ApiChannelBase.identifier355 ()
				{
					identifier356 = Items,
					identifier357 = StoreItems,

				}));
			}
			/// <summary>
			/// Once inUse is set, a second CallAsync on this instance throws; onError goes straight
			/// to Channel.Call.
			/// </summary>
			public void CallAsync (Callback<T> onSuccess, Callback<PlayerIOError> onError)
			{
				if (inUse)
					throw new System.Exception ("Caller already in use");
				inUse = true;
				this.onSuccess = onSuccess;
				Channel.Call<global::PlayerIOClient.Internal.ApiChannelBase.identifier355, global::PlayerIOClient.Internal.ApiChannelBase.identifier361, PlayerIOError> (175,
				new global::PlayerIOClient.Internal.ApiChannelBase.identifier355 ()
				{
					identifier356 = Items,
					identifier357 = StoreItems,

				}, new Callback<global::PlayerIOClient.Internal.ApiChannelBase.identifier361> (success), onError);
			}
			/// <summary>
			/// Converts the identifier361 response, then invokes onSuccess only if it was supplied.
			/// </summary>
			private void success (global::PlayerIOClient.Internal.ApiChannelBase.identifier361 output)
			{
				T result = Convert (output);
				if (onSuccess != null) onSuccess (result);
			}
		}

		public partial class identifier364 : IProtobufMessage
		{
			/// <summary>
			/// Token from the last size computation, compared by reference together with
			/// cachedSize.
			/// </summary>
			private object cachedSizeId;
			private int cachedSize;

			private System.Collections.Generic.List<global::PlayerIOClient.Internal.ApiChannelBase.identifier358> items;
			public System.Collections.Generic.List<global::PlayerIOClient.Internal.ApiChannelBase.identifier358> identifier365 {
				get { return items; }
				set { items = value; }
			}
			/// <summary>
			/// Writes one tag-1 entry per non-null element of identifier365, passing sizeCacheId
			/// through to each nested message; a null list writes nothing.
			/// </summary>
			public void Serialize (identifier1022 writer, object sizeCacheId)
			{
				if (identifier365 != null)
				{
					foreach (global::PlayerIOClient.Internal.ApiChannelBase.identifier358 element in identifier365)
					{
						if (element != null)
						{
							writer.WriteTag (1, global::PlayerIOClient.Internal.WireType.LengthDelimited);
							writer.WriteMessage (element, sizeCacheId);
						}
					}
				}
			}
		}
	}
}
