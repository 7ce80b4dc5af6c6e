using System.Collections.Generic;

namespace PlayerIOClient.Internal
{
	/// <summary>The sign-in calls PlayerIO.cs makes on its channel, answering in the names it reads.</summary>
	public abstract partial class PlayerIOChannel
	{
		/// <summary>A user connected to a game: the token, the user, the game's file map and its Player Insight state.</summary>
		public class ConnectOutput
		{
			public string token;
			public string connectUserId;
			public bool showBranding;
			public string gameFSRedirectMap;
			public PlayerInsightState playerInsightState;
		}

		/// <summary>An authenticated user, the play codes to keep and the dialogs to show first.</summary>
		public class AuthenticateOutput : ConnectOutput
		{
			public bool isSocialNetworkUser;
			public List<string> playCodes;
			public List<DialogMessage> dialogs;
		}

		public class DialogMessage
		{
			public string type;
			public List<DialogArgument> arguments;
		}

		public class DialogArgument
		{
			public string key;
			public string value;
		}

		/// <summary>The key a simple user's password is encrypted with, and the nonce of the sign-in.</summary>
		public class SimpleUserGetSecureLoginInfoOutput
		{
			public byte[] certificate;
			public string nonce;
		}

		class AuthenticateCaller : ResolveGameAndConnectionIdCall<AuthenticateOutput>
		{
			public override AuthenticateOutput Convert(ResolveGameAndConnectionIdResponse output)
			{
				return new AuthenticateOutput
				{
					token = output.AuthToken,
					connectUserId = output.UserId,
					showBranding = output.ShowBranding,
					gameFSRedirectMap = output.GameFSRedirectMapJSON,
					playerInsightState = output.PlayerInsightState,
					isSocialNetworkUser = output.IsSocialNetworkUser,
					playCodes = output.NewPlayCodes,
					dialogs = output.StartDialogs == null ? null : output.StartDialogs.ConvertAll(d => new DialogMessage { type = d.Name, arguments = d.Arguments == null ? null : d.Arguments.ConvertAll(a => new DialogArgument { key = a.Key, value = a.Value }) })
				};
			}
		}

		public void Authenticate(string gameId, string connectionId, Dictionary<string, string> authenticationArguments, List<string> playerInsightSegments, string clientAPI, Dictionary<string, string> clientInfo, List<string> playCodes, Callback<AuthenticateOutput> onSuccess, Callback<PlayerIOError> onError)
		{
			new AuthenticateCaller { Channel = this, GameId = gameId, ConnectionId = connectionId, AuthenticationArguments = authenticationArguments, PlayerInsightSegments = playerInsightSegments, ClientAPI = clientAPI, ClientInfo = clientInfo, PlayCodes = playCodes }.CallAsync(onSuccess, onError);
		}

		public void Connect(string gameId, string connectionId, string userId, string auth, string partnerId, List<string> playerInsightSegments, string clientAPI, Dictionary<string, string> clientInfo, Callback<ConnectOutput> onSuccess, Callback<PlayerIOError> onError)
		{
			Connect(gameId, connectionId, userId, auth, partnerId, playerInsightSegments, clientAPI, clientInfo, (identifier119 output) =>
			{
				if (onSuccess != null)
					onSuccess(new ConnectOutput { token = output.Token, connectUserId = output.UserId, showBranding = output.ShowBranding, gameFSRedirectMap = output.GameFSRedirectMap, playerInsightState = InsightStateOf(output.PlayerInsightState) });
			}, onError);
		}

		public void SimpleUserGetSecureLoginInfo(Callback<SimpleUserGetSecureLoginInfoOutput> onSuccess, Callback<PlayerIOError> onError)
		{
			Call<identifier640, identifier641, PlayerIOError>(424, new identifier640(), output => { if (onSuccess != null) onSuccess(new SimpleUserGetSecureLoginInfoOutput { certificate = output.identifier642, nonce = output.identifier643 }); }, onError);
		}
	}
}
