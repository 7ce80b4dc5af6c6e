/*
 * Defines the request and response messages for achievement operations, and the caller classes
 * that send them through an ApiChannel. The message classes write their non-default fields as
 * tagged, protobuf-style fields in Serialize. Deserialize reads them back by switching on the
 * field number and skips any tag it does not know. CalculateSize reports the encoded length and
 * caches it per size-cache token. Nested Achievement and UserAchievements values are written and
 * measured with the same token as their parent, so one measuring pass can be reused while writing.
 * The caller classes copy their public fields into a request, pass it with a fixed numeric id to
 * Channel.Call, and turn the response into their result type through the abstract Convert.
 */
namespace PlayerIOClient {
  namespace Internal {
    public abstract partial class ApiChannel {
      #region Nested Messages
      #region Messages for DeleteRequests
      public abstract partial class DeleteRequestsCaller<T> {
        /// <summary>
        /// Starts the request and returns at once. The response goes to success, and onError is
        /// handed to the channel unchanged. Setting inUse before sending makes a further CallAsync
        /// on this instance throw while the flag is set, instead of overwriting the stored
        /// onSuccess. The callback is kept in a field because success must match the channel's
        /// one-argument callback shape.
        /// </summary>
        public void CallAsync(Callback<T> onSuccess, Callback<PlayerIOError> onError) {
          if (!inUse) {
            inUse = true;
            this.onSuccess = onSuccess;
            Channel.Call<DeleteRequestsRequest, DeleteRequestsResponse, PlayerIOError>(247, new DeleteRequestsRequest {
              requestIds = (RequestIds)
            }, success, onError);
          }
          else throw new System.Exception("Caller already in use");
        }
        /// <summary>
        /// Convert runs before onSuccess is checked. With a null onSuccess the response is still
        /// converted and the result is dropped. If Convert throws, onSuccess is not called and the
        /// exception leaves through the channel's callback path.
        /// </summary>
        private void success(DeleteRequestsResponse output) {
          T output2 = Convert(output);
          if (onSuccess != null) onSuccess(output2);
        }
      }
      #endregion
      #region Messages for Get
      /// <summary>
      /// Request message with one optional string in field 1. If version is null, Serialize writes
      /// nothing and the message encodes to zero bytes.
      /// </summary>
      public class GetRequest : global::PlayerIOClient.Generic.Message {
        /// <summary>
        /// Token of the last CalculateSize pass. It is compared by reference, so only the same
        /// object instance counts as a match.
        /// </summary>
        System.Object cachedSizeId;
        /// <summary>
        /// Size computed during the pass named by cachedSizeId. It holds 0 until CalculateSize
        /// first runs.
        /// </summary>
        int cachedSize;
        private string versionField;
        public string version {
          get { return versionField; }
          set { versionField = value; }
        }
    
        public void Serialize(global::PlayerIOClient.Generic.ICodedOutputStream writer, System.Object sizeCacheId) {
          // Only a null version is omitted. An empty string is not null, so it is still written as
          // a tag followed by a zero length.
          if (version != null) {
            // In the protobuf wire format the tag byte is (field << 3) | wire type. For field 1,
            // length-delimited (type 2), that is (1 << 3) | 2 = 10, which fits in one byte.
            writer.WriteTag(1, global::PlayerIOClient.Generic.WireType.LengthDelimited);
            writer.WriteString(version);
          }
        }
        
        /// <summary>
        /// Reads headers until ReadHeader returns false at the end of this message's data. If field
        /// 1 appears more than once, the last value read wins.
        /// </summary>
        public void Deserialize(global::PlayerIOClient.Generic.CodedInputStream reader) {
          int tag;
          global::PlayerIOClient.Generic.WireType wireType;
          while (reader.ReadHeader(out tag, out wireType)) {
            switch(tag) {
              case 1: {
                if (wireType == global::PlayerIOClient.Generic.WireType.LengthDelimited) {
                  version = reader.ReadString();
                } else {
                  // A field 1 that does not use the length-delimited wire type fails the whole
                  // parse. The exception carries the field number and the label given here.
                  throw new global::PlayerIOClient.Generic.InvalidProtocolBufferException.InvalidWireTypeException(1, "LastVersion");
                }
                break;
              }
              default: {
                // Unknown field numbers are skipped according to their wire type, so extra fields
                // from the other side do not stop parsing.
                reader.Skip(tag, wireType);
                break;
              }
            }
          }
        }
        
        /// <summary>
        /// Returns the cached length when called again with the same token object, and otherwise
        /// recomputes it. Fields must not change between measuring and writing under one token, or
        /// the cached length goes stale. Example: version "1.0" gives 1 tag byte plus 1 length byte
        /// plus 3 characters, so 5.
        /// </summary>
        public int CalculateSize(System.Object sizeCacheId) {
          // Reference equality on System.Object. On a fresh instance cachedSizeId is null, so a
          // null token matches at once and returns the initial 0 whatever the fields hold.
          if (cachedSizeId == sizeCacheId) {
            return cachedSize;
          }
          int size = 0;
          if (version != null) {
            size += global::PlayerIOClient.Generic.CodedOutputStream.GetTagSize(1) + global::PlayerIOClient.Generic.CodedOutputStream.GetStringSize(version);
          }
          // The token and size are stored together only after the full sum, so a partial result is
          // never cached.
          cachedSizeId = sizeCacheId;
          cachedSize = size;
          return size;
        }
      }
      /// <summary>
      /// Response message with an optional string in field 1 and a repeated nested Achievement in
      /// field 2.
      /// </summary>
      public class GetResponse : global::PlayerIOClient.Generic.Message {
        System.Object cachedSizeId;
        int cachedSize;
        private string versionField;
        public string version {
          get { return versionField; }
          set { versionField = value; }
        }
    
        private System.Collections.Generic.List<Achievement> achievementsField;
        public System.Collections.Generic.List<Achievement> achievements {
          get { return achievementsField; }
          set { achievementsField = value; }
        }
    
        public void Serialize(global::PlayerIOClient.Generic.ICodedOutputStream writer, System.Object sizeCacheId) {
          if (version != null) {
            writer.WriteTag(1, global::PlayerIOClient.Generic.WireType.LengthDelimited);
            writer.WriteString(version);
          }
          // Each non-null element becomes its own field-2 entry, repeating the tag before every
          // nested message. Null elements are skipped, so a list of three with one null writes two
          // entries.
          if (achievements != null && achievements.Count > 0) {
            foreach (Achievement element in achievements) {
              if (element != null) {
                writer.WriteTag(2, global::PlayerIOClient.Generic.WireType.LengthDelimited);
                // Passing the same token lets the nested message reuse the length it cached during
                // CalculateSize when writing its length prefix.
                writer.WriteMessage(element, sizeCacheId);
              }
            }
          }
        }
        
        /// <summary>
        /// Fields may arrive in any order. Field 2 entries are appended in the order they are read,
        /// which keeps the list order the same as on the wire.
        /// </summary>
        public void Deserialize(global::PlayerIOClient.Generic.CodedInputStream reader) {
          int tag;
          global::PlayerIOClient.Generic.WireType wireType;
          while (reader.ReadHeader(out tag, out wireType)) {
            switch(tag) {
              case 1: {
                if (wireType == global::PlayerIOClient.Generic.WireType.LengthDelimited) {
                  version = reader.ReadString();
                } else {
                  throw new global::PlayerIOClient.Generic.InvalidProtocolBufferException.InvalidWireTypeException(1, "Version");
                }
                break;
              }
              case 2: {
                if (wireType == global::PlayerIOClient.Generic.WireType.LengthDelimited) {
                  {
                    // The list is created only when the first entry arrives. A response with no
                    // field-2 entries leaves achievements null rather than empty, so readers must
                    // check for null. Calling Deserialize again on the same instance appends to
                    // the existing list.
                    if (achievements == null) achievements = new System.Collections.Generic.List<Achievement>();
                    // Each entry is parsed into a fresh Achievement that ReadMessage fills from
                    // the length-delimited bytes of that entry.
                    achievements.Add(reader.ReadMessage<Achievement>(new Achievement()));
                  }
                } else {
                  throw new global::PlayerIOClient.Generic.InvalidProtocolBufferException.InvalidWireTypeException(2, "Achievements");
                }
                break;
              }
              default: {
                reader.Skip(tag, wireType);
                break;
              }
            }
          }
        }
        
        /// <summary>
        /// Nested sizes are requested with the same token, so a later Serialize with that token
        /// finds every level already cached.
        /// </summary>
        public int CalculateSize(System.Object sizeCacheId) {
          if (cachedSizeId == sizeCacheId) {
            return cachedSize;
          }
          int size = 0;
          if (version != null) {
            size += global::PlayerIOClient.Generic.CodedOutputStream.GetTagSize(1) + global::PlayerIOClient.Generic.CodedOutputStream.GetStringSize(version);
          }
          if (achievements != null && achievements.Count > 0) {
            foreach (Achievement element in achievements) {
              if (element != null) {
                // With protobuf's length-prefixed layout, a nested Achievement with a 20-byte body
                // adds 1 tag byte plus 1 length byte plus 20, so 22.
                size += global::PlayerIOClient.Generic.CodedOutputStream.GetTagSize(2) + global::PlayerIOClient.Generic.CodedOutputStream.GetMessageSize(element, sizeCacheId);
              }
            }
          }
          cachedSizeId = sizeCacheId;
          cachedSize = size;
          return size;
        }
      }
      /// <summary>
      /// Achievement message. Fields 1 to 4 are strings (length-delimited), fields 5 and 6 are
      /// unsigned 32-bit varints, and field 7 is a signed 64-bit varint.
      /// </summary>
      public class Achievement : global::PlayerIOClient.Generic.Message {
        System.Object cachedSizeId;
        int cachedSize;
        private string identifierField;
        public string identifier {
          get { return identifierField; }
          set { identifierField = value; }
        }
    
        private string titleField;
        public string title {
          get { return titleField; }
          set { titleField = value; }
        }
    
        private string descriptionField;
        public string description {
          get { return descriptionField; }
          set { descriptionField = value; }
        }
    
        private string imageUrlField;
        public string imageUrl {
          get { return imageUrlField; }
          set { imageUrlField = value; }
        }
    
        /// <summary>
        /// Unsigned here, while the request messages carry progress as signed int. Values cross
        /// between the two types wherever they are converted.
        /// </summary>
        private uint progressGoalField;
        public uint progressGoal {
          get { return progressGoalField; }
          set { progressGoalField = value; }
        }
    
        private uint progressField;
        public uint progress {
          get { return progressField; }
          set { progressField = value; }
        }
    
        /// <summary>
        /// A signed 64-bit value. Its meaning comes from whatever side sets it; the message only
        /// encodes it.
        /// </summary>
        private long lastUpdatedField;
        public long lastUpdated {
          get { return lastUpdatedField; }
          set { lastUpdatedField = value; }
        }
    
        public void Serialize(global::PlayerIOClient.Generic.ICodedOutputStream writer, System.Object sizeCacheId) {
          // Each string is written only when non-null, in field-number order, so the output is
          // deterministic for the same values.
          if (identifier != null) {
            writer.WriteTag(1, global::PlayerIOClient.Generic.WireType.LengthDelimited);
            writer.WriteString(identifier);
          }
          if (title != null) {
            writer.WriteTag(2, global::PlayerIOClient.Generic.WireType.LengthDelimited);
            writer.WriteString(title);
          }
          if (description != null) {
            writer.WriteTag(3, global::PlayerIOClient.Generic.WireType.LengthDelimited);
            writer.WriteString(description);
          }
          if (imageUrl != null) {
            writer.WriteTag(4, global::PlayerIOClient.Generic.WireType.LengthDelimited);
            writer.WriteString(imageUrl);
          }
          // Zero counts are left out, so a receiver cannot tell an explicit 0 from an unset field;
          // both read back as 0.
          if (progressGoal != 0) {
            writer.WriteTag(5, global::PlayerIOClient.Generic.WireType.Varint);
            writer.WriteUInt32(progressGoal);
          }
          if (progress != 0) {
            writer.WriteTag(6, global::PlayerIOClient.Generic.WireType.Varint);
            writer.WriteUInt32(progress);
          }
          // With standard varint encoding a non-negative value uses 7 bits per byte (1000 takes 2
          // bytes). A negative value is sign-extended to 64 bits and takes 10 bytes.
          if (lastUpdated != 0) {
            writer.WriteTag(7, global::PlayerIOClient.Generic.WireType.Varint);
            writer.WriteInt64(lastUpdated);
          }
        }
        
        /// <summary>
        /// Scalar fields overwrite on repeat, so if a field appears twice the later value replaces
        /// the earlier one. Unknown fields are skipped.
        /// </summary>
        public void Deserialize(global::PlayerIOClient.Generic.CodedInputStream reader) {
          int tag;
          global::PlayerIOClient.Generic.WireType wireType;
          while (reader.ReadHeader(out tag, out wireType)) {
            switch(tag) {
              case 1: {
                if (wireType == global::PlayerIOClient.Generic.WireType.LengthDelimited) {
                  identifier = reader.ReadString();
                } else {
                  throw new global::PlayerIOClient.Generic.InvalidProtocolBufferException.InvalidWireTypeException(1, "Identifier");
                }
                break;
              }
              case 2: {
                if (wireType == global::PlayerIOClient.Generic.WireType.LengthDelimited) {
                  title = reader.ReadString();
                } else {
                  throw new global::PlayerIOClient.Generic.InvalidProtocolBufferException.InvalidWireTypeException(2, "Title");
                }
                break;
              }
              case 3: {
                if (wireType == global::PlayerIOClient.Generic.WireType.LengthDelimited) {
                  description = reader.ReadString();
                } else {
                  throw new global::PlayerIOClient.Generic.InvalidProtocolBufferException.InvalidWireTypeException(3, "Description");
                }
                break;
              }
              case 4: {
                if (wireType == global::PlayerIOClient.Generic.WireType.LengthDelimited) {
                  imageUrl = reader.ReadString();
                } else {
                  throw new global::PlayerIOClient.Generic.InvalidProtocolBufferException.InvalidWireTypeException(4, "ImageUrl");
                }
                break;
              }
              case 5: {
                if (wireType == global::PlayerIOClient.Generic.WireType.Varint) {
                  // Must use the unsigned reader to match WriteUInt32 in Serialize. The signed
                  // reader would read values at or above 2^31 back as negative numbers.
                  progressGoal = reader.ReadUInt32();
                } else {
                  throw new global::PlayerIOClient.Generic.InvalidProtocolBufferException.InvalidWireTypeException(5, "ProgressGoal");
                }
                break;
              }
              case 6: {
                if (wireType == global::PlayerIOClient.Generic.WireType.Varint) {
                  progress = reader.ReadUInt32();
                } else {
                  throw new global::PlayerIOClient.Generic.InvalidProtocolBufferException.InvalidWireTypeException(6, "Progress");
                }
                break;
              }
              case 7: {
                if (wireType == global::PlayerIOClient.Generic.WireType.Varint) {
                  lastUpdated = reader.ReadInt64();
                } else {
                  throw new global::PlayerIOClient.Generic.InvalidProtocolBufferException.InvalidWireTypeException(7, "LastUpdated");
                }
                break;
              }
              default: {
                reader.Skip(tag, wireType);
                break;
              }
            }
          }
        }
        
        /// <summary>
        /// Example: identifier "a" gives 1+1+1 = 3, progressGoal 10 gives 1+1 = 2, and progress 0
        /// is omitted, so the total is 5 bytes.
        /// </summary>
        public int CalculateSize(System.Object sizeCacheId) {
          if (cachedSizeId == sizeCacheId) {
            return cachedSize;
          }
          int size = 0;
          if (identifier != null) {
            size += global::PlayerIOClient.Generic.CodedOutputStream.GetTagSize(1) + global::PlayerIOClient.Generic.CodedOutputStream.GetStringSize(identifier);
          }
          if (title != null) {
            size += global::PlayerIOClient.Generic.CodedOutputStream.GetTagSize(2) + global::PlayerIOClient.Generic.CodedOutputStream.GetStringSize(title);
          }
          if (description != null) {
            size += global::PlayerIOClient.Generic.CodedOutputStream.GetTagSize(3) + global::PlayerIOClient.Generic.CodedOutputStream.GetStringSize(description);
          }
          if (imageUrl != null) {
            size += global::PlayerIOClient.Generic.CodedOutputStream.GetTagSize(4) + global::PlayerIOClient.Generic.CodedOutputStream.GetStringSize(imageUrl);
          }
          if (progressGoal != 0) {
            size += global::PlayerIOClient.Generic.CodedOutputStream.GetTagSize(5) + global::PlayerIOClient.Generic.CodedOutputStream.GetUInt32Size(progressGoal);
          }
          if (progress != 0) {
            size += global::PlayerIOClient.Generic.CodedOutputStream.GetTagSize(6) + global::PlayerIOClient.Generic.CodedOutputStream.GetUInt32Size(progress);
          }
          if (lastUpdated != 0) {
            size += global::PlayerIOClient.Generic.CodedOutputStream.GetTagSize(7) + global::PlayerIOClient.Generic.CodedOutputStream.GetInt64Size(lastUpdated);
          }
          cachedSizeId = sizeCacheId;
          cachedSize = size;
          return size;
        }
      }
      /// <summary>
      /// Sends GetRequest with LastVersion as its version and converts GetResponse to T. Call and
      /// CallAsync both use the id 271, so the two must change together.
      /// </summary>
      public abstract class GetCaller<T> {
        /// <summary>
        /// Must be assigned before Call or CallAsync. Both go straight through this reference.
        /// </summary>
        public ApiChannel Channel;
        /// <summary>
        /// Set by CallAsync and read there only. Call neither checks nor sets it.
        /// </summary>
        private bool inUse;
        public string LastVersion;
        public abstract T Convert(GetResponse output);
        /// <summary>
        /// Returns the converted response directly from Channel.Call. It does not touch inUse, so
        /// it can run even while an asynchronous call on this instance is pending.
        /// </summary>
        public T Call() {
          return Convert(Channel.Call<GetRequest, GetResponse, PlayerIOError>(271, new GetRequest {
            version = (LastVersion)
          }));
        }
        /// <summary>
        /// The callback stored by CallAsync for success to invoke. It is replaced only when inUse
        /// was clear.
        /// </summary>
        private Callback<T> onSuccess;
        /// <summary>
        /// Builds a new request from LastVersion at call time, so changing LastVersion afterwards
        /// does not affect the request already sent.
        /// </summary>
        public void CallAsync(Callback<T> onSuccess, Callback<PlayerIOError> onError) {
          if (!inUse) {
            inUse = true;
            this.onSuccess = onSuccess;
            Channel.Call<GetRequest, GetResponse, PlayerIOError>(271, new GetRequest {
              version = (LastVersion)
            }, success, onError);
          }
          else throw new System.Exception("Caller already in use");
        }
        /// <summary>
        /// Runs when the channel delivers the response. It converts first and then calls the stored
        /// callback, if there is one.
        /// </summary>
        private void success(GetResponse output) {
          T output2 = Convert(output);
          if (onSuccess != null) onSuccess(output2);
        }
      }
      #endregion
      #region Messages for GetUsersAchievements
      /// <summary>
      /// Request message carrying a repeated string in field 1, with one entry per user id.
      /// </summary>
      public class GetUsersAchievementsRequest : global::PlayerIOClient.Generic.Message {
        System.Object cachedSizeId;
        int cachedSize;
        private System.Collections.Generic.List<string> userIdsField;
        public System.Collections.Generic.List<string> userIds {
          get { return userIdsField; }
          set { userIdsField = value; }
        }
    
        public void Serialize(global::PlayerIOClient.Generic.ICodedOutputStream writer, System.Object sizeCacheId) {
          if (userIds != null && userIds.Count > 0) {
            foreach (string element in userIds) {
              // Null ids are skipped, so ["a", null, "b"] sends two entries. An empty or null list
              // produces an empty message.
              if (element != null) {
                writer.WriteTag(1, global::PlayerIOClient.Generic.WireType.LengthDelimited);
                writer.WriteString(element);
              }
            }
          }
        }
        
        public void Deserialize(global::PlayerIOClient.Generic.CodedInputStream reader) {
          int tag;
          global::PlayerIOClient.Generic.WireType wireType;
          while (reader.ReadHeader(out tag, out wireType)) {
            switch(tag) {
              case 1: {
                if (wireType == global::PlayerIOClient.Generic.WireType.LengthDelimited) {
                  {
                    // Created on the first entry only. A message with no ids reads back with
                    // userIds null.
                    if (userIds == null) userIds = new System.Collections.Generic.List<string>();
                    userIds.Add(reader.ReadString());
                  }
                } else {
                  throw new global::PlayerIOClient.Generic.InvalidProtocolBufferException.InvalidWireTypeException(1, "UserIds");
                }
                break;
              }
              default: {
                reader.Skip(tag, wireType);
                break;
              }
            }
          }
        }
        
        /// <summary>
        /// Sums one tag and one length-prefixed string per non-null id, using the same null rule as
        /// Serialize so the size matches what is written.
        /// </summary>
        public int CalculateSize(System.Object sizeCacheId) {
          if (cachedSizeId == sizeCacheId) {
            return cachedSize;
          }
          int size = 0;
          if (userIds != null && userIds.Count > 0) {
            foreach (string element in userIds) {
              if (element != null) {
                // Example: ids "ab" and "c" give (1+1+2) + (1+1+1) = 7 bytes.
                size += global::PlayerIOClient.Generic.CodedOutputStream.GetTagSize(1) + global::PlayerIOClient.Generic.CodedOutputStream.GetStringSize(element);
              }
            }
          }
          cachedSizeId = sizeCacheId;
          cachedSize = size;
          return size;
        }
      }
      /// <summary>
      /// Response message holding a repeated UserAchievements in field 1.
      /// </summary>
      public class GetUsersAchievementsResponse : global::PlayerIOClient.Generic.Message {
        System.Object cachedSizeId;
        int cachedSize;
        private System.Collections.Generic.List<UserAchievements> userAchievementsField;
        public System.Collections.Generic.List<UserAchievements> userAchievements {
          get { return userAchievementsField; }
          set { userAchievementsField = value; }
        }
    
        public void Serialize(global::PlayerIOClient.Generic.ICodedOutputStream writer, System.Object sizeCacheId) {
          // Null entries are skipped here and in CalculateSize alike, which keeps the written
          // length equal to the measured one.
          if (userAchievements != null && userAchievements.Count > 0) {
            foreach (UserAchievements element in userAchievements) {
              if (element != null) {
                writer.WriteTag(1, global::PlayerIOClient.Generic.WireType.LengthDelimited);
                writer.WriteMessage(element, sizeCacheId);
              }
            }
          }
        }
        
        public void Deserialize(global::PlayerIOClient.Generic.CodedInputStream reader) {
          int tag;
          global::PlayerIOClient.Generic.WireType wireType;
          while (reader.ReadHeader(out tag, out wireType)) {
            switch(tag) {
              case 1: {
                if (wireType == global::PlayerIOClient.Generic.WireType.LengthDelimited) {
                  {
                    // Left null when the response holds no entries, so callers must check before
                    // iterating.
                    if (userAchievements == null) userAchievements = new System.Collections.Generic.List<UserAchievements>();
                    userAchievements.Add(reader.ReadMessage<UserAchievements>(new UserAchievements()));
                  }
                } else {
                  throw new global::PlayerIOClient.Generic.InvalidProtocolBufferException.InvalidWireTypeException(1, "UserAchievements");
                }
                break;
              }
              default: {
                reader.Skip(tag, wireType);
                break;
              }
            }
          }
        }
        
        /// <summary>
        /// Each non-null entry adds one tag byte plus the entry's nested size, computed under the
        /// same token.
        /// </summary>
        public int CalculateSize(System.Object sizeCacheId) {
          if (cachedSizeId == sizeCacheId) {
            return cachedSize;
          }
          int size = 0;
          if (userAchievements != null && userAchievements.Count > 0) {
            foreach (UserAchievements element in userAchievements) {
              if (element != null) {
                size += global::PlayerIOClient.Generic.CodedOutputStream.GetTagSize(1) + global::PlayerIOClient.Generic.CodedOutputStream.GetMessageSize(element, sizeCacheId);
              }
            }
          }
          cachedSizeId = sizeCacheId;
          cachedSize = size;
          return size;
        }
      }
      /// <summary>
      /// Nested message that pairs a user id string (field 1) with that user's repeated Achievement
      /// list (field 2).
      /// </summary>
      public class UserAchievements : global::PlayerIOClient.Generic.Message {
        System.Object cachedSizeId;
        int cachedSize;
        private string userIdField;
        public string userId {
          get { return userIdField; }
          set { userIdField = value; }
        }
    
        private System.Collections.Generic.List<Achievement> achievementsField;
        public System.Collections.Generic.List<Achievement> achievements {
          get { return achievementsField; }
          set { achievementsField = value; }
        }
    
        public void Serialize(global::PlayerIOClient.Generic.ICodedOutputStream writer, System.Object sizeCacheId) {
          if (userId != null) {
            writer.WriteTag(1, global::PlayerIOClient.Generic.WireType.LengthDelimited);
            writer.WriteString(userId);
          }
          // Same rule as in GetResponse: one field-2 entry per non-null achievement, in list
          // order.
          if (achievements != null && achievements.Count > 0) {
            foreach (Achievement element in achievements) {
              if (element != null) {
                writer.WriteTag(2, global::PlayerIOClient.Generic.WireType.LengthDelimited);
                writer.WriteMessage(element, sizeCacheId);
              }
            }
          }
        }
        
        public void Deserialize(global::PlayerIOClient.Generic.CodedInputStream reader) {
          int tag;
          global::PlayerIOClient.Generic.WireType wireType;
          while (reader.ReadHeader(out tag, out wireType)) {
            switch(tag) {
              case 1: {
                if (wireType == global::PlayerIOClient.Generic.WireType.LengthDelimited) {
                  userId = reader.ReadString();
                } else {
                  throw new global::PlayerIOClient.Generic.InvalidProtocolBufferException.InvalidWireTypeException(1, "UserId");
                }
                break;
              }
              case 2: {
                if (wireType == global::PlayerIOClient.Generic.WireType.LengthDelimited) {
                  {
                    // The list is built lazily, so a user with no achievements reads back with
                    // achievements null.
                    if (achievements == null) achievements = new System.Collections.Generic.List<Achievement>();
                    achievements.Add(reader.ReadMessage<Achievement>(new Achievement()));
                  }
                } else {
                  throw new global::PlayerIOClient.Generic.InvalidProtocolBufferException.InvalidWireTypeException(2, "Achievements");
                }
                break;
              }
              default: {
                reader.Skip(tag, wireType);
                break;
              }
            }
          }
        }
        
        /// <summary>
        /// The nested GetMessageSize calls pass the token down, so each Achievement caches its own
        /// size for the later write.
        /// </summary>
        public int CalculateSize(System.Object sizeCacheId) {
          if (cachedSizeId == sizeCacheId) {
            return cachedSize;
          }
          int size = 0;
          if (userId != null) {
            size += global::PlayerIOClient.Generic.CodedOutputStream.GetTagSize(1) + global::PlayerIOClient.Generic.CodedOutputStream.GetStringSize(userId);
          }
          if (achievements != null && achievements.Count > 0) {
            foreach (Achievement element in achievements) {
              if (element != null) {
                size += global::PlayerIOClient.Generic.CodedOutputStream.GetTagSize(2) + global::PlayerIOClient.Generic.CodedOutputStream.GetMessageSize(element, sizeCacheId);
              }
            }
          }
          cachedSizeId = sizeCacheId;
          cachedSize = size;
          return size;
        }
      }
      /// <summary>
      /// Sends the UserIds list with id 274 and converts the response to T. A null UserIds gives an
      /// empty request, because Serialize writes nothing for a null list.
      /// </summary>
      public abstract class GetUsersAchievementsCaller<T> {
        public ApiChannel Channel;
        private bool inUse;
        public System.Collections.Generic.List<string> UserIds;
        public abstract T Convert(GetUsersAchievementsResponse output);
        /// <summary>
        /// The request takes the UserIds reference as it is when the request object is built, with
        /// no copy made here.
        /// </summary>
        public T Call() {
          return Convert(Channel.Call<GetUsersAchievementsRequest, GetUsersAchievementsResponse, PlayerIOError>(274, new GetUsersAchievementsRequest {
            userIds = (UserIds)
          }));
        }
        private Callback<T> onSuccess;
        /// <summary>
        /// The same inUse guard as the other callers: once set, a further CallAsync throws before
        /// any request is built.
        /// </summary>
        public void CallAsync(Callback<T> onSuccess, Callback<PlayerIOError> onError) {
          if (!inUse) {
            inUse = true;
            this.onSuccess = onSuccess;
            Channel.Call<GetUsersAchievementsRequest, GetUsersAchievementsResponse, PlayerIOError>(274, new GetUsersAchievementsRequest {
              userIds = (UserIds)
            }, success, onError);
          }
          else throw new System.Exception("Caller already in use");
        }
        /// <summary>
        /// Convert runs before onSuccess. A null onSuccess still converts and then drops the
        /// result.
        /// </summary>
        private void success(GetUsersAchievementsResponse output) {
          T output2 = Convert(output);
          if (onSuccess != null) onSuccess(output2);
        }
      }
      #endregion
      #region Messages for SetProgress
      /// <summary>
      /// Request message with a string achievement id in field 1 and a signed 32-bit progress in
      /// field 2.
      /// </summary>
      public class SetProgressRequest : global::PlayerIOClient.Generic.Message {
        System.Object cachedSizeId;
        int cachedSize;
        private string achievementIdField;
        public string achievementId {
          get { return achievementIdField; }
          set { achievementIdField = value; }
        }
    
        private int progressField;
        public int progress {
          get { return progressField; }
          set { progressField = value; }
        }
    
        public void Serialize(global::PlayerIOClient.Generic.ICodedOutputStream writer, System.Object sizeCacheId) {
          if (achievementId != null) {
            writer.WriteTag(1, global::PlayerIOClient.Generic.WireType.LengthDelimited);
            writer.WriteString(achievementId);
          }
          // A progress of 0 is omitted, so setting progress to 0 sends only the id. A negative
          // value is written as a sign-extended 10-byte varint.
          if (progress != 0) {
            writer.WriteTag(2, global::PlayerIOClient.Generic.WireType.Varint);
            writer.WriteInt32(progress);
          }
        }
        
        public void Deserialize(global::PlayerIOClient.Generic.CodedInputStream reader) {
          int tag;
          global::PlayerIOClient.Generic.WireType wireType;
          while (reader.ReadHeader(out tag, out wireType)) {
            switch(tag) {
              case 1: {
                if (wireType == global::PlayerIOClient.Generic.WireType.LengthDelimited) {
                  achievementId = reader.ReadString();
                } else {
                  throw new global::PlayerIOClient.Generic.InvalidProtocolBufferException.InvalidWireTypeException(1, "AchievementId");
                }
                break;
              }
              case 2: {
                if (wireType == global::PlayerIOClient.Generic.WireType.Varint) {
                  // Reads a signed value to match WriteInt32, so negative progress survives the
                  // round trip.
                  progress = reader.ReadInt32();
                } else {
                  throw new global::PlayerIOClient.Generic.InvalidProtocolBufferException.InvalidWireTypeException(2, "Progress");
                }
                break;
              }
              default: {
                reader.Skip(tag, wireType);
                break;
              }
            }
          }
        }
        
        /// <summary>
        /// Uses the same omission rules as Serialize, so the measured length equals the written
        /// one.
        /// </summary>
        public int CalculateSize(System.Object sizeCacheId) {
          if (cachedSizeId == sizeCacheId) {
            return cachedSize;
          }
          int size = 0;
          if (achievementId != null) {
            size += global::PlayerIOClient.Generic.CodedOutputStream.GetTagSize(1) + global::PlayerIOClient.Generic.CodedOutputStream.GetStringSize(achievementId);
          }
          if (progress != 0) {
            // Example: progress 5 gives 1 tag byte plus 1 varint byte, so 2. Progress -1 gives 1 +
            // 10 = 11.
            size += global::PlayerIOClient.Generic.CodedOutputStream.GetTagSize(2) + global::PlayerIOClient.Generic.CodedOutputStream.GetInt32Size(progress);
          }
          cachedSizeId = sizeCacheId;
          cachedSize = size;
          return size;
        }
      }
      /// <summary>
      /// Response message with a nested Achievement in field 1 and a completedNow flag in field 2.
      /// </summary>
      public class SetProgressResponse : global::PlayerIOClient.Generic.Message {
        System.Object cachedSizeId;
        int cachedSize;
        private Achievement achievementField;
        public Achievement achievement {
          get { return achievementField; }
          set { achievementField = value; }
        }
    
        private bool completedNowField;
        public bool completedNow {
          get { return completedNowField; }
          set { completedNowField = value; }
        }
    
        public void Serialize(global::PlayerIOClient.Generic.ICodedOutputStream writer, System.Object sizeCacheId) {
          if (achievement != null) {
            writer.WriteTag(1, global::PlayerIOClient.Generic.WireType.LengthDelimited);
            writer.WriteMessage(achievement, sizeCacheId);
          }
          // False is not written at all. Only true is sent, as a varint tag and a single byte.
          if (completedNow) {
            writer.WriteTag(2, global::PlayerIOClient.Generic.WireType.Varint);
            writer.WriteBool(completedNow);
          }
        }
        
        public void Deserialize(global::PlayerIOClient.Generic.CodedInputStream reader) {
          int tag;
          global::PlayerIOClient.Generic.WireType wireType;
          while (reader.ReadHeader(out tag, out wireType)) {
            switch(tag) {
              case 1: {
                if (wireType == global::PlayerIOClient.Generic.WireType.LengthDelimited) {
                  // A second field-1 entry replaces the earlier Achievement; the two are not
                  // merged.
                  achievement = reader.ReadMessage<Achievement>(new Achievement());
                } else {
                  throw new global::PlayerIOClient.Generic.InvalidProtocolBufferException.InvalidWireTypeException(1, "Achievement");
                }
                break;
              }
              case 2: {
                if (wireType == global::PlayerIOClient.Generic.WireType.Varint) {
                  // If the flag is absent from the stream, completedNow keeps its default of
                  // false.
                  completedNow = reader.ReadBool();
                } else {
                  throw new global::PlayerIOClient.Generic.InvalidProtocolBufferException.InvalidWireTypeException(2, "CompletedNow");
                }
                break;
              }
              default: {
                reader.Skip(tag, wireType);
                break;
              }
            }
          }
        }
        
        /// <summary>
        /// The nested achievement is measured under the same token, so it is cached for
        /// WriteMessage during Serialize.
        /// </summary>
        public int CalculateSize(System.Object sizeCacheId) {
          if (cachedSizeId == sizeCacheId) {
            return cachedSize;
          }
          int size = 0;
          if (achievement != null) {
            size += global::PlayerIOClient.Generic.CodedOutputStream.GetTagSize(1) + global::PlayerIOClient.Generic.CodedOutputStream.GetMessageSize(achievement, sizeCacheId);
          }
          if (completedNow) {
            // When true, the flag costs 2 bytes: one tag byte and one value byte.
            size += global::PlayerIOClient.Generic.CodedOutputStream.GetTagSize(2) + global::PlayerIOClient.Generic.CodedOutputStream.GetBoolSize(completedNow);
          }
          cachedSizeId = sizeCacheId;
          cachedSize = size;
          return size;
        }
      }
      /// <summary>
      /// Sends AchievementId and Progress with id 277 and converts SetProgressResponse to T. Call
      /// and CallAsync must keep the same id and the same field mapping.
      /// </summary>
      public abstract class SetProgressCaller<T> {
        public ApiChannel Channel;
        private bool inUse;
        public string AchievementId;
        public int Progress;
        public abstract T Convert(SetProgressResponse output);
        /// <summary>
        /// Builds the request from the current field values and converts the response before
        /// returning it.
        /// </summary>
        public T Call() {
          return Convert(Channel.Call<SetProgressRequest, SetProgressResponse, PlayerIOError>(277, new SetProgressRequest {
            achievementId = (AchievementId),
            progress = (Progress)
          }));
        }
        private Callback<T> onSuccess;
        /// <summary>
        /// Copies AchievementId and Progress into a new request at call time. Later changes to
        /// these fields do not alter the request already sent.
        /// </summary>
        public void CallAsync(Callback<T> onSuccess, Callback<PlayerIOError> onError) {
          if (!inUse) {
            inUse = true;
            this.onSuccess = onSuccess;
            Channel.Call<SetProgressRequest, SetProgressResponse, PlayerIOError>(277, new SetProgressRequest {
              achievementId = (AchievementId),
              progress = (Progress)
            }, success, onError);
          }
          else throw new System.Exception("Caller already in use");
        }
        /// <summary>
        /// Converts and then forwards the result to the callback stored by CallAsync, if one was
        /// given.
        /// </summary>
        private void success(SetProgressResponse output) {
          T output2 = Convert(output);
          if (onSuccess != null) onSuccess(output2);
        }
      }
      #endregion
      #region Messages for AddProgress
      /// <summary>
      /// Request message with a string achievement id in field 1 and a signed delta in field 2.
      /// Unlike SetProgressRequest, this carries a change in progress rather than a new value.
      /// </summary>
      public class AddProgressRequest : global::PlayerIOClient.Generic.Message {
        System.Object cachedSizeId;
        int cachedSize;
        private string achievementIdField;
        public string achievementId {
          get { return achievementIdField; }
          set { achievementIdField = value; }
        }
    
        private int progressDeltaField;
        public int progressDelta {
          get { return progressDeltaField; }
          set { progressDeltaField = value; }
        }
    
        public void Serialize(global::PlayerIOClient.Generic.ICodedOutputStream writer, System.Object sizeCacheId) {
          if (achievementId != null) {
            writer.WriteTag(1, global::PlayerIOClient.Generic.WireType.LengthDelimited);
            writer.WriteString(achievementId);
          }
          // A delta of 0 is omitted. A negative delta such as -3 is written as a sign-extended
          // 10-byte varint.
          if (progressDelta != 0) {
            writer.WriteTag(2, global::PlayerIOClient.Generic.WireType.Varint);
            writer.WriteInt32(progressDelta);
          }
        }
        
        public void Deserialize(global::PlayerIOClient.Generic.CodedInputStream reader) {
          int tag;
          global::PlayerIOClient.Generic.WireType wireType;
          while (reader.ReadHeader(out tag, out wireType)) {
            switch(tag) {
              case 1: {
                if (wireType == global::PlayerIOClient.Generic.WireType.LengthDelimited) {
                  achievementId = reader.ReadString();
                } else {
                  throw new global::PlayerIOClient.Generic.InvalidProtocolBufferException.InvalidWireTypeException(1, "AchievementId");
                }
                break;
              }
              case 2: {
                if (wireType == global::PlayerIOClient.Generic.WireType.Varint) {
                  // Reads a signed value, so a negative delta written by Serialize reads back
                  // unchanged.
                  progressDelta = reader.ReadInt32();
                } else {
                  throw new global::PlayerIOClient.Generic.InvalidProtocolBufferException.InvalidWireTypeException(2, "ProgressDelta");
                }
                break;
              }
              default: {
                reader.Skip(tag, wireType);
                break;
              }
            }
          }
        }
        
        /// <summary>
        /// Example: id "x" gives 1+1+1 = 3, and delta 2 gives 1+1 = 2, so 5 bytes in total.
        /// </summary>
        public int CalculateSize(System.Object sizeCacheId) {
          if (cachedSizeId == sizeCacheId) {
            return cachedSize;
          }
          int size = 0;
          if (achievementId != null) {
            size += global::PlayerIOClient.Generic.CodedOutputStream.GetTagSize(1) + global::PlayerIOClient.Generic.CodedOutputStream.GetStringSize(achievementId);
          }
          if (progressDelta != 0) {
            size += global::PlayerIOClient.Generic.CodedOutputStream.GetTagSize(2) + global::PlayerIOClient.Generic.CodedOutputStream.GetInt32Size(progressDelta);
          }
          cachedSizeId = sizeCacheId;
          cachedSize = size;
          return size;
        }
      }
      public partial class AddProgressResponse : global::PlayerIOClient.Generic.Message {
        /// <summary>
        /// Reference token for size caching, compared by identity as in the other messages.
        /// </summary>
        System.Object cachedSizeId;
        int cachedSize;
        /// <summary>
        /// Same layout as SetProgressResponse: a nested Achievement in field 1 and a flag in field
        /// 2.
        /// </summary>
        private Achievement achievementField;
        public Achievement achievement {
          get { return achievementField; }
          set { achievementField = value; }
        }
    
        private bool completedNowField;
        public bool completedNow {
          get { return completedNowField; }
          set { completedNowField = value; }
        }
    
        /// <summary>
        /// Writes the nested achievement with the given token so the nested message can reuse a
        /// size it cached under that token. A false completedNow is not written.
        /// </summary>
        public void Serialize(global::PlayerIOClient.Generic.ICodedOutputStream writer, System.Object sizeCacheId) {
          if (achievement != null) {
            writer.WriteTag(1, global::PlayerIOClient.Generic.WireType.LengthDelimited);
            writer.WriteMessage(achievement, sizeCacheId);
          }
          if (completedNow) {
            writer.WriteTag(2, global::PlayerIOClient.Generic.WireType.Varint);
            writer.WriteBool(completedNow);
          }
        }
        
        /// <summary>
        /// Reads field 1 into a fresh Achievement and field 2 as a bool. A repeated field replaces
        /// the earlier value, and unknown tags are skipped.
        /// </summary>
        public void Deserialize(global::PlayerIOClient.Generic.CodedInputStream reader) {
          int tag;
          global::PlayerIOClient.Generic.WireType wireType;
          while (reader.ReadHeader(out tag, out wireType)) {
            switch(tag) {
              case 1: {
                if (wireType == global::PlayerIOClient.Generic.WireType.LengthDelimited) {
                  achievement = reader.ReadMessage<Achievement>(new Achievement());
                } else {
                  throw new global::PlayerIOClient.Generic.InvalidProtocolBufferException.InvalidWireTypeException(1, "Achievement");
                }
                break;
              }
              case 2: {
                if (wireType == global::PlayerIOClient.Generic.WireType.Varint) {
                  completedNow = reader.ReadBool();
                } else {
                  throw new global::PlayerIOClient.Generic.InvalidProtocolBufferException.InvalidWireTypeException(2, "CompletedNow");
                }
                break;
              }
              default: {
                reader.Skip(tag, wireType);
                break;
              }
            }
          }
        }
      }
      #endregion
      #endregion
    }
  }
}
