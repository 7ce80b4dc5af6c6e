/*
 * Defines message types nested in ApiChannelBase that move data in a field-numbered,
 * protobuf-style wire format, plus a caller that sends one request and turns the reply into a
 * result. identifier678<T> copies its public fields into a new identifier645 request and sends it
 * through Channel.Call with method number 504. It hands the identifier660 reply to the subclass's
 * Convert. identifier660 is read field by field and can report its encoded size. identifier679 and
 * identifier697 are both written and read by their own Serialize and Deserialize. CalculateSize
 * caches its sum against the reference of the sizeCacheId it was given, and identifier679's
 * Serialize writes exactly the fields its CalculateSize counts, under the same conditions.
 */
namespace PlayerIOClient.Internal {
    public abstract partial class ApiChannelBase {
        public partial class identifier660 : IProtobufMessage {
            /// <summary>
            /// Reads fields until ReadHeader returns false. Each known field number must arrive
            /// with the one wire type shown, or an InvalidProtobufStream naming the field is thrown and
            /// the read stops with the fields read so far already assigned. Unknown field numbers
            /// are skipped, so a newer sender that adds fields can still be read.
            /// </summary>
            public void Deserialize(identifier1020 reader) {
                // ReadHeader fills both on every pass, and their starting values are never read.
                int fieldNumber;
                WireType wireType;
                // Each pass takes one header, and then the matching case takes exactly one value.
                // Every case must consume the value it accepts, or the next ReadHeader would start
                // inside that value instead of at the next header.
                while (reader.ReadHeader(out fieldNumber, out wireType)) {
                    switch (fieldNumber) {
                        // Field 1 is a length-delimited string. If it appears twice, the second
                        // ReadString overwrites the first, so the last occurrence wins. The same
                        // holds for every non-repeated field below.
                        case 1:
                            if (wireType == WireType.LengthDelimited) {
                                identifier661 = reader.ReadString();
                            }

                            else {
                                // Thrown before anything is read for this field, so identifier661
                                // keeps whatever value it held before this header.
                                throw new ProtobufException.InvalidProtobufStream(
                                    1, "InstanceId");
                            }

                            break;
                        case 2:
                            if (wireType == WireType.LengthDelimited) {
                                identifier662 = reader.ReadString();
                            }

                            else {
                                throw new ProtobufException.InvalidProtobufStream(
                                    2, "JoinedClusterName");
                            }

                            break;
                        case 3:
                            // Fields 3, 4, 5 and 14 are varints read as unsigned 32-bit values.
                            // They mirror the GetUInt32Size terms in CalculateSize.
                            if (wireType == WireType.Varint) {
                                identifier663 = reader.ReadUInt32();
                            }

                            else {
                                throw new ProtobufException.InvalidProtobufStream(
                                    3, "MaxPlayersPerRoom");
                            }

                            break;
                        case 4:
                            if (wireType == WireType.Varint) {
                                identifier664 = reader.ReadUInt32();
                            }

                            else {
                                throw new ProtobufException.InvalidProtobufStream(
                                    4, "MaxCPUWatchTime");
                            }

                            break;
                        case 5:
                            if (wireType == WireType.Varint) {
                                identifier665 = reader.ReadUInt32();
                            }

                            else {
                                throw new ProtobufException.InvalidProtobufStream(
                                    5, "MaxRoomMB");
                            }

                            break;
                        case 6:
                            if (wireType == WireType.Varint) {
                                // Field 6 shares the varint wire type with the counts but is read
                                // as a bool. CalculateSize counts it only when true.
                                identifier666 = reader.ReadBool();
                            }

                            else {
                                throw new ProtobufException.InvalidProtobufStream(
                                    6, "CodescanGameCode");
                            }

                            break;
                        case 7:
                            if (wireType == WireType.LengthDelimited) {
                                // Field 7 is the only field here read as raw bytes rather than as
                                // text.
                                identifier667 = reader.ReadBytes();
                            }

                            else {
                                throw new ProtobufException.InvalidProtobufStream(
                                    7, "EncryptionKey");
                            }

                            break;
                        case 8:
                            if (wireType == WireType.LengthDelimited) {
                                // The list is created only on the first field-8 entry. If
                                // identifier668 started out null, a message with no field 8 leaves
                                // it null rather than empty, so readers of it have to allow for
                                // null.
                                if ((object)identifier668 == null) {
                                    identifier668 = new System.Collections.Generic.List<
                                        global::PlayerIOClient.Internal.ApiChannelBase.
                                            identifier171
                                    >();
                                }

                                // Field 8 is repeated. Each occurrence appends one fresh
                                // identifier171 filled by ReadMessage, so entries keep their
                                // stream order and earlier entries are never replaced.
                                identifier668.Add(
                                    reader
                                        .ReadMessage<global::PlayerIOClient.Internal.ApiChannelBase
                                            .identifier171>(
                                            new global::PlayerIOClient.Internal.ApiChannelBase
                                                .identifier171()));
                            }

                            else {
                                throw new ProtobufException.InvalidProtobufStream(
                                    8, "ValidEndpoints");
                            }

                            break;
                        case 9:
                            if (wireType == WireType.LengthDelimited) {
                                // Fields 9 to 12 and 15 to 17 follow the same single-string
                                // pattern as field 1: a length-delimited wire type is required and
                                // the last value wins.
                                identifier669 = reader.ReadString();
                            }

                            else {
                                throw new ProtobufException.InvalidProtobufStream(
                                    9, "DevelopmentServerRequiredVersion");
                            }

                            break;
                        case 10:
                            if (wireType == WireType.LengthDelimited) {
                                identifier670 = reader.ReadString();
                            }

                            else {
                                throw new ProtobufException.InvalidProtobufStream(
                                    10, "DevelopmentServerLatestVersion");
                            }

                            break;
                        case 11:
                            if (wireType == WireType.LengthDelimited) {
                                identifier671 = reader.ReadString();
                            }

                            else {
                                throw new ProtobufException.InvalidProtobufStream(
                                    11, "DevelopmentServerDownloadUrl");
                            }

                            break;
                        case 12:
                            if (wireType == WireType.LengthDelimited) {
                                identifier672 = reader.ReadString();
                            }

                            else {
                                throw new ProtobufException.InvalidProtobufStream(
                                    12, "DevelopmentServerReleaseNotes");
                            }

                            break;
                        case 13:
                            if (wireType == WireType.LengthDelimited) {
                                // Field 13 repeats like field 8, but each entry is a plain string.
                                // The list is likewise created on first use, and entries are
                                // appended in stream order.
                                if ((object)identifier673 == null) {
                                    identifier673 =
                                        new System.Collections.Generic.List<string>();
                                }

                                identifier673.Add(reader.ReadString());
                            }

                            else {
                                throw new ProtobufException.InvalidProtobufStream(
                                    13, "APIEndpoints");
                            }

                            break;
                        case 14:
                            if (wireType == WireType.Varint) {
                                identifier674 = reader.ReadUInt32();
                            }

                            else {
                                throw new ProtobufException.InvalidProtobufStream(
                                    14, "MaxRoomCloseAPIRequests");
                            }

                            break;
                        case 15:
                            if (wireType == WireType.LengthDelimited) {
                                identifier675 = reader.ReadString();
                            }

                            else {
                                throw new ProtobufException.InvalidProtobufStream(
                                    15, "ApiServerName");
                            }

                            break;
                        case 16:
                            if (wireType == WireType.LengthDelimited) {
                                identifier676 = reader.ReadString();
                            }

                            else {
                                throw new ProtobufException.InvalidProtobufStream(
                                    16, "ApiServerVersion");
                            }

                            break;
                        case 17:
                            if (wireType == WireType.LengthDelimited) {
                                identifier677 = reader.ReadString();
                            }

                            else {
                                throw new ProtobufException.InvalidProtobufStream(
                                    17, "ActivityLog");
                            }

                            break;
                        default:
                            // Any other field number is skipped without error. Skip is given the
                            // wire type so that it can tell how much of the stream the unknown
                            // value spans.
                            reader.Skip(fieldNumber, wireType);
                            break;
                    }
                }
            }

            /// <summary>
            /// Returns the encoded size of the fields set on this message. The cache test compares
            /// object references, so a second call with the same sizeCacheId returns the stored
            /// size without recounting, even if a field changed in between. A different id object
            /// forces a full recount.
            /// </summary>
            public int CalculateSize(object sizeCacheId) {
                if (cachedSizeId == sizeCacheId) {
                    return cachedSize;
                }

                // Each present field adds the size of its tag plus the size of its value. For
                // example, identifier663 = 5 adds GetTagSize(3) + GetUInt32Size(5), and
                // identifier663 = 0 adds nothing.
                int size = 0;
                // Only null is tested, so a null string is left out but an empty non-null string
                // still adds its tag and length.
                if (identifier661 != null) {
                    size += identifier1021.GetTagSize(1) + identifier1021.GetStringSize(identifier661);
                }

                if (identifier662 != null) {
                    size += identifier1021.GetTagSize(2) + identifier1021.GetStringSize(identifier662);
                }

                // A uint holding 0 takes no bytes, the same as if it had never been set.
                if (identifier663 != 0) {
                    size += identifier1021.GetTagSize(3) + identifier1021.GetUInt32Size(identifier663);
                }

                if (identifier664 != 0) {
                    size += identifier1021.GetTagSize(4) + identifier1021.GetUInt32Size(identifier664);
                }

                if (identifier665 != 0) {
                    size += identifier1021.GetTagSize(5) + identifier1021.GetUInt32Size(identifier665);
                }

                // Only true is counted. A false bool is treated as absent, like a zero number.
                if (identifier666) {
                    size += identifier1021.GetTagSize(6) + identifier1021.GetBoolSize(identifier666);
                }

                if (identifier667 != null) {
                    size += identifier1021.GetTagSize(7) + identifier1021.GetBytesSize(identifier667);
                }

                // In repeated field 8, every non-null entry adds its own tag, so three endpoints
                // add three tag sizes. Null entries add nothing. The Count test only skips the
                // loop for an empty list.
                if ((object)identifier668 != null &&
                    identifier668.Count > 0) {
                    foreach (var endpoint in identifier668) {
                        if (endpoint != null) {
                            // The same sizeCacheId is passed on to each nested message's size
                            // call, so the nested sizes belong to the same sizing pass as this
                            // one.
                            size += identifier1021.GetTagSize(8) + identifier1021.GetMessageSize(
                                endpoint, sizeCacheId);
                        }
                    }
                }

                if (identifier669 != null) {
                    size
                        += identifier1021.GetTagSize(9) + identifier1021.GetStringSize(identifier669);
                }

                if (identifier670 != null) {
                    size
                        += identifier1021.GetTagSize(10) + identifier1021.GetStringSize(identifier670);
                }

                if (identifier671 != null) {
                    size
                        += identifier1021.GetTagSize(11) + identifier1021.GetStringSize(identifier671);
                }

                if (identifier672 != null) {
                    size
                        += identifier1021.GetTagSize(12) + identifier1021.GetStringSize(identifier672);
                }

                if ((object)identifier673 != null &&
                    identifier673.Count > 0) {
                    // Repeated strings follow the same rule as field 8: one tag plus one string
                    // size per non-null entry, and nothing for nulls.
                    foreach (var apiEndpoint in identifier673) {
                        if (apiEndpoint != null) {
                            size += identifier1021.GetTagSize(13) + identifier1021.GetStringSize(
                                apiEndpoint);
                        }
                    }
                }

                if (identifier674 != 0) {
                    size
                        += identifier1021.GetTagSize(14) + identifier1021.GetUInt32Size(identifier674);
                }

                if (identifier675 != null) {
                    size += identifier1021.GetTagSize(15) + identifier1021.GetStringSize(identifier675);
                }

                if (identifier676 != null) {
                    size += identifier1021.GetTagSize(16) + identifier1021.GetStringSize(identifier676);
                }

                if (identifier677 != null) {
                    size += identifier1021.GetTagSize(17) + identifier1021.GetStringSize(identifier677);
                }

                // The id and size are stored only after the full sum is built. An exception thrown
                // part way through leaves the previous cache untouched.
                cachedSizeId = sizeCacheId;
                cachedSize = size;
                return size;
            }
        }

        /// <summary>
        /// Base for one startup request. A subclass supplies Convert, and the user sets Channel and
        /// the request fields, then uses Call for a blocking result or CallAsync for a callback.
        /// </summary>
        public abstract class identifier678<T> {
            /// <summary>
            /// Must be set before Call or CallAsync. Both dereference it directly, so a null
            /// Channel ends in a NullReferenceException.
            /// </summary>
            public ApiChannelBase Channel;
            /// <summary>
            /// Only ever set to true, and it is private to this non-partial class, so an instance
            /// accepts at most one CallAsync in its lifetime.
            /// </summary>
            private bool inUse;
            /// <summary>
            /// Holds the success callback from CallAsync until the reply arrives; success reads it.
            /// </summary>
            private Callback<T> onSuccess;
            public string ClusterAccessKey;
            public bool IsDevelopmentServer;
            public System.Collections.Generic.List<int> Ports;
            public string MachineName;
            public string Version;
            public string MachineId;
            public string os;
            public string cpu;
            public uint cpuCores;
            public uint cpuLogicalCores;
            public uint cpuAddressWidth;
            public uint cpuMaxClockSpeed;
            public uint ramMegabytes;
            public uint ramSpeed;
            /// <summary>
            /// Turns the decoded identifier660 reply into the result type. Both the blocking Call
            /// and the async success path go through it.
            /// </summary>
            public abstract T Convert(
                global::PlayerIOClient.Internal.ApiChannelBase.identifier660 output);

            /// <summary>
            /// Blocks on Channel.Call and converts the reply. It neither checks nor sets inUse, so
            /// it can run any number of times, even on an instance already used by CallAsync.
            /// </summary>
            public T Call() {
                return Convert(Channel.Call<global::PlayerIOClient.Internal.ApiChannelBase
                               .identifier645, global::PlayerIOClient.Internal.ApiChannelBase
                               .identifier660, PlayerIOError>(504,
                               new global::PlayerIOClient.Internal.ApiChannelBase.identifier645
                               () {
                                   // Each public field maps to one request property in declaration
                                   // order. The request is built anew on every call from the field
                                   // values at that moment, so changing a field between calls
                                   // changes the next request.
                                   identifier646 = ClusterAccessKey,
                                   identifier647 = IsDevelopmentServer,
                                   identifier648 = Ports,
                                   identifier649 = MachineName,
                                   identifier650 = Version,
                                   identifier651 = MachineId,
                                   identifier652 = os,
                                   identifier653 = cpu,
                                   identifier654 = cpuCores,
                                   identifier655 = cpuLogicalCores,
                                   identifier656 = cpuAddressWidth,
                                   identifier657 = cpuMaxClockSpeed,
                                   identifier658 = ramMegabytes,
                                   identifier659 = ramSpeed
                               }));
            }

            /// <summary>
            /// Sends the same request as Call but does not wait for the reply. The reply reaches
            /// the caller through success and Convert, and errors go straight to onError untouched.
            /// </summary>
            public void CallAsync(Callback<T> onSuccess, Callback<PlayerIOError> onError) {
                // Enforces the one-shot rule. The flag is set before the request is sent, so a
                // second call throws even while the first is still pending.
                if (!inUse) {
                    inUse = true;
                    // Stored before Channel.Call so that success can reach it even if the channel
                    // invokes the callback before Call returns.
                    this.onSuccess = onSuccess;
                    Channel.Call<global::PlayerIOClient.Internal.ApiChannelBase.identifier645,
                        global::PlayerIOClient.Internal.ApiChannelBase.identifier660,
                        PlayerIOError>(504,
                        new global::PlayerIOClient.Internal.ApiChannelBase.identifier645() {
                            identifier646 = ClusterAccessKey,
                            identifier647 = IsDevelopmentServer,
                            identifier648 = Ports,
                            identifier649 = MachineName,
                            identifier650 = Version,
                            identifier651 = MachineId,
                            identifier652 = os,
                            identifier653 = cpu,
                            identifier654 = cpuCores,
                            identifier655 = cpuLogicalCores,
                            identifier656 = cpuAddressWidth,
                            identifier657 = cpuMaxClockSpeed,
                            identifier658 = ramMegabytes,
                            identifier659 = ramSpeed
                        },
                        new Callback<global::PlayerIOClient.Internal.ApiChannelBase.identifier660
                        >(success), onError);
                }

                else {
                    // Reached by any second CallAsync on this instance, whether or not the first
                    // has finished.
                    throw new System.Exception("Caller already in use");
                }
            }

            /// <summary>
            /// Runs when the channel reports success.
            /// </summary>
            private void success(
                global::PlayerIOClient.Internal.ApiChannelBase.identifier660 output) {
                // Convert runs even when no onSuccess was given, so its side effects still happen
                // and the result is simply dropped.
                var result = Convert(output);
                if (onSuccess != null) {
                    onSuccess(result);
                }
            }
        }

        /// <summary>
        /// Status report message with fields 2 to 9 and 11 to 19. This class neither writes nor
        /// knows fields 1 and 10, so the default case skips them on read.
        /// </summary>
        public class identifier679 : IProtobufMessage {
            /// <summary>
            /// Reference of the sizeCacheId last given to CalculateSize. It is compared by
            /// reference, not by value.
            /// </summary>
            private object cachedSizeId;
            /// <summary>
            /// Size computed in that last pass. It stays correct only while the fields are
            /// unchanged.
            /// </summary>
            private int cachedSize;
            private string serverId;
            private int appDomains;
            private int serverTypes;
            private int machineCpu;
            private int processCpu;
            private int memoryUsage;
            private int availableMemory;
            private int freeMemory;
            private System.Collections.Generic.List<ApiChannelBase.identifier697> runningRooms;
            private System.Collections.Generic.List<ApiChannelBase.identifier703> usedResources;
            private uint apiRequests;
            private uint apiRequestsError;
            private uint apiRequestsFailed;
            private uint apiRequestsExecuting;
            private uint apiRequestsQueued;
            private uint apiRequestsTime;
            private long serverUnixTimeUtc;
            /// <summary>
            /// Every property below is a plain pass-through to its backing field with no checks, so
            /// any value, including negatives, can be set.
            /// </summary>
            public string identifier680 {
                get { return serverId; }

                set { serverId = value; }
            }

            public int identifier681 {
                get { return appDomains; }

                set { appDomains = value; }
            }

            public int identifier682 {
                get { return serverTypes; }

                set { serverTypes = value; }
            }

            public int identifier683 {
                get { return machineCpu; }

                set { machineCpu = value; }
            }

            public int identifier684 {
                get { return processCpu; }

                set { processCpu = value; }
            }

            public int identifier685 {
                get { return memoryUsage; }

                set { memoryUsage = value; }
            }

            public int identifier686 {
                get { return availableMemory; }

                set { availableMemory = value; }
            }

            public int identifier687 {
                get { return freeMemory; }

                set { freeMemory = value; }
            }

            public System.Collections.Generic.List<
                global::PlayerIOClient.Internal.ApiChannelBase.identifier697> identifier688 {
                get { return runningRooms; }

                set { runningRooms = value; }
            }

            public System.Collections.Generic.List<
                global::PlayerIOClient.Internal.ApiChannelBase.identifier703> identifier689 {
                get { return usedResources; }

                set { usedResources = value; }
            }

            public uint identifier690 {
                get { return apiRequests; }

                set { apiRequests = value; }
            }

            public uint identifier691 {
                get { return apiRequestsError; }

                set { apiRequestsError = value; }
            }

            public uint identifier692 {
                get { return apiRequestsFailed; }

                set { apiRequestsFailed = value; }
            }

            public uint identifier693 {
                get { return apiRequestsExecuting; }

                set { apiRequestsExecuting = value; }
            }

            public uint identifier694 {
                get { return apiRequestsQueued; }

                set { apiRequestsQueued = value; }
            }

            public uint identifier695 {
                get { return apiRequestsTime; }

                set { apiRequestsTime = value; }
            }

            public long identifier696 {
                get { return serverUnixTimeUtc; }

                set { serverUnixTimeUtc = value; }
            }

            /// <summary>
            /// Writes each present field as a tag then its value, in ascending field number. Its
            /// skip rules match CalculateSize case for case. Changing one without the other would
            /// make the computed size disagree with the bytes written.
            /// </summary>
            public void Serialize(
                identifier1022 writer, object sizeCacheId) {
                if (identifier680 != null) {
                    writer.WriteTag(2, WireType.LengthDelimited);
                    writer.WriteString(identifier680);
                }

                // Only exactly 0 is left out. A negative int is non-zero, so it is written.
                if (identifier681 != 0) {
                    writer.WriteTag(3, WireType.Varint);
                    writer.WriteInt32(identifier681);
                }

                if (identifier682 != 0) {
                    writer.WriteTag(4, WireType.Varint);
                    writer.WriteInt32(identifier682);
                }

                if (identifier683 != 0) {
                    writer.WriteTag(5, WireType.Varint);
                    writer.WriteInt32(identifier683);
                }

                if (identifier684 != 0) {
                    writer.WriteTag(6, WireType.Varint);
                    writer.WriteInt32(identifier684);
                }

                if (identifier685 != 0) {
                    writer.WriteTag(7, WireType.Varint);
                    writer.WriteInt32(identifier685);
                }

                if (identifier686 != 0) {
                    writer.WriteTag(8, WireType.Varint);
                    writer.WriteInt32(identifier686);
                }

                if (identifier687 != 0) {
                    writer.WriteTag(9, WireType.Varint);
                    writer.WriteInt32(identifier687);
                }

                // Each non-null room is written as its own field-11 entry. Null entries are
                // dropped silently, so fewer entries than identifier688.Count can be written.
                if ((object)identifier688 != null &&
                    identifier688.Count > 0) {
                    foreach (var room in identifier688) {
                        if (room != null) {
                            writer.WriteTag(11, WireType.LengthDelimited);
                            writer.WriteMessage(room, sizeCacheId);
                        }
                    }
                }

                // Field 12 repeats in the same way, with one tag per non-null resource.
                if ((object)identifier689 != null &&
                    identifier689.Count > 0) {
                    foreach (var resource in identifier689) {
                        if (resource != null) {
                            writer.WriteTag(12, WireType.LengthDelimited);
                            writer.WriteMessage(resource, sizeCacheId);
                        }
                    }
                }

                // From field 13 on, the counters are unsigned and use WriteUInt32, while fields 3
                // to 9 above are signed and use WriteInt32. The reader pairs each one with the
                // matching ReadUInt32 or ReadInt32.
                if (identifier690 != 0) {
                    writer.WriteTag(13, WireType.Varint);
                    writer.WriteUInt32(identifier690);
                }

                if (identifier691 != 0) {
                    writer.WriteTag(14, WireType.Varint);
                    writer.WriteUInt32(identifier691);
                }

                if (identifier692 != 0) {
                    writer.WriteTag(15, WireType.Varint);
                    writer.WriteUInt32(identifier692);
                }

                if (identifier693 != 0) {
                    writer.WriteTag(16, WireType.Varint);
                    writer.WriteUInt32(identifier693);
                }

                if (identifier694 != 0) {
                    writer.WriteTag(17, WireType.Varint);
                    writer.WriteUInt32(identifier694);
                }

                if (identifier695 != 0) {
                    writer.WriteTag(18, WireType.Varint);
                    writer.WriteUInt32(identifier695);
                }

                // The only 64-bit field, compared with 0L and written with WriteInt64.
                if (identifier696 != 0L) {
                    writer.WriteTag(19, WireType.Varint);
                    writer.WriteInt64(identifier696);
                }
            }

            /// <summary>
            /// Same reading rules as the startup settings reader: wrong wire type throws
            /// InvalidProtobufStream naming the field, unknown numbers are skipped, scalars take the last
            /// value seen.
            /// </summary>
            public void Deserialize(identifier1020 reader) {
                int fieldNumber;
                WireType wireType;
                while (reader.ReadHeader(out fieldNumber, out wireType)) {
                    switch (fieldNumber) {
                        // Field 2 is the lowest number this reader knows, so an incoming field 1
                        // falls through to default and is skipped.
                        case 2:
                            if (wireType == WireType.LengthDelimited) {
                                identifier680 = reader.ReadString();
                            }

                            else {
                                throw new ProtobufException.InvalidProtobufStream(
                                    2, "ServerId");
                            }

                            break;
                        case 3:
                            if (wireType == WireType.Varint) {
                                // Fields 3 to 9 are read as signed 32-bit varints, matching the
                                // WriteInt32 calls on the write side.
                                identifier681 = reader.ReadInt32();
                            }

                            else {
                                throw new ProtobufException.InvalidProtobufStream(
                                    3, "AppDomains");
                            }

                            break;
                        case 4:
                            if (wireType == WireType.Varint) {
                                identifier682 = reader.ReadInt32();
                            }

                            else {
                                throw new ProtobufException.InvalidProtobufStream(
                                    4, "ServerTypes");
                            }

                            break;
                        case 5:
                            if (wireType == WireType.Varint) {
                                identifier683 = reader.ReadInt32();
                            }

                            else {
                                throw new ProtobufException.InvalidProtobufStream(
                                    5, "MachineCPU");
                            }

                            break;
                        case 6:
                            if (wireType == WireType.Varint) {
                                identifier684 = reader.ReadInt32();
                            }

                            else {
                                throw new ProtobufException.InvalidProtobufStream(
                                    6, "ProcessCPU");
                            }

                            break;
                        case 7:
                            if (wireType == WireType.Varint) {
                                identifier685 = reader.ReadInt32();
                            }

                            else {
                                throw new ProtobufException.InvalidProtobufStream(
                                    7, "MemoryUsage");
                            }

                            break;
                        case 8:
                            if (wireType == WireType.Varint) {
                                identifier686 = reader.ReadInt32();
                            }

                            else {
                                throw new ProtobufException.InvalidProtobufStream(
                                    8, "AvaliableMemory");
                            }

                            break;
                        case 9:
                            if (wireType == WireType.Varint) {
                                identifier687 = reader.ReadInt32();
                            }

                            else {
                                throw new ProtobufException.InvalidProtobufStream(
                                    9, "FreeMemory");
                            }

                            break;
                        case 11:
                            if (wireType == WireType.LengthDelimited) {
                                // As in the startup reader, the list is created only for the first
                                // entry. If the property started null, a report with no rooms
                                // leaves it null.
                                if ((object)identifier688 == null) {
                                    identifier688 = new System.Collections.Generic.List<
                                            global::PlayerIOClient.Internal.ApiChannelBase
                                                .identifier697>();
                                }

                                // Each field-11 entry becomes one new identifier697 filled by
                                // ReadMessage and appended in stream order.
                                identifier688.Add(
                                    reader
                                        .ReadMessage<global::PlayerIOClient.Internal.ApiChannelBase
                                            .identifier697>(
                                            new global::PlayerIOClient.Internal.ApiChannelBase
                                                .identifier697()));
                            }

                            else {
                                throw new ProtobufException.InvalidProtobufStream(
                                    11, "RunningRooms");
                            }

                            break;
                        case 12:
                            if (wireType == WireType.LengthDelimited) {
                                // Field 12 entries follow the same pattern with identifier703 and
                                // their own lazily created list.
                                if ((object)identifier689 == null) {
                                    identifier689 = new System.Collections.Generic.List<
                                            global::PlayerIOClient.Internal.ApiChannelBase
                                                .identifier703>();
                                }

                                identifier689.Add(
                                    reader
                                        .ReadMessage<global::PlayerIOClient.Internal.ApiChannelBase
                                            .identifier703>(
                                            new global::PlayerIOClient.Internal.ApiChannelBase
                                                .identifier703()));
                            }

                            else {
                                throw new ProtobufException.InvalidProtobufStream(
                                    12, "UsedResources");
                            }

                            break;
                        case 13:
                            if (wireType == WireType.Varint) {
                                identifier690 = reader.ReadUInt32();
                            }

                            else {
                                throw new ProtobufException.InvalidProtobufStream(
                                    13, "APIRequests");
                            }

                            break;
                        case 14:
                            if (wireType == WireType.Varint) {
                                identifier691 = reader.ReadUInt32();
                            }

                            else {
                                throw new ProtobufException.InvalidProtobufStream(
                                    14, "APIRequestsError");
                            }

                            break;
                        case 15:
                            if (wireType == WireType.Varint) {
                                identifier692 = reader.ReadUInt32();
                            }

                            else {
                                throw new ProtobufException.InvalidProtobufStream(
                                    15, "APIRequestsFailed");
                            }

                            break;
                        case 16:
                            if (wireType == WireType.Varint) {
                                identifier693 = reader.ReadUInt32();
                            }

                            else {
                                throw new ProtobufException.InvalidProtobufStream(
                                    16, "APIRequestsExecuting");
                            }

                            break;
                        case 17:
                            if (wireType == WireType.Varint) {
                                identifier694 = reader.ReadUInt32();
                            }

                            else {
                                throw new ProtobufException.InvalidProtobufStream(
                                    17, "APIRequestsQueued");
                            }

                            break;
                        case 18:
                            if (wireType == WireType.Varint) {
                                identifier695 = reader.ReadUInt32();
                            }

                            else {
                                throw new ProtobufException.InvalidProtobufStream(
                                    18, "APIRequestsTime");
                            }

                            break;
                        case 19:
                            if (wireType == WireType.Varint) {
                                // ReadInt64 pairs with the WriteInt64 that Serialize uses for
                                // field 19.
                                identifier696 = reader.ReadInt64();
                            }

                            else {
                                throw new ProtobufException.InvalidProtobufStream(
                                    19, "ServerUnixTimeUtc");
                            }

                            break;
                        default:
                            // Unknown numbers, including 1 and 10, are skipped by wire type rather
                            // than rejected.
                            reader.Skip(fieldNumber, wireType);
                            break;
                    }
                }
            }

            /// <summary>
            /// Uses the same reference-keyed cache as the startup message. Each condition below
            /// must stay in step with the matching one in Serialize.
            /// </summary>
            public int CalculateSize(object sizeCacheId) {
                if (cachedSizeId == sizeCacheId) {
                    return cachedSize;
                }

                // For example, a report with only identifier681 = 2 and one non-null room sums
                // GetTagSize(3) + GetInt32Size(2) + GetTagSize(11) + that room's message size.
                int size = 0;
                if (identifier680 != null) {
                    size += identifier1021.GetTagSize(2) + identifier1021.GetStringSize(identifier680);
                }

                if (identifier681 != 0) {
                    size += identifier1021.GetTagSize(3) + identifier1021.GetInt32Size(identifier681);
                }

                if (identifier682 != 0) {
                    size += identifier1021.GetTagSize(4) + identifier1021.GetInt32Size(identifier682);
                }

                if (identifier683 != 0) {
                    size += identifier1021.GetTagSize(5) + identifier1021.GetInt32Size(identifier683);
                }

                if (identifier684 != 0) {
                    size += identifier1021.GetTagSize(6) + identifier1021.GetInt32Size(identifier684);
                }

                if (identifier685 != 0) {
                    size += identifier1021.GetTagSize(7) + identifier1021.GetInt32Size(identifier685);
                }

                if (identifier686 != 0) {
                    size += identifier1021.GetTagSize(8) + identifier1021.GetInt32Size(identifier686);
                }

                if (identifier687 != 0) {
                    size += identifier1021.GetTagSize(9) + identifier1021.GetInt32Size(identifier687);
                }

                if ((object)identifier688 != null &&
                    identifier688.Count > 0) {
                    foreach (var room in identifier688) {
                        if (room != null) {
                            // Each non-null room adds its own tag size plus its message size, so
                            // two rooms count the field-11 tag twice. The same sizeCacheId goes
                            // down to each room.
                            size += identifier1021.GetTagSize(11) + identifier1021.GetMessageSize(
                                room, sizeCacheId);
                        }
                    }
                }

                if ((object)identifier689 != null &&
                    identifier689.Count > 0) {
                    foreach (var resource in identifier689) {
                        if (resource != null) {
                            size += identifier1021.GetTagSize(12) + identifier1021.GetMessageSize(
                                resource, sizeCacheId);
                        }
                    }
                }

                if (identifier690 != 0) {
                    size += identifier1021.GetTagSize(13) + identifier1021.GetUInt32Size(identifier690);
                }

                if (identifier691 != 0) {
                    size += identifier1021.GetTagSize(14) + identifier1021.GetUInt32Size(identifier691);
                }

                if (identifier692 != 0) {
                    size += identifier1021.GetTagSize(15) + identifier1021.GetUInt32Size(identifier692);
                }

                if (identifier693 != 0) {
                    size += identifier1021.GetTagSize(16) + identifier1021.GetUInt32Size(identifier693);
                }

                if (identifier694 != 0) {
                    size += identifier1021.GetTagSize(17) + identifier1021.GetUInt32Size(identifier694);
                }

                if (identifier695 != 0) {
                    size += identifier1021.GetTagSize(18) + identifier1021.GetUInt32Size(identifier695);
                }

                // The 0L test mirrors Serialize, so a zero timestamp adds no bytes here and is not
                // written there.
                if (identifier696 != 0L) {
                    size += identifier1021.GetTagSize(19) + identifier1021.GetInt64Size(identifier696);
                }

                // As in the startup message, the cache is updated only after the whole sum
                // succeeds.
                cachedSizeId = sizeCacheId;
                cachedSize = size;
                return size;
            }
        }

        public partial class identifier697 : IProtobufMessage {
            private object cachedSizeId;
            private int cachedSize;
            private string extendedRoomId;
            private int onlineCount;
            private System.Collections.Generic.List<ApiChannelBase.identifier116> roomData;
            private System.Collections.Generic.List<uint> onlineUserIds;
            private System.Collections.Generic.List<string> onlinePlayerTokens;
            /// <summary>
            /// The properties of this room entry are plain pass-throughs with no validation.
            /// </summary>
            public string identifier698 {
                get { return extendedRoomId; }

                set { extendedRoomId = value; }
            }

            public int identifier699 {
                get { return onlineCount; }

                set { onlineCount = value; }
            }

            public System.Collections.Generic.List<
                global::PlayerIOClient.Internal.ApiChannelBase.identifier116> identifier700 {
                get { return roomData; }

                set { roomData = value; }
            }

            public System.Collections.Generic.List<uint> identifier701 {
                get { return onlineUserIds; }

                set { onlineUserIds = value; }
            }

            public System.Collections.Generic.List<string> identifier702 {
                get { return onlinePlayerTokens; }

                set { onlinePlayerTokens = value; }
            }

            /// <summary>
            /// Writes fields 1 to 5 in order, skipping a null room id, a zero count, and lists that
            /// are null or empty.
            /// </summary>
            public void Serialize(
                identifier1022 writer, object sizeCacheId) {
                if (identifier698 != null) {
                    writer.WriteTag(1, WireType.LengthDelimited);
                    writer.WriteString(identifier698);
                }

                // A count of 0 is not written, so a reader sees it as unset.
                if (identifier699 != 0) {
                    writer.WriteTag(2, WireType.Varint);
                    writer.WriteInt32(identifier699);
                }

                // Each non-null room-data message is written as its own field-3 entry, and null
                // entries are dropped.
                if ((object)identifier700 != null &&
                    identifier700.Count > 0) {
                    foreach (var data in identifier700) {
                        if (data != null) {
                            writer.WriteTag(3, WireType.LengthDelimited);
                            writer.WriteMessage(data, sizeCacheId);
                        }
                    }
                }

                // List<uint> elements cannot be null, so there is no null test, and zero ids are
                // not filtered out. For example, a list {7, 0} writes two field-4 entries, one of
                // them holding 0. Each element gets its own tag and varint rather than one packed
                // block.
                if ((object)identifier701 != null &&
                    identifier701.Count > 0) {
                    foreach (var userId in identifier701) {
                        writer.WriteTag(4, WireType.Varint);
                        writer.WriteUInt32(userId);
                    }
                }

                if ((object)identifier702 != null &&
                    identifier702.Count > 0) {
                    // Null tokens are dropped, so fewer field-5 entries than identifier702.Count
                    // can be written.
                    foreach (var playerToken in identifier702) {
                        if (playerToken != null) {
                            writer.WriteTag(5, WireType.LengthDelimited);
                            writer.WriteString(playerToken);
                        }
                    }
                }
            }

            /// <summary>
            /// Reads fields 1 to 5 by the same rules as the other readers. A wrong wire type throws
            /// InvalidProtobufStream naming the field, unknown numbers are skipped, scalars keep
            /// the last value, and list entries are appended.
            /// </summary>
            public void Deserialize(identifier1020 reader) {
                int fieldNumber;
                WireType wireType;
                while (reader.ReadHeader(out fieldNumber, out wireType)) {
                    switch (fieldNumber) {
                        case 1:
                            if (wireType == WireType.LengthDelimited) {
                                identifier698 = reader.ReadString();
                            }

                            else {
                                throw new ProtobufException.InvalidProtobufStream(
                                    1, "ExtendedRoomId");
                            }

                            break;
                        case 2:
                            if (wireType == WireType.Varint) {
                                identifier699 = reader.ReadInt32();
                            }

                            else {
                                throw new ProtobufException.InvalidProtobufStream(
                                    2, "OnlineCount");
                            }

                            break;
                        case 3:
                            if (wireType == WireType.LengthDelimited) {
                                if ((object)identifier700 == null) {
                                    identifier700 = new System.Collections.Generic.List<
                                        global::PlayerIOClient.Internal.ApiChannelBase
                                            .identifier116>();
                                }

                                // Each field-3 entry becomes one new identifier116 filled by
                                // ReadMessage, in stream order.
                                identifier700.Add(
                                    reader
                                        .ReadMessage<global::PlayerIOClient.Internal.ApiChannelBase
                                            .identifier116>(
                                            new global::PlayerIOClient.Internal.ApiChannelBase
                                                .identifier116()));
                            }

                            else {
                                throw new ProtobufException.InvalidProtobufStream(
                                    3, "RoomData");
                            }

                            break;
                        case 4:
                            // Field 4 is accepted only as individual varints. A length-delimited,
                            // packed field 4 throws InvalidProtobufStream. This matches Serialize,
                            // which writes each id under its own Varint tag.
                            if (wireType == WireType.Varint) {
                                // Created on the first id only. Ids are appended in arrival order,
                                // and duplicates are kept.
                                if ((object)identifier701 == null) {
                                    identifier701 =
                                        new System.Collections.Generic.List<uint>();
                                }

                                identifier701.Add(reader.ReadUInt32());
                            }

                            else {
                                throw new ProtobufException.InvalidProtobufStream(
                                    4, "OnlineUserIds");
                            }

                            break;
                        case 5:
                            if (wireType == WireType.LengthDelimited) {
                                if ((object)identifier702 == null) {
                                    identifier702 =
                                        new System.Collections.Generic.List<string>();
                                }

                                // Each token is appended in arrival order, with the list created
                                // on the first one as in the other repeated fields.
                                identifier702.Add(reader.ReadString());
                            }

                            else {
                                throw new ProtobufException.InvalidProtobufStream(
                                    5, "OnlinePlayerTokens");
                            }

                            break;
                        default:
                            // Unknown fields are skipped by wire type, as in the other readers.
                            reader.Skip(fieldNumber, wireType);
                            break;
                    }
                }
            }
        }
    }
}
