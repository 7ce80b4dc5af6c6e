using System.Collections.Generic;

namespace PlayerIOClient.Internal
{
	/// <summary>
	/// The BigDB calls and values of Internal.BigDB (which names this channel Connection): its
	/// callers, objects, properties and values over ApiChannelBase's BigDB methods and messages.
	/// </summary>
	public abstract partial class PlayerIOChannel
	{
		/// <summary>The method a batch of saves goes out under.</summary>
		public enum MessageTypes
		{
			BigDBSaveChanges = 88
		}

		/// <summary>The value types, in ObjectValueType's order.</summary>
		public enum ValueType
		{
			String, Int, UInt, Long, Bool, Float, Double, ByteArray, DateTime, Array, Obj
		}

		public class Value
		{
			public ValueType Type;
			public string S;
			public int I;
			public uint U;
			public long L;
			public bool B;
			public float F;
			public double D;
			public byte[] Bytes;
			public long DT;
			public List<Property> O;
			public List<ArrayItem> A;

			internal static Value From(identifier231 v)
			{
				if (v == null) return null;
				return new Value { Type = (ValueType)v.identifier232, S = v.identifier233, I = v.identifier234, U = v.identifier235, L = v.identifier236, B = v.identifier237, F = v.identifier238, D = v.identifier239, Bytes = v.identifier240, DT = v.identifier241, A = ArrayItem.From(v.identifier242), O = Property.From(v.identifier243) };
			}

			internal static identifier231 ToWire(Value v)
			{
				if (v == null) return null;
				return new identifier231 { identifier232 = (ObjectValueType)v.Type, identifier233 = v.S, identifier234 = v.I, identifier235 = v.U, identifier236 = v.L, identifier237 = v.B, identifier238 = v.F, identifier239 = v.D, identifier240 = v.Bytes, identifier241 = v.DT, identifier242 = ArrayItem.ToWire(v.A), identifier243 = Property.ToWire(v.O) };
			}

			internal static List<identifier231> ToWire(List<Value> values)
			{
				return values == null ? null : values.ConvertAll(ToWire);
			}
		}

		/// <summary>A named property; one without a value marks the property deleted.</summary>
		public class Property
		{
			public string Key;
			public Value Value;

			internal static List<Property> From(List<identifier228> list)
			{
				return list == null ? null : list.ConvertAll(p => new Property { Key = p.identifier229, Value = Value.From(p.identifier230) });
			}

			internal static List<identifier228> ToWire(List<Property> list)
			{
				return list == null ? null : list.ConvertAll(p => new identifier228 { identifier229 = p.Key, identifier230 = Value.ToWire(p.Value) });
			}
		}

		public class ArrayItem
		{
			public int Index;
			public Value Value;

			internal static List<ArrayItem> From(List<identifier244> list)
			{
				return list == null ? null : list.ConvertAll(p => new ArrayItem { Index = p.identifier245, Value = Value.From(p.identifier246) });
			}

			internal static List<identifier244> ToWire(List<ArrayItem> list)
			{
				return list == null ? null : list.ConvertAll(p => new identifier244 { identifier245 = p.Index, identifier246 = Value.ToWire(p.Value) });
			}
		}

		/// <summary>A stored object: its key, version and properties.</summary>
		public class ObjectInfo
		{
			public string Key;
			public string Version;
			public List<Property> Properties;

			internal static ObjectInfo From(identifier249 o)
			{
				return o == null ? null : new ObjectInfo { Key = o.identifier250, Version = o.identifier251, Properties = Property.From(o.identifier252) };
			}

			internal static List<ObjectInfo> From(List<identifier249> list)
			{
				return list == null ? null : list.ConvertAll(From);
			}
		}

		/// <summary>The changes of one object to save, and the version they apply to (none: any).</summary>
		public class ObjectBag
		{
			public string Table;
			public string Key;
			public string Version;
			public List<Property> Properties;
			public bool FullOverwrite;
		}

		public void SaveObjectChanges(MessageTypes type, List<ObjectBag> objects, bool createIfMissing, Callback<List<string>> onSuccess, Callback<PlayerIOError> onError)
		{
			var changesets = objects.ConvertAll(o => new identifier268 { Table = o.Table, Key = o.Key, OnlyIfVersion = o.Version, Changes = Property.ToWire(o.Properties), FullOverwrite = o.FullOverwrite });
			Call<identifier264, identifier274, PlayerIOError>((int)type, new identifier264 { identifier265 = LockType.NoLocks, identifier266 = changesets, identifier267 = createIfMissing }, output => { if (onSuccess != null) onSuccess(output.identifier275); }, onError);
		}

		public class InputBigDBCreateObjectItem
		{
			public string Table;
			public string Key;
			public List<Property> Properties;
		}

		public class InputBigDBLoadedObject
		{
			public string Table;
			public List<string> Keys;

			internal static List<identifier258> ToWire(List<InputBigDBLoadedObject> ids)
			{
				return ids.ConvertAll(i => new identifier258 { identifier259 = i.Table, identifier260 = i.Keys });
			}
		}

		public class OutputBigDBCreateObject { public List<ObjectInfo> Objects; }
		public class OutputBigDBLoadMyPlayerObject { public ObjectInfo ObjectInfo; }
		public class OutputBigDBLoad { public List<ObjectInfo> Objects; }
		public class OutputBigDBLoadSpecific { public List<ObjectInfo> Objects; }
		public class OutputBigDBLoadRange { public List<ObjectInfo> Objects; }

		/// <summary>A BigDB call: its channel, and the conversion of its reply into what the caller gets.</summary>
		public abstract class InputBigDBCall<O, T>
		{
			public PlayerIOChannel Channel;

			public abstract T Convert(O output);

			public void CallAsync(Callback<T> onSuccess, Callback<PlayerIOError> onError)
			{
				Send(output => { T result = Convert(output); if (onSuccess != null) onSuccess(result); }, onError);
			}

			protected abstract void Send(Callback<O> onSuccess, Callback<PlayerIOError> onError);
		}

		public abstract class InputBigDBCreateObjects<T> : InputBigDBCall<OutputBigDBCreateObject, T>
		{
			public List<InputBigDBCreateObjectItem> Objects;
			public bool LoadExisting;

			protected override void Send(Callback<OutputBigDBCreateObject> onSuccess, Callback<PlayerIOError> onError)
			{
				var objects = Objects.ConvertAll(o => new identifier224 { identifier225 = o.Table, identifier226 = o.Key, identifier227 = Property.ToWire(o.Properties) });
				Channel.CreateObjects(objects, LoadExisting, list => onSuccess(new OutputBigDBCreateObject { Objects = ObjectInfo.From(list) }), onError);
			}
		}

		public abstract class InputBigDBLoadMyPlayerObject<T> : InputBigDBCall<OutputBigDBLoadMyPlayerObject, T>
		{
			protected override void Send(Callback<OutputBigDBLoadMyPlayerObject> onSuccess, Callback<PlayerIOError> onError)
			{
				Channel.LoadMyPlayerObject(o => onSuccess(new OutputBigDBLoadMyPlayerObject { ObjectInfo = ObjectInfo.From(o) }), onError);
			}
		}

		public abstract class InputBigDBLoad<T> : InputBigDBCall<OutputBigDBLoad, T>
		{
			public List<InputBigDBLoadedObject> ObjectIds;

			protected override void Send(Callback<OutputBigDBLoad> onSuccess, Callback<PlayerIOError> onError)
			{
				Channel.LoadObjects(InputBigDBLoadedObject.ToWire(ObjectIds), list => onSuccess(new OutputBigDBLoad { Objects = ObjectInfo.From(list) }), onError);
			}
		}

		public abstract class InputBigDBLoadSpecific<T> : InputBigDBCall<OutputBigDBLoadSpecific, T>
		{
			public string Table;
			public string Index;
			public List<Value> IndexValue;
			public int Limit;

			protected override void Send(Callback<OutputBigDBLoadSpecific> onSuccess, Callback<PlayerIOError> onError)
			{
				Channel.LoadMatchingObjects(Table, Index, Value.ToWire(IndexValue), Limit, list => onSuccess(new OutputBigDBLoadSpecific { Objects = ObjectInfo.From(list) }), onError);
			}
		}

		public abstract class InputBigDBLoadRange<T> : InputBigDBCall<OutputBigDBLoadRange, T>
		{
			public string Table;
			public string Index;
			public List<Value> StartIndexValue;
			public List<Value> StopIndexValue;
			public int Limit;

			protected override void Send(Callback<OutputBigDBLoadRange> onSuccess, Callback<PlayerIOError> onError)
			{
				Channel.LoadIndexRange(Table, Index, Value.ToWire(StartIndexValue), Value.ToWire(StopIndexValue), Limit, list => onSuccess(new OutputBigDBLoadRange { Objects = ObjectInfo.From(list) }), onError);
			}
		}

		public class InputBigDBDeleteKeys
		{
			public PlayerIOChannel Channel;
			public List<InputBigDBLoadedObject> ObjectIds;

			public void CallAsync(Callback onSuccess, Callback<PlayerIOError> onError)
			{
				Channel.DeleteObjects(InputBigDBLoadedObject.ToWire(ObjectIds), onSuccess, onError);
			}
		}

		public class InputBigDBDeleteRange
		{
			public PlayerIOChannel Channel;
			public string Table;
			public string Index;
			public List<Value> StartIndexValue;
			public List<Value> StopIndexValue;

			public void CallAsync(Callback onSuccess, Callback<PlayerIOError> onError)
			{
				Channel.DeleteIndexRange(Table, Index, Value.ToWire(StartIndexValue), Value.ToWire(StopIndexValue), onSuccess, onError);
			}
		}
	}

	/// <summary>
	/// A root object loaded by Internal.BigDB: its properties become the core's values and the
	/// state later saves are diffed against.
	/// </summary>
	class DatabaseObjectInputChannel : DatabaseObject
	{
		public DatabaseObjectInputChannel(PlayerIOClient.BigDB owner, string table, string key, string version, List<PlayerIOChannel.Property> properties, bool createIfMissingSave)
			: base(owner, table, key, version, new _ObjCore(PlayerIOChannel.Property.ToWire(properties)), createIfMissingSave)
		{
			_DBBase<string>.GetCore(this).ServerState = properties;
		}
	}
}
