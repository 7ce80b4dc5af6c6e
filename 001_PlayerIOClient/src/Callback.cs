namespace PlayerIOClient
{
	/// <summary>
	/// Called when an asynchronous call completes without a result.
	/// </summary>
	public delegate void Callback();

	/// <summary>
	/// Called when an asynchronous call completes with a result (or with the error of a failed call).
	/// </summary>
	public delegate void Callback<T>(T value);

	/// <summary>
	/// A value that Connection.Send turns into a Message.
	/// </summary>
	public interface CustomSerializable
	{
		Message ToMessage();
	}
}
