using UnityEngine;
using System.Collections.Generic;

namespace PlayerIOClient.Internal {
	public abstract partial class ApiChannelBase {
		public partial class identifier195 : IProtobufMessage {
			/// <summary>
			/// Serializes the fields on this instance to the buffer.
			/// </summary>
			/// <param name="sizeCacheId">
			/// A <see cref="System.Object"/>
			/// </param>
			public void Serialize(identifier1022 writer, object sizeCacheId) {
				// Field Id
				if(identifier196 != null) {
					writer.WriteTag(1, WireType.LengthDelimited);
					
					writer.WriteString(identifier196);
				}
				
				// Field RoomType
				if(identifier197 != null) {
					writer.WriteTag(2, WireType.LengthDelimited);
					
					writer.WriteString(identifier197);
				}
				
				// Field OnlineUsers
				if(identifier198 != 0) {
					// A zero count is not written at all, so a reader cannot tell zero apart from
					// absent, and both decode as the default 0.
					writer.WriteTag(3, WireType.Varint);
					
					writer.WriteInt32(identifier198);
				}
				
				// Each non-null list entry is written as its own field 4 record. Null entries are
				// skipped here and also in CalculateSize, which keeps the computed size equal to
				// the bytes written.
				if(identifier199 != null && identifier199.Count > 0) {
					foreach(ApiChannelBase.identifier116 e in identifier199) {
						if(e != null) {
							writer.WriteTag(4, WireType.LengthDelimited);
								
							writer.WriteMessage(e, sizeCacheId);
						}
					}
				}
			}
			
			/// <summary>
			/// Deserializes fields from the buffer into this instance.
			/// </summary>
			/// <param name="reader">
			/// A <see cref="identifier1020"/>
			/// </param>
			public void Deserialize(identifier1020 reader) {
				int fieldNumber;
				WireType wireType;
				while(reader.ReadHeader(out fieldNumber, out wireType)) {
					switch(fieldNumber) {
					case 1:
						if(wireType == WireType.LengthDelimited) {
							 identifier196 = reader.ReadString();

						} else {
							throw new ProtobufException.InvalidProtobufStream(1, "Id");
						}
						break;
						
					case 2:
						if(wireType == WireType.LengthDelimited) {
							 identifier197 = reader.ReadString();

						} else {
							throw new ProtobufException.InvalidProtobufStream(2, "RoomType");
						}
						break;
						
					case 3:
						if(wireType == WireType.Varint) {
							identifier198 = reader.ReadInt32();

						} else {
							throw new ProtobufException.InvalidProtobufStream(3, "OnlineUsers");
						}
						break;
						
					case 4:
						if(wireType == WireType.LengthDelimited) {
							// Repeated field 4 records are appended to one list that is created on
							// the first record. If this instance is deserialized again, the
							// records are added to the existing list rather than replacing it.
							if(identifier199 == null) {
								identifier199 = new List<ApiChannelBase.identifier116>();
							}
							
							identifier199.Add(reader.ReadMessage<ApiChannelBase.identifier116>(new ApiChannelBase.identifier116()));

						} else {
							throw new ProtobufException.InvalidProtobufStream(4, "RoomData");
						}
						break;

					// Unknown field numbers are skipped, so newer senders can add fields without
					// breaking this reader. A known field number arriving with the wrong wire type
					// throws instead.
					default:
						reader.Skip(fieldNumber, wireType);
						break;
					}
				}
			}
			
			/// <summary>
			/// Calculates the size of this instance
			/// </summary>
			/// <param name="sizeCacheId">
			/// A <see cref="System.Object"/>
			/// </param>
			/// <returns>
			/// A <see cref="System.Int32"/>
			/// </returns>
			public int CalculateSize(object sizeCacheId){
			
				// The size is cached per sizeCacheId object and compared by reference. Any field
				// change made after a size was computed under the same id is not seen, so set all
				// fields before sizing and writing with that id.
				if(cachedSizeId == sizeCacheId) {
					return cachedSize;
				}
				
				int totalSize = 0;
				// Field Id
				if(identifier196 != null) {
					totalSize += identifier1021.GetTagSize(1) + identifier1021.GetStringSize(identifier196);
				}
				
				// Field RoomType
				if(identifier197 != null) {
					totalSize += identifier1021.GetTagSize(2) + identifier1021.GetStringSize(identifier197);
				}
				
				// Field OnlineUsers
				if(identifier198 != 0) {
					totalSize += identifier1021.GetTagSize(3) + identifier1021.GetInt32Size(identifier198);
				}
				 
				if(identifier199 != null && identifier199.Count > 0) {
					foreach(ApiChannelBase.identifier116 e in identifier199) {
						if(e != null) {
							// Nested message sizes reuse the same sizeCacheId, so each child
							// caches its size under it as well. Serialize must pass that same id
							// so the length prefixes match.
							totalSize += identifier1021.GetTagSize(4) + identifier1021.GetMessageSize(e, sizeCacheId);
						}
					}
				}
				
				cachedSizeId = sizeCacheId;
				cachedSize = totalSize;
				return totalSize;
			}
		}
		/// <summary>
		/// Base for a search request whose reply is turned into T by Convert. Call blocks and
		/// returns T, while CallAsync sends the same request once and hands the converted reply to
		/// the stored callback.
		/// </summary>
		public abstract class identifier200<T> {
			public ApiChannelBase Channel;

			private bool inUse;

			private Callback<T> onSuccess;

			public string RoomType;
			public Dictionary<string, string> SearchCriteria;
			public int ResultLimit;
			public int ResultOffset;
			public bool OnlyDevRooms;

			/// <summary>
			/// Converts the output message to T.
			/// </summary>
			/// <param name="output">
			/// A <see cref="ApiChannelBase.identifier193"/>
			/// </param>
			/// <returns>
			/// A <see cref="T"/>
			/// </returns>
			public abstract T Convert(ApiChannelBase.identifier193 output);
			
			/// <summary>
			/// Function Execute (Blocking)
			/// </summary>
			/// <exception cref="System.Exception">
			/// PlayerIO and serialization related exceptions.
			/// </exception>
			/// <seealso cref="PlayerIOError"/>
			public T Call() {
				// The request message is built from the public fields at the moment of the call,
				// so changing them afterwards has no effect on a request already sent. Message id
				// 30 must match the service's search operation.
				return Convert(Channel.Call<ApiChannelBase.identifier187, ApiChannelBase.identifier193, PlayerIOError>(30,
					new ApiChannelBase.identifier187 {
						identifier188 = RoomType,
						identifier189 = WireConversion.Convert(SearchCriteria),
						identifier190 = ResultLimit,
						identifier191 = ResultOffset,
						identifier192 = OnlyDevRooms
					}));
			}
		
			/// <summary>
			/// Function Execute (Asynchronous)
			/// </summary>
			/// <param name="onSuccess">
			/// Called when a response arrives with output
			/// </param>
			/// <param name="onError">
			/// Called when a error response arrives
			/// </param>
			/// <exception cref="System.Exception">
			/// When object is already in use. PlayerIO and serialization related exceptions.
			/// </exception>
			/// <seealso cref="PlayerIOError"/>
			public void CallAsync(Callback<T> onSuccess, Callback<PlayerIOError> onError) {
				
				// inUse is set here and never cleared anywhere in this class, so each instance
				// accepts only one CallAsync. A second call throws even after the first reply has
				// arrived, so make a fresh instance per asynchronous request.
				if(!inUse) {
					inUse = true;
					// The callback is stored before the request goes out, so it is already in
					// place if the channel answers at once.
					this.onSuccess = onSuccess;
					Channel.Call<ApiChannelBase.identifier187, ApiChannelBase.identifier193, PlayerIOError>(30, 
						new ApiChannelBase.identifier187 {
							identifier188 = RoomType,
							identifier189 = WireConversion.Convert(SearchCriteria),
							identifier190 = ResultLimit,
							identifier191 = ResultOffset,
							identifier192 = OnlyDevRooms
						}, new Callback<ApiChannelBase.identifier193>(success), onError);
				} else {
					throw new System.Exception("Caller already in use");
				}
			}
			
			private void success(ApiChannelBase.identifier193 output) {
				// Convert runs even when no success callback was given, so any exception it throws
				// still reaches the caller of this handler.
				T cv = Convert(output);
				if(onSuccess != null) {
					onSuccess.Invoke(cv);
				}
			}
		}
		/// <summary>
		/// Request message for a room update. It carries a string id, an integer count and a flag
		/// as fields 1 to 3.
		/// </summary>
		public class identifier201 : IProtobufMessage {
			private object cachedSizeId;

			private int cachedSize;

			private string extendedRoomId;
			private int newPlayerCount;
			private bool closed;
			public string identifier202 {
				get {
					return extendedRoomId;
				}
				set {
					extendedRoomId = value;
				}
			}
			public int identifier203 {
				get {
					return newPlayerCount;
				}
				set {
					newPlayerCount = value;
				}
			}
			public bool identifier204 {
				get {
					return closed;
				}
				set {
					closed = value;
				}
			}
			/// <summary>
			/// Serializes the fields on this instance to the buffer.
			/// </summary>
			/// <param name="sizeCacheId">
			/// A <see cref="System.Object"/>
			/// </param>
			public void Serialize(identifier1022 writer, object sizeCacheId) {
				// Field ExtendedRoomId
				if(identifier202 != null) {
					writer.WriteTag(1, WireType.LengthDelimited);
					
					writer.WriteString(identifier202);
				}
				
				// Field NewPlayerCount
				if(identifier203 != 0) {
					writer.WriteTag(2, WireType.Varint);
					
					writer.WriteInt32(identifier203);
				}
				
				// Field Closed
				if(identifier204) {
					writer.WriteTag(3, WireType.Varint);
					
					writer.WriteBool(identifier204);
				}
			}
			
			/// <summary>
			/// Deserializes fields from the buffer into this instance.
			/// </summary>
			/// <param name="reader">
			/// A <see cref="identifier1020"/>
			/// </param>
			public void Deserialize(identifier1020 reader) {
				int fieldNumber;
				WireType wireType;
				while(reader.ReadHeader(out fieldNumber, out wireType)) {
					switch(fieldNumber) {
					case 1:
						if(wireType == WireType.LengthDelimited) {
							 identifier202 = reader.ReadString();

						} else {
							throw new ProtobufException.InvalidProtobufStream(1, "ExtendedRoomId");
						}
						break;
						
					case 2:
						if(wireType == WireType.Varint) {
							identifier203 = reader.ReadInt32();

						} else {
							throw new ProtobufException.InvalidProtobufStream(2, "NewPlayerCount");
						}
						break;
						
					case 3:
						if(wireType == WireType.Varint) {
							identifier204 = reader.ReadBool();

						} else {
							throw new ProtobufException.InvalidProtobufStream(3, "Closed");
						}
						break;

					default:
						reader.Skip(fieldNumber, wireType);
						break;
					}
				}
			}
			
			/// <summary>
			/// Calculates the size of this instance
			/// </summary>
			/// <param name="sizeCacheId">
			/// A <see cref="System.Object"/>
			/// </param>
			/// <returns>
			/// A <see cref="System.Int32"/>
			/// </returns>
			public int CalculateSize(object sizeCacheId){
			
				if(cachedSizeId == sizeCacheId) {
					return cachedSize;
				}
				
				int totalSize = 0;
				// Field ExtendedRoomId
				if(identifier202 != null) {
					totalSize += identifier1021.GetTagSize(1) + identifier1021.GetStringSize(identifier202);
				}
				
				// Field NewPlayerCount
				if(identifier203 != 0) {
					totalSize += identifier1021.GetTagSize(2) + identifier1021.GetInt32Size(identifier203);
				}
				
				// Field Closed
				if(identifier204) {
					totalSize += identifier1021.GetTagSize(3) + identifier1021.GetBoolSize(identifier204);
				}
				 
				cachedSizeId = sizeCacheId;
				cachedSize = totalSize;
				return totalSize;
			}
		}
		/// <summary>
		/// Reply with no fields. Deserialize only skips whatever fields it receives, and its size
		/// is always 0.
		/// </summary>
		public class identifier205 : IProtobufMessage {
			private object cachedSizeId;

			private int cachedSize;

			/// <summary>
			/// Serializes the fields on this instance to the buffer.
			/// </summary>
			/// <param name="sizeCacheId">
			/// A <see cref="System.Object"/>
			/// </param>
			public void Serialize(identifier1022 writer, object sizeCacheId) 
			{
			}
			
			/// <summary>
			/// Deserializes fields from the buffer into this instance.
			/// </summary>
			/// <param name="reader">
			/// A <see cref="identifier1020"/>
			/// </param>
			public void Deserialize(identifier1020 reader) {
				int fieldNumber;
				WireType wireType;
				while(reader.ReadHeader(out fieldNumber, out wireType)) {
					switch(fieldNumber) {

					default:
						reader.Skip(fieldNumber, wireType);
						break;
					}
				}
			}
			
			/// <summary>
			/// Calculates the size of this instance
			/// </summary>
			/// <param name="sizeCacheId">
			/// A <see cref="System.Object"/>
			/// </param>
			/// <returns>
			/// A <see cref="System.Int32"/>
			/// </returns>
			public int CalculateSize(object sizeCacheId){
			
				if(cachedSizeId == sizeCacheId) {
					return cachedSize;
				}
				
				int totalSize = 0;
				 
				cachedSizeId = sizeCacheId;
				cachedSize = totalSize;
				return totalSize;
			}
		}
		/// <summary>
		/// Sends the room update as message id 40. The reply carries no data, so success only
		/// signals that the request completed.
		/// </summary>
		public class identifier206 {
			public ApiChannelBase Channel;

			private bool inUse;

			private Callback onSuccess;

			public string ExtendedRoomId;
			public int NewPlayerCount;
			public bool Closed;

			/// <summary>
			/// Function Execute (Blocking)
			/// </summary>
			/// <exception cref="System.Exception">
			/// PlayerIO and serialization related exceptions.
			/// </exception>
			/// <seealso cref="PlayerIOError"/>
			public void Call() {
				 Channel.Call<ApiChannelBase.identifier201, ApiChannelBase.identifier205, PlayerIOError>(40,
					new ApiChannelBase.identifier201 {
						identifier202 = ExtendedRoomId,
						identifier203 = NewPlayerCount,
						identifier204 = Closed
					});
			}
		
			/// <summary>
			/// Function Execute (Asynchronous)
			/// </summary>
			/// <param name="onSuccess">
			/// Called when a response arrives with output
			/// </param>
			/// <param name="onError">
			/// Called when a error response arrives
			/// </param>
			/// <exception cref="System.Exception">
			/// When object is already in use. PlayerIO and serialization related exceptions.
			/// </exception>
			/// <seealso cref="PlayerIOError"/>
			public void CallAsync(Callback onSuccess, Callback<PlayerIOError> onError) {
				
				// This has the same single-use rule as identifier200: inUse is never reset, so a
				// second CallAsync on this instance throws.
				if(!inUse) {
					inUse = true;
					this.onSuccess = onSuccess;
					Channel.Call<ApiChannelBase.identifier201, ApiChannelBase.identifier205, PlayerIOError>(40, 
						new ApiChannelBase.identifier201 {
							identifier202 = ExtendedRoomId,
							identifier203 = NewPlayerCount,
							identifier204 = Closed
						}, new Callback<ApiChannelBase.identifier205>(success), onError);
				} else {
					throw new System.Exception("Caller already in use");
				}
			}
			
			private void success(ApiChannelBase.identifier205 output) {
				if(onSuccess != null) {
					onSuccess.Invoke();
				}
			}
		}
		/// <summary>
		/// Error report message. It holds four optional strings as fields 1 to 4, plus repeated
		/// field 5 entries built from a string dictionary.
		/// </summary>
		public class identifier207 : IProtobufMessage {
			private object cachedSizeId;

			private int cachedSize;

			private string source;
			private string error;
			private string details;
			private string stacktrace;
			private List<ApiChannelBase.identifier116> extraData;
			public string identifier208 {
				get {
					return source;
				}
				set {
					source = value;
				}
			}
			public string identifier209 {
				get {
					return error;
				}
				set {
					error = value;
				}
			}
			public string identifier210 {
				get {
					return details;
				}
				set {
					details = value;
				}
			}
			public string identifier211 {
				get {
					return stacktrace;
				}
				set {
					stacktrace = value;
				}
			}
			public List<ApiChannelBase.identifier116> identifier212 {
				get {
					return extraData;
				}
				set {
					extraData = value;
				}
			}
			/// <summary>
			/// Serializes the fields on this instance to the buffer.
			/// </summary>
			/// <param name="sizeCacheId">
			/// A <see cref="System.Object"/>
			/// </param>
			public void Serialize(identifier1022 writer, object sizeCacheId) {
				// Field Source
				if(identifier208 != null) {
					writer.WriteTag(1, WireType.LengthDelimited);
					
					writer.WriteString(identifier208);
				}
				
				// Field Error
				if(identifier209 != null) {
					writer.WriteTag(2, WireType.LengthDelimited);
					
					writer.WriteString(identifier209);
				}
				
				// Field Details
				if(identifier210 != null) {
					writer.WriteTag(3, WireType.LengthDelimited);
					
					writer.WriteString(identifier210);
				}
				
				// Field Stacktrace
				if(identifier211 != null) {
					writer.WriteTag(4, WireType.LengthDelimited);
					
					writer.WriteString(identifier211);
				}
				
				if(identifier212 != null && identifier212.Count > 0) {
					foreach(ApiChannelBase.identifier116 e in identifier212) {
						if(e != null) {
							writer.WriteTag(5, WireType.LengthDelimited);
								
							writer.WriteMessage(e, sizeCacheId);
						}
					}
				}
			}
			
			/// <summary>
			/// Deserializes fields from the buffer into this instance.
			/// </summary>
			/// <param name="reader">
			/// A <see cref="identifier1020"/>
			/// </param>
			public void Deserialize(identifier1020 reader) {
				int fieldNumber;
				WireType wireType;
				while(reader.ReadHeader(out fieldNumber, out wireType)) {
					switch(fieldNumber) {
					case 1:
						if(wireType == WireType.LengthDelimited) {
							 identifier208 = reader.ReadString();

						} else {
							throw new ProtobufException.InvalidProtobufStream(1, "Source");
						}
						break;
						
					case 2:
						if(wireType == WireType.LengthDelimited) {
							 identifier209 = reader.ReadString();

						} else {
							throw new ProtobufException.InvalidProtobufStream(2, "Error");
						}
						break;
						
					case 3:
						if(wireType == WireType.LengthDelimited) {
							 identifier210 = reader.ReadString();

						} else {
							throw new ProtobufException.InvalidProtobufStream(3, "Details");
						}
						break;
						
					case 4:
						if(wireType == WireType.LengthDelimited) {
							 identifier211 = reader.ReadString();

						} else {
							throw new ProtobufException.InvalidProtobufStream(4, "Stacktrace");
						}
						break;
						
					case 5:
						if(wireType == WireType.LengthDelimited) {
							if(identifier212 == null) {
								identifier212 = new List<ApiChannelBase.identifier116>();
							}
							
							identifier212.Add(reader.ReadMessage<ApiChannelBase.identifier116>(new ApiChannelBase.identifier116()));

						} else {
							throw new ProtobufException.InvalidProtobufStream(5, "ExtraData");
						}
						break;

					default:
						reader.Skip(fieldNumber, wireType);
						break;
					}
				}
			}
			
			/// <summary>
			/// Calculates the size of this instance
			/// </summary>
			/// <param name="sizeCacheId">
			/// A <see cref="System.Object"/>
			/// </param>
			/// <returns>
			/// A <see cref="System.Int32"/>
			/// </returns>
			public int CalculateSize(object sizeCacheId){
			
				if(cachedSizeId == sizeCacheId) {
					return cachedSize;
				}
				
				int totalSize = 0;
				// Field Source
				if(identifier208 != null) {
					totalSize += identifier1021.GetTagSize(1) + identifier1021.GetStringSize(identifier208);
				}
				
				// Field Error
				if(identifier209 != null) {
					totalSize += identifier1021.GetTagSize(2) + identifier1021.GetStringSize(identifier209);
				}
				
				// Field Details
				if(identifier210 != null) {
					totalSize += identifier1021.GetTagSize(3) + identifier1021.GetStringSize(identifier210);
				}
				
				// Field Stacktrace
				if(identifier211 != null) {
					totalSize += identifier1021.GetTagSize(4) + identifier1021.GetStringSize(identifier211);
				}
				 
				if(identifier212 != null && identifier212.Count > 0) {
					foreach(ApiChannelBase.identifier116 e in identifier212) {
						if(e != null) {
							totalSize += identifier1021.GetTagSize(5) + identifier1021.GetMessageSize(e, sizeCacheId);
						}
					}
				}
				
				cachedSizeId = sizeCacheId;
				cachedSize = totalSize;
				return totalSize;
			}
		}
		/// <summary>
		/// Empty reply for the error report. Both sizing and writing produce zero bytes.
		/// </summary>
		public class identifier213 : IProtobufMessage {
			private object cachedSizeId;

			private int cachedSize;

			/// <summary>
			/// Serializes the fields on this instance to the buffer.
			/// </summary>
			/// <param name="sizeCacheId">
			/// A <see cref="System.Object"/>
			/// </param>
			public void Serialize(identifier1022 writer, object sizeCacheId) 
			{
			}
			
			/// <summary>
			/// Deserializes fields from the buffer into this instance.
			/// </summary>
			/// <param name="reader">
			/// A <see cref="identifier1020"/>
			/// </param>
			public void Deserialize(identifier1020 reader) {
				int fieldNumber;
				WireType wireType;
				while(reader.ReadHeader(out fieldNumber, out wireType)) {
					switch(fieldNumber) {

					default:
						reader.Skip(fieldNumber, wireType);
						break;
					}
				}
			}
			
			/// <summary>
			/// Calculates the size of this instance
			/// </summary>
			/// <param name="sizeCacheId">
			/// A <see cref="System.Object"/>
			/// </param>
			/// <returns>
			/// A <see cref="System.Int32"/>
			/// </returns>
			public int CalculateSize(object sizeCacheId){
			
				if(cachedSizeId == sizeCacheId) {
					return cachedSize;
				}
				
				int totalSize = 0;
				 
				cachedSizeId = sizeCacheId;
				cachedSize = totalSize;
				return totalSize;
			}
		}
		/// <summary>
		/// Sends an error report as message id 50. ExtraData is converted to the repeated message
		/// form when the call is made.
		/// </summary>
		public class identifier214 {
			public ApiChannelBase Channel;

			private bool inUse;

			private Callback onSuccess;

			public string Source;
			public string Error;
			public string Details;
			public string Stacktrace;
			public Dictionary<string, string> ExtraData;

			/// <summary>
			/// Function Execute (Blocking)
			/// </summary>
			/// <exception cref="System.Exception">
			/// PlayerIO and serialization related exceptions.
			/// </exception>
			/// <seealso cref="PlayerIOError"/>
			public void Call() {
				 Channel.Call<ApiChannelBase.identifier207, ApiChannelBase.identifier213, PlayerIOError>(50,
					new ApiChannelBase.identifier207 {
						identifier208 = Source,
						identifier209 = Error,
						identifier210 = Details,
						identifier211 = Stacktrace,
						identifier212 = WireConversion.Convert(ExtraData)
					});
			}
		
			/// <summary>
			/// Function Execute (Asynchronous)
			/// </summary>
			/// <param name="onSuccess">
			/// Called when a response arrives with output
			/// </param>
			/// <param name="onError">
			/// Called when a error response arrives
			/// </param>
			/// <exception cref="System.Exception">
			/// When object is already in use. PlayerIO and serialization related exceptions.
			/// </exception>
			/// <seealso cref="PlayerIOError"/>
			public void CallAsync(Callback onSuccess, Callback<PlayerIOError> onError) {
				
				// This has the same single-use rule as identifier200, so use one instance per
				// asynchronous report.
				if(!inUse) {
					inUse = true;
					this.onSuccess = onSuccess;
					Channel.Call<ApiChannelBase.identifier207, ApiChannelBase.identifier213, PlayerIOError>(50, 
						new ApiChannelBase.identifier207 {
							identifier208 = Source,
							identifier209 = Error,
							identifier210 = Details,
							identifier211 = Stacktrace,
							identifier212 = WireConversion.Convert(ExtraData)
						}, new Callback<ApiChannelBase.identifier213>(success), onError);
				} else {
					throw new System.Exception("Caller already in use");
				}
			}
			
			private void success(ApiChannelBase.identifier213 output) {
				if(onSuccess != null) {
					onSuccess.Invoke();
				}
			}
		}
		/// <summary>
		/// Request message that sets a room's visibility value as an integer and replaces the room
		/// data as repeated field 3.
		/// </summary>
		public class identifier215 : IProtobufMessage {
			private object cachedSizeId;

			private int cachedSize;

			private string extendedRoomId;
			private int visible;
			private List<ApiChannelBase.identifier116> roomData;
			public string identifier216 {
				get {
					return extendedRoomId;
				}
				set {
					extendedRoomId = value;
				}
			}
			public int identifier217 {
				get {
					return visible;
				}
				set {
					visible = value;
				}
			}
			public List<ApiChannelBase.identifier116> identifier218 {
				get {
					return roomData;
				}
				set {
					roomData = value;
				}
			}
			/// <summary>
			/// Serializes the fields on this instance to the buffer.
			/// </summary>
			/// <param name="sizeCacheId">
			/// A <see cref="System.Object"/>
			/// </param>
			public void Serialize(identifier1022 writer, object sizeCacheId) {
				// Field ExtendedRoomId
				if(identifier216 != null) {
					writer.WriteTag(1, WireType.LengthDelimited);
					
					writer.WriteString(identifier216);
				}
				
				// Field Visible
				if(identifier217 != 0) {
					writer.WriteTag(2, WireType.Varint);
					
					writer.WriteInt32(identifier217);
				}
				
				if(identifier218 != null && identifier218.Count > 0) {
					foreach(ApiChannelBase.identifier116 e in identifier218) {
						if(e != null) {
							writer.WriteTag(3, WireType.LengthDelimited);
								
							writer.WriteMessage(e, sizeCacheId);
						}
					}
				}
			}
			
			/// <summary>
			/// Deserializes fields from the buffer into this instance.
			/// </summary>
			/// <param name="reader">
			/// A <see cref="identifier1020"/>
			/// </param>
			public void Deserialize(identifier1020 reader) {
				int fieldNumber;
				WireType wireType;
				while(reader.ReadHeader(out fieldNumber, out wireType)) {
					switch(fieldNumber) {
					case 1:
						if(wireType == WireType.LengthDelimited) {
							 identifier216 = reader.ReadString();

						} else {
							throw new ProtobufException.InvalidProtobufStream(1, "ExtendedRoomId");
						}
						break;
						
					case 2:
						if(wireType == WireType.Varint) {
							identifier217 = reader.ReadInt32();

						} else {
							throw new ProtobufException.InvalidProtobufStream(2, "Visible");
						}
						break;
						
					case 3:
						if(wireType == WireType.LengthDelimited) {
							if(identifier218 == null) {
								identifier218 = new List<ApiChannelBase.identifier116>();
							}
							
							identifier218.Add(reader.ReadMessage<ApiChannelBase.identifier116>(new ApiChannelBase.identifier116()));

						} else {
							throw new ProtobufException.InvalidProtobufStream(3, "RoomData");
						}
						break;

					default:
						reader.Skip(fieldNumber, wireType);
						break;
					}
				}
			}
			
			/// <summary>
			/// Calculates the size of this instance
			/// </summary>
			/// <param name="sizeCacheId">
			/// A <see cref="System.Object"/>
			/// </param>
			/// <returns>
			/// A <see cref="System.Int32"/>
			/// </returns>
			public int CalculateSize(object sizeCacheId){
			
				if(cachedSizeId == sizeCacheId) {
					return cachedSize;
				}
				
				int totalSize = 0;
				// Field ExtendedRoomId
				if(identifier216 != null) {
					totalSize += identifier1021.GetTagSize(1) + identifier1021.GetStringSize(identifier216);
				}
				
				// Field Visible
				if(identifier217 != 0) {
					totalSize += identifier1021.GetTagSize(2) + identifier1021.GetInt32Size(identifier217);
				}
				 
				if(identifier218 != null && identifier218.Count > 0) {
					foreach(ApiChannelBase.identifier116 e in identifier218) {
						if(e != null) {
							totalSize += identifier1021.GetTagSize(3) + identifier1021.GetMessageSize(e, sizeCacheId);
						}
					}
				}
				
				cachedSizeId = sizeCacheId;
				cachedSize = totalSize;
				return totalSize;
			}
		}
		/// <summary>
		/// Empty reply for the visibility and room data update.
		/// </summary>
		public class identifier219 : IProtobufMessage {
			private object cachedSizeId;

			private int cachedSize;

			/// <summary>
			/// Serializes the fields on this instance to the buffer.
			/// </summary>
			/// <param name="sizeCacheId">
			/// A <see cref="System.Object"/>
			/// </param>
			public void Serialize(identifier1022 writer, object sizeCacheId) 
			{
			}
			
			/// <summary>
			/// Deserializes fields from the buffer into this instance.
			/// </summary>
			/// <param name="reader">
			/// A <see cref="identifier1020"/>
			/// </param>
			public void Deserialize(identifier1020 reader) {
				int fieldNumber;
				WireType wireType;
				while(reader.ReadHeader(out fieldNumber, out wireType)) {
					switch(fieldNumber) {

					default:
						reader.Skip(fieldNumber, wireType);
						break;
					}
				}
			}
			
			/// <summary>
			/// Calculates the size of this instance
			/// </summary>
			/// <param name="sizeCacheId">
			/// A <see cref="System.Object"/>
			/// </param>
			/// <returns>
			/// A <see cref="System.Int32"/>
			/// </returns>
			public int CalculateSize(object sizeCacheId){
			
				if(cachedSizeId == sizeCacheId) {
					return cachedSize;
				}
				
				int totalSize = 0;
				 
				cachedSizeId = sizeCacheId;
				cachedSize = totalSize;
				return totalSize;
			}
		}
		/// <summary>
		/// Sends the visibility and room data update as message id 53. RoomData is converted from
		/// the dictionary when the call is made.
		/// </summary>
		public class identifier220 {
			public ApiChannelBase Channel;

			private bool inUse;

			private Callback onSuccess;

			public string ExtendedRoomId;
			public int Visible;
			public Dictionary<string, string> RoomData;

			/// <summary>
			/// Function Execute (Blocking)
			/// </summary>
			/// <exception cref="System.Exception">
			/// PlayerIO and serialization related exceptions.
			/// </exception>
			/// <seealso cref="PlayerIOError"/>
			public void Call() {
				 Channel.Call<ApiChannelBase.identifier215, ApiChannelBase.identifier219, PlayerIOError>(53,
					new ApiChannelBase.identifier215 {
						identifier216 = ExtendedRoomId,
						identifier217 = Visible,
						identifier218 = WireConversion.Convert(RoomData)
					});
			}
		
			/// <summary>
			/// Function Execute (Asynchronous)
			/// </summary>
			/// <param name="onSuccess">
			/// Called when a response arrives with output
			/// </param>
			/// <param name="onError">
			/// Called when a error response arrives
			/// </param>
			/// <exception cref="System.Exception">
			/// When object is already in use. PlayerIO and serialization related exceptions.
			/// </exception>
			/// <seealso cref="PlayerIOError"/>
			public void CallAsync(Callback onSuccess, Callback<PlayerIOError> onError) {
				
				// This has the same single-use rule as identifier200: inUse is never cleared.
				if(!inUse) {
					inUse = true;
					this.onSuccess = onSuccess;
					Channel.Call<ApiChannelBase.identifier215, ApiChannelBase.identifier219, PlayerIOError>(53, 
						new ApiChannelBase.identifier215 {
							identifier216 = ExtendedRoomId,
							identifier217 = Visible,
							identifier218 = WireConversion.Convert(RoomData)
						}, new Callback<ApiChannelBase.identifier219>(success), onError);
				} else {
					throw new System.Exception("Caller already in use");
				}
			}
			
			private void success(ApiChannelBase.identifier219 output) {
				if(onSuccess != null) {
					onSuccess.Invoke();
				}
			}
		}
		/// <summary>
		/// Request carrying repeated object entries as field 1, plus a flag as field 2 that is only
		/// written when true.
		/// </summary>
		public class identifier221 : IProtobufMessage {
			private object cachedSizeId;

			private int cachedSize;

			private List<ApiChannelBase.identifier224> objects;
			private bool loadExisting;
			public List<ApiChannelBase.identifier224> identifier222 {
				get {
					return objects;
				}
				set {
					objects = value;
				}
			}
			public bool identifier223 {
				get {
					return loadExisting;
				}
				set {
					loadExisting = value;
				}
			}
			/// <summary>
			/// Serializes the fields on this instance to the buffer.
			/// </summary>
			/// <param name="sizeCacheId">
			/// A <see cref="System.Object"/>
			/// </param>
			public void Serialize(identifier1022 writer, object sizeCacheId) {
				// Objects come first here, and CalculateSize adds them in the same order. Wire
				// order does not change the size, but keep both methods aligned when adding
				// fields.
				if(identifier222 != null && identifier222.Count > 0) {
					foreach(ApiChannelBase.identifier224 e in identifier222) {
						if(e != null) {
							writer.WriteTag(1, WireType.LengthDelimited);
								
							writer.WriteMessage(e, sizeCacheId);
						}
					}
				}
				
				// Field LoadExisting
				if(identifier223) {
					writer.WriteTag(2, WireType.Varint);
					
					writer.WriteBool(identifier223);
				}
			}
			
			/// <summary>
			/// Deserializes fields from the buffer into this instance.
			/// </summary>
			/// <param name="reader">
			/// A <see cref="identifier1020"/>
			/// </param>
			public void Deserialize(identifier1020 reader) {
				int fieldNumber;
				WireType wireType;
				while(reader.ReadHeader(out fieldNumber, out wireType)) {
					switch(fieldNumber) {
					case 1:
						if(wireType == WireType.LengthDelimited) {
							if(identifier222 == null) {
								identifier222 = new List<ApiChannelBase.identifier224>();
							}
							
							identifier222.Add(reader.ReadMessage<ApiChannelBase.identifier224>(new ApiChannelBase.identifier224()));

						} else {
							throw new ProtobufException.InvalidProtobufStream(1, "Objects");
						}
						break;
						
					case 2:
						if(wireType == WireType.Varint) {
							identifier223 = reader.ReadBool();

						} else {
							throw new ProtobufException.InvalidProtobufStream(2, "LoadExisting");
						}
						break;

					default:
						reader.Skip(fieldNumber, wireType);
						break;
					}
				}
			}
			
			/// <summary>
			/// Calculates the size of this instance
			/// </summary>
			/// <param name="sizeCacheId">
			/// A <see cref="System.Object"/>
			/// </param>
			/// <returns>
			/// A <see cref="System.Int32"/>
			/// </returns>
			public int CalculateSize(object sizeCacheId){
			
				if(cachedSizeId == sizeCacheId) {
					return cachedSize;
				}
				
				int totalSize = 0;
				if(identifier222 != null && identifier222.Count > 0) {
					foreach(ApiChannelBase.identifier224 e in identifier222) {
						if(e != null) {
							totalSize += identifier1021.GetTagSize(1) + identifier1021.GetMessageSize(e, sizeCacheId);
						}
					}
				}
				
				// Field LoadExisting
				if(identifier223) {
					totalSize += identifier1021.GetTagSize(2) + identifier1021.GetBoolSize(identifier223);
				}
				 
				cachedSizeId = sizeCacheId;
				cachedSize = totalSize;
				return totalSize;
			}
		}
		/// <summary>
		/// Stored object with a table name, a key and repeated named properties as field 3.
		/// </summary>
		public class identifier224 : IProtobufMessage {
			private object cachedSizeId;

			private int cachedSize;

			private string table;
			private string key;
			private List<ApiChannelBase.identifier228> properties;
			public string identifier225 {
				get {
					return table;
				}
				set {
					table = value;
				}
			}
			public string identifier226 {
				get {
					return key;
				}
				set {
					key = value;
				}
			}
			public List<ApiChannelBase.identifier228> identifier227 {
				get {
					return properties;
				}
				set {
					properties = value;
				}
			}
			/// <summary>
			/// Serializes the fields on this instance to the buffer.
			/// </summary>
			/// <param name="sizeCacheId">
			/// A <see cref="System.Object"/>
			/// </param>
			public void Serialize(identifier1022 writer, object sizeCacheId) {
				// Field Table
				if(identifier225 != null) {
					writer.WriteTag(1, WireType.LengthDelimited);
					
					writer.WriteString(identifier225);
				}
				
				// Field Key
				if(identifier226 != null) {
					writer.WriteTag(2, WireType.LengthDelimited);
					
					writer.WriteString(identifier226);
				}
				
				if(identifier227 != null && identifier227.Count > 0) {
					foreach(ApiChannelBase.identifier228 e in identifier227) {
						if(e != null) {
							writer.WriteTag(3, WireType.LengthDelimited);
								
							writer.WriteMessage(e, sizeCacheId);
						}
					}
				}
			}
			
			/// <summary>
			/// Deserializes fields from the buffer into this instance.
			/// </summary>
			/// <param name="reader">
			/// A <see cref="identifier1020"/>
			/// </param>
			public void Deserialize(identifier1020 reader) {
				int fieldNumber;
				WireType wireType;
				while(reader.ReadHeader(out fieldNumber, out wireType)) {
					switch(fieldNumber) {
					case 1:
						if(wireType == WireType.LengthDelimited) {
							 identifier225 = reader.ReadString();

						} else {
							throw new ProtobufException.InvalidProtobufStream(1, "Table");
						}
						break;
						
					case 2:
						if(wireType == WireType.LengthDelimited) {
							 identifier226 = reader.ReadString();

						} else {
							throw new ProtobufException.InvalidProtobufStream(2, "Key");
						}
						break;
						
					case 3:
						if(wireType == WireType.LengthDelimited) {
							// Properties from repeated field 3 records accumulate in the list. A
							// second Deserialize call appends to the existing properties.
							if(identifier227 == null) {
								identifier227 = new List<ApiChannelBase.identifier228>();
							}
							
							identifier227.Add(reader.ReadMessage<ApiChannelBase.identifier228>(new ApiChannelBase.identifier228()));

						} else {
							throw new ProtobufException.InvalidProtobufStream(3, "Properties");
						}
						break;

					default:
						reader.Skip(fieldNumber, wireType);
						break;
					}
				}
			}
			
			/// <summary>
			/// Calculates the size of this instance
			/// </summary>
			/// <param name="sizeCacheId">
			/// A <see cref="System.Object"/>
			/// </param>
			/// <returns>
			/// A <see cref="System.Int32"/>
			/// </returns>
			public int CalculateSize(object sizeCacheId){
			
				if(cachedSizeId == sizeCacheId) {
					return cachedSize;
				}
				
				int totalSize = 0;
				// Field Table
				if(identifier225 != null) {
					totalSize += identifier1021.GetTagSize(1) + identifier1021.GetStringSize(identifier225);
				}
				
				// Field Key
				if(identifier226 != null) {
					totalSize += identifier1021.GetTagSize(2) + identifier1021.GetStringSize(identifier226);
				}
				 
				if(identifier227 != null && identifier227.Count > 0) {
					foreach(ApiChannelBase.identifier228 e in identifier227) {
						if(e != null) {
							totalSize += identifier1021.GetTagSize(3) + identifier1021.GetMessageSize(e, sizeCacheId);
						}
					}
				}
				
				cachedSizeId = sizeCacheId;
				cachedSize = totalSize;
				return totalSize;
			}
		}
		public partial class identifier228 : IProtobufMessage {
			private object cachedSizeId;

			private int cachedSize;

			private string name;
			private ApiChannelBase.identifier231 propertyValue;
			public string identifier229 {
				get {
					return name;
				}
				set {
					name = value;
				}
			}
			public ApiChannelBase.identifier231 identifier230 {
				get {
					return propertyValue;
				}
				set {
					propertyValue = value;
				}
			}
			/// <summary>
			/// Serializes the fields on this instance to the buffer.
			/// </summary>
			/// <param name="sizeCacheId">
			/// A <see cref="System.Object"/>
			/// </param>
			public void Serialize(identifier1022 writer, object sizeCacheId) {
				// Field Name
				if(identifier229 != null) {
					writer.WriteTag(1, WireType.LengthDelimited);
					
					writer.WriteString(identifier229);
				}
				
				// Field Value
				if(identifier230 != null) {
					writer.WriteTag(2, WireType.LengthDelimited);
					
					// The nested value is written with the caller's sizeCacheId, so its cached
					// size must have been computed under that same id for the length prefix to be
					// right.
					writer.WriteMessage(identifier230, sizeCacheId);
				}
			}
			
			/// <summary>
			/// Deserializes fields from the buffer into this instance.
			/// </summary>
			/// <param name="reader">
			/// A <see cref="identifier1020"/>
			/// </param>
			public void Deserialize(identifier1020 reader) {
				int fieldNumber;
				WireType wireType;
				while(reader.ReadHeader(out fieldNumber, out wireType)) {
					switch(fieldNumber) {
					case 1:
						if(wireType == WireType.LengthDelimited) {
							 identifier229 = reader.ReadString();

						} else {
							throw new ProtobufException.InvalidProtobufStream(1, "Name");
						}
						break;
						
					case 2:
						if(wireType == WireType.LengthDelimited) {
							 // Each field 2 record replaces the previous value with a freshly read
							 // message rather than merging into it.
							 identifier230 = reader.ReadMessage<ApiChannelBase.identifier231>(new ApiChannelBase.identifier231());

						} else {
							throw new ProtobufException.InvalidProtobufStream(2, "Value");
						}
						break;

					default:
						reader.Skip(fieldNumber, wireType);
						break;
					}
				}
			}
		}
	}
}
