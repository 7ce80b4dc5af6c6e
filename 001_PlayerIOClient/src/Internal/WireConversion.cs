using System;
using System.Collections.Generic;

namespace PlayerIOClient.Internal
{
	/// <summary>ManagementClient calls ApiChannelBase's Call and names its messages unqualified: it is an ApiChannelBase.</summary>
	public abstract partial class ManagementClient : ApiChannelBase { }

	/// <summary>ServerEndpoint calls ApiChannelBase's Call and uses its messages unqualified: it is one of its channels.</summary>
	public abstract partial class ServerEndpoint : ApiChannelBase { }

	public abstract partial class ApiChannelBase
	{
		/// <summary>A key and a value on the wire (room data, join data, client info, arguments): the KeyValue message.</summary>
		public class identifier116 : ManagementClient.KeyValue, IProtobufMessage { }

		/// <summary>The PlayerInsight state an authentication answer carries: the PlayerInsightState message.</summary>
		public class identifier126 : ManagementClient.PlayerInsightState, IProtobufMessage { }
	}

	/// <summary>
	/// Where an exception thrown by a caller's success callback goes, when set.
	/// </summary>
	internal static class SuccessCallbackErrors
	{
		public static Action<Exception> Handler;
	}

	/// <summary>
	/// Turns the API's dictionaries and room lists into their wire messages and back.
	/// </summary>
	internal static class WireConversion
	{
		public static List<ApiChannelBase.identifier116> Convert(Dictionary<string, string> values)
		{
			return Convert<ApiChannelBase.identifier116>(values);
		}

		/// <summary>The same conversion into the key/value message type a channel names (null stays null).</summary>
		public static List<T> Convert<T>(Dictionary<string, string> values) where T : ManagementClient.KeyValue, new()
		{
			if (values == null) return null;
			var pairs = new List<T>(values.Count);
			foreach (var entry in values) pairs.Add(new T { Key = entry.Key, Value = entry.Value });
			return pairs;
		}

		public static Dictionary<string, string> Convert(List<ApiChannelBase.identifier116> pairs)
		{
			var values = new Dictionary<string, string>();
			if (pairs != null) foreach (var pair in pairs) values[pair.Key] = pair.Value;
			return values;
		}

		public static RoomInfo[] Convert(List<ApiChannelBase.identifier195> rooms)
		{
			if (rooms == null) return new RoomInfo[0];
			return rooms.ConvertAll(room => new RoomInfo(room.identifier196, room.identifier197, room.identifier198, Convert(room.identifier199))).ToArray();
		}
	}
}
