/*
 * Exception type that carries only a message.
 */
using System;

internal sealed class ProcessingException : Exception
{
	public ProcessingException(string message) : base(message)
	{
	}
}
