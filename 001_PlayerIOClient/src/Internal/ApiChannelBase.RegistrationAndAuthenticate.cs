/*
 * Defines the protobuf messages and call wrappers for three account operations on the API channel:
 * registering a user, requesting password recovery, and authenticating with a game auth token.
 * Each message class writes its set fields with Serialize, rebuilds itself from a stream with
 * Deserialize, and reports its encoded length with CalculateSize, which must agree byte for byte
 * with Serialize. The call classes copy their public fields into an argument message and hand it
 * to Channel.Call with a fixed number and an error type. A subclass Convert then turns the reply
 * into the caller's result, except in RecoverPasswordCall, which has no result. Channel must be
 * assigned before any Call or CallAsync.
 */
namespace PlayerIOClient.Internal
{
    using System.Collections.Generic;

    public abstract partial class ApiChannelBase
    {
        /// <summary>
        /// Reply message for registration, with Token, UserId, ShowBranding, GameFSRedirectMap,
        /// PartnerId and PlayerInsightState at field numbers 1 to 6. The same numbers appear in
        /// Serialize, Deserialize and CalculateSize, so renumbering a field means changing all
        /// three.
        /// </summary>
        public class RegisterOutputProto : IProtobufMessage
        {
            /// <summary>
            /// Identity of the sizeCacheId last passed to CalculateSize. The comparison uses
            /// reference equality, so only that exact object gets the cached total back.
            /// </summary>
            private object cachedSizeId;
            /// <summary>
            /// Total encoded length computed for cachedSizeId; starts at 0.
            /// </summary>
            private int cachedSize;
            private string token;
            private string userId;
            private bool showBranding;
            private string gameFSRedirectMap;
            private string partnerId;
            /// <summary>
            /// Nested message; null means absent, and then it is neither written nor counted in the
            /// size.
            /// </summary>
            private identifier126 playerInsightState;
            
            public string Token {
                get {
                    return token;
                }
                set {
                    token = value;
                }
            }
            
            public string UserId {
                get {
                    return userId;
                }
                set {
                    userId = value;
                }
            }
            
            public bool ShowBranding {
                get {
                    return showBranding;
                }
                set {
                    showBranding = value;
                }
            }
            
            public string GameFSRedirectMap {
                get {
                    return gameFSRedirectMap;
                }
                set {
                    gameFSRedirectMap = value;
                }
            }
            
            public string PartnerId {
                get {
                    return partnerId;
                }
                set {
                    partnerId = value;
                }
            }
            
            public identifier126 PlayerInsightState {
                get {
                    return playerInsightState;
                }
                set {
                    playerInsightState = value;
                }
            }
            
            /// <summary>
            /// Writes only fields that hold a value. Null strings, a false ShowBranding and a null
            /// PlayerInsightState are left out, so a reader sees them as absent and gets the type
            /// default. sizeCacheId is forwarded to WriteMessage for the nested message, matching
            /// the id CalculateSize passes to GetMessageSize.
            /// </summary>
            public void Serialize(identifier1022 writer, object sizeCacheId)
            {
                if (this.Token != null) {
                    writer.WriteTag(1, WireType.LengthDelimited);
                    writer.WriteString(this.Token);
                }
                if (this.UserId != null) {
                    writer.WriteTag(2, WireType.LengthDelimited);
                    writer.WriteString(this.UserId);
                }
                // Only true is written, because an omitted bool decodes to false anyway. Under
                // standard protobuf this costs two bytes: tag byte 24 (field 3 shifted left by 3,
                // wire type 0) and value byte 1.
                if (this.ShowBranding == true) {
                    writer.WriteTag(3, WireType.Varint);
                    writer.WriteBool(this.ShowBranding);
                }
                if (this.GameFSRedirectMap != null) {
                    writer.WriteTag(4, WireType.LengthDelimited);
                    writer.WriteString(this.GameFSRedirectMap);
                }
                if (this.PartnerId != null) {
                    writer.WriteTag(5, WireType.LengthDelimited);
                    writer.WriteString(this.PartnerId);
                }
                if (this.PlayerInsightState != null) {
                    writer.WriteTag(6, WireType.LengthDelimited);
                    writer.WriteMessage(this.PlayerInsightState, sizeCacheId);
                }
            }
            
            /// <summary>
            /// Reads headers until ReadHeader returns false, treating the returned tag as the field
            /// number. Fields are not cleared first, so a reused instance keeps values for fields
            /// absent from the new stream. A field that repeats ends up with its last value.
            /// </summary>
            public void Deserialize(identifier1020 reader)
            {
                int tag, field;
                WireType type;
                while (reader.ReadHeader(out tag, out type)) {
                    field = tag;
                    switch (field) {
                        case 1:
                            // A known field number with the wrong wire type throws
                            // InvalidProtobufStream, which carries the number and name; such a
                            // field is not skipped.
                            if ((type == WireType.LengthDelimited)) {
                                this.Token = reader.ReadString();
                            } else {
                                throw new ProtobufException.InvalidProtobufStream(1, "Token");
                            }
                            break;
                        case 2:
                            if ((type == WireType.LengthDelimited)) {
                                this.UserId = reader.ReadString();
                            } else {
                                throw new ProtobufException.InvalidProtobufStream(2, "UserId");
                            }
                            break;
                        case 3:
                            if ((type == WireType.Varint)) {
                                this.ShowBranding = reader.ReadBool();
                            } else {
                                throw new ProtobufException.InvalidProtobufStream(3, "ShowBranding");
                            }
                            break;
                        case 4:
                            if ((type == WireType.LengthDelimited)) {
                                this.GameFSRedirectMap = reader.ReadString();
                            } else {
                                throw new ProtobufException.InvalidProtobufStream(4, "GameFSRedirectMap");
                            }
                            break;
                        case 5:
                            if ((type == WireType.LengthDelimited)) {
                                this.PartnerId = reader.ReadString();
                            } else {
                                throw new ProtobufException.InvalidProtobufStream(5, "PartnerId");
                            }
                            break;
                        case 6:
                            if ((type == WireType.LengthDelimited)) {
                                // A fresh identifier126 is created for each occurrence, so a
                                // second field 6 replaces the first rather than merging into it.
                                this.PlayerInsightState = reader.ReadMessage<identifier126>(new identifier126());
                            } else {
                                throw new ProtobufException.InvalidProtobufStream(6, "PlayerInsightState");
                            }
                            break;
                        // Field numbers outside 1 to 6 are skipped using their wire type, so extra
                        // fields in the stream are ignored rather than causing a failure.
                        default:
                            reader.Skip(tag, type);
                            break;
                    }
                }
            }
            
            /// <summary>
            /// Sums tag size plus value size for exactly the fields Serialize writes, using the
            /// same null and true checks. Any change to one method must be mirrored in the other,
            /// or the computed size will not match the bytes written.
            /// </summary>
            public int CalculateSize(object sizeCacheId)
            {
                // Returns the cached total when the same id object is passed again, so after
                // changing a property, pass a new id or the old total comes back. A null id
                // matches the initial null field and returns 0 without summing.
                if ((this.cachedSizeId == sizeCacheId)) {
                    return this.cachedSize;
                }
                int size = 0;
                if (this.Token != null) {
                    // Example under standard protobuf: Token "abc" adds 1 tag byte, 1 length byte
                    // and 3 characters, 5 bytes in all.
                    size += identifier1021.GetTagSize(1) + identifier1021.GetStringSize(this.Token);
                }
                if (this.UserId != null) {
                    size += identifier1021.GetTagSize(2) + identifier1021.GetStringSize(this.UserId);
                }
                if (this.ShowBranding == true) {
                    size += identifier1021.GetTagSize(3) + identifier1021.GetBoolSize(this.ShowBranding);
                }
                if (this.GameFSRedirectMap != null) {
                    size += identifier1021.GetTagSize(4) + identifier1021.GetStringSize(this.GameFSRedirectMap);
                }
                if (this.PartnerId != null) {
                    size += identifier1021.GetTagSize(5) + identifier1021.GetStringSize(this.PartnerId);
                }
                if (this.PlayerInsightState != null) {
                    size += identifier1021.GetTagSize(6) + identifier1021.GetMessageSize(this.PlayerInsightState, sizeCacheId);
                }
                // The id is stored only after the full sum, so an exception from a size helper
                // leaves the previous cache in place.
                this.cachedSizeId = sizeCacheId;
                this.cachedSize = size;
                return size;
            }
        }
        
        /// <summary>
        /// Error message for registration. It holds an integer code and a general message, plus one
        /// optional text each for username, password, email and captcha, at field numbers 1 to 6.
        /// </summary>
        public class RegisterErrorProto : IProtobufMessage
        {
            private object cachedSizeId;
            private int cachedSize;
            private int errorCode;
            private string message;
            private string usernameError;
            private string passwordError;
            private string emailError;
            private string captchaError;
            
            public int ErrorCode {
                get {
                    return errorCode;
                }
                set {
                    errorCode = value;
                }
            }
            
            public string Message {
                get {
                    return message;
                }
                set {
                    message = value;
                }
            }
            
            public string UsernameError {
                get {
                    return usernameError;
                }
                set {
                    usernameError = value;
                }
            }
            
            public string PasswordError {
                get {
                    return passwordError;
                }
                set {
                    passwordError = value;
                }
            }
            
            public string EmailError {
                get {
                    return emailError;
                }
                set {
                    emailError = value;
                }
            }
            
            public string CaptchaError {
                get {
                    return captchaError;
                }
                set {
                    captchaError = value;
                }
            }
            
            /// <summary>
            /// Writes fields 1 to 6 in number order, skipping a zero code and null texts.
            /// Deserialize accepts the fields in any order.
            /// </summary>
            public void Serialize(identifier1022 writer, object sizeCacheId)
            {
                // A zero ErrorCode is not written, so a code of 0 and an absent code decode alike.
                // Under standard protobuf, a negative int32 written as a varint takes ten bytes.
                if (this.ErrorCode != 0) {
                    writer.WriteTag(1, WireType.Varint);
                    writer.WriteInt32(this.ErrorCode);
                }
                if (this.Message != null) {
                    writer.WriteTag(2, WireType.LengthDelimited);
                    writer.WriteString(this.Message);
                }
                if (this.UsernameError != null) {
                    writer.WriteTag(3, WireType.LengthDelimited);
                    writer.WriteString(this.UsernameError);
                }
                if (this.PasswordError != null) {
                    writer.WriteTag(4, WireType.LengthDelimited);
                    writer.WriteString(this.PasswordError);
                }
                if (this.EmailError != null) {
                    writer.WriteTag(5, WireType.LengthDelimited);
                    writer.WriteString(this.EmailError);
                }
                if (this.CaptchaError != null) {
                    writer.WriteTag(6, WireType.LengthDelimited);
                    writer.WriteString(this.CaptchaError);
                }
            }
            
            /// <summary>
            /// Same loop as RegisterOutputProto.Deserialize: the last value wins, a wrong wire type
            /// on fields 1 to 6 throws, and other numbers are skipped.
            /// </summary>
            public void Deserialize(identifier1020 reader)
            {
                int tag, field;
                WireType type;
                while (reader.ReadHeader(out tag, out type)) {
                    field = tag;
                    switch (field) {
                        case 1:
                            // ErrorCode must arrive as a varint; a length-delimited or fixed-width
                            // encoding throws.
                            if ((type == WireType.Varint)) {
                                this.ErrorCode = reader.ReadInt32();
                            } else {
                                throw new ProtobufException.InvalidProtobufStream(1, "ErrorCode");
                            }
                            break;
                        case 2:
                            if ((type == WireType.LengthDelimited)) {
                                this.Message = reader.ReadString();
                            } else {
                                throw new ProtobufException.InvalidProtobufStream(2, "Message");
                            }
                            break;
                        case 3:
                            if ((type == WireType.LengthDelimited)) {
                                this.UsernameError = reader.ReadString();
                            } else {
                                throw new ProtobufException.InvalidProtobufStream(3, "UsernameError");
                            }
                            break;
                        case 4:
                            if ((type == WireType.LengthDelimited)) {
                                this.PasswordError = reader.ReadString();
                            } else {
                                throw new ProtobufException.InvalidProtobufStream(4, "PasswordError");
                            }
                            break;
                        case 5:
                            if ((type == WireType.LengthDelimited)) {
                                this.EmailError = reader.ReadString();
                            } else {
                                throw new ProtobufException.InvalidProtobufStream(5, "EmailError");
                            }
                            break;
                        case 6:
                            if ((type == WireType.LengthDelimited)) {
                                this.CaptchaError = reader.ReadString();
                            } else {
                                throw new ProtobufException.InvalidProtobufStream(6, "CaptchaError");
                            }
                            break;
                        default:
                            reader.Skip(tag, type);
                            break;
                    }
                }
            }
            
            /// <summary>
            /// Mirrors the zero and null checks in Serialize. Example under standard protobuf:
            /// ErrorCode 5 and Message "bad" give 1+1 plus 1+1+3, which is 7 bytes.
            /// </summary>
            public int CalculateSize(object sizeCacheId)
            {
                // Same reference-identity cache as in RegisterOutputProto; a new id is needed
                // after any property change.
                if ((this.cachedSizeId == sizeCacheId)) {
                    return this.cachedSize;
                }
                int size = 0;
                if (this.ErrorCode != 0) {
                    size += identifier1021.GetTagSize(1) + identifier1021.GetInt32Size(this.ErrorCode);
                }
                if (this.Message != null) {
                    size += identifier1021.GetTagSize(2) + identifier1021.GetStringSize(this.Message);
                }
                if (this.UsernameError != null) {
                    size += identifier1021.GetTagSize(3) + identifier1021.GetStringSize(this.UsernameError);
                }
                if (this.PasswordError != null) {
                    size += identifier1021.GetTagSize(4) + identifier1021.GetStringSize(this.PasswordError);
                }
                if (this.EmailError != null) {
                    size += identifier1021.GetTagSize(5) + identifier1021.GetStringSize(this.EmailError);
                }
                if (this.CaptchaError != null) {
                    size += identifier1021.GetTagSize(6) + identifier1021.GetStringSize(this.CaptchaError);
                }
                this.cachedSizeId = sizeCacheId;
                this.cachedSize = size;
                return size;
            }
        }
        
        /// <summary>
        /// Holder for a registration call. Set Channel and the public fields, then call Call or
        /// CallAsync; a subclass turns the RegisterOutputProto into T through Convert.
        /// </summary>
        public abstract class RegisterCall<T>
        {
            /// <summary>
            /// <para>The communication channel. This must be set prior to calling a method.</para>
            /// </summary>
            public ApiChannelBase Channel;
            /// <summary>
            /// Set to true by the first CallAsync and assigned nowhere else. Since the field is
            /// private to this class, each instance runs at most one asynchronous registration.
            /// </summary>
            private bool inUse;
            /// <summary>
            /// Caller's success callback, kept so that the private success method passed to
            /// Channel.Call can forward the converted result.
            /// </summary>
            private Callback<T> onSuccess;
            /// <summary>
            /// <para>ID of the game to register on.</para>
            /// </summary>
            public string GameId;
            /// <summary>
            /// <para>Username for the new user.</para>
            /// </summary>
            public string Username;
            /// <summary>
            /// <para>Password for the new user.</para>
            /// </summary>
            public string Password;
            /// <summary>
            /// <para>Email of the new user.</para>
            /// </summary>
            public string Email;
            /// <summary>
            /// <para>Key for the Captcha.</para>
            /// </summary>
            public string CaptchaKey;
            /// <summary>
            /// <para>Value of the Captcha.</para>
            /// </summary>
            public string CaptchaValue;
            /// <summary>
            /// <para>Holds some extra data about the user.</para>
            /// </summary>
            public Dictionary<string, string> ExtraData;
            /// <summary>
            /// PartnerId, PlayerInsightSegments and ClientAPI are copied as they are into
            /// identifier563, identifier564 and identifier565 of the request.
            /// </summary>
            public string PartnerId;
            public List<string> PlayerInsightSegments;
            public string ClientAPI;
            public Dictionary<string, string> ClientInfo;

            /// <summary>
            /// Maps the server reply into the caller's result type. Call uses it directly and
            /// success uses it for CallAsync, so it runs once per successful reply on either path.
            /// </summary>
            public abstract T Convert(RegisterOutputProto output);

            /// <summary>
            /// <para>Registers a new user for the given game.</para>
            /// </summary>
            public T Call()
            {
                // Blocks until the reply arrives. Failures are typed as PlayerIORegistrationError
                // rather than PlayerIOError. The dictionaries are converted by
                // WireConversion.Convert before sending. The request is built from the field values
                // at the time of the call.
                return this.Convert(Channel.Call<identifier555, RegisterOutputProto, PlayerIORegistrationError>(403, new identifier555() {
                    identifier556 = this.GameId, 
                    identifier557 = this.Username, 
                    identifier558 = this.Password, 
                    identifier559 = this.Email, 
                    identifier560 = this.CaptchaKey, 
                    identifier561 = this.CaptchaValue, 
                    identifier562 = WireConversion.Convert(this.ExtraData), 
                    identifier563 = this.PartnerId, 
                    identifier564 = this.PlayerInsightSegments, 
                    identifier565 = this.ClientAPI, 
                    identifier566 = WireConversion.Convert(this.ClientInfo)
                }));
            }

            /// <summary>
            /// <para>Registers a new user for the given game.</para>
            /// </summary>
            public void CallAsync(Callback<T> onSuccess, Callback<PlayerIORegistrationError> onError)
            {
                // Only the first CallAsync on an instance proceeds. The flag is raised before the
                // request goes out, so even a request that fails still blocks later ones.
                if (!inUse) {
                    inUse = true;
                    // Stored before Channel.Call so that it is already set whenever success runs.
                    this.onSuccess = onSuccess;
                    // Uses the same number 403, argument layout and error type as Call, but the
                    // reply goes to success and failures go straight to onError. Field values are
                    // read here, so later edits do not change this request.
                    Channel.Call<identifier555, RegisterOutputProto, PlayerIORegistrationError>(403, new identifier555() {
                        identifier556 = this.GameId, 
                        identifier557 = this.Username, 
                        identifier558 = this.Password, 
                        identifier559 = this.Email, 
                        identifier560 = this.CaptchaKey, 
                        identifier561 = this.CaptchaValue, 
                        identifier562 = WireConversion.Convert(this.ExtraData), 
                        identifier563 = this.PartnerId, 
                        identifier564 = this.PlayerInsightSegments, 
                        identifier565 = this.ClientAPI, 
                        identifier566 = WireConversion.Convert(this.ClientInfo)
                    }, success, onError);
                } else {
                    // Reached on every CallAsync after the first on this instance; a new instance
                    // is needed for another asynchronous registration.
                    throw new System.Exception("Caller already in use");
                }
            }
            
            /// <summary>
            /// Converts even when onSuccess is null, so Convert runs on every successful reply, and
            /// the result is then dropped.
            /// </summary>
            private void success(RegisterOutputProto output)
            {
                var result = Convert(output);
                if ((onSuccess != null)) {
                    onSuccess(result);
                }
            }
        }
        
        /// <summary>
        /// Arguments for password recovery: GameId at field 1 and UsernameOrEmail at field 2, both
        /// strings and both omitted when null.
        /// </summary>
        public class RecoverPasswordArgsProto : IProtobufMessage
        {
            private object cachedSizeId;
            private int cachedSize;
            private string gameId;
            private string usernameOrEmail;
            
            public string GameId {
                get {
                    return gameId;
                }
                set {
                    gameId = value;
                }
            }
            
            public string UsernameOrEmail {
                get {
                    return usernameOrEmail;
                }
                set {
                    usernameOrEmail = value;
                }
            }
            
            /// <summary>
            /// Writes GameId and then UsernameOrEmail, each only when it is non-null.
            /// </summary>
            public void Serialize(identifier1022 writer, object sizeCacheId)
            {
                if (this.GameId != null) {
                    writer.WriteTag(1, WireType.LengthDelimited);
                    writer.WriteString(this.GameId);
                }
                if (this.UsernameOrEmail != null) {
                    writer.WriteTag(2, WireType.LengthDelimited);
                    writer.WriteString(this.UsernameOrEmail);
                }
            }
            
            /// <summary>
            /// Same pattern as the other readers; field numbers other than 1 and 2 are skipped, and
            /// a wrong wire type on 1 or 2 throws.
            /// </summary>
            public void Deserialize(identifier1020 reader)
            {
                int tag, field;
                WireType type;
                while (reader.ReadHeader(out tag, out type)) {
                    field = tag;
                    switch (field) {
                        case 1:
                            if ((type == WireType.LengthDelimited)) {
                                this.GameId = reader.ReadString();
                            } else {
                                throw new ProtobufException.InvalidProtobufStream(1, "GameId");
                            }
                            break;
                        case 2:
                            if ((type == WireType.LengthDelimited)) {
                                this.UsernameOrEmail = reader.ReadString();
                            } else {
                                throw new ProtobufException.InvalidProtobufStream(2, "UsernameOrEmail");
                            }
                            break;
                        default:
                            reader.Skip(tag, type);
                            break;
                    }
                }
            }
            
            /// <summary>
            /// Example under standard protobuf: GameId "g1" with UsernameOrEmail null gives 1 tag
            /// byte, 1 length byte and 2 characters, 4 bytes; the null field adds nothing.
            /// </summary>
            public int CalculateSize(object sizeCacheId)
            {
                // Cached by reference identity of the id, as in the other messages.
                if ((this.cachedSizeId == sizeCacheId)) {
                    return this.cachedSize;
                }
                int size = 0;
                if (this.GameId != null) {
                    size += identifier1021.GetTagSize(1) + identifier1021.GetStringSize(this.GameId);
                }
                if (this.UsernameOrEmail != null) {
                    size += identifier1021.GetTagSize(2) + identifier1021.GetStringSize(this.UsernameOrEmail);
                }
                this.cachedSizeId = sizeCacheId;
                this.cachedSize = size;
                return size;
            }
        }
        
        /// <summary>
        /// Empty reply for password recovery. It carries no fields, so receiving it only signals
        /// success.
        /// </summary>
        public class RecoverPasswordOutputProto : IProtobufMessage
        {
            private object cachedSizeId;
            private int cachedSize;
            
            /// <summary>
            /// Writes nothing, matching a size of 0.
            /// </summary>
            public void Serialize(identifier1022 writer, object sizeCacheId)
            {
            }
            
            /// <summary>
            /// Reads and discards every field, so the stream is consumed to its end whatever the
            /// server sends.
            /// </summary>
            public void Deserialize(identifier1020 reader)
            {
                int tag;
                WireType type;
                while (reader.ReadHeader(out tag, out type)) {
                    reader.Skip(tag, type);
                }
            }
            
            /// <summary>
            /// The result is 0 either way, since a cache hit returns the stored 0 as well.
            /// </summary>
            public int CalculateSize(object sizeCacheId)
            {
                if ((this.cachedSizeId == sizeCacheId)) {
                    return this.cachedSize;
                }
                int size = 0;
                this.cachedSizeId = sizeCacheId;
                this.cachedSize = size;
                return size;
            }
        }
        
        /// <summary>
        /// Holder for a password recovery call. Unlike the register and authenticate holders it is
        /// not generic and has no Convert, because the reply has no content.
        /// </summary>
        public class RecoverPasswordCall
        {
            /// <summary>
            /// <para>The communication channel. This must be set prior to calling a method.</para>
            /// </summary>
            public ApiChannelBase Channel;
            /// <summary>
            /// Same one-shot rule as RegisterCall.inUse: raised by the first CallAsync and not
            /// cleared.
            /// </summary>
            private bool inUse;
            /// <summary>
            /// Parameterless callback; success ignores the reply and only invokes it.
            /// </summary>
            private Callback onSuccess;
            /// <summary>
            /// <para>ID of the game for which to recover the password.</para>
            /// </summary>
            public string GameId;
            /// <summary>
            /// <para>The username or email of the user.</para>
            /// </summary>
            public string UsernameOrEmail;

            /// <summary>
            /// <para>Requests password recovery for the user.</para>
            /// </summary>
            public void Call()
            {
                // Sends number 406 with PlayerIOError as the error type. The reply returned by
                // Channel.Call is discarded, and Call returns nothing.
                Channel.Call<RecoverPasswordArgsProto, RecoverPasswordOutputProto, PlayerIOError>(406, new RecoverPasswordArgsProto() {
                    GameId = this.GameId, 
                    UsernameOrEmail = this.UsernameOrEmail
                });
            }

            /// <summary>
            /// <para>Requests password recovery for the user.</para>
            /// </summary>
            public void CallAsync(Callback onSuccess, Callback<PlayerIOError> onError)
            {
                // Rejects a second CallAsync on the same instance.
                if (!inUse) {
                    inUse = true;
                    this.onSuccess = onSuccess;
                    // Builds the request from GameId and UsernameOrEmail as they are at this
                    // moment, and passes onError straight to the channel.
                    Channel.Call<RecoverPasswordArgsProto, RecoverPasswordOutputProto, PlayerIOError>(406, new RecoverPasswordArgsProto() {
                        GameId = this.GameId, 
                        UsernameOrEmail = this.UsernameOrEmail
                    }, success, onError);
                } else {
                    // Every CallAsync after the first on this instance ends here.
                    throw new System.Exception("Caller already in use");
                }
            }
            
            /// <summary>
            /// The reply has no fields, so only the callback fires; with a null onSuccess, a
            /// successful reply does nothing.
            /// </summary>
            private void success(RecoverPasswordOutputProto output)
            {
                if ((onSuccess != null)) {
                    onSuccess();
                }
            }
        }
        
        /// <summary>
        /// Arguments for authenticating with a game auth token. Fields 4 and 6 are repeated: each
        /// list element is written as its own tagged entry, and reading appends one element per
        /// entry.
        /// </summary>
        public class AuthenticateArgsProto : IProtobufMessage
        {
            private object cachedSizeId;
            private int cachedSize;
            private string gameId;
            private string userId;
            private string gameAuthToken;
            /// <summary>
            /// Null and empty lists serialize the same way, with nothing written. Deserialize
            /// leaves the field null when no field 4 arrives, so a round trip turns an empty list
            /// into null.
            /// </summary>
            private List<string> playerInsightSegments;
            private string clientAPI;
            private List<identifier116> clientInfo;
            
            public string GameId {
                get {
                    return gameId;
                }
                set {
                    gameId = value;
                }
            }
            
            public string UserId {
                get {
                    return userId;
                }
                set {
                    userId = value;
                }
            }
            
            public string GameAuthToken {
                get {
                    return gameAuthToken;
                }
                set {
                    gameAuthToken = value;
                }
            }
            
            public List<string> PlayerInsightSegments {
                get {
                    return playerInsightSegments;
                }
                set {
                    playerInsightSegments = value;
                }
            }
            
            public string ClientAPI {
                get {
                    return clientAPI;
                }
                set {
                    clientAPI = value;
                }
            }
            
            public List<identifier116> ClientInfo {
                get {
                    return clientInfo;
                }
                set {
                    clientInfo = value;
                }
            }
            
            /// <summary>
            /// Writes fields in number order; each repeated field appears as consecutive entries
            /// with the same tag.
            /// </summary>
            public void Serialize(identifier1022 writer, object sizeCacheId)
            {
                if (this.GameId != null) {
                    writer.WriteTag(1, WireType.LengthDelimited);
                    writer.WriteString(this.GameId);
                }
                if (this.UserId != null) {
                    writer.WriteTag(2, WireType.LengthDelimited);
                    writer.WriteString(this.UserId);
                }
                if (this.GameAuthToken != null) {
                    writer.WriteTag(3, WireType.LengthDelimited);
                    writer.WriteString(this.GameAuthToken);
                }
                // Null elements are skipped here and in CalculateSize alike, so the written bytes
                // and the size stay equal. Example: ["a", null, "bc"] writes two field 4 entries.
                if ((this.PlayerInsightSegments != null)
                            && (this.PlayerInsightSegments.Count > 0)) {
                    foreach (string element in this.PlayerInsightSegments) {
                        if ((element != null)) {
                            writer.WriteTag(4, WireType.LengthDelimited);
                            writer.WriteString(element);
                        }
                    }
                }
                if (this.ClientAPI != null) {
                    writer.WriteTag(5, WireType.LengthDelimited);
                    writer.WriteString(this.ClientAPI);
                }
                if ((this.ClientInfo != null)
                            && (this.ClientInfo.Count > 0)) {
                    // Each non-null identifier116 is written as a nested message with the shared
                    // sizeCacheId.
                    foreach (identifier116 element in this.ClientInfo) {
                        if ((element != null)) {
                            writer.WriteTag(6, WireType.LengthDelimited);
                            writer.WriteMessage(element, sizeCacheId);
                        }
                    }
                }
            }
            
            public void Deserialize(identifier1020 reader)
            {
                int tag, field;
                WireType type;
                while (reader.ReadHeader(out tag, out type)) {
                    field = tag;
                    switch (field) {
                        case 1:
                            if ((type == WireType.LengthDelimited)) {
                                this.GameId = reader.ReadString();
                            } else {
                                throw new ProtobufException.InvalidProtobufStream(1, "GameId");
                            }
                            break;
                        case 2:
                            if ((type == WireType.LengthDelimited)) {
                                this.UserId = reader.ReadString();
                            } else {
                                throw new ProtobufException.InvalidProtobufStream(2, "UserId");
                            }
                            break;
                        case 3:
                            if ((type == WireType.LengthDelimited)) {
                                this.GameAuthToken = reader.ReadString();
                            } else {
                                throw new ProtobufException.InvalidProtobufStream(3, "GameAuthToken");
                            }
                            break;
                        case 4:
                            if ((type == WireType.LengthDelimited)) {
                                // The list is created on the first field 4 entry. Entries already
                                // present, from an earlier Deserialize or an assigned list, are
                                // kept and appended to.
                                if ((this.PlayerInsightSegments == null)) {
                                    this.PlayerInsightSegments = new List<string>();
                                }
                                this.PlayerInsightSegments.Add(reader.ReadString());
                            } else {
                                throw new ProtobufException.InvalidProtobufStream(4, "PlayerInsightSegments");
                            }
                            break;
                        case 5:
                            if ((type == WireType.LengthDelimited)) {
                                this.ClientAPI = reader.ReadString();
                            } else {
                                throw new ProtobufException.InvalidProtobufStream(5, "ClientAPI");
                            }
                            break;
                        case 6:
                            if ((type == WireType.LengthDelimited)) {
                                if ((this.ClientInfo == null)) {
                                    this.ClientInfo = new List<identifier116>();
                                }
                                // One new identifier116 per entry, added in stream order.
                                this.ClientInfo.Add(reader.ReadMessage<identifier116>(new identifier116()));
                            } else {
                                throw new ProtobufException.InvalidProtobufStream(6, "ClientInfo");
                            }
                            break;
                        default:
                            reader.Skip(tag, type);
                            break;
                    }
                }
            }
            
            /// <summary>
            /// Counts repeated fields per non-null element. Example under standard protobuf:
            /// segments ["a", null, "bc"] add (1+1+1) plus (1+1+2), 7 bytes, while the null element
            /// adds nothing.
            /// </summary>
            public int CalculateSize(object sizeCacheId)
            {
                // Cached by reference identity of the id; a new id is needed after any list or
                // property change.
                if ((this.cachedSizeId == sizeCacheId)) {
                    return this.cachedSize;
                }
                int size = 0;
                if (this.GameId != null) {
                    size += identifier1021.GetTagSize(1) + identifier1021.GetStringSize(this.GameId);
                }
                if (this.UserId != null) {
                    size += identifier1021.GetTagSize(2) + identifier1021.GetStringSize(this.UserId);
                }
                if (this.GameAuthToken != null) {
                    size += identifier1021.GetTagSize(3) + identifier1021.GetStringSize(this.GameAuthToken);
                }
                if ((this.PlayerInsightSegments != null)
                            && (this.PlayerInsightSegments.Count > 0)) {
                    foreach (string element in this.PlayerInsightSegments) {
                        if ((element != null)) {
                            size += identifier1021.GetTagSize(4) + identifier1021.GetStringSize(element);
                        }
                    }
                }
                if (this.ClientAPI != null) {
                    size += identifier1021.GetTagSize(5) + identifier1021.GetStringSize(this.ClientAPI);
                }
                if ((this.ClientInfo != null)
                            && (this.ClientInfo.Count > 0)) {
                    // Each element's size comes from GetMessageSize with the same sizeCacheId this
                    // message was asked about.
                    foreach (identifier116 element in this.ClientInfo) {
                        if ((element != null)) {
                            size += identifier1021.GetTagSize(6) + identifier1021.GetMessageSize(element, sizeCacheId);
                        }
                    }
                }
                this.cachedSizeId = sizeCacheId;
                this.cachedSize = size;
                return size;
            }
        }
        
        /// <summary>
        /// Reply to authentication. Fields 1 to 4 match RegisterOutputProto, but there is no
        /// PartnerId, so PlayerInsightState sits at field 5 here rather than 6. Code shared between
        /// the two replies must not assume the same numbers.
        /// </summary>
        public class AuthenticateOutputProto : IProtobufMessage
        {
            private object cachedSizeId;
            private int cachedSize;
            private string token;
            private string userId;
            private bool showBranding;
            private string gameFSRedirectMap;
            private identifier126 playerInsightState;
            
            public string Token {
                get {
                    return token;
                }
                set {
                    token = value;
                }
            }
            
            public string UserId {
                get {
                    return userId;
                }
                set {
                    userId = value;
                }
            }
            
            public bool ShowBranding {
                get {
                    return showBranding;
                }
                set {
                    showBranding = value;
                }
            }
            
            public string GameFSRedirectMap {
                get {
                    return gameFSRedirectMap;
                }
                set {
                    gameFSRedirectMap = value;
                }
            }
            
            public identifier126 PlayerInsightState {
                get {
                    return playerInsightState;
                }
                set {
                    playerInsightState = value;
                }
            }
            
            /// <summary>
            /// Same skipping rules as RegisterOutputProto.Serialize, with PlayerInsightState
            /// written under tag 5.
            /// </summary>
            public void Serialize(identifier1022 writer, object sizeCacheId)
            {
                if (this.Token != null) {
                    writer.WriteTag(1, WireType.LengthDelimited);
                    writer.WriteString(this.Token);
                }
                if (this.UserId != null) {
                    writer.WriteTag(2, WireType.LengthDelimited);
                    writer.WriteString(this.UserId);
                }
                // False is omitted, as in RegisterOutputProto.
                if (this.ShowBranding == true) {
                    writer.WriteTag(3, WireType.Varint);
                    writer.WriteBool(this.ShowBranding);
                }
                if (this.GameFSRedirectMap != null) {
                    writer.WriteTag(4, WireType.LengthDelimited);
                    writer.WriteString(this.GameFSRedirectMap);
                }
                if (this.PlayerInsightState != null) {
                    writer.WriteTag(5, WireType.LengthDelimited);
                    writer.WriteMessage(this.PlayerInsightState, sizeCacheId);
                }
            }
            
            /// <summary>
            /// Field 5 is read as a nested identifier126; the other cases follow
            /// RegisterOutputProto.Deserialize, including throwing on a wrong wire type and
            /// skipping unknown numbers.
            /// </summary>
            public void Deserialize(identifier1020 reader)
            {
                int tag, field;
                WireType type;
                while (reader.ReadHeader(out tag, out type)) {
                    field = tag;
                    switch (field) {
                        case 1:
                            if ((type == WireType.LengthDelimited)) {
                                this.Token = reader.ReadString();
                            } else {
                                throw new ProtobufException.InvalidProtobufStream(1, "Token");
                            }
                            break;
                        case 2:
                            if ((type == WireType.LengthDelimited)) {
                                this.UserId = reader.ReadString();
                            } else {
                                throw new ProtobufException.InvalidProtobufStream(2, "UserId");
                            }
                            break;
                        case 3:
                            if ((type == WireType.Varint)) {
                                this.ShowBranding = reader.ReadBool();
                            } else {
                                throw new ProtobufException.InvalidProtobufStream(3, "ShowBranding");
                            }
                            break;
                        case 4:
                            if ((type == WireType.LengthDelimited)) {
                                this.GameFSRedirectMap = reader.ReadString();
                            } else {
                                throw new ProtobufException.InvalidProtobufStream(4, "GameFSRedirectMap");
                            }
                            break;
                        case 5:
                            if ((type == WireType.LengthDelimited)) {
                                // Replaces any earlier PlayerInsightState with a fresh instance.
                                this.PlayerInsightState = reader.ReadMessage<identifier126>(new identifier126());
                            } else {
                                throw new ProtobufException.InvalidProtobufStream(5, "PlayerInsightState");
                            }
                            break;
                        default:
                            reader.Skip(tag, type);
                            break;
                    }
                }
            }
            
            /// <summary>
            /// Mirrors Serialize, counting PlayerInsightState under tag 5.
            /// </summary>
            public int CalculateSize(object sizeCacheId)
            {
                // Same reference-identity cache as in the other messages.
                if ((this.cachedSizeId == sizeCacheId)) {
                    return this.cachedSize;
                }
                int size = 0;
                if (this.Token != null) {
                    size += identifier1021.GetTagSize(1) + identifier1021.GetStringSize(this.Token);
                }
                if (this.UserId != null) {
                    size += identifier1021.GetTagSize(2) + identifier1021.GetStringSize(this.UserId);
                }
                if (this.ShowBranding == true) {
                    size += identifier1021.GetTagSize(3) + identifier1021.GetBoolSize(this.ShowBranding);
                }
                if (this.GameFSRedirectMap != null) {
                    size += identifier1021.GetTagSize(4) + identifier1021.GetStringSize(this.GameFSRedirectMap);
                }
                if (this.PlayerInsightState != null) {
                    size += identifier1021.GetTagSize(5) + identifier1021.GetMessageSize(this.PlayerInsightState, sizeCacheId);
                }
                this.cachedSizeId = sizeCacheId;
                this.cachedSize = size;
                return size;
            }
        }
        
        /// <summary>
        /// Holder for an authentication call. It works like RegisterCall but uses number 412,
        /// PlayerIOError as the error type, and AuthenticateOutputProto as the reply passed to
        /// Convert.
        /// </summary>
        public abstract class AuthenticateCall<T>
        {
            /// <summary>
            /// <para>The communication channel. This must be set prior to calling a method.</para>
            /// </summary>
            public ApiChannelBase Channel;
            /// <summary>
            /// One-shot flag for CallAsync, raised on first use and not cleared in this class.
            /// </summary>
            private bool inUse;
            private Callback<T> onSuccess;
            /// <summary>
            /// <para>Id of the game.</para>
            /// </summary>
            public string GameId;
            /// <summary>
            /// Sent as AuthenticateArgsProto.UserId at field 2; left off the wire when null.
            /// </summary>
            public string UserId;
            /// <summary>
            /// <para>Authentication token for the game.</para>
            /// </summary>
            public string GameAuthToken;
            /// <summary>
            /// Assigned to the request as the same List object; null elements in it are dropped
            /// when the request is serialized.
            /// </summary>
            public List<string> PlayerInsightSegments;
            /// <summary>
            /// Sent at field 5 and omitted when null.
            /// </summary>
            public string ClientAPI;
            /// <summary>
            /// Converted to a list of identifier116 by WireConversion.Convert when the request is
            /// built.
            /// </summary>
            public Dictionary<string, string> ClientInfo;

            /// <summary>
            /// Subclass hook that maps the reply into T; used by both Call and success.
            /// </summary>
            public abstract T Convert(AuthenticateOutputProto output);

            /// <summary>
            /// <para>Logs in a user to the game with a game authentication token.</para>
            /// </summary>
            public T Call()
            {
                // Unlike RegisterCall, failures here are typed as PlayerIOError. The request reads
                // the fields at this moment, and Convert receives whatever Channel.Call returns.
                return this.Convert(Channel.Call<AuthenticateArgsProto, AuthenticateOutputProto, PlayerIOError>(412, new AuthenticateArgsProto() {
                    GameId = this.GameId, 
                    UserId = this.UserId, 
                    GameAuthToken = this.GameAuthToken, 
                    PlayerInsightSegments = this.PlayerInsightSegments, 
                    ClientAPI = this.ClientAPI, 
                    ClientInfo = WireConversion.Convert(this.ClientInfo)
                }));
            }

            /// <summary>
            /// <para>Logs in a user to the game with a game authentication token.</para>
            /// </summary>
            public void CallAsync(Callback<T> onSuccess, Callback<PlayerIOError> onError)
            {
                // Only the first CallAsync on an instance proceeds.
                if (!inUse) {
                    inUse = true;
                    // Saved before the request goes out so that success finds it set.
                    this.onSuccess = onSuccess;
                    // Builds the same request as Call; the reply is routed to success and errors
                    // go straight to onError.
                    Channel.Call<AuthenticateArgsProto, AuthenticateOutputProto, PlayerIOError>(412, new AuthenticateArgsProto() {
                        GameId = this.GameId, 
                        UserId = this.UserId, 
                        GameAuthToken = this.GameAuthToken, 
                        PlayerInsightSegments = this.PlayerInsightSegments, 
                        ClientAPI = this.ClientAPI, 
                        ClientInfo = WireConversion.Convert(this.ClientInfo)
                    }, success, onError);
                } else {
                    // Any later CallAsync on this instance ends here, so each asynchronous login
                    // needs a new instance.
                    throw new System.Exception("Caller already in use");
                }
            }
            
            /// <summary>
            /// Convert runs before the null check, so a subclass Convert still sees each successful
            /// reply even when no callback was given.
            /// </summary>
            private void success(AuthenticateOutputProto output)
            {
                var result = Convert(output);
                if ((onSuccess != null)) {
                    onSuccess(result);
                }
            }
        }
    }
}
