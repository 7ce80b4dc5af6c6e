/*
 * Defines the public quick-connect operations: simple login, captcha fetch, registration, password
 * recovery, and Facebook and Kongregate login. Each operation has an abstract form that takes both
 * success and error callbacks. Each also has a convenience overload that calls the abstract form
 * with a null error callback. Login and registration deliver a connected Client, the captcha call
 * delivers SimpleGetCaptchaOutput, and recovery signals success through a plain Callback.
 * Registration reports failure through PlayerIORegistrationError, while the others use
 * PlayerIOError.
 */
using System.Collections.Generic;

namespace PlayerIOClient
{
	public abstract class QuickConnect
	{
		/// <summary>
		/// The cast null selects the overload that takes an error callback; through this form, the
		/// caller receives no error notification.
		/// </summary>
		public void SimpleConnect(string gameId, string usernameOrEmail, string password, string[] playerInsightSegments, Callback<Client> successCallback)
		{
			this.SimpleConnect(gameId, usernameOrEmail, password, playerInsightSegments, successCallback, (Callback<PlayerIOError>)null);
		}

		/// <summary>
		/// Implementations report a successful login by calling successCallback with a Client.
		/// </summary>
		public abstract void SimpleConnect(string gameId, string usernameOrEmail, string password, string[] playerInsightSegments, Callback<Client> successCallback, Callback<PlayerIOError> errorCallback);

		public void SimpleGetCaptcha(string gameId, int width, int height, Callback<SimpleGetCaptchaOutput> successCallback)
		{
			this.SimpleGetCaptcha(gameId, width, height, successCallback, (Callback<PlayerIOError>)null);
		}

		/// <summary>
		/// Width and height are passed through unchanged as the requested captcha image size.
		/// </summary>
		public abstract void SimpleGetCaptcha(string gameId, int width, int height, Callback<SimpleGetCaptchaOutput> successCallback, Callback<PlayerIOError> errorCallback);

		public void SimpleRegister(string gameId, string username, string password, string email, string captchaKey, string captchaValue, Dictionary<string, string> extraData, string partnerId, string[] playerInsightSegments, Callback<Client> successCallback)
		{
			// The cast picks PlayerIORegistrationError, the error type the registration overload
			// takes.
			this.SimpleRegister(gameId, username, password, email, captchaKey, captchaValue, extraData, partnerId, playerInsightSegments, successCallback, (Callback<PlayerIORegistrationError>)null);
		}

		public abstract void SimpleRegister(string gameId, string username, string password, string email, string captchaKey, string captchaValue, Dictionary<string, string> extraData, string partnerId, string[] playerInsightSegments, Callback<Client> successCallback, Callback<PlayerIORegistrationError> errorCallback);

		public void SimpleRecoverPassword(string gameId, string usernameOrEmail, Callback successCallback)
		{
			// Success is signalled through a parameterless Callback, since no result data is
			// returned.
			this.SimpleRecoverPassword(gameId, usernameOrEmail, successCallback, (Callback<PlayerIOError>)null);
		}

		public abstract void SimpleRecoverPassword(string gameId, string usernameOrEmail, Callback successCallback, Callback<PlayerIOError> errorCallback);

		public void FacebookOAuthConnect(string gameId, string access_token, string partnerId, string[] playerInsightSegments, Callback<Client> successCallback)
		{
			// The access_token argument is forwarded unchanged to the full overload.
			this.FacebookOAuthConnect(gameId, access_token, partnerId, playerInsightSegments, successCallback, (Callback<PlayerIOError>)null);
		}

		public abstract void FacebookOAuthConnect(string gameId, string access_token, string partnerId, string[] playerInsightSegments, Callback<Client> successCallback, Callback<PlayerIOError> errorCallback);

		public void KongregateConnect(string gameId, string userId, string gameAuthToken, string[] playerInsightSegments, Callback<Client> successCallback)
		{
			// Same null-error delegation as the other convenience overloads.
			this.KongregateConnect(gameId, userId, gameAuthToken, playerInsightSegments, successCallback, (Callback<PlayerIOError>)null);
		}

		public abstract void KongregateConnect(string gameId, string userId, string gameAuthToken, string[] playerInsightSegments, Callback<Client> successCallback, Callback<PlayerIOError> errorCallback);
	}
}
