/*
 * Models a WS-Addressing element whose text content is a URI string, with an optional
 * RelationshipType attribute and any number of extra attributes. Writing emits RelationshipType
 * and the extra attributes first, then the value as text. Reading sends only the unqualified
 * RelationshipType attribute into its own field and everything else into the open attribute array,
 * so no attribute is ever refused. A static XmlMember table mirrors the three members for
 * metadata-driven access.
 */
namespace SharpOnvifCommon.Onvif {
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.w3.org/2005/08/addressing")]
    public class RelatesToType : global::SharpOnvifCommon.Xml.XmlContract {
        
        /// <summary>
        /// Holds the element text. It is declared as anyURI but is stored and written as a plain
        /// string, with no URI check in this class.
        /// </summary>
        private string valueField;
        
        private string relationshipTypeField;

        /// <summary>
        /// Catches every attribute other than the unqualified RelationshipType, including one with
        /// that local name in a namespace.
        /// </summary>
        private System.Xml.XmlAttribute[] anyAttrField;
        
        [System.Xml.Serialization.XmlTextAttribute(DataType="anyURI")]
        public string Value {
            get {
                return this.valueField;
            }
            set {
                this.valueField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string RelationshipType {
            get {
                return this.relationshipTypeField;
            }
            set {
                this.relationshipTypeField = value;
            }
        }

        [System.Xml.Serialization.XmlAnyAttributeAttribute()]
        public System.Xml.XmlAttribute[] AnyAttr {
            get {
                return this.anyAttrField;
            }
            set {
                this.anyAttrField = value;
            }
        }

        private static global::SharpOnvifCommon.Xml.XmlMember[] s_xmlMembers;

        protected override string XmlTypeName {
            get { return "RelatesToType"; }
        }

        protected override string XmlTypeNamespace {
            get { return "http://www.w3.org/2005/08/addressing"; }
        }

        protected override void WriteXmlAttributes(global::SharpOnvifCommon.Xml.IXmlWriter writer) {
            // A null namespace writes the attribute unqualified. This matches ReadXmlAttribute,
            // which accepts the name only with an empty namespace, so the attribute survives a
            // write-then-read round trip.
            writer.WriteAttributeString(null, "RelationshipType", this.relationshipTypeField);
            writer.WriteAnyAttributes(this.anyAttrField);
        }

        protected override void WriteXmlContent(global::SharpOnvifCommon.Xml.IXmlWriter writer) {
            writer.WriteText(this.valueField);
        }

        protected override bool ReadXmlAttribute(global::SharpOnvifCommon.Xml.IXmlReader reader) {
            // The match needs both the local name and an empty namespace. For example,
            // x:RelationshipType in some namespace fails the IsNullOrEmpty test and falls through
            // to the open array.
            if (reader.LocalName == "RelationshipType" && string.IsNullOrEmpty(reader.NamespaceUri)) {
                this.relationshipTypeField = reader.AttributeValue;
                return true;
            }
            // Anything not matched above is kept rather than rejected, so the method returns true
            // for every attribute.
            reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
            return true;
        }

        protected override void ReadXmlText(global::SharpOnvifCommon.Xml.IXmlReader reader, string text) {
            // This is a plain assignment. If text arrives in more than one call, the last piece
            // replaces the earlier ones.
            this.valueField = text;
        }

        protected override void EndXmlRead(global::SharpOnvifCommon.Xml.IXmlReader reader) {
            // Only the attribute array needs this by-ref step. The two string fields were assigned
            // directly during the read.
            reader.Trim(ref this.anyAttrField);
        }

        public static global::System.Collections.Generic.IReadOnlyList<global::SharpOnvifCommon.Xml.XmlMember> GetXmlMembers() {
            // This is the same lazy, once-published table pattern used by the other contracts: ??=
            // short-circuits later calls, and EnsureInitialized settles races.
            return s_xmlMembers ??= global::System.Threading.LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);
        }

        public override global::System.Collections.Generic.IReadOnlyList<global::SharpOnvifCommon.Xml.XmlMember> XmlMembers => GetXmlMembers();

        public override global::SharpOnvifCommon.Xml.XmlContract CreateXmlInstance() => new RelatesToType();

        private static global::SharpOnvifCommon.Xml.XmlMember[] BuildXmlMembers() {
            // Entries come in the order Value, RelationshipType, AnyAttr. Only AnyAttr supplies
            // empty-array and sized-array factories, because the other two members are single
            // strings.
            return new global::SharpOnvifCommon.Xml.XmlMember[] {
    new global::SharpOnvifCommon.Xml.XmlMember("Value", global::SharpOnvifCommon.Xml.XmlMemberKind.Text, typeof(string), typeof(string), global::SharpOnvifCommon.Xml.XmlValueKind.Primitive, false, @"", default(string), 0, false, o => ((RelatesToType)o).Value, (o, v) => ((RelatesToType)o).Value = (string)v),
    new global::SharpOnvifCommon.Xml.XmlMember("RelationshipType", global::SharpOnvifCommon.Xml.XmlMemberKind.Attribute, typeof(string), typeof(string), global::SharpOnvifCommon.Xml.XmlValueKind.Primitive, false, @"RelationshipType", default(string), 0, true, o => ((RelatesToType)o).RelationshipType, (o, v) => ((RelatesToType)o).RelationshipType = (string)v),
    new global::SharpOnvifCommon.Xml.XmlMember("AnyAttr", global::SharpOnvifCommon.Xml.XmlMemberKind.AnyAttribute, typeof(global::System.Xml.XmlAttribute[]), typeof(global::System.Xml.XmlAttribute), global::SharpOnvifCommon.Xml.XmlValueKind.XmlAttribute, true, "", default(string), 0, true, o => ((RelatesToType)o).AnyAttr, (o, v) => ((RelatesToType)o).AnyAttr = (global::System.Xml.XmlAttribute[])v, default, default, () => new global::System.Xml.XmlAttribute[0], default, n => new global::System.Xml.XmlAttribute[n]),
            };
        }
    }
}
