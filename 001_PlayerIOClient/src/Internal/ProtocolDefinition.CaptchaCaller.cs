/*
 * Wraps one captcha request. The public GameId, Width and Height fields are copied into a
 * GetCaptchaInput and sent over Channel with code 415, and a subclass's Convert turns the
 * GetCaptchaOutput reply into T. Call blocks and returns the converted value, while CallAsync
 * sends the reply to success, which converts it and then runs the stored onSuccess.
 */
using System;

namespace PlayerIOClient.Internal
{
	public abstract partial class ProtocolDefinition
	{
		public abstract class GetCaptcha<T>
		{
			public ProtocolDefinition Channel;
			private bool inUse = false;
			private Callback<T> onSuccess;
			public string GameId;
			public int Width;
			public int Height;
			
			public abstract T Convert(GetCaptchaOutput output);
			
			public T Call()
			{
				return this.Convert(this.Channel.Call<GetCaptchaInput, GetCaptchaOutput, PlayerIOError>(415,new GetCaptchaInput() {
					GameId = this.GameId, 
					Width = this.Width, 
					Height = this.Height
				}));
			}
			
			public void CallAsync(Callback<T> onSuccess, Callback<PlayerIOError> onError)
			{
				// This class sets inUse here and never clears it, so any second CallAsync on the
				// same instance throws. Call does not check the flag.
				if (!inUse) {
					inUse = true;
					this.onSuccess = onSuccess;
					this.Channel.Call<GetCaptchaInput, GetCaptchaOutput, PlayerIOError>(415,new GetCaptchaInput() {
						GameId = this.GameId, 
						Width = this.Width, 
						Height = this.Height
					},success,onError);
				} else {
					throw new Exception("Caller already in use");
					// this happens in serveral cases:
					// - you are using the same caller object multiple time simultaniosly
					// - using a caller inside its onSucess or onError method
				}
			}
			private void success(GetCaptchaOutput output)
			{
				T outmsg = this.Convert(output);
				if (onSuccess != null) {
				onSuccess(outmsg);
				}
			}
		}
	}
}
