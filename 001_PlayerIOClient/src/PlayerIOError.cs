using System;

namespace PlayerIOClient
{
	/// <summary>
	/// PlayerIOError is exception that will be thrown when a problem is encountered during communication with the PlayerIO Web Api.
	/// </summary>
	public class PlayerIOError : Exception
	{
		/// <summary>
		/// The error code of the exception
		/// </summary>
		public ErrorCode ErrorCode { get; private set; }
		
		/// <summary>
		/// Constructs a new instance of the PlayerIOError exception class.
		/// </summary>
		/// <param name="errorCode">The PlayerIO error code for this exception</param>
		/// <param name="message">The error message containing additional info</param>
		public PlayerIOError(ErrorCode errorCode, string message) : base(errorCode + "; " + message)
		{
			// The base message is built as the error code, a semicolon and the text, so Message
			// always starts with the code.
			ErrorCode = errorCode;
		}
	}
}
