/*
 * Defines protobuf-style request and reply messages and typed caller classes for several remote
 * methods of Service, plus an HTTP transport for Unity. Each message writes its set fields as
 * tagged wire records, reads them back by field number while skipping unknown numbers, and caches
 * its computed size against a size-cache token. Each caller builds an Args message from its public
 * fields and sends it through its Service Channel with a fixed method number. On success it passes
 * the reply through the abstract Convert and hands the result to the success callback. Http runs
 * each call as a queued Unity coroutine that posts the serialized args to the endpoint URL
 * followed by the method number. It reads a response preamble that can replace the player token
 * and decides whether the body is an output or an error; synchronous calls through Http always
 * throw, so only CallAsync works on that channel.
 */
using System;
using System.Text;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;
using System.IO;
using PlayerIOClient.Internal;
using PlayerIOClient.Unity.Internal;

namespace PlayerIOClient.Internal {
    public abstract partial class Service {
        
        public partial class BeginViralLoginOutput : Message {
			
            /// <summary>
            /// Reads header and value pairs until ReadHeader reports no more, storing field 1 as
            /// ClusterAccessKey and field 2 as Username. A field that appears twice keeps its last
            /// value, and a field that never appears leaves its property unchanged.
            /// </summary>
            public void Deserialize(Reader reader) {
                int nr;
                Wire wire;
				
                while (reader.ReadHeader(out nr, out wire)) {
                    switch (nr) {
                        
                        case 1: {
                            // A known field number arriving with any wire type other than
                            // LengthDelimited throws MissingField instead of being skipped.
                            if (wire == Wire.LengthDelimited)
                                ClusterAccessKey = reader.ReadString();
                            else
                                throw new ProtocolBufferException.MissingField(1, "ClusterAccessKey");
                            break;
                        }
                        case 2: {
                            if (wire == Wire.LengthDelimited)
                                Username = reader.ReadString();
                            else
                                throw new ProtocolBufferException.MissingField(2, "Username");
                            break;
                        }
                        // Unrecognized field numbers are consumed by Skip, so their bytes are
                        // passed over and parsing continues with the next header.
                        default:
                            reader.Skip(nr, wire);
                            break;
                    }
                }
				
            }
			
            /// <summary>
            /// The result is cached against the sizeCacheId object by reference. A second call with
            /// the same token returns the stored size even if a field changed in between, while a
            /// new token forces a recount. Each non-null string costs one tag byte plus
            /// ProtocolParser's string size, and a null field adds nothing.
            /// </summary>
            public int CalculateSize(object sizeCacheId) {
                if (cachedSizeId == sizeCacheId)
                    return cachedSize;
                int size = 0;
                if (ClusterAccessKey != null) {
                    // The 1 is the tag byte: a tag is the varint (field number << 3) | wire type,
                    // so field numbers 1 to 15 fit in one byte; for example, field 1
                    // length-delimited is 10.
                    size += 1 + ProtocolParser.GetStringSize(ClusterAccessKey);
                }
                if (Username != null) {
                    size += 1 + ProtocolParser.GetStringSize(Username);
                }
				
                cachedSizeId = sizeCacheId;
                cachedSize = size;
                return size;
            }
        }
        /// <summary>
        /// Caller for remote method 524: it copies Username and Password into a
        /// BeginViralLoginArgs, sends it over Channel and turns the BeginViralLoginOutput into T
        /// through the subclass's Convert.
        /// </summary>
        public abstract class BeginViralLoginCaller<T> {
            public Service Channel;
            private bool inUse;
            private Callback<T> onSuccess;
			
            public string Username;
            public string Password;

            /// <summary>
            /// Runs on every successful reply, both directly from Call and from the private success
            /// handler after CallAsync.
            /// </summary>
            public abstract T Convert(BeginViralLoginOutput output);

            /// <summary>
            /// Uses the channel's synchronous Call; with the Http channel below, this always throws
            /// a PlayerIOError, so Unity code has to use CallAsync.
            /// </summary>
            public T Call() {
                return Convert(Channel.Call<BeginViralLoginArgs, BeginViralLoginOutput, PlayerIOError>(524, new BeginViralLoginArgs() { Username = this.Username,  Password = this.Password }));
            }
			
            /// <summary>
            /// Each instance serves one asynchronous call: inUse is set here and never cleared in
            /// this class, so a second CallAsync on the same instance throws even after the first
            /// call has finished. The args are built from the public fields at this moment. onError
            /// goes straight to the channel, while the reply is routed through success so that
            /// Convert runs first.
            /// </summary>
            public void CallAsync(Callback<T> onSuccess, Callback<PlayerIOError> onError) {
                if(!this.inUse) {
                    this.inUse = true;
                    this.onSuccess = onSuccess;
                    Channel.Call<BeginViralLoginArgs, BeginViralLoginOutput, PlayerIOError>(524, new BeginViralLoginArgs() { Username = this.Username,  Password = this.Password }, success, onError);
                } else {
                    throw new Exception("Caller already in use");
                }
            }
			
            /// <summary>
            /// Convert runs even when no success callback was supplied. With Http, an exception
            /// from Convert or the callback is caught and logged by the coroutine, and because
            /// notified is already true, the error callback is not invoked for it.
            /// </summary>
            private void success(BeginViralLoginOutput output) {
                T returnValue = Convert(output);
                if(onSuccess != null) {
                    onSuccess(returnValue);
                }
            }
        }
        /// <summary>
        /// Argument message with no fields: Serialize writes nothing, Deserialize discards whatever
        /// it meets and CalculateSize is always 0.
        /// </summary>
        public class CreateCloudUserClusterLoginRewardArgs : Message {
            private object cachedSizeId;
            private int cachedSize;
			
            /// <summary>
            /// Produces an empty byte array; Http then sends a single zero byte in its place.
            /// </summary>
            public void Serialize(Writer writer,  object sizeCacheId) {
            }
			
            public void Deserialize(Reader reader) {
                int nr;
                Wire wire;
				
                // Loops only to move past any bytes present; nothing is stored.
                while (reader.ReadHeader(out nr, out wire)) {
                    reader.Skip(nr, wire);
                }
				
            }
			
            /// <summary>
            /// Uses the same per-token cache as the other messages, although the value is always 0.
            /// </summary>
            public int CalculateSize(object sizeCacheId) {
                if (cachedSizeId == sizeCacheId)
                    return cachedSize;
                int size = 0;
				
                cachedSizeId = sizeCacheId;
                cachedSize = size;
                return size;
            }
        }
        /// <summary>
        /// Reply of method 533, carrying one optional string, Identifier, in field 1.
        /// </summary>
        public class CreateCloudUserClusterLoginRewardOutput : Message {
            private object cachedSizeId;
            private int cachedSize;
            private string identifierProperty;
			
            public string Identifier {
                get { return identifierProperty; }
                set { identifierProperty = value; }
            }
			
            public void Serialize(Writer writer,  object sizeCacheId) {
                // Only null is treated as absent; an empty string is non-null and is therefore
                // written.
                if (Identifier != null) {
                    writer.WriteTag(1, Wire.LengthDelimited);
                    writer.WriteString(this.Identifier);
                }
            }
			
            public void Deserialize(Reader reader) {
                int nr;
                Wire wire;
				
                while (reader.ReadHeader(out nr, out wire)) {
                    switch (nr) {
                        
                        case 1: {
                            // Field 1 must be length-delimited, and any other wire type throws
                            // MissingField.
                            if (wire == Wire.LengthDelimited)
                                identifierProperty = reader.ReadString();
                            else
                                throw new ProtocolBufferException.MissingField(1, "Message");
                            break;
                        }
                        default:
                            reader.Skip(nr, wire);
                            break;
                    }
                }
				
            }
			
            /// <summary>
            /// Uses the same null condition as Serialize, so the counted size matches the bytes
            /// written: one tag byte plus ProtocolParser's string size.
            /// </summary>
            public int CalculateSize(object sizeCacheId) {
                if (cachedSizeId == sizeCacheId)
                    return cachedSize;
                int size = 0;
                if (Identifier != null) {
                    size += 1 + ProtocolParser.GetStringSize(this.Identifier);
                }
				
                cachedSizeId = sizeCacheId;
                cachedSize = size;
                return size;
            }
        }
        /// <summary>
        /// Caller for method 533; the args message is empty, so the caller has no input fields and
        /// subclasses only implement Convert.
        /// </summary>
        public abstract class CreateCloudUserClusterLoginRewardCaller<T> {
            public Service Channel;
            private bool inUse;
            private Callback<T> onSuccess;
			
			
            public abstract T Convert(CreateCloudUserClusterLoginRewardOutput output);

            /// <summary>
            /// Sends a fresh empty args message; through Http this path throws like every
            /// synchronous call.
            /// </summary>
            public T Call() {
                return Convert(Channel.Call<CreateCloudUserClusterLoginRewardArgs, CreateCloudUserClusterLoginRewardOutput, PlayerIOError>(533, new CreateCloudUserClusterLoginRewardArgs()));
            }
			
            /// <summary>
            /// Follows the same single-use rule as the other callers: inUse stays true after the
            /// first call.
            /// </summary>
            public void CallAsync(Callback<T> onSuccess, Callback<PlayerIOError> onError) {
                if(!this.inUse) {
                    this.inUse = true;
                    this.onSuccess = onSuccess;
                    Channel.Call<CreateCloudUserClusterLoginRewardArgs, CreateCloudUserClusterLoginRewardOutput, PlayerIOError>(533, new CreateCloudUserClusterLoginRewardArgs(), success, onError);
                } else {
                    throw new Exception("Caller already in use");
                }
            }
			
            private void success(CreateCloudUserClusterLoginRewardOutput output) {
                T returnValue = Convert(output);
                if(onSuccess != null) {
                    onSuccess(returnValue);
                }
            }
        }
        /// <summary>
        /// Argument for method 540, with a single optional string, MachineId, in field 1.
        /// </summary>
        public class GetLowestLatencyMachineIdArgs : Message {
            private object cachedSizeId;
            private int cachedSize;
            private string machineIdProperty;
			
            public string MachineId {
                get { return machineIdProperty; }
                set { machineIdProperty = value; }
            }
			
            public void Serialize(Writer writer,  object sizeCacheId) {
                // A null MachineId writes nothing and leaves CalculateSize at 0, so the request
                // body is empty.
                if (MachineId != null) {
                    writer.WriteTag(1, Wire.LengthDelimited);
                    writer.WriteString(this.MachineId);
                }
            }
			
            public void Deserialize(Reader reader) {
                int nr;
                Wire wire;
				
                while (reader.ReadHeader(out nr, out wire)) {
                    switch (nr) {
                        
                        case 1: {
                            // A field 1 with a wire type other than LengthDelimited throws
                            // MissingField; other field numbers are skipped.
                            if (wire == Wire.LengthDelimited)
                                machineIdProperty = reader.ReadString();
                            else
                                throw new ProtocolBufferException.MissingField(1, "MachineId");
                            break;
                        }
                        default:
                            reader.Skip(nr, wire);
                            break;
                    }
                }
				
            }
			
            public int CalculateSize(object sizeCacheId) {
                if (cachedSizeId == sizeCacheId)
                    return cachedSize;
                int size = 0;
                if (MachineId != null) {
                    size += 1 + ProtocolParser.GetStringSize(this.MachineId);
                }
				
                cachedSizeId = sizeCacheId;
                cachedSize = size;
                return size;
            }
        }
        /// <summary>
        /// Reply of method 540: a repeated int32 list, ListenPorts, in field 1, with each element
        /// under its own tag rather than packed.
        /// </summary>
        public class GetLowestLatencyMachineIdOutput : Message {
            private object cachedSizeId;
            private int cachedSize;
            private List<int> listenPortsProperty;
			
            public List<int> ListenPorts {
                get { return listenPortsProperty; }
                set { listenPortsProperty = value; }
            }
			
            public void Serialize(Writer writer,  object sizeCacheId) {
                // A null or empty list writes nothing. Otherwise each port produces a tag byte
                // (field 1, Varint, value 8) followed by its varint, so two ports give tag, value,
                // tag, value.
                if (this.ListenPorts != null &&  this.ListenPorts.Count > 0) {
                    foreach (int listenPortsItem in this.ListenPorts) {
                        writer.WriteTag(1, Wire.Varint);
                        writer.WriteInt32(listenPortsItem);
                    }
                }
            }
			
            public void Deserialize(Reader reader) {
                int nr;
                Wire wire;
				
                while (reader.ReadHeader(out nr, out wire)) {
                    switch (nr) {
                        
                        case 1: {
                            // Only the unpacked Varint form is accepted; a packed,
                            // length-delimited field 1 throws MissingField.
                            if (wire == Wire.Varint) {
                                // The list is created on the first element, so a reply without
                                // ports leaves ListenPorts null rather than empty. Deserializing
                                // into an instance that already holds ports appends to them.
                                if(this.ListenPorts == null)
                                    listenPortsProperty = new List<int>();
                                this.ListenPorts.Add(reader.ReadInt32());
                            } else {
                                throw new ProtocolBufferException.MissingField(1, "ListenPorts");
                            }
                            break;
                        }
                        default:
                            reader.Skip(nr, wire);
                            break;
                    }
                }
				
            }
			
            public int CalculateSize(object sizeCacheId) {
                if (cachedSizeId == sizeCacheId)
                    return cachedSize;
                int size = 0;
                if (this.ListenPorts != null &&  this.ListenPorts.Count > 0) {
                    foreach (int listenPortsItem in this.ListenPorts) {
                        // Each element costs one tag byte plus its varint length. For example,
                        // ports 80 and 8184 give 1+1 (80 is at most 127) plus 1+2 (8184 is between
                        // 128 and 16383), for a total of 5.
                        size += 1 + ProtocolParser.GetInt32Size(listenPortsItem);
                    }
                }
				
                cachedSizeId = sizeCacheId;
                cachedSize = size;
                return size;
            }
        }
        /// <summary>
        /// Caller for method 540, which sends its MachineId field as the argument.
        /// </summary>
        public abstract class GetLowestLatencyMachineIdCaller<T> {
            public Service Channel;
            private bool inUse;
            private Callback<T> onSuccess;
			
            public string MachineId;
            public abstract T Convert(GetLowestLatencyMachineIdOutput output);

            public T Call() {
                return Convert(Channel.Call<GetLowestLatencyMachineIdArgs, GetLowestLatencyMachineIdOutput, PlayerIOError>(540, new GetLowestLatencyMachineIdArgs() { MachineId = this.MachineId  }));
            }
			
            public void CallAsync(Callback<T> onSuccess, Callback<PlayerIOError> onError) {
                if(!this.inUse) {
                    this.inUse = true;
                    this.onSuccess = onSuccess;
                    // The args object is created now, but Http serializes it only when the queued
                    // coroutine starts.
                    Channel.Call<GetLowestLatencyMachineIdArgs, GetLowestLatencyMachineIdOutput, PlayerIOError>(540, new GetLowestLatencyMachineIdArgs() { MachineId = this.MachineId  }, success, onError);
                } else {
                    throw new Exception("Caller already in use");
                }
            }
			
            private void success(GetLowestLatencyMachineIdOutput output) {
                T returnValue = Convert(output);
                if(onSuccess != null) {
                    onSuccess(returnValue);
                }
            }
        }
        /// <summary>
        /// Empty argument message for method 601, with the same shape and behavior as
        /// CreateCloudUserClusterLoginRewardArgs.
        /// </summary>
        public class ListMyProfilesArgs : Message {
            private object cachedSizeId;
            private int cachedSize;
			
            public void Serialize(Writer writer,  object sizeCacheId) {
            }
			
            public void Deserialize(Reader reader) {
                int nr;
                Wire wire;
				
                while (reader.ReadHeader(out nr, out wire)) {
                    reader.Skip(nr, wire);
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
        }
        /// <summary>
        /// Reply of method 601: the caller's own Profile in field 1, a repeated Profile list
        /// Friends in field 2 and a repeated string list Blocked in field 3.
        /// </summary>
        public class ListMyProfilesOutput : Message {
            private object cachedSizeId;
            private int cachedSize;
            private Profile myProfileProperty;
            private List<Profile> friendsProperty;
            private List<string> blockedProperty;
			
            public Profile MyProfile {
                get { return myProfileProperty; }
                set { myProfileProperty = value; }
            }
			
            public List<Profile> Friends {
                get { return friendsProperty; }
                set { friendsProperty = value; }
            }
			
            public List<string> Blocked {
                get { return blockedProperty; }
                set { blockedProperty = value; }
            }
			
            /// <summary>
            /// Nested profiles are written as length-delimited sub-messages, and the same
            /// sizeCacheId goes to WriteMessage here and to GetMessageSize in CalculateSize, so
            /// both use one token per pass.
            /// </summary>
            public void Serialize(Writer writer,  object sizeCacheId) {
                if (MyProfile != null) {
                    writer.WriteTag(1, Wire.LengthDelimited);
                    writer.WriteMessage(this.MyProfile, sizeCacheId);
                }
                if (this.Friends != null &&  this.Friends.Count > 0) {
                    foreach (Profile friendsItem in this.Friends) {
                        // Null list entries are skipped here and in CalculateSize alike, which
                        // keeps the counted size equal to the bytes written.
                        if(friendsItem != null) {
                            writer.WriteTag(2, Wire.LengthDelimited);
                            writer.WriteMessage(friendsItem, sizeCacheId);
                        }
                    }
                }
                if (this.Blocked != null &&  this.Blocked.Count > 0) {
                    foreach (string blockedItem in this.Blocked) {
                        if(blockedItem != null) {
                            writer.WriteTag(3, Wire.LengthDelimited);
                            writer.WriteString(blockedItem);
                        }
                    }
                }
            }
			
            public void Deserialize(Reader reader) {
                int nr;
                Wire wire;
				
                while (reader.ReadHeader(out nr, out wire)) {
                    switch (nr) {
                        
                        case 1: {
                            // Each occurrence of field 1 replaces MyProfile with a freshly parsed
                            // Profile.
                            if (wire == Wire.LengthDelimited)
                                myProfileProperty = reader.ReadMessage(new Profile());
                            else
                                throw new ProtocolBufferException.MissingField(1, "MyProfile");
                            break;
                        }
                        case 2: {
                            if (wire == Wire.LengthDelimited) {
                                // Friends is created on its first element, so a reply with no
                                // friends leaves it null, and each entry is read into a new
                                // Profile.
                                if(this.Friends == null)
                                    friendsProperty = new List<Profile>();
                                this.Friends.Add(reader.ReadMessage(new Profile()));
                            } else {
                                throw new ProtocolBufferException.MissingField(2, "Friends");
                            }
                            break;
                        }
                        case 3: {
                            if (wire == Wire.LengthDelimited) {
                                // Blocked entries are plain strings, appended in the order they
                                // arrive; an absent field 3 leaves the list null.
                                if(this.Blocked == null)
                                    blockedProperty = new List<string>();
                                this.Blocked.Add(reader.ReadString());
                            } else {
                                throw new ProtocolBufferException.MissingField(3, "Blocked");
                            }
                            break;
                        }
                        default:
                            reader.Skip(nr, wire);
                            break;
                    }
                }
				
            }
			
            /// <summary>
            /// Besides its own cache, this passes the same token to the nested size calculation of
            /// MyProfile and each Friends entry.
            /// </summary>
            public int CalculateSize(object sizeCacheId) {
                if (cachedSizeId == sizeCacheId)
                    return cachedSize;
                int size = 0;
                if (MyProfile != null) {
                    // Adds one tag byte plus the nested message size from ProtocolParser.
                    size += 1 + ProtocolParser.GetMessageSize(this.MyProfile, sizeCacheId);
                }
                if (this.Friends != null &&  this.Friends.Count > 0) {
                    foreach (Profile friendsItem in this.Friends) {
                        if(friendsItem != null) {
                            size += 1 + ProtocolParser.GetMessageSize(friendsItem, sizeCacheId);
                        }
                    }
                }
                if (this.Blocked != null &&  this.Blocked.Count > 0) {
                    foreach (string blockedItem in this.Blocked) {
                        if(blockedItem != null) {
                            size += 1 + ProtocolParser.GetStringSize(blockedItem);
                        }
                    }
                }
				
                cachedSizeId = sizeCacheId;
                cachedSize = size;
                return size;
            }
        }
        /// <summary>
        /// Profile record used by both profile replies: UserId, DisplayName and AvatarUrl as
        /// strings in fields 1 to 3, LastOnline as a varint int64 in field 4, and CountryCode as a
        /// string in field 5.
        /// </summary>
        public class Profile : Message {
            private object cachedSizeId;
            private int cachedSize;
            private string userIdProperty;
            private string displayNameProperty;
            private string avatarUrlProperty;
            private long lastOnlineProperty;
            private string countryCodeProperty;
			
            public string UserId {
                get { return userIdProperty; }
                set { userIdProperty = value; }
            }
			
            public string DisplayName {
                get { return displayNameProperty; }
                set { displayNameProperty = value; }
            }
			
            public string AvatarUrl {
                get { return avatarUrlProperty; }
                set { avatarUrlProperty = value; }
            }
			
            public long LastOnline {
                get { return lastOnlineProperty; }
                set { lastOnlineProperty = value; }
            }
			
            public string CountryCode {
                get { return countryCodeProperty; }
                set { countryCodeProperty = value; }
            }
			
            /// <summary>
            /// Fields are written in field-number order, and each string field is omitted when it
            /// is null.
            /// </summary>
            public void Serialize(Writer writer,  object sizeCacheId) {
                if (UserId != null) {
                    writer.WriteTag(1, Wire.LengthDelimited);
                    writer.WriteString(this.UserId);
                }
                if (DisplayName != null) {
                    writer.WriteTag(2, Wire.LengthDelimited);
                    writer.WriteString(this.DisplayName);
                }
                if (AvatarUrl != null) {
                    writer.WriteTag(3, Wire.LengthDelimited);
                    writer.WriteString(this.AvatarUrl);
                }
                // Zero counts as unset: a LastOnline of 0 is neither written nor counted. A reader
                // that receives no field 4 keeps the default 0, so both cases read back the same.
                if (LastOnline != 0) {
                    writer.WriteTag(4, Wire.Varint);
                    writer.WriteInt64(this.LastOnline);
                }
                if (CountryCode != null) {
                    writer.WriteTag(5, Wire.LengthDelimited);
                    writer.WriteString(this.CountryCode);
                }
            }
			
            public void Deserialize(Reader reader) {
                int nr;
                Wire wire;
			
                while (reader.ReadHeader(out nr, out wire)) {
                    switch (nr) {
                        
                        // String fields 1, 2, 3 and 5 require LengthDelimited; a mismatch throws
                        // MissingField with that field's number and name.
                        case 1: {
                            if (wire == Wire.LengthDelimited)
                                userIdProperty = reader.ReadString();
                            else
                                throw new ProtocolBufferException.MissingField(1, "UserId");
                            break;
                        }
                        case 2: {
                            if (wire == Wire.LengthDelimited)
                                displayNameProperty = reader.ReadString();
                            else
                                throw new ProtocolBufferException.MissingField(2, "DisplayName");
                            break;
                        }
                        case 3: {
                            if (wire == Wire.LengthDelimited)
                                avatarUrlProperty = reader.ReadString();
                            else
                                throw new ProtocolBufferException.MissingField(3, "AvatarUrl");
                            break;
                        }
                        case 4: {
                            // Field 4 must arrive as a Varint, and any other wire type throws.
                            if (wire == Wire.Varint)
                                lastOnlineProperty = reader.ReadInt64();
                            else
                                throw new ProtocolBufferException.MissingField(4, "LastOnline");
                            break;
                        }
                        case 5: {
                            if (wire == Wire.LengthDelimited)
                                countryCodeProperty = reader.ReadString();
                            else
                                throw new ProtocolBufferException.MissingField(5, "CountryCode");
                            break;
                        }
                        default:
                            reader.Skip(nr, wire);
                            break;
                    }
                }
			
            }
			
            /// <summary>
            /// Adds one tag byte per present field plus its value size. For example, a profile with
            /// only UserId set and LastOnline 0 costs 1 plus the string size of UserId, and nothing
            /// for the other four fields.
            /// </summary>
            public int CalculateSize(object sizeCacheId) {
                if (cachedSizeId == sizeCacheId)
                    return cachedSize;
                int size = 0;
                if (UserId != null) {
                    size += 1 + ProtocolParser.GetStringSize(this.UserId);
                }
                if (DisplayName != null) {
                    size += 1 + ProtocolParser.GetStringSize(this.DisplayName);
                }
                if (AvatarUrl != null) {
                    size += 1 + ProtocolParser.GetStringSize(this.AvatarUrl);
                }
                if (LastOnline != 0) {
                    // Uses the same nonzero test as Serialize, so a zero timestamp adds no bytes
                    // here either.
                    size += 1 + ProtocolParser.GetInt64Size(this.LastOnline);
                }
                if (CountryCode != null) {
                    size += 1 + ProtocolParser.GetStringSize(this.CountryCode);
                }
			
                cachedSizeId = sizeCacheId;
                cachedSize = size;
                return size;
            }
        }
        /// <summary>
        /// Caller for method 601; it has no inputs because ListMyProfilesArgs is empty.
        /// </summary>
        public abstract class ListMyProfilesCaller<T> {
            public Service Channel;
            private bool inUse;
            private Callback<T> onSuccess;
			
			
            public abstract T Convert(ListMyProfilesOutput output);

            public T Call() {
                return Convert(Channel.Call<ListMyProfilesArgs, ListMyProfilesOutput, PlayerIOError>(601, new ListMyProfilesArgs()));
            }
			
            public void CallAsync(Callback<T> onSuccess, Callback<PlayerIOError> onError) {
                if(!this.inUse) {
                    this.inUse = true;
                    this.onSuccess = onSuccess;
                    Channel.Call<ListMyProfilesArgs, ListMyProfilesOutput, PlayerIOError>(601, new ListMyProfilesArgs(), success, onError);
                } else {
                    throw new Exception("Caller already in use");
                }
            }
			
            private void success(ListMyProfilesOutput output) {
                T returnValue = Convert(output);
                if(onSuccess != null) {
                    onSuccess(returnValue);
                }
            }
        }
        /// <summary>
        /// Argument for method 604: the user ids to look up, each sent as its own field 1 string.
        /// </summary>
        public class ListProfilesArgs : Message {
            private object cachedSizeId;
            private int cachedSize;
            private List<string> userIdsProperty;
			
            public List<string> UserIds {
                get { return userIdsProperty; }
                set { userIdsProperty = value; }
            }
			
            public void Serialize(Writer writer,  object sizeCacheId) {
                // A null or empty list writes nothing. Null entries inside the list are dropped
                // here and in CalculateSize, so the ids sent can be fewer than UserIds.Count.
                if (this.UserIds != null &&  this.UserIds.Count > 0) {
                    foreach (string userIdsItem in this.UserIds) {
                        if(userIdsItem != null) {
                            writer.WriteTag(1, Wire.LengthDelimited);
                            writer.WriteString(userIdsItem);
                        }
                    }
                }
            }
			
            public void Deserialize(Reader reader) {
                int nr;
                Wire wire;
				
                while (reader.ReadHeader(out nr, out wire)) {
                    switch (nr) {
                        
                        case 1: {
                            // Rebuilding UserIds keeps arrival order, and deserializing into an
                            // instance that already has ids appends to them.
                            if (wire == Wire.LengthDelimited) {
                                if(this.UserIds == null)
                                    userIdsProperty = new List<string>();
                                this.UserIds.Add(reader.ReadString());
                            } else {
                                throw new ProtocolBufferException.MissingField(1, "UserIds");
                            }
                            break;
                        }
                        default:
                            reader.Skip(nr, wire);
                            break;
                    }
                }
				
            }
			
            public int CalculateSize(object sizeCacheId) {
                if (cachedSizeId == sizeCacheId)
                    return cachedSize;
                int size = 0;
                if (this.UserIds != null &&  this.UserIds.Count > 0) {
                    foreach (string userIdsItem in this.UserIds) {
                        if(userIdsItem != null) {
                            size += 1 + ProtocolParser.GetStringSize(userIdsItem);
                        }
                    }
                }
				
                cachedSizeId = sizeCacheId;
                cachedSize = size;
                return size;
            }
        }
        /// <summary>
        /// Reply of method 604: a repeated Profile list in field 1, where each entry is a
        /// length-delimited sub-message.
        /// </summary>
        public class ListProfilesOutput : Message {
            private object cachedSizeId;
            private int cachedSize;
            private List<Profile> profilesProperty;
			
            public List<Profile> Profiles {
                get { return profilesProperty; }
                set { profilesProperty = value; }
            }
			
            public void Serialize(Writer writer,  object sizeCacheId) {
                if (this.Profiles != null &&  this.Profiles.Count > 0) {
                    foreach (Profile profilesItem in this.Profiles) {
                        if(profilesItem != null) {
                            writer.WriteTag(1, Wire.LengthDelimited);
                            writer.WriteMessage(profilesItem, sizeCacheId);
                        }
                    }
                }
            }
			
            public void Deserialize(Reader reader) {
                int nr;
                Wire wire;
				
                while (reader.ReadHeader(out nr, out wire)) {
                    switch (nr) {
                        
                        case 1: {
                            if (wire == Wire.LengthDelimited) {
                                // The list is created on the first profile, so a reply without
                                // field 1 leaves Profiles null.
                                if(this.Profiles == null)
                                    profilesProperty = new List<Profile>();
                                this.Profiles.Add(reader.ReadMessage(new Profile()));
                            } else {
                                throw new ProtocolBufferException.MissingField(1, "Profiles");
                            }
                            break;
                        }
                        default:
                            reader.Skip(nr, wire);
                            break;
                    }
                }
				
            }
			
            /// <summary>
            /// Counts one tag byte plus the nested size for each non-null profile, passing the
            /// token through just as in ListMyProfilesOutput.
            /// </summary>
            public int CalculateSize(object sizeCacheId) {
                if (cachedSizeId == sizeCacheId)
                    return cachedSize;
                int size = 0;
                if (this.Profiles != null &&  this.Profiles.Count > 0) {
                    foreach (Profile profilesItem in this.Profiles) {
                        if(profilesItem != null) {
                            size += 1 + ProtocolParser.GetMessageSize(profilesItem, sizeCacheId);
                        }
                    }
                }
				
                cachedSizeId = sizeCacheId;
                cachedSize = size;
                return size;
            }
        }
        /// <summary>
        /// Caller for method 604, which sends its UserIds list.
        /// </summary>
        public abstract class ListProfilesCaller<T> {
            public Service Channel;
            private bool inUse;
            private Callback<T> onSuccess;
			
            public List<string> UserIds;
            public abstract T Convert(ListProfilesOutput output);

            public T Call() {
                // The args receive the same List instance as UserIds, not a copy.
                return Convert(Channel.Call<ListProfilesArgs, ListProfilesOutput, PlayerIOError>(604, new ListProfilesArgs() { UserIds = this.UserIds  }));
            }
			
            public void CallAsync(Callback<T> onSuccess, Callback<PlayerIOError> onError) {
                if(!this.inUse) {
                    this.inUse = true;
                    this.onSuccess = onSuccess;
                    // With Http, serialization happens later inside the coroutine, so the UserIds
                    // list has to stay unchanged until the request has been sent, or the changed
                    // contents are what get serialized.
                    Channel.Call<ListProfilesArgs, ListProfilesOutput, PlayerIOError>(604, new ListProfilesArgs() { UserIds = this.UserIds  }, success, onError);
                } else {
                    throw new Exception("Caller already in use");
                }
            }
			
            private void success(ListProfilesOutput output) {
                T returnValue = Convert(output);
                if(onSuccess != null) {
                    onSuccess(returnValue);
                }
            }
        }public class Http : Service {
            /// <summary>
            /// Unity transport for Service: each call becomes a WWW request to endpointUrl, a slash
            /// and the method number, so method 604 goes to endpointUrl + "/604".
            /// </summary>
            private string endpointUrl;

            public Http(string endpointUrl) {
                this.endpointUrl = endpointUrl;
            }

            /// <summary>
            /// Headers attached to every request; readHeader replaces this table through the
            /// PlayerToken setter.
            /// </summary>
            private Hashtable headers = new Hashtable();
			
            public override string PlayerToken {
                // Returns null when no token entry exists or when the entry is not a string.
                get { return headers["playertoken"] as string; }
                set { 
                    // The setter builds a new table holding only the token rather than editing the
                    // old one, so any other header entry is dropped.
                    Hashtable newHeaders = new Hashtable();
                    newHeaders["playertoken"] = value;
                    headers = newHeaders;
                }
            }
			
            /// <summary>
            /// Serializes the args, builds the URL and starts the request; giving WWW a body makes
            /// it send a POST. An empty serialization is replaced by one zero byte, so the body is
            /// never empty.
            /// </summary>
            private WWW getRequest<A>(int method, IProtobufMessage args) {
                try {
                    byte[] data = Serializer.Serialize(args);
                    string url = endpointUrl + "/" + method;
					
                    return new WWW(url, (data.Length > 0 ? data : new byte[1]), headers ?? new Hashtable());
                } catch (Exception e) {
                    // Any failure is logged and rethrown. Because call invokes this method before
                    // its try block, such an exception leaves the coroutine without reaching
                    // success or error.
                    UnityEngine.Debug.LogError(e.ToString());
                    throw;
                }
            }
			
            /// <summary>
            /// Always throws for every method number, which is why each caller's synchronous Call
            /// fails on this channel.
            /// </summary>
            public override O Call<A, O, E>(int method, A args) {
                throw new PlayerIOError(
                    ErrorCode.GeneralError,
                    "Synchronous calls are not support with Unity3D, because they would stall the entire unity runtime"
                );
            }
			
            /// <summary>
            /// Only creates the iterator and queues it. C# iterator bodies run lazily, so
            /// serialization and the request itself happen when CoroutineQueue first steps the
            /// routine, not during this call.
            /// </summary>
            public override void Call<A, O, E>(int method, A args, Callback<O> success, Callback<E> error) {
                IEnumerator routine = call<A, O, E>(method, args, success, error);
                CoroutineQueue.Enqueue(routine);
            }
			
            private IEnumerator call<A, O, E>(int method, A args, Callback<O> success, Callback<E> error) 
            where A : IProtobufMessage, new()
            where O : IProtobufMessage, new()
            where E : Exception {
                // Yielding the WWW makes Unity resume the coroutine only after the download has
                // finished or failed.
                WWW request = getRequest<A>(method, args);
                yield return request;
                // Every exception from parsing or from the callbacks themselves is caught and
                // logged; a parsing failure is also passed to the error callback, and a throwing
                // success or error callback never propagates out of the coroutine.
                bool notified = false;
                try {
                    // A null error means the HTTP exchange worked; the body still carries its own
                    // success flag, which readHeader reads.
                    if(request.error == null) {
                        using(MemoryStream responseStream = new MemoryStream(request.bytes)) {
                            // readHeader has to run first, because it consumes the preamble and
                            // leaves the stream at the start of the output or error message.
                            if(readHeader(responseStream)) {
                                O output = Serializer.Deserialize<O>(responseStream);
                                // notified is set before any user callback runs, so an exception
                                // thrown by the callback itself does not cause the catch block to
                                // send a second, error notification.
                                notified = true;
                                if(success != null)
                                    success(output);
                                
                            } else {
                                // GetError turns the rest of the body into E, which then goes to
                                // the error callback when one was supplied.
                                E errorOutput = GetError<E>(responseStream);
                                notified = true;
                                if(error != null)
                                    error(errorOutput);
                            }
                        }
                    } else {
                        notified = true;
                        if(error != null) {
                            // Only this exact message maps to NetworkIssue; every other transport
                            // error becomes GeneralError. The as E cast gives null when E is
                            // neither PlayerIOError nor one of its base types.
                            if("The request timed out.".Equals(request.error)) {
                                error(new PlayerIOError(ErrorCode.NetworkIssue, request.error) as E);
                            } else {
                                error(new PlayerIOError(ErrorCode.GeneralError, request.error) as E);
                            }
                        } else {
                            // Without an error callback, a transport failure is only logged.
                            UnityEngine.Debug.LogError(new PlayerIOError(ErrorCode.GeneralError, request.error));
                        }    
                    }
                }
                catch (Exception e) {
                    UnityEngine.Debug.LogError(e.ToString());
                    // Reached only when parsing failed before any notification, for example when
                    // Deserialize or GetError throws.
                    if(!notified && error != null)
                        error(new PlayerIOError(ErrorCode.GeneralError, e.Message) as E);
                }
            }
			
            /// <summary>
            /// Parses the response preamble. A first byte of 1 means a token block follows: a
            /// two-byte big-endian length, then that many UTF-8 bytes, which become the new
            /// PlayerToken for later requests. The next byte being 1 marks success. For example, 01
            /// 00 03 'x' 'y' 'z' 01 sets the token to "xyz" and returns true, while 00 00 changes
            /// nothing and returns false. At end of stream ReadByte returns -1, which is not 1, so
            /// an empty body counts as an error.
            /// </summary>
            private bool readHeader(Stream responseStream) {
                bool headerSize = responseStream.ReadByte() == 1;
                if(headerSize) {
                    // The high byte comes first: the bytes 00 03 give (0 << 8) | 3 = 3.
                    ushort headersLength = (ushort)(responseStream.ReadByte() << 8 | responseStream.ReadByte());
                    byte[] headersBytes = new byte[headersLength];
                    responseStream.Read(headersBytes, 0, headersBytes.Length);
                    // Assigning through the property replaces the whole headers table, so the next
                    // request sends only this token.
                    PlayerToken = Encoding.UTF8.GetString(headersBytes, 0, headersBytes.Length);
                }
                return responseStream.ReadByte() == 1;
            }
        }
    }
}
