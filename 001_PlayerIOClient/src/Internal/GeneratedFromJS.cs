using System;
using System.Linq;
using System.Text;
using System.Threading;
using System.Diagnostics;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Collections;
using System.Collections.Generic;
using PlayerIOClient;
using HttpStatusCode = System.Net.HttpStatusCode;
using min = _PlayerIO;
using ENCODING = System.Text.Encoding;

namespace PlayerIOClient.Internal
{
	#region Database

	/// <summary>
	/// Backing store for a database object or array, keyed by string for objects and by int for
	/// arrays; the two subclasses decide how initial entries are loaded and how a path segment
	/// becomes a key.
	/// </summary>
	public abstract class _DBBase<RootType>
	{
		public object ServerState;
		public bool IsSaving = false;
		_PlayerIO._DictionaryWrapper<RootType, DatabaseValue> _values;
		/// <summary>
		/// True while this core is attached somewhere in a graph; Set refuses to attach a core that
		/// already has it set, and Remove clears it so the same object can be attached again
		/// elsewhere.
		/// </summary>
		protected bool InObjectGraph;

		/// <summary>
		/// Built lazily: AddInitialValues runs once, on the first access, and every later call
		/// returns the same wrapped dictionary, so edits persist across reads.
		/// </summary>
		public IDictionary<RootType, DatabaseValue> Values
		{
			get
			{
				if (_values == null)
				{
					var vals = new Dictionary<RootType, DatabaseValue>();
					AddInitialValues(vals);
					_values = new _PlayerIO._DictionaryWrapper<RootType, DatabaseValue>(vals);
				}
				return _values;
			}
		}

		public abstract void AddInitialValues(IDictionary<RootType, DatabaseValue> dict);
		public abstract RootType MakeKey(string value);

		public override string ToString()
		{
			StringBuilder sb = new StringBuilder();
			ToString("", sb);
			return sb.ToString();
		}

		internal void ToString(string indention, StringBuilder sb)
		{
			// Integer-keyed cores print as a dense list from index 0 up to the highest key;
			// missing indices show as <null>. With keys {0, 2}, max is 3 and the output lists 0,
			// then 1: <null>, then 2.
			if (typeof(RootType) == typeof(int))
			{
				// ah, a good old array. We print that one by starting at 0.
				List<RootType> keys = new List<RootType>(Values.Keys);
				keys.Sort();
				// The last sorted key plus one gives the count of slots to print; an empty array
				// gives 0 and prints just the brackets.
				int max = keys.Count == 0 ? 0 : (int)(object)keys[keys.Count - 1] + 1;
				sb.AppendLine("[");
				for (int i = 0; i != max; i++)
				{
					sb.Append(indention).Append("\t").Append(i).Append(": ");
					DatabaseValue value;
					if (Values.TryGetValue(MakeKey(i.ToString()), out value))
						value.ToString(indention + "\t", sb);
					else
						sb.Append("<null>");
					// A separator is added after every entry but the last.
					sb.AppendLine(i < max - 1 ? ", " : "");
				}
				sb.Append(indention).Append("]");
			}
			else
			{
				sb.AppendLine("{");
				// Despite its name, the flag is false only until the first entry is written; after
				// that each new entry is preceded by a comma and a line break.
				bool first = false;
				foreach (var item in Values)
				{
					if (first)
					{
						sb.Append(", ");
						sb.AppendLine();
					}
					sb.Append(indention).Append("\t").Append(item.Key).Append(": ");
					item.Value.ToString(indention + "\t", sb);
					first = true;
				}
				sb.AppendLine();
				sb.Append(indention).Append("}");
			}
		}

		/// <summary>
		/// These static accessors let code that holds a DatabaseObject, DatabaseArray or
		/// BuyItemInfo reach its version or core.
		/// </summary>
		public static string GetVersion(DatabaseObject obj)
		{
			return obj.Version;
		}

		public static void SetVersion(DatabaseObject obj, string newVersion)
		{
			obj.Version = newVersion;
		}

		public static _DBBase<string> GetCore(BuyItemInfo obj)
		{
			return obj.Core;
		}

		public static _DBBase<string> GetCore(DatabaseObject obj)
		{
			return obj.Core;
		}

		public static _DBBase<int> GetCore(DatabaseArray arr)
		{
			return arr.Core;
		}

		/// <summary>
		/// Recursively walks every object and array value below this core and reports whether the
		/// given core is reachable from here; Set uses it to reject an insert that would make a
		/// parent a descendant of itself.
		/// </summary>
		bool deepExists(object core)
		{
			if (Values.Count > 0)
				foreach (var v in Values)
				{
					if (v.Value.Type == _DBTypeEnum.Obj)
					{
						var val = v.Value.GetObject();
						if (val != null && (object.ReferenceEquals(val.Core, core) || val.Core.deepExists(core)))
							return true;
					}
					else if (v.Value.Type == _DBTypeEnum.Array)
					{
						var val = v.Value.GetArray();
						if (val != null && (object.ReferenceEquals(val.Core, core) || val.Core.deepExists(core)))
							return true;
					}
				}
			return false;
		}

		/// <summary>
		/// A missing key is a no-op. When the removed value is an object or array, its core is
		/// marked as detached so it may be set somewhere else afterwards.
		/// </summary>
		internal void Remove(RootType key)
		{
			DatabaseValue obj;
			if (Values.TryGetValue(key, out obj))
			{
				Values.Remove(key);
				if (obj.Type == _DBTypeEnum.Obj)
				{
					GetCore(obj.GetObject()).InObjectGraph = false;
				}
				else if (obj.Type == _DBTypeEnum.Array)
				{
					GetCore(obj.GetArray()).InObjectGraph = false;
				}
			}
		}

		/// <summary>
		/// Validates the value by type before storing it and returns the same value. Null strings,
		/// byte arrays, objects and arrays are rejected, and removal must go through Remove
		/// instead.
		/// </summary>
		internal DatabaseValue Set(RootType key, DatabaseValue value)
		{
			switch (value.Type)
			{
				case _DBTypeEnum.String:
					if (value.GetString() == null)
						throw new PlayerIOError(ErrorCode.GeneralError, "You cannot set null values on strings. Use the Remove() method to remove entries.");
					break;
				case _DBTypeEnum.ByteArray:
					if (value.GetBytes() == null)
						throw new PlayerIOError(ErrorCode.GeneralError, "You cannot set null values on bytearrays. Use the Remove() method to remove entries.");
					break;
				case _DBTypeEnum.Obj:
					var dbobj = value.GetObject();
					if (dbobj == null)
						throw new PlayerIOError(ErrorCode.GeneralError, "You cannot set null values on database objects. Use the Remove() method to remove entries.");
					// Three cases count as circular: storing this core into itself, storing a core
					// that is already attached somewhere, or storing a core that already contains
					// this one below it.
					if (object.ReferenceEquals(dbobj.Core, this) || dbobj.Core.InObjectGraph || dbobj.Core.deepExists(this))
						throw new PlayerIOError(ErrorCode.CircularReference, "Cannot create circular references inside database objects");
					// Marked only after the checks pass, so a rejected insert leaves the child
					// free to be used elsewhere.
					dbobj.Core.InObjectGraph = true;
					break;
				case _DBTypeEnum.Array:
					var dbarray = value.GetArray();
					if (dbarray == null)
						throw new PlayerIOError(ErrorCode.GeneralError, "You cannot set null values on database objects. Use the Remove() method to remove entries.");
					if (object.ReferenceEquals(dbarray.Core, this) || dbarray.Core.InObjectGraph || dbarray.Core.deepExists(this))
						throw new PlayerIOError(ErrorCode.CircularReference, "Cannot create circular references inside database objects");
					dbarray.Core.InObjectGraph = true;
					break;
				case _DBTypeEnum.DateTime:
					var dt = value.GetDateTime();
					// The exact extremes are rejected; DateTime.MinValue and DateTime.MaxValue
					// both throw, while any value strictly between them is accepted.
					if (dt >= DateTime.MaxValue || dt <= DateTime.MinValue)
						throw new PlayerIOError(ErrorCode.ArgumentOutOfRange, "The Date must be a reasonable value!");
					break;
			}

			Values[key] = value;
			return value;
		}

		/// <summary>
		/// Descends the property chain and either gets, sets or deletes the value at the end of it
		/// </summary>
		internal DatabaseValue PerformDeepAction(string property, _DeepAction action, DatabaseValue setValue)
		{
			// Empty segments are dropped, so "a..b" walks a then b; an empty string or one made
			// only of dots yields no segments and throws.
			string[] split = property.Split(new char[] { '.' }, StringSplitOptions.RemoveEmptyEntries);
			if (split.Length > 0)
			{
				return deepAction(split, 0, action, setValue);
			}
			else
			{
				throw new Exception("A bad thing happend: You didn't specify a property.");
			}
		}

		/// <summary>
		/// Recurses one path segment per call, moving into the child core of each object or array
		/// found; only the final segment performs the action. In "items.2.name", when items is an
		/// array, the segment "2" is turned into an int key by the array core's MakeKey.
		/// </summary>
		private DatabaseValue deepAction(string[] propertyChain, int chainIndex, _DeepAction action, DatabaseValue setValue)
		{
			RootType key = MakeKey(propertyChain[chainIndex]);
			bool last = chainIndex == propertyChain.Length - 1;
			if (!last)
			{
				DatabaseValue currentVal;
				if (Values.TryGetValue(key, out currentVal))
				{
					DatabaseObject currentObj;
					DatabaseArray currentArray;
					if (currentVal.Type == _DBTypeEnum.Obj)
					{
						currentObj = currentVal.GetObject();
						return currentObj.Core.deepAction(propertyChain, chainIndex + 1, action, setValue);
					}
					else if (currentVal.Type == _DBTypeEnum.Array)
					{
						currentArray = currentVal.GetArray();
						return currentArray.Core.deepAction(propertyChain, chainIndex + 1, action, setValue);
					}
					else
					{
						// Rebuilds the path up to and including the failing segment; for "a.b.c"
						// where a holds a string, the message reads "Cannot access a.b.c because a
						// is not an object...".
						string pathUntilNow = "";
						for (int i = 0; i != chainIndex + 1; i++)
						{
							pathUntilNow += (i == 0 ? "" : ".") + propertyChain[i];
						}
						throw new Exception("Cannot access " + string.Join(".", propertyChain) + " because " + pathUntilNow + " is not an object, but rather of type: " + currentVal.Type);
					}
				}
				else
				{
					// Only Set creates missing intermediate objects, writing them straight into
					// Values; Get and Remove on a missing branch return null without changing
					// anything.
					if (action == _DeepAction.Set)
					{
						var obj = new DatabaseObject();
						Values[key] = new DatabaseValue.ObjectValue(obj);
						return obj.Core.deepAction(propertyChain, chainIndex + 1, action, setValue);
					}
					return null;
				}
			}
			else
			{
				switch (action)
				{
					case _DeepAction.Get:
						DatabaseValue currentVal;
						if (Values.TryGetValue(key, out currentVal))
						{
							return currentVal;
						}
						else
						{
							return null;
						}
					// Set and Remove return null rather than the stored value, so callers only get
					// a result from Get.
					case _DeepAction.Set:
						Set(key, setValue);
						return null;
					case _DeepAction.Remove:
						Remove(key);
						return null;
					default:
						throw new Exception("Unknown deep action:" + action);
				}
			}
		}

		/// <summary>
		/// Turns a missing path into an exception when asked; otherwise a missing path and a found
		/// value are told apart only by null.
		/// </summary>
		internal DatabaseValue DeepGet(string property, bool throwOnMissing)
		{
			var val = PerformDeepAction(property, _DeepAction.Get, null);
			if (val != null)
				return val;
			if (throwOnMissing)
				throw new Exception("Property does not exist: " + property);
			return null;
		}

		internal DatabaseValue DeepSet(string property, DatabaseValue value)
		{
			return PerformDeepAction(property, _DeepAction.Set, value);
		}
	}

	/// <summary>
	/// Object core whose initial entries come from the list given to the constructor; it starts
	/// attached because it belongs to a value already in a graph.
	/// </summary>
	internal class _ObjCore : _DBBase<string>
	{
		private List<ApiChannelBase.identifier228> properties;

		public _ObjCore(List<ApiChannelBase.identifier228> properties)
		{
			InObjectGraph = true;
			this.properties = properties;
		}

		public override void AddInitialValues(IDictionary<string, DatabaseValue> dict)
		{
			if (properties != null)
				foreach (var item in properties)
				{
					// A null key is replaced with a unique placeholder built from a new GUID so
					// that entry still gets its own slot; duplicate keys keep the last value seen.
					var key = item.identifier229 != null ? item.identifier229 : "property_key_not_found_" + Guid.NewGuid().ToString();
					dict[key] = new _ServerDatabaseValue(item.identifier230);
				}
		}

		public override string MakeKey(string value)
		{
			return value;
		}
	}

	/// <summary>
	/// Array core keyed by index, loaded from the list given to the constructor and, like the
	/// object core, attached from the start.
	/// </summary>
	internal class _ArrCore : _DBBase<int>
	{
		private List<ApiChannelBase.identifier244> properties;

		public _ArrCore(List<ApiChannelBase.identifier244> properties)
		{
			InObjectGraph = true;
			this.properties = properties;
		}

		public override void AddInitialValues(IDictionary<int, DatabaseValue> dict)
		{
			if (properties != null)
				foreach (var item in properties)
				{
					dict[item.identifier245] = new _ServerDatabaseValue(item.identifier246);
				}
		}

		/// <summary>
		/// Non-numeric segments map to -1, so "3" gives index 3 and "abc" gives -1, which a Get
		/// will then not find.
		/// </summary>
		public override int MakeKey(string value)
		{
			int i;
			if (int.TryParse(value, out i))
				return i;
			else
				return -1;
		}
	}

	/// <summary>
	/// Tagged value for the database graph. Every typed getter in this base throws a wrong-type
	/// error, and each subclass overrides only the getter matching its Type, so asking for the
	/// wrong kind always fails with the actual type in the message.
	/// </summary>
	public abstract class DatabaseValue
	{
		public abstract _DBTypeEnum Type { get; }

		protected PlayerIOError WrongType(string type)
		{
			return new PlayerIOError(ErrorCode.GeneralError, "The value is not " + type + ", it's type is: " + Type);
		}

		public virtual string GetString() { throw WrongType("a string"); }
		public virtual int GetInt() { throw WrongType("an integer"); }
		public virtual uint GetUInt() { throw WrongType("an uint"); }
		public virtual long GetLong() { throw WrongType("a long"); }
		public virtual bool GetBool() { throw WrongType("a boolean"); }
		public virtual float GetFloat() { throw WrongType("a float"); }
		public virtual double GetDouble() { throw WrongType("a double"); }
		public virtual byte[] GetBytes() { throw WrongType("a byte array (byte[])"); }
		public virtual DateTime GetDateTime() { throw WrongType("a datetime"); }
		public virtual DatabaseObject GetObject() { throw WrongType("an object"); }
		public virtual DatabaseArray GetArray() { throw WrongType("an array"); }

		/// <summary>
		/// Dispatches on Type to the matching getter and returns the result as object, boxing value
		/// types.
		/// </summary>
		public object GetAsObject()
		{
			switch (Type)
			{
				case _DBTypeEnum.String: return GetString();
				case _DBTypeEnum.Int: return GetInt();
				case _DBTypeEnum.UInt: return GetUInt();
				case _DBTypeEnum.Long: return GetLong();
				case _DBTypeEnum.Bool: return GetBool();
				case _DBTypeEnum.Float: return GetFloat();
				case _DBTypeEnum.Double: return GetDouble();
				case _DBTypeEnum.ByteArray: return GetBytes();
				case _DBTypeEnum.DateTime: return GetDateTime();
				case _DBTypeEnum.Obj: return GetObject();
				case _DBTypeEnum.Array: return GetArray();
				default: throw new PlayerIOError(ErrorCode.GeneralError, "Unknown DbValueType:" + Type);
			}
		}

		/// <summary>
		/// Writes a readable form used by the core ToString; strings are wrapped in quotes without
		/// escaping, byte arrays print only a placeholder, and objects and arrays recurse with the
		/// deeper indentation.
		/// </summary>
		internal void ToString(string indention, StringBuilder sb)
		{
			switch (Type)
			{
				case _DBTypeEnum.String: sb.Append('"').Append(GetString()).Append('"'); break;
				case _DBTypeEnum.Int: sb.Append(GetInt()); break;
				case _DBTypeEnum.UInt: sb.Append(GetUInt()); break;
				case _DBTypeEnum.Long: sb.Append(GetLong()); break;
				case _DBTypeEnum.Bool: sb.Append(GetBool()); break;
				case _DBTypeEnum.Float: sb.Append(GetFloat()); break;
				case _DBTypeEnum.Double: sb.Append(GetDouble()); break;
				case _DBTypeEnum.ByteArray: sb.Append("(byte array)"); break;
				case _DBTypeEnum.DateTime: sb.Append(GetDateTime().ToString()); break;
				case _DBTypeEnum.Obj: GetObject().Core.ToString(indention, sb); break;
				case _DBTypeEnum.Array: GetArray().Core.ToString(indention, sb); break;
			}
		}

		/// <summary>
		/// Holds a value together with the type tag given at construction; the concrete subclasses
		/// below fix that tag and expose the value through their one getter.
		/// </summary>
		public class TypeValue<T> : DatabaseValue
		{
			protected T Value;
			protected _DBTypeEnum type;
			public override _DBTypeEnum Type { get { return type; } }
			public TypeValue(_DBTypeEnum type, T value)
			{
				this.type = type; this.Value = value;
			}
		}

		public class StringValue : TypeValue<string>
		{
			public StringValue(string value) : base(_DBTypeEnum.String, value) { }
			public override string GetString() { return Value; }
		}

		public class IntValue : TypeValue<int>
		{
			public IntValue(int value) : base(_DBTypeEnum.Int, value) { }
			public override int GetInt() { return Value; }
		}

		public class UIntValue : TypeValue<uint>
		{
			public UIntValue(uint value) : base(_DBTypeEnum.UInt, value) { }
			public override uint GetUInt() { return Value; }
		}

		public class LongValue : TypeValue<long>
		{
			public LongValue(long value) : base(_DBTypeEnum.Long, value) { }
			public override long GetLong() { return Value; }
		}

		public class BoolValue : TypeValue<bool>
		{
			public BoolValue(bool value) : base(_DBTypeEnum.Bool, value) { }
			public override bool GetBool() { return Value; }
		}

		public class FloatValue : TypeValue<float>
		{
			public FloatValue(float value) : base(_DBTypeEnum.Float, value) { }
			public override float GetFloat() { return Value; }
		}

		public class DoubleValue : TypeValue<double>
		{
			public DoubleValue(double value) : base(_DBTypeEnum.Double, value) { }
			public override double GetDouble() { return Value; }
		}

		public class DateTimeValue : TypeValue<DateTime>
		{
			public DateTimeValue(DateTime value) : base(_DBTypeEnum.DateTime, value) { }
			public override DateTime GetDateTime() { return Value; }
		}

		public class ByteArrayValue : TypeValue<byte[]>
		{
			public ByteArrayValue(byte[] value) : base(_DBTypeEnum.ByteArray, value) { }
			public override byte[] GetBytes() { return Value; }
		}

		public class ObjectValue : TypeValue<DatabaseObject>
		{
			public ObjectValue(DatabaseObject value) : base(_DBTypeEnum.Obj, value) { }
			public override DatabaseObject GetObject() { return Value; }
		}

		public class ArrayValue : TypeValue<DatabaseArray>
		{
			public ArrayValue(DatabaseArray value) : base(_DBTypeEnum.Array, value) { }
			public override DatabaseArray GetArray() { return Value; }
		}
	}

	/// <summary>
	/// Wraps a value received from the server and reads its fields only on demand, checking the
	/// wire type tag in each getter before returning the field that matches it.
	/// </summary>
	class _ServerDatabaseValue : DatabaseValue
	{
		private ApiChannelBase.identifier231 value;

		// Cache these values to avoid rexepensive dbvalue conversion 
		// * and to store changes between enumeration if the traversal is done manually on dbarrays and dbobjects
		private byte[] clone = null;
		private DatabaseObject obj = null;
		private DatabaseArray array = null;

		/// <summary>
		/// The wrapped value's type tag decides both Type and which getter succeeds.
		/// </summary>
		public _ServerDatabaseValue(ApiChannelBase.identifier231 value)
		{
			this.value = value;
		}

		/// <summary>
		/// Maps the wire type tag onto the client enum one to one; an unknown tag throws.
		/// </summary>
		public override _DBTypeEnum Type
		{
			get
			{
				switch (value.identifier232)
				{
					case ApiChannelBase.ObjectValueType.String: return _DBTypeEnum.String;
					case ApiChannelBase.ObjectValueType.Int: return _DBTypeEnum.Int;
					case ApiChannelBase.ObjectValueType.UInt: return _DBTypeEnum.UInt;
					case ApiChannelBase.ObjectValueType.Long: return _DBTypeEnum.Long;
					case ApiChannelBase.ObjectValueType.Bool: return _DBTypeEnum.Bool;
					case ApiChannelBase.ObjectValueType.Float: return _DBTypeEnum.Float;
					case ApiChannelBase.ObjectValueType.Double: return _DBTypeEnum.Double;
					case ApiChannelBase.ObjectValueType.ByteArray: return _DBTypeEnum.ByteArray;
					case ApiChannelBase.ObjectValueType.DateTime: return _DBTypeEnum.DateTime;
					case ApiChannelBase.ObjectValueType.Obj: return _DBTypeEnum.Obj;
					case ApiChannelBase.ObjectValueType.Array: return _DBTypeEnum.Array;
					default: throw new Exception("Unexpected PlayerIOChannel.ValueType:" + value.identifier232);
				}
			}
		}

		public override string GetString()
		{
			if (value.identifier232 == ApiChannelBase.ObjectValueType.String)
				return value.identifier233;
			throw WrongType("a string");
		}

		public override int GetInt()
		{
			if (value.identifier232 == ApiChannelBase.ObjectValueType.Int)
				return value.identifier234;
			throw WrongType("an integer");
		}

		public override uint GetUInt()
		{
			if (value.identifier232 == ApiChannelBase.ObjectValueType.UInt)
				return value.identifier235;
			throw WrongType("an uint");
		}

		public override long GetLong()
		{
			if (value.identifier232 == ApiChannelBase.ObjectValueType.Long)
				return value.identifier236;
			throw WrongType("a long");
		}

		public override bool GetBool()
		{
			if (value.identifier232 == ApiChannelBase.ObjectValueType.Bool)
				return value.identifier237;
			throw WrongType("a boolean");
		}

		public override float GetFloat()
		{
			if (value.identifier232 == ApiChannelBase.ObjectValueType.Float)
				return value.identifier238;
			throw WrongType("a float");
		}

		public override double GetDouble()
		{
			if (value.identifier232 == ApiChannelBase.ObjectValueType.Double)
				return value.identifier239;
			throw WrongType("a double");
		}

		/// <summary>
		/// The copy is made once and cached, so every call returns the same array; edits to it are
		/// seen by later calls but never reach the wrapped server value.
		/// </summary>
		public override byte[] GetBytes()
		{
			if (value.identifier232 == ApiChannelBase.ObjectValueType.ByteArray)
			{
				//clone the array to make sure that any changes aren't stored internally.

				if (clone == null)
				{
					byte[] current = value.identifier240;
					clone = new byte[current.Length];
					Array.Copy(current, clone, current.Length);
				}
				return clone;
			}
			throw WrongType("a byte array (byte[])");
		}

		/// <summary>
		/// The field counts milliseconds from 1970-01-01, so 86400000 gives 1970-01-02 00:00; the
		/// result has an unspecified DateTimeKind.
		/// </summary>
		public override DateTime GetDateTime()
		{
			if (value.identifier232 == ApiChannelBase.ObjectValueType.DateTime)
			{
				return new DateTime(1970, 1, 1).AddMilliseconds(value.identifier241);
			}
			throw WrongType("a datetime");
		}

		/// <summary>
		/// The wrapper is created on the first call and cached, so changes made through the
		/// returned object are still there on the next GetObject.
		/// </summary>
		public override DatabaseObject GetObject()
		{
			if (value.identifier232 == ApiChannelBase.ObjectValueType.Obj)
				//yes I know, this return expression is pretty twisted
				return obj ?? (obj = new childDatabaseObject(new _ObjCore(value.identifier243)));
			else throw WrongType("an object");
		}

		/// <summary>
		/// Same caching as GetObject: one array wrapper per value, created on first use.
		/// </summary>
		public override DatabaseArray GetArray()
		{
			if (value.identifier232 == ApiChannelBase.ObjectValueType.Array)
				//yes I know, this return expression is pretty twisted
				return array ?? (array = new CoreDatabaseArray(new _ArrCore(value.identifier242)));
			else throw WrongType("an array");
		}
	}

	#endregion
}

namespace PlayerIOClient
{
	#region _ErrorLog
	/// <summary>
	/// Logging surface with one abstract entry point; both convenience overloads funnel into it
	/// with the missing parts passed as null.
	/// </summary>
	public abstract class ErrorLog
	{
		public abstract void WriteError(string error, string details, string stacktrace, System.Collections.Generic.Dictionary<string, string> extraData);

		public void WriteError(string error)
		{
			WriteError(error, null, null, null);
		}

		/// <summary>
		/// Reads Message and StackTrace from the exception, so it must not be null.
		/// </summary>
		public void WriteError(string error, Exception exception)
		{
			WriteError(error, exception.Message, exception.StackTrace, null);
		}
	}
	#endregion
}

namespace PlayerIOClient.Internal
{
	/// <summary>
	/// Sends each error through the message channel with the given source tag.
	/// </summary>
	internal class ClientErrorLog : ErrorLog
	{
		private string source;
		private Messages channel;

		public ClientErrorLog(Messages channel, string source)
		{
			this.channel = channel;
			this.source = source;
		}

		public override void WriteError(string error, string details, string stacktrace, System.Collections.Generic.Dictionary<string, string> extraData)
		{
			try
			{
				//fire and forget
				channel.WriteError(source, error, details, stacktrace, extraData, null, delegate(PlayerIOError err) { });
			}
			catch
			{
				//ignore errors that might occur in the error logger.
			}
		}
	}
}

namespace PlayerIOClient
{
	/// <summary>
	/// Room operations are abstract and asynchronous; the short overloads below forward with a null
	/// error callback.
	/// </summary>
	public abstract class Multiplayer
	{
		public abstract void CreateRoom(string roomId, string roomType, bool visible, Dictionary<string, string> roomData, Callback<string> successCallback, Callback<PlayerIOError> errorCallback);
		public abstract void JoinRoom(string roomId, Dictionary<string, string> joinData, Callback<Connection> successCallback, Callback<PlayerIOError> errorCallback);
		public abstract void ListRooms(string roomType, Dictionary<string, string> searchCriteria, int resultLimit, int resultOffset, Callback<RoomInfo[]> successCallback, Callback<PlayerIOError> errorCallback);
		public abstract void CreateJoinRoom(string roomId, string roomType, bool visible, Dictionary<string, string> roomData, Dictionary<string, string> joinData, Callback<Connection> successCallback, Callback<PlayerIOError> errorCallback);

		/// <summary>
		/// Alias kept for compatibility; reads and writes go straight to DevelopmentServer.
		/// </summary>
		[Obsolete("Please use DevelopmentServer property instead")]
		public ServerEndpoint DevServer
		{
			get { return DevelopmentServer; }
			set { DevelopmentServer = value; }
		}

		public ServerEndpoint DevelopmentServer { get; set; }

		public bool UseSecureConnections { get; set; }

		public void CreateRoom(string roomId, string roomType, bool visible, Dictionary<string, string> roomData, Callback<string> successCallback)
		{
			CreateRoom(roomId, roomType, visible, roomData, successCallback, null);
		}

		public void JoinRoom(string roomId, Dictionary<string, string> joinData, Callback<Connection> successCallback)
		{
			JoinRoom(roomId, joinData, successCallback, null);
		}

		public void ListRooms(string roomType, Dictionary<string, string> searchCriteria, int resultLimit, int resultOffset, Callback<RoomInfo[]> successCallback)
		{
			ListRooms(roomType, searchCriteria, resultLimit, resultOffset, successCallback, null);
		}

		public void CreateJoinRoom(string roomId, string roomType, bool visible, Dictionary<string, string> roomData, Dictionary<string, string> joinData, Callback<Connection> successCallback)
		{
			CreateJoinRoom(roomId, roomType, visible, roomData, joinData, successCallback, null);
		}
	}
}

namespace PlayerIOClient.Internal
{
	/// <summary>
	/// Implements the room calls over the message channel and opens socket connections to the
	/// endpoints it returns. Every channel call passes whether a development server is set, and
	/// results of connection attempts reach the caller through the Unity main-thread dispatcher.
	/// </summary>
	internal class JSMultiplayer : Multiplayer
	{
		private Messages channel;
		private Action<string> debugChannel;

		public JSMultiplayer(Messages channel)
		{
			this.channel = channel;
		}

		public override void CreateRoom(string roomId, string roomType, bool visible, Dictionary<string, string> roomData, Callback<string> successCallback, Callback<PlayerIOError> errorCallback)
		{
			channel.CreateRoom(roomId, roomType, visible, roomData, DevelopmentServer != null, successCallback, errorCallback);
		}

		public override void JoinRoom(string roomId, Dictionary<string, string> joinData, Callback<Connection> successCallback, Callback<PlayerIOError> errorCallback)
		{
			// A successful join reply carries a join key and a list of endpoints; the list is
			// reordered or replaced by filterEndpoints before any connection attempt. If no
			// success callback was given, no connection is opened.
			channel.JoinRoom(roomId, joinData, DevelopmentServer != null, delegate(ApiChannelBase.identifier168 result)
			{
				if (successCallback != null)
					connect(filterEndpoints(result.identifier170), result.identifier169, joinData, successCallback, errorCallback);
			}, errorCallback);
		}

		public override void ListRooms(string roomType, Dictionary<string, string> searchCriteria, int resultLimit, int resultOffset, Callback<RoomInfo[]> successCallback, Callback<PlayerIOError> errorCallback)
		{
			// A null room list from the channel becomes an empty array, so the callback never
			// receives null.
			channel.ListRooms(roomType, searchCriteria, resultLimit, resultOffset, DevelopmentServer != null, delegate(RoomInfo[] rooms)
			{
				if (successCallback != null)
					successCallback(rooms ?? new RoomInfo[0]);
			}, errorCallback);
		}

		public override void CreateJoinRoom(string roomId, string roomType, bool visible, Dictionary<string, string> roomData, Dictionary<string, string> joinData, Callback<Connection> successCallback, Callback<PlayerIOError> errorCallback)
		{
			channel.CreateJoinRoom(roomId, roomType, visible, roomData, joinData, DevelopmentServer != null, delegate(ApiChannelBase.identifier182 result)
			{
				// Debug messages are emitted only when debugChannel is non-null.
				if (debugChannel != null)
					debugChannel("got join room response from api server");

				if (successCallback != null)
					connect(filterEndpoints(result.identifier185), result.identifier184, joinData, successCallback, errorCallback);
			}, errorCallback);
		}

		/// <summary>
		/// Blocking wrapper over connect: the calling thread waits until either callback fires,
		/// then returns the connection or throws the error received.
		/// </summary>
		private Connection syncConnect(List<ApiChannelBase.identifier171> endpoints, string joinKey, Dictionary<string, string> joinData)
		{
			ManualResetEvent evt = new ManualResetEvent(false);
			PlayerIOError resultError = null;
			Connection resultConnection = null;

			connect(endpoints, joinKey, joinData, delegate(Connection connection)
			{
				resultConnection = connection;
				evt.Set();
			}, delegate(PlayerIOError error)
			{
				resultError = error;
				evt.Set();
			}
			);

			evt.WaitOne();
			if (resultConnection != null)
				return resultConnection;
			else
				throw resultError;
		}

		/// <summary>
		/// Tries the first endpoint; on failure it removes that entry from the list it was given
		/// and calls itself on what remains. With three endpoints where the first two fail, the
		/// third is tried after two removals and its result is what the caller sees. The list must
		/// hold at least one endpoint.
		/// </summary>
		private void connect(List<ApiChannelBase.identifier171> endpoints, string joinKey, Dictionary<string, string> joinData, Callback<Connection> successCallback, Callback<PlayerIOError> errorCallback)
		{
			if (debugChannel != null)
				debugChannel("Connecting to: " + endpoints[0].identifier172 + ":" + endpoints[0].identifier173);

			new SocketConnection(_EndpointConverter.Convert(endpoints[0]), joinKey, joinData, delegate(Connection connection)
			{
				fireCallback(successCallback, connection);
			}, delegate(PlayerIOError error)
			{
				if (debugChannel != null)
					debugChannel(string.Format("Error connecting to: {0}:{1} {2}", endpoints[0].identifier172, endpoints[0].identifier173, error.Message));

				// Only the error from the last endpoint reaches errorCallback; earlier failures
				// are reported only to the debug channel.
				if (endpoints.Count > 1)
				{
					//try connect to the next one in the list
					endpoints.RemoveAt(0);
					connect(endpoints, joinKey, joinData, successCallback, errorCallback);
				}
				else
				{
					if (debugChannel != null)
						debugChannel("No more endpoints to try, failing completely and calling errorCallback.");

					if (errorCallback != null)
						fireCallback(errorCallback, error);
				}
			}
			, UseSecureConnections
			);
		}

		/// <summary>
		/// Queues the callback with its value on the Unity main-thread dispatcher instead of
		/// calling it on the socket's thread.
		/// </summary>
		private void fireCallback<T>(Callback<T> callback, T value)
		{
			UnityMainThreadDispatcher.Enqueue(new UnityMainThreadDispatcher.DispatcherItem<T>() { Callback = callback, Value = value }, true);
		}

		/// <summary>
		/// With a development server set, the server's list is replaced by that single address and
		/// port. On a mobile carrier network, ports of 1024 or above are moved ahead of the lower
		/// ones; otherwise the list is returned as is.
		/// </summary>
		private List<ApiChannelBase.identifier171> filterEndpoints(List<ApiChannelBase.identifier171> endpoints)
		{
			if (DevelopmentServer != null)
			{
				endpoints = new List<ApiChannelBase.identifier171>();
				endpoints.Add(new ApiChannelBase.identifier171() { identifier172 = DevelopmentServer.Address, identifier173 = DevelopmentServer.Port });
			}
			else if (UnityEngine.Application.internetReachability == UnityEngine.NetworkReachability.ReachableViaCarrierDataNetwork)
			{
				//Move exotich ports to the head of the list
				List<ApiChannelBase.identifier171> filteredEndpoints = new List<ApiChannelBase.identifier171>();
				foreach (var endpoint in endpoints)
				{
					// Low ports are appended in order while higher ports are each inserted at the
					// front, which also reverses them: [80, 8184, 443, 9000] becomes [9000, 8184,
					// 80, 443].
					if (endpoint.identifier173 < 1024)
					{
						filteredEndpoints.Add(endpoint);
					}
					else
					{
						filteredEndpoints.Insert(0, endpoint);
					}
				}
				return filteredEndpoints;
			}
			return endpoints;
		}
	}
}
