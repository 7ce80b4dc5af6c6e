using System.Collections.Generic;

namespace PlayerIOClient.Internal
{
	public abstract partial class Protocol
	{
		/// <summary>SaveObjectChangesArgs' missing half: the fields behind its properties and its size cache.</summary>
		public partial class SaveObjectChangesArgs
		{
			object cachedSizeId;
			int cachedSize;
			LockType hi;
			List<BigDBChangeset> hj;
			bool hk;
		}

		/// <summary>A room data entry of the session stats: a key/value pair.</summary>
		public class RoomDataEntry : identifier116, IMessage { }

		/// <summary>SessionStatsRoom's missing half: its fields, in the tags its CalculateSize counts, and their wire form.</summary>
		public partial class SessionStatsRoom
		{
			object cachedSizeId;
			int cachedSize;
			public string RoomId { get; set; }
			public int OnlineUsers { get; set; }
			public List<RoomDataEntry> RoomData { get; set; }
			public List<uint> ConnectionIds { get; set; }
			public List<string> ConnectedUserIds { get; set; }

			public void Serialize(CodedFormatWriter writer, object sizeCacheId)
			{
				if (RoomId != null) { writer.WriteTag(1, WireType.LengthDelimited); writer.WriteString(RoomId); }
				if (OnlineUsers != 0) { writer.WriteTag(2, WireType.Varint); writer.WriteInt32(OnlineUsers); }
				if (RoomData != null) foreach (var o in RoomData) if (o != null) { writer.WriteTag(3, WireType.LengthDelimited); writer.WriteMessage(o, sizeCacheId); }
				if (ConnectionIds != null) foreach (var o in ConnectionIds) { writer.WriteTag(4, WireType.Varint); writer.WriteUInt32(o); }
				if (ConnectedUserIds != null) foreach (var o in ConnectedUserIds) if (o != null) { writer.WriteTag(5, WireType.LengthDelimited); writer.WriteString(o); }
			}

			public void Deserialize(CodedFormatReader reader)
			{
				int fieldNumber;
				WireType wireType;
				while (reader.ReadHeader(out fieldNumber, out wireType))
				{
					switch (fieldNumber)
					{
						case 1: if (wireType == WireType.LengthDelimited) { RoomId = reader.ReadString(); } else { throw new ProtocolBufferException.InvalidWireType(1, "RoomId"); } break;
						case 2: if (wireType == WireType.Varint) { OnlineUsers = reader.ReadInt32(); } else { throw new ProtocolBufferException.InvalidWireType(2, "OnlineUsers"); } break;
						case 3: if (wireType == WireType.LengthDelimited) { if (RoomData == null) RoomData = new List<RoomDataEntry>(); RoomData.Add(reader.ReadMessage(new RoomDataEntry())); } else { throw new ProtocolBufferException.InvalidWireType(3, "RoomData"); } break;
						case 4: if (wireType == WireType.Varint) { if (ConnectionIds == null) ConnectionIds = new List<uint>(); ConnectionIds.Add(reader.ReadUInt32()); } else { throw new ProtocolBufferException.InvalidWireType(4, "ConnectionIds"); } break;
						case 5: if (wireType == WireType.LengthDelimited) { if (ConnectedUserIds == null) ConnectedUserIds = new List<string>(); ConnectedUserIds.Add(reader.ReadString()); } else { throw new ProtocolBufferException.InvalidWireType(5, "ConnectedUserIds"); } break;
						default: reader.Skip(fieldNumber, wireType); break;
					}
				}
			}
		}

		/// <summary>LoginOutput's missing half: reading its token and endpoint, and their size.</summary>
		public partial class LoginOutput
		{
			public void Deserialize(CodedFormatReader reader)
			{
				int fieldNumber;
				WireType wireType;
				while (reader.ReadHeader(out fieldNumber, out wireType))
				{
					switch (fieldNumber)
					{
						case 1: if (wireType == WireType.LengthDelimited) { Token = reader.ReadString(); } else { throw new ProtocolBufferException.InvalidWireType(1, "Token"); } break;
						case 2: if (wireType == WireType.LengthDelimited) { Endpoint = reader.ReadString(); } else { throw new ProtocolBufferException.InvalidWireType(2, "Endpoint"); } break;
						default: reader.Skip(fieldNumber, wireType); break;
					}
				}
			}

			public int CalculateSize(object sizeCacheId)
			{
				if (cachedSizeId == sizeCacheId) return cachedSize;
				int size = 0;
				if (Token != null) size += CodedFormatSize.GetTagSize(1) + CodedFormatSize.GetStringSize(Token);
				if (Endpoint != null) size += CodedFormatSize.GetTagSize(2) + CodedFormatSize.GetStringSize(Endpoint);
				cachedSizeId = sizeCacheId;
				cachedSize = size;
				return size;
			}
		}
		/// <summary>LoadIndexRangeOutput's missing half: its size, as Serialize writes it.</summary>
		public partial class LoadIndexRangeOutput
		{
			public int CalculateSize(object sizeCacheId)
			{
				if (cachedSizeId == sizeCacheId) return cachedSize;
				int size = 0;
				if (Objects != null)
					foreach (BigDBObject val in Objects)
						if (val != null)
							size += SizeCalculator.GetTagSize(1) + SizeCalculator.GetMessageSize(val, sizeCacheId);
				cachedSizeId = sizeCacheId;
				cachedSize = size;
				return size;
			}
		}

		/// <summary>Session stats arguments (510), in the tags of the server heartbeat identifier679.</summary>
		public class SessionStatsInput : IProtobufMessage
		{
			private object cachedSizeId;
			private int cachedSize;
			public string ServerId { get; set; }
			public int AppDomains { get; set; }
			public int ServerTypes { get; set; }
			public int MachineCPU { get; set; }
			public int ProcessCPU { get; set; }
			public int MemoryUsage { get; set; }
			public int AvaliableMemory { get; set; }
			public int FreeMemory { get; set; }
			public List<SessionStatsRoom> RunningRooms { get; set; }
			public List<SessionStatsExtra> UsedResources { get; set; }
			public uint APIRequests { get; set; }
			public uint APIRequestsError { get; set; }
			public uint APIRequestsFailed { get; set; }
			public uint APIRequestsExecuting { get; set; }
			public uint APIRequestsQueued { get; set; }
			public uint APIRequestsTime { get; set; }
			public long ServerUnixTimeUtc { get; set; }

			public void Serialize(identifier1022 writer, object sizeCacheId)
			{
				if (ServerId != null) { writer.WriteTag(2, WireType.LengthDelimited); writer.WriteString(ServerId); }
				if (AppDomains != 0) { writer.WriteTag(3, WireType.Varint); writer.WriteInt32(AppDomains); }
				if (ServerTypes != 0) { writer.WriteTag(4, WireType.Varint); writer.WriteInt32(ServerTypes); }
				if (MachineCPU != 0) { writer.WriteTag(5, WireType.Varint); writer.WriteInt32(MachineCPU); }
				if (ProcessCPU != 0) { writer.WriteTag(6, WireType.Varint); writer.WriteInt32(ProcessCPU); }
				if (MemoryUsage != 0) { writer.WriteTag(7, WireType.Varint); writer.WriteInt32(MemoryUsage); }
				if (AvaliableMemory != 0) { writer.WriteTag(8, WireType.Varint); writer.WriteInt32(AvaliableMemory); }
				if (FreeMemory != 0) { writer.WriteTag(9, WireType.Varint); writer.WriteInt32(FreeMemory); }
				if (RunningRooms != null) foreach (var x in RunningRooms) if (x != null) { writer.WriteTag(11, WireType.LengthDelimited); writer.WriteMessage(x, sizeCacheId); }
				if (UsedResources != null) foreach (var x in UsedResources) if (x != null) { writer.WriteTag(12, WireType.LengthDelimited); writer.WriteMessage(x, sizeCacheId); }
				if (APIRequests != 0) { writer.WriteTag(13, WireType.Varint); writer.WriteUInt32(APIRequests); }
				if (APIRequestsError != 0) { writer.WriteTag(14, WireType.Varint); writer.WriteUInt32(APIRequestsError); }
				if (APIRequestsFailed != 0) { writer.WriteTag(15, WireType.Varint); writer.WriteUInt32(APIRequestsFailed); }
				if (APIRequestsExecuting != 0) { writer.WriteTag(16, WireType.Varint); writer.WriteUInt32(APIRequestsExecuting); }
				if (APIRequestsQueued != 0) { writer.WriteTag(17, WireType.Varint); writer.WriteUInt32(APIRequestsQueued); }
				if (APIRequestsTime != 0) { writer.WriteTag(18, WireType.Varint); writer.WriteUInt32(APIRequestsTime); }
				if (ServerUnixTimeUtc != 0) { writer.WriteTag(19, WireType.Varint); writer.WriteInt64(ServerUnixTimeUtc); }
			}

			public void Deserialize(identifier1020 reader)
			{
				int fieldNumber;
				WireType wireType;
				while (reader.ReadHeader(out fieldNumber, out wireType))
				{
					switch (fieldNumber)
					{
						case 2: if (wireType == WireType.LengthDelimited) { ServerId = reader.ReadString(); } else { throw new ProtobufException.InvalidProtobufStream(2, "ServerId"); } break;
						case 3: if (wireType == WireType.Varint) { AppDomains = reader.ReadInt32(); } else { throw new ProtobufException.InvalidProtobufStream(3, "AppDomains"); } break;
						case 4: if (wireType == WireType.Varint) { ServerTypes = reader.ReadInt32(); } else { throw new ProtobufException.InvalidProtobufStream(4, "ServerTypes"); } break;
						case 5: if (wireType == WireType.Varint) { MachineCPU = reader.ReadInt32(); } else { throw new ProtobufException.InvalidProtobufStream(5, "MachineCPU"); } break;
						case 6: if (wireType == WireType.Varint) { ProcessCPU = reader.ReadInt32(); } else { throw new ProtobufException.InvalidProtobufStream(6, "ProcessCPU"); } break;
						case 7: if (wireType == WireType.Varint) { MemoryUsage = reader.ReadInt32(); } else { throw new ProtobufException.InvalidProtobufStream(7, "MemoryUsage"); } break;
						case 8: if (wireType == WireType.Varint) { AvaliableMemory = reader.ReadInt32(); } else { throw new ProtobufException.InvalidProtobufStream(8, "AvaliableMemory"); } break;
						case 9: if (wireType == WireType.Varint) { FreeMemory = reader.ReadInt32(); } else { throw new ProtobufException.InvalidProtobufStream(9, "FreeMemory"); } break;
						case 11: if (wireType == WireType.LengthDelimited) { if (RunningRooms == null) RunningRooms = new List<SessionStatsRoom>(); RunningRooms.Add(reader.ReadMessage(new SessionStatsRoom())); } else { throw new ProtobufException.InvalidProtobufStream(11, "RunningRooms"); } break;
						case 12: if (wireType == WireType.LengthDelimited) { if (UsedResources == null) UsedResources = new List<SessionStatsExtra>(); UsedResources.Add(reader.ReadMessage(new SessionStatsExtra())); } else { throw new ProtobufException.InvalidProtobufStream(12, "UsedResources"); } break;
						case 13: if (wireType == WireType.Varint) { APIRequests = reader.ReadUInt32(); } else { throw new ProtobufException.InvalidProtobufStream(13, "APIRequests"); } break;
						case 14: if (wireType == WireType.Varint) { APIRequestsError = reader.ReadUInt32(); } else { throw new ProtobufException.InvalidProtobufStream(14, "APIRequestsError"); } break;
						case 15: if (wireType == WireType.Varint) { APIRequestsFailed = reader.ReadUInt32(); } else { throw new ProtobufException.InvalidProtobufStream(15, "APIRequestsFailed"); } break;
						case 16: if (wireType == WireType.Varint) { APIRequestsExecuting = reader.ReadUInt32(); } else { throw new ProtobufException.InvalidProtobufStream(16, "APIRequestsExecuting"); } break;
						case 17: if (wireType == WireType.Varint) { APIRequestsQueued = reader.ReadUInt32(); } else { throw new ProtobufException.InvalidProtobufStream(17, "APIRequestsQueued"); } break;
						case 18: if (wireType == WireType.Varint) { APIRequestsTime = reader.ReadUInt32(); } else { throw new ProtobufException.InvalidProtobufStream(18, "APIRequestsTime"); } break;
						case 19: if (wireType == WireType.Varint) { ServerUnixTimeUtc = reader.ReadInt64(); } else { throw new ProtobufException.InvalidProtobufStream(19, "ServerUnixTimeUtc"); } break;
						default: reader.Skip(fieldNumber, wireType); break;
					}
				}
			}

			public int CalculateSize(object sizeCacheId)
			{
				if (cachedSizeId == sizeCacheId) return cachedSize;
				int size = 0;
				if (ServerId != null) size += identifier1021.GetTagSize(2) + identifier1021.GetStringSize(ServerId);
				if (AppDomains != 0) size += identifier1021.GetTagSize(3) + identifier1021.GetInt32Size(AppDomains);
				if (ServerTypes != 0) size += identifier1021.GetTagSize(4) + identifier1021.GetInt32Size(ServerTypes);
				if (MachineCPU != 0) size += identifier1021.GetTagSize(5) + identifier1021.GetInt32Size(MachineCPU);
				if (ProcessCPU != 0) size += identifier1021.GetTagSize(6) + identifier1021.GetInt32Size(ProcessCPU);
				if (MemoryUsage != 0) size += identifier1021.GetTagSize(7) + identifier1021.GetInt32Size(MemoryUsage);
				if (AvaliableMemory != 0) size += identifier1021.GetTagSize(8) + identifier1021.GetInt32Size(AvaliableMemory);
				if (FreeMemory != 0) size += identifier1021.GetTagSize(9) + identifier1021.GetInt32Size(FreeMemory);
				if (RunningRooms != null) foreach (var x in RunningRooms) if (x != null) size += identifier1021.GetTagSize(11) + identifier1021.GetMessageSize(x, sizeCacheId);
				if (UsedResources != null) foreach (var x in UsedResources) if (x != null) size += identifier1021.GetTagSize(12) + identifier1021.GetMessageSize(x, sizeCacheId);
				if (APIRequests != 0) size += identifier1021.GetTagSize(13) + identifier1021.GetUInt32Size(APIRequests);
				if (APIRequestsError != 0) size += identifier1021.GetTagSize(14) + identifier1021.GetUInt32Size(APIRequestsError);
				if (APIRequestsFailed != 0) size += identifier1021.GetTagSize(15) + identifier1021.GetUInt32Size(APIRequestsFailed);
				if (APIRequestsExecuting != 0) size += identifier1021.GetTagSize(16) + identifier1021.GetUInt32Size(APIRequestsExecuting);
				if (APIRequestsQueued != 0) size += identifier1021.GetTagSize(17) + identifier1021.GetUInt32Size(APIRequestsQueued);
				if (APIRequestsTime != 0) size += identifier1021.GetTagSize(18) + identifier1021.GetUInt32Size(APIRequestsTime);
				if (ServerUnixTimeUtc != 0) size += identifier1021.GetTagSize(19) + identifier1021.GetInt64Size(ServerUnixTimeUtc);
				cachedSizeId = sizeCacheId;
				cachedSize = size;
				return size;
			}
		}

	}
}
