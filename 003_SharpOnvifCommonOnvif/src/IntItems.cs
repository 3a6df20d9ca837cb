/*
 * Maps the IntItems schema type, a list of integers stored as repeated Items elements in the ONVIF
 * schema namespace. WriteXmlContent emits one element per array entry, ReadXmlElement parses each
 * matching element and appends it, and EndXmlRead passes the array to Trim. The member table marks
 * Items as a repeated primitive member.
 */
using System;
using System.Collections.Generic;
using System.CodeDom.Compiler;
using System.Linq;
using System.Xml.Serialization;
using SharpOnvifCommon;
using SharpOnvifCommon.Xml;

namespace SharpOnvifCommon.Onvif
{
    [XmlType(Namespace="http://www.onvif.org/ver10/schema")]
    public class IntItems : global::SharpOnvifCommon.Xml.XmlContract {
        
        /// <summary>
        /// Grows by one entry per Items element read, keeping document order and duplicate values.
        /// </summary>
        private int[] itemsField;
        
        [XmlElement("Items", Order=0)]
        public int[] Items {
            get {
                return this.itemsField;
            }
            set {
                this.itemsField = value;
            }
        }
        protected override string XmlTypeName {
            get { return "IntItems"; }
        }
        protected override string XmlTypeNamespace {
            get { return "http://www.onvif.org/ver10/schema"; }
        }
        protected override void WriteXmlContent(IXmlWriter writer) {
            // A null array writes nothing; for example {3, 7} becomes two Items elements with
            // texts "3" and "7", in array order.
            if (this.itemsField != null) {
                for (int i = 0; i < this.itemsField.Length; i++) {
                    writer.WriteElementString("http://www.onvif.org/ver10/schema", "Items", writer.ToXml(this.itemsField[i]));
                }
            }
        }
        protected override bool ReadXmlElement(IXmlReader reader) {
            switch (reader.LocalName) {
                case "Items":
                    // An Items element in another namespace is not consumed, and no value is added
                    // for it.
                    if (reader.NamespaceUri != "http://www.onvif.org/ver10/schema") {
                        return false;
                    }
                    // Each element's text goes through ToInt32 before being appended, so the array
                    // holds parsed numbers, not strings.
                    reader.Append(ref this.itemsField, reader.ToInt32(reader.ReadElementText()));
                    return true;
                default:
                    return false;
            }
        }
        protected override void EndXmlRead(IXmlReader reader) {
            reader.Trim(ref this.itemsField);
        }
        static XmlMember[] s_xmlMembers;
        public static IReadOnlyList<XmlMember> GetXmlMembers() {
            return s_xmlMembers ?? System.Threading.LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);
        }
        public override IReadOnlyList<XmlMember> XmlMembers {
            get { return GetXmlMembers(); }
        }
        public override XmlContract CreateXmlInstance() {
            return new IntItems();
        }
        private static XmlMember[] BuildXmlMembers() {
            return new[] {
                new XmlMember("Items", XmlMemberKind.Element, typeof(System.Int32[]), typeof(System.Int32), XmlValueKind.Primitive, true, "Items", "http://www.onvif.org/ver10/schema", 0, true,
                    o => ((IntItems)o).Items, (o, v) => ((IntItems)o).Items = (int[])v, null, null,
                    () => new int[0], () => default(int), (n) => new int[n], null, null, null)
            };
        }
    }
}
