// The names PlayerIOChannel's generated messages give the protocol-buffers codec of
// ProtobufWire.cs.
global using ProtoWriter = PlayerIOClient.BinaryWriter;
global using ProtoReader = PlayerIOClient.BinaryReader;
global using ProtoSizer = PlayerIOClient.BinarySizeCalculator;
global using ProtoErrors = PlayerIOClient.Internal.ProtobufException;
global using ConnectionUnity3D = PlayerIOClient.Internal.PlayerIOChannel;

using System.Collections.Generic;

namespace PlayerIOClient.Internal
{
	/// <summary>A channel like ApiChannelBase, whose Call its notification calls use (refresh 213 and the rest).</summary>
	public abstract partial class PlayerIOChannel : Channel
	{
		/// <summary>The token that identifies the connection: ApiChannelBase's ConnectionToken under the name PlayerIO.cs uses.</summary>
		public abstract string connectionID { get; set; }
		public override string ConnectionToken { get { return connectionID; } set { connectionID = value; } }

		/// <summary>The HTTP channel PlayerIO.cs creates for an API endpoint URL: Service's Http channel.</summary>
		public class HttpChannel : Service.Http
		{
			public HttpChannel(string endpointUrl) : base(endpointUrl) { }
		}

		/// <summary>The message contract of this channel: IProtobufMessage.</summary>
		public interface IProtoMessage : IProtobufMessage { }
		/// <summary>A key/value entry: identifier116.</summary>
		public class KeyValueData : identifier116, IProtoMessage { }
		/// <summary>NotificationsRefresh's arguments: identifier392, the last version the client holds.</summary>
		public class NotificationsRefreshArgs : identifier392, IProtoMessage
		{
			public string LastVersion { get { return identifier393; } set { identifier393 = value; } }
		}
		/// <summary>NotificationsRefresh's reply: the version and the endpoints, as the register reply carries them.</summary>
		public class NotificationsRefreshOutput : NotificationsRegisterEndpointsOutput { }
		/// <summary>A PayVault history entry as PayVaultReadHistory returns it: identifier315, under the names PayVaultHistoryEntryImpl reads (fields in their wire order).</summary>
		public class PayVaultEntry : identifier315, IProtoMessage
		{
			public int amount { get { return identifier316; } }
			public string type { get { return identifier317; } }
			public long timestamp { get { return identifier318; } }
			public List<string> itemKeys { get { return identifier319; } }
			public string reason { get { return identifier320; } }
			public string providerTransactionId { get { return identifier321; } }
			public string providerPrice { get { return identifier322; } }
		}

		/// <summary>A data entry of a notification; nothing the first commit holds reads or writes its fields.</summary>
		public class DataObject : identifier1024, IProtoMessage { }

		/// <summary>NotificationsEndpoint's missing half: the fields behind its properties and its size cache.</summary>
		public partial class NotificationsEndpoint
		{
			private object cachedSizeId;
			private int cachedSize;
			private string ki;
			private string kj;
			private List<KeyValueData> kk;
			private bool kl;
		}

		/// <summary>NotificationsToggleEndpointsCall's missing half: the reply handler its CallAsync names, as the other calls have it.</summary>
		public abstract partial class NotificationsToggleEndpointsCall<T>
		{
			private void success(NotificationsToggleEndpointsOutput output)
			{
				T result = Convert(output);
				if (onSuccess != null)
					onSuccess.Invoke(result);
			}
		}
	}
}
