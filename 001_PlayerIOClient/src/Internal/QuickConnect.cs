/*
 * Implements the public quick-connect calls by forwarding each request to one shared Channel,
 * along with Player Insight segments, the client API and the client info taken from PlayerIO.
 * Login and registration replies go to the injected client factory, which builds a Client from the
 * game id and the reply's fields. Captcha replies are wrapped in SimpleGetCaptchaOutput, and
 * password recovery passes its callbacks straight through. A null success callback means a
 * successful reply is dropped without building anything. Error callbacks are handed to the channel
 * unchanged.
 */
using System.Collections.Generic;

namespace PlayerIOClient.Internal
{
	internal class QuickConnect : PlayerIOClient.QuickConnect
	{
		/// <summary>
		/// Carries every request made by this class; it is set once in the constructor.
		/// </summary>
		private global::PlayerIOClient.Internal.Channel channel;

		/// <summary>
		/// Turns a successful login or registration reply into a Client; only the success paths
		/// call it.
		/// </summary>
		private global::PlayerIOClient.Internal.CreateClientCallback createClient;

		public QuickConnect(global::PlayerIOClient.Internal.Channel channel, global::PlayerIOClient.Internal.CreateClientCallback createClient)
		{
			this.channel = channel;
			this.createClient = createClient;
		}

		public override void SimpleConnect(string gameId, string usernameOrEmail, string password, string[] playerInsightSegments, Callback<global::PlayerIOClient.Client> successCallback, Callback<global::PlayerIOClient.PlayerIOError> errorCallback)
		{
			// Segments go through PlayerInsight.GetSegments before sending; the delegate runs
			// later, once the channel has a reply.
			this.channel.SimpleConnect(gameId, usernameOrEmail, password, PlayerInsight.GetSegments(playerInsightSegments), PlayerIOClient.PlayerIO.GetClientAPI(), PlayerIOClient.PlayerIO.GetClientInfo(), delegate(global::PlayerIOClient.Internal.Channel.QuickSimpleConnectOutput result)
			{
				// The null check lets a caller omit the success callback: the request is still
				// sent, but no Client is created.
				Callback<global::PlayerIOClient.Client> callback = successCallback;
				if (callback != null)
				{
					// The game's file map, token, user id, branding flag, partner and Player
					// Insight state from the reply feed the factory, in this order.
					callback(this.createClient(gameId, result.gameFSRedirectMap, result.token, result.userId, result.showBranding, result.partnerId, result.playerInsightState));
				}
			}, errorCallback);
		}

		public override void SimpleGetCaptcha(string gameId, int width, int height, Callback<SimpleGetCaptchaOutput> successCallback, Callback<PlayerIOError> errorCallback)
		{
			this.channel.SimpleGetCaptcha(gameId, width, height, delegate(global::PlayerIOClient.Internal.Channel.RegistrationExtraData result)
			{
				Callback<global::PlayerIOClient.SimpleGetCaptchaOutput> callback = successCallback;
				if (callback != null)
				{
					// Only the captcha key and captcha data from the reply are passed on.
					callback(new global::PlayerIOClient.SimpleGetCaptchaOutput(result.captchaKey, result.captchaData));
				}
			}, errorCallback);
		}

		public override void SimpleRegister(string gameId, string username, string password, string email, string captchaKey, string captchaValue, Dictionary<string, string> extraData, string partnerId, string[] playerInsightSegments, Callback<global::PlayerIOClient.Client> successCallback, Callback<global::PlayerIOClient.PlayerIORegistrationError> errorCallback)
		{
			// Unlike the other calls, this error callback takes PlayerIORegistrationError rather
			// than PlayerIOError.
			this.channel.SimpleRegister(gameId, username, password, email, captchaKey, captchaValue, extraData, partnerId, PlayerInsight.GetSegments(playerInsightSegments), PlayerIOClient.PlayerIO.GetClientAPI(), PlayerIOClient.PlayerIO.GetClientInfo(), delegate(global::PlayerIOClient.Internal.Channel.SimpleRegisterOutput result)
			{
				Callback<global::PlayerIOClient.Client> callback = successCallback;
				if (callback != null)
				{
					callback(this.createClient(gameId, result.gameFSRedirectMap, result.token, result.userId, result.showBranding, result.partnerId, result.playerInsightState));
				}
			}, errorCallback);
		}

		public override void SimpleRecoverPassword(string gameId, string usernameOrEmail, Callback successCallback, Callback<PlayerIOError> errorCallback)
		{
			// There is no reply data to convert, so the success callback goes to the channel
			// directly and is not null-checked here.
			this.channel.SimpleRecoverPassword(gameId, usernameOrEmail, successCallback, errorCallback);
		}

		public override void FacebookOAuthConnect(string gameId, string access_token, string partnerId, string[] playerInsightSegments, Callback<global::PlayerIOClient.Client> successCallback, Callback<global::PlayerIOClient.PlayerIOError> errorCallback)
		{
			this.channel.FacebookOAuthConnect(gameId, access_token, partnerId, PlayerInsight.GetSegments(playerInsightSegments), PlayerIOClient.PlayerIO.GetClientAPI(), PlayerIOClient.PlayerIO.GetClientInfo(), delegate(global::PlayerIOClient.Internal.Channel.FacebookOAuthConnectOutput result)
			{
				Callback<global::PlayerIOClient.Client> callback = successCallback;
				if (callback != null)
				{
					callback(this.createClient(gameId, result.gameFSRedirectMap, result.token, result.userId, result.showBranding, result.partnerId, result.playerInsightState));
				}
			}, errorCallback);
		}

		public override void KongregateConnect(string gameId, string userId, string gameAuthToken, string[] playerInsightSegments, Callback<global::PlayerIOClient.Client> successCallback, Callback<global::PlayerIOClient.PlayerIOError> errorCallback)
		{
			this.channel.KongregateConnect(gameId, userId, gameAuthToken, PlayerInsight.GetSegments(playerInsightSegments), PlayerIOClient.PlayerIO.GetClientAPI(), PlayerIOClient.PlayerIO.GetClientInfo(), delegate(global::PlayerIOClient.Internal.Channel.KongregateConnectOutput result)
			{
				Callback<global::PlayerIOClient.Client> callback = successCallback;
				if (callback != null)
				{
					// This reply supplies no user id to the factory, so null takes that position,
					// unlike the other connect paths.
					callback(this.createClient(gameId, result.gameFSRedirectMap, result.token, null, result.showBranding, result.partnerId, result.playerInsightState));
				}
			}, errorCallback);
		}
	}
}
