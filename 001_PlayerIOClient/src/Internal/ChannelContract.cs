/*
 * Defines request and response messages for a set of channel calls, and the caller objects that
 * send them. Each caller copies its public fields into a fresh params or input message and hands
 * it, with a fixed number, to Channel.Call. The generic callers then pass the returned output
 * through an abstract Convert to build their result. The message classes write, read and size
 * themselves in protocol buffer form: a field holding its default (null, zero, false, or an empty
 * list) is left out, and unknown fields are skipped when reading. Sizes are cached per size-cache
 * object, so one id passed through a whole message tree lets nested sizes be reused.
 */
using System.Collections.Generic;

namespace PlayerIOClient.Internal {
public abstract partial class ChannelContract {
	#pragma warning disable 1591
	/// <summary>
	/// Sends AchievementId and ProgressDelta under number 280 and turns the output into T with the
	/// subclass's Convert. Call returns the converted value directly, while CallAsync reports it
	/// through callbacks. Set Channel and both fields before calling, because each call reads them
	/// when it builds the params message.
	/// </summary>
	public abstract class GetAchievementProgressCaller<T> {
		public ChannelContract Channel;
		/// <summary>
		/// Set by the first CallAsync and cleared by nothing in this class, so an instance accepts
		/// one asynchronous call and a second CallAsync throws. Call neither reads nor sets it.
		/// </summary>
		private bool inUse = false;
		private Callback<T> onSuccess;
		public string AchievementId;
		public int ProgressDelta;
		/// <summary>
		/// Subclasses map the raw output to the caller's result type. Both Call and the
		/// asynchronous success path run it.
		/// </summary>
		public abstract T Convert(GetAchievementProgressOutput output);
		public T Call() {
			// A new params message is built from the current field values on every call, so
			// changing AchievementId between calls changes what is sent.
			return Convert(Channel.Call<GetAchievementProgressParams, GetAchievementProgressOutput, PlayerIOError>(280, new GetAchievementProgressParams {
				AchievementId = this.AchievementId,
				ProgressDelta = this.ProgressDelta,
			}));
		}
		public void CallAsync(Callback<T> onSuccess, Callback<PlayerIOError> onError) {
			// The flag is tested and set before the request goes out, so a CallAsync made on this
			// instance from inside its own callback also throws.
			if (!inUse) {
				inUse = true;
				// Stored so that success can reach it later. onError goes straight to Channel.Call
				// and never passes through this class.
				this.onSuccess = onSuccess;
				Channel.Call<GetAchievementProgressParams, GetAchievementProgressOutput, PlayerIOError>(280, new GetAchievementProgressParams {
					AchievementId = this.AchievementId,
					ProgressDelta = this.ProgressDelta,
				}, this.success, onError);
			} else throw new System.Exception("Caller already in use");
		}
		/// <summary>
		/// Runs when Channel.Call reports success. The output is converted first and then handed to
		/// onSuccess if one was given, so Convert still runs when onSuccess is null.
		/// </summary>
		private void success(GetAchievementProgressOutput output) {
			T value = Convert(output);
			if (onSuccess != null) onSuccess(value);
		}
	}
	public partial class GetAchievementProgressOutput : ProtoObject {
		/// <summary>
		/// Adds one key byte for each present field, because field numbers 1 and 2 fit a
		/// single-byte key with any wire type. With Achievement set and CompletedNow false, the
		/// result is 1 + GetMessageSize(Achievement, sizeCacheId). The total is stored under
		/// sizeCacheId.
		/// </summary>
		public int CalculateSize(object sizeCacheId) {
			// Compares by reference, since both sides are typed object. A repeat with the same id
			// returns the stored number even if fields changed since. On a new instance the stored
			// id is null, so passing null returns the initial 0 without counting.
			if (cachedSizeId == sizeCacheId) return cachedSize;
			int num = 0;
			if (Achievement != null)
			{
				num += 1 + ProtoWriter.GetMessageSize(Achievement, sizeCacheId);
			}
			// Only true is counted; false is the default and takes no bytes.
			if (CompletedNow != false)
			{
				num += 1 + ProtoWriter.GetBoolSize(CompletedNow);
			}
			// Id and size are stored together so the next call with the same id returns at the
			// guard above.
			cachedSizeId = sizeCacheId;cachedSize = num;
			return num;
		}
	}
	/// <summary>
	/// Same pattern as the achievement caller above, but it sends AchievementId and Progress in an
	/// UpdateAchievementProgressInput under number 283.
	/// </summary>
	public abstract class UpdateAchievementProgressCaller<T> {
		public ChannelContract Channel;
		private bool inUse = false;
		private Callback<T> onSuccess;
		public string AchievementId;
		public int Progress;
		public abstract T Convert(UpdateAchievementProgressOutput output);
		public T Call() {
			return Convert(Channel.Call<UpdateAchievementProgressInput, UpdateAchievementProgressOutput, PlayerIOError>(283, new UpdateAchievementProgressInput {
				AchievementId = this.AchievementId,
				Progress = this.Progress,
			}));
		}
		/// <summary>
		/// Throws on a second use of the same instance, like the other asynchronous callers; the
		/// flag is set before the request is sent.
		/// </summary>
		public void CallAsync(Callback<T> onSuccess, Callback<PlayerIOError> onError) {
			if (!inUse) {
				inUse = true;
				this.onSuccess = onSuccess;
				Channel.Call<UpdateAchievementProgressInput, UpdateAchievementProgressOutput, PlayerIOError>(283, new UpdateAchievementProgressInput {
					AchievementId = this.AchievementId,
					Progress = this.Progress,
				}, this.success, onError);
			} else throw new System.Exception("Caller already in use");
		}
		/// <summary>
		/// Converts, then notifies onSuccess if present. Errors never reach here, because they go
		/// to the onError given to Channel.Call.
		/// </summary>
		private void success(UpdateAchievementProgressOutput output) {
			T value = Convert(output);
			if (onSuccess != null) onSuccess(value);
		}
	}
	/// <summary>
	/// Two-field message: AchievementId is field 1 as a length-delimited string and Progress is
	/// field 2 as a varint int32.
	/// </summary>
	public class UpdateAchievementProgressInput : ProtoObject {
		/// <summary>
		/// Identity of the last size-cache object seen by CalculateSize, paired with cachedSize
		/// below.
		/// </summary>
		private object cachedSizeId;
		private int cachedSize;
		private string _AchievementId;
		private int _Progress;
		public string AchievementId {
			get { return _AchievementId; }
			set { _AchievementId = value; }
		}
		public int Progress {
			get { return _Progress; }
			set { _Progress = value; }
		}
		/// <summary>
		/// Writes fields in number order and leaves out defaults. A null id writes nothing, and
		/// Progress 0 writes nothing, so a reader gets 0 back and cannot tell an explicit 0 from an
		/// unset value.
		/// </summary>
		public void Serialize(ProtoWriter writer, object sizeCacheId) {
			if (AchievementId != null)
			{
				writer.WriteTag(1, ProtoWireType.LengthDelimited);
				writer.WriteString(AchievementId);
			}
			if (Progress != 0)
			{
				writer.WriteTag(2, ProtoWireType.Varint);
				writer.WriteInt32(Progress);
			}
		}
		/// <summary>
		/// Reads headers until ReadHeader returns false and assigns each known field; a later copy
		/// of a field overwrites an earlier one. A known field number with another wire type
		/// throws, while unknown numbers are skipped so messages with extra fields still load.
		/// </summary>
		public void Deserialize(ProtoReader reader) {
			int fieldId;
			ProtoWireType wireType;
			while (reader.ReadHeader(out fieldId, out wireType))
			{
				switch (fieldId)
				{
					case 1:
						if (wireType == ProtoWireType.LengthDelimited) {
							AchievementId = reader.ReadString();
						} else {
							throw new InvalidProtocolBufferException.IncorrectWireTypeForField(1, "AchievementId"); }
						break;
					case 2:
						if (wireType == ProtoWireType.Varint) {
							Progress = reader.ReadInt32();
						} else {
							throw new InvalidProtocolBufferException.IncorrectWireTypeForField(2, "Progress"); }
						break;
					default:
						// Skipping consumes the unknown field's bytes so the next header is read
						// from the right place.
						reader.Skip(fieldId, wireType);
						break;
				}
			}
		}
		/// <summary>
		/// Mirrors Serialize field for field. With AchievementId set and Progress 0, only 1 +
		/// GetStringSize(AchievementId) is counted. Keep the two methods in step, since both
		/// describe the same bytes.
		/// </summary>
		public int CalculateSize(object sizeCacheId) {
			if (cachedSizeId == sizeCacheId) return cachedSize;
			int num = 0;
			if (AchievementId != null)
			{
				num += 1 + ProtoWriter.GetStringSize(AchievementId);
			}
			if (Progress != 0)
			{
				num += 1 + ProtoWriter.GetInt32Size(Progress);
			}
			cachedSizeId = sizeCacheId;cachedSize = num;
			return num;
		}
	}
	/// <summary>
	/// Output of number 283: a nested ChannelAchievement as field 1 and a CompletedNow flag as
	/// field 2.
	/// </summary>
	public class UpdateAchievementProgressOutput : ProtoObject {
		private object cachedSizeId;
		private int cachedSize;
		private ChannelContract.ChannelAchievement _Achievement;
		private bool _CompletedNow;
		public ChannelContract.ChannelAchievement Achievement {
			get { return _Achievement; }
			set { _Achievement = value; }
		}
		public bool CompletedNow {
			get { return _CompletedNow; }
			set { _CompletedNow = value; }
		}
		public void Serialize(ProtoWriter writer, object sizeCacheId) {
			if (Achievement != null)
			{
				writer.WriteTag(1, ProtoWireType.LengthDelimited);
				// Passes sizeCacheId down so that size lookups for the nested achievement use the
				// same cache id as the outer message.
				writer.WriteMessage(Achievement, sizeCacheId);
			}
			if (CompletedNow != false)
			{
				writer.WriteTag(2, ProtoWireType.Varint);
				writer.WriteBool(CompletedNow);
			}
		}
		public void Deserialize(ProtoReader reader) {
			int fieldId;
			ProtoWireType wireType;
			while (reader.ReadHeader(out fieldId, out wireType))
			{
				switch (fieldId)
				{
					case 1:
						if (wireType == ProtoWireType.LengthDelimited) {
							// A fresh ChannelAchievement is filled each time, so a repeated field
							// 1 replaces the earlier achievement instead of adding to it.
							Achievement = reader.ReadMessage<ChannelAchievement>(new ChannelAchievement());
						} else {
							throw new InvalidProtocolBufferException.IncorrectWireTypeForField(1, "Achievement"); }
						break;
					case 2:
						if (wireType == ProtoWireType.Varint) {
							// Read as a varint; the wire-type check above rejects any other
							// encoding for field 2.
							CompletedNow = reader.ReadBool();
						} else {
							throw new InvalidProtocolBufferException.IncorrectWireTypeForField(2, "CompletedNow"); }
						break;
					default:
						reader.Skip(fieldId, wireType);
						break;
				}
			}
		}
		/// <summary>
		/// Counts the same fields Serialize writes: one key byte plus the nested message size when
		/// Achievement is set, and one key byte plus the bool size when CompletedNow is true.
		/// </summary>
		public int CalculateSize(object sizeCacheId) {
			if (cachedSizeId == sizeCacheId) return cachedSize;
			int num = 0;
			if (Achievement != null)
			{
				num += 1 + ProtoWriter.GetMessageSize(Achievement, sizeCacheId);
			}
			if (CompletedNow != false)
			{
				num += 1 + ProtoWriter.GetBoolSize(CompletedNow);
			}
			cachedSizeId = sizeCacheId;cachedSize = num;
			return num;
		}
	}
	/// <summary>
	/// Sends only AchievementId under number 286; otherwise it works like the callers above,
	/// including the single-use CallAsync.
	/// </summary>
	public abstract class CompleteAchievementProgressCaller<T> {
		public ChannelContract Channel;
		private bool inUse = false;
		private Callback<T> onSuccess;
		public string AchievementId;
		public abstract T Convert(CompleteAchievementProgressOutput output);
		public T Call() {
			return Convert(Channel.Call<CompleteAchievementProgressInput, CompleteAchievementProgressOutput, PlayerIOError>(286, new CompleteAchievementProgressInput {
				AchievementId = this.AchievementId,
			}));
		}
		public void CallAsync(Callback<T> onSuccess, Callback<PlayerIOError> onError) {
			if (!inUse) {
				inUse = true;
				this.onSuccess = onSuccess;
				Channel.Call<CompleteAchievementProgressInput, CompleteAchievementProgressOutput, PlayerIOError>(286, new CompleteAchievementProgressInput {
					AchievementId = this.AchievementId,
				}, this.success, onError);
			} else throw new System.Exception("Caller already in use");
		}
		private void success(CompleteAchievementProgressOutput output) {
			T value = Convert(output);
			if (onSuccess != null) onSuccess(value);
		}
	}
	/// <summary>
	/// Single-field message: a null AchievementId serializes to zero bytes and a CalculateSize of
	/// 0.
	/// </summary>
	public class CompleteAchievementProgressInput : ProtoObject {
		private object cachedSizeId;
		private int cachedSize;
		private string _AchievementId;
		public string AchievementId {
			get { return _AchievementId; }
			set { _AchievementId = value; }
		}
		public void Serialize(ProtoWriter writer, object sizeCacheId) {
			if (AchievementId != null)
			{
				writer.WriteTag(1, ProtoWireType.LengthDelimited);
				writer.WriteString(AchievementId);
			}
		}
		/// <summary>
		/// Fills AchievementId from field 1 and skips every other field. A wrong wire type on field
		/// 1 throws.
		/// </summary>
		public void Deserialize(ProtoReader reader) {
			int fieldId;
			ProtoWireType wireType;
			while (reader.ReadHeader(out fieldId, out wireType))
			{
				switch (fieldId)
				{
					case 1:
						if (wireType == ProtoWireType.LengthDelimited) {
							AchievementId = reader.ReadString();
						} else {
							throw new InvalidProtocolBufferException.IncorrectWireTypeForField(1, "AchievementId"); }
						break;
					default:
						reader.Skip(fieldId, wireType);
						break;
				}
			}
		}
		public int CalculateSize(object sizeCacheId) {
			if (cachedSizeId == sizeCacheId) return cachedSize;
			int num = 0;
			if (AchievementId != null)
			{
				num += 1 + ProtoWriter.GetStringSize(AchievementId);
			}
			cachedSizeId = sizeCacheId;cachedSize = num;
			return num;
		}
	}
	/// <summary>
	/// Output of number 286, with the same shape and encoding as UpdateAchievementProgressOutput:
	/// the achievement is field 1 and CompletedNow is field 2.
	/// </summary>
	public class CompleteAchievementProgressOutput : ProtoObject {
		private object cachedSizeId;
		private int cachedSize;
		private ChannelContract.ChannelAchievement _Achievement;
		private bool _CompletedNow;
		public ChannelContract.ChannelAchievement Achievement {
			get { return _Achievement; }
			set { _Achievement = value; }
		}
		public bool CompletedNow {
			get { return _CompletedNow; }
			set { _CompletedNow = value; }
		}
		public void Serialize(ProtoWriter writer, object sizeCacheId) {
			if (Achievement != null)
			{
				writer.WriteTag(1, ProtoWireType.LengthDelimited);
				writer.WriteMessage(Achievement, sizeCacheId);
			}
			// Written only when true, so reading a message without field 2 leaves CompletedNow
			// false.
			if (CompletedNow != false)
			{
				writer.WriteTag(2, ProtoWireType.Varint);
				writer.WriteBool(CompletedNow);
			}
		}
		public void Deserialize(ProtoReader reader) {
			int fieldId;
			ProtoWireType wireType;
			while (reader.ReadHeader(out fieldId, out wireType))
			{
				switch (fieldId)
				{
					case 1:
						if (wireType == ProtoWireType.LengthDelimited) {
							// Each field-1 entry produces a new object, so only the last one
							// remains.
							Achievement = reader.ReadMessage<ChannelAchievement>(new ChannelAchievement());
						} else {
							throw new InvalidProtocolBufferException.IncorrectWireTypeForField(1, "Achievement"); }
						break;
					case 2:
						if (wireType == ProtoWireType.Varint) {
							CompletedNow = reader.ReadBool();
						} else {
							throw new InvalidProtocolBufferException.IncorrectWireTypeForField(2, "CompletedNow"); }
						break;
					default:
						reader.Skip(fieldId, wireType);
						break;
				}
			}
		}
		/// <summary>
		/// Counts each present field with one key byte plus its payload size, then caches the total
		/// under sizeCacheId.
		/// </summary>
		public int CalculateSize(object sizeCacheId) {
			if (cachedSizeId == sizeCacheId) return cachedSize;
			int num = 0;
			if (Achievement != null)
			{
				num += 1 + ProtoWriter.GetMessageSize(Achievement, sizeCacheId);
			}
			if (CompletedNow != false)
			{
				num += 1 + ProtoWriter.GetBoolSize(CompletedNow);
			}
			cachedSizeId = sizeCacheId;cachedSize = num;
			return num;
		}
	}
	/// <summary>
	/// Carries no fields: Serialize writes nothing, CalculateSize gives 0, and Deserialize reads
	/// and discards whatever fields arrive.
	/// </summary>
	public class LoadMyStateParams : ProtoObject {
		private object cachedSizeId;
		private int cachedSize;
		public void Serialize(ProtoWriter writer, object sizeCacheId) {
		}
		public void Deserialize(ProtoReader reader) {
			int fieldId;
			ProtoWireType wireType;
			while (reader.ReadHeader(out fieldId, out wireType))
			{
				// Every field is skipped, so a non-empty stream is consumed without error and
				// leaves nothing set.
				reader.Skip(fieldId, wireType);
			}
		}
		public int CalculateSize(object sizeCacheId) {
			if (cachedSizeId == sizeCacheId) return cachedSize;
			int num = 0;
			cachedSizeId = sizeCacheId;cachedSize = num;
			return num;
		}
	}
	/// <summary>
	/// Holds one CompleteChannelState as field 1. A null State is omitted when writing and stays
	/// null after reading a stream with no field 1.
	/// </summary>
	public class LoadMyStateOutput : ProtoObject {
		private object cachedSizeId;
		private int cachedSize;
		private ChannelContract.CompleteChannelState _State;
		public ChannelContract.CompleteChannelState State {
			get { return _State; }
			set { _State = value; }
		}
		public void Serialize(ProtoWriter writer, object sizeCacheId) {
			if (State != null)
			{
				writer.WriteTag(1, ProtoWireType.LengthDelimited);
				writer.WriteMessage(State, sizeCacheId);
			}
		}
		public void Deserialize(ProtoReader reader) {
			int fieldId;
			ProtoWireType wireType;
			while (reader.ReadHeader(out fieldId, out wireType))
			{
				switch (fieldId)
				{
					case 1:
						if (wireType == ProtoWireType.LengthDelimited) {
							// A new CompleteChannelState is read into each time, so a repeated
							// field 1 replaces the earlier state.
							State = reader.ReadMessage<CompleteChannelState>(new CompleteChannelState());
						} else {
							throw new InvalidProtocolBufferException.IncorrectWireTypeForField(1, "State"); }
						break;
					default:
						reader.Skip(fieldId, wireType);
						break;
				}
			}
		}
		/// <summary>
		/// Zero when State is null; otherwise one key byte plus the nested size computed under the
		/// same cache id.
		/// </summary>
		public int CalculateSize(object sizeCacheId) {
			if (cachedSizeId == sizeCacheId) return cachedSize;
			int num = 0;
			if (State != null)
			{
				num += 1 + ProtoWriter.GetMessageSize(State, sizeCacheId);
			}
			cachedSizeId = sizeCacheId;cachedSize = num;
			return num;
		}
	}
	/// <summary>
	/// Sends an empty params message under number 301 and returns Convert of the state output.
	/// There are no request fields, so only Channel needs setting.
	/// </summary>
	public abstract class LoadMyStateCaller<T> {
		public ChannelContract Channel;
		private bool inUse = false;
		private Callback<T> onSuccess;
		public abstract T Convert(LoadMyStateOutput output);
		public T Call() {
			return Convert(Channel.Call<LoadMyStateParams, LoadMyStateOutput, PlayerIOError>(301, new LoadMyStateParams {
			}));
		}
		public void CallAsync(Callback<T> onSuccess, Callback<PlayerIOError> onError) {
			if (!inUse) {
				inUse = true;
				this.onSuccess = onSuccess;
				Channel.Call<LoadMyStateParams, LoadMyStateOutput, PlayerIOError>(301, new LoadMyStateParams {
				}, this.success, onError);
			} else throw new System.Exception("Caller already in use");
		}
		/// <summary>
		/// Converts the loaded state output and then calls onSuccess if it is not null.
		/// </summary>
		private void success(LoadMyStateOutput output) {
			T value = Convert(output);
			if (onSuccess != null) onSuccess(value);
		}
	}
	/// <summary>
	/// Request holding a repeated string field: each segment is a separate field-1 entry.
	/// </summary>
	public class LoadStateParams : ProtoObject {
		private object cachedSizeId;
		private int cachedSize;
		private List<string> _Segments;
		public List<string> Segments {
			get { return _Segments; }
			set { _Segments = value; }
		}
		public void Serialize(ProtoWriter writer, object sizeCacheId) {
			// Each non-null string becomes its own field-1 entry and nulls are dropped. For
			// Segments ["a", null, "b"], two entries are written and reading them back gives ["a",
			// "b"]. A null or empty list writes nothing.
			if (Segments != null && Segments.Count > 0)
			{
				foreach (var item in Segments)
				{
					if (item != null)
					{
						writer.WriteTag(1, ProtoWireType.LengthDelimited);
						writer.WriteString(item);
					}
				}
			}
		}
		public void Deserialize(ProtoReader reader) {
			int fieldId;
			ProtoWireType wireType;
			while (reader.ReadHeader(out fieldId, out wireType))
			{
				switch (fieldId)
				{
					case 1:
						if (wireType == ProtoWireType.LengthDelimited) {
							// The list is created only on the first entry, so a stream with no
							// field 1 leaves Segments null rather than empty. If Segments already
							// holds items, the entries read are appended after them.
							if (Segments == null) Segments = new List<string>();
							Segments.Add(reader.ReadString());
						} else {
							throw new InvalidProtocolBufferException.IncorrectWireTypeForField(1, "Segments"); }
						break;
					default:
						reader.Skip(fieldId, wireType);
						break;
				}
			}
		}
		/// <summary>
		/// Counts one key byte plus the string size for each non-null item and skips nulls, exactly
		/// as Serialize does. An empty list gives 0.
		/// </summary>
		public int CalculateSize(object sizeCacheId) {
			if (cachedSizeId == sizeCacheId) return cachedSize;
			int num = 0;
			if (Segments != null && Segments.Count > 0)
			{
				foreach (var item in Segments)
				{
					if (item != null)
					{
						num += 1 + ProtoWriter.GetStringSize(item);
					}
				}
			}
			cachedSizeId = sizeCacheId;cachedSize = num;
			return num;
		}
	}
	/// <summary>
	/// Same shape as LoadMyStateOutput: one CompleteChannelState as field 1, omitted when null.
	/// </summary>
	public class LoadStateOutput : ProtoObject {
		private object cachedSizeId;
		private int cachedSize;
		private ChannelContract.CompleteChannelState _State;
		public ChannelContract.CompleteChannelState State {
			get { return _State; }
			set { _State = value; }
		}
		public void Serialize(ProtoWriter writer, object sizeCacheId) {
			if (State != null)
			{
				writer.WriteTag(1, ProtoWireType.LengthDelimited);
				writer.WriteMessage(State, sizeCacheId);
			}
		}
		public void Deserialize(ProtoReader reader) {
			int fieldId;
			ProtoWireType wireType;
			while (reader.ReadHeader(out fieldId, out wireType))
			{
				switch (fieldId)
				{
					case 1:
						if (wireType == ProtoWireType.LengthDelimited) {
							State = reader.ReadMessage<CompleteChannelState>(new CompleteChannelState());
						} else {
							throw new InvalidProtocolBufferException.IncorrectWireTypeForField(1, "State"); }
						break;
					default:
						reader.Skip(fieldId, wireType);
						break;
				}
			}
		}
		public int CalculateSize(object sizeCacheId) {
			if (cachedSizeId == sizeCacheId) return cachedSize;
			int num = 0;
			if (State != null)
			{
				num += 1 + ProtoWriter.GetMessageSize(State, sizeCacheId);
			}
			cachedSizeId = sizeCacheId;cachedSize = num;
			return num;
		}
	}
	/// <summary>
	/// Sends its Segments list under number 304 and converts the state output. The list reference
	/// is placed into the params message as is, so the params object and this caller share one
	/// list.
	/// </summary>
	public abstract class LoadStateCaller<T> {
		public ChannelContract Channel;
		private bool inUse = false;
		private Callback<T> onSuccess;
		public List<string> Segments;
		public abstract T Convert(LoadStateOutput output);
		public T Call() {
			return Convert(Channel.Call<LoadStateParams, LoadStateOutput, PlayerIOError>(304, new LoadStateParams {
				Segments = this.Segments,
			}));
		}
		/// <summary>
		/// Single-use like the other callers: the first call sets inUse and any later call on this
		/// instance throws.
		/// </summary>
		public void CallAsync(Callback<T> onSuccess, Callback<PlayerIOError> onError) {
			if (!inUse) {
				inUse = true;
				this.onSuccess = onSuccess;
				Channel.Call<LoadStateParams, LoadStateOutput, PlayerIOError>(304, new LoadStateParams {
					Segments = this.Segments,
				}, this.success, onError);
			} else throw new System.Exception("Caller already in use");
		}
		private void success(LoadStateOutput output) {
			T value = Convert(output);
			if (onSuccess != null) onSuccess(value);
		}
	}
	/// <summary>
	/// Request with two string fields: InvitingUserId is field 1 and InvitationChannel is field 2.
	/// Either one is left out when null.
	/// </summary>
	public class PerforminvitationactionParams : ProtoObject {
		private object cachedSizeId;
		private int cachedSize;
		private string _InvitingUserId;
		private string _InvitationChannel;
		public string InvitingUserId {
			get { return _InvitingUserId; }
			set { _InvitingUserId = value; }
		}
		public string InvitationChannel {
			get { return _InvitationChannel; }
			set { _InvitationChannel = value; }
		}
		public void Serialize(ProtoWriter writer, object sizeCacheId) {
			if (InvitingUserId != null)
			{
				writer.WriteTag(1, ProtoWireType.LengthDelimited);
				writer.WriteString(InvitingUserId);
			}
			if (InvitationChannel != null)
			{
				writer.WriteTag(2, ProtoWireType.LengthDelimited);
				writer.WriteString(InvitationChannel);
			}
		}
		public void Deserialize(ProtoReader reader) {
			int fieldId;
			ProtoWireType wireType;
			while (reader.ReadHeader(out fieldId, out wireType))
			{
				switch (fieldId)
				{
					case 1:
						if (wireType == ProtoWireType.LengthDelimited) {
							InvitingUserId = reader.ReadString();
						} else {
							throw new InvalidProtocolBufferException.IncorrectWireTypeForField(1, "InvitingUserId"); }
						break;
					case 2:
						if (wireType == ProtoWireType.LengthDelimited) {
							InvitationChannel = reader.ReadString();
						} else {
							throw new InvalidProtocolBufferException.IncorrectWireTypeForField(2, "InvitationChannel"); }
						break;
					default:
						reader.Skip(fieldId, wireType);
						break;
				}
			}
		}
		/// <summary>
		/// Sums one key byte plus the string size for each non-null field. With both null the size
		/// is 0, matching an empty Serialize.
		/// </summary>
		public int CalculateSize(object sizeCacheId) {
			if (cachedSizeId == sizeCacheId) return cachedSize;
			int num = 0;
			if (InvitingUserId != null)
			{
				num += 1 + ProtoWriter.GetStringSize(InvitingUserId);
			}
			if (InvitationChannel != null)
			{
				num += 1 + ProtoWriter.GetStringSize(InvitationChannel);
			}
			cachedSizeId = sizeCacheId;cachedSize = num;
			return num;
		}
	}
	/// <summary>
	/// Empty output: nothing is written, nothing is kept on reading, and the size is 0.
	/// </summary>
	public class PerforminvitationactionOutput : ProtoObject {
		private object cachedSizeId;
		private int cachedSize;
		public void Serialize(ProtoWriter writer, object sizeCacheId) {
		}
		public void Deserialize(ProtoReader reader) {
			int fieldId;
			ProtoWireType wireType;
			while (reader.ReadHeader(out fieldId, out wireType))
			{
				reader.Skip(fieldId, wireType);
			}
		}
		public int CalculateSize(object sizeCacheId) {
			if (cachedSizeId == sizeCacheId) return cachedSize;
			int num = 0;
			cachedSizeId = sizeCacheId;cachedSize = num;
			return num;
		}
	}
	/// <summary>
	/// Non-generic caller: sends InvitingUserId and InvitationChannel under number 307 and discards
	/// the output, so Call returns nothing and the success callback takes no arguments.
	/// </summary>
	public class PerforminvitationactionCaller {
		public ChannelContract Channel;
		private bool inUse = false;
		private Callback onSuccess;
		public string InvitingUserId;
		public string InvitationChannel;
		public void Call() {
			Channel.Call<PerforminvitationactionParams, PerforminvitationactionOutput, PlayerIOError>(307, new PerforminvitationactionParams {
				InvitingUserId = this.InvitingUserId,
				InvitationChannel = this.InvitationChannel,
			});
		}
		/// <summary>
		/// Same single-use rule as the generic callers; onError is handed to Channel.Call
		/// unchanged.
		/// </summary>
		public void CallAsync(Callback onSuccess, Callback<PlayerIOError> onError) {
			if (!inUse) {
				inUse = true;
				this.onSuccess = onSuccess;
				Channel.Call<PerforminvitationactionParams, PerforminvitationactionOutput, PlayerIOError>(307, new PerforminvitationactionParams {
					InvitingUserId = this.InvitingUserId,
					InvitationChannel = this.InvitationChannel,
				}, this.success, onError);
			} else throw new System.Exception("Caller already in use");
		}
		/// <summary>
		/// The output carries no fields and is ignored; reaching this method only signals that the
		/// call succeeded.
		/// </summary>
		private void success(PerforminvitationactionOutput output) {
			if (onSuccess != null) onSuccess();
		}
	}
	/// <summary>
	/// Request holding repeated PublicChannelEvent messages as field 1, with each event written as
	/// its own entry.
	/// </summary>
	public class InformabouteventParams : ProtoObject {
		private object cachedSizeId;
		private int cachedSize;
		private List<ChannelContract.PublicChannelEvent> _Events;
		public List<ChannelContract.PublicChannelEvent> Events {
			get { return _Events; }
			set { _Events = value; }
		}
		public void Serialize(ProtoWriter writer, object sizeCacheId) {
			if (Events != null && Events.Count > 0)
			{
				foreach (var item in Events)
				{
					// Null items are skipped, so a list of [e1, null, e2] sends two events.
					if (item != null)
					{
						writer.WriteTag(1, ProtoWireType.LengthDelimited);
						writer.WriteMessage(item, sizeCacheId);
					}
				}
			}
		}
		public void Deserialize(ProtoReader reader) {
			int fieldId;
			ProtoWireType wireType;
			while (reader.ReadHeader(out fieldId, out wireType))
			{
				switch (fieldId)
				{
					case 1:
						if (wireType == ProtoWireType.LengthDelimited) {
							// The list is created on first use, so reading a message without
							// events leaves Events null.
							if (Events == null) Events = new List<PublicChannelEvent>();
							Events.Add(reader.ReadMessage<PublicChannelEvent>(new PublicChannelEvent()));
						} else {
							throw new InvalidProtocolBufferException.IncorrectWireTypeForField(1, "Events"); }
						break;
					default:
						reader.Skip(fieldId, wireType);
						break;
				}
			}
		}
		/// <summary>
		/// Sums one key byte plus the nested size for each non-null event, passing the same cache
		/// id to every nested size lookup.
		/// </summary>
		public int CalculateSize(object sizeCacheId) {
			if (cachedSizeId == sizeCacheId) return cachedSize;
			int num = 0;
			if (Events != null && Events.Count > 0)
			{
				foreach (var item in Events)
				{
					if (item != null)
					{
						num += 1 + ProtoWriter.GetMessageSize(item, sizeCacheId);
					}
				}
			}
			cachedSizeId = sizeCacheId;cachedSize = num;
			return num;
		}
	}
	/// <summary>
	/// No fields: every incoming field is skipped and the size is 0.
	/// </summary>
	public class InformabouteventOutput : ProtoObject {
		private object cachedSizeId;
		private int cachedSize;
		public void Serialize(ProtoWriter writer, object sizeCacheId) {
		}
		public void Deserialize(ProtoReader reader) {
			int fieldId;
			ProtoWireType wireType;
			while (reader.ReadHeader(out fieldId, out wireType))
			{
				reader.Skip(fieldId, wireType);
			}
		}
		public int CalculateSize(object sizeCacheId) {
			if (cachedSizeId == sizeCacheId) return cachedSize;
			int num = 0;
			cachedSizeId = sizeCacheId;cachedSize = num;
			return num;
		}
	}
	/// <summary>
	/// Sends the Events list under number 311 and ignores the empty output. It works like the
	/// invitation caller, with a parameterless success callback and single-use CallAsync.
	/// </summary>
	public class InformabouteventCaller {
		public ChannelContract Channel;
		private bool inUse = false;
		private Callback onSuccess;
		public List<ChannelContract.PublicChannelEvent> Events;
		public void Call() {
			Channel.Call<InformabouteventParams, InformabouteventOutput, PlayerIOError>(311, new InformabouteventParams {
				Events = this.Events,
			});
		}
		public void CallAsync(Callback onSuccess, Callback<PlayerIOError> onError) {
			if (!inUse) {
				inUse = true;
				this.onSuccess = onSuccess;
				Channel.Call<InformabouteventParams, InformabouteventOutput, PlayerIOError>(311, new InformabouteventParams {
					Events = this.Events,
				}, this.success, onError);
			} else throw new System.Exception("Caller already in use");
		}
		/// <summary>
		/// The callback gets no data; the output has no fields to pass on.
		/// </summary>
		private void success(InformabouteventOutput output) {
			if (onSuccess != null) onSuccess();
		}
	}
	/// <summary>
	/// One event: EventType is field 1 as a string and Value is field 2 as an int32. A Value of 0
	/// is not written, so an event read back reports 0 both when 0 was sent and when the field was
	/// absent.
	/// </summary>
	public class PublicChannelEvent : ProtoObject {
		private object cachedSizeId;
		private int cachedSize;
		private string _EventType;
		private int _Value;
		public string EventType {
			get { return _EventType; }
			set { _EventType = value; }
		}
		public int Value {
			get { return _Value; }
			set { _Value = value; }
		}
		public void Serialize(ProtoWriter writer, object sizeCacheId) {
			if (EventType != null)
			{
				writer.WriteTag(1, ProtoWireType.LengthDelimited);
				writer.WriteString(EventType);
			}
			if (Value != 0)
			{
				writer.WriteTag(2, ProtoWireType.Varint);
				writer.WriteInt32(Value);
			}
		}
		/// <summary>
		/// Assigns EventType and Value from fields 1 and 2, throws on a wrong wire type for either,
		/// and skips any other field number.
		/// </summary>
		public void Deserialize(ProtoReader reader) {
			int fieldId;
			ProtoWireType wireType;
			while (reader.ReadHeader(out fieldId, out wireType))
			{
				switch (fieldId)
				{
					case 1:
						if (wireType == ProtoWireType.LengthDelimited) {
							EventType = reader.ReadString();
						} else {
							throw new InvalidProtocolBufferException.IncorrectWireTypeForField(1, "EventType"); }
						break;
					case 2:
						if (wireType == ProtoWireType.Varint) {
							Value = reader.ReadInt32();
						} else {
							throw new InvalidProtocolBufferException.IncorrectWireTypeForField(2, "Value"); }
						break;
					default:
						reader.Skip(fieldId, wireType);
						break;
				}
			}
		}
		/// <summary>
		/// With EventType set and Value 0, only 1 + GetStringSize(EventType) is counted; a nonzero
		/// Value adds 1 + GetInt32Size(Value).
		/// </summary>
		public int CalculateSize(object sizeCacheId) {
			if (cachedSizeId == sizeCacheId) return cachedSize;
			int num = 0;
			if (EventType != null)
			{
				num += 1 + ProtoWriter.GetStringSize(EventType);
			}
			if (Value != 0)
			{
				num += 1 + ProtoWriter.GetInt32Size(Value);
			}
			cachedSizeId = sizeCacheId;cachedSize = num;
			return num;
		}
	}
	public partial class ChannelKeyValue : ProtoObject {
		/// <summary>
		/// Size-cache id and cached size, used in the same way as in the other message classes.
		/// </summary>
		private object cachedSizeId;
		private int cachedSize;
		private string _Key;
		private int _Value;
		/// <summary>
		/// Plain get and set over _Key with no checks, so null is accepted.
		/// </summary>
		public string Key {
			get { return _Key; }
			set { _Key = value; }
		}
	}
	#pragma warning restore 1591
}
}
