/*
 * Maps an ONVIF schema CellLayout element to and from XML through the XmlContract override hooks.
 * On write, one override emits the Columns and Rows attributes and any captured extra attributes,
 * and another emits the Transformation child and any captured extra children. On read, an
 * attribute other than an unqualified Columns or Rows lands in AnyAttr, and a child other than an
 * ONVIF-namespace Transformation lands in Any. WriteAny and WriteAnyAttributes later hand that
 * content back to the writer. EndXmlRead runs once after reading. A static member table, built on
 * first use, describes the same five members with getters, setters and factories for code that
 * goes through XmlMembers.
 */
namespace SharpOnvifCommon.Onvif {
    using System.Collections.Generic;
    using System.Threading;
    using System.Xml.Serialization;
    using SharpOnvifCommon.Xml;

    #pragma warning disable 1591

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public class CellLayout : SharpOnvifCommon.Xml.XmlContract {
        
        private Transformation transformationField;
        
        private System.Xml.XmlElement[] anyField;
        
        /// <summary>
        /// Held as text although the schema type is integer. Nothing here parses or range-checks
        /// it, so "4" and "abc" are both stored and written as they are.
        /// </summary>
        private string columnsField;
        
        private string rowsField;
        
        private System.Xml.XmlAttribute[] anyAttrField;
        /// <summary>
        /// Shared by all instances. It stays null until GetXmlMembers first runs.
        /// </summary>
        private static SharpOnvifCommon.Xml.XmlMember[] s_xmlMembers;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public Transformation Transformation {
            get {
                return this.transformationField;
            }
            set {
                this.transformationField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAnyElementAttribute(Order=1)]
        public System.Xml.XmlElement[] Any {
            get {
                return this.anyField;
            }
            set {
                this.anyField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="integer")]
        public string Columns {
            get {
                return this.columnsField;
            }
            set {
                this.columnsField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="integer")]
        public string Rows {
            get {
                return this.rowsField;
            }
            set {
                this.rowsField = value;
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
        protected override string XmlTypeName {
            get {
                return "CellLayout";
            }
        }
        protected override string XmlTypeNamespace {
            get {
                return "http://www.onvif.org/ver10/schema";
            }
        }
        protected override void WriteXmlAttributes(IXmlWriter writer) {
            // A null namespace writes unqualified attributes, which matches the empty-namespace
            // test in ReadXmlAttribute, so a written Columns or Rows reads back into the same
            // field.
            writer.WriteAttributeString(null, "Columns", this.columnsField);
            writer.WriteAttributeString(null, "Rows", this.rowsField);
            writer.WriteAnyAttributes(this.anyAttrField);
        }
        protected override void WriteXmlContent(IXmlWriter writer) {
            // The element name and the XML type name are both Transformation in the ONVIF schema
            // namespace.
            writer.WriteElement("http://www.onvif.org/ver10/schema", "Transformation", this.transformationField, "http://www.onvif.org/ver10/schema", "Transformation");
            writer.WriteAny(this.anyField);
        }
        protected override bool ReadXmlAttribute(IXmlReader reader) {
            switch (reader.LocalName) {
                case "Columns":
                    // Only an unqualified Columns counts here. A Columns attribute in any other
                    // namespace leaves the switch through the break and is captured in AnyAttr
                    // below.
                    if (string.IsNullOrEmpty(reader.NamespaceUri)) {
                        this.columnsField = reader.AttributeValue;
                        return true;
                    }
                    break;
                case "Rows":
                    if (string.IsNullOrEmpty(reader.NamespaceUri)) {
                        this.rowsField = reader.AttributeValue;
                        return true;
                    }
                    break;
            }
            // Reached for every unmatched attribute. Returning true marks it as consumed, so this
            // method never reports an attribute as unhandled.
            reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
            return true;
        }
        protected override bool ReadXmlElement(IXmlReader reader) {
            // The double negation is a plain equality test, so only a Transformation in the ONVIF
            // schema namespace is read as a nested contract.
            if ((reader.LocalName == "Transformation") && !(reader.NamespaceUri != "http://www.onvif.org/ver10/schema")) {
                this.transformationField = reader.ReadElementObject(static () => new Transformation());
                return true;
            }
            // Every other child, including a Transformation in a foreign namespace, is appended to
            // Any and reported as handled.
            reader.Append(ref this.anyField, reader.ReadAnyElement());
            return true;
        }
        /// <summary>
        /// Runs after the last attribute and child. Append took the arrays by ref during reading
        /// and Trim takes them by ref here, so either call may replace the array instances the
        /// fields hold.
        /// </summary>
        protected override void EndXmlRead(IXmlReader reader) {
            reader.Trim(ref this.anyField);
            reader.Trim(ref this.anyAttrField);
        }
        public static IReadOnlyList<XmlMember> GetXmlMembers() {
            // LazyInitializer builds the table on the first call and stores it in s_xmlMembers. If
            // threads race, the builder may run more than once, but every caller receives the
            // single stored array.
            return LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);
        }
        public override IReadOnlyList<XmlMember> XmlMembers => GetXmlMembers();
        /// <summary>
        /// Supplies a fresh empty instance for table-driven code to fill.
        /// </summary>
        public override XmlContract CreateXmlInstance() => new CellLayout();
        private static XmlMember[] BuildXmlMembers() {
            // The order values follow the XmlElement Order attributes (Transformation 0, Any 1),
            // and the attributes carry 0. Only the two array members supply an empty-array factory
            // and a sized-array factory such as n => new XmlElement[n]. Only Transformation
            // supplies factories for a new child contract.
            return new XmlMember[] {
                new XmlMember("Transformation", XmlMemberKind.Element, typeof(Transformation), typeof(Transformation), XmlValueKind.Contract, false, "Transformation", "http://www.onvif.org/ver10/schema", 0, false, o => ((CellLayout)o).Transformation, (o, v) => ((CellLayout)o).Transformation = (Transformation)v, null, null, static () => new Transformation(), static () => (object)new Transformation(), null, null, null, null),
                new XmlMember("Any", XmlMemberKind.AnyElement, typeof(System.Xml.XmlElement[]), typeof(System.Xml.XmlElement), XmlValueKind.XmlElement, true, "", null, 1, false, o => ((CellLayout)o).Any, (o, v) => ((CellLayout)o).Any = (System.Xml.XmlElement[])v, null, null, static () => (System.Array)new System.Xml.XmlElement[0], null, n => new System.Xml.XmlElement[n], null, null, null),
                new XmlMember("Columns", XmlMemberKind.Attribute, typeof(string), typeof(string), XmlValueKind.Primitive, false, "Columns", null, 0, false, o => ((CellLayout)o).Columns, (o, v) => ((CellLayout)o).Columns = (string)v, null, null, null, null, null, null, null, null),
                new XmlMember("Rows", XmlMemberKind.Attribute, typeof(string), typeof(string), XmlValueKind.Primitive, false, "Rows", null, 0, false, o => ((CellLayout)o).Rows, (o, v) => ((CellLayout)o).Rows = (string)v, null, null, null, null, null, null, null, null),
                new XmlMember("AnyAttr", XmlMemberKind.AnyAttribute, typeof(System.Xml.XmlAttribute[]), typeof(System.Xml.XmlAttribute), XmlValueKind.XmlAttribute, true, "", null, 0, true, o => ((CellLayout)o).AnyAttr, (o, v) => ((CellLayout)o).AnyAttr = (System.Xml.XmlAttribute[])v, null, null, static () => (System.Array)new System.Xml.XmlAttribute[0], null, n => new System.Xml.XmlAttribute[n], null, null, null)
            };
        }
    }
}
