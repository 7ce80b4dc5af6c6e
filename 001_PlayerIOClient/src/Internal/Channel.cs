/*
 * Defines the request and reply messages and the call wrappers for four remote methods on a
 * Channel, numbered 244, 247, 241 and 225. Each wrapper copies its public fields into an input
 * message and passes it to Channel.Call with the expected reply type and PlayerIOError as the
 * error type. It then turns the reply into a caller-facing result through an abstract Convert or,
 * for the message send, a plain callback. The message classes implement IExtensible: Serialize
 * writes a tag and a value for each set field, Deserialize reads tagged fields until ReadHeader
 * reports the end, and CalculateSize predicts the byte count and caches it per sizeCacheId.
 * Serialize and CalculateSize skip the same things (null strings, null or empty lists, null list
 * items, false bools, zero longs), so the predicted size matches what is written.
 */
using System;
using System.Collections.Generic;
using ProtoBufLite;
namespace PlayerIOClient.Internal
{
	public abstract partial class Channel
	{
		public abstract partial class InboxCall<T>
		{
			/// <summary>
			/// Converts the inbox output first, then hands the result to the stored callback if one
			/// was given; Convert runs even when no callback is set.
			/// </summary>
			private void success(InboxCallOutput output)
			{
				T success = this.Convert(output);
				if (this.onSuccess != null)
				{
					this.onSuccess(success);
				}
			}
		}

		/// <summary>
		/// Wraps remote method 244: sends the PlayCodes list as a Gets_gp message and expects a
		/// Gets reply, which a subclass turns into T through Convert.
		/// </summary>
		public abstract class Get<T>
		{
			public Channel Channel;

			public List<string> PlayCodes;

			/// <summary>
			/// Set by the first CallAsync and not cleared anywhere in this class, so each instance
			/// serves one asynchronous call; Call does not look at it.
			/// </summary>
			private bool inUse;

			private Callback<T> onSuccess;

			/// <summary>
			/// Callback handed to Channel.Call in CallAsync; converts the Gets reply and forwards
			/// the result to the onSuccess stored there.
			/// </summary>
			private void success(Gets output)
			{
				T success = this.Convert(output);
				if (this.onSuccess != null)
				{
					this.onSuccess(success);
				}
			}

			public abstract T Convert(Gets output);

			/// <summary>
			/// Synchronous form: converts the Gets returned by the two-argument Channel.Call
			/// overload directly, without touching inUse or onSuccess.
			/// </summary>
			public T Call()
			{
				return this.Convert(this.Channel.Call<Gets_gp, Gets, PlayerIOError>(244, new Gets_gp
				{
					PlayCodes = this.PlayCodes
				}));
			}

			/// <summary>
			/// The guard runs before any state changes, so a rejected second call leaves the first
			/// call's onSuccess in place.
			/// </summary>
			public void CallAsync(Callback<T> onSuccess, Callback<PlayerIOError> onError)
			{
				if (this.inUse)
				{
					throw new Exception("Caller already in use");
				}
				// The flag and callback are stored before the request is issued so that success
				// can find onSuccess whenever Channel invokes it.
				this.inUse = true;
				this.onSuccess = onSuccess;
				// Errors go straight to onError; only the success path passes through this.success
				// for conversion.
				this.Channel.Call<Gets_gp, Gets, PlayerIOError>(244, new Gets_gp
				{
					PlayCodes = this.PlayCodes
				}, new Callback<Gets>(this.success), onError);
			}
		}

		/// <summary>
		/// Reply of method 225: field 1 is the Version string, and field 2 repeats once per
		/// PlayerInboxEndpointState entry.
		/// </summary>
		public class Messages_ep : IExtensible
		{
			/// <summary>
			/// Reference of the sizeCacheId last passed to CalculateSize, paired with cachedSize
			/// below.
			/// </summary>
			private object cachedSizeId;

			private int cachedSize;

			private string version;

			private List<PlayerInboxEndpointState> endpoints;

			public string Version
			{
				get
				{
					return this.version;
				}
				set
				{
					this.version = value;
				}
			}

			public List<PlayerInboxEndpointState> Endpoints
			{
				get
				{
					return this.endpoints;
				}
				set
				{
					this.endpoints = value;
				}
			}

			/// <summary>
			/// Writes fields in ascending number order; a null Version and a null or empty
			/// Endpoints list produce no bytes, and null items inside the list are skipped.
			/// </summary>
			public void Serialize(ISerializingWriter writer, object sizeCacheId)
			{
				if (this.Version != null)
				{
					writer.WriteTag(1, WireType.LengthDelimited);
					writer.WriteString(this.Version);
				}
				if (this.Endpoints != null && this.Endpoints.Count > 0)
				{
					foreach (PlayerInboxEndpointState endpoint in this.Endpoints)
					{
						if (endpoint != null)
						{
							writer.WriteTag(2, WireType.LengthDelimited);
							// The same sizeCacheId is passed down so each nested endpoint is
							// handled under the same cache pass as this message.
							writer.WriteMessage(endpoint, sizeCacheId);
						}
					}
				}
			}

			/// <summary>
			/// Reads until ReadHeader returns false; a known field number with the wrong wire type
			/// throws WireTypeException, and unknown numbers are skipped so extra fields are
			/// tolerated.
			/// </summary>
			public void Deserialize(ISerializingReader reader)
			{
				int fieldNumber;
				WireType wireType;
				while (reader.ReadHeader(out fieldNumber, out wireType))
				{
					switch (fieldNumber)
					{
					case 1:
						if (wireType != WireType.LengthDelimited)
						{
							throw new ProtocolParser.WireTypeException(1, "Version");
						}
						// If field 1 appears more than once, the last value wins.
						this.Version = reader.ReadString();
						break;
					case 2:
						if (wireType != WireType.LengthDelimited)
						{
							throw new ProtocolParser.WireTypeException(2, "Endpoints");
						}
						// The list is created only when the first entry arrives, so a reply with
						// no endpoints leaves Endpoints null rather than empty; entries are
						// appended, so decoding into an already filled instance adds to its list.
						if (this.endpoints == null)
						{
							this.endpoints = new List<PlayerInboxEndpointState>();
						}
						this.endpoints.Add(reader.ReadMessage<PlayerInboxEndpointState>(new PlayerInboxEndpointState()));
						break;
					default:
						reader.Skip(fieldNumber, wireType);
						break;
					}
				}
			}

			/// <summary>
			/// Returns the encoded byte count: each present value costs one tag byte plus its
			/// payload size. Example: Version set and two non-null endpoints give 1 +
			/// GetStringSize(Version) + 2 × (1 + GetMessageSize(endpoint)). Field numbers here are
			/// at most 15, so each tag fits one byte.
			/// </summary>
			public int CalculateSize(object sizeCacheId)
			{
				// A cache hit is decided by reference identity of sizeCacheId, so the same id
				// returns the stored total even if fields were changed after it was computed; a
				// new id object forces a recount.
				if (this.cachedSizeId == sizeCacheId)
				{
					return this.cachedSize;
				}
				int size = 0;
				if (this.Version != null)
				{
					size += 1 + SerializingWriter.GetStringSize(this.Version);
				}
				if (this.Endpoints != null && this.Endpoints.Count > 0)
				{
					foreach (PlayerInboxEndpointState endpoint in this.Endpoints)
					{
						if (endpoint != null)
						{
							size += 1 + SerializingWriter.GetMessageSize(endpoint, sizeCacheId);
						}
					}
				}
				// The cache is written only after the full count, so a throw part way leaves the
				// previous id and size untouched.
				this.cachedSizeId = sizeCacheId;
				this.cachedSize = size;
				return size;
			}
		}

		/// <summary>
		/// Reply of method 244: repeated RequestMessage entries (field 1), a MoreRequestsWaiting
		/// flag (field 2) and repeated NewPlayCodes strings (field 3).
		/// </summary>
		public class Gets : IExtensible
		{
			private object cachedSizeId;

			private int cachedSize;

			private List<RequestMessage> requests;

			private bool moreRequestsWaiting;

			private List<string> newPlayCodes;

			public List<RequestMessage> Requests
			{
				get
				{
					return this.requests;
				}
				set
				{
					this.requests = value;
				}
			}

			public bool MoreRequestsWaiting
			{
				get
				{
					return this.moreRequestsWaiting;
				}
				set
				{
					this.moreRequestsWaiting = value;
				}
			}

			public List<string> NewPlayCodes
			{
				get
				{
					return this.newPlayCodes;
				}
				set
				{
					this.newPlayCodes = value;
				}
			}

			public void Serialize(ISerializingWriter writer, object sizeCacheId)
			{
				if (this.Requests != null && this.Requests.Count > 0)
				{
					foreach (RequestMessage request in this.Requests)
					{
						if (request != null)
						{
							writer.WriteTag(1, WireType.LengthDelimited);
							writer.WriteMessage(request, sizeCacheId);
						}
					}
				}
				// A false flag is omitted, and the reading side then keeps its default of false.
				if (this.MoreRequestsWaiting)
				{
					writer.WriteTag(2, WireType.Varint);
					writer.WriteBool(this.MoreRequestsWaiting);
				}
				if (this.NewPlayCodes != null && this.NewPlayCodes.Count > 0)
				{
					foreach (string playCode in this.NewPlayCodes)
					{
						if (playCode != null)
						{
							writer.WriteTag(3, WireType.LengthDelimited);
							writer.WriteString(playCode);
						}
					}
				}
			}

			/// <summary>
			/// Uses the same decoding scheme as the other messages; field 2 must arrive as a
			/// varint, while fields 1 and 3 are length-delimited and accumulate into lazily created
			/// lists.
			/// </summary>
			public void Deserialize(ISerializingReader reader)
			{
				int fieldNumber;
				WireType wireType;
				while (reader.ReadHeader(out fieldNumber, out wireType))
				{
					switch (fieldNumber)
					{
					case 1:
						if (wireType != WireType.LengthDelimited)
						{
							throw new ProtocolParser.WireTypeException(1, "Requests");
						}
						if (this.requests == null)
						{
							this.requests = new List<RequestMessage>();
						}
						this.requests.Add(reader.ReadMessage<RequestMessage>(new RequestMessage()));
						break;
					case 2:
						if (wireType != WireType.Varint)
						{
							throw new ProtocolParser.WireTypeException(2, "MoreRequestsWaiting");
						}
						this.MoreRequestsWaiting = reader.ReadBool();
						break;
					case 3:
						if (wireType != WireType.LengthDelimited)
						{
							throw new ProtocolParser.WireTypeException(3, "NewPlayCodes");
						}
						if (this.newPlayCodes == null)
						{
							this.newPlayCodes = new List<string>();
						}
						// Each field-3 entry holds one string, so several play codes arrive as
						// separate tagged entries.
						this.newPlayCodes.Add(reader.ReadString());
						break;
					default:
						reader.Skip(fieldNumber, wireType);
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
				int size = 0;
				if (this.Requests != null && this.Requests.Count > 0)
				{
					foreach (RequestMessage request in this.Requests)
					{
						if (request != null)
						{
							size += 1 + SerializingWriter.GetMessageSize(request, sizeCacheId);
						}
					}
				}
				if (this.MoreRequestsWaiting)
				{
					// Example: tag 2 with varint type encodes as (2 << 3) | 0 = 16, one byte, plus
					// GetBoolSize for the value.
					size += 1 + SerializingWriter.GetBoolSize(this.MoreRequestsWaiting);
				}
				if (this.NewPlayCodes != null && this.NewPlayCodes.Count > 0)
				{
					foreach (string playCode in this.NewPlayCodes)
					{
						if (playCode != null)
						{
							size += 1 + SerializingWriter.GetStringSize(playCode);
						}
					}
				}
				this.cachedSizeId = sizeCacheId;
				this.cachedSize = size;
				return size;
			}
		}

		public abstract partial class GetRequests<T>
		{
			/// <summary>
			/// Target channel for method 247; Call sends RequestIds as a GetRequests_gp and
			/// converts the GetRequestsOutput reply through the subclass's Convert.
			/// </summary>
			public Channel Channel;

			public List<string> RequestIds;

			private bool inUse;

			private Callback<T> onSuccess;

			public abstract T Convert(GetRequestsOutput output);

			public T Call()
			{
				return this.Convert(this.Channel.Call<GetRequests_gp, GetRequestsOutput, PlayerIOError>(247, new GetRequests_gp
				{
					RequestIds = this.RequestIds
				}));
			}
		}

		/// <summary>
		/// Input of method 244: each non-null play code becomes its own field-1 entry, and a null
		/// or empty list sends an empty message.
		/// </summary>
		public class Gets_gp : IExtensible
		{
			private object cachedSizeId;

			private int cachedSize;

			private List<string> playCodes;

			public List<string> PlayCodes
			{
				get
				{
					return this.playCodes;
				}
				set
				{
					this.playCodes = value;
				}
			}

			public void Serialize(ISerializingWriter writer, object sizeCacheId)
			{
				if (this.PlayCodes != null && this.PlayCodes.Count > 0)
				{
					foreach (string playCode in this.PlayCodes)
					{
						if (playCode != null)
						{
							writer.WriteTag(1, WireType.LengthDelimited);
							writer.WriteString(playCode);
						}
					}
				}
			}

			public void Deserialize(ISerializingReader reader)
			{
				int fieldNumber;
				WireType wireType;
				while (reader.ReadHeader(out fieldNumber, out wireType))
				{
					// Only field 1 is known here, so a plain if replaces the switch used by
					// messages with more fields.
					if (fieldNumber == 1)
					{
						if (wireType != WireType.LengthDelimited)
						{
							throw new ProtocolParser.WireTypeException(1, "PlayCodes");
						}
						if (this.playCodes == null)
						{
							this.playCodes = new List<string>();
						}
						this.playCodes.Add(reader.ReadString());
					}
					else
					{
						reader.Skip(fieldNumber, wireType);
					}
				}
			}

			/// <summary>
			/// Example: PlayCodes holding one code plus a null item counts 1 + GetStringSize(code);
			/// the null item costs nothing, matching Serialize.
			/// </summary>
			public int CalculateSize(object sizeCacheId)
			{
				if (this.cachedSizeId == sizeCacheId)
				{
					return this.cachedSize;
				}
				int size = 0;
				if (this.PlayCodes != null && this.PlayCodes.Count > 0)
				{
					foreach (string playCode in this.PlayCodes)
					{
						if (playCode != null)
						{
							size += 1 + SerializingWriter.GetStringSize(playCode);
						}
					}
				}
				this.cachedSizeId = sizeCacheId;
				this.cachedSize = size;
				return size;
			}
		}

		/// <summary>
		/// Input of method 225: LastVersion as field 1 and one field-2 entry per
		/// PlayerInboxEndpoint.
		/// </summary>
		public class Messages_in : IExtensible
		{
			private object cachedSizeId;

			private int cachedSize;

			private string lastVersion;

			private List<PlayerInboxEndpoint> endpoints;

			public string LastVersion
			{
				get
				{
					return this.lastVersion;
				}
				set
				{
					this.lastVersion = value;
				}
			}

			public List<PlayerInboxEndpoint> Endpoints
			{
				get
				{
					return this.endpoints;
				}
				set
				{
					this.endpoints = value;
				}
			}

			/// <summary>
			/// Uses the same skip rules as Messages_ep: a null LastVersion, a null or empty
			/// Endpoints list and null items write nothing.
			/// </summary>
			public void Serialize(ISerializingWriter writer, object sizeCacheId)
			{
				if (this.LastVersion != null)
				{
					writer.WriteTag(1, WireType.LengthDelimited);
					writer.WriteString(this.LastVersion);
				}
				if (this.Endpoints != null && this.Endpoints.Count > 0)
				{
					foreach (PlayerInboxEndpoint endpoint in this.Endpoints)
					{
						if (endpoint != null)
						{
							writer.WriteTag(2, WireType.LengthDelimited);
							writer.WriteMessage(endpoint, sizeCacheId);
						}
					}
				}
			}

			public void Deserialize(ISerializingReader reader)
			{
				int fieldNumber;
				WireType wireType;
				while (reader.ReadHeader(out fieldNumber, out wireType))
				{
					switch (fieldNumber)
					{
					case 1:
						if (wireType != WireType.LengthDelimited)
						{
							throw new ProtocolParser.WireTypeException(1, "LastVersion");
						}
						this.LastVersion = reader.ReadString();
						break;
					case 2:
						if (wireType != WireType.LengthDelimited)
						{
							throw new ProtocolParser.WireTypeException(2, "Endpoints");
						}
						if (this.endpoints == null)
						{
							this.endpoints = new List<PlayerInboxEndpoint>();
						}
						this.endpoints.Add(reader.ReadMessage<PlayerInboxEndpoint>(new PlayerInboxEndpoint()));
						break;
					default:
						reader.Skip(fieldNumber, wireType);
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
				int size = 0;
				if (this.LastVersion != null)
				{
					size += 1 + SerializingWriter.GetStringSize(this.LastVersion);
				}
				if (this.Endpoints != null && this.Endpoints.Count > 0)
				{
					foreach (PlayerInboxEndpoint endpoint in this.Endpoints)
					{
						if (endpoint != null)
						{
							size += 1 + SerializingWriter.GetMessageSize(endpoint, sizeCacheId);
						}
					}
				}
				this.cachedSizeId = sizeCacheId;
				this.cachedSize = size;
				return size;
			}
		}

		/// <summary>
		/// Input of method 241: RequestType (field 1), RequestData as repeated Message entries
		/// (field 2) and recipient strings (field 3).
		/// </summary>
		public class SendMessage : IExtensible
		{
			private object cachedSizeId;

			private int cachedSize;

			private string requestType;

			private List<Message> requestData;

			private List<string> requestRecipients;

			public string RequestType
			{
				get
				{
					return this.requestType;
				}
				set
				{
					this.requestType = value;
				}
			}

			public List<Message> RequestData
			{
				get
				{
					return this.requestData;
				}
				set
				{
					this.requestData = value;
				}
			}

			public List<string> RequestRecipients
			{
				get
				{
					return this.requestRecipients;
				}
				set
				{
					this.requestRecipients = value;
				}
			}

			/// <summary>
			/// Writes RequestType first, then each non-null Message, then each non-null recipient;
			/// null or empty lists write nothing.
			/// </summary>
			public void Serialize(ISerializingWriter writer, object sizeCacheId)
			{
				if (this.RequestType != null)
				{
					writer.WriteTag(1, WireType.LengthDelimited);
					writer.WriteString(this.RequestType);
				}
				if (this.RequestData != null && this.RequestData.Count > 0)
				{
					foreach (Message message in this.RequestData)
					{
						if (message != null)
						{
							writer.WriteTag(2, WireType.LengthDelimited);
							writer.WriteMessage(message, sizeCacheId);
						}
					}
				}
				if (this.RequestRecipients != null && this.RequestRecipients.Count > 0)
				{
					foreach (string recipient in this.RequestRecipients)
					{
						if (recipient != null)
						{
							writer.WriteTag(3, WireType.LengthDelimited);
							writer.WriteString(recipient);
						}
					}
				}
			}

			/// <summary>
			/// Decoding appends RequestData and RequestRecipients to any lists already present,
			/// while RequestType is overwritten by its last occurrence.
			/// </summary>
			public void Deserialize(ISerializingReader reader)
			{
				int fieldNumber;
				WireType wireType;
				while (reader.ReadHeader(out fieldNumber, out wireType))
				{
					switch (fieldNumber)
					{
					case 1:
						if (wireType != WireType.LengthDelimited)
						{
							throw new ProtocolParser.WireTypeException(1, "RequestType");
						}
						this.RequestType = reader.ReadString();
						break;
					case 2:
						if (wireType != WireType.LengthDelimited)
						{
							throw new ProtocolParser.WireTypeException(2, "RequestData");
						}
						if (this.requestData == null)
						{
							this.requestData = new List<Message>();
						}
						this.requestData.Add(reader.ReadMessage<Message>(new Message()));
						break;
					case 3:
						if (wireType != WireType.LengthDelimited)
						{
							throw new ProtocolParser.WireTypeException(3, "RequestRecipients");
						}
						if (this.requestRecipients == null)
						{
							this.requestRecipients = new List<string>();
						}
						this.requestRecipients.Add(reader.ReadString());
						break;
					default:
						reader.Skip(fieldNumber, wireType);
						break;
					}
				}
			}

			/// <summary>
			/// Sums one tag byte plus payload for each present item across all three fields, with
			/// the same null checks as Serialize.
			/// </summary>
			public int CalculateSize(object sizeCacheId)
			{
				if (this.cachedSizeId == sizeCacheId)
				{
					return this.cachedSize;
				}
				int size = 0;
				if (this.RequestType != null)
				{
					size += 1 + SerializingWriter.GetStringSize(this.RequestType);
				}
				if (this.RequestData != null && this.RequestData.Count > 0)
				{
					foreach (Message message in this.RequestData)
					{
						if (message != null)
						{
							size += 1 + SerializingWriter.GetMessageSize(message, sizeCacheId);
						}
					}
				}
				if (this.RequestRecipients != null && this.RequestRecipients.Count > 0)
				{
					foreach (string recipient in this.RequestRecipients)
					{
						if (recipient != null)
						{
							size += 1 + SerializingWriter.GetStringSize(recipient);
						}
					}
				}
				this.cachedSizeId = sizeCacheId;
				this.cachedSize = size;
				return size;
			}
		}

		/// <summary>
		/// Empty reply of method 241: it carries no fields, so its size is always 0 and Deserialize
		/// keeps nothing of what arrives.
		/// </summary>
		public class SendMessageOutput : IExtensible
		{
			private object cachedSizeId;

			private int cachedSize;

			public void Serialize(ISerializingWriter writer, object sizeCacheId)
			{
			}

			/// <summary>
			/// Every incoming field is passed to Skip; nothing is stored.
			/// </summary>
			public void Deserialize(ISerializingReader reader)
			{
				int fieldNumber;
				WireType wireType;
				while (reader.ReadHeader(out fieldNumber, out wireType))
				{
					reader.Skip(fieldNumber, wireType);
				}
			}

			public int CalculateSize(object sizeCacheId)
			{
				if (this.cachedSizeId == sizeCacheId)
				{
					return this.cachedSize;
				}
				int size = 0;
				this.cachedSizeId = sizeCacheId;
				this.cachedSize = size;
				return size;
			}
		}

		/// <summary>
		/// Wraps remote method 241; RequestData is a string dictionary that Converter.Convert turns
		/// into the Message list carried by SendMessage.
		/// </summary>
		public class SendMessageCall
		{
			public Channel Channel;

			public string RequestType;

			public Dictionary<string, string> RequestData;

			public List<string> RequestRecipients;

			private bool inUse;

			private Callback onSuccess;

			/// <summary>
			/// The reply holds no data, so success ignores it and only signals completion.
			/// </summary>
			private void success(SendMessageOutput output)
			{
				if (this.onSuccess != null)
				{
					this.onSuccess();
				}
			}

			/// <summary>
			/// The SendMessageOutput returned by Channel.Call is discarded.
			/// </summary>
			public void Call()
			{
				this.Channel.Call<SendMessage, SendMessageOutput, PlayerIOError>(241, new SendMessage
				{
					RequestType = this.RequestType,
					RequestData = Converter.Convert(this.RequestData),
					RequestRecipients = this.RequestRecipients
				});
			}

			/// <summary>
			/// Single-use like Get.CallAsync: the first call sets inUse, and any later call on this
			/// instance throws before sending.
			/// </summary>
			public void CallAsync(Callback onSuccess, Callback<PlayerIOError> onError)
			{
				if (this.inUse)
				{
					throw new Exception("Caller already in use");
				}
				this.inUse = true;
				this.onSuccess = onSuccess;
				this.Channel.Call<SendMessage, SendMessageOutput, PlayerIOError>(241, new SendMessage
				{
					RequestType = this.RequestType,
					RequestData = Converter.Convert(this.RequestData),
					RequestRecipients = this.RequestRecipients
				}, new Callback<SendMessageOutput>(this.success), onError);
			}
		}

		/// <summary>
		/// Wraps remote method 225: sends LastVersion and Endpoints as Messages_in and converts the
		/// Messages_ep reply into T.
		/// </summary>
		public abstract class PlayerInboxLoad<T>
		{
			public Channel Channel;

			public string LastVersion;

			public List<PlayerInboxEndpoint> Endpoints;

			private bool inUse;

			private Callback<T> onSuccess;

			private void success(Messages_ep output)
			{
				T success = this.Convert(output);
				if (this.onSuccess != null)
				{
					this.onSuccess(success);
				}
			}

			public abstract T Convert(Messages_ep output);

			/// <summary>
			/// Synchronous form; converts the Messages_ep returned by Channel.Call without using
			/// inUse or onSuccess.
			/// </summary>
			public T Call()
			{
				return this.Convert(this.Channel.Call<Messages_in, Messages_ep, PlayerIOError>(225, new Messages_in
				{
					LastVersion = this.LastVersion,
					Endpoints = this.Endpoints
				}));
			}

			/// <summary>
			/// Stores onSuccess before issuing the call; the Messages_ep reply reaches it through
			/// success, while errors go to onError unchanged.
			/// </summary>
			public void CallAsync(Callback<T> onSuccess, Callback<PlayerIOError> onError)
			{
				if (this.inUse)
				{
					throw new Exception("Caller already in use");
				}
				this.inUse = true;
				this.onSuccess = onSuccess;
				this.Channel.Call<Messages_in, Messages_ep, PlayerIOError>(225, new Messages_in
				{
					LastVersion = this.LastVersion,
					Endpoints = this.Endpoints
				}, new Callback<Messages_ep>(this.success), onError);
			}
		}

		/// <summary>
		/// Reply of method 247: the same fields 1 and 2 as Gets, without the NewPlayCodes field.
		/// </summary>
		public class GetRequestsOutput : IExtensible
		{
			private object cachedSizeId;

			private int cachedSize;

			private List<RequestMessage> requests;

			private bool moreRequestsWaiting;

			public List<RequestMessage> Requests
			{
				get
				{
					return this.requests;
				}
				set
				{
					this.requests = value;
				}
			}

			public bool MoreRequestsWaiting
			{
				get
				{
					return this.moreRequestsWaiting;
				}
				set
				{
					this.moreRequestsWaiting = value;
				}
			}

			public void Serialize(ISerializingWriter writer, object sizeCacheId)
			{
				if (this.Requests != null && this.Requests.Count > 0)
				{
					foreach (RequestMessage request in this.Requests)
					{
						if (request != null)
						{
							writer.WriteTag(1, WireType.LengthDelimited);
							writer.WriteMessage(request, sizeCacheId);
						}
					}
				}
				if (this.MoreRequestsWaiting)
				{
					writer.WriteTag(2, WireType.Varint);
					writer.WriteBool(this.MoreRequestsWaiting);
				}
			}

			/// <summary>
			/// Unknown field numbers, including a field 3 such as Gets carries, are skipped rather
			/// than rejected.
			/// </summary>
			public void Deserialize(ISerializingReader reader)
			{
				int fieldNumber;
				WireType wireType;
				while (reader.ReadHeader(out fieldNumber, out wireType))
				{
					switch (fieldNumber)
					{
					case 1:
						if (wireType != WireType.LengthDelimited)
						{
							throw new ProtocolParser.WireTypeException(1, "Requests");
						}
						if (this.requests == null)
						{
							this.requests = new List<RequestMessage>();
						}
						this.requests.Add(reader.ReadMessage<RequestMessage>(new RequestMessage()));
						break;
					case 2:
						if (wireType != WireType.Varint)
						{
							throw new ProtocolParser.WireTypeException(2, "MoreRequestsWaiting");
						}
						this.MoreRequestsWaiting = reader.ReadBool();
						break;
					default:
						reader.Skip(fieldNumber, wireType);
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
				int size = 0;
				if (this.Requests != null && this.Requests.Count > 0)
				{
					foreach (RequestMessage request in this.Requests)
					{
						if (request != null)
						{
							size += 1 + SerializingWriter.GetMessageSize(request, sizeCacheId);
						}
					}
				}
				if (this.MoreRequestsWaiting)
				{
					size += 1 + SerializingWriter.GetBoolSize(this.MoreRequestsWaiting);
				}
				this.cachedSizeId = sizeCacheId;
				this.cachedSize = size;
				return size;
			}
		}

		/// <summary>
		/// Input of method 247: each non-null request id becomes one field-1 string.
		/// </summary>
		public class GetRequests_gp : IExtensible
		{
			private object cachedSizeId;

			private int cachedSize;

			private List<string> requestIds;

			public List<string> RequestIds
			{
				get
				{
					return this.requestIds;
				}
				set
				{
					this.requestIds = value;
				}
			}

			public void Serialize(ISerializingWriter writer, object sizeCacheId)
			{
				if (this.RequestIds != null && this.RequestIds.Count > 0)
				{
					foreach (string requestId in this.RequestIds)
					{
						if (requestId != null)
						{
							writer.WriteTag(1, WireType.LengthDelimited);
							writer.WriteString(requestId);
						}
					}
				}
			}

			public void Deserialize(ISerializingReader reader)
			{
				int fieldNumber;
				WireType wireType;
				while (reader.ReadHeader(out fieldNumber, out wireType))
				{
					if (fieldNumber == 1)
					{
						if (wireType != WireType.LengthDelimited)
						{
							throw new ProtocolParser.WireTypeException(1, "RequestIds");
						}
						if (this.requestIds == null)
						{
							this.requestIds = new List<string>();
						}
						this.requestIds.Add(reader.ReadString());
					}
					else
					{
						reader.Skip(fieldNumber, wireType);
					}
				}
			}

			public int CalculateSize(object sizeCacheId)
			{
				if (this.cachedSizeId == sizeCacheId)
				{
					return this.cachedSize;
				}
				int size = 0;
				if (this.RequestIds != null && this.RequestIds.Count > 0)
				{
					foreach (string requestId in this.RequestIds)
					{
						if (requestId != null)
						{
							size += 1 + SerializingWriter.GetStringSize(requestId);
						}
					}
				}
				this.cachedSizeId = sizeCacheId;
				this.cachedSize = size;
				return size;
			}
		}

		/// <summary>
		/// One inbox request as carried in Gets and GetRequestsOutput: id, type and sender strings
		/// (fields 1–3), a Created long (field 4) and repeated Message data (field 5).
		/// </summary>
		public class RequestMessage : IExtensible
		{
			private object cachedSizeId;

			private int cachedSize;

			private string id;

			private string type;

			private string senderUserId;

			private long created;

			private List<Message> data;

			public string Id
			{
				get
				{
					return this.id;
				}
				set
				{
					this.id = value;
				}
			}

			public string Type
			{
				get
				{
					return this.type;
				}
				set
				{
					this.type = value;
				}
			}

			public string SenderUserId
			{
				get
				{
					return this.senderUserId;
				}
				set
				{
					this.senderUserId = value;
				}
			}

			public long Created
			{
				get
				{
					return this.created;
				}
				set
				{
					this.created = value;
				}
			}

			public List<Message> Data
			{
				get
				{
					return this.data;
				}
				set
				{
					this.data = value;
				}
			}

			public void Serialize(ISerializingWriter writer, object sizeCacheId)
			{
				if (this.Id != null)
				{
					writer.WriteTag(1, WireType.LengthDelimited);
					writer.WriteString(this.Id);
				}
				if (this.Type != null)
				{
					writer.WriteTag(2, WireType.LengthDelimited);
					writer.WriteString(this.Type);
				}
				if (this.SenderUserId != null)
				{
					writer.WriteTag(3, WireType.LengthDelimited);
					writer.WriteString(this.SenderUserId);
				}
				// Zero is treated as unset and not written, so a Created of 0 and an absent field
				// decode alike.
				if (this.Created != 0L)
				{
					writer.WriteTag(4, WireType.Varint);
					writer.WriteInt64(this.Created);
				}
				if (this.Data != null && this.Data.Count > 0)
				{
					foreach (Message message in this.Data)
					{
						if (message != null)
						{
							writer.WriteTag(5, WireType.LengthDelimited);
							writer.WriteMessage(message, sizeCacheId);
						}
					}
				}
			}

			public void Deserialize(ISerializingReader reader)
			{
				int fieldNumber;
				WireType wireType;
				while (reader.ReadHeader(out fieldNumber, out wireType))
				{
					switch (fieldNumber)
					{
					case 1:
						if (wireType != WireType.LengthDelimited)
						{
							throw new ProtocolParser.WireTypeException(1, "Id");
						}
						this.Id = reader.ReadString();
						break;
					case 2:
						if (wireType != WireType.LengthDelimited)
						{
							throw new ProtocolParser.WireTypeException(2, "Type");
						}
						this.Type = reader.ReadString();
						break;
					case 3:
						if (wireType != WireType.LengthDelimited)
						{
							throw new ProtocolParser.WireTypeException(3, "SenderUserId");
						}
						this.SenderUserId = reader.ReadString();
						break;
					case 4:
						if (wireType != WireType.Varint)
						{
							throw new ProtocolParser.WireTypeException(4, "Created");
						}
						// Created is read as a varint int64, matching the WriteInt64 used in
						// Serialize.
						this.Created = reader.ReadInt64();
						break;
					case 5:
						if (wireType != WireType.LengthDelimited)
						{
							throw new ProtocolParser.WireTypeException(5, "Data");
						}
						if (this.data == null)
						{
							this.data = new List<Message>();
						}
						this.data.Add(reader.ReadMessage<Message>(new Message()));
						break;
					default:
						reader.Skip(fieldNumber, wireType);
						break;
					}
				}
			}

			/// <summary>
			/// Example: Id and Type set, SenderUserId null, Created 0 and one Data message give (1
			/// + GetStringSize(Id)) + (1 + GetStringSize(Type)) + (1 + GetMessageSize(message));
			/// the null string and the zero Created add nothing.
			/// </summary>
			public int CalculateSize(object sizeCacheId)
			{
				if (this.cachedSizeId == sizeCacheId)
				{
					return this.cachedSize;
				}
				int size = 0;
				if (this.Id != null)
				{
					size += 1 + SerializingWriter.GetStringSize(this.Id);
				}
				if (this.Type != null)
				{
					size += 1 + SerializingWriter.GetStringSize(this.Type);
				}
				if (this.SenderUserId != null)
				{
					size += 1 + SerializingWriter.GetStringSize(this.SenderUserId);
				}
				// Mirrors the zero check in Serialize so the predicted size stays equal to the
				// bytes written.
				if (this.Created != 0L)
				{
					size += 1 + SerializingWriter.GetInt64Size(this.Created);
				}
				if (this.Data != null && this.Data.Count > 0)
				{
					foreach (Message message in this.Data)
					{
						if (message != null)
						{
							size += 1 + SerializingWriter.GetMessageSize(message, sizeCacheId);
						}
					}
				}
				this.cachedSizeId = sizeCacheId;
				this.cachedSize = size;
				return size;
			}
		}
	}
}
