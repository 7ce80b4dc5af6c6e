namespace PlayerIOClient
{
	/// <summary>
	/// Specificially for errors that can happen on registration a user
	/// </summary>
	public class PlayerIORegistrationError : PlayerIOError
	{
		/// <summary>
		/// Each field error is stored as given and may be null when that field had no problem.
		/// </summary>
		public string UsernameError { get; private set; }
		public string PasswordError { get; private set; }
        public string EmailError { get; private set; }
		public string CaptchaError { get; private set; }
		
		/// <summary>
		/// Constructs a new instance of the PlayerIORegistrationError exception class.
		/// </summary>
		/// <param name="message">The error message containing additional info</param>
		/// <param name="usernameError">The error message for the username</param>
		/// <param name="passwordError">The error message for the password<param>
		/// <param name="emailError">The error message for the email address<param>
		/// <param name="captchaError">The error message for the zoomcaptcha<param>
		public PlayerIORegistrationError(ErrorCode errorCode, string message, string usernameError, string passwordError, string emailError, string captchaError) : base(errorCode, message)
		{
			UsernameError = usernameError;
			PasswordError = passwordError;
            EmailError = emailError;
			CaptchaError = captchaError;
		}
	}
}
