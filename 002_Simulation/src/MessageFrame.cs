/*
 * Pairs an int message id with a byte payload, parsed from or serialized to a buffer whose first
 * four bytes are the id, in BitConverter's machine byte order.
 */
using UnityEngine;

internal sealed class MessageFrame
{
	public int messageId;
	public byte[] payload;

	public MessageFrame(byte[] data)
	{
		byte[] bytes = new byte[4];
		if (data.Length >= 4)
			this.payload = new byte[data.Length - 4];

		System.Buffer.BlockCopy(data, 0, bytes, 0, 4);
		System.Buffer.BlockCopy(data, 4, this.payload, 0, this.payload.Length);

		messageId = System.BitConverter.ToInt32(bytes, 0);
	}

	public MessageFrame(int messageType, byte[] data)
	{
		this.messageId = messageType;
		this.payload = data;
	}

	public MessageFrame(int messageType)
	{
		this.messageId = messageType;
		payload = new byte[0];
	}

	public byte[] ToBytes()
	{
		byte[] idData = System.BitConverter.GetBytes(messageId);
		byte[] message = new byte[payload.Length + 4];
		System.Buffer.BlockCopy(idData, 0, message, 0, 4);
		System.Buffer.BlockCopy(payload, 0, message, 4, payload.Length);

		// Example: a 3-byte payload gives a 7-byte id and payload block and a 4-byte length prefix
		// holding 11, the total size of the returned array including the prefix.
		byte[] lengthBa = System.BitConverter.GetBytes(message.Length + 4);//all messages have type and size
		byte[] fullMessage = new byte[message.Length + 4];
		System.Buffer.BlockCopy(lengthBa, 0, fullMessage, 0, lengthBa.Length);
		System.Buffer.BlockCopy(message, 0, fullMessage, 4, message.Length);

		return fullMessage;
	}
}
