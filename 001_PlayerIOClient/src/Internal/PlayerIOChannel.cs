/*
 * Defines the request and response messages for notification endpoint operations, along with
 * caller objects that send them over a PlayerIOChannel. Each message's Serialize writes only its
 * non-null strings, non-empty lists and true flags, each under a numbered tag. Deserialize
 * rebuilds a message from tagged fields and skips unknown tags. CalculateSize returns the encoded
 * length, cached per size token. The caller classes copy their public fields into an Args object,
 * pass it with a fixed method number to Channel.Call, and hand the Output to Convert or to a
 * success callback.
 */
using System;
using System.Collections.Generic;

namespace PlayerIOClient.Internal
{
	// PlayerIO 2.3.6.0 client library

	public abstract partial class PlayerIOChannel
	{
		public partial class NotificationsEndpoint : IProtoMessage
		{
			/// <summary>
			/// The four properties are backed by ki, kj, kk and kl. Serialize, Deserialize and
			/// CalculateSize all go through the properties, so wire fields 1 to 4 follow whatever
			/// these hold.
			/// </summary>
			public string Type {
				get { return ki; }
				set { ki = value; }
			}
			public string Identifier {
				get { return kj; }
				set { kj = value; }
			}
			/// <summary>
			/// Repeated field 3. A null list and an empty list both encode to nothing, so after a
			/// round trip an empty list comes back as null: Deserialize only creates the list when
			/// a tag-3 entry appears.
			/// </summary>
			public List<PlayerIOChannel.KeyValueData> Configuration {
				get { return kk; }
				set { kk = value; }
			}
			/// <summary>
			/// Only true is written. False and an absent field 4 read back the same way, leaving
			/// Enabled false on a fresh instance.
			/// </summary>
			public bool Enabled {
				get { return kl; }
				set { kl = value; }
			}

			/// <summary>
			/// Writes fields in ascending tag order. The same sizeCacheId is passed to WriteMessage
			/// for nested items, so they share this message's cache token.
			/// </summary>
			public void Serialize(ProtoWriter writer, object sizeCacheId) {
				if (Type != null) {
					writer.WriteTag(1, WireType.LengthDelimited);
					writer.WriteString(Type);
				}
				if (Identifier != null) {
					writer.WriteTag(2, WireType.LengthDelimited);
					writer.WriteString(Identifier);
				}
				// Each non-null item becomes its own tag-3 entry and nulls are dropped. For
				// example, a list of [a, null, b] writes two entries and reads back as a two-item
				// list.
				if (Configuration != null && Configuration.Count > 0) {
					foreach (PlayerIOChannel.KeyValueData item in Configuration) {
						if (item != null) {
							writer.WriteTag(3, WireType.LengthDelimited);
							writer.WriteMessage(item, sizeCacheId);
						}
					}
				}
				// The true-only condition matches the branch in CalculateSize, which keeps the
				// computed length equal to the bytes written. Change both together.
				if (Enabled) {
					writer.WriteTag(4, WireType.Varint);
					writer.WriteBool(Enabled);
				}
			}

			/// <summary>
			/// Reads headers until the reader reports none left. A repeated string or bool tag
			/// overwrites the earlier value, so the last one wins, while message entries are
			/// appended. Lists are never cleared, so reading into an instance that already holds
			/// items adds to them.
			/// </summary>
			public void Deserialize(ProtoReader reader) {
				int fieldNumber;
				WireType wireType;
				while (reader.ReadHeader(out fieldNumber, out wireType)) {
					switch (fieldNumber) {
					case 1:
						// A known field number with the wrong wire type throws, carrying the field
						// number and name, instead of being skipped.
						if (wireType != WireType.LengthDelimited)
							throw new ProtoErrors.UnexpectedWireTypeException(1, "Type");
						Type = reader.ReadString();
						break;
					case 2:
						if (wireType != WireType.LengthDelimited)
							throw new ProtoErrors.UnexpectedWireTypeException(2, "Identifier");
						Identifier = reader.ReadString();
						break;
					case 3:
						if (wireType != WireType.LengthDelimited)
							throw new ProtoErrors.UnexpectedWireTypeException(3, "Configuration");
						if (Configuration == null)
							Configuration = new List<PlayerIOChannel.KeyValueData>();
						// Each entry is read into a fresh KeyValueData handed to ReadMessage, and
						// the returned object is added in wire order.
						Configuration.Add(reader.ReadMessage<PlayerIOChannel.KeyValueData>(new PlayerIOChannel.KeyValueData()));
						break;
					case 4:
						if (wireType != WireType.Varint)
							throw new ProtoErrors.UnexpectedWireTypeException(4, "Enabled");
						Enabled = reader.ReadBool();
						break;
					default:
						// Unknown field numbers are skipped according to their wire type, so a
						// message carrying extra fields still parses.
						reader.Skip(fieldNumber, wireType);
						break;
					}
				}
			}

			/// <summary>
			/// When called again with the same token, compared by reference, this returns the
			/// cached size. Otherwise it sums tag plus payload sizes for exactly the fields
			/// Serialize writes. Changing a property and reusing the same token returns the earlier
			/// size, so a new token is needed after edits.
			/// </summary>
			public int CalculateSize(object sizeCacheId) {
				if (cachedSizeId == sizeCacheId)
					return cachedSize;
				int size = 0;
				if (Type != null)
					size += ProtoSizer.GetTagSize(1) + ProtoSizer.GetStringSize(Type);
				if (Identifier != null)
					size += ProtoSizer.GetTagSize(2) + ProtoSizer.GetStringSize(Identifier);
				if (Configuration != null && Configuration.Count > 0) {
					foreach (PlayerIOChannel.KeyValueData item in Configuration) {
						if (item != null)
							size += ProtoSizer.GetTagSize(3) + ProtoSizer.GetMessageSize(item, sizeCacheId);
					}
				}
				if (Enabled)
					size += ProtoSizer.GetTagSize(4) + ProtoSizer.GetBoolSize(Enabled);
				// The token and size are stored only after the whole sum, so an exception from a
				// nested size leaves the previous cache in place.
				cachedSizeId = sizeCacheId;
				cachedSize = size;
				return size;
			}

			public NotificationsEndpoint() {
			}
		}

		/// <summary>
		/// Subclasses supply Convert to turn the raw output into T. Channel must be set before
		/// either call path runs, because both read it directly.
		/// </summary>
		public abstract class NotificationsRefreshCall<T>
		{
			public PlayerIOChannel Channel;
			/// <summary>
			/// Set by CallAsync and never cleared in this class, so each instance accepts one
			/// asynchronous call and a second throws. Call does not check it.
			/// </summary>
			private bool inUse;
			private Callback<T> onSuccess;
			/// <summary>
			/// Copied into the args when a call starts, so assigning a new string afterwards does
			/// not change that request.
			/// </summary>
			public string LastVersion;

			public abstract T Convert(PlayerIOChannel.NotificationsRefreshOutput output);

			/// <summary>
			/// Synchronous path: builds the args inline, sends method number 213 (the same number
			/// CallAsync uses, so change both together) and returns the converted output.
			/// </summary>
			public T Call() {
				return Convert(Channel.Call<PlayerIOChannel.NotificationsRefreshArgs, PlayerIOChannel.NotificationsRefreshOutput, PlayerIOError>(213, new PlayerIOChannel.NotificationsRefreshArgs { LastVersion = LastVersion }));
			}

			/// <summary>
			/// Marks the instance busy before sending and stores onSuccess for the success handler.
			/// onError is passed straight to the channel, so failures never reach Convert.
			/// </summary>
			public void CallAsync(Callback<T> onSuccess, Callback<PlayerIOError> onError) {
				if (inUse)
					throw new Exception("Caller already in use");
				inUse = true;
				this.onSuccess = onSuccess;
				PlayerIOChannel channel = Channel;
				int method = 213;
				PlayerIOChannel.NotificationsRefreshArgs args = new PlayerIOChannel.NotificationsRefreshArgs();
				args.LastVersion = LastVersion;
				channel.Call<PlayerIOChannel.NotificationsRefreshArgs, PlayerIOChannel.NotificationsRefreshOutput, PlayerIOError>(method, args, new Callback<PlayerIOChannel.NotificationsRefreshOutput>(success), onError);
			}

			/// <summary>
			/// Convert runs even when onSuccess is null. If Convert throws, onSuccess is not
			/// invoked.
			/// </summary>
			private void success(PlayerIOChannel.NotificationsRefreshOutput output) {
				T result = Convert(output);
				if (onSuccess != null)
					onSuccess.Invoke(result);
			}

			protected NotificationsRefreshCall() {
			}
		}

		/// <summary>
		/// Args sent with method number 216: LastVersion at tag 1 and a repeated tag 2 of full
		/// NotificationsEndpoint records, including their configuration and enabled flag.
		/// </summary>
		public class NotificationsRegisterEndpointsArgs : IProtoMessage
		{
			private object cachedSizeId;
			private int cachedSize;
			private string lastVersion;
			private List<PlayerIOChannel.NotificationsEndpoint> endpoints;

			public string LastVersion {
				get { return lastVersion; }
				set { lastVersion = value; }
			}
			public List<PlayerIOChannel.NotificationsEndpoint> Endpoints {
				get { return endpoints; }
				set { endpoints = value; }
			}

			/// <summary>
			/// With a null LastVersion and a null or empty Endpoints list, nothing is written and
			/// the message has zero length.
			/// </summary>
			public void Serialize(ProtoWriter writer, object sizeCacheId) {
				if (LastVersion != null) {
					writer.WriteTag(1, WireType.LengthDelimited);
					writer.WriteString(LastVersion);
				}
				if (Endpoints != null && Endpoints.Count > 0) {
					foreach (PlayerIOChannel.NotificationsEndpoint endpoint in Endpoints) {
						if (endpoint != null) {
							writer.WriteTag(2, WireType.LengthDelimited);
							writer.WriteMessage(endpoint, sizeCacheId);
						}
					}
				}
			}

			/// <summary>
			/// Endpoints are appended in wire order, so the list order matches what Serialize
			/// wrote, minus any null entries it dropped.
			/// </summary>
			public void Deserialize(ProtoReader reader) {
				int fieldNumber;
				WireType wireType;
				while (reader.ReadHeader(out fieldNumber, out wireType)) {
					switch (fieldNumber) {
					case 1:
						if (wireType != WireType.LengthDelimited)
							throw new ProtoErrors.UnexpectedWireTypeException(1, "LastVersion");
						LastVersion = reader.ReadString();
						break;
					case 2:
						if (wireType != WireType.LengthDelimited)
							throw new ProtoErrors.UnexpectedWireTypeException(2, "Endpoints");
						if (Endpoints == null)
							Endpoints = new List<PlayerIOChannel.NotificationsEndpoint>();
						Endpoints.Add(reader.ReadMessage<PlayerIOChannel.NotificationsEndpoint>(new PlayerIOChannel.NotificationsEndpoint()));
						break;
					default:
						reader.Skip(fieldNumber, wireType);
						break;
					}
				}
			}

			/// <summary>
			/// Nested sizes use the same token, so a later CalculateSize on the same endpoint with
			/// that token returns its cached value instead of recomputing.
			/// </summary>
			public int CalculateSize(object sizeCacheId) {
				if (cachedSizeId == sizeCacheId)
					return cachedSize;
				int size = 0;
				if (LastVersion != null)
					size += ProtoSizer.GetTagSize(1) + ProtoSizer.GetStringSize(LastVersion);
				if (Endpoints != null && Endpoints.Count > 0) {
					foreach (PlayerIOChannel.NotificationsEndpoint endpoint in Endpoints) {
						if (endpoint != null)
							size += ProtoSizer.GetTagSize(2) + ProtoSizer.GetMessageSize(endpoint, sizeCacheId);
					}
				}
				cachedSizeId = sizeCacheId;
				cachedSize = size;
				return size;
			}

			public NotificationsRegisterEndpointsArgs() {
			}
		}

		/// <summary>
		/// Response layout mirrors the args, with Version at tag 1 and the endpoint records at tag
		/// 2.
		/// </summary>
		public class NotificationsRegisterEndpointsOutput : IProtoMessage
		{
			private object cachedSizeId;
			private int cachedSize;
			private string version;
			private List<PlayerIOChannel.NotificationsEndpoint> endpoints;

			public string Version {
				get { return version; }
				set { version = value; }
			}
			public List<PlayerIOChannel.NotificationsEndpoint> Endpoints {
				get { return endpoints; }
				set { endpoints = value; }
			}

			public void Serialize(ProtoWriter writer, object sizeCacheId) {
				if (Version != null) {
					writer.WriteTag(1, WireType.LengthDelimited);
					writer.WriteString(Version);
				}
				if (Endpoints != null && Endpoints.Count > 0) {
					foreach (PlayerIOChannel.NotificationsEndpoint endpoint in Endpoints) {
						if (endpoint != null) {
							writer.WriteTag(2, WireType.LengthDelimited);
							writer.WriteMessage(endpoint, sizeCacheId);
						}
					}
				}
			}

			/// <summary>
			/// A response without tag 1 leaves Version null, and one without tag 2 leaves Endpoints
			/// null rather than empty.
			/// </summary>
			public void Deserialize(ProtoReader reader) {
				int fieldNumber;
				WireType wireType;
				while (reader.ReadHeader(out fieldNumber, out wireType)) {
					switch (fieldNumber) {
					case 1:
						if (wireType != WireType.LengthDelimited)
							throw new ProtoErrors.UnexpectedWireTypeException(1, "Version");
						Version = reader.ReadString();
						break;
					case 2:
						if (wireType != WireType.LengthDelimited)
							throw new ProtoErrors.UnexpectedWireTypeException(2, "Endpoints");
						if (Endpoints == null)
							Endpoints = new List<PlayerIOChannel.NotificationsEndpoint>();
						Endpoints.Add(reader.ReadMessage<PlayerIOChannel.NotificationsEndpoint>(new PlayerIOChannel.NotificationsEndpoint()));
						break;
					default:
						reader.Skip(fieldNumber, wireType);
						break;
					}
				}
			}

			/// <summary>
			/// A response with no version and no endpoints sizes to 0, which is then cached for
			/// this token like any other size.
			/// </summary>
			public int CalculateSize(object sizeCacheId) {
				if (cachedSizeId == sizeCacheId)
					return cachedSize;
				int size = 0;
				if (Version != null)
					size += ProtoSizer.GetTagSize(1) + ProtoSizer.GetStringSize(Version);
				if (Endpoints != null && Endpoints.Count > 0) {
					foreach (PlayerIOChannel.NotificationsEndpoint endpoint in Endpoints) {
						if (endpoint != null)
							size += ProtoSizer.GetTagSize(2) + ProtoSizer.GetMessageSize(endpoint, sizeCacheId);
					}
				}
				cachedSizeId = sizeCacheId;
				cachedSize = size;
				return size;
			}

			public NotificationsRegisterEndpointsOutput() {
			}
		}

		/// <summary>
		/// Same pattern as NotificationsRefreshCall: sends LastVersion and Endpoints with method
		/// number 216 and converts the output through Convert.
		/// </summary>
		public abstract class NotificationsRegisterEndpointsCall<T>
		{
			public PlayerIOChannel Channel;
			private bool inUse;
			private Callback<T> onSuccess;
			public string LastVersion;
			/// <summary>
			/// Assigned into the args by reference, so the args object holds this same list
			/// instance rather than a copy.
			/// </summary>
			public List<PlayerIOChannel.NotificationsEndpoint> Endpoints;

			public abstract T Convert(PlayerIOChannel.NotificationsRegisterEndpointsOutput output);

			public T Call() {
				return Convert(Channel.Call<PlayerIOChannel.NotificationsRegisterEndpointsArgs, PlayerIOChannel.NotificationsRegisterEndpointsOutput, PlayerIOError>(216, new PlayerIOChannel.NotificationsRegisterEndpointsArgs { LastVersion = LastVersion, Endpoints = Endpoints }));
			}

			/// <summary>
			/// Throws if CallAsync already ran on this instance, since inUse is set here and not
			/// cleared anywhere in this class.
			/// </summary>
			public void CallAsync(Callback<T> onSuccess, Callback<PlayerIOError> onError) {
				if (inUse)
					throw new Exception("Caller already in use");
				inUse = true;
				this.onSuccess = onSuccess;
				PlayerIOChannel channel = Channel;
				int method = 216;
				PlayerIOChannel.NotificationsRegisterEndpointsArgs args = new PlayerIOChannel.NotificationsRegisterEndpointsArgs();
				args.LastVersion = LastVersion;
				args.Endpoints = Endpoints;
				channel.Call<PlayerIOChannel.NotificationsRegisterEndpointsArgs, PlayerIOChannel.NotificationsRegisterEndpointsOutput, PlayerIOError>(method, args, new Callback<PlayerIOChannel.NotificationsRegisterEndpointsOutput>(success), onError);
			}

			/// <summary>
			/// The output reaches the caller only through Convert. Its Version and Endpoints are
			/// not stored on this instance.
			/// </summary>
			private void success(PlayerIOChannel.NotificationsRegisterEndpointsOutput output) {
				T result = Convert(output);
				if (onSuccess != null)
					onSuccess.Invoke(result);
			}

			protected NotificationsRegisterEndpointsCall() {
			}
		}

		/// <summary>
		/// Args sent with method number 219: a single repeated field 1 of notifications, with
		/// nothing else on the wire.
		/// </summary>
		public class NotificationsSendArgs : IProtoMessage
		{
			private object cachedSizeId;
			private int cachedSize;
			private List<PlayerIOChannel.NotificationsNotification> notifications;

			public List<PlayerIOChannel.NotificationsNotification> Notifications {
				get { return notifications; }
				set { notifications = value; }
			}

			public void Serialize(ProtoWriter writer, object sizeCacheId) {
				if (Notifications != null && Notifications.Count > 0) {
					foreach (PlayerIOChannel.NotificationsNotification notification in Notifications) {
						if (notification != null) {
							writer.WriteTag(1, WireType.LengthDelimited);
							writer.WriteMessage(notification, sizeCacheId);
						}
					}
				}
			}

			/// <summary>
			/// Uses an if instead of a switch because tag 1 is the only known field. Every other
			/// tag is skipped.
			/// </summary>
			public void Deserialize(ProtoReader reader) {
				int fieldNumber;
				WireType wireType;
				while (reader.ReadHeader(out fieldNumber, out wireType)) {
					if (fieldNumber == 1) {
						if (wireType != WireType.LengthDelimited)
							throw new ProtoErrors.UnexpectedWireTypeException(1, "Notifications");
						if (Notifications == null)
							Notifications = new List<PlayerIOChannel.NotificationsNotification>();
						Notifications.Add(reader.ReadMessage<PlayerIOChannel.NotificationsNotification>(new PlayerIOChannel.NotificationsNotification()));
					} else {
						reader.Skip(fieldNumber, wireType);
					}
				}
			}

			public int CalculateSize(object sizeCacheId) {
				if (cachedSizeId == sizeCacheId)
					return cachedSize;
				int size = 0;
				if (Notifications != null && Notifications.Count > 0) {
					foreach (PlayerIOChannel.NotificationsNotification notification in Notifications) {
						if (notification != null)
							size += ProtoSizer.GetTagSize(1) + ProtoSizer.GetMessageSize(notification, sizeCacheId);
					}
				}
				cachedSizeId = sizeCacheId;
				cachedSize = size;
				return size;
			}

			public NotificationsSendArgs() {
			}
		}

		/// <summary>
		/// One notification: Recipient and EndpointType strings, plus two repeated payload fields,
		/// KeyValueData entries at tag 3 and DataObject entries at tag 4.
		/// </summary>
		public class NotificationsNotification : IProtoMessage
		{
			private object cachedSizeId;
			private int cachedSize;
			private string recipient;
			private string endpointType;
			private List<PlayerIOChannel.KeyValueData> oldKeyValueData;
			private List<PlayerIOChannel.DataObject> data;

			public string Recipient {
				get { return recipient; }
				set { recipient = value; }
			}
			public string EndpointType {
				get { return endpointType; }
				set { endpointType = value; }
			}
			public List<PlayerIOChannel.KeyValueData> OldKeyValueData {
				get { return oldKeyValueData; }
				set { oldKeyValueData = value; }
			}
			public List<PlayerIOChannel.DataObject> Data {
				get { return data; }
				set { data = value; }
			}

			/// <summary>
			/// Tags 3 and 4 are written as two separate runs, so every KeyValueData entry precedes
			/// every DataObject entry. Deserialize also accepts them interleaved, since its switch
			/// handles each tag independently.
			/// </summary>
			public void Serialize(ProtoWriter writer, object sizeCacheId) {
				if (Recipient != null) {
					writer.WriteTag(1, WireType.LengthDelimited);
					writer.WriteString(Recipient);
				}
				if (EndpointType != null) {
					writer.WriteTag(2, WireType.LengthDelimited);
					writer.WriteString(EndpointType);
				}
				if (OldKeyValueData != null && OldKeyValueData.Count > 0) {
					foreach (PlayerIOChannel.KeyValueData item in OldKeyValueData) {
						if (item != null) {
							writer.WriteTag(3, WireType.LengthDelimited);
							writer.WriteMessage(item, sizeCacheId);
						}
					}
				}
				if (Data != null && Data.Count > 0) {
					foreach (PlayerIOChannel.DataObject item in Data) {
						if (item != null) {
							writer.WriteTag(4, WireType.LengthDelimited);
							writer.WriteMessage(item, sizeCacheId);
						}
					}
				}
			}

			public void Deserialize(ProtoReader reader) {
				int fieldNumber;
				WireType wireType;
				while (reader.ReadHeader(out fieldNumber, out wireType)) {
					switch (fieldNumber) {
					case 1:
						if (wireType != WireType.LengthDelimited)
							throw new ProtoErrors.UnexpectedWireTypeException(1, "Recipient");
						Recipient = reader.ReadString();
						break;
					case 2:
						if (wireType != WireType.LengthDelimited)
							throw new ProtoErrors.UnexpectedWireTypeException(2, "EndpointType");
						EndpointType = reader.ReadString();
						break;
					case 3:
						if (wireType != WireType.LengthDelimited)
							throw new ProtoErrors.UnexpectedWireTypeException(3, "OldKeyValueData");
						if (OldKeyValueData == null)
							OldKeyValueData = new List<PlayerIOChannel.KeyValueData>();
						OldKeyValueData.Add(reader.ReadMessage<PlayerIOChannel.KeyValueData>(new PlayerIOChannel.KeyValueData()));
						break;
					case 4:
						if (wireType != WireType.LengthDelimited)
							throw new ProtoErrors.UnexpectedWireTypeException(4, "Data");
						if (Data == null)
							Data = new List<PlayerIOChannel.DataObject>();
						Data.Add(reader.ReadMessage<PlayerIOChannel.DataObject>(new PlayerIOChannel.DataObject()));
						break;
					default:
						reader.Skip(fieldNumber, wireType);
						break;
					}
				}
			}

			/// <summary>
			/// Example: with both strings null, one KeyValueData and two DataObject items, the size
			/// is three tag sizes plus the three nested message sizes.
			/// </summary>
			public int CalculateSize(object sizeCacheId) {
				if (cachedSizeId == sizeCacheId)
					return cachedSize;
				int size = 0;
				if (Recipient != null)
					size += ProtoSizer.GetTagSize(1) + ProtoSizer.GetStringSize(Recipient);
				if (EndpointType != null)
					size += ProtoSizer.GetTagSize(2) + ProtoSizer.GetStringSize(EndpointType);
				if (OldKeyValueData != null && OldKeyValueData.Count > 0) {
					foreach (PlayerIOChannel.KeyValueData item in OldKeyValueData) {
						if (item != null)
							size += ProtoSizer.GetTagSize(3) + ProtoSizer.GetMessageSize(item, sizeCacheId);
					}
				}
				if (Data != null && Data.Count > 0) {
					foreach (PlayerIOChannel.DataObject item in Data) {
						if (item != null)
							size += ProtoSizer.GetTagSize(4) + ProtoSizer.GetMessageSize(item, sizeCacheId);
					}
				}
				cachedSizeId = sizeCacheId;
				cachedSize = size;
				return size;
			}

			public NotificationsNotification() {
			}
		}

		/// <summary>
		/// Empty response: Serialize writes nothing, Deserialize skips every field, and
		/// CalculateSize yields 0.
		/// </summary>
		public class NotificationsSendOutput : IProtoMessage
		{
			private object cachedSizeId;
			private int cachedSize;

			public void Serialize(ProtoWriter writer, object sizeCacheId) {
			}

			/// <summary>
			/// Still consumes every header, so the reader moves past any fields a response might
			/// carry.
			/// </summary>
			public void Deserialize(ProtoReader reader) {
				int fieldNumber;
				WireType wireType;
				while (reader.ReadHeader(out fieldNumber, out wireType)) {
					reader.Skip(fieldNumber, wireType);
				}
			}

			public int CalculateSize(object sizeCacheId) {
				if (cachedSizeId == sizeCacheId)
					return cachedSize;
				int size = 0;
				cachedSizeId = sizeCacheId;
				cachedSize = size;
				return size;
			}

			public NotificationsSendOutput() {
			}
		}

		/// <summary>
		/// Not generic and has no Convert. Success only signals completion, and the output object
		/// is discarded.
		/// </summary>
		public class NotificationsSendCall
		{
			public PlayerIOChannel Channel;
			private bool inUse;
			private Callback onSuccess;
			/// <summary>
			/// Assigned into the args by reference, so the request uses this same list instance.
			/// </summary>
			public List<PlayerIOChannel.NotificationsNotification> Notifications;

			/// <summary>
			/// Sends method number 219 and returns nothing. It does not check or set inUse.
			/// </summary>
			public void Call() {
				Channel.Call<PlayerIOChannel.NotificationsSendArgs, PlayerIOChannel.NotificationsSendOutput, PlayerIOError>(219, new PlayerIOChannel.NotificationsSendArgs { Notifications = this.Notifications });
			}

			/// <summary>
			/// Only one asynchronous call per instance: inUse is set here and never reset in this
			/// class.
			/// </summary>
			public void CallAsync(Callback onSuccess, Callback<PlayerIOError> onError) {
				if (inUse)
					throw new Exception("Caller already in use");
				inUse = true;
				this.onSuccess = onSuccess;
				PlayerIOChannel channel = Channel;
				int method = 219;
				PlayerIOChannel.NotificationsSendArgs args = new PlayerIOChannel.NotificationsSendArgs();
				args.Notifications = this.Notifications;
				channel.Call<PlayerIOChannel.NotificationsSendArgs, PlayerIOChannel.NotificationsSendOutput, PlayerIOError>(method, args, new Callback<PlayerIOChannel.NotificationsSendOutput>(success), onError);
			}

			/// <summary>
			/// onSuccess takes no arguments. When it is null, completion goes unreported and only
			/// errors reach the caller through onError.
			/// </summary>
			private void success(PlayerIOChannel.NotificationsSendOutput output) {
				if (onSuccess != null)
					onSuccess.Invoke();
			}

			public NotificationsSendCall() {
			}
		}

		/// <summary>
		/// Args sent with method number 222: LastVersion at tag 1, endpoints identified only by
		/// type and identifier at tag 2, and the Enabled flag at tag 3.
		/// </summary>
		public class NotificationsToggleEndpointsArgs : IProtoMessage
		{
			private object cachedSizeId;
			private int cachedSize;
			private string lastVersion;
			private List<PlayerIOChannel.NotificationsEndpointId> endpoints;
			private bool enabled;

			public string LastVersion {
				get { return lastVersion; }
				set { lastVersion = value; }
			}
			public List<PlayerIOChannel.NotificationsEndpointId> Endpoints {
				get { return endpoints; }
				set { endpoints = value; }
			}
			public bool Enabled {
				get { return enabled; }
				set { enabled = value; }
			}

			public void Serialize(ProtoWriter writer, object sizeCacheId) {
				if (LastVersion != null) {
					writer.WriteTag(1, WireType.LengthDelimited);
					writer.WriteString(LastVersion);
				}
				if (Endpoints != null && Endpoints.Count > 0) {
					foreach (PlayerIOChannel.NotificationsEndpointId endpoint in Endpoints) {
						if (endpoint != null) {
							writer.WriteTag(2, WireType.LengthDelimited);
							writer.WriteMessage(endpoint, sizeCacheId);
						}
					}
				}
				// False is never written, so a request with Enabled false carries no tag 3, and
				// reading it back with Deserialize leaves Enabled false.
				if (Enabled) {
					writer.WriteTag(3, WireType.Varint);
					writer.WriteBool(Enabled);
				}
			}

			/// <summary>
			/// Same reading rules as the other messages: strings and the flag take the last value
			/// seen, endpoint ids are appended, and unknown tags are skipped.
			/// </summary>
			public void Deserialize(ProtoReader reader) {
				int fieldNumber;
				WireType wireType;
				while (reader.ReadHeader(out fieldNumber, out wireType)) {
					switch (fieldNumber) {
					case 1:
						if (wireType != WireType.LengthDelimited)
							throw new ProtoErrors.UnexpectedWireTypeException(1, "LastVersion");
						LastVersion = reader.ReadString();
						break;
					case 2:
						if (wireType != WireType.LengthDelimited)
							throw new ProtoErrors.UnexpectedWireTypeException(2, "Endpoints");
						if (Endpoints == null)
							Endpoints = new List<PlayerIOChannel.NotificationsEndpointId>();
						Endpoints.Add(reader.ReadMessage<PlayerIOChannel.NotificationsEndpointId>(new PlayerIOChannel.NotificationsEndpointId()));
						break;
					case 3:
						if (wireType != WireType.Varint)
							throw new ProtoErrors.UnexpectedWireTypeException(3, "Enabled");
						Enabled = reader.ReadBool();
						break;
					default:
						reader.Skip(fieldNumber, wireType);
						break;
					}
				}
			}

			public int CalculateSize(object sizeCacheId) {
				if (cachedSizeId == sizeCacheId)
					return cachedSize;
				int size = 0;
				if (LastVersion != null)
					size += ProtoSizer.GetTagSize(1) + ProtoSizer.GetStringSize(LastVersion);
				if (Endpoints != null && Endpoints.Count > 0) {
					foreach (PlayerIOChannel.NotificationsEndpointId endpoint in Endpoints) {
						if (endpoint != null)
							size += ProtoSizer.GetTagSize(2) + ProtoSizer.GetMessageSize(endpoint, sizeCacheId);
					}
				}
				if (Enabled)
					size += ProtoSizer.GetTagSize(3) + ProtoSizer.GetBoolSize(Enabled);
				cachedSizeId = sizeCacheId;
				cachedSize = size;
				return size;
			}

			public NotificationsToggleEndpointsArgs() {
			}
		}

		/// <summary>
		/// Identifies an endpoint by its Type and Identifier alone, without the configuration or
		/// enabled state that NotificationsEndpoint carries. It is used where only identity is
		/// needed, as in NotificationsToggleEndpointsArgs.
		/// </summary>
		public class NotificationsEndpointId : IProtoMessage
		{
			private object cachedSizeId;
			private int cachedSize;
			private string type;
			private string identifier;

			public string Type {
				get { return type; }
				set { type = value; }
			}
			public string Identifier {
				get { return identifier; }
				set { identifier = value; }
			}

			public void Serialize(ProtoWriter writer, object sizeCacheId) {
				if (Type != null) {
					writer.WriteTag(1, WireType.LengthDelimited);
					writer.WriteString(Type);
				}
				if (Identifier != null) {
					writer.WriteTag(2, WireType.LengthDelimited);
					writer.WriteString(Identifier);
				}
			}

			public void Deserialize(ProtoReader reader) {
				int fieldNumber;
				WireType wireType;
				while (reader.ReadHeader(out fieldNumber, out wireType)) {
					switch (fieldNumber) {
					case 1:
						if (wireType != WireType.LengthDelimited)
							throw new ProtoErrors.UnexpectedWireTypeException(1, "Type");
						Type = reader.ReadString();
						break;
					case 2:
						if (wireType != WireType.LengthDelimited)
							throw new ProtoErrors.UnexpectedWireTypeException(2, "Identifier");
						Identifier = reader.ReadString();
						break;
					default:
						reader.Skip(fieldNumber, wireType);
						break;
					}
				}
			}

			/// <summary>
			/// The sum is 0 when both strings are null; each non-null string adds one tag size plus
			/// its string size.
			/// </summary>
			public int CalculateSize(object sizeCacheId) {
				if (cachedSizeId == sizeCacheId)
					return cachedSize;
				int size = 0;
				if (Type != null)
					size += ProtoSizer.GetTagSize(1) + ProtoSizer.GetStringSize(Type);
				if (Identifier != null)
					size += ProtoSizer.GetTagSize(2) + ProtoSizer.GetStringSize(Identifier);
				cachedSizeId = sizeCacheId;
				cachedSize = size;
				return size;
			}

			public NotificationsEndpointId() {
			}
		}

		/// <summary>
		/// Same shape as NotificationsRegisterEndpointsOutput: a Version string and full endpoint
		/// records at tags 1 and 2.
		/// </summary>
		public class NotificationsToggleEndpointsOutput : IProtoMessage
		{
			private object cachedSizeId;
			private int cachedSize;
			private string version;
			private List<PlayerIOChannel.NotificationsEndpoint> endpoints;

			public string Version {
				get { return version; }
				set { version = value; }
			}
			public List<PlayerIOChannel.NotificationsEndpoint> Endpoints {
				get { return endpoints; }
				set { endpoints = value; }
			}

			public void Serialize(ProtoWriter writer, object sizeCacheId) {
				if (Version != null) {
					writer.WriteTag(1, WireType.LengthDelimited);
					writer.WriteString(Version);
				}
				if (Endpoints != null && Endpoints.Count > 0) {
					foreach (PlayerIOChannel.NotificationsEndpoint endpoint in Endpoints) {
						if (endpoint != null) {
							writer.WriteTag(2, WireType.LengthDelimited);
							writer.WriteMessage(endpoint, sizeCacheId);
						}
					}
				}
			}

			public void Deserialize(ProtoReader reader) {
				int fieldNumber;
				WireType wireType;
				while (reader.ReadHeader(out fieldNumber, out wireType)) {
					switch (fieldNumber) {
					case 1:
						if (wireType != WireType.LengthDelimited)
							throw new ProtoErrors.UnexpectedWireTypeException(1, "Version");
						Version = reader.ReadString();
						break;
					case 2:
						if (wireType != WireType.LengthDelimited)
							throw new ProtoErrors.UnexpectedWireTypeException(2, "Endpoints");
						if (Endpoints == null)
							Endpoints = new List<PlayerIOChannel.NotificationsEndpoint>();
						Endpoints.Add(reader.ReadMessage<PlayerIOChannel.NotificationsEndpoint>(new PlayerIOChannel.NotificationsEndpoint()));
						break;
					default:
						reader.Skip(fieldNumber, wireType);
						break;
					}
				}
			}

			public int CalculateSize(object sizeCacheId) {
				if (cachedSizeId == sizeCacheId)
					return cachedSize;
				int size = 0;
				if (Version != null)
					size += ProtoSizer.GetTagSize(1) + ProtoSizer.GetStringSize(Version);
				if (Endpoints != null && Endpoints.Count > 0) {
					foreach (PlayerIOChannel.NotificationsEndpoint endpoint in Endpoints) {
						if (endpoint != null)
							size += ProtoSizer.GetTagSize(2) + ProtoSizer.GetMessageSize(endpoint, sizeCacheId);
					}
				}
				cachedSizeId = sizeCacheId;
				cachedSize = size;
				return size;
			}

			public NotificationsToggleEndpointsOutput() {
			}
		}

		public abstract partial class NotificationsToggleEndpointsCall<T>
		{
			/// <summary>
			/// Channel, LastVersion, Endpoints and Enabled are read only when Call or CallAsync
			/// builds the args, so they must be set before calling.
			/// </summary>
			public PlayerIOChannel Channel;
			/// <summary>
			/// Checked and set by CallAsync, so a second asynchronous call on the same instance
			/// throws while it is set.
			/// </summary>
			private bool inUse;
			private Callback<T> onSuccess;
			public string LastVersion;
			public List<PlayerIOChannel.NotificationsEndpointId> Endpoints;
			public bool Enabled;

			public abstract T Convert(PlayerIOChannel.NotificationsToggleEndpointsOutput output);

			/// <summary>
			/// Sends method number 222 with all three fields copied into a new args object, and
			/// returns the converted output.
			/// </summary>
			public T Call() {
				return Convert(Channel.Call<PlayerIOChannel.NotificationsToggleEndpointsArgs, PlayerIOChannel.NotificationsToggleEndpointsOutput, PlayerIOError>(222, new PlayerIOChannel.NotificationsToggleEndpointsArgs { LastVersion = LastVersion, Endpoints = Endpoints, Enabled = Enabled }));
			}

			/// <summary>
			/// Stores onSuccess before sending and hands the channel success as the output
			/// callback. onError goes straight to the channel.
			/// </summary>
			public void CallAsync(Callback<T> onSuccess, Callback<PlayerIOError> onError) {
				if (inUse)
					throw new Exception("Caller already in use");
				inUse = true;
				this.onSuccess = onSuccess;
				PlayerIOChannel channel = Channel;
				int method = 222;
				PlayerIOChannel.NotificationsToggleEndpointsArgs args = new PlayerIOChannel.NotificationsToggleEndpointsArgs();
				args.LastVersion = LastVersion;
				args.Endpoints = Endpoints;
				args.Enabled = Enabled;
				channel.Call<PlayerIOChannel.NotificationsToggleEndpointsArgs, PlayerIOChannel.NotificationsToggleEndpointsOutput, PlayerIOError>(method, args, new Callback<PlayerIOChannel.NotificationsToggleEndpointsOutput>(success), onError);
			}
		}
	}
}
