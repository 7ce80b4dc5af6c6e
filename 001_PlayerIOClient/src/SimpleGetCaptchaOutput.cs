/*
 * Carries a captcha key and image URL; only code in the same assembly can construct it.
 */
namespace PlayerIOClient
{
	public class SimpleGetCaptchaOutput
	{
		public string CaptchaKey { get; private set; }
		
		public string CaptchaImageUrl { get; private set; }
		
		internal SimpleGetCaptchaOutput(string captchaKey, string captchaImageUrl)
		{
			CaptchaKey = captchaKey;
			CaptchaImageUrl = captchaImageUrl;
		}
	}
}
