// The names Channel's generated messages give the protocol-buffers codec of ProtobufWire.cs, and
// the notification messages of PlayerIOChannel under the names Channel's calls use.
global using ISerializingWriter = PlayerIOClient.BinaryWriter;
global using ISerializingReader = PlayerIOClient.BinaryReader;
global using PlayerInboxEndpoint = PlayerIOClient.Internal.PlayerIOChannel.NotificationsEndpointId;
global using PlayerInboxEndpointState = PlayerIOClient.Internal.PlayerIOChannel.NotificationsEndpoint;
global using InboxCallOutput = PlayerIOClient.Internal.PlayerIOChannel.NotificationsRefreshOutput;
global using SerializingWriter = PlayerIOClient.BinarySizeCalculator;

using System.Collections.Generic;

namespace ProtoBufLite
{
	/// <summary>The message contract of Channel's messages: IProtobufMessage.</summary>
	public interface IExtensible : PlayerIOClient.Internal.IProtobufMessage { }
}

namespace PlayerIOClient.Internal
{
	using ProtoBufLite;

	/// <summary>
	/// A channel like Messages (its subclass), whose Call its game-request and inbox calls use
	/// (241, 244, 247, 225); PlayerIOChannel is one, so a client's channel serves all of them.
	/// </summary>
	public abstract partial class Channel : Messages
	{
		/// <summary>A key/value entry of a game request's data: identifier116.</summary>
		public class Message : identifier116, IExtensible { }

		/// <summary>WireConversion's dictionary conversion, into this channel's key/value entries.</summary>
		internal static class Converter
		{
			public static List<Message> Convert(Dictionary<string, string> values)
			{
				return WireConversion.Convert<Message>(values);
			}
		}

		/// <summary>InboxCall's missing half: the conversion and callback its reply handler uses.</summary>
		public abstract partial class InboxCall<T>
		{
			private Callback<T> onSuccess;

			public abstract T Convert(InboxCallOutput output);
		}
	}
}
