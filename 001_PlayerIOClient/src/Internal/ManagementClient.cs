/*
 * Defines remote calls on ManagementClient and the protobuf message classes they carry. Each call
 * method fills a request object and hands it, with a fixed number, to the class's generic Call,
 * either returning the response (or a field of it) or passing it to a callback. The message
 * classes write only fields that are non-null or non-zero, read by looping over field headers, and
 * cache their computed size per caller-supplied id object. GetError turns an error stream into the
 * exception type asked for. AuthenticateCaller gathers login fields, sends an AuthenticateArgs,
 * and passes the AuthenticateOutput to a subclass's Convert.
 */
using System;
using System.IO;
using System.Text;
using System.Collections.Generic;

namespace PlayerIOClient.Internal
{
	public abstract partial class ManagementClient
	{
		/// <summary>
		/// Packs every argument into one identifier679 request and offers only a callback form,
		/// unlike the calls below, which also have a blocking overload. A null onSuccess is passed
		/// on as null rather than wrapped, so the result is then dropped; onError is handed through
		/// unchanged.
		/// </summary>
		public void ServerHeartbeat(string serverId, Int32 appDomains, Int32 serverTypes, Int32 machineCPU, Int32 processCPU, Int32 memoryUsage, Int32 avaliableMemory, Int32 freeMemory, List<identifier697> runningRooms, List<identifier703> usedResources, uint aPIRequests, uint aPIRequestsError, uint aPIRequestsFailed, uint aPIRequestsExecuting, uint aPIRequestsQueued, uint aPIRequestsTime, Int64 serverUnixTimeUtc, Callback<identifier720> onSuccess, Callback<PlayerIOError> onError)
			{
				this.Call<identifier679, identifier720, PlayerIOError>(510, new identifier679 { identifier680 = serverId, identifier681 = appDomains, identifier682 = serverTypes, identifier683 = machineCPU, identifier684 = processCPU, identifier685 = memoryUsage, identifier686 = avaliableMemory, identifier687 = freeMemory, identifier688 = runningRooms, identifier689 = usedResources, identifier690 = aPIRequests, identifier691 = aPIRequestsError, identifier692 = aPIRequestsFailed, identifier693 = aPIRequestsExecuting, identifier694 = aPIRequestsQueued, identifier695 = aPIRequestsTime, identifier696 = serverUnixTimeUtc }, onSuccess == null ? null : new Callback<identifier720>(delegate(identifier720 result) { onSuccess(result); }), onError);
			}
			
			/// <summary>
			/// Blocking form that returns just identifier729 from the identifier728 response. It
			/// and the callback overload build the same identifier724 request with 513, so a change
			/// to one has to be mirrored in the other.
			/// </summary>
			public List<string> GetGameAssemblyUrl(string clusterAccessKey, string gameCodeId, string machineId)
			{
				var result = this.Call<identifier724, identifier728, PlayerIOError>(513, new identifier724 { identifier725 = clusterAccessKey, identifier726 = gameCodeId, identifier727 = machineId });
				return result.identifier729;
			}
			
			public void GetGameAssemblyUrl(string clusterAccessKey, string gameCodeId, string machineId, Callback<List<string>> onSuccess, Callback<PlayerIOError> onError)
			{
				// The wrapping delegate unwraps identifier729, so callers get the list rather than
				// the whole response. The null check keeps a missing success handler as null
				// instead of wrapping a null delegate.
				this.Call<identifier724, identifier728, PlayerIOError>(513, new identifier724 { identifier725 = clusterAccessKey, identifier726 = gameCodeId, identifier727 = machineId }, onSuccess == null ? null : new Callback<identifier728>(delegate(identifier728 result) { onSuccess(result.identifier729); }), onError);
			}
			
			/// <summary>
			/// Returns the whole identifier734 response without unwrapping, so the caller reads
			/// whatever fields it needs.
			/// </summary>
			public identifier734 DevServerLogin(string username, string password)
			{
				var result = this.Call<identifier731, identifier734, PlayerIOError>(524, new identifier731 { identifier732 = username, identifier733 = password });
				return result;
			}
			
			public void DevServerLogin(string username, string password, Callback<identifier734> onSuccess, Callback<PlayerIOError> onError)
			{
				this.Call<identifier731, identifier734, PlayerIOError>(524, new identifier731 { identifier732 = username, identifier733 = password }, onSuccess == null ? null : new Callback<identifier734>(delegate(identifier734 result) { onSuccess(result); }), onError);
			}
			
			/// <summary>
			/// Sends an identifier738 with no fields set and returns only the identifier740 string
			/// of the reply.
			/// </summary>
			public string WebserviceOnlineTest()
			{
				var result = this.Call<identifier738, identifier739, PlayerIOError>(533, new identifier738 {  });
				return result.identifier740;
			}
			
			public void WebserviceOnlineTest(Callback<string> onSuccess, Callback<PlayerIOError> onError)
			{
				this.Call<identifier738, identifier739, PlayerIOError>(533, new identifier738 {  }, onSuccess == null ? null : new Callback<identifier739>(delegate(identifier739 result) { onSuccess(result.identifier740); }), onError);
			}
			
			/// <summary>
			/// Returns the identifier745 list from the reply.
			/// </summary>
			public List<Int32> GetServerInfo(string machineId)
			{
				var result = this.Call<identifier742, identifier744, PlayerIOError>(540, new identifier742 { identifier743 = machineId });
				return result.identifier745;
			}
			
			public void GetServerInfo(string machineId, Callback<List<Int32>> onSuccess, Callback<PlayerIOError> onError)
			{
				this.Call<identifier742, identifier744, PlayerIOError>(540, new identifier742 { identifier743 = machineId }, onSuccess == null ? null : new Callback<identifier744>(delegate(identifier744 result) { onSuccess(result.identifier745); }), onError);
			}
			
			/// <summary>
			/// Sends an empty identifier747 and returns the whole identifier748 reply.
			/// </summary>
			public identifier748 SocialRefresh()
			{
				var result = this.Call<identifier747, identifier748, PlayerIOError>(601, new identifier747 {  });
				return result;
			}
			
			public void SocialRefresh(Callback<identifier748> onSuccess, Callback<PlayerIOError> onError)
			{
				this.Call<identifier747, identifier748, PlayerIOError>(601, new identifier747 {  }, onSuccess == null ? null : new Callback<identifier748>(delegate(identifier748 result) { onSuccess(result); }), onError);
			}
			
			/// <summary>
			/// userIds is placed into the request as given. No null or empty check is made here.
			/// </summary>
			public List<identifier752> SocialLoadProfiles(List<string> userIds)
			{
				var result = this.Call<identifier759, identifier761, PlayerIOError>(604, new identifier759 { identifier760 = userIds });
				return result.identifier762;
			}
			
			public void SocialLoadProfiles(List<string> userIds, Callback<List<identifier752>> onSuccess, Callback<PlayerIOError> onError)
			{
				this.Call<identifier759, identifier761, PlayerIOError>(604, new identifier759 { identifier760 = userIds }, onSuccess == null ? null : new Callback<identifier761>(delegate(identifier761 result) { onSuccess(result.identifier762); }), onError);
			}
			
		/// <summary>
		/// Chooses the decoder by comparing E with known types at run time. The stream is read from
		/// its current position, so it should be positioned at the start of the error body.
		/// </summary>
		public static E GetError<E>(Stream errorStream) where E : System.Exception
		{
			if(typeof(E) == typeof(PlayerIOError))
			{
				var error = Serializer.Deserialize<ErrorOutput>(errorStream);
				// The integer is cast straight to the ErrorCode enum. C# allows values that match
				// no named member, so an unknown code still yields an error object rather than
				// failing.
				return new PlayerIOError((ErrorCode)error.ErrorCode, error.Message) as E;
			}
			if(typeof(E) == typeof(PlayerIORegistrationError))
			{
				// Registration errors use their own message, identifier574, whose fields are
				// passed in order to the PlayerIORegistrationError constructor.
				var error = Serializer.Deserialize<identifier574>(errorStream);
				return new PlayerIORegistrationError((ErrorCode)error.identifier575, error.identifier576, error.identifier577, error.identifier578, error.identifier579, error.identifier580) as E;
			}
			return new Exception("Unexpected error type: " + typeof(E)) as E;
		}
		
		/// <summary>
		/// Request message with fields 1 to 8. Fields 6 and 8 are repeated, and field 8 nests
		/// KeyValue messages.
		/// </summary>
		public class AuthenticateArgs : IProtobufMessage
		{
			/// <summary>
			/// cachedSizeId holds the id object from the last CalculateSize call. It is compared by
			/// reference and starts out null.
			/// </summary>
			object cachedSizeId;
			int cachedSize;
			string gameId;
			string connectionId;
			string userId;
			string auth;
			string partnerId;
			List<string> playerInsightSegments;
			string clientAPI;
			List<KeyValue> clientInfo;
			public string GameId { get { return gameId; } set { gameId = value; } }
			public string ConnectionId { get { return connectionId; } set { connectionId = value; } }
			public string UserId { get { return userId; } set { userId = value; } }
			public string Auth { get { return auth; } set { auth = value; } }
			public string PartnerId { get { return partnerId; } set { partnerId = value; } }
			public List<string> PlayerInsightSegments { get { return playerInsightSegments; } set { playerInsightSegments = value; } }
			public string ClientAPI { get { return clientAPI; } set { clientAPI = value; } }
			public List<KeyValue> ClientInfo { get { return clientInfo; } set { clientInfo = value; } }
			/// <summary>
			/// Fields are written in field-number order and only when set. For example, an instance
			/// with only GameId set produces a single field-1 entry. Each branch here must match a
			/// branch in CalculateSize, so the computed size describes exactly what gets written.
			/// </summary>
			public void Serialize(identifier1022 writer, object sizeCacheId)
			{
				if(GameId != null)
				{
					writer.WriteTag(1, WireType.LengthDelimited);
					writer.WriteString(GameId);
				}
				if(ConnectionId != null)
				{
					writer.WriteTag(2, WireType.LengthDelimited);
					writer.WriteString(ConnectionId);
				}
				if(UserId != null)
				{
					writer.WriteTag(3, WireType.LengthDelimited);
					writer.WriteString(UserId);
				}
				if(Auth != null)
				{
					writer.WriteTag(4, WireType.LengthDelimited);
					writer.WriteString(Auth);
				}
				if(PartnerId != null)
				{
					writer.WriteTag(5, WireType.LengthDelimited);
					writer.WriteString(PartnerId);
				}
				// Each list element gets its own field-6 tag, and null elements are dropped. For
				// example, ["a", null, "b"] writes two entries, and reading them back gives ["a",
				// "b"]. An empty list writes nothing and reads back as null.
				if(PlayerInsightSegments != null && PlayerInsightSegments.Count > 0)
				{
					foreach(var x in PlayerInsightSegments)
					{
						if(x != null)
						{
							writer.WriteTag(6, WireType.LengthDelimited);
							writer.WriteString(x);
						}
					}
				}
				if(ClientAPI != null)
				{
					writer.WriteTag(7, WireType.LengthDelimited);
					writer.WriteString(ClientAPI);
				}
				// Each KeyValue is written as a nested length-delimited message. sizeCacheId is
				// passed down so the nested size uses the same cache id.
				if(ClientInfo != null && ClientInfo.Count > 0)
				{
					foreach(var x in ClientInfo)
					{
						if(x != null)
						{
							writer.WriteTag(8, WireType.LengthDelimited);
							writer.WriteMessage(x, sizeCacheId);
						}
					}
				}
			}
			/// <summary>
			/// Reads until ReadHeader reports no more headers. Unknown field numbers are skipped,
			/// and a known number with the wrong wire type throws InvalidProtobufStream naming the
			/// field. Fields missing from the stream keep their previous values, so reading into a
			/// used instance merges with it.
			/// </summary>
			public void Deserialize(identifier1020 reader)
			{
				int fieldNumber;
				WireType fieldType;
				while(reader.ReadHeader(out fieldNumber, out fieldType))
				{
					switch(fieldNumber)
					{
						default: reader.Skip(fieldNumber, fieldType); break;
						case 1: if(fieldType == WireType.LengthDelimited) { GameId = reader.ReadString(); } else { throw new ProtobufException.InvalidProtobufStream(1, "GameId"); }; break;
						case 2: if(fieldType == WireType.LengthDelimited) { ConnectionId = reader.ReadString(); } else { throw new ProtobufException.InvalidProtobufStream(2, "ConnectionId"); }; break;
						case 3: if(fieldType == WireType.LengthDelimited) { UserId = reader.ReadString(); } else { throw new ProtobufException.InvalidProtobufStream(3, "UserId"); }; break;
						case 4: if(fieldType == WireType.LengthDelimited) { Auth = reader.ReadString(); } else { throw new ProtobufException.InvalidProtobufStream(4, "Auth"); }; break;
						case 5: if(fieldType == WireType.LengthDelimited) { PartnerId = reader.ReadString(); } else { throw new ProtobufException.InvalidProtobufStream(5, "PartnerId"); }; break;
						// The list is created on the first element and then appended to, so
						// elements already present on the instance are kept, not replaced.
						case 6: if(fieldType == WireType.LengthDelimited) { if(PlayerInsightSegments == null) { PlayerInsightSegments = new List<string>(); } PlayerInsightSegments.Add(reader.ReadString()); } else { throw new ProtobufException.InvalidProtobufStream(6, "PlayerInsightSegments"); }; break;
						case 7: if(fieldType == WireType.LengthDelimited) { ClientAPI = reader.ReadString(); } else { throw new ProtobufException.InvalidProtobufStream(7, "ClientAPI"); }; break;
						case 8: if(fieldType == WireType.LengthDelimited) { if(ClientInfo == null) { ClientInfo = new List<KeyValue>(); } ClientInfo.Add(reader.ReadMessage<KeyValue>(new KeyValue())); } else { throw new ProtobufException.InvalidProtobufStream(8, "ClientInfo"); }; break;
					}
				}
			}
			/// <summary>
			/// When called again with the same id object, it returns the stored size without
			/// recounting. If properties change after sizing, the next pass needs a new id object,
			/// or the old size comes back.
			/// </summary>
			public int CalculateSize(object sizeCacheId)
			{
				if(cachedSizeId == sizeCacheId) { return cachedSize; }
				var size = 0;
				if(GameId != null)
				{
					size += identifier1021.GetTagSize(1);
					size += identifier1021.GetStringSize(GameId);
				}
				if(ConnectionId != null)
				{
					size += identifier1021.GetTagSize(2);
					size += identifier1021.GetStringSize(ConnectionId);
				}
				if(UserId != null)
				{
					size += identifier1021.GetTagSize(3);
					size += identifier1021.GetStringSize(UserId);
				}
				if(Auth != null)
				{
					size += identifier1021.GetTagSize(4);
					size += identifier1021.GetStringSize(Auth);
				}
				if(PartnerId != null)
				{
					size += identifier1021.GetTagSize(5);
					size += identifier1021.GetStringSize(PartnerId);
				}
				if(PlayerInsightSegments != null && PlayerInsightSegments.Count > 0)
				{
					foreach(var x in PlayerInsightSegments)
					{
						if(x != null)
						{
							size += identifier1021.GetTagSize(6);
							size += identifier1021.GetStringSize(x);
						}
					}
				}
				if(ClientAPI != null)
				{
					size += identifier1021.GetTagSize(7);
					size += identifier1021.GetStringSize(ClientAPI);
				}
				if(ClientInfo != null && ClientInfo.Count > 0)
				{
					foreach(var x in ClientInfo)
					{
						if(x != null)
						{
							size += identifier1021.GetTagSize(8);
							size += identifier1021.GetMessageSize(x, sizeCacheId);
						}
					}
				}
				// Stored only after the full count, so an exception part-way through leaves the
				// previous cache entry untouched.
				cachedSizeId = sizeCacheId;
				cachedSize = size;
				return size;
			}
		}
		
		/// <summary>
		/// A pair of optional strings, written as fields 1 and 2. Messages here use it for lists of
		/// key/value entries.
		/// </summary>
		public class KeyValue : IProtobufMessage
		{
			object cachedSizeId;
			int cachedSize;
			string key;
			string value;
			public string Key { get { return key; } set { key = value; } }
			/// <summary>
			/// this.value is required because, inside the setter, value names the incoming argument
			/// and would hide the field.
			/// </summary>
			public string Value { get { return this.value; } set { this.value = value; } }
			public void Serialize(identifier1022 writer, object sizeCacheId)
			{
				if(Key != null)
				{
					writer.WriteTag(1, WireType.LengthDelimited);
					writer.WriteString(Key);
				}
				if(Value != null)
				{
					writer.WriteTag(2, WireType.LengthDelimited);
					writer.WriteString(Value);
				}
			}
			public void Deserialize(identifier1020 reader)
			{
				int fieldNumber;
				WireType fieldType;
				while(reader.ReadHeader(out fieldNumber, out fieldType))
				{
					switch(fieldNumber)
					{
						default: reader.Skip(fieldNumber, fieldType); break;
						case 1: if(fieldType == WireType.LengthDelimited) { Key = reader.ReadString(); } else { throw new ProtobufException.InvalidProtobufStream(1, "Key"); }; break;
						case 2: if(fieldType == WireType.LengthDelimited) { Value = reader.ReadString(); } else { throw new ProtobufException.InvalidProtobufStream(2, "Value"); }; break;
					}
				}
			}
			public int CalculateSize(object sizeCacheId)
			{
				if(cachedSizeId == sizeCacheId) { return cachedSize; }
				var size = 0;
				if(Key != null)
				{
					size += identifier1021.GetTagSize(1);
					size += identifier1021.GetStringSize(Key);
				}
				if(Value != null)
				{
					size += identifier1021.GetTagSize(2);
					size += identifier1021.GetStringSize(Value);
				}
				cachedSizeId = sizeCacheId;
				cachedSize = size;
				return size;
			}
		}
		
		/// <summary>
		/// Reply to the authenticate request. It holds strings, a boolean in field 3 and a nested
		/// PlayerInsightState in field 6.
		/// </summary>
		public class AuthenticateOutput : IProtobufMessage
		{
			object cachedSizeId;
			int cachedSize;
			string token;
			string userId;
			bool showBranding;
			string gameFSRedirectMap;
			string partnerId;
			PlayerInsightState playerInsightState;
			public string Token { get { return token; } set { token = value; } }
			public string UserId { get { return userId; } set { userId = value; } }
			public bool ShowBranding { get { return showBranding; } set { showBranding = value; } }
			public string GameFSRedirectMap { get { return gameFSRedirectMap; } set { gameFSRedirectMap = value; } }
			public string PartnerId { get { return partnerId; } set { partnerId = value; } }
			public PlayerInsightState PlayerInsightState { get { return playerInsightState; } set { playerInsightState = value; } }
			public void Serialize(identifier1022 writer, object sizeCacheId)
			{
				if(Token != null)
				{
					writer.WriteTag(1, WireType.LengthDelimited);
					writer.WriteString(Token);
				}
				if(UserId != null)
				{
					writer.WriteTag(2, WireType.LengthDelimited);
					writer.WriteString(UserId);
				}
				// False is the default, so it is not written. Reading a stream without field 3
				// leaves the property false, so the value round-trips.
				if(ShowBranding != false)
				{
					writer.WriteTag(3, WireType.Varint);
					writer.WriteBool(ShowBranding);
				}
				if(GameFSRedirectMap != null)
				{
					writer.WriteTag(4, WireType.LengthDelimited);
					writer.WriteString(GameFSRedirectMap);
				}
				if(PartnerId != null)
				{
					writer.WriteTag(5, WireType.LengthDelimited);
					writer.WriteString(PartnerId);
				}
				// The nested message is length-delimited, so it uses GetMessageSize in
				// CalculateSize as well.
				if(PlayerInsightState != null)
				{
					writer.WriteTag(6, WireType.LengthDelimited);
					writer.WriteMessage(PlayerInsightState, sizeCacheId);
				}
			}
			public void Deserialize(identifier1020 reader)
			{
				int fieldNumber;
				WireType fieldType;
				while(reader.ReadHeader(out fieldNumber, out fieldType))
				{
					switch(fieldNumber)
					{
						default: reader.Skip(fieldNumber, fieldType); break;
						case 1: if(fieldType == WireType.LengthDelimited) { Token = reader.ReadString(); } else { throw new ProtobufException.InvalidProtobufStream(1, "Token"); }; break;
						case 2: if(fieldType == WireType.LengthDelimited) { UserId = reader.ReadString(); } else { throw new ProtobufException.InvalidProtobufStream(2, "UserId"); }; break;
						case 3: if(fieldType == WireType.Varint) { ShowBranding = reader.ReadBool(); } else { throw new ProtobufException.InvalidProtobufStream(3, "ShowBranding"); }; break;
						case 4: if(fieldType == WireType.LengthDelimited) { GameFSRedirectMap = reader.ReadString(); } else { throw new ProtobufException.InvalidProtobufStream(4, "GameFSRedirectMap"); }; break;
						case 5: if(fieldType == WireType.LengthDelimited) { PartnerId = reader.ReadString(); } else { throw new ProtobufException.InvalidProtobufStream(5, "PartnerId"); }; break;
						// Each field-6 entry builds a fresh PlayerInsightState and replaces any
						// earlier one. If the field appears twice, the last one wins and the two
						// are not merged.
						case 6: if(fieldType == WireType.LengthDelimited) { PlayerInsightState = reader.ReadMessage<PlayerInsightState>(new PlayerInsightState()); } else { throw new ProtobufException.InvalidProtobufStream(6, "PlayerInsightState"); }; break;
					}
				}
			}
			public int CalculateSize(object sizeCacheId)
			{
				if(cachedSizeId == sizeCacheId) { return cachedSize; }
				var size = 0;
				if(Token != null)
				{
					size += identifier1021.GetTagSize(1);
					size += identifier1021.GetStringSize(Token);
				}
				if(UserId != null)
				{
					size += identifier1021.GetTagSize(2);
					size += identifier1021.GetStringSize(UserId);
				}
				if(ShowBranding != false)
				{
					size += identifier1021.GetTagSize(3);
					size += identifier1021.GetBoolSize(ShowBranding);
				}
				if(GameFSRedirectMap != null)
				{
					size += identifier1021.GetTagSize(4);
					size += identifier1021.GetStringSize(GameFSRedirectMap);
				}
				if(PartnerId != null)
				{
					size += identifier1021.GetTagSize(5);
					size += identifier1021.GetStringSize(PartnerId);
				}
				if(PlayerInsightState != null)
				{
					size += identifier1021.GetTagSize(6);
					size += identifier1021.GetMessageSize(PlayerInsightState, sizeCacheId);
				}
				cachedSizeId = sizeCacheId;
				cachedSize = size;
				return size;
			}
		}
		
		/// <summary>
		/// Carries an integer count in field 1 and a repeated list of KeyValue in field 2.
		/// </summary>
		public class PlayerInsightState : IProtobufMessage
		{
			object cachedSizeId;
			int cachedSize;
			int playersOnline;
			List<KeyValue> segments;
			public int PlayersOnline { get { return playersOnline; } set { playersOnline = value; } }
			public List<KeyValue> Segments { get { return segments; } set { segments = value; } }
			public void Serialize(identifier1022 writer, object sizeCacheId)
			{
				// Zero is treated as unset and skipped. A stream without field 1 therefore reads
				// back as 0.
				if(PlayersOnline != 0)
				{
					writer.WriteTag(1, WireType.Varint);
					writer.WriteInt32(PlayersOnline);
				}
				if(Segments != null && Segments.Count > 0)
				{
					foreach(var x in Segments)
					{
						if(x != null)
						{
							writer.WriteTag(2, WireType.LengthDelimited);
							writer.WriteMessage(x, sizeCacheId);
						}
					}
				}
			}
			public void Deserialize(identifier1020 reader)
			{
				int fieldNumber;
				WireType fieldType;
				while(reader.ReadHeader(out fieldNumber, out fieldType))
				{
					switch(fieldNumber)
					{
						default: reader.Skip(fieldNumber, fieldType); break;
						case 1: if(fieldType == WireType.Varint) { PlayersOnline = reader.ReadInt32(); } else { throw new ProtobufException.InvalidProtobufStream(1, "PlayersOnline"); }; break;
						// Like ClientInfo, the list is created lazily and appended to for each
						// field-2 entry.
						case 2: if(fieldType == WireType.LengthDelimited) { if(Segments == null) { Segments = new List<KeyValue>(); } Segments.Add(reader.ReadMessage<KeyValue>(new KeyValue())); } else { throw new ProtobufException.InvalidProtobufStream(2, "Segments"); }; break;
					}
				}
			}
			public int CalculateSize(object sizeCacheId)
			{
				if(cachedSizeId == sizeCacheId) { return cachedSize; }
				var size = 0;
				if(PlayersOnline != 0)
				{
					size += identifier1021.GetTagSize(1);
					size += identifier1021.GetInt32Size(PlayersOnline);
				}
				if(Segments != null && Segments.Count > 0)
				{
					foreach(var x in Segments)
					{
						if(x != null)
						{
							size += identifier1021.GetTagSize(2);
							size += identifier1021.GetMessageSize(x, sizeCacheId);
						}
					}
				}
				cachedSizeId = sizeCacheId;
				cachedSize = size;
				return size;
			}
		}
		
		/// <summary>
		/// GetError decodes the PlayerIOError case into this message: an integer code and an
		/// optional text.
		/// </summary>
		public class ErrorOutput : IProtobufMessage
		{
			object cachedSizeId;
			int cachedSize;
			Int32 errorCode;
			string message;
			public Int32 ErrorCode { get { return errorCode; } set { errorCode = value; } }
			public string Message { get { return message; } set { message = value; } }
			public void Serialize(identifier1022 writer, object sizeCacheId)
			{
				// A code of 0 is not written, so it reads back as 0 when absent.
				if(ErrorCode != 0)
				{
					writer.WriteTag(1, WireType.Varint);
					writer.WriteInt32(ErrorCode);
				}
				if(Message != null)
				{
					writer.WriteTag(2, WireType.LengthDelimited);
					writer.WriteString(Message);
				}
			}
			public void Deserialize(identifier1020 reader)
			{
				int fieldNumber;
				WireType fieldType;
				while(reader.ReadHeader(out fieldNumber, out fieldType))
				{
					switch(fieldNumber)
					{
						default: reader.Skip(fieldNumber, fieldType); break;
						case 1: if(fieldType == WireType.Varint) { ErrorCode = reader.ReadInt32(); } else { throw new ProtobufException.InvalidProtobufStream(1, "ErrorCode"); }; break;
						case 2: if(fieldType == WireType.LengthDelimited) { Message = reader.ReadString(); } else { throw new ProtobufException.InvalidProtobufStream(2, "Message"); }; break;
					}
				}
			}
			public int CalculateSize(object sizeCacheId)
			{
				if(cachedSizeId == sizeCacheId) { return cachedSize; }
				var size = 0;
				if(ErrorCode != 0)
				{
					size += identifier1021.GetTagSize(1);
					size += identifier1021.GetInt32Size(ErrorCode);
				}
				if(Message != null)
				{
					size += identifier1021.GetTagSize(2);
					size += identifier1021.GetStringSize(Message);
				}
				cachedSizeId = sizeCacheId;
				cachedSize = size;
				return size;
			}
		}
		
		/// <summary>
		/// Holds request fields as public members, then builds an AuthenticateArgs from them on
		/// each call. Subclasses decide the result type T through Convert.
		/// </summary>
		public abstract class AuthenticateCaller<T>
		{
			/// <summary>
			/// Must be set before Call or CallAsync, since both go through it.
			/// </summary>
			public ManagementClient Channel;
			public string GameId;
			public string ConnectionId;
			public string UserId;
			public string Auth;
			public string PartnerId;
			public List<string> PlayerInsightSegments;
			public string ClientAPI;
			public Dictionary<string, string> ClientInfo;
			/// <summary>
			/// Set by CallAsync and not cleared anywhere in this class, so one instance accepts
			/// only a single CallAsync.
			/// </summary>
			bool inUse;
			Callback<T> onSuccess;
			/// <summary>
			/// Maps the decoded reply to T. It is used by both the blocking and the callback paths.
			/// </summary>
			public abstract T Convert(AuthenticateOutput output);
			/// <summary>
			/// Blocking path. It does not check or set inUse, so it can run any number of times.
			/// ClientInfo is turned into a KeyValue list by WireConversion.Convert before sending.
			/// </summary>
			public T Call()
			{
				return Convert(Channel.Call<AuthenticateArgs, AuthenticateOutput, PlayerIOError>(10, new AuthenticateArgs { GameId = GameId, ConnectionId = ConnectionId, UserId = UserId, Auth = Auth, PartnerId = PartnerId, PlayerInsightSegments = PlayerInsightSegments, ClientAPI = ClientAPI, ClientInfo = WireConversion.Convert<KeyValue>(ClientInfo) }));
			}
			/// <summary>
			/// The success delegate is stored in a field because the reply arrives through the
			/// private success method, not a closure. onError goes straight to Call.
			/// </summary>
			public void CallAsync(Callback<T> onSuccess, Callback<PlayerIOError> onError)
			{
				if(!inUse)
				{
					// The flag is set before the request starts, so a second CallAsync on the same
					// instance throws instead of overwriting the stored onSuccess.
					inUse = true;
					this.onSuccess = onSuccess;
					Channel.Call<AuthenticateArgs, AuthenticateOutput, PlayerIOError>(10, new AuthenticateArgs { GameId = GameId, ConnectionId = ConnectionId, UserId = UserId, Auth = Auth, PartnerId = PartnerId, PlayerInsightSegments = PlayerInsightSegments, ClientAPI = ClientAPI, ClientInfo = WireConversion.Convert<KeyValue>(ClientInfo) }, new Callback<AuthenticateOutput>(success), onError);
				}
				else throw new System.Exception("Caller already in use");
			}
			/// <summary>
			/// Convert runs even when no success callback was given, so it has to cope with any
			/// reply. Its result is passed on only if onSuccess is non-null.
			/// </summary>
			void success(AuthenticateOutput output)
			{
				var response = Convert(output);
				if(this.onSuccess != null) this.onSuccess(response);
			}
		}
	}
}
