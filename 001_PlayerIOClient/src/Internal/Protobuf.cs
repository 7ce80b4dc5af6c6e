/*
 * Generates C# source text for protobuf message classes from a small in-memory description of
 * messages and fields. Callers build ProtobufMessage objects from ProtobufTypeField,
 * ProtobufSubMessageField and ProtobufEnumField entries, then ask ProtobufGenerator for text. For
 * each message, write emits a class with one property per field, a Serialize method, a Deserialize
 * method and a cached CalculateSize method. The getReadValue, getWriteValue and getCalculateSize
 * helpers turn one field into the matching reader, writer and size-calculator calls. The field
 * subclasses work out each field's C# type, wire type and nullability when they are constructed.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace PlayerIOClient.Internal{

	internal class ProtobufGenerator{

		/// <summary>
		/// Opens the namespace with "{" but leaves it open; GetEnd supplies the closing brace, so
		/// the two must be combined as GetComplete does.
		/// </summary>
		public string GetStart(string @namespace){
			var b = new System.Text.StringBuilder();
			
			b.AppendLine("using System;");
			b.AppendLine("using MicroProtobuf;");
			b.AppendLine("using System.Collections.Generic;");
			b.AppendLine("");
			
			b.AppendLine("namespace "+@namespace+"{");
			return b.ToString();
		}

		public string GetComplete(string @namespace, ProtobufMessage message, string indention){
			return GetComplete(@namespace, new ProtobufMessage[]{message}, indention);
		}

		public string GetComplete(string @namespace, IEnumerable<ProtobufMessage> messages, string indention){
			return GetStart(@namespace)+Get(messages, indention)+GetEnd();
		}

		public string Get(ProtobufMessage message, string indention){
			return Get(new ProtobufMessage[]{message}, indention);
		}

		/// <summary>
		/// Consecutive messages are separated by one blank line, with none before the first or
		/// after the last; an empty sequence gives an empty string.
		/// </summary>
		public string Get(IEnumerable<ProtobufMessage> messages, string indention){
			var b = new System.Text.StringBuilder();		

			// The flag becomes true once the first message has been written, so the separator is
			// added only before the second and later messages.
			var first = false;
			foreach(ProtobufMessage msg in messages){
				if( first ){
					b.AppendLine("");
				}else{
					first = true;
				}
				write(msg, b, indention);
			}
			return b.ToString();
		}

		public string GetEnd(){
			return "}";
		}
		
		/// <summary>
		/// Every emitted line except blank ones starts with the given indention string, and
		/// generated members add their own tabs after it.
		/// </summary>
		private  void write( ProtobufMessage msg, System.Text.StringBuilder output, string indention ){
			var i = indention;
			
			output.AppendLine(i+"#region Protobuf: "+msg.Name);
			
			output.AppendLine(i+"public class "+msg.Name+" : IProtobufMessage{");

			// Repeated fields become List properties and all others plain properties; the trailing
			// comment in the generated code records the field number.
			foreach(var field in msg.fields){
				if( field.Option == ProtobufFieldOption.Repeated ){
					output.AppendLine(i+"\tpublic List<"+field.CSharpType+"> "+field.Name+"{get;set;} //FieldNumber="+field.FieldNumber);
				}else{
					output.AppendLine(i+"\tpublic "+field.CSharpType+" "+field.Name+" {get;set;} //FieldNumber="+field.FieldNumber);	
				}
			}
			output.AppendLine("");

			output.AppendLine(i+"	#region IProtobufMessage Members");
			
			output.AppendLine(i+"	public void Serialize(ProtobufWriter writer, object sizeCacheId) {");
			foreach(var field in msg.fields ){
				switch(field.Option){
					// Optional fields are compared with default of their type, so a value equal to
					// the default (0, false, null) is not written at all and a reader leaves that
					// property at its default.
					case ProtobufFieldOption.Optional:
						output.AppendLine(i+"\t\tif( "+field.Name+" != default("+field.CSharpType+") ){ "+getWriteValue(field,field.Name)+" }");
						break;
					case ProtobufFieldOption.Required:
						// A Required field whose C# type can be null makes the generated code
						// throw at serialize time when it is null, while value-type required
						// fields are always written.
						if (field.CSharpTypeCanBeNull){
							output.AppendLine(i+"\t\tif( "+field.Name+" != null ){ "+getWriteValue(field,field.Name)+" }else{throw new ProtobufException.RequiredField(\"Required protobuf field was null: "+field.Name+"\"); }");	
						}else{
							output.AppendLine(i+"\t\t"+getWriteValue(field,field.Name));
						}
						break;
					case ProtobufFieldOption.Repeated:
						// For repeated fields, a null or empty list emits nothing, null elements
						// of nullable types are skipped one by one, and each element gets its own
						// tag.
						var repeatedFieldSet = getWriteValue(field,"x")+";";
						if( field.CSharpTypeCanBeNull ){
							repeatedFieldSet = "if(x!=null){ "+repeatedFieldSet+" }";
						}
						output.AppendLine(i+"\t\tif( "+field.Name+"!=null && "+field.Name+".Count>0 ){ foreach(var x in "+field.Name+" ){ "+repeatedFieldSet+" } }");
						break;
					// An unknown option throws while the source is being generated, not later in
					// the generated code.
					default:
						throw new ProtobufException("Unknown option: "+field.Option);
				}
			}	

			output.AppendLine(i+"	}"); 			
			output.AppendLine("");
			
			output.AppendLine(i+"	public void Deserialize(ProtobufReader reader) {");
			output.AppendLine(i+"		int fieldNumber; WireType wireType;");
			output.AppendLine(i+"		while(reader.ReadHeader(out fieldNumber, out wireType)) {");
			output.AppendLine(i+"			switch(fieldNumber) {");
			foreach(ProtobufField field in msg.fields){
				// The generated code creates a repeated field's list on the first matching entry,
				// so the list stays null when the stream has no such element; later values are
				// appended in stream order.
				var before = field.Option == ProtobufFieldOption.Repeated? " if("+field.Name+"==null){"+field.Name+"=new List<"+field.CSharpType+">();}; " : "";
				// For example, Int32 field 3 named Score yields "case 3:
				// if(wireType==WireType.Varint){ Score = reader.ReadInt32(); }", and any other
				// wire type throws InvalidProtobufStream.
				output.AppendLine(i+"				case "+field.FieldNumber+": if(wireType=="+"WireType."+field.WireType+"){ "+before+getReadValue(field)+" }else{throw new ProtobufException.InvalidProtobufStream("+field.FieldNumber+",\""+field.Name+"\");};break;");	
			}

			// Field numbers the message does not declare are passed to reader.Skip, so a stream
			// carrying extra fields can still be read.
			output.AppendLine(i+"				default:");
			output.AppendLine(i+"					reader.Skip(fieldNumber, wireType);break;//skip field"); 
			output.AppendLine(i+"			}");
			output.AppendLine(i+"		}");
			output.AppendLine(i+"	}");
			
			output.AppendLine("");

			// The generated size cache compares sizeCacheId with == on object, which is reference
			// equality, so repeating the same id returns the stored size even if fields have
			// changed; a new id forces a recount.
			output.AppendLine(i+"	private object cachedSizeId = null;");
			output.AppendLine(i+"	private int cachedSize = 0;");
			output.AppendLine(i+"	public int CalculateSize(object sizeCacheId) {"); 
			output.AppendLine(i+"		if(cachedSizeId == sizeCacheId) { return cachedSize; }");
			output.AppendLine(i+"		int size = 0;");
			// The conditions for skipping and throwing match those in Serialize, so the computed
			// size covers exactly the fields that get written.
			foreach(var field in msg.fields ){
				switch(field.Option){
					case ProtobufFieldOption.Optional:
						output.AppendLine(i+"\t\tif( "+field.Name+" != default("+field.CSharpType+") ){ size += "+getCalculateSize(field,field.Name)+"; }");
						break;
					case ProtobufFieldOption.Required:
						if (field.CSharpTypeCanBeNull){
							output.AppendLine(i+"\t\tif( "+field.Name+" != null ){ size += "+getCalculateSize(field,field.Name)+"; }else{throw new ProtobufException.RequiredField(\"Required protobuf field was null: "+field.Name+"\"); }");	
						}else{
							output.AppendLine(i+"\t\tsize += "+getCalculateSize(field,field.Name)+";");
						}
						break;
					case ProtobufFieldOption.Repeated:
						var cs = "size += "+getCalculateSize(field,"x")+";";
						if( field.CSharpTypeCanBeNull ){
							cs = "if(x!=null){ "+cs+" }";
						}
						output.AppendLine(i+"		if( "+field.Name+"!=null && "+field.Name+".Count>0 ){ foreach(var x in "+field.Name+" ){ "+cs+" } }");
						break;
					default:
						throw new ProtobufException("Unknown option: "+field.Option);
				}
			}
			output.AppendLine(i+"		cachedSizeId = sizeCacheId;");
			output.AppendLine(i+"		cachedSize = size;");
			output.AppendLine(i+"		return size;");  
			output.AppendLine(i+"	}");
			output.AppendLine(i+"	#endregion");
			output.AppendLine(i+"}");
			output.AppendLine(i+"#endregion");
		}
		
		/// <summary>
		/// Builds one assignment or list append. For example, a non-repeated String field Name
		/// gives "Name = reader.ReadString();" and a repeated sub-message gives
		/// "Name.Add(reader.ReadMessage(new T()));".
		/// </summary>
		private string getReadValue(ProtobufField field){
			var opt = field.Option == ProtobufFieldOption.Repeated? field.Name+".Add(" :field.Name+" = ";
			var end = field.Option == ProtobufFieldOption.Repeated? ");" : ";";
			if(field is ProtobufTypeField){
				var sf = (ProtobufTypeField)field;
				return opt+"reader.Read"+sf.Type+"()"+end;
			}else if(field is ProtobufSubMessageField){
				return opt+"reader.ReadMessage(new "+field.CSharpType+"())"+end;
			}else if( field is ProtobufEnumField ){
				return opt+"("+field.CSharpType+")reader.ReadInt32()"+end;
			}
			throw new ProtobufException("Unexpected field:"+field.GetType().FullName);
		}

		/// <summary>
		/// Writes the tag first and then the value. Enums are cast to int and written as Int32, and
		/// sub-messages receive sizeCacheId so that nested sizes use the same cache.
		/// </summary>
		private string getWriteValue(ProtobufField field, string variableName){
			if(field is ProtobufTypeField){
				var sf = (ProtobufTypeField)field;
				return "writer.WriteTag("+field.FieldNumber+",WireType."+field.WireType+"); writer.Write"+sf.Type+"("+variableName+");";
			}else if(field is ProtobufSubMessageField){
				return "writer.WriteTag("+field.FieldNumber+",WireType."+field.WireType+"); writer.WriteMessage("+variableName+", sizeCacheId);";
			}else if( field is ProtobufEnumField ){
				return "writer.WriteTag("+field.FieldNumber+",WireType."+field.WireType+"); writer.WriteInt32((int)"+variableName+");";
			}
			throw new ProtobufException("Unexpected field:"+field.GetType().FullName);
		}

		/// <summary>
		/// Adds the tag size to the value size inside parentheses. For example, Int32 field 3 named
		/// Score gives
		/// "(ProtobufSizeCalculator.GetTagSize(3)+ProtobufSizeCalculator.GetInt32Size(Score))".
		/// </summary>
		private string getCalculateSize(ProtobufField field, string variableName){
			var value = "(ProtobufSizeCalculator.GetTagSize("+field.FieldNumber+")+";
			if(field is ProtobufTypeField){
				var sf = (ProtobufTypeField)field;
				value += "ProtobufSizeCalculator.Get"+sf.Type+"Size("+variableName+")";
			}else if(field is ProtobufSubMessageField){
				value += "ProtobufSizeCalculator.GetMessageSize("+variableName+", sizeCacheId)";
			}else if( field is ProtobufEnumField ){
				value += "ProtobufSizeCalculator.GetInt32Size((int)"+variableName+")";
			}else{
				throw new ProtobufException("Unexpected field:"+field.GetType().FullName);
			}
			return value +")";
		}
	}

	#region subclasses
	/// <summary>
	/// Holds the metadata the generator reads for every field; each subclass decides the C# type,
	/// wire type and whether the value can be null.
	/// </summary>
	internal abstract class ProtobufField{
		public readonly string Name;
		public readonly string CSharpType;
		public readonly WireType WireType;
		public readonly int FieldNumber;
		public readonly ProtobufFieldOption Option;
		public readonly bool CSharpTypeCanBeNull;
		
		public ProtobufField(string name, string cSharpType, WireType wireType, int fieldNumber, ProtobufFieldOption option, bool cSharpTypeCanBeNull){
			// Field numbers below 1 are rejected, and so is 19000 to 19999, which the protobuf
			// specification reserves.
			if(fieldNumber < 1 || (fieldNumber >= 19000 && fieldNumber <= 19999)){
				throw new ArgumentOutOfRangeException("Invalid protobuf field number: "+fieldNumber);
			}
			Name = name;
			CSharpType = cSharpType;
			CSharpTypeCanBeNull = cSharpTypeCanBeNull;
			WireType = wireType;
			FieldNumber = fieldNumber;
			Option = option;
		}
	}

	internal class ProtobufTypeField : ProtobufField{
		public readonly ProtobufFieldType Type;
		/// <summary>
		/// The C# type, wire type and nullability all come from the protobuf type through the
		/// static helpers below; tag becomes the field number.
		/// </summary>
		public ProtobufTypeField(string name, ProtobufFieldType type, int tag, ProtobufFieldOption option):base(name, getCSharpType(type), getWireType(type), tag, option, getCanBeNull(type)){
			Type = type;
		}
		
		/// <summary>
		/// Several protobuf types share one C# type (Int32, SInt32 and SFixed32 all map to int);
		/// the generated Read and Write method names still come from Type, so the encoding stays
		/// distinct.
		/// </summary>
		public static string getCSharpType(ProtobufFieldType type){
			switch(type){
				case Internal.ProtobufFieldType.Double: return "double";
				case Internal.ProtobufFieldType.Float: return "float";
				case Internal.ProtobufFieldType.Int32: return "int";
				case Internal.ProtobufFieldType.Int64: return "long";
				case Internal.ProtobufFieldType.UInt32: return "uint";
				case Internal.ProtobufFieldType.UInt64: return "ulong";
				case Internal.ProtobufFieldType.SInt32: return "int";
				case Internal.ProtobufFieldType.SInt64: return "long";
				case Internal.ProtobufFieldType.Fixed32: return "uint";
				case Internal.ProtobufFieldType.Fixed64: return "ulong";
				case Internal.ProtobufFieldType.SFixed32: return "int";
				case Internal.ProtobufFieldType.SFixed64: return "long";
				case Internal.ProtobufFieldType.Bool: return "bool";
				case Internal.ProtobufFieldType.String: return "string";
				case Internal.ProtobufFieldType.Bytes: return "byte[]";
				default: throw new ProtobufException("unknown type:"+type);
			}
		}
		
		/// <summary>
		/// Fixed-width types use Fixed32 or Fixed64, integer and bool types use Varint, and String
		/// and Bytes are length-delimited.
		/// </summary>
		public static WireType getWireType(ProtobufFieldType type){
			switch(type){
				case Internal.ProtobufFieldType.Double: return WireType.Fixed64;
				case Internal.ProtobufFieldType.Float: return WireType.Fixed32;
				case Internal.ProtobufFieldType.Int32: return WireType.Varint;
				case Internal.ProtobufFieldType.Int64: return WireType.Varint;
				case Internal.ProtobufFieldType.UInt32: return WireType.Varint;
				case Internal.ProtobufFieldType.UInt64: return WireType.Varint;
				case Internal.ProtobufFieldType.SInt32: return WireType.Varint;
				case Internal.ProtobufFieldType.SInt64: return WireType.Varint;
				case Internal.ProtobufFieldType.Fixed32: return WireType.Fixed32;
				case Internal.ProtobufFieldType.Fixed64: return WireType.Fixed64;
				case Internal.ProtobufFieldType.SFixed32: return WireType.Fixed32;
				case Internal.ProtobufFieldType.SFixed64: return WireType.Fixed64;
				case Internal.ProtobufFieldType.Bool: return WireType.Varint;
				case Internal.ProtobufFieldType.String: return WireType.LengthDelimited;
				case Internal.ProtobufFieldType.Bytes: return WireType.LengthDelimited;
				default: throw new ProtobufException("unknown type:"+type);
			}
		}
		
		/// <summary>
		/// Only String and Bytes get null checks in the generated code; every other scalar is
		/// treated as a value type.
		/// </summary>
		public static bool getCanBeNull(ProtobufFieldType type){
			switch(type){
				case Internal.ProtobufFieldType.String: return true;
				case Internal.ProtobufFieldType.Bytes: return true;
				default: return false;
			}
		}
	}

	internal class ProtobufSubMessageField : ProtobufField{
		/// <summary>
		/// Sub-messages are always length-delimited and always treated as nullable.
		/// </summary>
		public ProtobufSubMessageField(string name, string cSharpType, int tag, ProtobufFieldOption option):base(name, cSharpType, WireType.LengthDelimited, tag, option, true){}
	}

	internal class ProtobufEnumField : ProtobufField{
		/// <summary>
		/// Enums travel as varints, and the generated code casts them to and from int around the
		/// Int32 reader and writer calls.
		/// </summary>
		public ProtobufEnumField(string name, string enumCSharpType, int tag, ProtobufFieldOption option):base(name, enumCSharpType, WireType.Varint, tag, option, true){}
	}

	internal class ProtobufMessage{
		public readonly string Name;
		public IEnumerable<ProtobufField> fields{
			get{
				return fieldsByFieldNumber.Values;
			}
		}

		/// <summary>
		/// Fields are keyed by field number, so adding a second field with the same number replaces
		/// the first; the fields property yields them in whatever order the dictionary's Values
		/// returns.
		/// </summary>
		private Dictionary<int,ProtobufField> fieldsByFieldNumber = new Dictionary<int, ProtobufField>();

		public ProtobufMessage(string name){
			Name = name;
		}

		/// <summary>
		/// Returns the same message, so Add calls can be chained.
		/// </summary>
		public ProtobufMessage Add(ProtobufField field){
			fieldsByFieldNumber[field.FieldNumber] = field;
			return this;
		}
	}
	#endregion
}
