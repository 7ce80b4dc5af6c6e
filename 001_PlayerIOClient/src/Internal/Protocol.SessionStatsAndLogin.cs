/*
 * Protocol-buffer style message types for server session statistics, machine info and login, plus
 * two call wrappers that send those messages over a Protocol channel. Each message writes only its
 * non-default fields as tag/value pairs through a CodedFormatWriter, and reads them back by tag
 * through a CodedFormatReader. CalculateSize sums the same fields and caches the total against the
 * sizeCacheId object it was given. The call wrappers copy their public fields into an input
 * message and send it under a fixed numeric method id: 510 for session stats and 513 for machine
 * info. They then hand the output message to an abstract Convert that subclasses implement.
 */
using System;
using System.Collections.Generic;
using PlayerIOClient.Internal;

namespace PlayerIOClient.Internal
{
	public abstract partial class Protocol
	{
		public partial class SessionStatsRoom : IMessage
		{
			/// <summary>
			/// Adds tag size plus value size for each field that Serialize would emit. Repeated
			/// fields add one tag per element, so a room with three connection ids pays for three
			/// tags.
			/// </summary>
			public int CalculateSize(object sizeCacheId)
			{
				// The cache is keyed by reference equality on sizeCacheId, so passing a new object
				// forces recomputation while reusing the same object returns the stored total
				// without walking the lists again.
				if (cachedSizeId == sizeCacheId) return cachedSize;
				int size = 0;
				// A null RoomId is omitted entirely, but an empty string is non-null and still
				// costs a tag and a length.
				if (RoomId != null)
					size += CodedFormatSize.GetTagSize(1) + CodedFormatSize.GetStringSize(RoomId);
				
				// Zero is the default and is not encoded, so a reader that finds no tag 2 leaves
				// OnlineUsers at 0.
				if (OnlineUsers != 0)
					size += CodedFormatSize.GetTagSize(2) + CodedFormatSize.GetInt32Size(OnlineUsers);
				
				if (RoomData != null && RoomData.Count > 0)
				{
					// Nested entries are sized with the same sizeCacheId, so their own caches
					// share one validity key with this message.
					foreach (RoomDataEntry o in RoomData)
					{
						// Null entries are skipped and contribute nothing, so they cannot reappear
						// after a round trip.
						if (o != null)
							size += CodedFormatSize.GetTagSize(3) + CodedFormatSize.GetMessageSize(o, sizeCacheId);
					}
				}
				
				if (ConnectionIds != null && ConnectionIds.Count > 0)
				{
					// Ids are counted unpacked: each uint gets its own tag 4 followed by its
					// varint size.
					foreach (uint o in ConnectionIds)
						size += CodedFormatSize.GetTagSize(4) + CodedFormatSize.GetUInt32Size(o);
				}
				
				if (ConnectedUserIds != null && ConnectedUserIds.Count > 0)
				{
					foreach (string o in ConnectedUserIds)
					{
						// Null user ids are skipped, matching the null checks used for the other
						// repeated fields.
						if (o != null)
							size += CodedFormatSize.GetTagSize(5) + CodedFormatSize.GetStringSize(o);
					}
				}
				
				// The id and total are stored only after the full sum, so an exception partway
				// through leaves the previous cache untouched.
				cachedSizeId = sizeCacheId;
				cachedSize = size;
				return size;
			}
		}
		
		/// <summary>
		/// A flat message of resource counters. Every field is a varint, and a field is written
		/// only when it is non-zero.
		/// </summary>
		public class SessionStatsExtra : IMessage
		{
			/// <summary>
			/// Holds the sizeCacheId object from the last CalculateSize; a later call with the same
			/// reference returns cachedSize directly. Both fields start as null and 0, so a first
			/// call with a null id returns 0 without summing.
			/// </summary>
			private object cachedSizeId;
			private int cachedSize;
			
			public uint GameId { get; set; }
			/// <summary>
			/// The only signed 64-bit field. It is written with WriteInt64 and sized with
			/// GetInt64Size, and those two calls must stay paired.
			/// </summary>
			public long CodeTicks { get; set; }
			public uint ServerToClientBytesSent { get; set; }
			public uint ServerToClientBytesReceived { get; set; }
			public uint ServerToClientMessagesSent { get; set; }
			public uint ServerToClientMessagesReceived { get; set; }
			public uint ServerToWebserviceBytesSent { get; set; }
			public uint ServerToWebserviceBytesReceived { get; set; }
			public uint ServerToWebserviceRequests { get; set; }
			public uint ServerToWebserviceRequestsError { get; set; }
			public uint ServerToWebserviceRequestsFailed { get; set; }
			public uint ServerToWebserviceRequestsTime { get; set; }
			public uint ServerToExternalSiteBytesSent { get; set; }
			public uint ServerToExternalSiteBytesReceived { get; set; }
			public uint ServerToExternalSiteRequests { get; set; }
			public uint ServerCPUAborts { get; set; }
			
			/// <summary>
			/// Fields are emitted in property order rather than tag order (1, 2, 3, 4, 10, 11, 5,
			/// 6, 14 and so on). The reader dispatches by tag, so the order on the wire does not
			/// affect decoding.
			/// </summary>
			public void Serialize(CodedFormatWriter writer, object sizeCacheId)
			{
				// Each zero check here must match the corresponding check in CalculateSize;
				// otherwise the precomputed size would differ from the bytes actually written.
				if (GameId != 0)
				{
					writer.WriteTag(1, Wire.Varint);
					writer.WriteUInt32(GameId);
				}
				
				if (CodeTicks != 0L)
				{
					writer.WriteTag(2, Wire.Varint);
					writer.WriteInt64(CodeTicks);
				}
				
				if (ServerToClientBytesSent != 0)
				{
					writer.WriteTag(3, Wire.Varint);
					writer.WriteUInt32(ServerToClientBytesSent);
				}
				
				if (ServerToClientBytesReceived != 0)
				{
					writer.WriteTag(4, Wire.Varint);
					writer.WriteUInt32(ServerToClientBytesReceived);
				}
				
				if (ServerToClientMessagesSent != 0)
				{
					writer.WriteTag(10, Wire.Varint);
					writer.WriteUInt32(ServerToClientMessagesSent);
				}
				
				if (ServerToClientMessagesReceived != 0)
				{
					writer.WriteTag(11, Wire.Varint);
					writer.WriteUInt32(ServerToClientMessagesReceived);
				}
				
				if (ServerToWebserviceBytesSent != 0)
				{
					writer.WriteTag(5, Wire.Varint);
					writer.WriteUInt32(ServerToWebserviceBytesSent);
				}
				
				if (ServerToWebserviceBytesReceived != 0)
				{
					writer.WriteTag(6, Wire.Varint);
					writer.WriteUInt32(ServerToWebserviceBytesReceived);
				}
				
				if (ServerToWebserviceRequests != 0)
				{
					writer.WriteTag(14, Wire.Varint);
					writer.WriteUInt32(ServerToWebserviceRequests);
				}
				
				if (ServerToWebserviceRequestsError != 0)
				{
					writer.WriteTag(15, Wire.Varint);
					writer.WriteUInt32(ServerToWebserviceRequestsError);
				}
				
				if (ServerToWebserviceRequestsFailed != 0)
				{
					writer.WriteTag(16, Wire.Varint);
					writer.WriteUInt32(ServerToWebserviceRequestsFailed);
				}
				
				if (ServerToWebserviceRequestsTime != 0)
				{
					writer.WriteTag(17, Wire.Varint);
					writer.WriteUInt32(ServerToWebserviceRequestsTime);
				}
				
				if (ServerToExternalSiteBytesSent != 0)
				{
					writer.WriteTag(7, Wire.Varint);
					writer.WriteUInt32(ServerToExternalSiteBytesSent);
				}
				
				if (ServerToExternalSiteBytesReceived != 0)
				{
					writer.WriteTag(8, Wire.Varint);
					writer.WriteUInt32(ServerToExternalSiteBytesReceived);
				}
				
				if (ServerToExternalSiteRequests != 0)
				{
					writer.WriteTag(12, Wire.Varint);
					writer.WriteUInt32(ServerToExternalSiteRequests);
				}
				
				if (ServerCPUAborts != 0)
				{
					writer.WriteTag(9, Wire.Varint);
					writer.WriteUInt32(ServerCPUAborts);
				}
			}
			
			/// <summary>
			/// Reads headers until ReadHeader returns false. Each known tag must arrive as Varint,
			/// or an InvalidWireType naming the tag and field is thrown. If a tag appears twice,
			/// the later value overwrites the earlier one.
			/// </summary>
			public void Deserialize(CodedFormatReader reader)
			{
				int tag;
				Wire wire;
				while(reader.ReadHeader(out tag, out wire))
				{
					switch (tag)
					{
						case 1:
							// A field absent from the input keeps whatever value the instance
							// already had; it is not reset to zero.
							if (wire == Wire.Varint) GameId = reader.ReadUInt32();
							else throw new ProtocolBufferException.InvalidWireType(1, "GameId");
							break;
						case 2:
							if (wire == Wire.Varint) CodeTicks = reader.ReadInt64();
							else throw new ProtocolBufferException.InvalidWireType(2, "CodeTicks");
							break;
						case 3:
							if (wire == Wire.Varint) ServerToClientBytesSent = reader.ReadUInt32();
							else throw new ProtocolBufferException.InvalidWireType(3, "ServerToClientBytesSent");
							break;
						case 4:
							if (wire == Wire.Varint) ServerToClientBytesReceived = reader.ReadUInt32();
							else throw new ProtocolBufferException.InvalidWireType(4, "ServerToClientBytesReceived");
							break;
						case 10:
							if (wire == Wire.Varint) ServerToClientMessagesSent = reader.ReadUInt32();
							else throw new ProtocolBufferException.InvalidWireType(10, "ServerToClientMessagesSent");
							break;
						case 11:
							if (wire == Wire.Varint) ServerToClientMessagesReceived = reader.ReadUInt32();
							else throw new ProtocolBufferException.InvalidWireType(11, "ServerToClientMessagesReceived");
							break;
						case 5:
							if (wire == Wire.Varint) ServerToWebserviceBytesSent = reader.ReadUInt32();
							else throw new ProtocolBufferException.InvalidWireType(5, "ServerToWebserviceBytesSent");
							break;
						case 6:
							if (wire == Wire.Varint) ServerToWebserviceBytesReceived = reader.ReadUInt32();
							else throw new ProtocolBufferException.InvalidWireType(6, "ServerToWebserviceBytesReceived");
							break;
						case 14:
							if (wire == Wire.Varint) ServerToWebserviceRequests = reader.ReadUInt32();
							else throw new ProtocolBufferException.InvalidWireType(14, "ServerToWebserviceRequests");
							break;
						case 15:
							if (wire == Wire.Varint) ServerToWebserviceRequestsError = reader.ReadUInt32();
							else throw new ProtocolBufferException.InvalidWireType(15, "ServerToWebserviceRequestsError");
							break;
						case 16:
							if (wire == Wire.Varint) ServerToWebserviceRequestsFailed = reader.ReadUInt32();
							else throw new ProtocolBufferException.InvalidWireType(16, "ServerToWebserviceRequestsFailed");
							break;
						case 17:
							if (wire == Wire.Varint) ServerToWebserviceRequestsTime = reader.ReadUInt32();
							else throw new ProtocolBufferException.InvalidWireType(17, "ServerToWebserviceRequestsTime");
							break;
						case 7:
							if (wire == Wire.Varint) ServerToExternalSiteBytesSent = reader.ReadUInt32();
							else throw new ProtocolBufferException.InvalidWireType(7, "ServerToExternalSiteBytesSent");
							break;
						case 8:
							if (wire == Wire.Varint) ServerToExternalSiteBytesReceived = reader.ReadUInt32();
							else throw new ProtocolBufferException.InvalidWireType(8, "ServerToExternalSiteBytesReceived");
							break;
						case 12:
							if (wire == Wire.Varint) ServerToExternalSiteRequests = reader.ReadUInt32();
							else throw new ProtocolBufferException.InvalidWireType(12, "ServerToExternalSiteRequests");
							break;
						case 9:
							if (wire == Wire.Varint) ServerCPUAborts = reader.ReadUInt32();
							else throw new ProtocolBufferException.InvalidWireType(9, "ServerCPUAborts");
							break;
						// Unknown tags are skipped using their wire type, so messages carrying
						// extra fields still decode.
						default:
							reader.Skip(tag, wire); break;
					}
				}
			}
			
			/// <summary>
			/// Uses the same non-zero conditions and tag numbers as Serialize. For example, GameId
			/// 5 alone gives a total of GetTagSize(1) plus GetUInt32Size(5).
			/// </summary>
			public int CalculateSize(object sizeCacheId)
			{
				if (cachedSizeId == sizeCacheId) return cachedSize;
				int size = 0;
				if (GameId != 0)
					size += CodedFormatSize.GetTagSize(1) + CodedFormatSize.GetUInt32Size(GameId);
				if (CodeTicks != 0L)
					size += CodedFormatSize.GetTagSize(2) + CodedFormatSize.GetInt64Size(CodeTicks);
				if (ServerToClientBytesSent != 0)
					size += CodedFormatSize.GetTagSize(3) + CodedFormatSize.GetUInt32Size(ServerToClientBytesSent);
				if (ServerToClientBytesReceived != 0)
					size += CodedFormatSize.GetTagSize(4) + CodedFormatSize.GetUInt32Size(ServerToClientBytesReceived);
				if (ServerToClientMessagesSent != 0)
					size += CodedFormatSize.GetTagSize(10) + CodedFormatSize.GetUInt32Size(ServerToClientMessagesSent);
				if (ServerToClientMessagesReceived != 0)
					size += CodedFormatSize.GetTagSize(11) + CodedFormatSize.GetUInt32Size(ServerToClientMessagesReceived);
				if (ServerToWebserviceBytesSent != 0)
					size += CodedFormatSize.GetTagSize(5) + CodedFormatSize.GetUInt32Size(ServerToWebserviceBytesSent);
				if (ServerToWebserviceBytesReceived != 0)
					size += CodedFormatSize.GetTagSize(6) + CodedFormatSize.GetUInt32Size(ServerToWebserviceBytesReceived);
				if (ServerToWebserviceRequests != 0)
					size += CodedFormatSize.GetTagSize(14) + CodedFormatSize.GetUInt32Size(ServerToWebserviceRequests);
				if (ServerToWebserviceRequestsError != 0)
					size += CodedFormatSize.GetTagSize(15) + CodedFormatSize.GetUInt32Size(ServerToWebserviceRequestsError);
				if (ServerToWebserviceRequestsFailed != 0)
					size += CodedFormatSize.GetTagSize(16) + CodedFormatSize.GetUInt32Size(ServerToWebserviceRequestsFailed);
				if (ServerToWebserviceRequestsTime != 0)
					size += CodedFormatSize.GetTagSize(17) + CodedFormatSize.GetUInt32Size(ServerToWebserviceRequestsTime);
				if (ServerToExternalSiteBytesSent != 0)
					size += CodedFormatSize.GetTagSize(7) + CodedFormatSize.GetUInt32Size(ServerToExternalSiteBytesSent);
				if (ServerToExternalSiteBytesReceived != 0)
					size += CodedFormatSize.GetTagSize(8) + CodedFormatSize.GetUInt32Size(ServerToExternalSiteBytesReceived);
				if (ServerToExternalSiteRequests != 0)
					size += CodedFormatSize.GetTagSize(12) + CodedFormatSize.GetUInt32Size(ServerToExternalSiteRequests);
				if (ServerCPUAborts != 0)
					size += CodedFormatSize.GetTagSize(9) + CodedFormatSize.GetUInt32Size(ServerCPUAborts);
				
				cachedSizeId = sizeCacheId;
				cachedSize = size;
				return size;
			}
		}
		
		/// <summary>
		/// Reply to the session stats call: a State string and a repeated list of endpoint strings
		/// under tag 2.
		/// </summary>
		public class SessionStatsOutput : IMessage
		{
			private object cachedSizeId;
			private int cachedSize;
			
			public string State { get; set; }
			public List<string> APIEndpoints { get; set; }
			
			public void Serialize(CodedFormatWriter writer, object sizeCacheId)
			{
				if (State != null)
				{
					writer.WriteTag(1, Wire.LengthDelimited);
					writer.WriteString(State);
				}
				
				// Null or empty lists write nothing. Null elements inside the list are skipped, so
				// two non-null entries out of three produce exactly two tag-2 fields.
				if (APIEndpoints != null && APIEndpoints.Count > 0)
				{
					foreach (string o in APIEndpoints)
					{
						if (o != null)
						{
							writer.WriteTag(2, Wire.LengthDelimited);
							writer.WriteString(o);
						}
					}
				}
			}
			
			public void Deserialize(CodedFormatReader reader)
			{
				int tag;
				Wire wire;
				// Decoding appends to APIEndpoints and does not clear it, so decoding twice into
				// one instance accumulates entries.
				while(reader.ReadHeader(out tag, out wire))
				{
					switch (tag)
					{
						case 1:
							if (wire == Wire.LengthDelimited) State = reader.ReadString();
							else throw new ProtocolBufferException.InvalidWireType(1, "State");
							break;
						case 2:
							if (wire == Wire.LengthDelimited)
							{
								// The list is created only when the first tag 2 arrives. If none
								// arrive and the instance is fresh, APIEndpoints stays null rather
								// than empty.
								if (APIEndpoints == null) APIEndpoints = new List<string>();
								APIEndpoints.Add(reader.ReadString());
							}
							else throw new ProtocolBufferException.InvalidWireType(2, "APIEndpoints");
							break;
						default:
							reader.Skip(tag, wire); break;
					}
				}
			}
			
			public int CalculateSize(object sizeCacheId)
			{
				if (cachedSizeId == sizeCacheId) return cachedSize;
				int size = 0;
				if (State != null)
					size += CodedFormatSize.GetTagSize(1) + CodedFormatSize.GetStringSize(State);
				
				// The conditions mirror Serialize, so the cached size matches the written length.
				if (APIEndpoints != null && APIEndpoints.Count > 0)
				{
					foreach (string o in APIEndpoints)
					{
						if (o != null)
							size += CodedFormatSize.GetTagSize(2) + CodedFormatSize.GetStringSize(o);
					}
				}
				
				cachedSizeId = sizeCacheId;
				cachedSize = size;
				return size;
			}
		}
		
		/// <summary>
		/// Wraps method 510. Callers fill the public fields and set Channel, then call Call or
		/// CallAsync; a subclass supplies Convert to turn the reply into T.
		/// </summary>
		public abstract class SessionStatsCall<T>
		{
			/// <summary>
			/// Must be set before either call method runs, because both dereference it without a
			/// check.
			/// </summary>
			public Protocol Channel;
			/// <summary>
			/// Set by CallAsync and not cleared anywhere in this class, so each instance accepts a
			/// single asynchronous call.
			/// </summary>
			private bool inUse;
			private Callback<T> onSuccess;
			
			public string ServerId;
			public int AppDomains;
			public int ServerTypes;
			public int MachineCPU;
			public int ProcessCPU;
			public int MemoryUsage;
			public int AvaliableMemory;
			public int FreeMemory;
			/// <summary>
			/// The two lists are passed into the input message by reference, so changes made to
			/// them before sending show up in what is serialized.
			/// </summary>
			public List<SessionStatsRoom> RunningRooms;
			public List<SessionStatsExtra> UsedResources;
			public uint APIRequests;
			public uint APIRequestsError;
			public uint APIRequestsFailed;
			public uint APIRequestsExecuting;
			public uint APIRequestsQueued;
			public uint APIRequestsTime;
			public long ServerUnixTimeUtc;
			
			/// <summary>
			/// Runs on both the synchronous and asynchronous paths, receiving the decoded reply
			/// message.
			/// </summary>
			public abstract T Convert(SessionStatsOutput output);
			
			/// <summary>
			/// Synchronous path: builds the input from the current field values, sends it under id
			/// 510, and converts the returned output. It does not consult or set inUse.
			/// </summary>
			public T Call()
			{
				return Convert(Channel.Call<SessionStatsInput, SessionStatsOutput, PlayerIOError>(510, new SessionStatsInput
				{
					ServerId = ServerId, AppDomains = AppDomains, ServerTypes = ServerTypes, MachineCPU = MachineCPU,
					ProcessCPU = ProcessCPU, MemoryUsage = MemoryUsage, AvaliableMemory = AvaliableMemory, FreeMemory = FreeMemory,
					RunningRooms = RunningRooms, UsedResources = UsedResources, APIRequests = APIRequests,
					APIRequestsError = APIRequestsError, APIRequestsFailed = APIRequestsFailed, APIRequestsExecuting = APIRequestsExecuting,
					APIRequestsQueued = APIRequestsQueued, APIRequestsTime = APIRequestsTime, ServerUnixTimeUtc = ServerUnixTimeUtc
				}));
			}
			
			/// <summary>
			/// Asynchronous path: records onSuccess and sends the request. A second call on the
			/// same instance throws "Caller already in use".
			/// </summary>
			public void CallAsync(Callback<T> onSuccess, Callback<PlayerIOError> onError)
			{
				if (!inUse)
				{
					// The flag is set before dispatch, so a re-entrant CallAsync raised from
					// within Channel.Call also throws.
					inUse = true;
					this.onSuccess = onSuccess;
					
					var input = new SessionStatsInput
					{
						ServerId = ServerId, AppDomains = AppDomains, ServerTypes = ServerTypes, MachineCPU = MachineCPU,
						ProcessCPU = ProcessCPU, MemoryUsage = MemoryUsage, AvaliableMemory = AvaliableMemory, FreeMemory = FreeMemory,
						RunningRooms = RunningRooms, UsedResources = UsedResources, APIRequests = APIRequests,
						APIRequestsError = APIRequestsError, APIRequestsFailed = APIRequestsFailed, APIRequestsExecuting = APIRequestsExecuting,
						APIRequestsQueued = APIRequestsQueued, APIRequestsTime = APIRequestsTime, ServerUnixTimeUtc = ServerUnixTimeUtc
					};
					// The private success method receives the reply so that Convert runs first.
					// onError is passed straight through, so errors never reach Convert.
					Channel.Call<SessionStatsInput, SessionStatsOutput, PlayerIOError>(510, input, success, onError);
				}
				else throw new Exception("Caller already in use");
			}
			
			/// <summary>
			/// Convert runs even when onSuccess is null, so any exception it throws surfaces on the
			/// callback path whether or not a handler was given.
			/// </summary>
			private void success(SessionStatsOutput output)
			{
				var res = Convert(output);
				if (onSuccess != null) onSuccess(res);
			}
		}
		
		/// <summary>
		/// Request for method 513: three optional strings under tags 1 to 3, each written only when
		/// non-null.
		/// </summary>
		public class GetMachineInfoInput : IMessage
		{
			private object cachedSizeId;
			private int cachedSize;
			
			public string ClusterAccessKey { get; set; }
			public string GameCodeId { get; set; }
			public string MachineId { get; set; }
			
			public void Serialize(CodedFormatWriter writer, object sizeCacheId)
			{
				if (ClusterAccessKey != null)
				{
					writer.WriteTag(1, Wire.LengthDelimited);
					writer.WriteString(ClusterAccessKey);
				}
				
				if (GameCodeId != null)
				{
					writer.WriteTag(2, Wire.LengthDelimited);
					writer.WriteString(GameCodeId);
				}
				
				if (MachineId != null)
				{
					writer.WriteTag(3, Wire.LengthDelimited);
					writer.WriteString(MachineId);
				}
			}
			
			public void Deserialize(CodedFormatReader reader)
			{
				int tag;
				Wire wire;
				// Every known tag must be LengthDelimited. A repeated tag overwrites the earlier
				// value, and unknown tags are skipped.
				while(reader.ReadHeader(out tag, out wire))
				{
					switch (tag)
					{
						case 1:
							if (wire == Wire.LengthDelimited) ClusterAccessKey = reader.ReadString();
							else throw new ProtocolBufferException.InvalidWireType(1, "ClusterAccessKey");
							break;
						case 2:
							if (wire == Wire.LengthDelimited) GameCodeId = reader.ReadString();
							else throw new ProtocolBufferException.InvalidWireType(2, "GameCodeId");
							break;
						case 3:
							if (wire == Wire.LengthDelimited) MachineId = reader.ReadString();
							else throw new ProtocolBufferException.InvalidWireType(3, "MachineId");
							break;
						default:
							reader.Skip(tag, wire); break;
					}
				}
			}
			
			/// <summary>
			/// Empty strings still count a tag and a length prefix, because only null is excluded.
			/// </summary>
			public int CalculateSize(object sizeCacheId)
			{
				if (cachedSizeId == sizeCacheId) return cachedSize;
				int size = 0;
				if (ClusterAccessKey != null)
					size += CodedFormatSize.GetTagSize(1) + CodedFormatSize.GetStringSize(ClusterAccessKey);
				if (GameCodeId != null)
					size += CodedFormatSize.GetTagSize(2) + CodedFormatSize.GetStringSize(GameCodeId);
				if (MachineId != null)
					size += CodedFormatSize.GetTagSize(3) + CodedFormatSize.GetStringSize(MachineId);
				
				cachedSizeId = sizeCacheId;
				cachedSize = size;
				return size;
			}
		}
		
		/// <summary>
		/// Reply for method 513: a repeated list of strings under tag 1.
		/// </summary>
		public class GetMachineInfoOutput : IMessage
		{
			private object cachedSizeId;
			private int cachedSize;
			
			public List<string> FileUrls { get; set; }
			
			public void Serialize(CodedFormatWriter writer, object sizeCacheId)
			{
				// Null elements are dropped on write, so the count written may be lower than
				// FileUrls.Count.
				if (FileUrls != null && FileUrls.Count > 0)
				{
					foreach (string o in FileUrls)
					{
						if (o != null)
						{
							writer.WriteTag(1, Wire.LengthDelimited);
							writer.WriteString(o);
						}
					}
				}
			}
			
			public void Deserialize(CodedFormatReader reader)
			{
				int tag;
				Wire wire;
				while(reader.ReadHeader(out tag, out wire))
				{
					switch (tag)
					{
						case 1:
							if (wire == Wire.LengthDelimited)
							{
								// The list is created lazily on the first tag 1 and appended to on
								// each later one. An existing list is extended rather than
								// replaced.
								if (FileUrls == null) FileUrls = new List<string>();
								FileUrls.Add(reader.ReadString());
							}
							else throw new ProtocolBufferException.InvalidWireType(1, "FileUrls");
							break;
						default:
							reader.Skip(tag, wire); break;
					}
				}
			}
			
			public int CalculateSize(object sizeCacheId)
			{
				if (cachedSizeId == sizeCacheId) return cachedSize;
				int size = 0;
				if (FileUrls != null && FileUrls.Count > 0)
				{
					foreach (string o in FileUrls)
					{
						if (o != null)
							size += CodedFormatSize.GetTagSize(1) + CodedFormatSize.GetStringSize(o);
					}
				}
				
				cachedSizeId = sizeCacheId;
				cachedSize = size;
				return size;
			}
		}
		
		/// <summary>
		/// Same pattern as the session stats wrapper, but for method 513 with three string inputs.
		/// </summary>
		public abstract class GetMachineInfoCall<T>
		{
			public Protocol Channel;
			private bool inUse;
			private Callback<T> onSuccess;
			
			public string ClusterAccessKey;
			public string GameCodeId;
			public string MachineId;
			
			public abstract T Convert(GetMachineInfoOutput output);
			
			public T Call()
			{
				// Synchronous and unguarded by inUse, so it can be called repeatedly, including
				// after CallAsync.
				return Convert(Channel.Call<GetMachineInfoInput, GetMachineInfoOutput, PlayerIOError>(513, new GetMachineInfoInput { ClusterAccessKey = ClusterAccessKey, GameCodeId = GameCodeId, MachineId = MachineId }));
			}
			
			public void CallAsync(Callback<T> onSuccess, Callback<PlayerIOError> onError)
			{
				if (!inUse)
				{
					// Never reset, so the next CallAsync on this instance throws.
					inUse = true;
					this.onSuccess = onSuccess;
					
					var input = new GetMachineInfoInput { ClusterAccessKey = ClusterAccessKey, GameCodeId = GameCodeId, MachineId = MachineId };
					Channel.Call<GetMachineInfoInput, GetMachineInfoOutput, PlayerIOError>(513, input, success, onError);
				}
				else throw new Exception("Caller already in use");
			}
			
			/// <summary>
			/// Converts the reply first and then invokes onSuccess only if one was provided.
			/// </summary>
			private void success(GetMachineInfoOutput output)
			{
				var res = Convert(output);
				if (onSuccess != null) onSuccess(res);
			}
		}
		
		/// <summary>
		/// Two optional strings under tags 1 and 2, written as ordinary length-delimited fields
		/// with no further transformation in this code.
		/// </summary>
		public class LoginInput : IMessage
		{
			private object cachedSizeId;
			private int cachedSize;
			
			public string Username { get; set; }
			public string Password { get; set; }
			
			public void Serialize(CodedFormatWriter writer, object sizeCacheId)
			{
				if (Username != null)
				{
					writer.WriteTag(1, Wire.LengthDelimited);
					writer.WriteString(Username);
				}
				
				if (Password != null)
				{
					writer.WriteTag(2, Wire.LengthDelimited);
					writer.WriteString(Password);
				}
			}
			
			/// <summary>
			/// Both tags must be LengthDelimited. A later occurrence replaces the earlier value,
			/// and unknown tags are skipped.
			/// </summary>
			public void Deserialize(CodedFormatReader reader)
			{
				int tag;
				Wire wire;
				while(reader.ReadHeader(out tag, out wire))
				{
					switch (tag)
					{
						case 1:
							if (wire == Wire.LengthDelimited) Username = reader.ReadString();
							else throw new ProtocolBufferException.InvalidWireType(1, "Username");
							break;
						case 2:
							if (wire == Wire.LengthDelimited) Password = reader.ReadString();
							else throw new ProtocolBufferException.InvalidWireType(2, "Password");
							break;
						default:
							reader.Skip(tag, wire); break;
					}
				}
			}
			
			/// <summary>
			/// Sums tag and string sizes for each non-null field and caches the total by the
			/// reference of sizeCacheId.
			/// </summary>
			public int CalculateSize(object sizeCacheId)
			{
				if (cachedSizeId == sizeCacheId) return cachedSize;
				int size = 0;
				if (Username != null)
					size += CodedFormatSize.GetTagSize(1) + CodedFormatSize.GetStringSize(Username);
				if (Password != null)
					size += CodedFormatSize.GetTagSize(2) + CodedFormatSize.GetStringSize(Password);
				
				cachedSizeId = sizeCacheId;
				cachedSize = size;
				return size;
			}
		}
		
		public partial class LoginOutput : IMessage
		{
			/// <summary>
			/// Cache state for the size of this message, compared by reference against the
			/// sizeCacheId passed in.
			/// </summary>
			private object cachedSizeId;
			private int cachedSize;
			
			public string Token { get; set; }
			public string Endpoint { get; set; }
			
			/// <summary>
			/// Writes Token as tag 1 and Endpoint as tag 2. Each is written only when non-null, so
			/// an empty reply encodes to zero bytes.
			/// </summary>
			public void Serialize(CodedFormatWriter writer, object sizeCacheId)
			{
				if (Token != null)
				{
					writer.WriteTag(1, Wire.LengthDelimited);
					writer.WriteString(Token);
				}
				
				if (Endpoint != null)
				{
					writer.WriteTag(2, Wire.LengthDelimited);
					writer.WriteString(Endpoint);
				}
			}
		}
	}
}
