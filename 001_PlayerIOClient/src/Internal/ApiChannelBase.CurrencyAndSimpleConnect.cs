/*
 * Defines protobuf request and response messages plus caller objects that send them through an
 * ApiChannelBase. Each message type writes its set fields in Serialize, fills itself from a tag
 * stream in Deserialize, and reports its encoded length in CalculateSize. CalculateSize caches its
 * result against a caller-supplied token so that one pass over nested messages computes each size
 * once. A caller object copies its public fields into a request, hands that request and a numeric
 * method id to Channel.Call, and then either returns the response or passes it to a callback. The
 * generic caller applies an abstract Convert to the response before giving it back.
 */
using System;
using System.Collections.Generic;
using PlayerIOClient;

using Type = PlayerIOClient.Internal.WireType;

namespace PlayerIOClient.Internal {
	public abstract partial class ApiChannelBase {
		public partial class identifier532 : IProtobufMessage
		{
			/// <summary>
			/// Writes only fields that differ from their defaults, so a null string or an int of
			/// zero produces no bytes at all; a reader then sees the field as absent and keeps its
			/// own default.
			/// </summary>
			public void Serialize(identifier1022 writer, object sizeCacheId)
			{
				if(identifier533 != null)
				{
					writer.WriteTag(1, Type.LengthDelimited);
					writer.WriteString(identifier533);
				}
				// Zero is treated as unset, so an Amount of 0 and an Amount never assigned are
				// identical on the wire.
				if(identifier534 != default(int))
				{
					writer.WriteTag(2, Type.Varint);
					writer.WriteInt32(identifier534);
				}
			}
			/// <summary>
			/// Reads headers until ReadHeader returns false, which ends the message. If a field
			/// number occurs more than once, the later value overwrites the earlier one, because
			/// each case simply assigns.
			/// </summary>
			public void Deserialize(identifier1020 reader) {
				int number;
				Type type;
				while(reader.ReadHeader(out number, out type))
				{
					switch(number)
					{
						case 1:
						{
							// A known field number carrying the wrong wire type is rejected with
							// the field number and name rather than being misread.
							if(type != Type.LengthDelimited) throw new ProtobufException.InvalidProtobufStream(1, "Currency");
							identifier533 = reader.ReadString();
							break;
						}
						case 2:
						{
							if(type != Type.Varint) throw new ProtobufException.InvalidProtobufStream(2, "Amount");
							identifier534 = reader.ReadInt32();
							break;
						}
						default:
							// Unknown field numbers are skipped rather than rejected, so a
							// response carrying extra fields still decodes.
							reader.Skip(number, type);
							break;
					}
				}
			}
			/// <summary>
			/// Sums tag size plus value size for each field Serialize would write. For example,
			/// under standard protobuf encoding, Currency "Gold" with Amount 5 gives 1+5 for field
			/// 1 (tag, length byte, four characters) and 1+1 for field 2, so the total is 8.
			/// </summary>
			public int CalculateSize(object sizeCacheId)
			{
				// The cache is keyed by reference to the token, not by field values. Changing a
				// field and passing the same token again returns the old size, so each new
				// serialization pass needs a new token.
				if(cachedSizeId == sizeCacheId) return cachedSize;
				int size = default(int);
				if(identifier533 != null)
				{
					size += identifier1021.GetTagSize(1) + identifier1021.GetStringSize(identifier533);
				}
				if(identifier534 != default(int))
				{
					size += identifier1021.GetTagSize(2) + identifier1021.GetInt32Size(identifier534);
				}
				this.cachedSizeId = sizeCacheId;
				this.cachedSize = size;
				return size;
			}
			
			public int identifier534
			{
				get { return nh; }
				set { nh = value; }
			}
		}
		/// <summary>
		/// Carries no fields: Serialize writes nothing and CalculateSize is always 0.
		/// </summary>
		public class identifier535 : IProtobufMessage
		{
			private object cachedSizeId;
			private int cachedSize = 0;
			public void Serialize(identifier1022 writer, object sizeCacheId)
			{
			}
			/// <summary>
			/// Still walks the stream and skips every field, so a non-empty response is consumed
			/// and no exception is raised for it.
			/// </summary>
			public void Deserialize(identifier1020 reader) {
				int number;
				Type type;
				while(reader.ReadHeader(out number, out type))
				{
					switch(number)
					{
						default:
							reader.Skip(number, type);
							break;
					}
				}
			}
			public int CalculateSize(object sizeCacheId)
			{
				// cachedSizeId starts as null, so a null token matches on the first call and
				// returns the initial 0, which here is also the computed size.
				if(cachedSizeId == sizeCacheId) return cachedSize;
				int size = default(int);
				this.cachedSizeId = sizeCacheId;
				this.cachedSize = size;
				return size;
			}
		}
		
		/// <summary>
		/// Holds the Currency and Amount to send and issues method 314 on Channel, either blocking
		/// or with callbacks. Channel must be set before either call.
		/// </summary>
		public class identifier536
		{
			public ApiChannelBase Channel;
			public string Currency;
			public int Amount;
			private bool inUse;
			/// <summary>
			/// Blocking form: the response is discarded because it carries no data. This path does
			/// not check or set inUse, so it can be called repeatedly.
			/// </summary>
			public void Call()
			{
				Channel.Call<identifier532,identifier535,PlayerIOError>(314, new ApiChannelBase.identifier532 {identifier533 = Currency, identifier534 = Amount});
			}
			private Callback onSuccess;
			/// <summary>
			/// Asynchronous form: stores onSuccess on the instance and passes onError straight to
			/// the channel, so error delivery is entirely up to Channel.Call.
			/// </summary>
			public void CallAsync(Callback onSuccess, Callback<PlayerIOError> onError)
			{
				// inUse is set here and nothing shown clears it, so each instance accepts a single
				// CallAsync; a second one throws even after the first has finished.
				if(inUse) {
					throw new Exception("Caller already in use");
				}
				inUse = true;
				this.onSuccess = onSuccess;
				Channel.Call<identifier532,identifier535,PlayerIOError>(314, new ApiChannelBase.identifier532 {identifier533 = Currency, identifier534 = Amount}, success, onError);
			}
			/// <summary>
			/// The empty response is ignored; a null onSuccess means completion is silently
			/// dropped.
			/// </summary>
			private void success(identifier535 output)
			{
				if(onSuccess != null) onSuccess();
			}
		}
		/// <summary>
		/// Request message with no fields, sent by identifier539; it serializes to zero bytes.
		/// </summary>
		public class identifier537 : IProtobufMessage
		{
			private object cachedSizeId;
			private int cachedSize = 0;
			public void Serialize(identifier1022 writer, object sizeCacheId)
			{
			}
			public void Deserialize(identifier1020 reader) {
				int number;
				Type type;
				while(reader.ReadHeader(out number, out type))
				{
					switch(number)
					{
						default:
							reader.Skip(number, type);
							break;
					}
				}
			}
			public int CalculateSize(object sizeCacheId)
			{
				if(cachedSizeId == sizeCacheId) return cachedSize;
				int size = default(int);
				this.cachedSizeId = sizeCacheId;
				this.cachedSize = size;
				return size;
			}
		}
		/// <summary>
		/// Response message with no fields for method 317; decoding skips whatever the stream
		/// contains.
		/// </summary>
		public class identifier538 : IProtobufMessage
		{
			private object cachedSizeId;
			private int cachedSize = 0;
			public void Serialize(identifier1022 writer, object sizeCacheId)
			{
			}
			public void Deserialize(identifier1020 reader) {
				int number;
				Type type;
				while(reader.ReadHeader(out number, out type))
				{
					switch(number)
					{
						default:
							reader.Skip(number, type);
							break;
					}
				}
			}
			public int CalculateSize(object sizeCacheId)
			{
				if(cachedSizeId == sizeCacheId) return cachedSize;
				int size = default(int);
				this.cachedSizeId = sizeCacheId;
				this.cachedSize = size;
				return size;
			}
		}
		
		/// <summary>
		/// Issues method 317 with an empty request and follows the same rules as identifier536:
		/// Call never blocks reuse, while CallAsync allows one use per instance.
		/// </summary>
		public class identifier539
		{
			public ApiChannelBase Channel;
			private bool inUse;
			public void Call()
			{
				Channel.Call<identifier537,identifier538,PlayerIOError>(317, new ApiChannelBase.identifier537());
			}
			private Callback onSuccess;
			public void CallAsync(Callback onSuccess, Callback<PlayerIOError> onError)
			{
				if(inUse) {
					throw new Exception("Caller already in use");
				}
				inUse = true;
				this.onSuccess = onSuccess;
				Channel.Call<identifier537,identifier538,PlayerIOError>(317, new ApiChannelBase.identifier537(), success, onError);
			}
			private void success(identifier538 output)
			{
				if(onSuccess != null) onSuccess();
			}
		}
		/// <summary>
		/// Request message with fields 1 to 6, named GameId, UsernameOrEmail, Password,
		/// PlayerInsightSegments, ClientAPI and ClientInfo in the Deserialize errors. Fields 4 and
		/// 6 are repeated.
		/// </summary>
		public class identifier540 : IProtobufMessage
		{
			private object cachedSizeId;
			private int cachedSize = 0;
			public void Serialize(identifier1022 writer, object sizeCacheId)
			{
				if(identifier541 != null)
				{
					writer.WriteTag(1, Type.LengthDelimited);
					writer.WriteString(identifier541);
				}
				if(identifier542 != null)
				{
					writer.WriteTag(2, Type.LengthDelimited);
					writer.WriteString(identifier542);
				}
				if(identifier543 != null)
				{
					writer.WriteTag(3, Type.LengthDelimited);
					writer.WriteString(identifier543);
				}
				if(identifier544 != null)
				{
					// A repeated field is written as one tag-and-value pair per element rather
					// than as a packed block; an empty list writes nothing, the same as a null
					// one.
					foreach (var j in identifier544)
					{
						// Null elements are skipped here and in CalculateSize alike, which keeps
						// the computed size equal to the bytes written.
						if (j == null) continue;
						writer.WriteTag(4, Type.LengthDelimited);
						writer.WriteString(j);
					}
				}
				if(identifier545 != null)
				{
					writer.WriteTag(5, Type.LengthDelimited);
					writer.WriteString(identifier545);
				}
				if(identifier546 != null)
				{
					foreach (var j in identifier546)
					{
						if (j == null) continue;
						writer.WriteTag(6, Type.LengthDelimited);
						// The same token is passed down so that the nested message's length prefix
						// and the earlier size pass agree.
						writer.WriteMessage(j, sizeCacheId);
					}
				}
			}
			public void Deserialize(identifier1020 reader) {
				int number;
				Type type;
				while(reader.ReadHeader(out number, out type))
				{
					switch(number)
					{
						case 1:
						{
							if(type != Type.LengthDelimited) throw new ProtobufException.InvalidProtobufStream(1, "GameId");
							identifier541 = reader.ReadString();
							break;
						}
						case 2:
						{
							if(type != Type.LengthDelimited) throw new ProtobufException.InvalidProtobufStream(2, "UsernameOrEmail");
							identifier542 = reader.ReadString();
							break;
						}
						case 3:
						{
							if(type != Type.LengthDelimited) throw new ProtobufException.InvalidProtobufStream(3, "Password");
							identifier543 = reader.ReadString();
							break;
						}
						case 4:
						{
							if(type != Type.LengthDelimited) throw new ProtobufException.InvalidProtobufStream(4, "PlayerInsightSegments");
							// The list is created on the first occurrence only, so a message
							// without field 4 leaves the property null rather than empty.
							if (identifier544 == null) identifier544 = new List<string>();
							identifier544.Add(reader.ReadString());
							break;
						}
						case 5:
						{
							if(type != Type.LengthDelimited) throw new ProtobufException.InvalidProtobufStream(5, "ClientAPI");
							identifier545 = reader.ReadString();
							break;
						}
						case 6:
						{
							if(type != Type.LengthDelimited) throw new ProtobufException.InvalidProtobufStream(6, "ClientInfo");
							if (identifier546 == null) identifier546 = new List<identifier116>();
							// Each occurrence decodes into a fresh identifier116 that is appended,
							// so order on the wire is kept in the list.
							identifier546.Add(reader.ReadMessage<identifier116>(new identifier116()));
							break;
						}
						default:
							reader.Skip(number, type);
							break;
					}
				}
			}
			/// <summary>
			/// Mirrors Serialize field for field. Any field added to one method must be added to
			/// the other, or the length prefix written by an enclosing message would not match the
			/// bytes.
			/// </summary>
			public int CalculateSize(object sizeCacheId)
			{
				if(cachedSizeId == sizeCacheId) return cachedSize;
				int size = default(int);
				if(identifier541 != null)
				{
					size += identifier1021.GetTagSize(1) + identifier1021.GetStringSize(identifier541);
				}
				if(identifier542 != null)
				{
					size += identifier1021.GetTagSize(2) + identifier1021.GetStringSize(identifier542);
				}
				if(identifier543 != null)
				{
					size += identifier1021.GetTagSize(3) + identifier1021.GetStringSize(identifier543);
				}
				if(identifier544 != null)
				{
					foreach (var j in identifier544)
					{
						if (j == null) continue;
						size += identifier1021.GetTagSize(4) + identifier1021.GetStringSize(j);
					}
				}
				if(identifier545 != null)
				{
					size += identifier1021.GetTagSize(5) + identifier1021.GetStringSize(identifier545);
				}
				if(identifier546 != null)
				{
					foreach (var j in identifier546)
					{
						if (j == null) continue;
						// Nested sizes are computed with the same token, so they are cached inside
						// each element and reused when WriteMessage runs.
						size += identifier1021.GetTagSize(6) + identifier1021.GetMessageSize(j, sizeCacheId);
					}
				}
				this.cachedSizeId = sizeCacheId;
				this.cachedSize = size;
				return size;
			}
			
			private string ni;
			public string identifier541
			{
				get { return ni; }
				set { ni = value; }
			}
			private string nj;
			public string identifier542
			{
				get { return nj; }
				set { nj = value; }
			}
			private string nk;
			public string identifier543
			{
				get { return nk; }
				set { nk = value; }
			}
			private List<string> nl;
			public List<string> identifier544
			{
				get { return nl; }
				set { nl = value; }
			}
			private string nm;
			public string identifier545
			{
				get { return nm; }
				set { nm = value; }
			}
			private List<identifier116> nn;
			public List<identifier116> identifier546
			{
				get { return nn; }
				set { nn = value; }
			}
		}
		/// <summary>
		/// Response message for method 400 with Token, UserId, ShowBranding, GameFSRedirectMap,
		/// PartnerId and a nested PlayerInsightState, per the names in the Deserialize errors.
		/// </summary>
		public class identifier547 : IProtobufMessage
		{
			private object cachedSizeId;
			private int cachedSize = 0;
			public void Serialize(identifier1022 writer, object sizeCacheId)
			{
				if(identifier548 != null)
				{
					writer.WriteTag(1, Type.LengthDelimited);
					writer.WriteString(identifier548);
				}
				if(identifier549 != null)
				{
					writer.WriteTag(2, Type.LengthDelimited);
					writer.WriteString(identifier549);
				}
				// False is the default and is omitted, so a missing field 3 decodes as false.
				if(identifier550 != default(bool))
				{
					writer.WriteTag(3, Type.Varint);
					writer.WriteBool(identifier550);
				}
				if(identifier551 != null)
				{
					writer.WriteTag(4, Type.LengthDelimited);
					writer.WriteString(identifier551);
				}
				if(identifier552 != null)
				{
					writer.WriteTag(5, Type.LengthDelimited);
					writer.WriteString(identifier552);
				}
				if(identifier553 != null)
				{
					writer.WriteTag(6, Type.LengthDelimited);
					writer.WriteMessage(identifier553, sizeCacheId);
				}
			}
			public void Deserialize(identifier1020 reader) {
				int number;
				Type type;
				while(reader.ReadHeader(out number, out type))
				{
					switch(number)
					{
						case 1:
						{
							if(type != Type.LengthDelimited) throw new ProtobufException.InvalidProtobufStream(1, "Token");
							identifier548 = reader.ReadString();
							break;
						}
						case 2:
						{
							if(type != Type.LengthDelimited) throw new ProtobufException.InvalidProtobufStream(2, "UserId");
							identifier549 = reader.ReadString();
							break;
						}
						case 3:
						{
							if(type != Type.Varint) throw new ProtobufException.InvalidProtobufStream(3, "ShowBranding");
							identifier550 = reader.ReadBool();
							break;
						}
						case 4:
						{
							if(type != Type.LengthDelimited) throw new ProtobufException.InvalidProtobufStream(4, "GameFSRedirectMap");
							identifier551 = reader.ReadString();
							break;
						}
						case 5:
						{
							if(type != Type.LengthDelimited) throw new ProtobufException.InvalidProtobufStream(5, "PartnerId");
							identifier552 = reader.ReadString();
							break;
						}
						case 6:
						{
							if(type != Type.LengthDelimited) throw new ProtobufException.InvalidProtobufStream(6, "PlayerInsightState");
							// Field 6 is a single nested message, so a repeated occurrence
							// replaces the previous instance rather than merging into it.
							identifier553 = reader.ReadMessage<identifier126>(new identifier126());
							break;
						}
						default:
							reader.Skip(number, type);
							break;
					}
				}
			}
			public int CalculateSize(object sizeCacheId)
			{
				if(cachedSizeId == sizeCacheId) return cachedSize;
				int size = default(int);
				if(identifier548 != null)
				{
					size += identifier1021.GetTagSize(1) + identifier1021.GetStringSize(identifier548);
				}
				if(identifier549 != null)
				{
					size += identifier1021.GetTagSize(2) + identifier1021.GetStringSize(identifier549);
				}
				if(identifier550 != default(bool))
				{
					size += identifier1021.GetTagSize(3) + identifier1021.GetBoolSize(identifier550);
				}
				if(identifier551 != null)
				{
					size += identifier1021.GetTagSize(4) + identifier1021.GetStringSize(identifier551);
				}
				if(identifier552 != null)
				{
					size += identifier1021.GetTagSize(5) + identifier1021.GetStringSize(identifier552);
				}
				if(identifier553 != null)
				{
					size += identifier1021.GetTagSize(6) + identifier1021.GetMessageSize(identifier553, sizeCacheId);
				}
				this.cachedSizeId = sizeCacheId;
				this.cachedSize = size;
				return size;
			}
			
			private string no;
			public string identifier548
			{
				get { return no; }
				set { no = value; }
			}
			private string np;
			public string identifier549
			{
				get { return np; }
				set { np = value; }
			}
			private bool nq;
			public bool identifier550
			{
				get { return nq; }
				set { nq = value; }
			}
			private string nr;
			public string identifier551
			{
				get { return nr; }
				set { nr = value; }
			}
			private string ns;
			public string identifier552
			{
				get { return ns; }
				set { ns = value; }
			}
			private identifier126 nt;
			public identifier126 identifier553
			{
				get { return nt; }
				set { nt = value; }
			}
		}
		
		/// <summary>
		/// Generic caller for method 400: copies its public fields into an identifier540 and turns
		/// the identifier547 reply into T through the subclass's Convert.
		/// </summary>
		public abstract class identifier554<T>
		{
			public ApiChannelBase Channel;
			public string GameId;
			public string UsernameOrEmail;
			public string Password;
			public List<string> PlayerInsightSegments;
			public string ClientAPI;
			public Dictionary<string,string> ClientInfo;
			private bool inUse;
			/// <summary>
			/// Subclasses decide what a successful response becomes; it runs on both the blocking
			/// and the callback path.
			/// </summary>
			public abstract T Convert(identifier547 output);
			/// <summary>
			/// ClientInfo is turned into the repeated wire form by WireConversion.Convert at call
			/// time, so later changes to the dictionary do not affect a request already sent.
			/// </summary>
			public T Call()
			{
				return Convert(Channel.Call<identifier540,identifier547,PlayerIOError>(400, new ApiChannelBase.identifier540 {identifier541 = GameId, identifier542 = UsernameOrEmail, identifier543 = Password, identifier544 = PlayerInsightSegments, identifier545 = ClientAPI, identifier546 = WireConversion.Convert(ClientInfo)}));
			}
			private Callback<T> onSuccess;
			/// <summary>
			/// The same single-use rule as the other callers applies: the first call sets inUse and
			/// a second call on the instance throws.
			/// </summary>
			public void CallAsync(Callback<T> onSuccess, Callback<PlayerIOError> onError)
			{
				if(inUse) {
					throw new Exception("Caller already in use");
				}
				inUse = true;
				this.onSuccess = onSuccess;
				Channel.Call<identifier540,identifier547,PlayerIOError>(400, new ApiChannelBase.identifier540 {identifier541 = GameId, identifier542 = UsernameOrEmail, identifier543 = Password, identifier544 = PlayerInsightSegments, identifier545 = ClientAPI, identifier546 = WireConversion.Convert(ClientInfo)}, success, onError);
			}
			/// <summary>
			/// Convert runs before the null check, so it executes, and any exception it throws
			/// surfaces, even when no success callback was supplied.
			/// </summary>
			private void success(identifier547 output)
			{
				T result = Convert(output);
				if(onSuccess != null) onSuccess(result);
			}
		}
		/// <summary>
		/// Request message with eleven fields, named GameId, Username, Password, Email, ExtraData,
		/// CaptchaKey, CaptchaValue, PartnerId, PlayerInsightSegments, ClientAPI and ClientInfo in
		/// the Deserialize errors; fields 5, 9 and 11 are repeated.
		/// </summary>
		public class identifier555 : IProtobufMessage
		{
			private object cachedSizeId;
			private int cachedSize = 0;
			public void Serialize(identifier1022 writer, object sizeCacheId)
			{
				if(identifier556 != null)
				{
					writer.WriteTag(1, Type.LengthDelimited);
					writer.WriteString(identifier556);
				}
				if(identifier557 != null)
				{
					writer.WriteTag(2, Type.LengthDelimited);
					writer.WriteString(identifier557);
				}
				if(identifier558 != null)
				{
					writer.WriteTag(3, Type.LengthDelimited);
					writer.WriteString(identifier558);
				}
				if(identifier559 != null)
				{
					writer.WriteTag(4, Type.LengthDelimited);
					writer.WriteString(identifier559);
				}
				if(identifier560 != null)
				{
					writer.WriteTag(6, Type.LengthDelimited);
					writer.WriteString(identifier560);
				}
				if(identifier561 != null)
				{
					writer.WriteTag(7, Type.LengthDelimited);
					writer.WriteString(identifier561);
				}
				// Field 5 is written after fields 6 and 7. Protobuf readers key on field numbers,
				// and Deserialize below handles any order, so the sequence has no effect on
				// decoding.
				if(identifier562 != null)
				{
					foreach (var j in identifier562)
					{
						if (j == null) continue;
						writer.WriteTag(5, Type.LengthDelimited);
						writer.WriteMessage(j, sizeCacheId);
					}
				}
				if(identifier563 != null)
				{
					writer.WriteTag(8, Type.LengthDelimited);
					writer.WriteString(identifier563);
				}
				if(identifier564 != null)
				{
					foreach (var j in identifier564)
					{
						if (j == null) continue;
						writer.WriteTag(9, Type.LengthDelimited);
						writer.WriteString(j);
					}
				}
				if(identifier565 != null)
				{
					writer.WriteTag(10, Type.LengthDelimited);
					writer.WriteString(identifier565);
				}
				if(identifier566 != null)
				{
					foreach (var j in identifier566)
					{
						if (j == null) continue;
						writer.WriteTag(11, Type.LengthDelimited);
						writer.WriteMessage(j, sizeCacheId);
					}
				}
			}
			public void Deserialize(identifier1020 reader) {
				int number;
				Type type;
				while(reader.ReadHeader(out number, out type))
				{
					switch(number)
					{
						case 1:
						{
							if(type != Type.LengthDelimited) throw new ProtobufException.InvalidProtobufStream(1, "GameId");
							identifier556 = reader.ReadString();
							break;
						}
						case 2:
						{
							if(type != Type.LengthDelimited) throw new ProtobufException.InvalidProtobufStream(2, "Username");
							identifier557 = reader.ReadString();
							break;
						}
						case 3:
						{
							if(type != Type.LengthDelimited) throw new ProtobufException.InvalidProtobufStream(3, "Password");
							identifier558 = reader.ReadString();
							break;
						}
						case 4:
						{
							if(type != Type.LengthDelimited) throw new ProtobufException.InvalidProtobufStream(4, "Email");
							identifier559 = reader.ReadString();
							break;
						}
						case 6:
						{
							if(type != Type.LengthDelimited) throw new ProtobufException.InvalidProtobufStream(6, "CaptchaKey");
							identifier560 = reader.ReadString();
							break;
						}
						case 7:
						{
							if(type != Type.LengthDelimited) throw new ProtobufException.InvalidProtobufStream(7, "CaptchaValue");
							identifier561 = reader.ReadString();
							break;
						}
						// Case order in the switch does not matter; each field number is matched
						// independently.
						case 5:
						{
							if(type != Type.LengthDelimited) throw new ProtobufException.InvalidProtobufStream(5, "ExtraData");
							if (identifier562 == null) identifier562 = new List<identifier116>();
							identifier562.Add(reader.ReadMessage<identifier116>(new identifier116()));
							break;
						}
						case 8:
						{
							if(type != Type.LengthDelimited) throw new ProtobufException.InvalidProtobufStream(8, "PartnerId");
							identifier563 = reader.ReadString();
							break;
						}
						case 9:
						{
							if(type != Type.LengthDelimited) throw new ProtobufException.InvalidProtobufStream(9, "PlayerInsightSegments");
							if (identifier564 == null) identifier564 = new List<string>();
							identifier564.Add(reader.ReadString());
							break;
						}
						case 10:
						{
							if(type != Type.LengthDelimited) throw new ProtobufException.InvalidProtobufStream(10, "ClientAPI");
							identifier565 = reader.ReadString();
							break;
						}
						case 11:
						{
							if(type != Type.LengthDelimited) throw new ProtobufException.InvalidProtobufStream(11, "ClientInfo");
							if (identifier566 == null) identifier566 = new List<identifier116>();
							identifier566.Add(reader.ReadMessage<identifier116>(new identifier116()));
							break;
						}
						default:
							reader.Skip(number, type);
							break;
					}
				}
			}
			/// <summary>
			/// Adds the fields in the same order as Serialize, including field 5 after 6 and 7,
			/// which keeps the two methods easy to compare line by line.
			/// </summary>
			public int CalculateSize(object sizeCacheId)
			{
				if(cachedSizeId == sizeCacheId) return cachedSize;
				int size = default(int);
				if(identifier556 != null)
				{
					size += identifier1021.GetTagSize(1) + identifier1021.GetStringSize(identifier556);
				}
				if(identifier557 != null)
				{
					size += identifier1021.GetTagSize(2) + identifier1021.GetStringSize(identifier557);
				}
				if(identifier558 != null)
				{
					size += identifier1021.GetTagSize(3) + identifier1021.GetStringSize(identifier558);
				}
				if(identifier559 != null)
				{
					size += identifier1021.GetTagSize(4) + identifier1021.GetStringSize(identifier559);
				}
				if(identifier560 != null)
				{
					size += identifier1021.GetTagSize(6) + identifier1021.GetStringSize(identifier560);
				}
				if(identifier561 != null)
				{
					size += identifier1021.GetTagSize(7) + identifier1021.GetStringSize(identifier561);
				}
				if(identifier562 != null)
				{
					foreach (var j in identifier562)
					{
						if (j == null) continue;
						// Each ExtraData element costs its tag plus its nested size, which the
						// same token caches inside that element.
						size += identifier1021.GetTagSize(5) + identifier1021.GetMessageSize(j, sizeCacheId);
					}
				}
				if(identifier563 != null)
				{
					size += identifier1021.GetTagSize(8) + identifier1021.GetStringSize(identifier563);
				}
				if(identifier564 != null)
				{
					foreach (var j in identifier564)
					{
						if (j == null) continue;
						size += identifier1021.GetTagSize(9) + identifier1021.GetStringSize(j);
					}
				}
				if(identifier565 != null)
				{
					size += identifier1021.GetTagSize(10) + identifier1021.GetStringSize(identifier565);
				}
				if(identifier566 != null)
				{
					foreach (var j in identifier566)
					{
						if (j == null) continue;
						size += identifier1021.GetTagSize(11) + identifier1021.GetMessageSize(j, sizeCacheId);
					}
				}
				this.cachedSizeId = sizeCacheId;
				this.cachedSize = size;
				return size;
			}
			
			private string nu;
			public string identifier556
			{
				get { return nu; }
				set { nu = value; }
			}
			private string nv;
			public string identifier557
			{
				get { return nv; }
				set { nv = value; }
			}
			private string nw;
			public string identifier558
			{
				get { return nw; }
				set { nw = value; }
			}
			private string nx;
			public string identifier559
			{
				get { return nx; }
				set { nx = value; }
			}
			private string ny;
			public string identifier560
			{
				get { return ny; }
				set { ny = value; }
			}
			private string nz;
			public string identifier561
			{
				get { return nz; }
				set { nz = value; }
			}
			private List<identifier116> oa;
			public List<identifier116> identifier562
			{
				get { return oa; }
				set { oa = value; }
			}
			private string ob;
			public string identifier563
			{
				get { return ob; }
				set { ob = value; }
			}
			private List<string> oc;
			public List<string> identifier564
			{
				get { return oc; }
				set { oc = value; }
			}
			private string od;
			public string identifier565
			{
				get { return od; }
				set { od = value; }
			}
			/// <summary>
			/// Backing store for the repeated ClientInfo field; it stays null until assigned or
			/// until field 11 is read.
			/// </summary>
			private List<identifier116> oe;
			public List<identifier116> identifier566
			{
				get { return oe; }
				set { oe = value; }
			}
		}
	}
}
