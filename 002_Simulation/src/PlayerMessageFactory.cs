/*
 * Builds a message holding the array length followed by each string in order, so a reader takes
 * the count first.
 */
using PlayerIOClient;

internal sealed class PlayerMessageFactory
{
	public static Message CreateStringListMessage(string[] domains)
	{
		Message message = Message.Create(ResourceStrings.DecodeString(-1506118521), new object[0]);
		message.Add(domains.Length);
		for (int i = 0; i < domains.Length; i++)
		{
			message.Add(domains[i]);
		}
		return message;
	}
}
