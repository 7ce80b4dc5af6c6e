namespace PlayerIOClient.Internal
{
	/// <summary>Receives each message a MessageFormat decodes from the bytes it is given.</summary>
	delegate void EntityMessageHandler(Message message);
}
