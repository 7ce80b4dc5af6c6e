using System.Collections.Generic;

namespace PlayerIOClient.Internal
{
	/// <summary>Builds the client for a user that a QuickConnect call signed in.</summary>
	internal delegate Client CreateClientCallback(string gameId, string gameFSRedirectMap, string token, string connectUserId, bool showBranding, string partnerId, Messages.PlayerInsightState playerInsightState);

	/// <summary>The captcha (415) and Facebook (418) messages ServerEndpoint names.</summary>
	public abstract partial class ApiChannelBase
	{
		/// <summary>SimpleGetCaptcha arguments (415): the game and the image size.</summary>
		public class identifier601 : IProtobufMessage
		{
			private object cachedSizeId;
			private int cachedSize;
			public string identifier602 { get; set; }
			public int identifier603 { get; set; }
			public int identifier604 { get; set; }

			public void Serialize(identifier1022 writer, object sizeCacheId)
			{
				if (identifier602 != null) { writer.WriteTag(1, WireType.LengthDelimited); writer.WriteString(identifier602); }
				if (identifier603 != 0) { writer.WriteTag(2, WireType.Varint); writer.WriteInt32(identifier603); }
				if (identifier604 != 0) { writer.WriteTag(3, WireType.Varint); writer.WriteInt32(identifier604); }
			}

			public void Deserialize(identifier1020 reader)
			{
				int fieldNumber;
				WireType wireType;
				while (reader.ReadHeader(out fieldNumber, out wireType))
				{
					switch (fieldNumber)
					{
						case 1: if (wireType == WireType.LengthDelimited) { identifier602 = reader.ReadString(); } else { throw new ProtobufException.InvalidProtobufStream(1, "GameId"); } break;
						case 2: if (wireType == WireType.Varint) { identifier603 = reader.ReadInt32(); } else { throw new ProtobufException.InvalidProtobufStream(2, "Width"); } break;
						case 3: if (wireType == WireType.Varint) { identifier604 = reader.ReadInt32(); } else { throw new ProtobufException.InvalidProtobufStream(3, "Height"); } break;
						default: reader.Skip(fieldNumber, wireType); break;
					}
				}
			}

			public int CalculateSize(object sizeCacheId)
			{
				if (cachedSizeId == sizeCacheId) return cachedSize;
				int size = 0;
				if (identifier602 != null) size += identifier1021.GetTagSize(1) + identifier1021.GetStringSize(identifier602);
				if (identifier603 != 0) size += identifier1021.GetTagSize(2) + identifier1021.GetInt32Size(identifier603);
				if (identifier604 != 0) size += identifier1021.GetTagSize(3) + identifier1021.GetInt32Size(identifier604);
				cachedSizeId = sizeCacheId;
				cachedSize = size;
				return size;
			}
		}

		/// <summary>SimpleGetCaptcha reply (415): the captcha key and its image.</summary>
		public class identifier605 : IProtobufMessage
		{
			private object cachedSizeId;
			private int cachedSize;
			public string identifier606 { get; set; }
			public string identifier607 { get; set; }

			public void Serialize(identifier1022 writer, object sizeCacheId)
			{
				if (identifier606 != null) { writer.WriteTag(1, WireType.LengthDelimited); writer.WriteString(identifier606); }
				if (identifier607 != null) { writer.WriteTag(2, WireType.LengthDelimited); writer.WriteString(identifier607); }
			}

			public void Deserialize(identifier1020 reader)
			{
				int fieldNumber;
				WireType wireType;
				while (reader.ReadHeader(out fieldNumber, out wireType))
				{
					switch (fieldNumber)
					{
						case 1: if (wireType == WireType.LengthDelimited) { identifier606 = reader.ReadString(); } else { throw new ProtobufException.InvalidProtobufStream(1, "CaptchaKey"); } break;
						case 2: if (wireType == WireType.LengthDelimited) { identifier607 = reader.ReadString(); } else { throw new ProtobufException.InvalidProtobufStream(2, "CaptchaImageUrl"); } break;
						default: reader.Skip(fieldNumber, wireType); break;
					}
				}
			}

			public int CalculateSize(object sizeCacheId)
			{
				if (cachedSizeId == sizeCacheId) return cachedSize;
				int size = 0;
				if (identifier606 != null) size += identifier1021.GetTagSize(1) + identifier1021.GetStringSize(identifier606);
				if (identifier607 != null) size += identifier1021.GetTagSize(2) + identifier1021.GetStringSize(identifier607);
				cachedSizeId = sizeCacheId;
				cachedSize = size;
				return size;
			}
		}

		/// <summary>FacebookOAuthConnect arguments (418).</summary>
		public class identifier609 : IProtobufMessage
		{
			private object cachedSizeId;
			private int cachedSize;
			public string identifier610 { get; set; }
			public string identifier611 { get; set; }
			public string identifier612 { get; set; }
			public List<string> identifier613 { get; set; }
			public string identifier614 { get; set; }
			public List<identifier116> identifier615 { get; set; }

			public void Serialize(identifier1022 writer, object sizeCacheId)
			{
				if (identifier610 != null) { writer.WriteTag(1, WireType.LengthDelimited); writer.WriteString(identifier610); }
				if (identifier611 != null) { writer.WriteTag(2, WireType.LengthDelimited); writer.WriteString(identifier611); }
				if (identifier612 != null) { writer.WriteTag(3, WireType.LengthDelimited); writer.WriteString(identifier612); }
				if (identifier613 != null) foreach (var x in identifier613) if (x != null) { writer.WriteTag(4, WireType.LengthDelimited); writer.WriteString(x); }
				if (identifier614 != null) { writer.WriteTag(5, WireType.LengthDelimited); writer.WriteString(identifier614); }
				if (identifier615 != null) foreach (var x in identifier615) if (x != null) { writer.WriteTag(6, WireType.LengthDelimited); writer.WriteMessage(x, sizeCacheId); }
			}

			public void Deserialize(identifier1020 reader)
			{
				int fieldNumber;
				WireType wireType;
				while (reader.ReadHeader(out fieldNumber, out wireType))
				{
					switch (fieldNumber)
					{
						case 1: if (wireType == WireType.LengthDelimited) { identifier610 = reader.ReadString(); } else { throw new ProtobufException.InvalidProtobufStream(1, "GameId"); } break;
						case 2: if (wireType == WireType.LengthDelimited) { identifier611 = reader.ReadString(); } else { throw new ProtobufException.InvalidProtobufStream(2, "AccessToken"); } break;
						case 3: if (wireType == WireType.LengthDelimited) { identifier612 = reader.ReadString(); } else { throw new ProtobufException.InvalidProtobufStream(3, "PartnerId"); } break;
						case 4: if (wireType == WireType.LengthDelimited) { if (identifier613 == null) identifier613 = new List<string>(); identifier613.Add(reader.ReadString()); } else { throw new ProtobufException.InvalidProtobufStream(4, "PlayerInsightSegments"); } break;
						case 5: if (wireType == WireType.LengthDelimited) { identifier614 = reader.ReadString(); } else { throw new ProtobufException.InvalidProtobufStream(5, "ClientAPI"); } break;
						case 6: if (wireType == WireType.LengthDelimited) { if (identifier615 == null) identifier615 = new List<identifier116>(); identifier615.Add(reader.ReadMessage(new identifier116())); } else { throw new ProtobufException.InvalidProtobufStream(6, "ClientInfo"); } break;
						default: reader.Skip(fieldNumber, wireType); break;
					}
				}
			}

			public int CalculateSize(object sizeCacheId)
			{
				if (cachedSizeId == sizeCacheId) return cachedSize;
				int size = 0;
				if (identifier610 != null) size += identifier1021.GetTagSize(1) + identifier1021.GetStringSize(identifier610);
				if (identifier611 != null) size += identifier1021.GetTagSize(2) + identifier1021.GetStringSize(identifier611);
				if (identifier612 != null) size += identifier1021.GetTagSize(3) + identifier1021.GetStringSize(identifier612);
				if (identifier613 != null) foreach (var x in identifier613) if (x != null) size += identifier1021.GetTagSize(4) + identifier1021.GetStringSize(x);
				if (identifier614 != null) size += identifier1021.GetTagSize(5) + identifier1021.GetStringSize(identifier614);
				if (identifier615 != null) foreach (var x in identifier615) if (x != null) size += identifier1021.GetTagSize(6) + identifier1021.GetMessageSize(x, sizeCacheId);
				cachedSizeId = sizeCacheId;
				cachedSize = size;
				return size;
			}
		}

		/// <summary>FacebookOAuthConnect reply (418), laid out as the other connect replies.</summary>
		public class identifier616 : IProtobufMessage
		{
			private object cachedSizeId;
			private int cachedSize;
			public string identifier617 { get; set; }
			public string identifier618 { get; set; }
			public bool identifier619 { get; set; }
			public string identifier620 { get; set; }
			public string identifier621 { get; set; }
			public identifier126 identifier622 { get; set; }

			public void Serialize(identifier1022 writer, object sizeCacheId)
			{
				if (identifier617 != null) { writer.WriteTag(1, WireType.LengthDelimited); writer.WriteString(identifier617); }
				if (identifier618 != null) { writer.WriteTag(2, WireType.LengthDelimited); writer.WriteString(identifier618); }
				if (identifier619) { writer.WriteTag(3, WireType.Varint); writer.WriteBool(identifier619); }
				if (identifier620 != null) { writer.WriteTag(4, WireType.LengthDelimited); writer.WriteString(identifier620); }
				if (identifier621 != null) { writer.WriteTag(5, WireType.LengthDelimited); writer.WriteString(identifier621); }
				if (identifier622 != null) { writer.WriteTag(6, WireType.LengthDelimited); writer.WriteMessage(identifier622, sizeCacheId); }
			}

			public void Deserialize(identifier1020 reader)
			{
				int fieldNumber;
				WireType wireType;
				while (reader.ReadHeader(out fieldNumber, out wireType))
				{
					switch (fieldNumber)
					{
						case 1: if (wireType == WireType.LengthDelimited) { identifier617 = reader.ReadString(); } else { throw new ProtobufException.InvalidProtobufStream(1, "Token"); } break;
						case 2: if (wireType == WireType.LengthDelimited) { identifier618 = reader.ReadString(); } else { throw new ProtobufException.InvalidProtobufStream(2, "UserId"); } break;
						case 3: if (wireType == WireType.Varint) { identifier619 = reader.ReadBool(); } else { throw new ProtobufException.InvalidProtobufStream(3, "ShowBranding"); } break;
						case 4: if (wireType == WireType.LengthDelimited) { identifier620 = reader.ReadString(); } else { throw new ProtobufException.InvalidProtobufStream(4, "GameFSRedirectMap"); } break;
						case 5: if (wireType == WireType.LengthDelimited) { identifier621 = reader.ReadString(); } else { throw new ProtobufException.InvalidProtobufStream(5, "PartnerId"); } break;
						case 6: if (wireType == WireType.LengthDelimited) { identifier622 = reader.ReadMessage(new identifier126()); } else { throw new ProtobufException.InvalidProtobufStream(6, "PlayerInsightState"); } break;
						default: reader.Skip(fieldNumber, wireType); break;
					}
				}
			}

			public int CalculateSize(object sizeCacheId)
			{
				if (cachedSizeId == sizeCacheId) return cachedSize;
				int size = 0;
				if (identifier617 != null) size += identifier1021.GetTagSize(1) + identifier1021.GetStringSize(identifier617);
				if (identifier618 != null) size += identifier1021.GetTagSize(2) + identifier1021.GetStringSize(identifier618);
				if (identifier619) size += identifier1021.GetTagSize(3) + identifier1021.GetBoolSize(identifier619);
				if (identifier620 != null) size += identifier1021.GetTagSize(4) + identifier1021.GetStringSize(identifier620);
				if (identifier621 != null) size += identifier1021.GetTagSize(5) + identifier1021.GetStringSize(identifier621);
				if (identifier622 != null) size += identifier1021.GetTagSize(6) + identifier1021.GetMessageSize(identifier622, sizeCacheId);
				cachedSizeId = sizeCacheId;
				cachedSize = size;
				return size;
			}
		}

	}

	/// <summary>The QuickConnect calls of Internal.QuickConnect, answering in the names it reads.</summary>
	public abstract partial class Channel
	{
		/// <summary>A signed-in user: the token, the user, the game's file map and its Player Insight state.</summary>
		public class ConnectedOutput
		{
			public string token;
			public string userId;
			public bool showBranding;
			public string gameFSRedirectMap;
			public string partnerId;
			public Messages.PlayerInsightState playerInsightState;

			internal static T Of<T>(string token, string userId, bool showBranding, string gameFSRedirectMap, string partnerId, ManagementClient.PlayerInsightState state) where T : ConnectedOutput, new()
			{
				return new T { token = token, userId = userId, showBranding = showBranding, gameFSRedirectMap = gameFSRedirectMap, partnerId = partnerId, playerInsightState = InsightStateOf(state) };
			}
		}

		public class QuickSimpleConnectOutput : ConnectedOutput { }
		public class SimpleRegisterOutput : ConnectedOutput { }
		public class FacebookOAuthConnectOutput : ConnectedOutput { }
		public class KongregateConnectOutput : ConnectedOutput { }

		/// <summary>A captcha to register with: its key and its image.</summary>
		public class RegistrationExtraData
		{
			public string captchaKey;
			public string captchaData;
		}

		internal static Messages.PlayerInsightState InsightStateOf(ManagementClient.PlayerInsightState state)
		{
			return state == null ? null : new Messages.PlayerInsightState { PlayersOnline = state.PlayersOnline, Segments = state.Segments };
		}

		class SimpleConnectCaller : identifier554<QuickSimpleConnectOutput>
		{
			public override QuickSimpleConnectOutput Convert(identifier547 o)
			{
				return ConnectedOutput.Of<QuickSimpleConnectOutput>(o.identifier548, o.identifier549, o.identifier550, o.identifier551, o.identifier552, o.identifier553);
			}
		}

		class SimpleRegisterCaller : RegisterCall<SimpleRegisterOutput>
		{
			public override SimpleRegisterOutput Convert(RegisterOutputProto o)
			{
				return ConnectedOutput.Of<SimpleRegisterOutput>(o.Token, o.UserId, o.ShowBranding, o.GameFSRedirectMap, o.PartnerId, o.PlayerInsightState);
			}
		}

		class KongregateCaller : AuthenticateCall<KongregateConnectOutput>
		{
			public override KongregateConnectOutput Convert(AuthenticateOutputProto o)
			{
				return ConnectedOutput.Of<KongregateConnectOutput>(o.Token, o.UserId, o.ShowBranding, o.GameFSRedirectMap, null, o.PlayerInsightState);
			}
		}

		public void SimpleConnect(string gameId, string usernameOrEmail, string password, List<string> playerInsightSegments, string clientAPI, Dictionary<string, string> clientInfo, Callback<QuickSimpleConnectOutput> onSuccess, Callback<PlayerIOError> onError)
		{
			new SimpleConnectCaller { Channel = this, GameId = gameId, UsernameOrEmail = usernameOrEmail, Password = password, PlayerInsightSegments = playerInsightSegments, ClientAPI = clientAPI, ClientInfo = clientInfo }.CallAsync(onSuccess, onError);
		}

		public void SimpleRegister(string gameId, string username, string password, string email, string captchaKey, string captchaValue, Dictionary<string, string> extraData, string partnerId, List<string> playerInsightSegments, string clientAPI, Dictionary<string, string> clientInfo, Callback<SimpleRegisterOutput> onSuccess, Callback<PlayerIORegistrationError> onError)
		{
			new SimpleRegisterCaller { Channel = this, GameId = gameId, Username = username, Password = password, Email = email, CaptchaKey = captchaKey, CaptchaValue = captchaValue, ExtraData = extraData, PartnerId = partnerId, PlayerInsightSegments = playerInsightSegments, ClientAPI = clientAPI, ClientInfo = clientInfo }.CallAsync(onSuccess, onError);
		}

		public void SimpleRecoverPassword(string gameId, string usernameOrEmail, Callback onSuccess, Callback<PlayerIOError> onError)
		{
			new RecoverPasswordCall { Channel = this, GameId = gameId, UsernameOrEmail = usernameOrEmail }.CallAsync(onSuccess, onError);
		}

		public void KongregateConnect(string gameId, string userId, string gameAuthToken, List<string> playerInsightSegments, string clientAPI, Dictionary<string, string> clientInfo, Callback<KongregateConnectOutput> onSuccess, Callback<PlayerIOError> onError)
		{
			new KongregateCaller { Channel = this, GameId = gameId, UserId = userId, GameAuthToken = gameAuthToken, PlayerInsightSegments = playerInsightSegments, ClientAPI = clientAPI, ClientInfo = clientInfo }.CallAsync(onSuccess, onError);
		}

		public void SimpleGetCaptcha(string gameId, int width, int height, Callback<RegistrationExtraData> onSuccess, Callback<PlayerIOError> onError)
		{
			Call<identifier601, identifier605, PlayerIOError>(415, new identifier601 { identifier602 = gameId, identifier603 = width, identifier604 = height }, o => { if (onSuccess != null) onSuccess(new RegistrationExtraData { captchaKey = o.identifier606, captchaData = o.identifier607 }); }, onError);
		}

		public void FacebookOAuthConnect(string gameId, string accessToken, string partnerId, List<string> playerInsightSegments, string clientAPI, Dictionary<string, string> clientInfo, Callback<FacebookOAuthConnectOutput> onSuccess, Callback<PlayerIOError> onError)
		{
			var args = new identifier609 { identifier610 = gameId, identifier611 = accessToken, identifier612 = partnerId, identifier613 = playerInsightSegments, identifier614 = clientAPI, identifier615 = WireConversion.Convert(clientInfo) };
			Call<identifier609, identifier616, PlayerIOError>(418, args, o => { if (onSuccess != null) onSuccess(ConnectedOutput.Of<FacebookOAuthConnectOutput>(o.identifier617, o.identifier618, o.identifier619, o.identifier620, o.identifier621, o.identifier622)); }, onError);
		}
	}
}
