/*
 * Wraps server operations as public methods on the abstract ServerEndpoint, grouped into
 * notifications, game requests, achievements, player insight, login and registration, and
 * server-to-server calls. Each method copies its parameters into a new request object and passes
 * it to the shared generic Call method with an integer operation number. Call's three type
 * arguments name the request type, the reply type and the error type. Most operations have two
 * overloads: one returns the reply, a field of it, or nothing, and the other hands the reply to an
 * onSuccess callback. These methods read and write no fields of their own, so calls are
 * independent.
 */
namespace PlayerIOClient.Internal {
	public abstract partial class ServerEndpoint {

		#region NotificationsAPI

		/// <summary>
		/// Only a callback overload exists for this operation. It builds an identifier403 with
		/// identifier404 set to lastVersion and identifier405 set to the endpoints list, and sends
		/// it under operation number 216. The element type of this list is identifier397, whereas
		/// the toggle and delete operations below take lists of identifier423.
		/// </summary>
		public void NotificationsRegisterEndpoints(
			string lastVersion,
			System.Collections.Generic.List<identifier397> endpoints,
			Callback<identifier406> onSuccess,
			Callback<PlayerIOError> onError) {
			// When onSuccess is null, null is passed to Call instead of a wrapping lambda.
			// Wrapping a null delegate would give Call a non-null callback that throws
			// NullReferenceException when invoked. onError is forwarded unchanged, whether it is
			// null or not.
			Call<identifier403, identifier406, PlayerIOError>(216, new identifier403() { identifier404 = lastVersion, identifier405 = endpoints }, onSuccess == null ? null : new Callback<identifier406>(result => onSuccess(result)), onError);
		}

		#endregion NotificationsAPI
		#region NotificationsAPI

		/// <summary>
		/// This overload takes no callbacks. Call returns an identifier417 reply, but it is not
		/// stored or returned, so the caller gets nothing back from the return value.
		/// </summary>
		public void NotificationsSend(
			System.Collections.Generic.List<identifier412> notifications) {
			Call<identifier410, identifier417, PlayerIOError>(219, new identifier410() { identifier411 = notifications });
		}

		#endregion NotificationsAPI
		#region NotificationsAPI

		public void NotificationsSend(
			System.Collections.Generic.List<identifier412> notifications,
			Callback onSuccess,
			Callback<PlayerIOError> onError) {
			// onSuccess is the parameterless Callback here, so the lambda ignores the
			// identifier417 reply and only signals completion. The operation number 219 and the
			// identifier410 request match the overload above.
			Call<identifier410, identifier417, PlayerIOError>(219, new identifier410() { identifier411 = notifications }, onSuccess == null ? null : new Callback<identifier417>(result => onSuccess()), onError);
		}

		#endregion NotificationsAPI
		#region NotificationsAPI

		/// <summary>
		/// Sends lastVersion, the endpoints and the enabled flag as identifier420, identifier421
		/// and identifier422 of an identifier419 under number 222. It returns the whole
		/// identifier426 reply.
		/// </summary>
		public identifier426 NotificationsToggleEndpoints(
			string lastVersion,
			System.Collections.Generic.List<identifier423> endpoints,
			bool enabled) {
			identifier426 output = Call<identifier419, identifier426, PlayerIOError>(222, new identifier419() { identifier420 = lastVersion, identifier421 = endpoints, identifier422 = enabled });
			return output;
		}

		#endregion NotificationsAPI
		#region NotificationsAPI

		public void NotificationsToggleEndpoints(
			string lastVersion,
			System.Collections.Generic.List<identifier423> endpoints,
			bool enabled,
			Callback<identifier426> onSuccess,
			Callback<PlayerIOError> onError) {
			// Builds the same request as the returning overload. The reply reaches onSuccess
			// unchanged, so both overloads give the caller an identifier426.
			Call<identifier419, identifier426, PlayerIOError>(222, new identifier419() { identifier420 = lastVersion, identifier421 = endpoints, identifier422 = enabled }, onSuccess == null ? null : new Callback<identifier426>(result => onSuccess(result)), onError);
		}

		#endregion NotificationsAPI
		#region NotificationsAPI

		/// <summary>
		/// Has the same shape as NotificationsToggleEndpoints without the flag. lastVersion and the
		/// identifier423 list go into identifier431 and identifier432 of an identifier430, which is
		/// sent under number 225.
		/// </summary>
		public identifier433 NotificationsDeleteEndpoints(
			string lastVersion,
			System.Collections.Generic.List<identifier423> endpoints) {
			identifier433 output = Call<identifier430, identifier433, PlayerIOError>(225, new identifier430() { identifier431 = lastVersion, identifier432 = endpoints });
			return output;
		}

		#endregion NotificationsAPI
		#region NotificationsAPI

		public void NotificationsDeleteEndpoints(
			string lastVersion,
			System.Collections.Generic.List<identifier423> endpoints,
			Callback<identifier433> onSuccess,
			Callback<PlayerIOError> onError) {
			// Mirrors the returning overload. Number 225 and the request layout must stay in step
			// with it if either is changed.
			Call<identifier430, identifier433, PlayerIOError>(225, new identifier430() { identifier431 = lastVersion, identifier432 = endpoints }, onSuccess == null ? null : new Callback<identifier433>(result => onSuccess(result)), onError);
		}

		#endregion NotificationsAPI
		#region GameRequestsAPI

		/// <summary>
		/// Sends under number 241. The identifier441 reply returned by Call is dropped, so this
		/// overload reports nothing through its return value. requestRecipients goes into
		/// identifier440 without conversion; only the dictionary is converted.
		/// </summary>
		public void GameRequestsSend(
			string requestType,
			System.Collections.Generic.Dictionary<string, string> requestData,
			System.Collections.Generic.List<string> requestRecipients) {
			// requestData goes through WireConversion.Convert before sending, so the request carries
			// the converted form rather than the caller's Dictionary itself. Whatever Convert does
			// with a null dictionary applies here.
			Call<identifier437, identifier441, PlayerIOError>(241, new identifier437() { identifier438 = requestType, identifier439 = WireConversion.Convert(requestData), identifier440 = requestRecipients });
		}

		#endregion GameRequestsAPI
		#region GameRequestsAPI

		public void GameRequestsSend(
			string requestType,
			System.Collections.Generic.Dictionary<string, string> requestData,
			System.Collections.Generic.List<string> requestRecipients,
			Callback onSuccess,
			Callback<PlayerIOError> onError) {
			// The request is built the same way as in the blocking overload, including the
			// WireConversion.Convert step. Success is reported without the reply.
			Call<identifier437, identifier441, PlayerIOError>(241, new identifier437() { identifier438 = requestType, identifier439 = WireConversion.Convert(requestData), identifier440 = requestRecipients }, onSuccess == null ? null : new Callback<identifier441>(result => onSuccess()), onError);
		}

		#endregion GameRequestsAPI
		#region GameRequestsAPI

		/// <summary>
		/// Places the playCodes list in identifier444 of an identifier443 and sends it under number
		/// 244. It returns the whole identifier445 reply.
		/// </summary>
		public identifier445 GameRequestsRefresh(
			System.Collections.Generic.List<string> playCodes) {
			identifier445 output = Call<identifier443, identifier445, PlayerIOError>(244, new identifier443() { identifier444 = playCodes });
			return output;
		}

		#endregion GameRequestsAPI
		#region GameRequestsAPI

		public void GameRequestsRefresh(
			System.Collections.Generic.List<string> playCodes,
			Callback<identifier445> onSuccess,
			Callback<PlayerIOError> onError) {
			// Uses the same null guard on onSuccess as every other callback overload here, so a
			// caller may pass only onError.
			Call<identifier443, identifier445, PlayerIOError>(244, new identifier443() { identifier444 = playCodes }, onSuccess == null ? null : new Callback<identifier445>(result => onSuccess(result)), onError);
		}

		#endregion GameRequestsAPI
		#region GameRequestsAPI

		/// <summary>
		/// Places requestIds in identifier457 of an identifier456 under number 247 and returns the
		/// identifier458 reply as is.
		/// </summary>
		public identifier458 GameRequestsDelete(
			System.Collections.Generic.List<string> requestIds) {
			identifier458 output = Call<identifier456, identifier458, PlayerIOError>(247, new identifier456() { identifier457 = requestIds });
			return output;
		}

		#endregion GameRequestsAPI
		#region GameRequestsAPI

		public void GameRequestsDelete(
			System.Collections.Generic.List<string> requestIds,
			Callback<identifier458> onSuccess,
			Callback<PlayerIOError> onError) {
			Call<identifier456, identifier458, PlayerIOError>(247, new identifier456() { identifier457 = requestIds }, onSuccess == null ? null : new Callback<identifier458>(result => onSuccess(result)), onError);
		}

		#endregion GameRequestsAPI
		#region AchievementsAPI

		/// <summary>
		/// Sends lastVersion alone, as identifier463 of an identifier462, under number 271. It
		/// returns the whole identifier464 reply.
		/// </summary>
		public identifier464 AchievementsRefresh(
			string lastVersion) {
			identifier464 output = Call<identifier462, identifier464, PlayerIOError>(271, new identifier462() { identifier463 = lastVersion });
			return output;
		}

		#endregion AchievementsAPI
		#region AchievementsAPI

		public void AchievementsRefresh(
			string lastVersion,
			Callback<identifier464> onSuccess,
			Callback<PlayerIOError> onError) {
			Call<identifier462, identifier464, PlayerIOError>(271, new identifier462() { identifier463 = lastVersion }, onSuccess == null ? null : new Callback<identifier464>(result => onSuccess(result)), onError);
		}

		#endregion AchievementsAPI
		#region AchievementsAPI

		/// <summary>
		/// Unlike most returning overloads, this one does not hand back the reply object itself.
		/// </summary>
		public System.Collections.Generic.List<identifier480> AchievementsLoad(
			System.Collections.Generic.List<string> userIds) {
			identifier478 output = Call<identifier476, identifier478, PlayerIOError>(274, new identifier476() { identifier477 = userIds });
			// Only the identifier479 field of the identifier478 reply is returned, which is why
			// the return type is List<identifier480> rather than identifier478.
			return output.identifier479;
		}

		#endregion AchievementsAPI
		#region AchievementsAPI

		public void AchievementsLoad(
			System.Collections.Generic.List<string> userIds,
			Callback<System.Collections.Generic.List<identifier480>> onSuccess,
			Callback<PlayerIOError> onError) {
			// The callback given to Call is typed on identifier478, but the lambda passes on only
			// its identifier479 field. This keeps the result type the same as the returning
			// overload's.
			Call<identifier476, identifier478, PlayerIOError>(274, new identifier476() { identifier477 = userIds }, onSuccess == null ? null : new Callback<identifier478>(result => onSuccess(result.identifier479)), onError);
		}

		#endregion AchievementsAPI
		#region AchievementsAPI

		/// <summary>
		/// Sends achievementId and an int under number 277, as identifier485 and identifier486. No
		/// range check is made on progress here; the value is passed on unchanged, including zero
		/// or negative values.
		/// </summary>
		public identifier487 AchievementsProgressSet(
			string achievementId,
			int progress) {
			identifier487 output = Call<identifier484, identifier487, PlayerIOError>(277, new identifier484() { identifier485 = achievementId, identifier486 = progress });
			return output;
		}

		#endregion AchievementsAPI
		#region AchievementsAPI

		public void AchievementsProgressSet(
			string achievementId,
			int progress,
			Callback<identifier487> onSuccess,
			Callback<PlayerIOError> onError) {
			Call<identifier484, identifier487, PlayerIOError>(277, new identifier484() { identifier485 = achievementId, identifier486 = progress }, onSuccess == null ? null : new Callback<identifier487>(result => onSuccess(result)), onError);
		}

		#endregion AchievementsAPI
		#region AchievementsAPI

		/// <summary>
		/// Has the same string-plus-int shape as AchievementsProgressSet, but uses number 280 and
		/// its own request and reply types (identifier491, identifier494). Choosing the wrong one
		/// of these methods would send same-shaped data to a different operation.
		/// </summary>
		public identifier494 AchievementsProgressAdd(
			string achievementId,
			int progressDelta) {
			identifier494 output = Call<identifier491, identifier494, PlayerIOError>(280, new identifier491() { identifier492 = achievementId, identifier493 = progressDelta });
			return output;
		}

		#endregion AchievementsAPI
		#region AchievementsAPI

		public void AchievementsProgressAdd(
			string achievementId,
			int progressDelta,
			Callback<identifier494> onSuccess,
			Callback<PlayerIOError> onError) {
			Call<identifier491, identifier494, PlayerIOError>(280, new identifier491() { identifier492 = achievementId, identifier493 = progressDelta }, onSuccess == null ? null : new Callback<identifier494>(result => onSuccess(result)), onError);
		}

		#endregion AchievementsAPI
		#region AchievementsAPI

		/// <summary>
		/// Also takes a string and an int, sent under number 283 as identifier499 and identifier500
		/// of an identifier498. progress is not checked or clamped before sending.
		/// </summary>
		public identifier501 AchievementsProgressMax(
			string achievementId,
			int progress) {
			identifier501 output = Call<identifier498, identifier501, PlayerIOError>(283, new identifier498() { identifier499 = achievementId, identifier500 = progress });
			return output;
		}

		#endregion AchievementsAPI
		#region AchievementsAPI

		public void AchievementsProgressMax(
			string achievementId,
			int progress,
			Callback<identifier501> onSuccess,
			Callback<PlayerIOError> onError) {
			Call<identifier498, identifier501, PlayerIOError>(283, new identifier498() { identifier499 = achievementId, identifier500 = progress }, onSuccess == null ? null : new Callback<identifier501>(result => onSuccess(result)), onError);
		}

		#endregion AchievementsAPI
		#region AchievementsAPI

		/// <summary>
		/// Takes only the achievement id, placed in identifier506 of an identifier505 under number
		/// 286. It returns the identifier507 reply.
		/// </summary>
		public identifier507 AchievementsProgressComplete(
			string achievementId) {
			identifier507 output = Call<identifier505, identifier507, PlayerIOError>(286, new identifier505() { identifier506 = achievementId });
			return output;
		}

		#endregion AchievementsAPI
		#region AchievementsAPI

		public void AchievementsProgressComplete(
			string achievementId,
			Callback<identifier507> onSuccess,
			Callback<PlayerIOError> onError) {
			Call<identifier505, identifier507, PlayerIOError>(286, new identifier505() { identifier506 = achievementId }, onSuccess == null ? null : new Callback<identifier507>(result => onSuccess(result)), onError);
		}

		#endregion AchievementsAPI
		#region PlayerInsightAPI

		/// <summary>
		/// The request identifier511 has no fields set. Each call builds a new empty one and sends
		/// it under number 301.
		/// </summary>
		public identifier126 PlayerInsightRefresh() {
			identifier512 output = Call<identifier511, identifier512, PlayerIOError>(301, new identifier511() { });
			// Returns the identifier513 field of the identifier512 reply. PlayerInsightSetSegments
			// returns the same type, identifier126, taken from its own reply, so callers of either
			// get a value of the same type.
			return output.identifier513;
		}

		#endregion PlayerInsightAPI
		#region PlayerInsightAPI

		public void PlayerInsightRefresh(
			Callback<identifier126> onSuccess,
			Callback<PlayerIOError> onError) {
			// The lambda unwraps identifier513 before calling onSuccess, matching what the
			// returning overload gives back.
			Call<identifier511, identifier512, PlayerIOError>(301, new identifier511() { }, onSuccess == null ? null : new Callback<identifier512>(result => onSuccess(result.identifier513)), onError);
		}

		#endregion PlayerInsightAPI
		#region PlayerInsightAPI

		/// <summary>
		/// Places the segments list in identifier516 of an identifier515 under number 304. It
		/// returns the identifier518 field of the identifier517 reply rather than the reply itself.
		/// </summary>
		public identifier126 PlayerInsightSetSegments(
			System.Collections.Generic.List<string> segments) {
			identifier517 output = Call<identifier515, identifier517, PlayerIOError>(304, new identifier515() { identifier516 = segments });
			return output.identifier518;
		}

		#endregion PlayerInsightAPI
		#region PlayerInsightAPI

		public void PlayerInsightSetSegments(
			System.Collections.Generic.List<string> segments,
			Callback<identifier126> onSuccess,
			Callback<PlayerIOError> onError) {
			// Forwards identifier518, not the whole identifier517, so this overload's callback
			// type matches PlayerInsightRefresh's.
			Call<identifier515, identifier517, PlayerIOError>(304, new identifier515() { identifier516 = segments }, onSuccess == null ? null : new Callback<identifier517>(result => onSuccess(result.identifier518)), onError);
		}

		#endregion PlayerInsightAPI
		#region PlayerInsightAPI

		/// <summary>
		/// Sends two strings under number 307 as identifier521 and identifier522 of an
		/// identifier520. The identifier523 reply is dropped.
		/// </summary>
		public void PlayerInsightTrackInvitedBy(
			string invitingUserId,
			string invitationChannel) {
			Call<identifier520, identifier523, PlayerIOError>(307, new identifier520() { identifier521 = invitingUserId, identifier522 = invitationChannel });
		}

		#endregion PlayerInsightAPI
		#region PlayerInsightAPI

		public void PlayerInsightTrackInvitedBy(
			string invitingUserId,
			string invitationChannel,
			Callback onSuccess,
			Callback<PlayerIOError> onError) {
			// Uses the parameterless onSuccess, so completion is signalled without the
			// identifier523 reply.
			Call<identifier520, identifier523, PlayerIOError>(307, new identifier520() { identifier521 = invitingUserId, identifier522 = invitationChannel }, onSuccess == null ? null : new Callback<identifier523>(result => onSuccess()), onError);
		}

		#endregion PlayerInsightAPI
		#region PlayerInsightAPI

		/// <summary>
		/// Places the events list in identifier526 of an identifier525 under number 311. Nothing is
		/// returned.
		/// </summary>
		public void PlayerInsightTrackEvents(
			System.Collections.Generic.List<identifier527> events) {
			Call<identifier525, identifier530, PlayerIOError>(311, new identifier525() { identifier526 = events });
		}

		#endregion PlayerInsightAPI
		#region PlayerInsightAPI

		public void PlayerInsightTrackEvents(
			System.Collections.Generic.List<identifier527> events,
			Callback onSuccess,
			Callback<PlayerIOError> onError) {
			Call<identifier525, identifier530, PlayerIOError>(311, new identifier525() { identifier526 = events }, onSuccess == null ? null : new Callback<identifier530>(result => onSuccess()), onError);
		}

		#endregion PlayerInsightAPI
		#region PlayerInsightAPI

		/// <summary>
		/// Sends currency as identifier533 and amount as identifier534 under number 314. The amount
		/// is an int and is not validated here, so zero or negative values reach the request
		/// unchanged.
		/// </summary>
		public void PlayerInsightTrackExternalPayment(
			string currency,
			int amount) {
			Call<identifier532, identifier535, PlayerIOError>(314, new identifier532() { identifier533 = currency, identifier534 = amount });
		}

		#endregion PlayerInsightAPI
		#region PlayerInsightAPI

		public void PlayerInsightTrackExternalPayment(
			string currency,
			int amount,
			Callback onSuccess,
			Callback<PlayerIOError> onError) {
			// Mirrors the returning overload with the same number and request, and reports success
			// without the identifier535 reply.
			Call<identifier532, identifier535, PlayerIOError>(314, new identifier532() { identifier533 = currency, identifier534 = amount }, onSuccess == null ? null : new Callback<identifier535>(result => onSuccess()), onError);
		}

		#endregion PlayerInsightAPI
		#region PlayerInsightAPI

		/// <summary>
		/// Sends a new empty identifier537 under number 317 and drops the identifier538 reply. The
		/// method has no parameters and nothing to validate.
		/// </summary>
		public void PlayerInsightSessionKeepAlive() {
			Call<identifier537, identifier538, PlayerIOError>(317, new identifier537() { });
		}

		#endregion PlayerInsightAPI
		#region PlayerInsightAPI

		public void PlayerInsightSessionKeepAlive(
			Callback onSuccess,
			Callback<PlayerIOError> onError) {
			// Only completion is reported to onSuccess; the identifier538 reply is not passed on.
			Call<identifier537, identifier538, PlayerIOError>(317, new identifier537() { }, onSuccess == null ? null : new Callback<identifier538>(result => onSuccess()), onError);
		}

		#endregion PlayerInsightAPI
		#region SimpleAPI

		/// <summary>
		/// Sends under number 400 and returns the whole identifier547 reply. playerInsightSegments
		/// and clientAPI go into the request unchanged.
		/// </summary>
		public identifier547 SimpleConnect(
			string gameId,
			string usernameOrEmail,
			string password,
			System.Collections.Generic.List<string> playerInsightSegments,
			string clientAPI,
			System.Collections.Generic.Dictionary<string, string> clientInfo) {
			// The password is placed in the request object as a plain string. Every Dictionary
			// parameter here is converted by WireConversion.Convert before sending.
			identifier547 output = Call<identifier540, identifier547, PlayerIOError>(400, new identifier540() { identifier541 = gameId, identifier542 = usernameOrEmail, identifier543 = password, identifier544 = playerInsightSegments, identifier545 = clientAPI, identifier546 = WireConversion.Convert(clientInfo) });
			return output;
		}

		#endregion SimpleAPI
		#region SimpleAPI

		public void SimpleConnect(
			string gameId,
			string usernameOrEmail,
			string password,
			System.Collections.Generic.List<string> playerInsightSegments,
			string clientAPI,
			System.Collections.Generic.Dictionary<string, string> clientInfo,
			Callback<identifier547> onSuccess,
			Callback<PlayerIOError> onError) {
			// Builds the same identifier540 as the returning overload, field for field. A field
			// added to one must be added to the other.
			Call<identifier540, identifier547, PlayerIOError>(400, new identifier540() { identifier541 = gameId, identifier542 = usernameOrEmail, identifier543 = password, identifier544 = playerInsightSegments, identifier545 = clientAPI, identifier546 = WireConversion.Convert(clientInfo) }, onSuccess == null ? null : new Callback<identifier547>(result => onSuccess(result)), onError);
		}

		#endregion SimpleAPI
		#region SimpleAPI

		/// <summary>
		/// This is the only operation here whose Call uses PlayerIORegistrationError as its error
		/// type. It takes eleven values, nine strings and lists plus two dictionaries, and sends
		/// them under number 403.
		/// </summary>
		public identifier567 SimpleRegister(
			string gameId,
			string username,
			string password,
			string email,
			string captchaKey,
			string captchaValue,
			System.Collections.Generic.Dictionary<string, string> extraData,
			string partnerId,
			System.Collections.Generic.List<string> playerInsightSegments,
			string clientAPI,
			System.Collections.Generic.Dictionary<string, string> clientInfo) {
			// The parameters map in declaration order onto identifier556 through identifier566.
			// extraData (identifier562) and clientInfo (identifier566) are the two dictionary
			// fields converted by WireConversion.Convert.
			identifier567 output = Call<identifier555, identifier567, PlayerIORegistrationError>(403, new identifier555() { identifier556 = gameId, identifier557 = username, identifier558 = password, identifier559 = email, identifier560 = captchaKey, identifier561 = captchaValue, identifier562 = WireConversion.Convert(extraData), identifier563 = partnerId, identifier564 = playerInsightSegments, identifier565 = clientAPI, identifier566 = WireConversion.Convert(clientInfo) });
			return output;
		}

		#endregion SimpleAPI
		#region SimpleAPI

		public void SimpleRegister(
			string gameId,
			string username,
			string password,
			string email,
			string captchaKey,
			string captchaValue,
			System.Collections.Generic.Dictionary<string, string> extraData,
			string partnerId,
			System.Collections.Generic.List<string> playerInsightSegments,
			string clientAPI,
			System.Collections.Generic.Dictionary<string, string> clientInfo,
			Callback<identifier567> onSuccess,
			Callback<PlayerIORegistrationError> onError) {
			// onError is typed on PlayerIORegistrationError to match the blocking overload. Both
			// extraData and clientInfo pass through WireConversion.Convert.
			Call<identifier555, identifier567, PlayerIORegistrationError>(403, new identifier555() { identifier556 = gameId, identifier557 = username, identifier558 = password, identifier559 = email, identifier560 = captchaKey, identifier561 = captchaValue, identifier562 = WireConversion.Convert(extraData), identifier563 = partnerId, identifier564 = playerInsightSegments, identifier565 = clientAPI, identifier566 = WireConversion.Convert(clientInfo) }, onSuccess == null ? null : new Callback<identifier567>(result => onSuccess(result)), onError);
		}

		#endregion SimpleAPI
		#region SimpleAPI

		/// <summary>
		/// Sends gameId and usernameOrEmail under number 406 as identifier583 and identifier584.
		/// The identifier585 reply is dropped.
		/// </summary>
		public void SimpleRecoverPassword(
			string gameId,
			string usernameOrEmail) {
			Call<identifier582, identifier585, PlayerIOError>(406, new identifier582() { identifier583 = gameId, identifier584 = usernameOrEmail });
		}

		#endregion SimpleAPI
		#region SimpleAPI

		public void SimpleRecoverPassword(
			string gameId,
			string usernameOrEmail,
			Callback onSuccess,
			Callback<PlayerIOError> onError) {
			// Only completion is signalled; the identifier585 reply is not forwarded.
			Call<identifier582, identifier585, PlayerIOError>(406, new identifier582() { identifier583 = gameId, identifier584 = usernameOrEmail }, onSuccess == null ? null : new Callback<identifier585>(result => onSuccess()), onError);
		}

		#endregion SimpleAPI
		#region SimpleAPI

		/// <summary>
		/// Has the same parameter shape as SimpleConnect, with userId and gameAuthToken in place of
		/// the credentials. It sends under number 412 and returns the identifier594 reply. Only
		/// clientInfo is converted.
		/// </summary>
		public identifier594 KongregateConnect(
			string gameId,
			string userId,
			string gameAuthToken,
			System.Collections.Generic.List<string> playerInsightSegments,
			string clientAPI,
			System.Collections.Generic.Dictionary<string, string> clientInfo) {
			identifier594 output = Call<identifier587, identifier594, PlayerIOError>(412, new identifier587() { identifier588 = gameId, identifier589 = userId, identifier590 = gameAuthToken, identifier591 = playerInsightSegments, identifier592 = clientAPI, identifier593 = WireConversion.Convert(clientInfo) });
			return output;
		}

		#endregion SimpleAPI
		#region SimpleAPI

		public void KongregateConnect(
			string gameId,
			string userId,
			string gameAuthToken,
			System.Collections.Generic.List<string> playerInsightSegments,
			string clientAPI,
			System.Collections.Generic.Dictionary<string, string> clientInfo,
			Callback<identifier594> onSuccess,
			Callback<PlayerIOError> onError) {
			// Builds the same identifier587 request as the returning overload, with the same
			// clientInfo conversion.
			Call<identifier587, identifier594, PlayerIOError>(412, new identifier587() { identifier588 = gameId, identifier589 = userId, identifier590 = gameAuthToken, identifier591 = playerInsightSegments, identifier592 = clientAPI, identifier593 = WireConversion.Convert(clientInfo) }, onSuccess == null ? null : new Callback<identifier594>(result => onSuccess(result)), onError);
		}

		#endregion SimpleAPI
		#region SimpleAPI

		/// <summary>
		/// width and height go into identifier603 and identifier604 of an identifier601 under
		/// number 415 without any range check. The whole identifier605 reply is returned.
		/// </summary>
		public identifier605 SimpleGetCaptcha(
			string gameId,
			int width,
			int height) {
			identifier605 output = Call<identifier601, identifier605, PlayerIOError>(415, new identifier601() { identifier602 = gameId, identifier603 = width, identifier604 = height });
			return output;
		}

		#endregion SimpleAPI
		#region SimpleAPI

		public void SimpleGetCaptcha(
			string gameId,
			int width,
			int height,
			Callback<identifier605> onSuccess,
			Callback<PlayerIOError> onError) {
			Call<identifier601, identifier605, PlayerIOError>(415, new identifier601() { identifier602 = gameId, identifier603 = width, identifier604 = height }, onSuccess == null ? null : new Callback<identifier605>(result => onSuccess(result)), onError);
		}

		#endregion SimpleAPI
		#region SimpleAPI

		/// <summary>
		/// Sends gameId, accessToken, partnerId, the segments, clientAPI and the converted
		/// clientInfo under number 418. Like SimpleRegister, and unlike SimpleConnect, it carries a
		/// partnerId.
		/// </summary>
		public identifier616 FacebookOAuthConnect(
			string gameId,
			string accessToken,
			string partnerId,
			System.Collections.Generic.List<string> playerInsightSegments,
			string clientAPI,
			System.Collections.Generic.Dictionary<string, string> clientInfo) {
			identifier616 output = Call<identifier609, identifier616, PlayerIOError>(418, new identifier609() { identifier610 = gameId, identifier611 = accessToken, identifier612 = partnerId, identifier613 = playerInsightSegments, identifier614 = clientAPI, identifier615 = WireConversion.Convert(clientInfo) });
			return output;
		}

		#endregion SimpleAPI
		#region SimpleAPI

		public void FacebookOAuthConnect(
			string gameId,
			string accessToken,
			string partnerId,
			System.Collections.Generic.List<string> playerInsightSegments,
			string clientAPI,
			System.Collections.Generic.Dictionary<string, string> clientInfo,
			Callback<identifier616> onSuccess,
			Callback<PlayerIOError> onError) {
			// Mirrors the returning overload: same number 418, same identifier609 layout, and the
			// identifier616 reply forwarded unchanged.
			Call<identifier609, identifier616, PlayerIOError>(418, new identifier609() { identifier610 = gameId, identifier611 = accessToken, identifier612 = partnerId, identifier613 = playerInsightSegments, identifier614 = clientAPI, identifier615 = WireConversion.Convert(clientInfo) }, onSuccess == null ? null : new Callback<identifier616>(result => onSuccess(result)), onError);
		}

		#endregion SimpleAPI
		#region SimpleAPI

		/// <summary>
		/// Sends steamAppId and steamSessionTicket alongside the usual gameId, segments, clientAPI
		/// and converted clientInfo under number 421. It returns the identifier632 reply.
		/// </summary>
		public identifier632 SteamConnect(
			string gameId,
			string steamAppId,
			string steamSessionTicket,
			System.Collections.Generic.List<string> playerInsightSegments,
			string clientAPI,
			System.Collections.Generic.Dictionary<string, string> clientInfo) {
			identifier632 output = Call<identifier625, identifier632, PlayerIOError>(421, new identifier625() { identifier626 = gameId, identifier627 = steamAppId, identifier628 = steamSessionTicket, identifier629 = playerInsightSegments, identifier630 = clientAPI, identifier631 = WireConversion.Convert(clientInfo) });
			return output;
		}

		#endregion SimpleAPI
		#region SimpleAPI

		public void SteamConnect(
			string gameId,
			string steamAppId,
			string steamSessionTicket,
			System.Collections.Generic.List<string> playerInsightSegments,
			string clientAPI,
			System.Collections.Generic.Dictionary<string, string> clientInfo,
			Callback<identifier632> onSuccess,
			Callback<PlayerIOError> onError) {
			Call<identifier625, identifier632, PlayerIOError>(421, new identifier625() { identifier626 = gameId, identifier627 = steamAppId, identifier628 = steamSessionTicket, identifier629 = playerInsightSegments, identifier630 = clientAPI, identifier631 = WireConversion.Convert(clientInfo) }, onSuccess == null ? null : new Callback<identifier632>(result => onSuccess(result)), onError);
		}

		#endregion SimpleAPI
		#region SimpleAPI

		/// <summary>
		/// Sends a new empty identifier640 under number 424 and returns the identifier641 reply as
		/// is.
		/// </summary>
		public identifier641 SimpleUserGetSecureLoginInfo() {
			identifier641 output = Call<identifier640, identifier641, PlayerIOError>(424, new identifier640() { });
			return output;
		}

		#endregion SimpleAPI
		#region SimpleAPI

		public void SimpleUserGetSecureLoginInfo(
			Callback<identifier641> onSuccess,
			Callback<PlayerIOError> onError) {
			Call<identifier640, identifier641, PlayerIOError>(424, new identifier640() { }, onSuccess == null ? null : new Callback<identifier641>(result => onSuccess(result)), onError);
		}

		#endregion SimpleAPI
		#region ServerToServerAPI

		/// <summary>
		/// Sends fourteen values under number 504. Several of them are unsigned, so negative counts
		/// cannot be passed. ports is a List&lt;int&gt; that goes into the request unchanged.
		/// </summary>
		public identifier660 JoinCluster(
			string clusterAccessKey,
			bool isDevelopmentServer,
			System.Collections.Generic.List<int> ports,
			string machineName,
			string version,
			string machineId,
			string os,
			string cpu,
			uint cpuCores,
			uint cpuLogicalCores,
			uint cpuAddressWidth,
			uint cpuMaxClockSpeed,
			uint ramMegabytes,
			uint ramSpeed) {
			// The parameters map in declaration order onto identifier646 through identifier659.
			// Reordering either list without the other would put values into the wrong request
			// fields.
			identifier660 output = Call<identifier645, identifier660, PlayerIOError>(504, new identifier645() { identifier646 = clusterAccessKey, identifier647 = isDevelopmentServer, identifier648 = ports, identifier649 = machineName, identifier650 = version, identifier651 = machineId, identifier652 = os, identifier653 = cpu, identifier654 = cpuCores, identifier655 = cpuLogicalCores, identifier656 = cpuAddressWidth, identifier657 = cpuMaxClockSpeed, identifier658 = ramMegabytes, identifier659 = ramSpeed });
			return output;
		}

		#endregion ServerToServerAPI
		#region ServerToServerAPI

		public void JoinCluster(
			string clusterAccessKey,
			bool isDevelopmentServer,
			System.Collections.Generic.List<int> ports,
			string machineName,
			string version,
			string machineId,
			string os,
			string cpu,
			uint cpuCores,
			uint cpuLogicalCores,
			uint cpuAddressWidth,
			uint cpuMaxClockSpeed,
			uint ramMegabytes,
			uint ramSpeed,
			Callback<identifier660> onSuccess,
			Callback<PlayerIOError> onError) {
			// Builds the same identifier645 as the returning overload. The identifier660 reply
			// goes to onSuccess unchanged.
			Call<identifier645, identifier660, PlayerIOError>(504, new identifier645() { identifier646 = clusterAccessKey, identifier647 = isDevelopmentServer, identifier648 = ports, identifier649 = machineName, identifier650 = version, identifier651 = machineId, identifier652 = os, identifier653 = cpu, identifier654 = cpuCores, identifier655 = cpuLogicalCores, identifier656 = cpuAddressWidth, identifier657 = cpuMaxClockSpeed, identifier658 = ramMegabytes, identifier659 = ramSpeed }, onSuccess == null ? null : new Callback<identifier660>(result => onSuccess(result)), onError);
		}

		#endregion ServerToServerAPI
		#region ServerToServerAPI

		/// <summary>
		/// Only a returning overload exists for this operation. It sends under number 510 and
		/// returns the identifier720 reply. The usage counts are ints, the request counters are
		/// uints, and serverUnixTimeUtc is a long.
		/// </summary>
		public identifier720 ServerHeartbeat(
			string serverId,
			int appDomains,
			int serverTypes,
			int machineCPU,
			int processCPU,
			int memoryUsage,
			int avaliableMemory,
			int freeMemory,
			System.Collections.Generic.List<identifier697> runningRooms,
			System.Collections.Generic.List<identifier703> usedResources,
			uint aPIRequests,
			uint aPIRequestsError,
			uint aPIRequestsFailed,
			uint aPIRequestsExecuting,
			uint aPIRequestsQueued,
			uint aPIRequestsTime,
			long serverUnixTimeUtc) {
			// The seventeen parameters map in declaration order onto identifier680 through
			// identifier696. runningRooms and usedResources are the only lists, and no dictionary
			// conversion is needed here.
			identifier720 output = Call<identifier679, identifier720, PlayerIOError>(510, new identifier679() { identifier680 = serverId, identifier681 = appDomains, identifier682 = serverTypes, identifier683 = machineCPU, identifier684 = processCPU, identifier685 = memoryUsage, identifier686 = avaliableMemory, identifier687 = freeMemory, identifier688 = runningRooms, identifier689 = usedResources, identifier690 = aPIRequests, identifier691 = aPIRequestsError, identifier692 = aPIRequestsFailed, identifier693 = aPIRequestsExecuting, identifier694 = aPIRequestsQueued, identifier695 = aPIRequestsTime, identifier696 = serverUnixTimeUtc });
			return output;
		}

		#endregion ServerToServerAPI
	}
}
