/*
 * Encodes a request message in protobuf wire format through the identifier1022 writer, giving each
 * of the seventeen properties below a fixed field number from 1 to 17. Serialize walks the
 * properties in ascending tag order. It writes only the values that differ from their type's
 * default, so a null string, byte array or list, a zero uint or a false bool leaves nothing on the
 * wire. The two repeated properties, identifier668 (nested messages) and identifier673 (strings),
 * each produce one tagged record per element. The sizeCacheId given to Serialize is passed
 * unchanged to every nested message write.
 */
using System.Collections.Generic;

namespace PlayerIOClient.Internal {
    public abstract partial class ApiChannelBase {
        public partial class identifier660 : IProtobufMessage {
            object cachedSizeId;
            int cachedSize;

            public string identifier661 {
                get { return field1; }
                set { field1 = value; }
            }

            string field1;
            public string identifier662 {
                get { return field2; }
                set { field2 = value; }
            }

            string field2;
            public uint identifier663 {
                get { return field3; }
                set { field3 = value; }
            }

            uint field3;
            public uint identifier664 {
                get { return field4; }
                set { field4 = value; }
            }

            uint field4;
            public uint identifier665 {
                get { return field5; }
                set { field5 = value; }
            }

            uint field5;
            public bool identifier666 {
                get { return field6; }
                set { field6 = value; }
            }

            bool field6;
            public byte[] identifier667 {
                get { return field7; }
                set { field7 = value; }
            }

            byte[] field7;
            public List<ApiChannelBase.identifier171> identifier668 {
                get { return field8; }
                set { field8 = value; }
            }

            List<ApiChannelBase.identifier171> field8;
            public string identifier669 {
                get { return field9; }
                set { field9 = value; }
            }

            string field9;
            public string identifier670 {
                get { return field10; }
                set { field10 = value; }
            }

            string field10;
            public string identifier671 {
                get { return field11; }
                set { field11 = value; }
            }

            string field11;
            public string identifier672 {
                get { return field12; }
                set { field12 = value; }
            }

            string field12;
            public List<string> identifier673 {
                get { return field13; }
                set { field13 = value; }
            }

            List<string> field13;
            public uint identifier674 {
                get { return field14; }
                set { field14 = value; }
            }

            uint field14;
            public string identifier675 {
                get { return field15; }
                set { field15 = value; }
            }

            string field15;
            public string identifier676 {
                get { return field16; }
                set { field16 = value; }
            }

            string field16;
            public string identifier677 {
                get { return field17; }
                set { field17 = value; }
            }

            string field17;
            /// <summary>
            /// Tag numbers are tied to each WriteTag call, so renumbering or reordering a call
            /// changes the wire format the receiver decodes. Strings and byte arrays are checked
            /// only against null, so an empty value is still written as a zero-length record.
            /// </summary>
            public void Serialize(identifier1022 writer, object sizeCacheId) {
                if (identifier661 != null) {
                    writer.WriteTag(1, WireType.LengthDelimited);
                    writer.WriteString(identifier661);
                }
                if (identifier662 != null) {
                    writer.WriteTag(2, WireType.LengthDelimited);
                    writer.WriteString(identifier662);
                }
                // A uint is sent only when it is nonzero. With identifier663 = 0 nothing is
                // written for tag 3, and with identifier663 = 5 the writer emits the tag-3 varint
                // key followed by 5. The receiver therefore cannot tell an explicit 0 from an
                // unset value.
                if (identifier663 != 0u) {
                    writer.WriteTag(3, WireType.Varint);
                    writer.WriteUInt32(identifier663);
                }
                if (identifier664 != 0u) {
                    writer.WriteTag(4, WireType.Varint);
                    writer.WriteUInt32(identifier664);
                }
                if (identifier665 != 0u) {
                    writer.WriteTag(5, WireType.Varint);
                    writer.WriteUInt32(identifier665);
                }
                // Only true is written, so false and absent look the same on the wire.
                if (identifier666) {
                    writer.WriteTag(6, WireType.Varint);
                    writer.WriteBool(identifier666);
                }
                if (identifier667 != null) {
                    writer.WriteTag(7, WireType.LengthDelimited);
                    writer.WriteBytes(identifier667);
                }
                // Each non-null element becomes its own tag-8 record, in list order, and null
                // elements are dropped. A list of three with one null yields two records. Each
                // nested message is written under the same sizeCacheId as its parent.
                if (identifier668 != null && identifier668.Count > 0) {
                    foreach (var element in identifier668) {
                        if (element != null) {
                            writer.WriteTag(8, WireType.LengthDelimited);
                            writer.WriteMessage(element, sizeCacheId);
                        }
                    }
                }
                if (identifier669 != null) {
                    writer.WriteTag(9, WireType.LengthDelimited);
                    writer.WriteString(identifier669);
                }
                if (identifier670 != null) {
                    writer.WriteTag(10, WireType.LengthDelimited);
                    writer.WriteString(identifier670);
                }
                if (identifier671 != null) {
                    writer.WriteTag(11, WireType.LengthDelimited);
                    writer.WriteString(identifier671);
                }
                if (identifier672 != null) {
                    writer.WriteTag(12, WireType.LengthDelimited);
                    writer.WriteString(identifier672);
                }
                // Strings repeat the same way under tag 13: one record per non-null element, nulls
                // skipped, order kept.
                if (identifier673 != null && identifier673.Count > 0) {
                    foreach (var element in identifier673) {
                        if (element != null) {
                            writer.WriteTag(13, WireType.LengthDelimited);
                            writer.WriteString(element);
                        }
                    }
                }
                // Tag 14 comes after the whole tag-13 run, so the output stays in ascending field
                // order.
                if (identifier674 != 0u) {
                    writer.WriteTag(14, WireType.Varint);
                    writer.WriteUInt32(identifier674);
                }
                if (identifier675 != null) {
                    writer.WriteTag(15, WireType.LengthDelimited);
                    writer.WriteString(identifier675);
                }
                if (identifier676 != null) {
                    writer.WriteTag(16, WireType.LengthDelimited);
                    writer.WriteString(identifier676);
                }
                // This is the last field. No count or terminator follows, so the end of the
                // message is set by whatever frames these bytes.
                if (identifier677 != null) {
                    writer.WriteTag(17, WireType.LengthDelimited);
                    writer.WriteString(identifier677);
                }
            }
        }
    }
}
