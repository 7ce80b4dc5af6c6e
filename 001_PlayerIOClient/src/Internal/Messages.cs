/*
 * Defines the request and response messages for resolving a game and connection and for joining a
 * room, plus the nested StartDialog message. Each message writes itself as numbered, tagged fields
 * through BinaryWriter, reads itself back through BinaryReader, and measures its encoded size with
 * a cache keyed by an id object. Serialize and CalculateSize apply the same skip rules field by
 * field, so the measured size matches the written bytes only while the two stay in step. Two
 * generic call helpers copy their public fields into a new request, send it through Channel.Call
 * with a numeric id, and pass the response to an abstract Convert supplied by the subclass.
 */
using System;
using System.Collections.Generic;


namespace PlayerIOClient {


#pragma warning disable 1591

namespace Internal {
public abstract partial class Messages {
  /// <summary>
  /// Request message whose scalar strings sit at fields 1, 2 and 5 and whose repeated fields sit at
  /// 3, 4, 6 and 7, with every list element written under its own tag.
  /// </summary>
  public class ResolveGameAndConnectionIdRequest : global::PlayerIOClient.Internal.IMessage {
    /// <summary>
    /// Reference to the id object from the last CalculateSize call. It starts as null and is
    /// compared by reference, not by value.
    /// </summary>
    private   object cachedSizeId;
    /// <summary>
    /// Size computed under cachedSizeId. It stays valid only while no property has changed since
    /// that call.
    /// </summary>
    private   int cachedSize;
    
    private   string _gameId;
    private   string _connectionId;
    /// <summary>
    /// Repeated field 3. A null or empty list writes nothing, and null elements are skipped on
    /// write, so a list of three entries with one null encodes two tag-3 entries.
    /// </summary>
    private   List<global::PlayerIOClient.Internal.Messages.IdValuePair> _authenticationArguments;
    /// <summary>
    /// Repeated string field 4. Deserialize creates the list only when the first entry arrives, so
    /// a decoded message with no such entries leaves it null rather than empty.
    /// </summary>
    private   List<string> _playerInsightSegments;
    private   string _clientAPI;
    /// <summary>
    /// Repeated field 6. It is encoded and decoded the same way as AuthenticationArguments, but
    /// under its own tag.
    /// </summary>
    private   List<global::PlayerIOClient.Internal.Messages.IdValuePair> _clientInfo;
    /// <summary>
    /// Repeated string field 7, with the same null and empty rules as field 4.
    /// </summary>
    private   List<string> _playCodes;

    public string GameId {
      get {
        return _gameId;
      }
      set {
        _gameId = value;
      }
    }

    public string ConnectionId {
      get {
        return _connectionId;
      }
      set {
        _connectionId = value;
      }
    }

    public List<global::PlayerIOClient.Internal.Messages.IdValuePair> AuthenticationArguments {
      get {
        return _authenticationArguments;
      }
      set {
        _authenticationArguments = value;
      }
    }

    public List<string> PlayerInsightSegments {
      get {
        return _playerInsightSegments;
      }
      set {
        _playerInsightSegments = value;
      }
    }

    public string ClientAPI {
      get {
        return _clientAPI;
      }
      set {
        _clientAPI = value;
      }
    }

    public List<global::PlayerIOClient.Internal.Messages.IdValuePair> ClientInfo {
      get {
        return _clientInfo;
      }
      set {
        _clientInfo = value;
      }
    }

    public List<string> PlayCodes {
      get {
        return _playCodes;
      }
      set {
        _playCodes = value;
      }
    }

    /// <summary>
    /// Writes each present field as a tag, which is the field number plus the wire type, followed
    /// by its value, in field-number order. Null strings, null or empty lists and null list
    /// elements produce no bytes, so a reader sees them as absent. sizeCacheId is forwarded to each
    /// nested WriteMessage call, so nested messages get the same id that this message was measured
    /// under.
    /// </summary>
    public void Serialize(global::PlayerIOClient.BinaryWriter writer, object sizeCacheId) {
      if (GameId != null) {
        writer.WriteTag(1, global::PlayerIOClient.Internal.BinaryFieldType.LengthDelimited);
        writer.WriteString(GameId);
      }
      if (ConnectionId != null) {
        writer.WriteTag(2, global::PlayerIOClient.Internal.BinaryFieldType.LengthDelimited);
        writer.WriteString(ConnectionId);
      }
      // An empty list would produce no output from the loop anyway. The same guard appears in
      // CalculateSize, which keeps the two methods in step.
      if (AuthenticationArguments != null && AuthenticationArguments.Count > 0) {
        foreach (global::PlayerIOClient.Internal.Messages.IdValuePair __value in AuthenticationArguments) {
          if (__value != null) {
            writer.WriteTag(3, global::PlayerIOClient.Internal.BinaryFieldType.LengthDelimited);
            // Each IdValuePair is written as a length-delimited nested message, with one tag-3
            // header per element.
            writer.WriteMessage(__value, sizeCacheId);
          }
        }
      }
      if (PlayerInsightSegments != null && PlayerInsightSegments.Count > 0) {
        foreach (string __value in PlayerInsightSegments) {
          if (__value != null) {
            writer.WriteTag(4, global::PlayerIOClient.Internal.BinaryFieldType.LengthDelimited);
            writer.WriteString(__value);
          }
        }
      }
      if (ClientAPI != null) {
        writer.WriteTag(5, global::PlayerIOClient.Internal.BinaryFieldType.LengthDelimited);
        writer.WriteString(ClientAPI);
      }
      if (ClientInfo != null && ClientInfo.Count > 0) {
        foreach (global::PlayerIOClient.Internal.Messages.IdValuePair __value in ClientInfo) {
          if (__value != null) {
            writer.WriteTag(6, global::PlayerIOClient.Internal.BinaryFieldType.LengthDelimited);
            writer.WriteMessage(__value, sizeCacheId);
          }
        }
      }
      if (PlayCodes != null && PlayCodes.Count > 0) {
        foreach (string __value in PlayCodes) {
          if (__value != null) {
            writer.WriteTag(7, global::PlayerIOClient.Internal.BinaryFieldType.LengthDelimited);
            writer.WriteString(__value);
          }
        }
      }
    }
    
    /// <summary>
    /// Reads headers until ReadHeader returns false and dispatches on the field number. A known
    /// field with the wrong wire type throws UnexpectedFieldException, while unknown numbers are
    /// skipped so they do not stop decoding. Scalars keep the last value read and repeated fields
    /// append. Nothing is cleared first, so decoding into an instance that already holds lists
    /// appends to those lists.
    /// </summary>
    public void Deserialize(global::PlayerIOClient.BinaryReader reader) {
      int fieldNumber;
      global::PlayerIOClient.Internal.BinaryFieldType fieldType;
      while (reader.ReadHeader(out fieldNumber, out fieldType)) {
        switch (fieldNumber) {
            case 1: {
              if (fieldType == global::PlayerIOClient.Internal.BinaryFieldType.LengthDelimited) {
                // If field 1 appears twice, the second string overwrites the first.
                this.GameId = reader.ReadString();
              } else {
                throw new global::PlayerIOClient.Internal.BinaryReader.UnexpectedFieldException(1, "GameId");
              }
            } break;
            case 2: {
              if (fieldType == global::PlayerIOClient.Internal.BinaryFieldType.LengthDelimited) {
                this.ConnectionId = reader.ReadString();
              } else {
                throw new global::PlayerIOClient.Internal.BinaryReader.UnexpectedFieldException(2, "ConnectionId");
              }
            } break;
            case 3: {
              if (fieldType == global::PlayerIOClient.Internal.BinaryFieldType.LengthDelimited) {
                // The list is created on the first tag-3 entry.
                if (this.AuthenticationArguments == null) {
                  this.AuthenticationArguments = new List<global::PlayerIOClient.Internal.Messages.IdValuePair>();
                }
                // A fresh IdValuePair is filled by ReadMessage and the result is appended, so two
                // tag-3 entries in the input give a list of two.
                this.AuthenticationArguments.Add(reader.ReadMessage(new global::PlayerIOClient.Internal.Messages.IdValuePair()));
              } else {
                throw new global::PlayerIOClient.Internal.BinaryReader.UnexpectedFieldException(3, "AuthenticationArguments");
              }
            } break;
            case 4: {
              if (fieldType == global::PlayerIOClient.Internal.BinaryFieldType.LengthDelimited) {
                if (this.PlayerInsightSegments == null) {
                  this.PlayerInsightSegments = new List<string>();
                }
                // Each tag-4 entry adds one string, keeping the order in which the entries were
                // read.
                this.PlayerInsightSegments.Add(reader.ReadString());
              } else {
                throw new global::PlayerIOClient.Internal.BinaryReader.UnexpectedFieldException(4, "PlayerInsightSegments");
              }
            } break;
            case 5: {
              if (fieldType == global::PlayerIOClient.Internal.BinaryFieldType.LengthDelimited) {
                this.ClientAPI = reader.ReadString();
              } else {
                throw new global::PlayerIOClient.Internal.BinaryReader.UnexpectedFieldException(5, "ClientAPI");
              }
            } break;
            case 6: {
              if (fieldType == global::PlayerIOClient.Internal.BinaryFieldType.LengthDelimited) {
                if (this.ClientInfo == null) {
                  this.ClientInfo = new List<global::PlayerIOClient.Internal.Messages.IdValuePair>();
                }
                this.ClientInfo.Add(reader.ReadMessage(new global::PlayerIOClient.Internal.Messages.IdValuePair()));
              } else {
                throw new global::PlayerIOClient.Internal.BinaryReader.UnexpectedFieldException(6, "ClientInfo");
              }
            } break;
            case 7: {
              if (fieldType == global::PlayerIOClient.Internal.BinaryFieldType.LengthDelimited) {
                if (this.PlayCodes == null) {
                  this.PlayCodes = new List<string>();
                }
                this.PlayCodes.Add(reader.ReadString());
              } else {
                throw new global::PlayerIOClient.Internal.BinaryReader.UnexpectedFieldException(7, "PlayCodes");
              }
            } break;
            // Unknown field numbers are consumed by Skip according to their wire type, and their
            // contents are discarded.
            default: reader.Skip(fieldNumber, fieldType); break;
        }
      }
    }
    
    /// <summary>
    /// Returns the byte count that Serialize would write, using the same conditions field by field.
    /// If sizeCacheId is the same object as on the last call, the stored size is returned without
    /// recomputing, even if properties changed in between, so a new id object is needed for a fresh
    /// sum. On a new instance cachedSizeId is null, so a first call with null returns the initial
    /// 0.
    /// </summary>
    public int CalculateSize(object sizeCacheId) {
      if (cachedSizeId == sizeCacheId) {
        return cachedSize;
      }
      int size = 0;
      if (GameId != null) {
        // Each scalar string contributes its tag size plus its string size, both taken from
        // BinarySizeCalculator.
        size += global::PlayerIOClient.BinarySizeCalculator.GetTagSize(1) + global::PlayerIOClient.BinarySizeCalculator.GetStringSize(GameId);
      }
      if (ConnectionId != null) {
        size += global::PlayerIOClient.BinarySizeCalculator.GetTagSize(2) + global::PlayerIOClient.BinarySizeCalculator.GetStringSize(ConnectionId);
      }
      if (AuthenticationArguments != null && AuthenticationArguments.Count > 0) {
        foreach (global::PlayerIOClient.Internal.Messages.IdValuePair __value in AuthenticationArguments) {
          if (__value != null) {
            // The nested size is taken under the same sizeCacheId, so the nested caches are keyed
            // to the same id as this one.
            size += global::PlayerIOClient.BinarySizeCalculator.GetTagSize(3) + global::PlayerIOClient.BinarySizeCalculator.GetMessageSize(__value, sizeCacheId);
          }
        }
      }
      if (PlayerInsightSegments != null && PlayerInsightSegments.Count > 0) {
        foreach (string __value in PlayerInsightSegments) {
          if (__value != null) {
            // This is counted once per non-null element. For example, a two-element list adds two
            // tag sizes and two string sizes.
            size += global::PlayerIOClient.BinarySizeCalculator.GetTagSize(4) + global::PlayerIOClient.BinarySizeCalculator.GetStringSize(__value);
          }
        }
      }
      if (ClientAPI != null) {
        size += global::PlayerIOClient.BinarySizeCalculator.GetTagSize(5) + global::PlayerIOClient.BinarySizeCalculator.GetStringSize(ClientAPI);
      }
      if (ClientInfo != null && ClientInfo.Count > 0) {
        foreach (global::PlayerIOClient.Internal.Messages.IdValuePair __value in ClientInfo) {
          if (__value != null) {
            size += global::PlayerIOClient.BinarySizeCalculator.GetTagSize(6) + global::PlayerIOClient.BinarySizeCalculator.GetMessageSize(__value, sizeCacheId);
          }
        }
      }
      if (PlayCodes != null && PlayCodes.Count > 0) {
        foreach (string __value in PlayCodes) {
          if (__value != null) {
            size += global::PlayerIOClient.BinarySizeCalculator.GetTagSize(7) + global::PlayerIOClient.BinarySizeCalculator.GetStringSize(__value);
          }
        }
      }

      // The cache is stored only after the full sum is done, so an exception partway through
      // leaves the previous cached values in place.
      cachedSizeId = sizeCacheId;
      cachedSize = size;
      return size;
    }
  }

  /// <summary>
  /// Response to the resolve request. It mixes strings, two booleans encoded as varints, a nested
  /// PlayerInsightState and repeated StartDialog and string fields across field numbers 1 to 9.
  /// </summary>
  public class ResolveGameAndConnectionIdResponse : global::PlayerIOClient.Internal.IMessage {
    private   object cachedSizeId;
    private   int cachedSize;
    
    private   string _authToken;
    private   string _userId;
    /// <summary>
    /// Varint field 3. False is the default and is never written, so an absent field and a false
    /// value decode the same way.
    /// </summary>
    private   bool _showBranding;
    private   string _gameFSRedirectMapJSON;
    /// <summary>
    /// Nested message field 5. A second occurrence when decoding replaces the instance rather than
    /// merging into it.
    /// </summary>
    private   global::PlayerIOClient.Internal.Messages.PlayerInsightState _playerInsightState;
    /// <summary>
    /// Repeated nested field 6, with one StartDialog per tag.
    /// </summary>
    private   List<global::PlayerIOClient.Internal.Messages.StartDialog> _startDialogs;
    /// <summary>
    /// Varint field 7, omitted from the encoding when false.
    /// </summary>
    private   bool _isSocialNetworkUser;
    /// <summary>
    /// Repeated string field 8. The list stays null after decoding if no entries arrive.
    /// </summary>
    private   List<string> _newPlayCodes;
    private   string _notificationClickPayload;

    public string AuthToken {
      get {
        return _authToken;
      }
      set {
        _authToken = value;
      }
    }

    public string UserId {
      get {
        return _userId;
      }
      set {
        _userId = value;
      }
    }

    public bool ShowBranding {
      get {
        return _showBranding;
      }
      set {
        _showBranding = value;
      }
    }

    public string GameFSRedirectMapJSON {
      get {
        return _gameFSRedirectMapJSON;
      }
      set {
        _gameFSRedirectMapJSON = value;
      }
    }

    public global::PlayerIOClient.Internal.Messages.PlayerInsightState PlayerInsightState {
      get {
        return _playerInsightState;
      }
      set {
        _playerInsightState = value;
      }
    }

    public List<global::PlayerIOClient.Internal.Messages.StartDialog> StartDialogs {
      get {
        return _startDialogs;
      }
      set {
        _startDialogs = value;
      }
    }

    public bool IsSocialNetworkUser {
      get {
        return _isSocialNetworkUser;
      }
      set {
        _isSocialNetworkUser = value;
      }
    }

    public List<string> NewPlayCodes {
      get {
        return _newPlayCodes;
      }
      set {
        _newPlayCodes = value;
      }
    }

    public string NotificationClickPayload {
      get {
        return _notificationClickPayload;
      }
      set {
        _notificationClickPayload = value;
      }
    }

    /// <summary>
    /// Follows the same write rules as the request: null strings and a null nested message are
    /// omitted, false booleans are omitted, and each non-null list element gets its own tag.
    /// </summary>
    public void Serialize(global::PlayerIOClient.BinaryWriter writer, object sizeCacheId) {
      if (AuthToken != null) {
        writer.WriteTag(1, global::PlayerIOClient.Internal.BinaryFieldType.LengthDelimited);
        writer.WriteString(AuthToken);
      }
      if (UserId != null) {
        writer.WriteTag(2, global::PlayerIOClient.Internal.BinaryFieldType.LengthDelimited);
        writer.WriteString(UserId);
      }
      // Booleans are written as varints only when true, so a false value costs no bytes.
      if (ShowBranding != false) {
        writer.WriteTag(3, global::PlayerIOClient.Internal.BinaryFieldType.Varint);
        writer.WriteBool(ShowBranding);
      }
      if (GameFSRedirectMapJSON != null) {
        writer.WriteTag(4, global::PlayerIOClient.Internal.BinaryFieldType.LengthDelimited);
        writer.WriteString(GameFSRedirectMapJSON);
      }
      if (PlayerInsightState != null) {
        writer.WriteTag(5, global::PlayerIOClient.Internal.BinaryFieldType.LengthDelimited);
        // PlayerInsightState is written as one length-delimited nested message, and the same size
        // id is passed down.
        writer.WriteMessage(PlayerInsightState, sizeCacheId);
      }
      if (StartDialogs != null && StartDialogs.Count > 0) {
        foreach (global::PlayerIOClient.Internal.Messages.StartDialog __value in StartDialogs) {
          if (__value != null) {
            writer.WriteTag(6, global::PlayerIOClient.Internal.BinaryFieldType.LengthDelimited);
            writer.WriteMessage(__value, sizeCacheId);
          }
        }
      }
      if (IsSocialNetworkUser != false) {
        writer.WriteTag(7, global::PlayerIOClient.Internal.BinaryFieldType.Varint);
        writer.WriteBool(IsSocialNetworkUser);
      }
      if (NewPlayCodes != null && NewPlayCodes.Count > 0) {
        foreach (string __value in NewPlayCodes) {
          if (__value != null) {
            writer.WriteTag(8, global::PlayerIOClient.Internal.BinaryFieldType.LengthDelimited);
            writer.WriteString(__value);
          }
        }
      }
      if (NotificationClickPayload != null) {
        writer.WriteTag(9, global::PlayerIOClient.Internal.BinaryFieldType.LengthDelimited);
        writer.WriteString(NotificationClickPayload);
      }
    }
    
    /// <summary>
    /// Decodes by field number. Fields 3 and 7 must carry the Varint wire type and the rest must be
    /// LengthDelimited; any other type throws UnexpectedFieldException naming that field.
    /// </summary>
    public void Deserialize(global::PlayerIOClient.BinaryReader reader) {
      int fieldNumber;
      global::PlayerIOClient.Internal.BinaryFieldType fieldType;
      while (reader.ReadHeader(out fieldNumber, out fieldType)) {
        switch (fieldNumber) {
            case 1: {
              if (fieldType == global::PlayerIOClient.Internal.BinaryFieldType.LengthDelimited) {
                this.AuthToken = reader.ReadString();
              } else {
                throw new global::PlayerIOClient.Internal.BinaryReader.UnexpectedFieldException(1, "Token");
              }
            } break;
            case 2: {
              if (fieldType == global::PlayerIOClient.Internal.BinaryFieldType.LengthDelimited) {
                this.UserId = reader.ReadString();
              } else {
                throw new global::PlayerIOClient.Internal.BinaryReader.UnexpectedFieldException(2, "UserId");
              }
            } break;
            case 3: {
              if (fieldType == global::PlayerIOClient.Internal.BinaryFieldType.Varint) {
                this.ShowBranding = reader.ReadBool();
              } else {
                throw new global::PlayerIOClient.Internal.BinaryReader.UnexpectedFieldException(3, "ShowBranding");
              }
            } break;
            case 4: {
              if (fieldType == global::PlayerIOClient.Internal.BinaryFieldType.LengthDelimited) {
                this.GameFSRedirectMapJSON = reader.ReadString();
              } else {
                throw new global::PlayerIOClient.Internal.BinaryReader.UnexpectedFieldException(4, "GameFSRedirectMap");
              }
            } break;
            case 5: {
              if (fieldType == global::PlayerIOClient.Internal.BinaryFieldType.LengthDelimited) {
                // A new PlayerInsightState is read each time field 5 appears, so the last
                // occurrence wins.
                this.PlayerInsightState = reader.ReadMessage(new global::PlayerIOClient.Internal.Messages.PlayerInsightState());
              } else {
                throw new global::PlayerIOClient.Internal.BinaryReader.UnexpectedFieldException(5, "PlayerInsightState");
              }
            } break;
            case 6: {
              if (fieldType == global::PlayerIOClient.Internal.BinaryFieldType.LengthDelimited) {
                if (this.StartDialogs == null) {
                  this.StartDialogs = new List<global::PlayerIOClient.Internal.Messages.StartDialog>();
                }
                // Each tag-6 entry is decoded into its own new StartDialog and appended in order.
                this.StartDialogs.Add(reader.ReadMessage(new global::PlayerIOClient.Internal.Messages.StartDialog()));
              } else {
                throw new global::PlayerIOClient.Internal.BinaryReader.UnexpectedFieldException(6, "StartDialogs");
              }
            } break;
            case 7: {
              if (fieldType == global::PlayerIOClient.Internal.BinaryFieldType.Varint) {
                this.IsSocialNetworkUser = reader.ReadBool();
              } else {
                throw new global::PlayerIOClient.Internal.BinaryReader.UnexpectedFieldException(7, "IsSocialNetworkUser");
              }
            } break;
            case 8: {
              if (fieldType == global::PlayerIOClient.Internal.BinaryFieldType.LengthDelimited) {
                if (this.NewPlayCodes == null) {
                  this.NewPlayCodes = new List<string>();
                }
                this.NewPlayCodes.Add(reader.ReadString());
              } else {
                throw new global::PlayerIOClient.Internal.BinaryReader.UnexpectedFieldException(8, "NewPlayCodes");
              }
            } break;
            case 9: {
              if (fieldType == global::PlayerIOClient.Internal.BinaryFieldType.LengthDelimited) {
                this.NotificationClickPayload = reader.ReadString();
              } else {
                throw new global::PlayerIOClient.Internal.BinaryReader.UnexpectedFieldException(9, "NotificationClickPayload");
              }
            } break;
            default: reader.Skip(fieldNumber, fieldType); break;
        }
      }
    }
    
    /// <summary>
    /// Mirrors Serialize field by field. The boolean branches add GetBoolSize only when true, which
    /// matches the writes Serialize skips. The cache works as in the request: the same id object
    /// returns the stored size unchanged.
    /// </summary>
    public int CalculateSize(object sizeCacheId) {
      if (cachedSizeId == sizeCacheId) {
        return cachedSize;
      }
      int size = 0;
      if (AuthToken != null) {
        size += global::PlayerIOClient.BinarySizeCalculator.GetTagSize(1) + global::PlayerIOClient.BinarySizeCalculator.GetStringSize(AuthToken);
      }
      if (UserId != null) {
        size += global::PlayerIOClient.BinarySizeCalculator.GetTagSize(2) + global::PlayerIOClient.BinarySizeCalculator.GetStringSize(UserId);
      }
      if (ShowBranding != false) {
        size += global::PlayerIOClient.BinarySizeCalculator.GetTagSize(3) + global::PlayerIOClient.BinarySizeCalculator.GetBoolSize(ShowBranding);
      }
      if (GameFSRedirectMapJSON != null) {
        size += global::PlayerIOClient.BinarySizeCalculator.GetTagSize(4) + global::PlayerIOClient.BinarySizeCalculator.GetStringSize(GameFSRedirectMapJSON);
      }
      if (PlayerInsightState != null) {
        // The nested state's size is looked up under the outer sizeCacheId, which matches what
        // Serialize passes to WriteMessage.
        size += global::PlayerIOClient.BinarySizeCalculator.GetTagSize(5) + global::PlayerIOClient.BinarySizeCalculator.GetMessageSize(PlayerInsightState, sizeCacheId);
      }
      if (StartDialogs != null && StartDialogs.Count > 0) {
        foreach (global::PlayerIOClient.Internal.Messages.StartDialog __value in StartDialogs) {
          if (__value != null) {
            size += global::PlayerIOClient.BinarySizeCalculator.GetTagSize(6) + global::PlayerIOClient.BinarySizeCalculator.GetMessageSize(__value, sizeCacheId);
          }
        }
      }
      if (IsSocialNetworkUser != false) {
        size += global::PlayerIOClient.BinarySizeCalculator.GetTagSize(7) + global::PlayerIOClient.BinarySizeCalculator.GetBoolSize(IsSocialNetworkUser);
      }
      if (NewPlayCodes != null && NewPlayCodes.Count > 0) {
        foreach (string __value in NewPlayCodes) {
          if (__value != null) {
            size += global::PlayerIOClient.BinarySizeCalculator.GetTagSize(8) + global::PlayerIOClient.BinarySizeCalculator.GetStringSize(__value);
          }
        }
      }
      if (NotificationClickPayload != null) {
        size += global::PlayerIOClient.BinarySizeCalculator.GetTagSize(9) + global::PlayerIOClient.BinarySizeCalculator.GetStringSize(NotificationClickPayload);
      }

      // The cache is updated only after every field has been counted.
      cachedSizeId = sizeCacheId;
      cachedSize = size;
      return size;
    }
  }

  /// <summary>
  /// Nested message held in the response's StartDialogs. It carries a string name at field 1 and
  /// repeated IdValuePair arguments at field 2.
  /// </summary>
  public class StartDialog : global::PlayerIOClient.Internal.IMessage {
    private   object cachedSizeId;
    private   int cachedSize;
    
    private   string _name;
    private   List<global::PlayerIOClient.Internal.Messages.IdValuePair> _arguments;

    public string Name {
      get {
        return _name;
      }
      set {
        _name = value;
      }
    }

    public List<global::PlayerIOClient.Internal.Messages.IdValuePair> Arguments {
      get {
        return _arguments;
      }
      set {
        _arguments = value;
      }
    }

    /// <summary>
    /// Writes Name when it is non-null, then one tag-2 entry for each non-null argument. An empty
    /// Arguments list adds nothing.
    /// </summary>
    public void Serialize(global::PlayerIOClient.BinaryWriter writer, object sizeCacheId) {
      if (Name != null) {
        writer.WriteTag(1, global::PlayerIOClient.Internal.BinaryFieldType.LengthDelimited);
        writer.WriteString(Name);
      }
      if (Arguments != null && Arguments.Count > 0) {
        foreach (global::PlayerIOClient.Internal.Messages.IdValuePair __value in Arguments) {
          if (__value != null) {
            writer.WriteTag(2, global::PlayerIOClient.Internal.BinaryFieldType.LengthDelimited);
            writer.WriteMessage(__value, sizeCacheId);
          }
        }
      }
    }
    
    /// <summary>
    /// Uses the same decoding rules as the other messages: a wrong wire type throws, unknown fields
    /// are skipped, and Arguments is created on its first entry.
    /// </summary>
    public void Deserialize(global::PlayerIOClient.BinaryReader reader) {
      int fieldNumber;
      global::PlayerIOClient.Internal.BinaryFieldType fieldType;
      while (reader.ReadHeader(out fieldNumber, out fieldType)) {
        switch (fieldNumber) {
            case 1: {
              if (fieldType == global::PlayerIOClient.Internal.BinaryFieldType.LengthDelimited) {
                this.Name = reader.ReadString();
              } else {
                throw new global::PlayerIOClient.Internal.BinaryReader.UnexpectedFieldException(1, "Name");
              }
            } break;
            case 2: {
              if (fieldType == global::PlayerIOClient.Internal.BinaryFieldType.LengthDelimited) {
                if (this.Arguments == null) {
                  this.Arguments = new List<global::PlayerIOClient.Internal.Messages.IdValuePair>();
                }
                // Arguments are appended in the order they were read, so a dialog sent with three
                // arguments decodes with three.
                this.Arguments.Add(reader.ReadMessage(new global::PlayerIOClient.Internal.Messages.IdValuePair()));
              } else {
                throw new global::PlayerIOClient.Internal.BinaryReader.UnexpectedFieldException(2, "Arguments");
              }
            } break;
            default: reader.Skip(fieldNumber, fieldType); break;
        }
      }
    }
    
    /// <summary>
    /// Sums the tag and value sizes for Name and for each non-null argument. The result is cached
    /// under sizeCacheId and reused while the same id object is passed.
    /// </summary>
    public int CalculateSize(object sizeCacheId) {
      if (cachedSizeId == sizeCacheId) {
        return cachedSize;
      }
      int size = 0;
      if (Name != null) {
        size += global::PlayerIOClient.BinarySizeCalculator.GetTagSize(1) + global::PlayerIOClient.BinarySizeCalculator.GetStringSize(Name);
      }
      if (Arguments != null && Arguments.Count > 0) {
        foreach (global::PlayerIOClient.Internal.Messages.IdValuePair __value in Arguments) {
          if (__value != null) {
            size += global::PlayerIOClient.BinarySizeCalculator.GetTagSize(2) + global::PlayerIOClient.BinarySizeCalculator.GetMessageSize(__value, sizeCacheId);
          }
        }
      }

      cachedSizeId = sizeCacheId;
      cachedSize = size;
      return size;
    }
  }

  /// <summary>
  /// Base class for issuing the resolve call. The caller sets Channel and the public fields, then
  /// uses Call to get the result directly or CallAsync to receive it through a callback; in both
  /// cases the subclass's Convert turns the response into T.
  /// </summary>
  public abstract class ResolveGameAndConnectionIdCall<T> {
    /// <summary>
    /// Call and CallAsync both dereference this field, so it has to be set before either is used.
    /// </summary>
    public global::PlayerIOClient.Internal.Messages Channel;
    
    /// <summary>
    /// Set by the first CallAsync and not reset anywhere in this class, so a second CallAsync on
    /// the same instance throws.
    /// </summary>
    private bool inUse;
    /// <summary>
    /// Stored so that success can forward the converted result. It may be null.
    /// </summary>
    private   Callback<T> onSuccess;
    public string GameId;
    public string ConnectionId;
    /// <summary>
    /// Kept as a plain dictionary here and turned into an IdValuePair list by MessageHelper.Convert
    /// each time a request is built.
    /// </summary>
    public Dictionary<string,string> AuthenticationArguments;
    /// <summary>
    /// Assigned to the request as the same list reference, so the request sees the list as it is at
    /// serialization time.
    /// </summary>
    public List<string> PlayerInsightSegments;
    public string ClientAPI;
    /// <summary>
    /// Converted with MessageHelper.Convert, like AuthenticationArguments, whenever a request is
    /// built.
    /// </summary>
    public Dictionary<string,string> ClientInfo;
    public List<string> PlayCodes;



    /// <summary>
    /// Hook supplied by the subclass that turns the raw response into the result type. It runs on
    /// both the direct and the callback paths.
    /// </summary>
    public abstract T Convert(global::PlayerIOClient.Internal.Messages.ResolveGameAndConnectionIdResponse output);

    /// <summary>
    /// Builds a new request from the current field values, sends it with id 13 through Channel.Call
    /// and converts the returned response. It neither checks nor sets inUse, so repeated calls on
    /// one instance are not blocked.
    /// </summary>
    public T Call() {
      // 13 is also the id CallAsync sends, and both send a request built from the same fields.
      var output = Channel.Call<global::PlayerIOClient.Internal.Messages.ResolveGameAndConnectionIdRequest, global::PlayerIOClient.Internal.Messages.ResolveGameAndConnectionIdResponse, PlayerIOError>(13, new global::PlayerIOClient.Internal.Messages.ResolveGameAndConnectionIdRequest { GameId = GameId, ConnectionId = ConnectionId, AuthenticationArguments = global::PlayerIOClient.Internal.MessageHelper.Convert(AuthenticationArguments), PlayerInsightSegments = PlayerInsightSegments, ClientAPI = ClientAPI, ClientInfo = global::PlayerIOClient.Internal.MessageHelper.Convert(ClientInfo), PlayCodes = PlayCodes });
      return Convert(output);
    }

    /// <summary>
    /// Rejects reuse, stores onSuccess, then sends the same request as Call with success as the
    /// response callback. onError goes straight to the channel, so errors are not routed through
    /// this class.
    /// </summary>
    public void CallAsync(Callback<T> onSuccess, Callback<PlayerIOError> onError) {
      if (inUse)
        throw new Exception("Caller already in use");
      // Set before the request is sent, so any CallAsync made while this one is outstanding also
      // throws.
      inUse = true;
      this.onSuccess = onSuccess;
      Channel.Call<global::PlayerIOClient.Internal.Messages.ResolveGameAndConnectionIdRequest, global::PlayerIOClient.Internal.Messages.ResolveGameAndConnectionIdResponse, PlayerIOError>(13, new global::PlayerIOClient.Internal.Messages.ResolveGameAndConnectionIdRequest { GameId = GameId, ConnectionId = ConnectionId, AuthenticationArguments = global::PlayerIOClient.Internal.MessageHelper.Convert(AuthenticationArguments), PlayerInsightSegments = PlayerInsightSegments, ClientAPI = ClientAPI, ClientInfo = global::PlayerIOClient.Internal.MessageHelper.Convert(ClientInfo), PlayCodes = PlayCodes }, new Callback<global::PlayerIOClient.Internal.Messages.ResolveGameAndConnectionIdResponse>(success), onError);
    }
    /// <summary>
    /// Converts first and only then checks onSuccess. Convert therefore runs even when no callback
    /// was given, and an exception from Convert occurs before onSuccess is reached.
    /// </summary>
    private void success(global::PlayerIOClient.Internal.Messages.ResolveGameAndConnectionIdResponse output) {
      var converted = Convert(output);
      if(onSuccess != null)
        onSuccess(converted);
    }
  }

  /// <summary>
  /// Join request carrying room id and type strings, two varint booleans and repeated IdValuePair
  /// room data at field 4.
  /// </summary>
  public class JoinRoomRequest : global::PlayerIOClient.Internal.IMessage {
    private   object cachedSizeId;
    private   int cachedSize;
    
    private   string _roomId;
    private   string _roomType;
    /// <summary>
    /// Varint field 3, omitted when false.
    /// </summary>
    private   bool _visible;
    /// <summary>
    /// Repeated field 4. A null or empty list encodes nothing, and decoding creates the list on the
    /// first entry.
    /// </summary>
    private   List<global::PlayerIOClient.Internal.Messages.IdValuePair> _roomData;
    /// <summary>
    /// Varint field 5, omitted when false.
    /// </summary>
    private   bool _isDevRoom;

    public string RoomId {
      get {
        return _roomId;
      }
      set {
        _roomId = value;
      }
    }

    public string RoomType {
      get {
        return _roomType;
      }
      set {
        _roomType = value;
      }
    }

    public bool Visible {
      get {
        return _visible;
      }
      set {
        _visible = value;
      }
    }

    public List<global::PlayerIOClient.Internal.Messages.IdValuePair> RoomData {
      get {
        return _roomData;
      }
      set {
        _roomData = value;
      }
    }

    public bool IsDevRoom {
      get {
        return _isDevRoom;
      }
      set {
        _isDevRoom = value;
      }
    }

    /// <summary>
    /// Writes fields 1 to 5 in order, skipping null strings, false booleans and a null or empty
    /// RoomData. A request with every field at its default therefore encodes to zero bytes.
    /// </summary>
    public void Serialize(global::PlayerIOClient.BinaryWriter writer, object sizeCacheId) {
      if (RoomId != null) {
        writer.WriteTag(1, global::PlayerIOClient.Internal.BinaryFieldType.LengthDelimited);
        writer.WriteString(RoomId);
      }
      if (RoomType != null) {
        writer.WriteTag(2, global::PlayerIOClient.Internal.BinaryFieldType.LengthDelimited);
        writer.WriteString(RoomType);
      }
      if (Visible != false) {
        writer.WriteTag(3, global::PlayerIOClient.Internal.BinaryFieldType.Varint);
        writer.WriteBool(Visible);
      }
      if (RoomData != null && RoomData.Count > 0) {
        foreach (global::PlayerIOClient.Internal.Messages.IdValuePair __value in RoomData) {
          if (__value != null) {
            writer.WriteTag(4, global::PlayerIOClient.Internal.BinaryFieldType.LengthDelimited);
            writer.WriteMessage(__value, sizeCacheId);
          }
        }
      }
      if (IsDevRoom != false) {
        writer.WriteTag(5, global::PlayerIOClient.Internal.BinaryFieldType.Varint);
        writer.WriteBool(IsDevRoom);
      }
    }
    
    /// <summary>
    /// Strings and room data must arrive as LengthDelimited and the booleans as Varint, otherwise
    /// UnexpectedFieldException is thrown. Unknown fields are skipped.
    /// </summary>
    public void Deserialize(global::PlayerIOClient.BinaryReader reader) {
      int fieldNumber;
      global::PlayerIOClient.Internal.BinaryFieldType fieldType;
      while (reader.ReadHeader(out fieldNumber, out fieldType)) {
        switch (fieldNumber) {
            case 1: {
              if (fieldType == global::PlayerIOClient.Internal.BinaryFieldType.LengthDelimited) {
                this.RoomId = reader.ReadString();
              } else {
                throw new global::PlayerIOClient.Internal.BinaryReader.UnexpectedFieldException(1, "RoomId");
              }
            } break;
            case 2: {
              if (fieldType == global::PlayerIOClient.Internal.BinaryFieldType.LengthDelimited) {
                this.RoomType = reader.ReadString();
              } else {
                throw new global::PlayerIOClient.Internal.BinaryReader.UnexpectedFieldException(2, "RoomType");
              }
            } break;
            case 3: {
              if (fieldType == global::PlayerIOClient.Internal.BinaryFieldType.Varint) {
                this.Visible = reader.ReadBool();
              } else {
                throw new global::PlayerIOClient.Internal.BinaryReader.UnexpectedFieldException(3, "Visible");
              }
            } break;
            case 4: {
              if (fieldType == global::PlayerIOClient.Internal.BinaryFieldType.LengthDelimited) {
                if (this.RoomData == null) {
                  this.RoomData = new List<global::PlayerIOClient.Internal.Messages.IdValuePair>();
                }
                // Each room data entry is decoded into a fresh IdValuePair and appended.
                this.RoomData.Add(reader.ReadMessage(new global::PlayerIOClient.Internal.Messages.IdValuePair()));
              } else {
                throw new global::PlayerIOClient.Internal.BinaryReader.UnexpectedFieldException(4, "RoomData");
              }
            } break;
            case 5: {
              if (fieldType == global::PlayerIOClient.Internal.BinaryFieldType.Varint) {
                this.IsDevRoom = reader.ReadBool();
              } else {
                throw new global::PlayerIOClient.Internal.BinaryReader.UnexpectedFieldException(5, "IsDevRoom");
              }
            } break;
            default: reader.Skip(fieldNumber, fieldType); break;
        }
      }
    }
    
    /// <summary>
    /// Uses the same conditions as Serialize, so the request with all defaults measures 0. A
    /// repeated call with the same id object returns the stored size.
    /// </summary>
    public int CalculateSize(object sizeCacheId) {
      if (cachedSizeId == sizeCacheId) {
        return cachedSize;
      }
      int size = 0;
      if (RoomId != null) {
        size += global::PlayerIOClient.BinarySizeCalculator.GetTagSize(1) + global::PlayerIOClient.BinarySizeCalculator.GetStringSize(RoomId);
      }
      if (RoomType != null) {
        size += global::PlayerIOClient.BinarySizeCalculator.GetTagSize(2) + global::PlayerIOClient.BinarySizeCalculator.GetStringSize(RoomType);
      }
      if (Visible != false) {
        size += global::PlayerIOClient.BinarySizeCalculator.GetTagSize(3) + global::PlayerIOClient.BinarySizeCalculator.GetBoolSize(Visible);
      }
      if (RoomData != null && RoomData.Count > 0) {
        foreach (global::PlayerIOClient.Internal.Messages.IdValuePair __value in RoomData) {
          if (__value != null) {
            size += global::PlayerIOClient.BinarySizeCalculator.GetTagSize(4) + global::PlayerIOClient.BinarySizeCalculator.GetMessageSize(__value, sizeCacheId);
          }
        }
      }
      if (IsDevRoom != false) {
        size += global::PlayerIOClient.BinarySizeCalculator.GetTagSize(5) + global::PlayerIOClient.BinarySizeCalculator.GetBoolSize(IsDevRoom);
      }

      cachedSizeId = sizeCacheId;
      cachedSize = size;
      return size;
    }
  }

  /// <summary>
  /// Join response carrying a single string at field 1.
  /// </summary>
  public class JoinRoomResponse : global::PlayerIOClient.Internal.IMessage {
    private   object cachedSizeId;
    private   int cachedSize;
    
    private   string _rPCRoomId;

    public string RPCRoomId {
      get {
        return _rPCRoomId;
      }
      set {
        _rPCRoomId = value;
      }
    }

    public void Serialize(global::PlayerIOClient.BinaryWriter writer, object sizeCacheId) {
      if (RPCRoomId != null) {
        writer.WriteTag(1, global::PlayerIOClient.Internal.BinaryFieldType.LengthDelimited);
        writer.WriteString(RPCRoomId);
      }
    }
    
    /// <summary>
    /// Only field 1 is known, and any other field is skipped. A missing field 1 leaves RPCRoomId
    /// null.
    /// </summary>
    public void Deserialize(global::PlayerIOClient.BinaryReader reader) {
      int fieldNumber;
      global::PlayerIOClient.Internal.BinaryFieldType fieldType;
      while (reader.ReadHeader(out fieldNumber, out fieldType)) {
        switch (fieldNumber) {
            case 1: {
              if (fieldType == global::PlayerIOClient.Internal.BinaryFieldType.LengthDelimited) {
                this.RPCRoomId = reader.ReadString();
              } else {
                throw new global::PlayerIOClient.Internal.BinaryReader.UnexpectedFieldException(1, "RoomId");
              }
            } break;
            default: reader.Skip(fieldNumber, fieldType); break;
        }
      }
    }
    
    /// <summary>
    /// The size is zero when RPCRoomId is null, since Serialize writes nothing in that case.
    /// </summary>
    public int CalculateSize(object sizeCacheId) {
      if (cachedSizeId == sizeCacheId) {
        return cachedSize;
      }
      int size = 0;
      if (RPCRoomId != null) {
        size += global::PlayerIOClient.BinarySizeCalculator.GetTagSize(1) + global::PlayerIOClient.BinarySizeCalculator.GetStringSize(RPCRoomId);
      }

      cachedSizeId = sizeCacheId;
      cachedSize = size;
      return size;
    }
  }

  /// <summary>
  /// Follows the same pattern as the resolve call helper, but sends a JoinRoomRequest with id 21
  /// and converts the JoinRoomResponse.
  /// </summary>
  public abstract class JoinRoomCall<T> {
    public global::PlayerIOClient.Internal.Messages Channel;
    
    /// <summary>
    /// Set by CallAsync and not reset in this class, so a second CallAsync on the same instance
    /// throws.
    /// </summary>
    private bool inUse;
    private   Callback<T> onSuccess;
    public string RoomId;
    public string RoomType;
    /// <summary>
    /// Copied into the request unchanged. False is then left out of the encoding, so the receiver
    /// sees it as the default.
    /// </summary>
    public bool Visible;
    /// <summary>
    /// Turned into an IdValuePair list by MessageHelper.Convert each time a request is built.
    /// </summary>
    public Dictionary<string,string> RoomData;
    public bool IsDevRoom;



    public abstract T Convert(global::PlayerIOClient.Internal.Messages.JoinRoomResponse output);

    public T Call() {
      // Each Call builds a new request, so RoomData is converted again on every call and later
      // changes to the dictionary affect only later calls.
      var output = Channel.Call<global::PlayerIOClient.Internal.Messages.JoinRoomRequest, global::PlayerIOClient.Internal.Messages.JoinRoomResponse, PlayerIOError>(21, new global::PlayerIOClient.Internal.Messages.JoinRoomRequest { RoomId = RoomId, RoomType = RoomType, Visible = Visible, RoomData = global::PlayerIOClient.Internal.MessageHelper.Convert(RoomData), IsDevRoom = IsDevRoom });
      return Convert(output);
    }

    /// <summary>
    /// Uses the same one-shot guard as the resolve helper. onError is passed directly to the
    /// channel, while success handles the response.
    /// </summary>
    public void CallAsync(Callback<T> onSuccess, Callback<PlayerIOError> onError) {
      if (inUse)
        throw new Exception("Caller already in use");
      inUse = true;
      this.onSuccess = onSuccess;
      Channel.Call<global::PlayerIOClient.Internal.Messages.JoinRoomRequest, global::PlayerIOClient.Internal.Messages.JoinRoomResponse, PlayerIOError>(21, new global::PlayerIOClient.Internal.Messages.JoinRoomRequest { RoomId = RoomId, RoomType = RoomType, Visible = Visible, RoomData = global::PlayerIOClient.Internal.MessageHelper.Convert(RoomData), IsDevRoom = IsDevRoom }, new Callback<global::PlayerIOClient.Internal.Messages.JoinRoomResponse>(success), onError);
    }
    /// <summary>
    /// Converts before checking onSuccess, so Convert runs even when the callback is null.
    /// </summary>
    private void success(global::PlayerIOClient.Internal.Messages.JoinRoomResponse output) {
      var converted = Convert(output);
      if(onSuccess != null)
        onSuccess(converted);
    }
  }

  public partial class NamedArgumentsMessage : global::PlayerIOClient.Internal.IMessage {
    /// <summary>
    /// Size cache pair for this message, the same pattern as the other messages: a reference to the
    /// id object and the size computed under it.
    /// </summary>
    private   object cachedSizeId;
    private   int cachedSize;
    
    private   string _name;
    private   List<global::PlayerIOClient.Internal.Messages.IdValuePair> _arguments;
    private   bool _flag;
  }
}
}

#pragma warning restore 1591

}
