/*
 * Maps an element whose text content is a single string, plus any attributes kept as raw XML
 * nodes. Reading stores the element text in Value and appends every attribute to AnyAttr through
 * the reader, passing the array to Trim when the element ends. Writing emits the raw attributes
 * and then the text. A cached, shared descriptor table lists the same two members for
 * metadata-driven access.
 */
namespace SharpOnvifCommon.Onvif
{
    [System.Xml.Serialization.XmlType(Namespace="http://www.onvif.org/ver10/schema")]
    public class OSDReference : SharpOnvifCommon.Xml.XmlContract
    {
        private string valueField;
        private System.Xml.XmlAttribute[] anyAttrField;

        [System.Xml.Serialization.XmlTextAttribute()]
        public string Value { get => valueField; set => valueField = value; }

        [System.Xml.Serialization.XmlAnyAttributeAttribute()]
        public System.Xml.XmlAttribute[] AnyAttr { get => anyAttrField; set => anyAttrField = value; }

        protected override string XmlTypeName => "OSDReference";
        protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

        /// <summary>
        /// Attributes are written before content, because an XML writer cannot add attributes once
        /// text has started.
        /// </summary>
        protected override void WriteXmlAttributes(SharpOnvifCommon.Xml.IXmlWriter writer) { writer.WriteAnyAttributes(anyAttrField); }
        protected override void WriteXmlContent(SharpOnvifCommon.Xml.IXmlWriter writer) { writer.WriteText(valueField); }
        /// <summary>
        /// Returns true for every attribute; none is treated as a known name.
        /// </summary>
        protected override bool ReadXmlAttribute(SharpOnvifCommon.Xml.IXmlReader reader) { reader.Append(ref anyAttrField, reader.ReadAnyAttribute()); return true; }
        /// <summary>
        /// Plain assignment, so if the reader hands over text in more than one call, only the last
        /// piece stays in Value.
        /// </summary>
        protected override void ReadXmlText(SharpOnvifCommon.Xml.IXmlReader reader, string text) { valueField = text; }
        protected override void EndXmlRead(SharpOnvifCommon.Xml.IXmlReader reader) { reader.Trim(ref anyAttrField); }

        private static SharpOnvifCommon.Xml.XmlMember[] s_xmlMembers;

        public static System.Collections.Generic.IReadOnlyList<SharpOnvifCommon.Xml.XmlMember> GetXmlMembers()
        {
            // Built once and shared by every instance; later calls return the stored array
            // directly.
            return s_xmlMembers ?? System.Threading.LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);
        }

        public override System.Collections.Generic.IReadOnlyList<SharpOnvifCommon.Xml.XmlMember> XmlMembers => GetXmlMembers();
        public override SharpOnvifCommon.Xml.XmlContract CreateXmlInstance() => new SharpOnvifCommon.Onvif.OSDReference();

        private static SharpOnvifCommon.Xml.XmlMember[] BuildXmlMembers()
        {
            // The Value entry has the Text kind and nulls for every factory, since it is a single
            // string rather than an array or nested object; AnyAttr carries empty-array and
            // length-n factories.
            return new[] { new SharpOnvifCommon.Xml.XmlMember("Value", (SharpOnvifCommon.Xml.XmlMemberKind.Text), typeof(string), typeof(string), (SharpOnvifCommon.Xml.XmlValueKind.Primitive), false, "", null, 0, false, (o) => ((OSDReference)o).Value, (o, v) => ((OSDReference)o).Value = (string)v, null, null, null, null, null, null, null, null), new SharpOnvifCommon.Xml.XmlMember("AnyAttr", (SharpOnvifCommon.Xml.XmlMemberKind.AnyAttribute), typeof(System.Xml.XmlAttribute[]), typeof(System.Xml.XmlAttribute), (SharpOnvifCommon.Xml.XmlValueKind.XmlAttribute), true, "", null, 0, true, (o) => ((OSDReference)o).AnyAttr, (o, v) => ((OSDReference)o).AnyAttr = (System.Xml.XmlAttribute[])v, null, null, () => new System.Xml.XmlAttribute[0], null, (n) => new System.Xml.XmlAttribute[n], null, null, null) };
        }
    }
}
