using System;
using System.Threading;
using System.Text;
using System.Collections.Generic;
using PlayerIOClient.Internal;
using System.IO;
using System.Security.Cryptography;
using System.Runtime.InteropServices;

namespace PlayerIOClient
{
	/// <summary>
	/// Provides methods for authenticating users to a game and to establishing connections to servers.
	/// </summary>
	public static class PlayerIO
	{
		/// <summary>The setting (environment variable) that points the API at another address, such as a local backend.</summary>
		public const string ApiUrlSetting = "PLAYERIO_API_URL";

		internal static PlayerIOChannel GetChannel()
		{
			return new PlayerIOChannel.HttpChannel(Environment.GetEnvironmentVariable(ApiUrlSetting) ?? (UseSecureApiRequests ? "https://api.playerio.com/api" : "http://api.playerio.com/api"));
		}

		/// <summary>
		/// You no longer have to call UnityInit() to use Player.IO in Unity3D
		/// </summary>
		[Obsolete("You no longer have to call UnityInit() to use Player.IO in Unity3D")]
		public static void UnityInit(object arg) { return; }

		/// <summary>
		/// If true, all api requests from the Unity3D plugin will be performed over a secure connection.
		/// </summary>
		public static bool UseSecureApiRequests { get; set; }

		/// <summary>
		/// Provides an API to connect using QuickConnect instances. It is available in both the Facebook Canvas and Experiments API.
		/// </summary>
		public static QuickConnect QuickConnect { get { return new Internal.QuickConnect(PlayerIO.GetChannel(), delegate(string gameId, string gameFSRedirectMap, string token, string connectUserId, bool showBranding, string partnerId, PlayerIOChannel.PlayerInsightState playerInsightState) {
				return new ClientImpl(GetChannel(), gameId, gameFSRedirectMap, token, connectUserId, showBranding, false, playerInsightState);	
			}); } }

		public static string CalcAuth(string userId, string sharedSecret)
		{
			int time = (int)(DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalSeconds;
			return time + ":" + toHexString(new System.Security.Cryptography.HMACSHA1(Encoding.UTF8.GetBytes(sharedSecret)).ComputeHash(Encoding.UTF8.GetBytes(time + ":" + userId)));
		}

		private static string toHexString(byte[] bytes)
		{
		  return BitConverter.ToString(bytes).Replace("-", "").ToLowerInvariant();
		}

		/// <summary>
		/// Creates a new Connection object for a previously authenticated user. Connections are managed using short lived "before-the-game" tokens.
		/// </summary>
		/// <param name="gameId">The id of the game (Can be found at the Games page in the admin panel).</param>
		/// <param name="connectionId">The connection you want to use, pass "" for the default connection.</param>
		/// <param name="userId">The users connectUserId, available in every user authentication response.</param>
		/// <param name="auth">An authentication string created with PlayerIO.CalcAuth()</param>
		/// <param name="playerInsightSegments">An optional list of segments to add to the user upon login, useful for analytics. Maximum of 25 segments.</param>
		/// <returns>Returns a new Client object when everything is alright.</returns>
		public static void Connect(string gameId, string connectionId, string userId, string auth, string partnerId, string[] playerInsightSegments, Callback<Client> successCallback) {
			Connect(gameId, connectionId, userId, auth, partnerId, playerInsightSegments, successCallback, null);
		}

		/// <summary>
		/// Creates a new Connection object for a previously authenticated user. Connections are managed using short lived "before-the-game" tokens.
		/// </summary>
		/// <param name="gameId">The id of the game (Can be found at the Games page in the admin panel).</param>
		/// <param name="connectionId">The connection you want to use, pass "" for the default connection.</param>
		/// <param name="userId">The users connectUserId, available in every user authentication response.</param>
		/// <param name="auth">An authentication string created with PlayerIO.CalcAuth()</param>
		/// <param name="playerInsightSegments">An optional list of segments to add to the user upon login, useful for analytics. Maximum of 25 segments.</param>
		/// <returns>Returns a new Client object when everything is alright.</returns>
		public static void Connect(string gameId, string connectionId, string userId, string auth, string partnerId, string[] playerInsightSegments, Callback<Client> successCallback, Callback<PlayerIOError> errorCallback) {
			PlayerIOChannel channel = GetChannel();
			channel.Connect(gameId, connectionId, userId, auth, partnerId, Internal.PlayerInsight.GetSegments(playerInsightSegments), GetClientAPI(), GetClientInfo(), delegate(PlayerIOChannel.ConnectOutput result) {
				ClientImpl client = new ClientImpl(channel, gameId, result.gameFSRedirectMap, result.token, result.connectUserId, result.showBranding, false, result.playerInsightState);
				if (successCallback != null) successCallback(client);
			}, errorCallback);
		}


		private static string simpleUserPasswordEncrypt(byte[] certificateBytes, string password)
		{
			var pars = new CspParameters
			{
				ProviderType = 1
			};

			var rsa = new RSACryptoServiceProvider(pars);
			rsa.ImportCspBlob(certificateBytes);

			byte[] data = Encoding.UTF8.GetBytes(password);
			byte[] encData = rsa.Encrypt(data, false);
			return Convert.ToBase64String(encData);
		}


		private static void ensureInitialized(Callback callback)
		{
			if (UnityEngine.Application.platform != UnityEngine.RuntimePlatform.IPhonePlayer)
			{
				callback();
				return;
			}

			__PlayerIO_PlayLinkInstallCheck.StartCheck(callback);
		}

		private static void ensureInitialized()
		{
			ManualResetEvent evt = new ManualResetEvent(false);
			ensureInitialized(delegate
			{
				evt.Set();
			});
			evt.WaitOne();
		}

		/// <summary>
		/// Authenticates the user using the login system you have selected in the connections tab on player.io. This will effectively create a user if the game is setup to do create user on login.
		/// </summary>
		/// <param name="gameId">The gameId of the game you want to authenticate with (Can be found at the Games page in the admin panel)</param>
		/// <param name="connectionId">The connection you want to use, pass "" for the default connection.</param>
		/// <param name="authenticationArguments">A list of arguments passed to the authentication eg. UserId, Password etc. (x="1", y="2", etc). Passing null automatically uses the guest authentication mechanism.</param>
		/// <param name="playerInsightSegments">An optional list of segments to add to the user upon login, useful for analytics. Maximum of 25 segments.</param>
		/// <returns>Returns a new Client object when everything is alright.</returns>
		public static void Authenticate(string gameId, string connectionId, Dictionary<string, string> authenticationArguments, string[] playerInsightSegments, Callback<Client> successCallback) {
			Authenticate(gameId, connectionId, authenticationArguments, playerInsightSegments, successCallback, null);
		}

		/// <summary>
		/// Authenticates the user using the login system you have selected in the connections tab on player.io. This will effectively create a user if the game is setup to do create user on login.
		/// </summary>
		/// <param name="gameId">The gameId of the game you want to authenticate with (Can be found at the Games page in the admin panel)</param>
		/// <param name="connectionId">The connection you want to use, pass "" for the default connection.</param>
		/// <param name="authenticationArguments">A list of arguments passed to the authentication eg. UserId, Password etc. (x="1", y="2", etc). Passing null automatically uses the guest authentication mechanism.</param>
		/// <param name="playerInsightSegments">An optional list of segments to add to the user upon login, useful for analytics. Maximum of 25 segments.</param>
		/// <returns>Returns a new Client object when everything is alright.</returns>
		public static void Authenticate(string gameId, string connectionId, Dictionary<string, string> authenticationArguments, string[] playerInsightSegments, Callback<Client> successCallback, Callback<PlayerIOError> errorCallback) {
			ensureInitialized(delegate{
				//When trying to authenticate to Yahoo on any of the Unity target platforms other than the web player, we need to do a bit of hacking. :-)
				string yahooAuthType = "";
				if(authenticationArguments != null && authenticationArguments.TryGetValue("yahoologin", out yahooAuthType)) {
					if(yahooAuthType == "auto") {
						switch(UnityEngine.Application.platform) {	
							case UnityEngine.RuntimePlatform.OSXEditor:
							case UnityEngine.RuntimePlatform.WindowsEditor:
								string filename = "yahoo_usertoken.txt";
								if(System.IO.File.Exists(filename)) {
									using(var file = System.IO.File.OpenRead("yahoo_usertoken.txt")) {
										using(var filereader = new System.IO.StreamReader(file)){
											Authenticate(gameId, connectionId, new Dictionary<string, string>(){{"userToken", filereader.ReadToEnd()}}, playerInsightSegments, successCallback, errorCallback);
										}
									}
								} else {
									throw new PlayerIOError(ErrorCode.GeneralError, "When using yahoologin:auto in the Unity3D editor, you need to place a valid user token in a 'yahoo_usertoken.txt' file at '"+new FileInfo(filename).FullName+"'.");
								}
								break;
							
							case UnityEngine.RuntimePlatform.OSXWebPlayer:
							case UnityEngine.RuntimePlatform.WindowsWebPlayer:
							case UnityEngine.RuntimePlatform.IPhonePlayer:
							case UnityEngine.RuntimePlatform.Android:
								{
									// try to get stored credentials from a previous connection to playerio
									if (!authenticationArguments.ContainsKey("skipStoredCredentials") || authenticationArguments["skipStoredCredentials"] != "true")
									{
										if (SystemWebView.CanShowDialogs)
										{
											using (SystemWebView wv = SystemWebView.Create(null))
											{
												var cookies = wv.GetCookies("playerio.yahoo.com");
												string ycookie = (cookies.ContainsKey("Y") ? cookies["Y"] : null);
												string tcookie = (cookies.ContainsKey("T") ? cookies["T"] : null);

												if (!String.IsNullOrEmpty(ycookie) && !String.IsNullOrEmpty(tcookie))
												{
													Authenticate(gameId, connectionId, new Dictionary<string, string>() { { "yCookie", ycookie }, { "tCookie", tcookie } }, playerInsightSegments, successCallback, delegate(PlayerIOError error)
													{
														authenticationArguments["skipStoredCredentials"] = "true";
														Authenticate(gameId, connectionId, authenticationArguments, playerInsightSegments, successCallback, errorCallback);
													});
													break;
												}
											}
										}
									}

									string action = "login";
									var arguments = new Dictionary<string, string>();
									arguments.Add("gameId", gameId);
									arguments.Add("connectionId", connectionId);
									arguments.Add("__use_usertoken__", "true");

									// else redirect to yahoo for auth against playerio
									WebDialog.ShowDialog(action, arguments, null, delegate(Dictionary<string, string> response)
									{
										if (response.ContainsKey("error"))
										{
											if (errorCallback != null) errorCallback(new PlayerIOError(ErrorCode.GeneralError, response["error"]));
											return;
										}
										if (!response.ContainsKey("userToken"))
										{
											if (errorCallback != null) errorCallback(new PlayerIOError(ErrorCode.InternalError, "Missing userToken value in result, but no error message given."));
											return;
										}

										Authenticate(gameId, connectionId, new Dictionary<string, string> { { "userToken", response["userToken"] } }, playerInsightSegments, successCallback, errorCallback);
									});
								}
								break;

							// NOTE On stand alone we will fail with an error,
							//      our platform should not show yahoo login option
							//      for that unless we come up with some magic way..
							// XBOX should not support Yahoo Login currently!
							default:
								throw new PlayerIOError(ErrorCode.GeneralError, "The current Unity3D platform, "+UnityEngine.Application.platform+", is not supported by yahoologin:auto");	
						}
					} else {
						throw new PlayerIOError(ErrorCode.GeneralError, "The Unity3D Client only supports the following 'yahoologin' types: auto.");
					}
				} else {
					PlayerIOChannel channel = GetChannel();

					// Perform a secure simple user password...
					if (authenticationArguments != null && authenticationArguments.ContainsKey("secureSimpleUserPasswordsOverHttp") && authenticationArguments["secureSimpleUserPasswordsOverHttp"] == "true" && !authenticationArguments.ContainsKey("nonce"))
					{
						// At first, get secure login info from server..
						channel.SimpleUserGetSecureLoginInfo(delegate(PlayerIOChannel.SimpleUserGetSecureLoginInfoOutput output)
						{
							// Replace password with encrypted one..
							authenticationArguments["password"] = simpleUserPasswordEncrypt(output.certificate, authenticationArguments["password"]);

							// Set the nonce
							authenticationArguments["nonce"] = output.nonce;

							// Recusion..
							Authenticate(gameId, connectionId, authenticationArguments, playerInsightSegments, successCallback, errorCallback);
						}, errorCallback);
					}
					else 
					{
						// Classic authentication
						channel.Authenticate(gameId, connectionId, authenticationArguments, Internal.PlayerInsight.GetSegments(playerInsightSegments), GetClientAPI(), GetClientInfo(), PlayCodeStorage.GetPlayCodes(), delegate(PlayerIOChannel.AuthenticateOutput result) {
							ClientImpl client = new ClientImpl(channel, gameId, result.gameFSRedirectMap, result.token, result.connectUserId, result.showBranding, result.isSocialNetworkUser, result.playerInsightState);
							PlayCodeStorage.SetPlayCodes(result.playCodes);
							authSuccess(client, channel, result.dialogs, successCallback);
						}, errorCallback);
					}
				}
			});
		}	

		// Handles any dialog that should be shown during the login proccess
		private static void authSuccess(Client client, PlayerIOChannel channel, List<PlayerIOChannel.DialogMessage> dialogs, Callback<Client> successCallback) {			
			if (dialogs != null && dialogs.Count > 0) {
				PlayerIOChannel.DialogMessage dialog = dialogs[0];
				
				Dictionary<string, string> dic = new Dictionary<string, string>();
				if (dialog.arguments != null) {
					foreach (PlayerIOChannel.DialogArgument da in dialog.arguments) {
						dic[da.key] = da.value;
					}
				}
				Internal.Yahoo.ShowDialog(dialog.type, dic, channel, delegate(Dictionary<string, string> result) {
					dialogs.RemoveAt(0);
					authSuccess(client, channel, dialogs, successCallback);
				});
			} else {
				if (successCallback != null) successCallback(client);
			}
		}

		internal static string GetClientAPI() {
			return "unity3d";
		}
		internal static Dictionary<string,string> GetClientInfo() {
			Dictionary<string, string> clientInfo = new Dictionary<string,string>();
			clientInfo["deviceModel"] = UnityEngine.SystemInfo.deviceModel.ToString();
			clientInfo["deviceName"] = UnityEngine.SystemInfo.deviceName.ToString();
			clientInfo["deviceType"] = UnityEngine.SystemInfo.deviceType.ToString();
			clientInfo["deviceUniqueIdentifier"] = UnityEngine.SystemInfo.deviceUniqueIdentifier.ToString();
			clientInfo["applicationPlatform"] = UnityEngine.Application.platform.ToString();
			clientInfo["os"] = UnityEngine.SystemInfo.operatingSystem;
			clientInfo["processorType"] = UnityEngine.SystemInfo.processorType;
			clientInfo["systemMemory"] = UnityEngine.SystemInfo.systemMemorySize.ToString();
			clientInfo["graphicsMemory"] = UnityEngine.SystemInfo.graphicsMemorySize.ToString();
			return clientInfo;
		}

		public class ClientImpl : Client
		{
			LogoutChannel channel;
			string connectUserId;
			string gameId;
			bool showBranding;
			bool isSocialNetworkUser;

			PlayerIOChannel.PlayerInsightState playerInsightState;

			public override string ConnectUserId { get { return connectUserId; } }

			public override bool ShowBranding { get { return showBranding; } }

			internal ClientImpl(PlayerIOChannel channel, string gameId, string gameFSRedirectMap, string token, string connectUserId, bool showBranding, bool isSocialNetworkUser, PlayerIOChannel.PlayerInsightState playerInsightState)
			{
				GameFSInternal.SetMap(gameId, gameFSRedirectMap);
				channel.connectionID = token;
				this.channel = new LogoutChannel(channel);
				this.gameId = gameId;
				this.connectUserId = connectUserId;
				this.showBranding = showBranding;
				this.isSocialNetworkUser = isSocialNetworkUser;
				this.playerInsightState = playerInsightState;
			}

			public ClientImpl(PlayerIOChannel channel, string gameId, string connectUserId)
			{
				this.channel = new LogoutChannel(channel);
				this.gameId = gameId;
				this.connectUserId = connectUserId;
			}

			public override void Logout()
			{
				using (SystemWebView wv = SystemWebView.Create(null))
				{
					wv.RemoveAllCookies();
				}
				
				channel.ConstantError = new PlayerIOError(ErrorCode.LoggedOut, "This client has been logged out");
			}

			protected override Multiplayer CreateMultiplayer() { return new JSMultiplayer(channel); }
			protected override BigDB CreateBigDB() { return new Internal.BigDB(channel); }
			protected override ErrorLog CreateErrorLog() { return new ClientErrorLog(channel, "Unity3D Client"); }
			protected override Notifications CreateNotifications() { return new Internal.Notifications(channel); }
			protected override GameFS CreateGameFS() { return new GameFSInternal(channel, gameId); }
			protected override PayVault CreatePayVault() { return new PayVaultClient(channel); }
			protected override PlayerInsight CreatePlayerInsight() { return new Internal.PlayerInsight(channel, playerInsightState); }
			protected override GameRequests CreateGameRequests() { return new GameRequestsClient(channel); }
			protected override Achievements CreateAchievements() { return new AchievementsClient(channel); }
			protected override Yahoo CreateYahoo()
			{
				if (!this.isSocialNetworkUser)
				{
					throw new PlayerIOError(ErrorCode.YahooNotAvailable, "The Yahoo features are only avaliable when authenticated to PlayerIO using Yahoo authentication. Authentication methods are managed in the connections setting of your game in the admin panel on PlayerIO");
				}
				return new Internal.Yahoo(channel);
			}

			private class LogoutChannel : PlayerIOChannel
			{
				public PlayerIOError ConstantError;
				PlayerIOChannel inner;

				public LogoutChannel(PlayerIOChannel channel)
				{
					this.inner = channel;
				}

				public override O Call<A, O, E>(int methodId, A args)
				{
					if (ConstantError != null)
					{
						throw ConstantError as E;
					}

					var ret = inner.Call<A, O, E>(methodId, args);
					return ret;
				}

				public override void Call<A, O, E>(int methodId, A args, Callback<O> success, Callback<E> error)
				{		
					if (ConstantError != null)
					{
						if (error != null)
						{
							error(ConstantError as E);
						}
					} 
					else 
					{
						inner.Call(methodId, args, success, error);
					}
				}

				public override string connectionID
				{
					get
					{
						return inner.connectionID;
					}
					set
					{
						inner.connectionID = value;
					}
				}
			}
		}
	}

	public class __PlayerIO_PlayLinkInstallCheck : UnityEngine.MonoBehaviour
	{
		[DllImport("__Internal", EntryPoint="__PlayerIO_PlayLink_InstallCheck")]extern static void __PlayerIO_PlayLink_InstallCheck(string callbackReceiverPath);

		Callback callback;
		static bool doneCheck = false;

		internal static void StartCheck(Callback callback)
		{
			if (doneCheck || UnityEngine.Application.platform != UnityEngine.RuntimePlatform.IPhonePlayer)
			{
				callback();
				return;
			}

            string objectName = "PlayerIO-"+Guid.NewGuid().ToString().Replace("-","");
			UnityEngine.GameObject t = new UnityEngine.GameObject(objectName);
			UnityEngine.Object.DontDestroyOnLoad(t);
			t.AddComponent(typeof(__PlayerIO_PlayLinkInstallCheck));
			t.GetComponent<__PlayerIO_PlayLinkInstallCheck>().callback = callback;

            UnityEngine.GameObject go = t;
            string callbackPath = "/" + go.name;
            while (go.transform.parent != null)
            {
                go = go.transform.parent.gameObject;
                callbackPath = "/" + go.name + callbackPath;
            }

			__PlayerIO_PlayLink_InstallCheck (callbackPath);
		}

		public void Done(string input)
		{
			UnityEngine.Object.Destroy(this.gameObject);
			doneCheck = true;
			callback();
		}
	}
}
