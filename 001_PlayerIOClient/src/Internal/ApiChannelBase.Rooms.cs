/*
 * Defines protobuf messages for room requests and replies, and two abstract generic callers that
 * send those requests over an ApiChannelBase. A caller copies its public fields into a request
 * message and hands it to Channel.Call with a fixed numeric id (24 or 27) and the reply type it
 * expects. It then turns the reply into T through its abstract Convert, either as the return value
 * or through a callback. Most message types write only non-default fields in Serialize, read
 * tagged fields back in Deserialize, and report their encoded length in CalculateSize.
 * CalculateSize caches its result per sizeCacheId object, and that same id is passed down to
 * nested messages.
 */
using System;
using System.Collections.Generic;

namespace PlayerIOClient.Internal
{
	public abstract partial class ApiChannelBase
	{
		public partial class identifier164 : IProtobufMessage
		{
			public string identifier165
			{
				get
				{
					return et;
				}
				set
				{
					et = value;
				}
			}

			public List<ApiChannelBase.identifier116> identifier166
			{
				get
				{
					return eu;
				}
				set
				{
					eu = value;
				}
			}

			public bool identifier167
			{
				get
				{
					return ev;
				}
				set
				{
					ev = value;
				}
			}

			/// <summary>
			/// Writes fields in tag order and omits a null string, a null or empty list and a false
			/// flag, so an instance with every field at its default writes nothing. A non-null but
			/// empty string is still written under tag 1.
			/// </summary>
			public void Serialize(identifier1022 writer, object sizeCacheId)
			{
				if (this.identifier165 != null)
				{
					writer.WriteTag(1, WireType.LengthDelimited);
					writer.WriteString(this.identifier165);
				}
				// Null list entries are skipped here and in CalculateSize alike, so the computed
				// size still matches the bytes written, and a reader gets back only the non-null
				// entries.
				if (this.identifier166 != null && this.identifier166.Count > 0)
				{
					foreach (ApiChannelBase.identifier116 current in this.identifier166)
					{
						if (current != null)
						{
							writer.WriteTag(2, WireType.LengthDelimited);
							writer.WriteMessage(current, sizeCacheId);
						}
					}
				}
				// False is the protobuf default and is left out, so a reader that starts from
				// false ends with the same value.
				if (this.identifier167)
				{
					writer.WriteTag(3, WireType.Varint);
					writer.WriteBool(this.identifier167);
				}
			}
			/// <summary>
			/// Reads headers until ReadHeader reports no more. A field number with the wrong wire
			/// type throws InvalidProtobufStream carrying the number and a label. Unknown field
			/// numbers are skipped, so extra fields in the stream do not stop the read.
			/// </summary>
			public void Deserialize(identifier1020 reader)
			{
				int num;
				WireType wireType;
				while (reader.ReadHeader(out num, out wireType))
				{
					switch (num)
					{
					case 1:
						if (wireType != WireType.LengthDelimited)
						{
							throw new ProtobufException.InvalidProtobufStream(1, "RoomId");
						}
						// If tag 1 appears more than once, each read overwrites the last, so the
						// final occurrence wins.
						this.identifier165 = reader.ReadString();
						break;
					case 2:
						if (wireType != WireType.LengthDelimited)
						{
							throw new ProtobufException.InvalidProtobufStream(2, "JoinData");
						}
						// The list is created on the first tag-2 entry, so it stays null when the
						// stream has none. On an instance that already holds a list, new entries
						// are appended rather than replacing the old ones.
						if (this.identifier166 == null)
						{
							this.identifier166 = new List<ApiChannelBase.identifier116>();
						}
						this.identifier166.Add(reader.ReadMessage<ApiChannelBase.identifier116>(new ApiChannelBase.identifier116()));
						break;
					case 3:
						if (wireType != WireType.Varint)
						{
							throw new ProtobufException.InvalidProtobufStream(3, "IsDevRoom");
						}
						this.identifier167 = reader.ReadBool();
						break;
					default:
						reader.Skip(num, wireType);
						break;
					}
				}
			}
			/// <summary>
			/// Sums tag and payload sizes under the same conditions Serialize tests. The cache
			/// check compares sizeCacheId by reference, so calling again with the same object
			/// returns the stored number without reading the fields; after changing fields, size
			/// with a new id object. Example on the protobuf wire: identifier165 = "abc" alone
			/// costs 1 tag byte + 1 length byte + 3 data bytes = 5.
			/// </summary>
			public int CalculateSize(object sizeCacheId)
			{
				if (this.cachedSizeId == sizeCacheId)
				{
					return this.cachedSize;
				}
				int num = 0;
				if (this.identifier165 != null)
				{
					num += identifier1021.GetTagSize(1) + identifier1021.GetStringSize(this.identifier165);
				}
				if (this.identifier166 != null && this.identifier166.Count > 0)
				{
					foreach (ApiChannelBase.identifier116 current in this.identifier166)
					{
						if (current != null)
						{
							// Each list entry pays its own tag. The nested size is computed under
							// the same sizeCacheId, so that child caches its length for this pass
							// as well.
							num += identifier1021.GetTagSize(2) + identifier1021.GetMessageSize(current, sizeCacheId);
						}
					}
				}
				if (this.identifier167)
				{
					// A true flag adds a one-byte tag and a one-byte varint, so an instance with
					// only identifier167 set sizes to 2.
					num += identifier1021.GetTagSize(3);
					num += identifier1021.GetBoolSize(this.identifier167);
				}
				// The cache is updated only after the whole sum is known, so a throw partway
				// through leaves the earlier cached pair as it was.
				this.cachedSizeId = sizeCacheId;
				this.cachedSize = num;
				return num;
			}
		}
		/// <summary>
		/// Reply that identifier174&lt;T&gt; expects for id 24: a string at tag 1 and a repeated
		/// identifier171 at tag 2.
		/// </summary>
		public class identifier168 : IProtobufMessage
		{
			/// <summary>
			/// Identity of the last sizeCacheId seen by CalculateSize; null until the first sizing.
			/// </summary>
			object cachedSizeId;

			/// <summary>
			/// Length returned when CalculateSize is asked again with the same id object.
			/// </summary>
			int cachedSize;

			string joinKey;

			List<ApiChannelBase.identifier171> endpoints;

			public string identifier169
			{
				get
				{
					return joinKey;
				}
				set
				{
					joinKey = value;
				}
			}

			public List<ApiChannelBase.identifier171> identifier170
			{
				get
				{
					return endpoints;
				}
				set
				{
					endpoints = value;
				}
			}

			/// <summary>
			/// Same omission rules as the other messages: a null string and a null or empty list
			/// write nothing, and null entries inside the list are dropped.
			/// </summary>
			public void Serialize(identifier1022 writer, object sizeCacheId)
			{
				if (this.identifier169 != null)
				{
					writer.WriteTag(1, WireType.LengthDelimited);
					writer.WriteString(this.identifier169);
				}
				if (this.identifier170 != null && this.identifier170.Count > 0)
				{
					foreach (ApiChannelBase.identifier171 current in this.identifier170)
					{
						if (current != null)
						{
							writer.WriteTag(2, WireType.LengthDelimited);
							writer.WriteMessage(current, sizeCacheId);
						}
					}
				}
			}
			public void Deserialize(identifier1020 reader)
			{
				int num;
				WireType wireType;
				// Tag 1 must be length-delimited and is overwritten if repeated; tag 2 must also
				// be length-delimited and appends; every other field number is skipped.
				while (reader.ReadHeader(out num, out wireType))
				{
					switch (num)
					{
					case 1:
						if (wireType != WireType.LengthDelimited)
						{
							throw new ProtobufException.InvalidProtobufStream(1, "JoinKey");
						}
						this.identifier169 = reader.ReadString();
						break;
					case 2:
						if (wireType != WireType.LengthDelimited)
						{
							throw new ProtobufException.InvalidProtobufStream(2, "Endpoints");
						}
						if (this.identifier170 == null)
						{
							this.identifier170 = new List<ApiChannelBase.identifier171>();
						}
						// A fresh identifier171 is filled for each tag-2 occurrence, so entries
						// never share an instance.
						this.identifier170.Add(reader.ReadMessage<ApiChannelBase.identifier171>(new ApiChannelBase.identifier171()));
						break;
					default:
						reader.Skip(num, wireType);
						break;
					}
				}
			}
			/// <summary>
			/// Mirrors Serialize field by field. Example: one identifier171 whose own size is 5
			/// adds 1 tag byte, 1 length byte and 5 bytes on the protobuf wire, 7 in all.
			/// </summary>
			public int CalculateSize(object sizeCacheId)
			{
				if (this.cachedSizeId == sizeCacheId)
				{
					return this.cachedSize;
				}
				int num = 0;
				if (this.identifier169 != null)
				{
					num += identifier1021.GetTagSize(1) + identifier1021.GetStringSize(this.identifier169);
				}
				if (this.identifier170 != null && this.identifier170.Count > 0)
				{
					foreach (ApiChannelBase.identifier171 current in this.identifier170)
					{
						if (current != null)
						{
							num += identifier1021.GetTagSize(2) + identifier1021.GetMessageSize(current, sizeCacheId);
						}
					}
				}
				this.cachedSizeId = sizeCacheId;
				this.cachedSize = num;
				return num;
			}
		}
		/// <summary>
		/// A string at tag 1 and an int32 at tag 2. It is the element type of the lists in
		/// identifier168 and identifier182, and is read through ReadMessage there.
		/// </summary>
		public class identifier171 : IProtobufMessage
		{
			object cachedSizeId;

			int cachedSize;

			string address;

			int port;

			public string identifier172
			{
				get
				{
					return address;
				}
				set
				{
					address = value;
				}
			}

			public int identifier173
			{
				get
				{
					return port;
				}
				set
				{
					port = value;
				}
			}

			public void Serialize(identifier1022 writer, object sizeCacheId)
			{
				if (this.identifier172 != null)
				{
					writer.WriteTag(1, WireType.LengthDelimited);
					writer.WriteString(this.identifier172);
				}
				// Only zero is left out, so a reader cannot tell zero apart from an absent field,
				// while negative values are still written.
				if (this.identifier173 != 0)
				{
					writer.WriteTag(2, WireType.Varint);
					writer.WriteInt32(this.identifier173);
				}
			}
			public void Deserialize(identifier1020 reader)
			{
				int num;
				WireType wireType;
				while (reader.ReadHeader(out num, out wireType))
				{
					switch (num)
					{
					case 1:
						if (wireType != WireType.LengthDelimited)
						{
							throw new ProtobufException.InvalidProtobufStream(1, "Address");
						}
						this.identifier172 = reader.ReadString();
						break;
					case 2:
						if (wireType != WireType.Varint)
						{
							throw new ProtobufException.InvalidProtobufStream(2, "Port");
						}
						// A repeated tag 2 overwrites the earlier value.
						this.identifier173 = reader.ReadInt32();
						break;
					default:
						reader.Skip(num, wireType);
						break;
					}
				}
			}
			public int CalculateSize(object sizeCacheId)
			{
				if (this.cachedSizeId == sizeCacheId)
				{
					return this.cachedSize;
				}
				int num = 0;
				if (this.identifier172 != null)
				{
					num += identifier1021.GetTagSize(1) + identifier1021.GetStringSize(this.identifier172);
				}
				// Example: identifier173 = 7777 fits in two varint bytes because it is below
				// 16384, so with its one-byte tag this field adds 3.
				if (this.identifier173 != 0)
				{
					num += identifier1021.GetTagSize(2) + identifier1021.GetInt32Size(this.identifier173);
				}
				this.cachedSizeId = sizeCacheId;
				this.cachedSize = num;
				return num;
			}
		}
		/// <summary>
		/// Caller for id 24: sends identifier164 and expects identifier168 back, with PlayerIOError
		/// as the error type. Subclasses choose T and supply Convert. Channel and the request
		/// fields must be set before either call method runs.
		/// </summary>
		public abstract class identifier174<T>
		{
			/// <summary>
			/// Dereferenced by both Call and CallAsync, so it must be assigned first.
			/// </summary>
			public ApiChannelBase Channel;

			/// <summary>
			/// Set by the first CallAsync and cleared nowhere in this class, so a second CallAsync
			/// on the same instance throws. Call neither checks nor sets it.
			/// </summary>
			bool inUse;

			/// <summary>
			/// Kept by CallAsync so that success, which the channel calls with only the reply, can
			/// reach the caller's callback.
			/// </summary>
			Callback<T> onSuccess;

			public string RoomId;

			public Dictionary<string, string> JoinData;

			public bool IsDevRoom;

			/// <summary>
			/// Maps the raw reply into the result type. It runs on both the synchronous and the
			/// asynchronous path, so it sees every successful reply.
			/// </summary>
			public abstract T Convert(ApiChannelBase.identifier168 output);

			/// <summary>
			/// Builds the request from the field values as they are at this moment, passes JoinData
			/// through WireConversion.Convert into the repeated entry list, and returns Convert
			/// applied to what Channel.Call returns.
			/// </summary>
			public T Call()
			{
				return this.Convert(this.Channel.Call<ApiChannelBase.identifier164, ApiChannelBase.identifier168, PlayerIOError>(24, new ApiChannelBase.identifier164
				{
					identifier165 = this.RoomId,
					identifier166 = WireConversion.Convert(this.JoinData),
					identifier167 = this.IsDevRoom
				}));
			}
			/// <summary>
			/// The guard runs before any state changes, so a rejected second call leaves the stored
			/// callback alone. The request is built as in Call, the reply is routed to success, and
			/// onError goes straight to the channel, so failures never pass through Convert.
			/// </summary>
			public void CallAsync(Callback<T> onSuccess, Callback<PlayerIOError> onError)
			{
				if (this.inUse)
				{
					throw new Exception("Caller already in use");
				}
				// inUse is set before the request is sent, so a reentrant CallAsync made while the
				// channel is working is also rejected.
				this.inUse = true;
				this.onSuccess = onSuccess;
				this.Channel.Call<ApiChannelBase.identifier164, ApiChannelBase.identifier168, PlayerIOError>(24, new ApiChannelBase.identifier164
				{
					identifier165 = this.RoomId,
					identifier166 = WireConversion.Convert(this.JoinData),
					identifier167 = this.IsDevRoom
				}, new Callback<ApiChannelBase.identifier168>(this.success), onError);
			}
			/// <summary>
			/// Convert runs even when onSuccess is null, so any work inside Convert still happens;
			/// the result is handed on only when a callback was given.
			/// </summary>
			void success(ApiChannelBase.identifier168 output)
			{
				T obj = this.Convert(output);
				if (this.onSuccess != null)
				{
					this.onSuccess(obj);
				}
			}
		}
		/// <summary>
		/// Request that identifier186&lt;T&gt; sends under id 27: strings at tags 1 and 2, a bool
		/// at tag 3, two repeated identifier116 lists at tags 4 and 5, and a bool at tag 6.
		/// </summary>
		public class identifier175 : IProtobufMessage
		{
			object cachedSizeId;

			int cachedSize;

			string roomId;

			string roomType;

			bool visible;

			List<ApiChannelBase.identifier116> roomData;

			List<ApiChannelBase.identifier116> joinData;

			bool isDevRoom;

			public string identifier176
			{
				get
				{
					return roomId;
				}
				set
				{
					roomId = value;
				}
			}

			public string identifier177
			{
				get
				{
					return roomType;
				}
				set
				{
					roomType = value;
				}
			}

			public bool identifier178
			{
				get
				{
					return visible;
				}
				set
				{
					visible = value;
				}
			}

			public List<ApiChannelBase.identifier116> identifier179
			{
				get
				{
					return roomData;
				}
				set
				{
					roomData = value;
				}
			}

			public List<ApiChannelBase.identifier116> identifier180
			{
				get
				{
					return joinData;
				}
				set
				{
					joinData = value;
				}
			}

			public bool identifier181
			{
				get
				{
					return isDevRoom;
				}
				set
				{
					isDevRoom = value;
				}
			}

			/// <summary>
			/// Writes in tag order with the usual omissions. Both bools are written only when true,
			/// and both lists only when non-null and non-empty.
			/// </summary>
			public void Serialize(identifier1022 writer, object sizeCacheId)
			{
				if (this.identifier176 != null)
				{
					writer.WriteTag(1, WireType.LengthDelimited);
					writer.WriteString(this.identifier176);
				}
				if (this.identifier177 != null)
				{
					writer.WriteTag(2, WireType.LengthDelimited);
					writer.WriteString(this.identifier177);
				}
				if (this.identifier178)
				{
					writer.WriteTag(3, WireType.Varint);
					writer.WriteBool(this.identifier178);
				}
				if (this.identifier179 != null && this.identifier179.Count > 0)
				{
					foreach (ApiChannelBase.identifier116 current in this.identifier179)
					{
						if (current != null)
						{
							writer.WriteTag(4, WireType.LengthDelimited);
							writer.WriteMessage(current, sizeCacheId);
						}
					}
				}
				// The second list uses its own tag 5, so on reading its entries land in
				// identifier180 and never mix with the tag-4 entries in identifier179.
				if (this.identifier180 != null && this.identifier180.Count > 0)
				{
					foreach (ApiChannelBase.identifier116 current2 in this.identifier180)
					{
						if (current2 != null)
						{
							writer.WriteTag(5, WireType.LengthDelimited);
							writer.WriteMessage(current2, sizeCacheId);
						}
					}
				}
				if (this.identifier181)
				{
					writer.WriteTag(6, WireType.Varint);
					writer.WriteBool(this.identifier181);
				}
			}
			/// <summary>
			/// Each known tag has one required wire type: length-delimited for 1, 2, 4 and 5, and
			/// varint for 3 and 6. Anything else is skipped.
			/// </summary>
			public void Deserialize(identifier1020 reader)
			{
				int num;
				WireType wireType;
				while (reader.ReadHeader(out num, out wireType))
				{
					switch (num)
					{
					case 1:
						if (wireType != WireType.LengthDelimited)
						{
							throw new ProtobufException.InvalidProtobufStream(1, "RoomId");
						}
						this.identifier176 = reader.ReadString();
						break;
					case 2:
						if (wireType != WireType.LengthDelimited)
						{
							throw new ProtobufException.InvalidProtobufStream(2, "RoomType");
						}
						this.identifier177 = reader.ReadString();
						break;
					case 3:
						if (wireType != WireType.Varint)
						{
							throw new ProtobufException.InvalidProtobufStream(3, "Visible");
						}
						this.identifier178 = reader.ReadBool();
						break;
					case 4:
						if (wireType != WireType.LengthDelimited)
						{
							throw new ProtobufException.InvalidProtobufStream(4, "RoomData");
						}
						// Created on the first tag-4 entry, so an absent list stays null rather
						// than empty.
						if (this.identifier179 == null)
						{
							this.identifier179 = new List<ApiChannelBase.identifier116>();
						}
						this.identifier179.Add(reader.ReadMessage<ApiChannelBase.identifier116>(new ApiChannelBase.identifier116()));
						break;
					case 5:
						if (wireType != WireType.LengthDelimited)
						{
							throw new ProtobufException.InvalidProtobufStream(5, "JoinData");
						}
						// Same lazy creation for tag 5, kept apart from the tag-4 list.
						if (this.identifier180 == null)
						{
							this.identifier180 = new List<ApiChannelBase.identifier116>();
						}
						this.identifier180.Add(reader.ReadMessage<ApiChannelBase.identifier116>(new ApiChannelBase.identifier116()));
						break;
					case 6:
						if (wireType != WireType.Varint)
						{
							throw new ProtobufException.InvalidProtobufStream(6, "IsDevRoom");
						}
						this.identifier181 = reader.ReadBool();
						break;
					default:
						reader.Skip(num, wireType);
						break;
					}
				}
			}
			/// <summary>
			/// Example: with identifier178 and identifier181 both true and every other field at its
			/// default, each flag adds a one-byte tag and a one-byte value, giving 4.
			/// </summary>
			public int CalculateSize(object sizeCacheId)
			{
				if (this.cachedSizeId == sizeCacheId)
				{
					return this.cachedSize;
				}
				int num = 0;
				if (this.identifier176 != null)
				{
					num += identifier1021.GetTagSize(1) + identifier1021.GetStringSize(this.identifier176);
				}
				if (this.identifier177 != null)
				{
					num += identifier1021.GetTagSize(2) + identifier1021.GetStringSize(this.identifier177);
				}
				if (this.identifier178)
				{
					num += identifier1021.GetTagSize(3);
					num += identifier1021.GetBoolSize(this.identifier178);
				}
				if (this.identifier179 != null && this.identifier179.Count > 0)
				{
					foreach (ApiChannelBase.identifier116 current in this.identifier179)
					{
						if (current != null)
						{
							num += identifier1021.GetTagSize(4) + identifier1021.GetMessageSize(current, sizeCacheId);
						}
					}
				}
				if (this.identifier180 != null && this.identifier180.Count > 0)
				{
					foreach (ApiChannelBase.identifier116 current2 in this.identifier180)
					{
						if (current2 != null)
						{
							num += identifier1021.GetTagSize(5) + identifier1021.GetMessageSize(current2, sizeCacheId);
						}
					}
				}
				if (this.identifier181)
				{
					num += identifier1021.GetTagSize(6);
					num += identifier1021.GetBoolSize(this.identifier181);
				}
				this.cachedSizeId = sizeCacheId;
				this.cachedSize = num;
				return num;
			}
		}
		/// <summary>
		/// Reply that identifier186&lt;T&gt; expects for id 27: strings at tags 1 and 2 and a
		/// repeated identifier171 at tag 3. Its endpoint list sits at tag 3 here but at tag 2 in
		/// identifier168.
		/// </summary>
		public class identifier182 : IProtobufMessage
		{
			object cachedSizeId;

			int cachedSize;

			string roomId;

			string joinKey;

			List<ApiChannelBase.identifier171> endpoints;

			public string identifier183
			{
				get
				{
					return roomId;
				}
				set
				{
					roomId = value;
				}
			}

			public string identifier184
			{
				get
				{
					return joinKey;
				}
				set
				{
					joinKey = value;
				}
			}

			public List<ApiChannelBase.identifier171> identifier185
			{
				get
				{
					return endpoints;
				}
				set
				{
					endpoints = value;
				}
			}

			/// <summary>
			/// The two strings are written only when non-null, and list entries only when non-null,
			/// in tag order.
			/// </summary>
			public void Serialize(identifier1022 writer, object sizeCacheId)
			{
				if (this.identifier183 != null)
				{
					writer.WriteTag(1, WireType.LengthDelimited);
					writer.WriteString(this.identifier183);
				}
				if (this.identifier184 != null)
				{
					writer.WriteTag(2, WireType.LengthDelimited);
					writer.WriteString(this.identifier184);
				}
				if (this.identifier185 != null && this.identifier185.Count > 0)
				{
					foreach (ApiChannelBase.identifier171 current in this.identifier185)
					{
						if (current != null)
						{
							writer.WriteTag(3, WireType.LengthDelimited);
							writer.WriteMessage(current, sizeCacheId);
						}
					}
				}
			}
			/// <summary>
			/// Tags 1 and 2 overwrite on repeat; tag 3 appends a newly read identifier171 each
			/// time; unknown numbers are skipped.
			/// </summary>
			public void Deserialize(identifier1020 reader)
			{
				int num;
				WireType wireType;
				while (reader.ReadHeader(out num, out wireType))
				{
					switch (num)
					{
					case 1:
						if (wireType != WireType.LengthDelimited)
						{
							throw new ProtobufException.InvalidProtobufStream(1, "RoomId");
						}
						this.identifier183 = reader.ReadString();
						break;
					case 2:
						if (wireType != WireType.LengthDelimited)
						{
							throw new ProtobufException.InvalidProtobufStream(2, "JoinKey");
						}
						this.identifier184 = reader.ReadString();
						break;
					case 3:
						if (wireType != WireType.LengthDelimited)
						{
							throw new ProtobufException.InvalidProtobufStream(3, "Endpoints");
						}
						if (this.identifier185 == null)
						{
							this.identifier185 = new List<ApiChannelBase.identifier171>();
						}
						this.identifier185.Add(reader.ReadMessage<ApiChannelBase.identifier171>(new ApiChannelBase.identifier171()));
						break;
					default:
						reader.Skip(num, wireType);
						break;
					}
				}
			}
			/// <summary>
			/// Same conditions as Serialize, so the size and the written bytes agree field for
			/// field.
			/// </summary>
			public int CalculateSize(object sizeCacheId)
			{
				if (this.cachedSizeId == sizeCacheId)
				{
					return this.cachedSize;
				}
				int num = 0;
				if (this.identifier183 != null)
				{
					num += identifier1021.GetTagSize(1) + identifier1021.GetStringSize(this.identifier183);
				}
				if (this.identifier184 != null)
				{
					num += identifier1021.GetTagSize(2) + identifier1021.GetStringSize(this.identifier184);
				}
				if (this.identifier185 != null && this.identifier185.Count > 0)
				{
					foreach (ApiChannelBase.identifier171 current in this.identifier185)
					{
						if (current != null)
						{
							num += identifier1021.GetTagSize(3) + identifier1021.GetMessageSize(current, sizeCacheId);
						}
					}
				}
				this.cachedSizeId = sizeCacheId;
				this.cachedSize = num;
				return num;
			}
		}
		/// <summary>
		/// Caller for id 27: sends identifier175 and expects identifier182, following the same
		/// pattern as identifier174&lt;T&gt;. Set Channel and all six request fields before
		/// calling.
		/// </summary>
		public abstract class identifier186<T>
		{
			public ApiChannelBase Channel;

			/// <summary>
			/// Set by CallAsync and cleared nowhere in this class, so each instance allows one
			/// asynchronous call.
			/// </summary>
			bool inUse;

			Callback<T> onSuccess;

			public string RoomId;

			public string RoomType;

			public bool Visible;

			public Dictionary<string, string> RoomData;

			public Dictionary<string, string> JoinData;

			public bool IsDevRoom;

			public abstract T Convert(ApiChannelBase.identifier182 output);

			/// <summary>
			/// Copies the two strings and the bools directly, converts RoomData and JoinData
			/// separately into their own lists, and returns Convert of the reply.
			/// </summary>
			public T Call()
			{
				return this.Convert(this.Channel.Call<ApiChannelBase.identifier175, ApiChannelBase.identifier182, PlayerIOError>(27, new ApiChannelBase.identifier175
				{
					identifier176 = this.RoomId,
					identifier177 = this.RoomType,
					identifier178 = this.Visible,
					identifier179 = WireConversion.Convert(this.RoomData),
					identifier180 = WireConversion.Convert(this.JoinData),
					identifier181 = this.IsDevRoom
				}));
			}
			/// <summary>
			/// Checks and sets inUse before sending. The reply goes to success, while onError is
			/// handed straight to the channel.
			/// </summary>
			public void CallAsync(Callback<T> onSuccess, Callback<PlayerIOError> onError)
			{
				if (this.inUse)
				{
					throw new Exception("Caller already in use");
				}
				this.inUse = true;
				this.onSuccess = onSuccess;
				this.Channel.Call<ApiChannelBase.identifier175, ApiChannelBase.identifier182, PlayerIOError>(27, new ApiChannelBase.identifier175
				{
					identifier176 = this.RoomId,
					identifier177 = this.RoomType,
					identifier178 = this.Visible,
					identifier179 = WireConversion.Convert(this.RoomData),
					identifier180 = WireConversion.Convert(this.JoinData),
					identifier181 = this.IsDevRoom
				}, new Callback<ApiChannelBase.identifier182>(this.success), onError);
			}
			/// <summary>
			/// Converts first, then calls onSuccess only if CallAsync was given one.
			/// </summary>
			void success(ApiChannelBase.identifier182 output)
			{
				T obj = this.Convert(output);
				if (this.onSuccess != null)
				{
					this.onSuccess(obj);
				}
			}
		}
		/// <summary>
		/// Message with a string at tag 1, a repeated identifier116 at tag 2, int32 values at tags
		/// 3 and 4, and a bool at tag 5. No caller in this file builds it.
		/// </summary>
		public class identifier187 : IProtobufMessage
		{
			object cachedSizeId;

			int cachedSize;

			string roomType;

			List<ApiChannelBase.identifier116> searchCriteria;

			int resultLimit;

			int resultOffset;

			bool onlyDevRooms;

			public string identifier188
			{
				get
				{
					return roomType;
				}
				set
				{
					roomType = value;
				}
			}

			public List<ApiChannelBase.identifier116> identifier189
			{
				get
				{
					return searchCriteria;
				}
				set
				{
					searchCriteria = value;
				}
			}

			public int identifier190
			{
				get
				{
					return resultLimit;
				}
				set
				{
					resultLimit = value;
				}
			}

			public int identifier191
			{
				get
				{
					return resultOffset;
				}
				set
				{
					resultOffset = value;
				}
			}

			public bool identifier192
			{
				get
				{
					return onlyDevRooms;
				}
				set
				{
					onlyDevRooms = value;
				}
			}

			public void Serialize(identifier1022 writer, object sizeCacheId)
			{
				if (this.identifier188 != null)
				{
					writer.WriteTag(1, WireType.LengthDelimited);
					writer.WriteString(this.identifier188);
				}
				if (this.identifier189 != null && this.identifier189.Count > 0)
				{
					foreach (ApiChannelBase.identifier116 current in this.identifier189)
					{
						if (current != null)
						{
							writer.WriteTag(2, WireType.LengthDelimited);
							writer.WriteMessage(current, sizeCacheId);
						}
					}
				}
				// A zero in either int field is left out, so a reader sees zero and absent as the
				// same.
				if (this.identifier190 != 0)
				{
					writer.WriteTag(3, WireType.Varint);
					writer.WriteInt32(this.identifier190);
				}
				if (this.identifier191 != 0)
				{
					writer.WriteTag(4, WireType.Varint);
					writer.WriteInt32(this.identifier191);
				}
				if (this.identifier192)
				{
					writer.WriteTag(5, WireType.Varint);
					writer.WriteBool(this.identifier192);
				}
			}
			/// <summary>
			/// Tags 1 and 2 must be length-delimited, and tags 3 to 5 must be varint; repeated
			/// scalars overwrite, while tag 2 appends.
			/// </summary>
			public void Deserialize(identifier1020 reader)
			{
				int num;
				WireType wireType;
				while (reader.ReadHeader(out num, out wireType))
				{
					switch (num)
					{
					case 1:
						if (wireType != WireType.LengthDelimited)
						{
							throw new ProtobufException.InvalidProtobufStream(1, "RoomType");
						}
						this.identifier188 = reader.ReadString();
						break;
					case 2:
						if (wireType != WireType.LengthDelimited)
						{
							throw new ProtobufException.InvalidProtobufStream(2, "SearchCriteria");
						}
						if (this.identifier189 == null)
						{
							this.identifier189 = new List<ApiChannelBase.identifier116>();
						}
						this.identifier189.Add(reader.ReadMessage<ApiChannelBase.identifier116>(new ApiChannelBase.identifier116()));
						break;
					case 3:
						if (wireType != WireType.Varint)
						{
							throw new ProtobufException.InvalidProtobufStream(3, "ResultLimit");
						}
						this.identifier190 = reader.ReadInt32();
						break;
					case 4:
						if (wireType != WireType.Varint)
						{
							throw new ProtobufException.InvalidProtobufStream(4, "ResultOffset");
						}
						this.identifier191 = reader.ReadInt32();
						break;
					case 5:
						if (wireType != WireType.Varint)
						{
							throw new ProtobufException.InvalidProtobufStream(5, "OnlyDevRooms");
						}
						this.identifier192 = reader.ReadBool();
						break;
					default:
						reader.Skip(num, wireType);
						break;
					}
				}
			}
			public int CalculateSize(object sizeCacheId)
			{
				if (this.cachedSizeId == sizeCacheId)
				{
					return this.cachedSize;
				}
				int num = 0;
				if (this.identifier188 != null)
				{
					num += identifier1021.GetTagSize(1) + identifier1021.GetStringSize(this.identifier188);
				}
				if (this.identifier189 != null && this.identifier189.Count > 0)
				{
					foreach (ApiChannelBase.identifier116 current in this.identifier189)
					{
						if (current != null)
						{
							num += identifier1021.GetTagSize(2) + identifier1021.GetMessageSize(current, sizeCacheId);
						}
					}
				}
				// Example: identifier190 = 10 with identifier191 = 0 adds 1 tag byte + 1 varint
				// byte = 2, and the zero offset adds nothing.
				if (this.identifier190 != 0)
				{
					num += identifier1021.GetTagSize(3) + identifier1021.GetInt32Size(this.identifier190);
				}
				if (this.identifier191 != 0)
				{
					num += identifier1021.GetTagSize(4) + identifier1021.GetInt32Size(this.identifier191);
				}
				if (this.identifier192)
				{
					num += identifier1021.GetTagSize(5);
					num += identifier1021.GetBoolSize(this.identifier192);
				}
				this.cachedSizeId = sizeCacheId;
				this.cachedSize = num;
				return num;
			}
		}
		/// <summary>
		/// Wraps a single repeated identifier195 at tag 1.
		/// </summary>
		public class identifier193 : IProtobufMessage
		{
			object cachedSizeId;

			int cachedSize;

			List<ApiChannelBase.identifier195> rooms;

			public List<ApiChannelBase.identifier195> identifier194
			{
				get
				{
					return rooms;
				}
				set
				{
					rooms = value;
				}
			}

			public void Serialize(identifier1022 writer, object sizeCacheId)
			{
				if (this.identifier194 != null && this.identifier194.Count > 0)
				{
					foreach (ApiChannelBase.identifier195 current in this.identifier194)
					{
						if (current != null)
						{
							writer.WriteTag(1, WireType.LengthDelimited);
							writer.WriteMessage(current, sizeCacheId);
						}
					}
				}
			}
			public void Deserialize(identifier1020 reader)
			{
				int num;
				WireType wireType;
				while (reader.ReadHeader(out num, out wireType))
				{
					// With only one known field, an if replaces the switch: any number other than
					// 1 is skipped, and tag 1 must be length-delimited.
					if (num != 1)
					{
						reader.Skip(num, wireType);
					}
					else
					{
						if (wireType != WireType.LengthDelimited)
						{
							throw new ProtobufException.InvalidProtobufStream(1, "Rooms");
						}
						if (this.identifier194 == null)
						{
							this.identifier194 = new List<ApiChannelBase.identifier195>();
						}
						// Each tag-1 entry is read into a new identifier195, and the list is
						// created on first use.
						this.identifier194.Add(reader.ReadMessage<ApiChannelBase.identifier195>(new ApiChannelBase.identifier195()));
					}
				}
			}
			public int CalculateSize(object sizeCacheId)
			{
				if (this.cachedSizeId == sizeCacheId)
				{
					return this.cachedSize;
				}
				int num = 0;
				if (this.identifier194 != null && this.identifier194.Count > 0)
				{
					foreach (ApiChannelBase.identifier195 current in this.identifier194)
					{
						if (current != null)
						{
							// Each entry costs its tag plus the nested size computed under the
							// same sizeCacheId.
							num += identifier1021.GetTagSize(1) + identifier1021.GetMessageSize(current, sizeCacheId);
						}
					}
				}
				this.cachedSizeId = sizeCacheId;
				this.cachedSize = num;
				return num;
			}
		}
		public partial class identifier195 : IProtobufMessage
		{
			object cachedSizeId;

			int cachedSize;

			string roomId;

			string roomType;

			int userCount;

			List<ApiChannelBase.identifier116> roomData;

			/// <summary>
			/// Element type of identifier193's list: strings for identifier196 and identifier197,
			/// an int for identifier198, and a repeated identifier116 for identifier199. A new
			/// instance is created for each tag-1 entry read by identifier193.Deserialize.
			/// </summary>
			public string identifier196
			{
				get
				{
					return roomId;
				}
				set
				{
					roomId = value;
				}
			}

			public string identifier197
			{
				get
				{
					return roomType;
				}
				set
				{
					roomType = value;
				}
			}

			public int identifier198
			{
				get
				{
					return userCount;
				}
				set
				{
					userCount = value;
				}
			}

			public List<ApiChannelBase.identifier116> identifier199
			{
				get
				{
					return roomData;
				}
				set
				{
					roomData = value;
				}
			}
		}
	}
}
