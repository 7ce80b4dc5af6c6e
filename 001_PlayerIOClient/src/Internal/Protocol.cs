/*
 * Defines request and reply messages for saving, deleting and querying stored objects, plus caller
 * classes that send them. Each message writes itself as tagged fields through MessageWriter and
 * reads them back through MessageReader. A caller copies its public fields into an Args message
 * and hands it to Protocol.Call with a fixed request number, then turns the Output message into
 * its result through Convert. Serialize and CalculateSize test the same conditions in the same
 * order, so they count exactly the same fields and skip the same null list entries. Deserialize
 * loops over headers until the reader reports none left, appending to repeated fields and skipping
 * field numbers it does not know.
 */
using System;
using System.Collections.Generic;

namespace PlayerIOClient.Internal
{
	
	public abstract partial class Protocol
	{
		public partial class SaveObjectChangesArgs : Message
		{
			/// <summary>
			/// The enum's default value counts as unset: Serialize and CalculateSize omit field 1
			/// for it, and reading a message without field 1 leaves it at default.
			/// </summary>
			public LockType LockType {
				get { return this.hi; }
				set { this.hi = value; }
			}
			
			/// <summary>
			/// Repeated field 2: each non-null changeset becomes its own tagged entry, so a list of
			/// three with one null writes two entries.
			/// </summary>
			public List<BigDBChangeset> Changesets {
				get { return this.hj; }
				set { this.hj = value; }
			}
			
			/// <summary>
			/// Field 3 is written only when true; false goes out as an absent field, and
			/// Deserialize also leaves an absent field as false, so the round trip agrees.
			/// </summary>
			public bool CreateIfMissing {
				get { return this.hk; }
				set { this.hk = value; }
			}
			
			/// <summary>
			/// Emits fields in number order, each as a tag carrying the field number and wire type
			/// followed by the value; sizeCacheId is passed through to the nested changesets, the
			/// same id CalculateSize used for them.
			/// </summary>
			public void Serialize (MessageWriter writer, object sizeCacheId)
			{
				if (this.LockType != default(LockType)) {
					writer.WriteTag (1, Base128Type.Varint);
					// The enum is cast to int and sent as a varint.
					writer.WriteInt32 ((int)this.LockType);
				}
				if (this.Changesets != null && this.Changesets.Count > 0) {
					foreach (BigDBChangeset val in this.Changesets) {
						if (val != null) {
							writer.WriteTag (2, Base128Type.LengthDelimited);
							writer.WriteMessage (val, sizeCacheId);
						}
					}
				}
				if (this.CreateIfMissing != default(bool)) {
					writer.WriteTag (3, Base128Type.Varint);
					writer.WriteBool (this.CreateIfMissing);
				}
			}
			
			/// <summary>
			/// Reads header after header until ReadHeader returns false. A known field number with
			/// the wrong wire type throws InvalidDeserializationException naming that field, while
			/// unknown numbers are skipped so extra fields do not stop parsing.
			/// </summary>
			public void Deserialize (MessageReader reader)
			{
				int fieldNumber;
				Base128Type wireType;
				while (reader.ReadHeader (out fieldNumber, out wireType)) {
					switch (fieldNumber) {
					case 1:
						if (wireType == Base128Type.Varint) {
							// Any int is cast to the enum without a range check, so a number with
							// no named member still comes through as a LockType value.
							this.LockType = (LockType)reader.ReadInt32 ();
						} else {
							throw new MessageException.InvalidDeserializationException (1, "LockType");
						}
						break;
					case 2:
						if (wireType == Base128Type.LengthDelimited) {
							// Entries are appended, so the list is created on the first field 2,
							// and reading into an object that already held changesets keeps the
							// old ones in front of the new.
							if (this.Changesets == null) {
								this.Changesets = new List<BigDBChangeset> ();
							}
							// Each entry is decoded into a fresh BigDBChangeset, which reads its
							// own nested fields.
							this.Changesets.Add (reader.ReadMessage<BigDBChangeset> (new BigDBChangeset ()));
						} else {
							throw new MessageException.InvalidDeserializationException (2, "Changesets");
						}
						break;
					case 3:
						if (wireType == Base128Type.Varint) {
							this.CreateIfMissing = reader.ReadBool ();
						} else {
							throw new MessageException.InvalidDeserializationException (3, "CreateIfMissing");
						}
						break;
					default:
						reader.Skip (fieldNumber, wireType);
						break;
					}
				}
			}
			
			/// <summary>
			/// Returns the cached total when called again with the very same sizeCacheId object,
			/// since == on object compares references; otherwise it sums tag size plus value size
			/// for each field Serialize would write and stores the total under that id. Changing a
			/// field and asking again with the same id returns the earlier total, so edits need a
			/// new id to be counted.
			/// </summary>
			public int CalculateSize (object sizeCacheId)
			{
				if (this.cachedSizeId == sizeCacheId) {
					return this.cachedSize;
				}
				int num = 0;
				if (this.LockType != default(LockType)) {
					num += SizeCalculator.GetTagSize (1) + SizeCalculator.GetInt32Size ((int)this.LockType);
				}
				if (this.Changesets != null && this.Changesets.Count > 0) {
					foreach (BigDBChangeset val in this.Changesets) {
						if (val != null) {
							// Nested sizes are computed with the same id, so each changeset caches
							// its own total under it as well.
							num += SizeCalculator.GetTagSize (2) + SizeCalculator.GetMessageSize (val, sizeCacheId);
						}
					}
				}
				if (this.CreateIfMissing != default(bool)) {
					num += SizeCalculator.GetTagSize (3) + SizeCalculator.GetBoolSize (this.CreateIfMissing);
				}
				// The id and total are stored only after the whole sum, so an exception partway
				// leaves the previous pair in place.
				this.cachedSizeId = sizeCacheId;
				this.cachedSize = num;
				return num;
			}
		}
		
		/// <summary>
		/// One object's change: table and key, an optional version condition, the property changes,
		/// and whether they replace the whole object. Strings are written whenever non-null, so an
		/// empty string is still sent while null is omitted.
		/// </summary>
		public class BigDBChangeset : Message
		{
			string hl;
			
			public string Table {
				get { return this.hl; }
				set { this.hl = value; }
			}
			
			string hm;
			
			public string Key {
				get { return this.hm; }
				set { this.hm = value; }
			}
			
			string hn;
			
			public string OnlyIfVersion {
				get { return this.hn; }
				set { this.hn = value; }
			}
			
			List<ObjectProperty> ho;
			
			public List<ObjectProperty> Changes {
				get { return this.ho; }
				set { this.ho = value; }
			}
			
			bool hp;
			
			public bool FullOverwrite {
				get { return this.hp; }
				set { this.hp = value; }
			}
			
			/// <summary>
			/// Fields 1 to 3 are length-delimited strings, field 4 repeats once per non-null
			/// ObjectProperty, and field 5 is a varint written only when true.
			/// </summary>
			public void Serialize (MessageWriter writer, object sizeCacheId)
			{
				if (this.Table != null) {
					writer.WriteTag (1, Base128Type.LengthDelimited);
					writer.WriteString (this.Table);
				}
				if (this.Key != null) {
					writer.WriteTag (2, Base128Type.LengthDelimited);
					writer.WriteString (this.Key);
				}
				// Leaving OnlyIfVersion null sends no field 3 at all.
				if (this.OnlyIfVersion != null) {
					writer.WriteTag (3, Base128Type.LengthDelimited);
					writer.WriteString (this.OnlyIfVersion);
				}
				if (this.Changes != null && this.Changes.Count > 0) {
					foreach (ObjectProperty val in this.Changes) {
						if (val != null) {
							writer.WriteTag (4, Base128Type.LengthDelimited);
							writer.WriteMessage (val, sizeCacheId);
						}
					}
				}
				if (this.FullOverwrite != default(bool)) {
					writer.WriteTag (5, Base128Type.Varint);
					writer.WriteBool (this.FullOverwrite);
				}
			}
			
			/// <summary>
			/// Same reading scheme as the args message: strings overwrite, Changes appends, and a
			/// wrong wire type for any of fields 1 to 5 throws.
			/// </summary>
			public void Deserialize (MessageReader reader)
			{
				int fieldNumber;
				Base128Type wireType;
				while (reader.ReadHeader (out fieldNumber, out wireType)) {
					switch (fieldNumber) {
					case 1:
						if (wireType == Base128Type.LengthDelimited) {
							this.Table = reader.ReadString ();
						} else {
							throw new MessageException.InvalidDeserializationException (1, "Table");
						}
						break;
					case 2:
						if (wireType == Base128Type.LengthDelimited) {
							this.Key = reader.ReadString ();
						} else {
							throw new MessageException.InvalidDeserializationException (2, "Key");
						}
						break;
					case 3:
						if (wireType == Base128Type.LengthDelimited) {
							this.OnlyIfVersion = reader.ReadString ();
						} else {
							throw new MessageException.InvalidDeserializationException (3, "OnlyIfVersion");
						}
						break;
					case 4:
						if (wireType == Base128Type.LengthDelimited) {
							if (this.Changes == null) {
								this.Changes = new List<ObjectProperty> ();
							}
							// Each property change is decoded into its own new ObjectProperty and
							// kept in arrival order.
							this.Changes.Add (reader.ReadMessage<ObjectProperty> (new ObjectProperty ()));
						} else {
							throw new MessageException.InvalidDeserializationException (4, "Changes");
						}
						break;
					case 5:
						if (wireType == Base128Type.Varint) {
							this.FullOverwrite = reader.ReadBool ();
						} else {
							throw new MessageException.InvalidDeserializationException (5, "FullOverwrite");
						}
						break;
					default:
						reader.Skip (fieldNumber, wireType);
						break;
					}
				}
			}
			
			/// <summary>
			/// Identity of the last sizeCacheId and the total computed for it; both start unset and
			/// are set together at the end of CalculateSize.
			/// </summary>
			object cachedSizeId;
			
			int cachedSize;
			
			/// <summary>
			/// Counts exactly the fields Serialize writes, under the same null, empty-list and
			/// false checks, so a changeset with only Table and Key set sums two tag-plus-string
			/// terms.
			/// </summary>
			public int CalculateSize (object sizeCacheId)
			{
				if (this.cachedSizeId == sizeCacheId) {
					return this.cachedSize;
				}
				int num = 0;
				if (this.Table != null) {
					num += SizeCalculator.GetTagSize (1) + SizeCalculator.GetStringSize (this.Table);
				}
				if (this.Key != null) {
					num += SizeCalculator.GetTagSize (2) + SizeCalculator.GetStringSize (this.Key);
				}
				if (this.OnlyIfVersion != null) {
					num += SizeCalculator.GetTagSize (3) + SizeCalculator.GetStringSize (this.OnlyIfVersion);
				}
				if (this.Changes != null && this.Changes.Count > 0) {
					foreach (ObjectProperty val in this.Changes) {
						if (val != null) {
							num += SizeCalculator.GetTagSize (4) + SizeCalculator.GetMessageSize (val, sizeCacheId);
						}
					}
				}
				if (this.FullOverwrite != default(bool)) {
					num += SizeCalculator.GetTagSize (5) + SizeCalculator.GetBoolSize (this.FullOverwrite);
				}
				this.cachedSizeId = sizeCacheId;
				this.cachedSize = num;
				return num;
			}
		}
		
		/// <summary>
		/// Reply to a save, carrying version strings as repeated field 1.
		/// </summary>
		public class SaveObjectChangesOutput : Message
		{
			List<string> hq;
			
			public List<string> Versions {
				get { return this.hq; }
				set { this.hq = value; }
			}
			
			public void Serialize (MessageWriter writer, object sizeCacheId)
			{
				// Null entries are skipped, so the number of entries written can be smaller than
				// Versions.Count.
				if (this.Versions != null && this.Versions.Count > 0) {
					foreach (string val in this.Versions) {
						if (val != null) {
							writer.WriteTag (1, Base128Type.LengthDelimited);
							writer.WriteString (val);
						}
					}
				}
			}
			
			public void Deserialize (MessageReader reader)
			{
				int fieldNumber;
				Base128Type wireType;
				while (reader.ReadHeader (out fieldNumber, out wireType)) {
					switch (fieldNumber) {
					case 1:
						if (wireType == Base128Type.LengthDelimited) {
							if (this.Versions == null) {
								this.Versions = new List<string> ();
							}
							// One string per field 1 entry, kept in arrival order; a reply with no
							// field 1 leaves Versions null rather than empty.
							this.Versions.Add (reader.ReadString ());
						} else {
							throw new MessageException.InvalidDeserializationException (1, "Versions");
						}
						break;
					default:
						reader.Skip (fieldNumber, wireType);
						break;
					}
				}
			}
			
			object cachedSizeId;
			
			int cachedSize;
			
			public int CalculateSize (object sizeCacheId)
			{
				// Same reference check on the id as in the other messages.
				if (this.cachedSizeId == sizeCacheId) {
					return this.cachedSize;
				}
				int num = 0;
				if (this.Versions != null && this.Versions.Count > 0) {
					foreach (string val in this.Versions) {
						if (val != null) {
							num += SizeCalculator.GetTagSize (1) + SizeCalculator.GetStringSize (val);
						}
					}
				}
				this.cachedSizeId = sizeCacheId;
				this.cachedSize = num;
				return num;
			}
		}
		
		/// <summary>
		/// Holds request parameters in public fields and sends them as request 88, either blocking
		/// through Call or with callbacks through CallAsync; subclasses supply Convert to turn the
		/// output into T. The fields are read when a call starts, so changing them afterwards does
		/// not alter that request.
		/// </summary>
		public abstract class SaveObjectChangesCaller<T>
		{
			public Protocol Channel;
			
			/// <summary>
			/// Set by CallAsync and never cleared in this class, so one instance accepts a single
			/// CallAsync; Call does not look at it.
			/// </summary>
			bool inUse;
			
			Callback<T> onSuccess;
			
			public LockType LockType;
			
			public List<BigDBChangeset> Changesets;
			
			public bool CreateIfMissing;
			
			/// <summary>
			/// Maps the reply to the caller's result; both Call and the async success path go
			/// through it.
			/// </summary>
			public abstract T Convert (SaveObjectChangesOutput output);
			
			public T Call ()
			{
				// Uses the same request number as CallAsync; Changesets is assigned as the same
				// list reference, so later edits to that list are visible through the args object.
				return Convert (this.Channel.Call<SaveObjectChangesArgs, SaveObjectChangesOutput, PlayerIOError> (88, new SaveObjectChangesArgs {
					LockType = this.LockType,
					Changesets = this.Changesets,
					CreateIfMissing = this.CreateIfMissing
				}));
			}
			
			/// <summary>
			/// Throws if the instance was already used, stores onSuccess for the success wrapper,
			/// then starts the call with success as the result handler and onError passed straight
			/// through, so errors never reach Convert.
			/// </summary>
			public void CallAsync (Callback<T> onSuccess, Callback<PlayerIOError> onError)
			{
				if (this.inUse) {
					throw new System.Exception ("Caller already in use");
				} else {
					// The flag is set before the call starts, so a second CallAsync made while the
					// first is pending throws.
					this.inUse = true;
					this.onSuccess = onSuccess;
					this.Channel.Call<SaveObjectChangesArgs, SaveObjectChangesOutput, PlayerIOError> (88, new SaveObjectChangesArgs {
						LockType = this.LockType,
						Changesets = this.Changesets,
						CreateIfMissing = this.CreateIfMissing
					}, this.success, onError);
				}
			}

			/// <summary>
			/// Convert runs even when no onSuccess was given, so its work and any exception it
			/// raises still happen; the callback receives the converted value.
			/// </summary>
			private void success (SaveObjectChangesOutput output)
			{
				T output_ = Convert (output);
				if (onSuccess != null)
					onSuccess (output_);
			}
		}
		
		/// <summary>
		/// Ids of objects to delete, sent as repeated field 1; a null or empty list produces an
		/// empty message.
		/// </summary>
		public class DeleteObjectsArgs : Message
		{
			List<BigDBObjectId> hr;
			
			public List<BigDBObjectId> ObjectIds {
				get { return this.hr; }
				set { this.hr = value; }
			}
			
			public void Serialize (MessageWriter writer, object sizeCacheId)
			{
				if (this.ObjectIds != null && this.ObjectIds.Count > 0) {
					foreach (BigDBObjectId val in this.ObjectIds) {
						if (val != null) {
							writer.WriteTag (1, Base128Type.LengthDelimited);
							writer.WriteMessage (val, sizeCacheId);
						}
					}
				}
			}
			
			public void Deserialize (MessageReader reader)
			{
				int fieldNumber;
				Base128Type wireType;
				while (reader.ReadHeader (out fieldNumber, out wireType)) {
					switch (fieldNumber) {
					case 1:
						if (wireType == Base128Type.LengthDelimited) {
							if (this.ObjectIds == null) {
								this.ObjectIds = new List<BigDBObjectId> ();
							}
							// Each id arrives as its own nested message and is read into a new
							// BigDBObjectId.
							this.ObjectIds.Add (reader.ReadMessage<BigDBObjectId> (new BigDBObjectId ()));
						} else {
							throw new MessageException.InvalidDeserializationException (1, "ObjectIds");
						}
						break;
					default:
						reader.Skip (fieldNumber, wireType);
						break;
					}
				}
			}
			
			object cachedSizeId;
			
			int cachedSize;
			
			public int CalculateSize (object sizeCacheId)
			{
				if (this.cachedSizeId == sizeCacheId) {
					return this.cachedSize;
				}
				int num = 0;
				// One tag-plus-nested-size term per non-null id, so two ids and a null give two
				// terms.
				if (this.ObjectIds != null && this.ObjectIds.Count > 0) {
					foreach (BigDBObjectId val in this.ObjectIds) {
						if (val != null) {
							num += SizeCalculator.GetTagSize (1) + SizeCalculator.GetMessageSize (val, sizeCacheId);
						}
					}
				}
				this.cachedSizeId = sizeCacheId;
				this.cachedSize = num;
				return num;
			}
		}
		
		/// <summary>
		/// Has no fields: Serialize writes nothing, CalculateSize yields 0, and Deserialize skips
		/// every field it meets.
		/// </summary>
		public class DeleteObjectsOutput : Message
		{
			public void Serialize (MessageWriter writer, object sizeCacheId)
			{
			}
			
			public void Deserialize (MessageReader reader)
			{
				int fieldNumber;
				Base128Type wireType;
				while (reader.ReadHeader (out fieldNumber, out wireType)) {
					reader.Skip (fieldNumber, wireType);
				}
			}
			
			object cachedSizeId;
			
			int cachedSize;
			
			public int CalculateSize (object sizeCacheId)
			{
				if (this.cachedSizeId == sizeCacheId) {
					return this.cachedSize;
				}
				int num = 0;
				this.cachedSizeId = sizeCacheId;
				this.cachedSize = num;
				return num;
			}
		}
		
		/// <summary>
		/// Sends request 91 with ObjectIds; it produces no result value, so there is no Convert and
		/// Call returns nothing.
		/// </summary>
		public class DeleteObjectsCaller
		{
			public Protocol Channel;
			
			bool inUse;
			
			Callback onSuccess;
			
			public List<BigDBObjectId> ObjectIds;
			
			public void Call ()
			{
				this.Channel.Call<DeleteObjectsArgs, DeleteObjectsOutput, PlayerIOError> (91, new DeleteObjectsArgs {
					ObjectIds = this.ObjectIds
				});
			}
			
			/// <summary>
			/// Same single-use rule as the other callers: a second CallAsync on this instance
			/// throws.
			/// </summary>
			public void CallAsync (Callback onSuccess, Callback<PlayerIOError> onError)
			{
				if (this.inUse) {
					throw new System.Exception ("Caller already in use");
				} else {
					this.inUse = true;
					this.onSuccess = onSuccess;
					this.Channel.Call<DeleteObjectsArgs, DeleteObjectsOutput, PlayerIOError> (91, new DeleteObjectsArgs {
						ObjectIds = this.ObjectIds
					}, this.success, onError);
				}
			}

			/// <summary>
			/// Ignores the empty reply and invokes the parameterless callback if one was given.
			/// </summary>
			private void success (DeleteObjectsOutput output)
			{
				if (onSuccess != null)
					onSuccess ();
			}
		}
		
		/// <summary>
		/// Query by one index of a table: IndexValue is repeated field 3, one ValueObject per
		/// non-null entry, and Limit is field 4.
		/// </summary>
		public class LoadMatchingObjectsArgs : Message
		{
			string hs;
			
			public string Table {
				get { return this.hs; }
				set { this.hs = value; }
			}
			
			string ht;
			
			public string Index {
				get { return this.ht; }
				set { this.ht = value; }
			}
			
			List<ValueObject> hu;
			
			public List<ValueObject> IndexValue {
				get { return this.hu; }
				set { this.hu = value; }
			}
			
			int hv;
			
			/// <summary>
			/// Zero is the default and is omitted on the wire, so Limit 0 and an unset Limit look
			/// the same to the receiver; Limit 50 writes tag 4 followed by 50 as a varint.
			/// </summary>
			public int Limit {
				get { return this.hv; }
				set { this.hv = value; }
			}
			
			public void Serialize (MessageWriter writer, object sizeCacheId)
			{
				if (this.Table != null) {
					writer.WriteTag (1, Base128Type.LengthDelimited);
					writer.WriteString (this.Table);
				}
				if (this.Index != null) {
					writer.WriteTag (2, Base128Type.LengthDelimited);
					writer.WriteString (this.Index);
				}
				if (this.IndexValue != null && this.IndexValue.Count > 0) {
					foreach (ValueObject val in this.IndexValue) {
						if (val != null) {
							writer.WriteTag (3, Base128Type.LengthDelimited);
							writer.WriteMessage (val, sizeCacheId);
						}
					}
				}
				if (this.Limit != default(int)) {
					writer.WriteTag (4, Base128Type.Varint);
					writer.WriteInt32 (this.Limit);
				}
			}
			
			public void Deserialize (MessageReader reader)
			{
				int fieldNumber;
				Base128Type wireType;
				while (reader.ReadHeader (out fieldNumber, out wireType)) {
					switch (fieldNumber) {
					case 1:
						if (wireType == Base128Type.LengthDelimited) {
							this.Table = reader.ReadString ();
						} else {
							throw new MessageException.InvalidDeserializationException (1, "Table");
						}
						break;
					case 2:
						if (wireType == Base128Type.LengthDelimited) {
							this.Index = reader.ReadString ();
						} else {
							throw new MessageException.InvalidDeserializationException (2, "Index");
						}
						break;
					case 3:
						if (wireType == Base128Type.LengthDelimited) {
							if (this.IndexValue == null) {
								this.IndexValue = new List<ValueObject> ();
							}
							// Values are appended in the order received, so their order on the
							// wire is preserved in the list.
							this.IndexValue.Add (reader.ReadMessage<ValueObject> (new ValueObject ()));
						} else {
							throw new MessageException.InvalidDeserializationException (3, "IndexValue");
						}
						break;
					case 4:
						if (wireType == Base128Type.Varint) {
							this.Limit = reader.ReadInt32 ();
						} else {
							throw new MessageException.InvalidDeserializationException (4, "Limit");
						}
						break;
					default:
						reader.Skip (fieldNumber, wireType);
						break;
					}
				}
			}
			
			object cachedSizeId;
			
			int cachedSize;
			
			/// <summary>
			/// Table and Index each add a term only when non-null, and Limit only when non-zero,
			/// matching the checks in Serialize.
			/// </summary>
			public int CalculateSize (object sizeCacheId)
			{
				if (this.cachedSizeId == sizeCacheId) {
					return this.cachedSize;
				}
				int num = 0;
				if (this.Table != null) {
					num += SizeCalculator.GetTagSize (1) + SizeCalculator.GetStringSize (this.Table);
				}
				if (this.Index != null) {
					num += SizeCalculator.GetTagSize (2) + SizeCalculator.GetStringSize (this.Index);
				}
				if (this.IndexValue != null && this.IndexValue.Count > 0) {
					foreach (ValueObject val in this.IndexValue) {
						if (val != null) {
							num += SizeCalculator.GetTagSize (3) + SizeCalculator.GetMessageSize (val, sizeCacheId);
						}
					}
				}
				if (this.Limit != default(int)) {
					num += SizeCalculator.GetTagSize (4) + SizeCalculator.GetInt32Size (this.Limit);
				}
				this.cachedSizeId = sizeCacheId;
				this.cachedSize = num;
				return num;
			}
		}
		
		/// <summary>
		/// Matching objects returned as repeated field 1; when none arrive, Objects stays null.
		/// </summary>
		public class LoadMatchingObjectsOutput : Message
		{
			List<BigDBObject> hw;
			
			public List<BigDBObject> Objects {
				get { return this.hw; }
				set { this.hw = value; }
			}
			
			public void Serialize (MessageWriter writer, object sizeCacheId)
			{
				if (this.Objects != null && this.Objects.Count > 0) {
					foreach (BigDBObject val in this.Objects) {
						if (val != null) {
							writer.WriteTag (1, Base128Type.LengthDelimited);
							writer.WriteMessage (val, sizeCacheId);
						}
					}
				}
			}
			
			public void Deserialize (MessageReader reader)
			{
				int fieldNumber;
				Base128Type wireType;
				while (reader.ReadHeader (out fieldNumber, out wireType)) {
					switch (fieldNumber) {
					case 1:
						if (wireType == Base128Type.LengthDelimited) {
							if (this.Objects == null) {
								this.Objects = new List<BigDBObject> ();
							}
							// Each object is read into a new BigDBObject, which decodes its own
							// fields.
							this.Objects.Add (reader.ReadMessage<BigDBObject> (new BigDBObject ()));
						} else {
							throw new MessageException.InvalidDeserializationException (1, "Objects");
						}
						break;
					default:
						reader.Skip (fieldNumber, wireType);
						break;
					}
				}
			}
			
			object cachedSizeId;
			
			int cachedSize;
			
			public int CalculateSize (object sizeCacheId)
			{
				if (this.cachedSizeId == sizeCacheId) {
					return this.cachedSize;
				}
				int num = 0;
				if (this.Objects != null && this.Objects.Count > 0) {
					foreach (BigDBObject val in this.Objects) {
						if (val != null) {
							num += SizeCalculator.GetTagSize (1) + SizeCalculator.GetMessageSize (val, sizeCacheId);
						}
					}
				}
				this.cachedSizeId = sizeCacheId;
				this.cachedSize = num;
				return num;
			}
		}
		
		/// <summary>
		/// Same pattern as the save caller, with request 94 and the four query parameters copied
		/// into a new args message at each call.
		/// </summary>
		public abstract class LoadMatchingObjectsCaller<T>
		{
			public Protocol Channel;
			
			bool inUse;
			
			Callback<T> onSuccess;
			
			public string Table;
			
			public string Index;
			
			public List<ValueObject> IndexValue;
			public int Limit;
			
			public abstract T Convert (LoadMatchingObjectsOutput output);
			
			/// <summary>
			/// Blocks on the channel and converts the reply; unlike CallAsync it can be called any
			/// number of times.
			/// </summary>
			public T Call ()
			{
				return Convert (this.Channel.Call<LoadMatchingObjectsArgs, LoadMatchingObjectsOutput, PlayerIOError> (94, new LoadMatchingObjectsArgs {
					Table = this.Table,
					Index = this.Index,
					IndexValue = this.IndexValue,
					Limit = this.Limit
				}));
			}
			
			public void CallAsync (Callback<T> onSuccess, Callback<PlayerIOError> onError)
			{
				if (this.inUse) {
					throw new System.Exception ("Caller already in use");
				} else {
					this.inUse = true;
					this.onSuccess = onSuccess;
					this.Channel.Call<LoadMatchingObjectsArgs, LoadMatchingObjectsOutput, PlayerIOError> (94, new LoadMatchingObjectsArgs {
						Table = this.Table,
						Index = this.Index,
						IndexValue = this.IndexValue,
						Limit = this.Limit
					}, this.success, onError);
				}
			}

			/// <summary>
			/// Converts first and then calls onSuccess only if it was supplied.
			/// </summary>
			private void success (LoadMatchingObjectsOutput output)
			{
				T output_ = Convert (output);
				if (onSuccess != null)
					onSuccess (output_);
			}
		}
		
		/// <summary>
		/// Range query over an index: StartIndexValue and StopIndexValue are separate repeated
		/// lists under fields 3 and 4, which keeps them apart on the wire. Two start values and one
		/// stop value write tag 3 twice, then tag 4 once.
		/// </summary>
		public class LoadIndexRangeArgs : Message
		{
			string hx;
			
			public string Table {
				get { return this.hx; }
				set { this.hx = value; }
			}
			
			string hy;
			
			public string Index {
				get { return this.hy; }
				set { this.hy = value; }
			}
			
			List<ValueObject> hz;
			
			public List<ValueObject> StartIndexValue {
				get { return this.hz; }
				set { this.hz = value; }
			}
			
			List<ValueObject> ia;
			
			public List<ValueObject> StopIndexValue {
				get { return this.ia; }
				set { this.ia = value; }
			}
			
			int ib;
			
			public int Limit {
				get { return this.ib; }
				set { this.ib = value; }
			}
			
			public void Serialize (MessageWriter writer, object sizeCacheId)
			{
				if (this.Table != null) {
					writer.WriteTag (1, Base128Type.LengthDelimited);
					writer.WriteString (this.Table);
				}
				if (this.Index != null) {
					writer.WriteTag (2, Base128Type.LengthDelimited);
					writer.WriteString (this.Index);
				}
				if (this.StartIndexValue != null && this.StartIndexValue.Count > 0) {
					foreach (ValueObject val in this.StartIndexValue) {
						if (val != null) {
							writer.WriteTag (3, Base128Type.LengthDelimited);
							writer.WriteMessage (val, sizeCacheId);
						}
					}
				}
				if (this.StopIndexValue != null && this.StopIndexValue.Count > 0) {
					foreach (ValueObject val in this.StopIndexValue) {
						if (val != null) {
							writer.WriteTag (4, Base128Type.LengthDelimited);
							writer.WriteMessage (val, sizeCacheId);
						}
					}
				}
				// Limit is field 5 here, not 4 as in the matching query, so the two args messages
				// are not interchangeable.
				if (this.Limit != default(int)) {
					writer.WriteTag (5, Base128Type.Varint);
					writer.WriteInt32 (this.Limit);
				}
			}
			
			public void Deserialize (MessageReader reader)
			{
				int fieldNumber;
				Base128Type wireType;
				while (reader.ReadHeader (out fieldNumber, out wireType)) {
					switch (fieldNumber) {
					case 1:
						if (wireType == Base128Type.LengthDelimited) {
							this.Table = reader.ReadString ();
						} else {
							throw new MessageException.InvalidDeserializationException (1, "Table");
						}
						break;
					case 2:
						if (wireType == Base128Type.LengthDelimited) {
							this.Index = reader.ReadString ();
						} else {
							throw new MessageException.InvalidDeserializationException (2, "Index");
						}
						break;
					case 3:
						if (wireType == Base128Type.LengthDelimited) {
							// The start and stop lists fill independently, each created on its
							// first entry.
							if (this.StartIndexValue == null) {
								this.StartIndexValue = new List<ValueObject> ();
							}
							this.StartIndexValue.Add (reader.ReadMessage<ValueObject> (new ValueObject ()));
						} else {
							throw new MessageException.InvalidDeserializationException (3, "StartIndexValue");
						}
						break;
					case 4:
						if (wireType == Base128Type.LengthDelimited) {
							if (this.StopIndexValue == null) {
								this.StopIndexValue = new List<ValueObject> ();
							}
							this.StopIndexValue.Add (reader.ReadMessage<ValueObject> (new ValueObject ()));
						} else {
							throw new MessageException.InvalidDeserializationException (4, "StopIndexValue");
						}
						break;
					case 5:
						if (wireType == Base128Type.Varint) {
							this.Limit = reader.ReadInt32 ();
						} else {
							throw new MessageException.InvalidDeserializationException (5, "Limit");
						}
						break;
					default:
						reader.Skip (fieldNumber, wireType);
						break;
					}
				}
			}
			
			object cachedSizeId;
			
			int cachedSize;
			
			/// <summary>
			/// Sums the two value lists separately with their own tag numbers, plus Table, Index
			/// and a non-zero Limit.
			/// </summary>
			public int CalculateSize (object sizeCacheId)
			{
				if (this.cachedSizeId == sizeCacheId) {
					return this.cachedSize;
				}
				int num = 0;
				if (this.Table != null) {
					num += SizeCalculator.GetTagSize (1) + SizeCalculator.GetStringSize (this.Table);
				}
				if (this.Index != null) {
					num += SizeCalculator.GetTagSize (2) + SizeCalculator.GetStringSize (this.Index);
				}
				if (this.StartIndexValue != null && this.StartIndexValue.Count > 0) {
					foreach (ValueObject val in this.StartIndexValue) {
						if (val != null) {
							num += SizeCalculator.GetTagSize (3) + SizeCalculator.GetMessageSize (val, sizeCacheId);
						}
					}
				}
				if (this.StopIndexValue != null && this.StopIndexValue.Count > 0) {
					foreach (ValueObject val in this.StopIndexValue) {
						if (val != null) {
							num += SizeCalculator.GetTagSize (4) + SizeCalculator.GetMessageSize (val, sizeCacheId);
						}
					}
				}
				if (this.Limit != default(int)) {
					num += SizeCalculator.GetTagSize (5) + SizeCalculator.GetInt32Size (this.Limit);
				}
				this.cachedSizeId = sizeCacheId;
				this.cachedSize = num;
				return num;
			}
		}
		
		public partial class LoadIndexRangeOutput : Message
		{
			object cachedSizeId;
			
			int cachedSize;
			
			/// <summary>
			/// Objects in the requested range, read from repeated field 1.
			/// </summary>
			List<BigDBObject> ic;
			
			public List<BigDBObject> Objects {
				get { return this.ic; }
				set { this.ic = value; }
			}
			
			public void Serialize (MessageWriter writer, object sizeCacheId)
			{
				if (this.Objects != null && this.Objects.Count > 0) {
					foreach (BigDBObject val in this.Objects) {
						if (val != null) {
							writer.WriteTag (1, Base128Type.LengthDelimited);
							writer.WriteMessage (val, sizeCacheId);
						}
					}
				}
			}
			
			/// <summary>
			/// Appends each field 1 object to Objects and skips any other field number; a field 1
			/// that is not length-delimited throws.
			/// </summary>
			public void Deserialize (MessageReader reader)
			{
				int fieldNumber;
				Base128Type wireType;
				while (reader.ReadHeader (out fieldNumber, out wireType)) {
					switch (fieldNumber) {
					case 1:
						if (wireType == Base128Type.LengthDelimited) {
							if (this.Objects == null) {
								this.Objects = new List<BigDBObject> ();
							}
							this.Objects.Add (reader.ReadMessage<BigDBObject> (new BigDBObject ()));
						} else {
							throw new MessageException.InvalidDeserializationException (1, "Objects");
						}
						break;
					default:
						reader.Skip (fieldNumber, wireType);
						break;
					}
				}
			}
		}
	}
}
