/*
 * Wraps the connection-initialization request. Its public fields go into an
 * InitializeConnectionInput sent over Channel with code 418, and a subclass's Convert maps the
 * InitializeConnectionOutput reply to T. Call returns the converted result directly, while
 * CallAsync sends the reply through success to the stored onSuccess and passes onError straight to
 * Channel.Call.
 */
using System;
using System.Collections.Generic;

namespace PlayerIOClient.Internal
{
	public abstract partial class ProtocolDefinition
	{
		public abstract class InitializeConnection<T>
		{
			public ProtocolDefinition Channel;
			private bool inUse = false;
			private Callback<T> onSuccess;
			public string GameId;
			public string AccessToken;
			public string PartnerId;
			public List<string> PlayerInsightSegments;
			public string ClientAPI;
			public Dictionary<string, string> ClientInfo;
			
			public abstract T Convert(InitializeConnectionOutput output);
			
			public T Call()
			{
				// The ClientInfo dictionary is converted by ConversionUtils.Convert into the pair
				// list the message field holds. PlayerInsightSegments is handed over as the same
				// list reference, not a copy.
				return this.Convert(this.Channel.Call<InitializeConnectionInput, InitializeConnectionOutput, PlayerIOError>(418,new InitializeConnectionInput() {
					GameId = this.GameId, 
					AccessToken = this.AccessToken, 
					PartnerId = this.PartnerId, 
					PlayerInsightSegments = this.PlayerInsightSegments, 
					ClientAPI = this.ClientAPI, 
					ClientInfo = ConversionUtils.Convert(this.ClientInfo)
				}));
			}
			
			public void CallAsync(Callback<T> onSuccess, Callback<PlayerIOError> onError)
			{
				// inUse is set here and never cleared in this class, so any later CallAsync on the
				// same instance reaches the throw.
				if (!inUse) {
					inUse = true;
					this.onSuccess = onSuccess;
					this.Channel.Call<InitializeConnectionInput, InitializeConnectionOutput, PlayerIOError>(418,new InitializeConnectionInput() {
						GameId = this.GameId, 
						AccessToken = this.AccessToken, 
						PartnerId = this.PartnerId, 
						PlayerInsightSegments = this.PlayerInsightSegments, 
						ClientAPI = this.ClientAPI, 
						ClientInfo = ConversionUtils.Convert(this.ClientInfo)
					},success,onError);
				} else {
					throw new Exception("Caller already in use");
					// this happens in serveral cases:
					// - you are using the same caller object multiple time simultaniosly
					// - using a caller inside its onSucess or onError method
				}
			}
			private void success(InitializeConnectionOutput output)
			{
				// Convert runs even when no onSuccess was given, so its side effects and
				// exceptions happen either way.
				T outmsg = this.Convert(output);
				if (onSuccess != null) {
				onSuccess(outmsg);
				}
			}
		}
	}
}
