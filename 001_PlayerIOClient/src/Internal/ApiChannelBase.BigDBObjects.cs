using System.Collections.Generic;
using System;
using System.Net.Sockets;
using System.Security.Cryptography;

#if UNITY_WIIU
using UnityEngine;
#endif

namespace PlayerIOClient
{
	namespace Internal
	{
		public abstract partial class ApiChannelBase
		{
			public partial class identifier228 :  IProtobufMessage {
				   public int CalculateSize(object sizeCacheId) {
					  if (cachedSizeId == sizeCacheId) return cachedSize;
					  int tot = 0;
					  
					  if(this.identifier229 != null) tot += identifier1021.GetTagSize(1) + identifier1021.GetStringSize(this.identifier229);
					  if(this.identifier230 != null) tot += identifier1021.GetTagSize(2) + identifier1021.GetMessageSize(this.identifier230,sizeCacheId);
					  cachedSizeId = sizeCacheId;
					  cachedSize = tot;
					   return tot;
				   }


			}
			public class identifier231 :  IProtobufMessage {
				private Object cachedSizeId = null;
				private int cachedSize = 0;
				
				private ApiChannelBase.ObjectValueType valueType;
				public ApiChannelBase.ObjectValueType identifier232 { get { return valueType; } set { valueType = value; } }
				private string stringValue;
				public string identifier233 { get { return stringValue; } set { stringValue = value; } }
				private int intValue;
				public int identifier234 { get { return intValue; } set { intValue = value; } }
				private uint uintValue;
				public uint identifier235 { get { return uintValue; } set { uintValue = value; } }
				private long longValue;
				public long identifier236 { get { return longValue; } set { longValue = value; } }
				private bool boolValue;
				public bool identifier237 { get { return boolValue; } set { boolValue = value; } }
				private float floatValue;
				public float identifier238 { get { return floatValue; } set { floatValue = value; } }
				private double doubleValue;
				public double identifier239 { get { return doubleValue; } set { doubleValue = value; } }
				private byte[] byteArrayValue;
				public byte[] identifier240 { get { return byteArrayValue; } set { byteArrayValue = value; } }
				private long dateTimeValue;
				public long identifier241 { get { return dateTimeValue; } set { dateTimeValue = value; } }
				private List<ApiChannelBase.identifier244> arrayProperties;
				   public List<ApiChannelBase.identifier244> identifier242 {
						get { return arrayProperties; }
						set { arrayProperties = value; }
					}
				private List<ApiChannelBase.identifier228> objectProperties;
				   public List<ApiChannelBase.identifier228> identifier243 {
						get { return objectProperties; }
						set { objectProperties = value; }
					}
				
				  

				   public void Serialize(identifier1022 writer, object sizeCacheId) {
					  if(identifier232 != 0) {
						 writer.WriteTag(1, WireType.Varint);
						 writer.WriteInt32((int)identifier232);
					  }
					  if (identifier233 != null) {
						 writer.WriteTag(2, WireType.LengthDelimited);
						 writer.WriteString(identifier233);
					  }
					  if(identifier234 != 0) {
						 writer.WriteTag(3, WireType.Varint);
						 writer.WriteInt32(identifier234);
					  }
					  if(identifier235 != 0) {
						 writer.WriteTag(4, WireType.Varint);
						 writer.WriteUInt32(identifier235);
					  }
					  if(identifier236 != 0) {
						 writer.WriteTag(5, WireType.Varint);
						 writer.WriteInt64(identifier236);
					  }
					  if(identifier237 != false) {
						 writer.WriteTag(6, WireType.Varint);
						 writer.WriteBool(identifier237);
					  }
					  if(identifier238 != 0) {
						 writer.WriteTag(7, WireType.Fixed32);
						 writer.WriteFloat(identifier238);
					  }
					  if(identifier239 != 0) {
						 writer.WriteTag(8, WireType.Fixed64);
						 writer.WriteDouble(identifier239);
					  }
					  if (identifier240 != null) {
						 writer.WriteTag(9, WireType.LengthDelimited);
						 writer.WriteBytes(identifier240);
					  }
					  if(identifier241 != 0) {
						 writer.WriteTag(10, WireType.Varint);
						 writer.WriteInt64(identifier241);
					  }
					  if(identifier242 != null && identifier242.Count > 0){
						 foreach(ApiChannelBase.identifier244 prop in identifier242)
						 {
							if (prop == null)
							   continue;
							writer.WriteTag(11, WireType.LengthDelimited);
							writer.WriteMessage(prop,sizeCacheId);
						 }
					  }
					  if(identifier243 != null && identifier243.Count > 0){
						 foreach(ApiChannelBase.identifier228 prop in identifier243)
						 {
							if (prop == null)
							   continue;
							writer.WriteTag(12, WireType.LengthDelimited);
							writer.WriteMessage(prop,sizeCacheId);
						 }
					  }
				   }
				   public void Deserialize(identifier1020 reader) {
					  int num;WireType type;
					  while(reader.ReadHeader(out num,out type)) {
						 switch(num) {
							case 1:
							   if (type == WireType.Varint) {
								  identifier232 = (ObjectValueType) reader.ReadInt32();
							   } else { throw new ProtobufException.InvalidProtobufStream(1,"ValueType"); }
							   break;
							case 2:
							   if (type == WireType.LengthDelimited) { 
								  identifier233 = reader.ReadString();
							   } else { throw new ProtobufException.InvalidProtobufStream(2,"String"); }
							   break;
							case 3:
							   if (type == WireType.Varint) {
								  identifier234 = reader.ReadInt32();
							   } else { throw new ProtobufException.InvalidProtobufStream(3,"Int"); }
							   break;
							case 4:
							   if (type == WireType.Varint) {
								  identifier235 = reader.ReadUInt32();
							   } else { throw new ProtobufException.InvalidProtobufStream(4,"UInt"); }
							   break;
							case 5:
							   if (type == WireType.Varint) {
								  identifier236 = reader.ReadInt64();
							   } else { throw new ProtobufException.InvalidProtobufStream(5,"Long"); }
							   break;
							case 6:
							   if (type == WireType.Varint) {
								  identifier237 = reader.ReadBool();
							   } else { throw new ProtobufException.InvalidProtobufStream(6,"Bool"); }
							   break;
							case 7:
							   if (type == WireType.Fixed32) {
								  identifier238 = reader.ReadFloat();
							   } else { throw new ProtobufException.InvalidProtobufStream(7,"Float"); }
							   break;
							case 8:
							   if (type == WireType.Fixed64) {
								  identifier239 = reader.ReadDouble();
							   } else { throw new ProtobufException.InvalidProtobufStream(8,"Double"); }
							   break;
							case 9:
							   if (type == WireType.LengthDelimited) { 
								  identifier240 = reader.ReadBytes();
							   } else { throw new ProtobufException.InvalidProtobufStream(9,"ByteArray"); }
							   break;
							   
							case 10:
							   if (type == WireType.Varint) {
								  identifier241 = reader.ReadInt64();
							   } else { throw new ProtobufException.InvalidProtobufStream(10,"DateTime"); }
							   break;
							case 11:
							   if (type == WireType.LengthDelimited){ 
								  if(identifier242 == null) identifier242 = new List<ApiChannelBase.identifier244>();
								  identifier242.Add(reader.ReadMessage<ApiChannelBase.identifier244>(new ApiChannelBase.identifier244() {}));
							   } else { throw new ProtobufException.InvalidProtobufStream(11,"ArrayProperties"); }
							   break;
							case 12:
							   if (type == WireType.LengthDelimited){ 
								  if(identifier243 == null) identifier243 = new List<ApiChannelBase.identifier228>();
								  identifier243.Add(reader.ReadMessage<ApiChannelBase.identifier228>(new ApiChannelBase.identifier228() {}));
							   } else { throw new ProtobufException.InvalidProtobufStream(12,"ObjectProperties"); }
							   break;

							default:
							   reader.Skip(num,type);
							   break;
						 }
					  }
				   }
				   public int CalculateSize(object sizeCacheId) {
					  if (cachedSizeId == sizeCacheId) return cachedSize;
					  int tot = 0;
					  
					  
					  if(this.identifier232 != 0) tot += identifier1021.GetTagSize(1) + identifier1021.GetInt32Size((int)this.identifier232);
					  if(this.identifier233 != null) tot += identifier1021.GetTagSize(2) + identifier1021.GetStringSize(this.identifier233);
					  if(this.identifier234 != 0) tot += identifier1021.GetTagSize(3) + identifier1021.GetInt32Size(this.identifier234);
					  if(this.identifier235 != 0) tot += identifier1021.GetTagSize(4) + identifier1021.GetUInt32Size(this.identifier235);
					  if(this.identifier236 != 0) tot += identifier1021.GetTagSize(5) + identifier1021.GetInt64Size(this.identifier236);
					  if(this.identifier237 != false) tot += identifier1021.GetTagSize(6) + identifier1021.GetBoolSize(this.identifier237);
					  if(this.identifier238 != 0) tot += identifier1021.GetTagSize(7) + identifier1021.GetFloatSize(this.identifier238);
					  if(this.identifier239 != 0) tot += identifier1021.GetTagSize(8) + identifier1021.GetDoubleSize(this.identifier239);
					  if(this.identifier240 != null) tot += identifier1021.GetTagSize(9) + identifier1021.GetBytesSize(this.identifier240);
					  if(this.identifier241 != 0) tot += identifier1021.GetTagSize(10) + identifier1021.GetInt64Size(this.identifier241);
					  if(this.identifier242 != null && this.identifier242.Count > 0){
						 foreach(ApiChannelBase.identifier244 prop in this.identifier242)
						 {
							if(prop == null) continue;
							tot += identifier1021.GetTagSize(11) + identifier1021.GetMessageSize(prop,sizeCacheId);
						 }
					  }
					  if(this.identifier243 != null && this.identifier243.Count > 0){
						 foreach(ApiChannelBase.identifier228 prop in this.identifier243)
						 {
							if(prop == null) continue;
							tot += identifier1021.GetTagSize(12) + identifier1021.GetMessageSize(prop,sizeCacheId);
						 }
					  }
					  cachedSizeId = sizeCacheId;
					  cachedSize = tot;
					   return tot;
				   }
				

			}

			public class identifier244 :  IProtobufMessage {
				private Object cachedSizeId = null;
				private int cachedSize = 0;
				
				private int index;
				public int identifier245 { get { return index; } set { index = value; } }
				private ApiChannelBase.identifier231 propertyValue;
				public ApiChannelBase.identifier231 identifier246 { get { return propertyValue; } set { propertyValue = value; } }
				
				  

				   public void Serialize(identifier1022 writer, object sizeCacheId) {
					  if(identifier245 != 0) {
						 writer.WriteTag(1, WireType.Varint);
						 writer.WriteInt32(identifier245);
					  }
					  if(this.identifier246 != null) {
						 writer.WriteTag(2, WireType.LengthDelimited);
						 writer.WriteMessage(this.identifier246,sizeCacheId);
					  }
				   }
				   public void Deserialize(identifier1020 reader) {
					  int num;WireType type;
					  while(reader.ReadHeader(out num,out type)) {
						 switch(num) {
							case 1:
							   if (type == WireType.Varint) {
								  identifier245 = reader.ReadInt32();
							   } else { throw new ProtobufException.InvalidProtobufStream(1,"Index"); }
							   break;
							case 2:
							   if (type == WireType.LengthDelimited) { 
								  this.identifier246 = reader.ReadMessage<ApiChannelBase.identifier231>(new ApiChannelBase.identifier231() {});
							   } else { throw new ProtobufException.InvalidProtobufStream(2,"Value"); }
							   break;
							default:
							   reader.Skip(num,type);
							   break;
						 }
					  }
				   }
				   public int CalculateSize(object sizeCacheId) {
					  if (cachedSizeId == sizeCacheId) return cachedSize;
					  int tot = 0;
					  
					  if(identifier245 != 0) tot += identifier1021.GetTagSize(1) + identifier1021.GetInt32Size(identifier245);
					  if(this.identifier246 != null) tot += identifier1021.GetTagSize(2) + identifier1021.GetMessageSize(identifier246,sizeCacheId);
					  
					  cachedSizeId = sizeCacheId;
					  cachedSize = tot;
					   return tot;
				   }
				

			}

			public class identifier247 :  IProtobufMessage {
				private Object cachedSizeId = null;
				private int cachedSize = 0;
				private List<ApiChannelBase.identifier249> objects;
				   public List<ApiChannelBase.identifier249> identifier248 {
						get { return objects; }
						set { objects = value; }
					}
				
				  

				   public void Serialize(identifier1022 writer, object sizeCacheId) {
					  if(identifier248 != null && identifier248.Count > 0){
						 foreach(ApiChannelBase.identifier249 prop in identifier248)
						 {
							if (prop == null)
							   continue;
							writer.WriteTag(1, WireType.LengthDelimited);
							writer.WriteMessage(prop,sizeCacheId);
						 }
					  }
				   }
				   public void Deserialize(identifier1020 reader) {
					  int num;WireType type;
					  while(reader.ReadHeader(out num,out type)) {
						 switch(num) {
							case 1:
							   if (type == WireType.LengthDelimited) { 
								  if(identifier248 == null) identifier248 = new List<ApiChannelBase.identifier249>();
								  identifier248.Add(reader.ReadMessage<ApiChannelBase.identifier249>(new ApiChannelBase.identifier249() {}));
							   } else { throw new ProtobufException.InvalidProtobufStream(1,"Objects"); }
							   break;
							default:
							   reader.Skip(num,type);
							   break;
						 }
					  }
				   }
				   public int CalculateSize(object sizeCacheId) {
					  if (cachedSizeId == sizeCacheId) return cachedSize;
					  int tot = 0;
					  
					  if(identifier248 != null && identifier248.Count > 0){
						 foreach(ApiChannelBase.identifier249 prop in identifier248)
						 {
							if(prop == null) continue;
							tot += identifier1021.GetTagSize(1) + identifier1021.GetMessageSize(prop,sizeCacheId);
						 }
					  }
					  cachedSizeId = sizeCacheId;
					  cachedSize = tot;
					   return tot;
				   }
				

			}

			public class identifier249 :  IProtobufMessage {
				private Object cachedSizeId = null;
				private int cachedSize = 0;
				
				private string key;
				public string identifier250 { get { return key; } set { key = value; } }
				private string version;
				public string identifier251 { get { return version; } set { version = value; } }
				private List<ApiChannelBase.identifier228> properties;
				   public List<ApiChannelBase.identifier228> identifier252 {
						get { return properties; }
						set { properties = value; }
					}
				private uint creator;
				public uint identifier253 { get { return creator; } set { creator = value; } }
				
				  

				   public void Serialize(identifier1022 writer, object sizeCacheId) {
					  if (identifier250 != null) {
						 writer.WriteTag(1, WireType.LengthDelimited);
						 writer.WriteString(identifier250);
					  }
					  if (identifier251 != null) {
						 writer.WriteTag(2, WireType.LengthDelimited);
						 writer.WriteString(identifier251);
					  }
					  if(identifier252 != null && identifier252.Count > 0){
						 foreach(ApiChannelBase.identifier228 prop in identifier252)
						 {
							if (prop == null)
							   continue;
							writer.WriteTag(3, WireType.LengthDelimited);
							writer.WriteMessage(prop,sizeCacheId);
						 }
					  }
					  if(identifier253 != 0) {
						 writer.WriteTag(4, WireType.Varint);
						 writer.WriteUInt32(identifier253);
					  }
				   }
				   public void Deserialize(identifier1020 reader) {
					  int num;WireType type;
					  while(reader.ReadHeader(out num,out type)) {
						 switch(num) {
							case 1:
							   if (type == WireType.LengthDelimited) { 
								  identifier250 = reader.ReadString();
							   } else { throw new ProtobufException.InvalidProtobufStream(1,"Key"); }
							   break;
							case 2:
							   if (type == WireType.LengthDelimited) { 
								  identifier251 = reader.ReadString();
							   } else { throw new ProtobufException.InvalidProtobufStream(2,"Version"); }
							   break;
							case 3:
							   if (type == WireType.LengthDelimited){ 
								  if(identifier252 == null) identifier252 = new List<ApiChannelBase.identifier228>();
								  identifier252.Add(reader.ReadMessage<ApiChannelBase.identifier228>(new ApiChannelBase.identifier228() {}));
							   } else { throw new ProtobufException.InvalidProtobufStream(3,"Properties"); }
							   break;    
							case 4:
							   if (type == WireType.Varint) {
								  identifier253 = reader.ReadUInt32();
							   } else { throw new ProtobufException.InvalidProtobufStream(4,"Creator"); }
							   break;
							default:
							   reader.Skip(num,type);
							   break;
						 }
					  }
				   }
				   public int CalculateSize(object sizeCacheId) {
					  if (cachedSizeId == sizeCacheId) return cachedSize;
					  int tot = 0;
					  
					  if(identifier250 != null) tot += identifier1021.GetTagSize(1) + identifier1021.GetStringSize(identifier250);
					  if(identifier251 != null) tot += identifier1021.GetTagSize(2) + identifier1021.GetStringSize(identifier251);
					  if(identifier252 != null && identifier252.Count > 0){
						 foreach(ApiChannelBase.identifier228 prop in identifier252)
						 {
							if(prop == null) continue;
							tot += identifier1021.GetTagSize(3) + identifier1021.GetMessageSize(prop,sizeCacheId);
						 }
					  }
					  if(identifier253 != 0) tot += identifier1021.GetTagSize(4) + identifier1021.GetUInt32Size(identifier253);
					  cachedSizeId = sizeCacheId;
					  cachedSize = tot;
					   return tot;
				   }
				

			}
			//Common methods and fields for all callers
			
			public abstract class identifier255<T>
			{
				public ApiChannelBase Channel;
				
				bool inUse;
				
				Callback<T> onSuccess;
				
				public List<ApiChannelBase.identifier224> Objects;
				public bool LoadExisting;

				
				public T Call()
				{
					ApiChannelBase.identifier247 output = (ApiChannelBase.identifier247)Channel.Call<ApiChannelBase.identifier221, ApiChannelBase.identifier247, PlayerIOError>(82, new identifier221 {
						identifier222 = Objects,
						 identifier223 = LoadExisting}
					);
					return Convert(output);
				}
				
				public void CallAsync(Callback<T> onSuccess, Callback<PlayerIOError> onError)
				{
					if (inUse) throw new Exception("Caller already in use");
					inUse = true;
					
					this.onSuccess = onSuccess;
					
					Channel.Call<ApiChannelBase.identifier221, ApiChannelBase.identifier247, PlayerIOError>(82
						, new identifier221 {
							identifier222 = Objects,
							 identifier223 = LoadExisting}
						, new Callback<ApiChannelBase.identifier247>(success),
						onError);
				}
				
				void success(ApiChannelBase.identifier247 output)
				{
					T newOut = Convert(output);
					if (onSuccess != null)
						onSuccess(newOut);
				}

				public abstract T Convert(ApiChannelBase.identifier247 output);
			}
			
			public class identifier256 :  IProtobufMessage {
				private Object cachedSizeId = null;
				private int cachedSize = 0;
				private List<ApiChannelBase.identifier258> objectIds;
				   public List<ApiChannelBase.identifier258> identifier257 {
						get { return objectIds; }
						set { objectIds = value; }
					}
				
				  

				   public void Serialize(identifier1022 writer, object sizeCacheId) {
					  if(identifier257 != null && identifier257.Count > 0){
						 foreach(ApiChannelBase.identifier258 prop in identifier257)
						 {
							if (prop == null)
							   continue;
							writer.WriteTag(1, WireType.LengthDelimited);
							writer.WriteMessage(prop,sizeCacheId);
						 }
					  }
				   }
				   public void Deserialize(identifier1020 reader) {
					  int num;WireType type;
					  while(reader.ReadHeader(out num,out type)) {
						 switch(num) {
							case 1:
							   if (type == WireType.LengthDelimited) { 
								  if(identifier257 == null) identifier257 = new List<ApiChannelBase.identifier258>();
								  identifier257.Add(reader.ReadMessage<ApiChannelBase.identifier258>(new ApiChannelBase.identifier258() {}));
							   } else { throw new ProtobufException.InvalidProtobufStream(1,"ObjectIds"); }
							   break;
							default:
							   reader.Skip(num,type);
							   break;
						 }
					  }
				   }
				   public int CalculateSize(object sizeCacheId) {
					  if (cachedSizeId == sizeCacheId) return cachedSize;
					  int tot = 0;
					  
					  if(identifier257 != null && identifier257.Count > 0){
						 foreach(ApiChannelBase.identifier258 prop in identifier257)
						 {
							if(prop == null) continue;
							tot += identifier1021.GetTagSize(1) + identifier1021.GetMessageSize(prop,sizeCacheId);
						 }
					  }
					  cachedSizeId = sizeCacheId;
					  cachedSize = tot;
					   return tot;
				   }
				

			}

			public class identifier258 :  IProtobufMessage {
				private Object cachedSizeId = null;
				private int cachedSize = 0;
				
				private string table;
				public string identifier259 { get { return table; } set { table = value; } }
				private List<string> keys;
				   public List<string> identifier260 {
						get { return keys; }
						set { keys = value; }
					}
				
				  

				   public void Serialize(identifier1022 writer, object sizeCacheId) {
					  if (identifier259 != null) {
						 writer.WriteTag(1, WireType.LengthDelimited);
						 writer.WriteString(identifier259);
					  }
					  if(identifier260 != null && identifier260.Count > 0){
						 foreach(string prop in identifier260)
						 {
							if (prop == null)
							   continue;
							writer.WriteTag(2, WireType.LengthDelimited);
							writer.WriteString(prop);
						 }
					  }
				   }
				   public void Deserialize(identifier1020 reader) {
					  int num;WireType type;
					  while(reader.ReadHeader(out num,out type)) {
						 switch(num) {
							case 1:
							   if (type == WireType.LengthDelimited) { 
								  identifier259 = reader.ReadString();
							   } else { throw new ProtobufException.InvalidProtobufStream(1,"Table"); }
							   break;
							case 2:
							   if (type == WireType.LengthDelimited){ 
								  if(identifier260 == null) identifier260 = new List<string>();
								  identifier260.Add(reader.ReadString());
							   } else { throw new ProtobufException.InvalidProtobufStream(2,"Keys"); }
							   break;
							default:
							   reader.Skip(num,type);
							   break;
						 }
					  }
				   }
				   public int CalculateSize(object sizeCacheId) {
					  if (cachedSizeId == sizeCacheId) return cachedSize;
					  int tot = 0;
					  
					  if(identifier259 != null) tot += identifier1021.GetTagSize(1) + identifier1021.GetStringSize(identifier259);
					  if(identifier260 != null && identifier260.Count > 0){
						 foreach(string prop in identifier260)
						 {
							if(prop == null) continue;
							tot += identifier1021.GetTagSize(2) + identifier1021.GetStringSize(prop);
						 }
					  }
					  cachedSizeId = sizeCacheId;
					  cachedSize = tot;
					   return tot;
				   }
				

			}

			public class identifier261 :  IProtobufMessage {
				private Object cachedSizeId = null;
				private int cachedSize = 0;
				private List<ApiChannelBase.identifier249> objects;
				   public List<ApiChannelBase.identifier249> identifier262 {
						get { return objects; }
						set { objects = value; }
					}
				
				  

				   public void Serialize(identifier1022 writer, object sizeCacheId) {
					  if(identifier262 != null && identifier262.Count > 0){
						 foreach(ApiChannelBase.identifier249 prop in identifier262)
						 {
							if (prop == null)
							   continue;
							writer.WriteTag(1, WireType.LengthDelimited);
							writer.WriteMessage(prop,sizeCacheId);
						 }
					  }
				   }
				   public void Deserialize(identifier1020 reader) {
					  int num;WireType type;
					  while(reader.ReadHeader(out num,out type)) {
						 switch(num) {
							case 1:
							   if (type == WireType.LengthDelimited) { 
								  if(identifier262 == null) identifier262 = new List<ApiChannelBase.identifier249>();
								  identifier262.Add(reader.ReadMessage<ApiChannelBase.identifier249>(new ApiChannelBase.identifier249() {}));
							   } else { throw new ProtobufException.InvalidProtobufStream(1,"Objects"); }
							   break;
							default:
							   reader.Skip(num,type);
							   break;
						 }
					  }
				   }
				   public int CalculateSize(object sizeCacheId) {
					  if (cachedSizeId == sizeCacheId) return cachedSize;
					  int tot = 0;
					  
					  if(identifier262 != null && identifier262.Count > 0){
						 foreach(ApiChannelBase.identifier249 prop in identifier262)
						 {
							if(prop == null) continue;
							tot += identifier1021.GetTagSize(1) + identifier1021.GetMessageSize(prop,sizeCacheId);
						 }
					  }
					  cachedSizeId = sizeCacheId;
					  cachedSize = tot;
					   return tot;
				   }
				

			}
			//Common methods and fields for all callers
			
			public abstract class identifier263<T>
			{
				public ApiChannelBase Channel;
				
				bool inUse;
				
				Callback<T> onSuccess;
				
				public List<ApiChannelBase.identifier258> ObjectIds;

				
				public T Call()
				{
					ApiChannelBase.identifier261 output = (ApiChannelBase.identifier261)Channel.Call<ApiChannelBase.identifier256, ApiChannelBase.identifier261, PlayerIOError>(85, new identifier256 {
						identifier257 = ObjectIds}
					);
					return Convert(output);
				}
				
				public void CallAsync(Callback<T> onSuccess, Callback<PlayerIOError> onError)
				{
					if (inUse) throw new Exception("Caller already in use");
					inUse = true;
					
					this.onSuccess = onSuccess;
					
					Channel.Call<ApiChannelBase.identifier256, ApiChannelBase.identifier261, PlayerIOError>(85
						, new identifier256 {
							identifier257 = ObjectIds}
						, new Callback<ApiChannelBase.identifier261>(success),
						onError);
				}
				
				void success(ApiChannelBase.identifier261 output)
				{
					T newOut = Convert(output);
					if (onSuccess != null)
						onSuccess(newOut);
				}

				public abstract T Convert(ApiChannelBase.identifier261 output);
			}
			
			public partial class identifier264 :  IProtobufMessage {
				private Object cachedSizeId = null;
				private int cachedSize = 0;
				private ApiChannelBase.LockType hi;
				private List<ApiChannelBase.identifier268> hj;
				private bool hk;
			}
		}
	}
}
