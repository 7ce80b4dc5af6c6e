using System.Collections.Generic;
using System;
using PlayerIOClient.Internal;

namespace PlayerIOClient.Internal {
	
	public abstract partial class ApiChannelBase {
		
		/// <summary>
		/// Blocking form of the transport. Each synchronous wrapper below builds a fresh request
		/// object with an object initializer, passes it here with a method id, and either uses the
		/// returned reply or ignores it. Every wrapper passes PlayerIOError as E and none of them
		/// catches anything, so whatever an implementation throws reaches the wrapper's caller
		/// unchanged. The new() constraints on A and O require both message types to have public
		/// parameterless constructors, which the wrappers' object initializers rely on for A.
		/// </summary>
		public abstract O Call<A,O,E>(int methodId, A args) where A:IProtobufMessage,new() where O:IProtobufMessage,new() where E:System.Exception;
		/// <summary>
		/// Non-blocking form of the transport. The wrappers below pass null for success when the
		/// caller gave no success callback, so implementations must accept a null success delegate.
		/// The caller's error callback is passed on unwrapped, so any exception it throws is not
		/// routed to SuccessCallbackErrors.Handler the way success-callback exceptions are.
		/// </summary>
		public abstract void Call<A,O,E>(int methodId, A args, Callback<O> success, Callback<E> error) where A:IProtobufMessage,new() where O:IProtobufMessage,new() where E:Exception;
		/// <summary>
		/// No method in this class reads or writes this property. Each wrapper goes only through
		/// Call, so any use of the token is left to the concrete channel that implements it.
		/// </summary>
		public abstract string ConnectionToken { get; set; }
		
		/// <summary>
		/// Blocking connect under method id 0x0A. clientInfo is converted through
		/// WireConversion.Convert before sending, as are all Dictionary&lt;string, string&gt;
		/// arguments in this class; the list arguments are placed into the request as given.
		/// </summary>
		public identifier119 Connect(string gameId, string connectionId, string userId, string auth, string partnerId, List<string> playerInsightSegments, string clientAPI, Dictionary<string, string> clientInfo) {
			// The request is built inline, and its fields are assigned in the order written.
			// playerInsightSegments is stored by reference, not copied, so the request holds the
			// caller's own list object. clientInfo is converted before Call is reached, so if the
			// conversion throws, no request is made.
			identifier119 output = Call<identifier107, identifier119, PlayerIOError>(0x0A, new identifier107{ identifier108 = gameId, identifier109 = connectionId, identifier110 = userId, identifier111 = auth, identifier112 = partnerId, identifier113 = playerInsightSegments, identifier114 = clientAPI, identifier115 = WireConversion.Convert(clientInfo) });
			// The whole reply message is returned as it is. Other wrappers, such as CreateRoom and
			// ListRooms, unwrap or convert one field of the reply instead.
			return output;
		}
		
		/// <summary>
		/// Callback form of Connect. The success callback is wrapped so that an exception thrown by
		/// caller code goes to SuccessCallbackErrors.Handler when that handler is set, and is otherwise
		/// dropped. It does not reach onError, so onError only ever reports failures of the call
		/// itself. Every callback overload below uses this same wrapper.
		/// </summary>
		public void Connect(string gameId, string connectionId, string userId, string auth, string partnerId, List<string> playerInsightSegments, string clientAPI, Dictionary<string, string> clientInfo, Callback<identifier119> onSuccess, Callback<PlayerIOError> onError) {
			// If onSuccess is null, the success argument is null rather than a wrapper, so nothing
			// of this class runs on success. onError is handed to Call as given, even when it is
			// null. clientInfo is converted on the calling thread before Call, so a conversion
			// failure is thrown from this method and not passed to onError.
			Call<identifier107, identifier119, PlayerIOError>(0x0A, new identifier107{ identifier108 = gameId, identifier109 = connectionId, identifier110 = userId, identifier111 = auth, identifier112 = partnerId, identifier113 = playerInsightSegments, identifier114 = clientAPI, identifier115 = WireConversion.Convert(clientInfo) }, onSuccess == null ? null : new Callback<identifier119>(delegate (identifier119 response) { try { onSuccess(response); } catch(Exception e) { if(SuccessCallbackErrors.Handler != null) SuccessCallbackErrors.Handler(e); } }), onError);
		}
		
		/// <summary>
		/// Blocking authenticate under method id 0x0D. Both authenticationArguments and clientInfo
		/// go through WireConversion.Convert; playCodes and playerInsightSegments are sent as the
		/// same list instances.
		/// </summary>
		public identifier141 Authenticate(string gameId, string connectionId, Dictionary<string, string> authenticationArguments, List<string> playerInsightSegments, string clientAPI, Dictionary<string, string> clientInfo, List<string> playCodes) {
			// The two dictionaries are converted by separate Convert calls, in initializer order:
			// authenticationArguments first, then clientInfo. If either conversion throws, Call is
			// never invoked and the exception leaves Authenticate directly.
			identifier141 output = Call<identifier133, identifier141, PlayerIOError>(0x0D, new identifier133{ identifier134 = gameId, identifier135 = connectionId, identifier136 = WireConversion.Convert(authenticationArguments), identifier137 = playerInsightSegments, identifier138 = clientAPI, identifier139 = WireConversion.Convert(clientInfo), identifier140 = playCodes });
			// Like Connect, this returns the complete reply object rather than one of its fields.
			return output;
		}
		
		public void Authenticate(string gameId, string connectionId, Dictionary<string, string> authenticationArguments, List<string> playerInsightSegments, string clientAPI, Dictionary<string, string> clientInfo, List<string> playCodes, Callback<identifier141> onSuccess, Callback<PlayerIOError> onError) {
			// Both conversions are evaluated as arguments before Call runs. A failure in either
			// therefore surfaces as an exception from this method, not through onError, even
			// though this is the callback form.
			Call<identifier133, identifier141, PlayerIOError>(0x0D, new identifier133{ identifier134 = gameId, identifier135 = connectionId, identifier136 = WireConversion.Convert(authenticationArguments), identifier137 = playerInsightSegments, identifier138 = clientAPI, identifier139 = WireConversion.Convert(clientInfo), identifier140 = playCodes }, onSuccess == null ? null : new Callback<identifier141>(delegate (identifier141 response) { try { onSuccess(response); } catch(Exception e) { if(SuccessCallbackErrors.Handler != null) SuccessCallbackErrors.Handler(e); } }), onError);
		}
		
		public string CreateRoom(string roomId, string roomType, bool visible, Dictionary<string, string> roomData, bool isDevRoom) {
			// visible is sent as a bool here. UpdateRoom, by contrast, takes an int parameter of
			// the same name and sends that int unchanged.
			identifier161 output = Call<identifier155, identifier161, PlayerIOError>(0x15, new identifier155{ identifier156 = roomId, identifier157 = roomType, identifier158 = visible, identifier159 = WireConversion.Convert(roomData), identifier160 = isDevRoom });
			// Only the single string field identifier162 is given back, and the rest of the reply
			// is dropped. If the reply object were null, this read would throw
			// NullReferenceException straight to the caller.
			return output.identifier162;
		}
		
		public void CreateRoom(string roomId, string roomType, bool visible, Dictionary<string, string> roomData, bool isDevRoom, Callback<string> onSuccess, Callback<PlayerIOError> onError) {
			// The wrapper unwraps identifier162 inside its try block, so onSuccess gets the same
			// string the blocking overload returns. If reading that field throws, the exception
			// goes to SuccessCallbackErrors.Handler instead of onError.
			Call<identifier155, identifier161, PlayerIOError>(0x15, new identifier155{ identifier156 = roomId, identifier157 = roomType, identifier158 = visible, identifier159 = WireConversion.Convert(roomData), identifier160 = isDevRoom }, onSuccess == null ? null : new Callback<identifier161>(delegate (identifier161 response) { try { onSuccess(response.identifier162); } catch(Exception e) { if(SuccessCallbackErrors.Handler != null) SuccessCallbackErrors.Handler(e); } }), onError);
		}
		
		public identifier168 JoinRoom(string roomId, Dictionary<string, string> joinData, bool isDevRoom) {
			// joinData is the only dictionary in this request and goes through
			// WireConversion.Convert. roomId and isDevRoom are placed in the request as passed.
			identifier168 output = Call<identifier164, identifier168, PlayerIOError>(0x18, new identifier164{ identifier165 = roomId, identifier166 = WireConversion.Convert(joinData), identifier167 = isDevRoom });
			// The complete reply message is returned with no unwrapping.
			return output;
		}
		
		public void JoinRoom(string roomId, Dictionary<string, string> joinData, bool isDevRoom, Callback<identifier168> onSuccess, Callback<PlayerIOError> onError) {
			// The response is passed through whole, so onSuccess sees exactly what the blocking
			// overload would return.
			Call<identifier164, identifier168, PlayerIOError>(0x18, new identifier164{ identifier165 = roomId, identifier166 = WireConversion.Convert(joinData), identifier167 = isDevRoom }, onSuccess == null ? null : new Callback<identifier168>(delegate (identifier168 response) { try { onSuccess(response); } catch(Exception e) { if(SuccessCallbackErrors.Handler != null) SuccessCallbackErrors.Handler(e); } }), onError);
		}
		
		public identifier182 CreateJoinRoom(string roomId, string roomType, bool visible, Dictionary<string, string> roomData, Dictionary<string, string> joinData, bool isDevRoom) {
			// The request carries two separately converted dictionaries. Object initializer
			// assignments run in order, so roomData is converted before joinData, and a throw in
			// either one stops the call before Call is reached.
			identifier182 output = Call<identifier175, identifier182, PlayerIOError>(0x1B, new identifier175{ identifier176 = roomId, identifier177 = roomType, identifier178 = visible, identifier179 = WireConversion.Convert(roomData), identifier180 = WireConversion.Convert(joinData), identifier181 = isDevRoom });
			// Returns the whole reply object, as JoinRoom does.
			return output;
		}
		
		public void CreateJoinRoom(string roomId, string roomType, bool visible, Dictionary<string, string> roomData, Dictionary<string, string> joinData, bool isDevRoom, Callback<identifier182> onSuccess, Callback<PlayerIOError> onError) {
			// Same request shape as the blocking form. Both dictionary conversions happen on the
			// calling thread before the transport sees anything.
			Call<identifier175, identifier182, PlayerIOError>(0x1B, new identifier175{ identifier176 = roomId, identifier177 = roomType, identifier178 = visible, identifier179 = WireConversion.Convert(roomData), identifier180 = WireConversion.Convert(joinData), identifier181 = isDevRoom }, onSuccess == null ? null : new Callback<identifier182>(delegate (identifier182 response) { try { onSuccess(response); } catch(Exception e) { if(SuccessCallbackErrors.Handler != null) SuccessCallbackErrors.Handler(e); } }), onError);
		}
		
		/// <summary>
		/// Blocking room listing under method id 0x1E. The reply list identifier194 is converted to
		/// RoomInfo[] by WireConversion.Convert before it is returned. resultLimit and resultOffset
		/// are sent unchecked, so any range rules are enforced only on the other end of the call.
		/// </summary>
		public RoomInfo[] ListRooms(string roomType, Dictionary<string, string> searchCriteria, int resultLimit, int resultOffset, bool onlyDevRooms) {
			// searchCriteria is converted on the way out. The three scalar arguments are copied
			// into the request with no adjustment. For example, resultLimit 20 and resultOffset 40
			// go out as 20 and 40.
			identifier193 output = Call<identifier187, identifier193, PlayerIOError>(0x1E, new identifier187{ identifier188 = roomType, identifier189 = WireConversion.Convert(searchCriteria), identifier190 = resultLimit, identifier191 = resultOffset, identifier192 = onlyDevRooms });
			// This conversion runs after Call returns and outside any try block, so an exception
			// from it reaches the caller of ListRooms directly.
			return WireConversion.Convert(output.identifier194);
		}
		
		/// <summary>
		/// In the callback form the conversion to RoomInfo[] happens inside the try block. An
		/// exception thrown while converting is therefore reported to SuccessCallbackErrors.Handler, not
		/// to onError.
		/// </summary>
		public void ListRooms(string roomType, Dictionary<string, string> searchCriteria, int resultLimit, int resultOffset, bool onlyDevRooms, Callback<RoomInfo[]> onSuccess, Callback<PlayerIOError> onError) {
			// Two conversions fall on different sides of the boundary. searchCriteria is converted
			// before Call and throws to this method's caller. identifier194 is converted inside
			// the wrapper, so its failures go to the handler.
			Call<identifier187, identifier193, PlayerIOError>(0x1E, new identifier187{ identifier188 = roomType, identifier189 = WireConversion.Convert(searchCriteria), identifier190 = resultLimit, identifier191 = resultOffset, identifier192 = onlyDevRooms }, onSuccess == null ? null : new Callback<identifier193>(delegate (identifier193 response) { try { onSuccess(WireConversion.Convert(response.identifier194)); } catch(Exception e) { if(SuccessCallbackErrors.Handler != null) SuccessCallbackErrors.Handler(e); } }), onError);
		}
		
		public void UserLeftRoom(string extendedRoomId, int newPlayerCount, bool closed) {
			// The reply from Call is discarded. This overload reports only failure, through
			// whatever Call throws, and a normal return means the call completed.
			Call<identifier201, identifier205, PlayerIOError>(0x28, new identifier201{ identifier202 = extendedRoomId, identifier203 = newPlayerCount, identifier204 = closed });
		}
		
		public void UserLeftRoom(string extendedRoomId, int newPlayerCount, bool closed, Callback onSuccess, Callback<PlayerIOError> onError) {
			// onSuccess is the parameterless Callback, so the wrapper ignores the response object
			// and only signals completion to the caller.
			Call<identifier201, identifier205, PlayerIOError>(0x28, new identifier201{ identifier202 = extendedRoomId, identifier203 = newPlayerCount, identifier204 = closed }, onSuccess == null ? null : new Callback<identifier205>(delegate (identifier205 response) { try { onSuccess(); } catch(Exception e) { if(SuccessCallbackErrors.Handler != null) SuccessCallbackErrors.Handler(e); } }), onError);
		}
		
		public void WriteError(string source, string error, string details, string stacktrace, Dictionary<string, string> extraData) {
			// source, error, details and stacktrace are sent as given. extraData is the only
			// argument converted, and the reply is discarded as in UserLeftRoom.
			Call<identifier207, identifier213, PlayerIOError>(0x32, new identifier207{ identifier208 = source, identifier209 = error, identifier210 = details, identifier211 = stacktrace, identifier212 = WireConversion.Convert(extraData) });
		}
		
		public void WriteError(string source, string error, string details, string stacktrace, Dictionary<string, string> extraData, Callback onSuccess, Callback<PlayerIOError> onError) {
			// The reply carries nothing the caller sees. The wrapper only turns a successful reply
			// into a call to the parameterless onSuccess.
			Call<identifier207, identifier213, PlayerIOError>(0x32, new identifier207{ identifier208 = source, identifier209 = error, identifier210 = details, identifier211 = stacktrace, identifier212 = WireConversion.Convert(extraData) }, onSuccess == null ? null : new Callback<identifier213>(delegate (identifier213 response) { try { onSuccess(); } catch(Exception e) { if(SuccessCallbackErrors.Handler != null) SuccessCallbackErrors.Handler(e); } }), onError);
		}
		
		public void UpdateRoom(string extendedRoomId, int visible, Dictionary<string, string> roomData) {
			// visible is an int here, unlike the bool taken by CreateRoom and CreateJoinRoom, and
			// it is placed in the request without any check or mapping.
			Call<identifier215, identifier219, PlayerIOError>(0x35, new identifier215{ identifier216 = extendedRoomId, identifier217 = visible, identifier218 = WireConversion.Convert(roomData) });
		}
		
		public void UpdateRoom(string extendedRoomId, int visible, Dictionary<string, string> roomData, Callback onSuccess, Callback<PlayerIOError> onError) {
			// Completion-only callback form. The response is received but not read.
			Call<identifier215, identifier219, PlayerIOError>(0x35, new identifier215{ identifier216 = extendedRoomId, identifier217 = visible, identifier218 = WireConversion.Convert(roomData) }, onSuccess == null ? null : new Callback<identifier219>(delegate (identifier219 response) { try { onSuccess(); } catch(Exception e) { if(SuccessCallbackErrors.Handler != null) SuccessCallbackErrors.Handler(e); } }), onError);
		}
		
		public List<identifier249> CreateObjects(List<identifier224> objects, bool loadExisting) {
			// The objects list is stored in the request by reference, and loadExisting is passed
			// straight through.
			identifier247 output = Call<identifier221, identifier247, PlayerIOError>(0x52, new identifier221{ identifier222 = objects, identifier223 = loadExisting });
			// The reply list identifier248 is returned with no conversion, so the caller gets the
			// list object the reply holds, not a copy.
			return output.identifier248;
		}
		
		public void CreateObjects(List<identifier224> objects, bool loadExisting, Callback<List<identifier249>> onSuccess, Callback<PlayerIOError> onError) {
			// onSuccess receives that same identifier248 list reference, read inside the try
			// block.
			Call<identifier221, identifier247, PlayerIOError>(0x52, new identifier221{ identifier222 = objects, identifier223 = loadExisting }, onSuccess == null ? null : new Callback<identifier247>(delegate (identifier247 response) { try { onSuccess(response.identifier248); } catch(Exception e) { if(SuccessCallbackErrors.Handler != null) SuccessCallbackErrors.Handler(e); } }), onError);
		}
		
		public List<identifier249> LoadObjects(List<identifier258> objectIds) {
			// objectIds is sent as the caller's own list instance. Its element type is the same
			// one used by DeleteObjects.
			identifier261 output = Call<identifier256, identifier261, PlayerIOError>(0x55, new identifier256{ identifier257 = objectIds });
			// The result has the same List<identifier249> type returned by CreateObjects,
			// LoadMatchingObjects and LoadIndexRange, but here it is read from field
			// identifier262.
			return output.identifier262;
		}
		
		public void LoadObjects(List<identifier258> objectIds, Callback<List<identifier249>> onSuccess, Callback<PlayerIOError> onError) {
			// The field read happens inside the wrapper's try block, like every other unwrapping
			// callback in this class.
			Call<identifier256, identifier261, PlayerIOError>(0x55, new identifier256{ identifier257 = objectIds }, onSuccess == null ? null : new Callback<identifier261>(delegate (identifier261 response) { try { onSuccess(response.identifier262); } catch(Exception e) { if(SuccessCallbackErrors.Handler != null) SuccessCallbackErrors.Handler(e); } }), onError);
		}
		
		public List<string> SaveObjectChanges(LockType lockType, List<identifier268> changesets, bool createIfMissing) {
			// lockType is placed in the request as the enum value passed. changesets is stored by
			// reference and createIfMissing is copied as a bool.
			identifier274 output = Call<identifier264, identifier274, PlayerIOError>(0x58, new identifier264{ identifier265 = lockType, identifier266 = changesets, identifier267 = createIfMissing });
			// Returns the string list from identifier275 as it sits in the reply, unconverted.
			return output.identifier275;
		}
		
		public void SaveObjectChanges(LockType lockType, List<identifier268> changesets, bool createIfMissing, Callback<List<string>> onSuccess, Callback<PlayerIOError> onError) {
			// onSuccess gets identifier275 directly. If the callback throws, the exception goes to
			// SuccessCallbackErrors.Handler when that handler is set.
			Call<identifier264, identifier274, PlayerIOError>(0x58, new identifier264{ identifier265 = lockType, identifier266 = changesets, identifier267 = createIfMissing }, onSuccess == null ? null : new Callback<identifier274>(delegate (identifier274 response) { try { onSuccess(response.identifier275); } catch(Exception e) { if(SuccessCallbackErrors.Handler != null) SuccessCallbackErrors.Handler(e); } }), onError);
		}
		
		public void DeleteObjects(List<identifier258> objectIds) {
			// Only failure is observable here. The reply is discarded, and a normal return means
			// Call completed without throwing.
			Call<identifier278, identifier280, PlayerIOError>(0x5B, new identifier278{ identifier279 = objectIds });
		}
		
		public void DeleteObjects(List<identifier258> objectIds, Callback onSuccess, Callback<PlayerIOError> onError) {
			// Completion-only callback form. Its request matches the blocking overload exactly.
			Call<identifier278, identifier280, PlayerIOError>(0x5B, new identifier278{ identifier279 = objectIds }, onSuccess == null ? null : new Callback<identifier280>(delegate (identifier280 response) { try { onSuccess(); } catch(Exception e) { if(SuccessCallbackErrors.Handler != null) SuccessCallbackErrors.Handler(e); } }), onError);
		}
		
		public List<identifier249> LoadMatchingObjects(string table, string index, List<identifier231> indexValue, int limit) {
			// table, index, indexValue and limit are copied into the request unchanged. indexValue
			// is stored by reference, and limit is sent even if it is zero or negative.
			identifier287 output = Call<identifier282, identifier287, PlayerIOError>(0x5E, new identifier282{ identifier283 = table, identifier284 = index, identifier285 = indexValue, identifier286 = limit });
			// Returns the identifier288 list from the reply without conversion.
			return output.identifier288;
		}
		
		public void LoadMatchingObjects(string table, string index, List<identifier231> indexValue, int limit, Callback<List<identifier249>> onSuccess, Callback<PlayerIOError> onError) {
			// Same request as the blocking form, with identifier288 unwrapped inside the try
			// block.
			Call<identifier282, identifier287, PlayerIOError>(0x5E, new identifier282{ identifier283 = table, identifier284 = index, identifier285 = indexValue, identifier286 = limit }, onSuccess == null ? null : new Callback<identifier287>(delegate (identifier287 response) { try { onSuccess(response.identifier288); } catch(Exception e) { if(SuccessCallbackErrors.Handler != null) SuccessCallbackErrors.Handler(e); } }), onError);
		}
		
		public List<identifier249> LoadIndexRange(string table, string index, List<identifier231> startIndexValue, List<identifier231> stopIndexValue, int limit) {
			// The start and stop lists are stored by reference in the order given. The code does
			// not check that one precedes the other, and it does not check limit.
			identifier296 output = Call<identifier290, identifier296, PlayerIOError>(0x61, new identifier290{ identifier291 = table, identifier292 = index, identifier293 = startIndexValue, identifier294 = stopIndexValue, identifier295 = limit });
			// Returns identifier297 as it sits in the reply.
			return output.identifier297;
		}
		
		public void LoadIndexRange(string table, string index, List<identifier231> startIndexValue, List<identifier231> stopIndexValue, int limit, Callback<List<identifier249>> onSuccess, Callback<PlayerIOError> onError) {
			// Unwrapping and error routing follow the same pattern as LoadMatchingObjects.
			Call<identifier290, identifier296, PlayerIOError>(0x61, new identifier290{ identifier291 = table, identifier292 = index, identifier293 = startIndexValue, identifier294 = stopIndexValue, identifier295 = limit }, onSuccess == null ? null : new Callback<identifier296>(delegate (identifier296 response) { try { onSuccess(response.identifier297); } catch(Exception e) { if(SuccessCallbackErrors.Handler != null) SuccessCallbackErrors.Handler(e); } }), onError);
		}
		
		public void DeleteIndexRange(string table, string index, List<identifier231> startIndexValue, List<identifier231> stopIndexValue) {
			// This request has the same start and stop fields as LoadIndexRange but no limit. The
			// reply is discarded.
			Call<identifier299, identifier304, PlayerIOError>(0x64, new identifier299{ identifier300 = table, identifier301 = index, identifier302 = startIndexValue, identifier303 = stopIndexValue });
		}
		
		public void DeleteIndexRange(string table, string index, List<identifier231> startIndexValue, List<identifier231> stopIndexValue, Callback onSuccess, Callback<PlayerIOError> onError) {
			// Completion-only callback form. The response type identifier304 is never read.
			Call<identifier299, identifier304, PlayerIOError>(0x64, new identifier299{ identifier300 = table, identifier301 = index, identifier302 = startIndexValue, identifier303 = stopIndexValue }, onSuccess == null ? null : new Callback<identifier304>(delegate (identifier304 response) { try { onSuccess(); } catch(Exception e) { if(SuccessCallbackErrors.Handler != null) SuccessCallbackErrors.Handler(e); } }), onError);
		}
		
		public identifier249 LoadMyPlayerObject() {
			// The request message has no fields set, so the empty initializer only creates an
			// instance. The method id is the only thing that distinguishes this call.
			identifier307 output = Call<identifier306, identifier307, PlayerIOError>(0x67, new identifier306{ });
			// Only identifier308 is returned. The result has the same identifier249 type as the
			// elements of the object-loading lists above.
			return output.identifier308;
		}
		
		public void LoadMyPlayerObject(Callback<identifier249> onSuccess, Callback<PlayerIOError> onError) {
			// onSuccess receives identifier308, read inside the try block.
			Call<identifier306, identifier307, PlayerIOError>(0x67, new identifier306{ }, onSuccess == null ? null : new Callback<identifier307>(delegate (identifier307 response) { try { onSuccess(response.identifier308); } catch(Exception e) { if(SuccessCallbackErrors.Handler != null) SuccessCallbackErrors.Handler(e); } }), onError);
		}
		
		public List<identifier315> PayVaultReadHistory(uint page, uint pageSize) {
			// page and pageSize are uint, so negative values cannot be passed. For example, page 0
			// with pageSize 10 is sent as exactly 0 and 10.
			identifier313 output = Call<identifier310, identifier313, PlayerIOError>(0xA0, new identifier310{ identifier311 = page, identifier312 = pageSize });
			// Returns identifier314 as it sits in the reply, unconverted.
			return output.identifier314;
		}
		
		public void PayVaultReadHistory(uint page, uint pageSize, Callback<List<identifier315>> onSuccess, Callback<PlayerIOError> onError) {
			// Same paging arguments as the blocking form. The reply list is unwrapped in the
			// wrapper.
			Call<identifier310, identifier313, PlayerIOError>(0xA0, new identifier310{ identifier311 = page, identifier312 = pageSize }, onSuccess == null ? null : new Callback<identifier313>(delegate (identifier313 response) { try { onSuccess(response.identifier314); } catch(Exception e) { if(SuccessCallbackErrors.Handler != null) SuccessCallbackErrors.Handler(e); } }), onError);
		}
		
		public identifier328 PayVaultRefresh(string lastVersion) {
			// lastVersion is sent as given, including when it is null.
			identifier326 output = Call<identifier324, identifier326, PlayerIOError>(0xA3, new identifier324{ identifier325 = lastVersion });
			// The result type identifier328 is shared by six PayVault methods: Refresh, Consume,
			// Credit, Debit, Buy and Give. Each one reads it from a different field of its own
			// reply type, here identifier327.
			return output.identifier327;
		}
		
		public void PayVaultRefresh(string lastVersion, Callback<identifier328> onSuccess, Callback<PlayerIOError> onError) {
			// onSuccess receives identifier327, read inside the try block.
			Call<identifier324, identifier326, PlayerIOError>(0xA3, new identifier324{ identifier325 = lastVersion }, onSuccess == null ? null : new Callback<identifier326>(delegate (identifier326 response) { try { onSuccess(response.identifier327); } catch(Exception e) { if(SuccessCallbackErrors.Handler != null) SuccessCallbackErrors.Handler(e); } }), onError);
		}
		
		public identifier328 PayVaultConsume(List<string> ids) {
			// ids is stored in the request as the caller's list instance.
			identifier340 output = Call<identifier338, identifier340, PlayerIOError>(0xA6, new identifier338{ identifier339 = ids });
			// The shared identifier328 result is read from identifier341 in this reply.
			return output.identifier341;
		}
		
		public void PayVaultConsume(List<string> ids, Callback<identifier328> onSuccess, Callback<PlayerIOError> onError) {
			// Same unwrapping as the blocking form, routed through the common wrapper.
			Call<identifier338, identifier340, PlayerIOError>(0xA6, new identifier338{ identifier339 = ids }, onSuccess == null ? null : new Callback<identifier340>(delegate (identifier340 response) { try { onSuccess(response.identifier341); } catch(Exception e) { if(SuccessCallbackErrors.Handler != null) SuccessCallbackErrors.Handler(e); } }), onError);
		}
		
		public identifier328 PayVaultCredit(uint amount, string reason) {
			// amount is a uint, so no negative credit can be expressed. The reason string is sent
			// unchanged.
			identifier346 output = Call<identifier343, identifier346, PlayerIOError>(0xA9, new identifier343{ identifier344 = amount, identifier345 = reason });
			// The shared result is read from identifier347.
			return output.identifier347;
		}
		
		public void PayVaultCredit(uint amount, string reason, Callback<identifier328> onSuccess, Callback<PlayerIOError> onError) {
			// The callback form sends the same amount and reason and unwraps identifier347.
			Call<identifier343, identifier346, PlayerIOError>(0xA9, new identifier343{ identifier344 = amount, identifier345 = reason }, onSuccess == null ? null : new Callback<identifier346>(delegate (identifier346 response) { try { onSuccess(response.identifier347); } catch(Exception e) { if(SuccessCallbackErrors.Handler != null) SuccessCallbackErrors.Handler(e); } }), onError);
		}
		
		public identifier328 PayVaultDebit(uint amount, string reason) {
			// Same argument shape as PayVaultCredit but under its own method id. amount is again a
			// uint.
			identifier352 output = Call<identifier349, identifier352, PlayerIOError>(0xAC, new identifier349{ identifier350 = amount, identifier351 = reason });
			// The shared result is read from identifier353.
			return output.identifier353;
		}
		
		public void PayVaultDebit(uint amount, string reason, Callback<identifier328> onSuccess, Callback<PlayerIOError> onError) {
			// onSuccess receives identifier353 through the common wrapper.
			Call<identifier349, identifier352, PlayerIOError>(0xAC, new identifier349{ identifier350 = amount, identifier351 = reason }, onSuccess == null ? null : new Callback<identifier352>(delegate (identifier352 response) { try { onSuccess(response.identifier353); } catch(Exception e) { if(SuccessCallbackErrors.Handler != null) SuccessCallbackErrors.Handler(e); } }), onError);
		}
		
		public identifier328 PayVaultBuy(List<identifier358> items, bool storeItems) {
			// items is stored by reference, and storeItems is copied as a bool.
			identifier361 output = Call<identifier355, identifier361, PlayerIOError>(0xAF, new identifier355{ identifier356 = items, identifier357 = storeItems });
			// The shared result is read from identifier362.
			return output.identifier362;
		}
		
		public void PayVaultBuy(List<identifier358> items, bool storeItems, Callback<identifier328> onSuccess, Callback<PlayerIOError> onError) {
			// The callback form unwraps identifier362 inside the try block.
			Call<identifier355, identifier361, PlayerIOError>(0xAF, new identifier355{ identifier356 = items, identifier357 = storeItems }, onSuccess == null ? null : new Callback<identifier361>(delegate (identifier361 response) { try { onSuccess(response.identifier362); } catch(Exception e) { if(SuccessCallbackErrors.Handler != null) SuccessCallbackErrors.Handler(e); } }), onError);
		}
		
		public identifier328 PayVaultGive(List<identifier358> items) {
			// This request holds only the items list, which uses the same identifier358 element
			// type as PayVaultBuy.
			identifier366 output = Call<identifier364, identifier366, PlayerIOError>(0xB2, new identifier364{ identifier365 = items });
			// The shared result is read from identifier367.
			return output.identifier367;
		}
		
		public void PayVaultGive(List<identifier358> items, Callback<identifier328> onSuccess, Callback<PlayerIOError> onError) {
			// Same request as the blocking form, with identifier367 unwrapped in the wrapper.
			Call<identifier364, identifier366, PlayerIOError>(0xB2, new identifier364{ identifier365 = items }, onSuccess == null ? null : new Callback<identifier366>(delegate (identifier366 response) { try { onSuccess(response.identifier367); } catch(Exception e) { if(SuccessCallbackErrors.Handler != null) SuccessCallbackErrors.Handler(e); } }), onError);
		}
		
		public Dictionary<string, string> PayVaultPaymentInfo(string provider, Dictionary<string, string> purchaseArguments, List<identifier358> items) {
			// Conversion runs in both directions. purchaseArguments is converted before Call, and
			// items is sent as the caller's list.
			identifier373 output = Call<identifier369, identifier373, PlayerIOError>(0xB5, new identifier369{ identifier370 = provider, identifier371 = WireConversion.Convert(purchaseArguments), identifier372 = items });
			// The reply's identifier374 is converted back to a Dictionary<string, string> after
			// Call returns, outside any try block, so a failure here reaches this method's caller.
			return WireConversion.Convert(output.identifier374);
		}
		
		public void PayVaultPaymentInfo(string provider, Dictionary<string, string> purchaseArguments, List<identifier358> items, Callback<Dictionary<string, string>> onSuccess, Callback<PlayerIOError> onError) {
			// Here the reply conversion runs inside the try block. A failure in it goes to
			// SuccessCallbackErrors.Handler and never reaches onError.
			Call<identifier369, identifier373, PlayerIOError>(0xB5, new identifier369{ identifier370 = provider, identifier371 = WireConversion.Convert(purchaseArguments), identifier372 = items }, onSuccess == null ? null : new Callback<identifier373>(delegate (identifier373 response) { try { onSuccess(WireConversion.Convert(response.identifier374)); } catch(Exception e) { if(SuccessCallbackErrors.Handler != null) SuccessCallbackErrors.Handler(e); } }), onError);
		}
		
		public identifier379 PayVaultUsePaymentInfo(string provider, Dictionary<string, string> providerArguments) {
			// providerArguments is converted on the way out. The reply comes back whole, without
			// any field being unwrapped.
			identifier379 output = Call<identifier376, identifier379, PlayerIOError>(0xB8, new identifier376{ identifier377 = provider, identifier378 = WireConversion.Convert(providerArguments) });
			return output;
		}
		
		public void PayVaultUsePaymentInfo(string provider, Dictionary<string, string> providerArguments, Callback<identifier379> onSuccess, Callback<PlayerIOError> onError) {
			// The whole response is passed to onSuccess, matching the blocking overload.
			Call<identifier376, identifier379, PlayerIOError>(0xB8, new identifier376{ identifier377 = provider, identifier378 = WireConversion.Convert(providerArguments) }, onSuccess == null ? null : new Callback<identifier379>(delegate (identifier379 response) { try { onSuccess(response); } catch(Exception e) { if(SuccessCallbackErrors.Handler != null) SuccessCallbackErrors.Handler(e); } }), onError);
		}
		
		public void PartnerPayTrigger(string key, uint count) {
			// count is a uint and key is sent unchanged. The reply is discarded, so only a throw
			// from Call signals failure.
			Call<identifier383, identifier386, PlayerIOError>(0xC8, new identifier383{ identifier384 = key, identifier385 = count });
		}
		
		public void PartnerPayTrigger(string key, uint count, Callback onSuccess, Callback<PlayerIOError> onError) {
			// Completion-only callback form. The identifier386 response is not read.
			Call<identifier383, identifier386, PlayerIOError>(0xC8, new identifier383{ identifier384 = key, identifier385 = count }, onSuccess == null ? null : new Callback<identifier386>(delegate (identifier386 response) { try { onSuccess(); } catch(Exception e) { if(SuccessCallbackErrors.Handler != null) SuccessCallbackErrors.Handler(e); } }), onError);
		}
		
		public void PartnerPaySetTag(string partnerId) {
			// Single-field request. The reply is discarded as in the other completion-only calls.
			Call<identifier388, identifier390, PlayerIOError>(0xCB, new identifier388{ identifier389 = partnerId });
		}
		
		public void PartnerPaySetTag(string partnerId, Callback onSuccess, Callback<PlayerIOError> onError) {
			// The parameterless onSuccess is invoked once the reply arrives, inside the common
			// wrapper.
			Call<identifier388, identifier390, PlayerIOError>(0xCB, new identifier388{ identifier389 = partnerId }, onSuccess == null ? null : new Callback<identifier390>(delegate (identifier390 response) { try { onSuccess(); } catch(Exception e) { if(SuccessCallbackErrors.Handler != null) SuccessCallbackErrors.Handler(e); } }), onError);
		}
		
		public identifier394 NotificationsRefresh(string lastVersion) {
			// lastVersion is sent as given, and the complete reply message is returned.
			identifier394 output = Call<identifier392, identifier394, PlayerIOError>(0xD5, new identifier392{ identifier393 = lastVersion });
			return output;
		}
		
		public void NotificationsRefresh(string lastVersion, Callback<identifier394> onSuccess, Callback<PlayerIOError> onError) {
			// The response is handed to onSuccess unchanged, as in the blocking form.
			Call<identifier392, identifier394, PlayerIOError>(0xD5, new identifier392{ identifier393 = lastVersion }, onSuccess == null ? null : new Callback<identifier394>(delegate (identifier394 response) { try { onSuccess(response); } catch(Exception e) { if(SuccessCallbackErrors.Handler != null) SuccessCallbackErrors.Handler(e); } }), onError);
		}
		
		public identifier406 NotificationsRegisterEndpoints(string lastVersion, List<identifier397> endpoints) {
			// endpoints is stored in the request by reference, and the whole reply is returned. An
			// exception from Call propagates to the caller uncaught, as in every blocking method
			// here.
			identifier406 output = Call<identifier403, identifier406, PlayerIOError>(0xD8, new identifier403{ identifier404 = lastVersion, identifier405 = endpoints });
			return output;
		}
	}
}
