/*
 * Holds open-ended extension content as raw XML nodes: any child elements and any attributes, with
 * no typed members at all. Reading routes every attribute and every child element into the two
 * arrays, then passes both to Trim once the element ends. Writing emits the attributes first and
 * then the elements, unchanged. A lazily built descriptor table, shared by all instances, exposes
 * the same two members with getters, setters and array factories.
 */
namespace SharpOnvifCommon.Onvif
{
    [System.Xml.Serialization.XmlType(Namespace="http://www.onvif.org/ver10/schema")]
    public class OSDPosConfigurationExtension : SharpOnvifCommon.Xml.XmlContract
    {
        /// <summary>
        /// Starts null on a new instance; Append receives it by reference, so the reader can
        /// replace the array each time an element is added.
        /// </summary>
        private System.Xml.XmlElement[] anyField;
        private System.Xml.XmlAttribute[] anyAttrField;

        [System.Xml.Serialization.XmlAnyElementAttribute(Order = 0)]
        public System.Xml.XmlElement[] Any { get => anyField; set => anyField = value; }

        [System.Xml.Serialization.XmlAnyAttributeAttribute()]
        public System.Xml.XmlAttribute[] AnyAttr { get => anyAttrField; set => anyAttrField = value; }

        protected override string XmlTypeName => "OSDPosConfigurationExtension";
        protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

        protected override void WriteXmlAttributes(SharpOnvifCommon.Xml.IXmlWriter writer) { writer.WriteAnyAttributes(anyAttrField); }
        protected override void WriteXmlContent(SharpOnvifCommon.Xml.IXmlWriter writer) { writer.WriteAny(anyField); }
        /// <summary>
        /// Always returns true, so no attribute is ever rejected; each one is kept raw in AnyAttr.
        /// </summary>
        protected override bool ReadXmlAttribute(SharpOnvifCommon.Xml.IXmlReader reader) { reader.Append(ref anyAttrField, reader.ReadAnyAttribute()); return true; }
        /// <summary>
        /// Likewise accepts every child element regardless of name or namespace.
        /// </summary>
        protected override bool ReadXmlElement(SharpOnvifCommon.Xml.IXmlReader reader) { reader.Append(ref anyField, reader.ReadAnyElement()); return true; }
        /// <summary>
        /// Runs once after the whole element has been read, so Trim handles each collected array a
        /// single time rather than once per item.
        /// </summary>
        protected override void EndXmlRead(SharpOnvifCommon.Xml.IXmlReader reader) { reader.Trim(ref anyField); reader.Trim(ref anyAttrField); }

        private static SharpOnvifCommon.Xml.XmlMember[] s_xmlMembers;

        public static System.Collections.Generic.IReadOnlyList<SharpOnvifCommon.Xml.XmlMember> GetXmlMembers()
        {
            // The ?? skips the call once the table exists; under a race, EnsureInitialized may run
            // BuildXmlMembers more than once, but only one array is stored and returned to every
            // caller.
            return s_xmlMembers ?? System.Threading.LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);
        }

        public override System.Collections.Generic.IReadOnlyList<SharpOnvifCommon.Xml.XmlMember> XmlMembers => GetXmlMembers();
        public override SharpOnvifCommon.Xml.XmlContract CreateXmlInstance() => new SharpOnvifCommon.Onvif.OSDPosConfigurationExtension();

        private static SharpOnvifCommon.Xml.XmlMember[] BuildXmlMembers()
        {
            // Two descriptors, Any then AnyAttr, each with a cast getter and setter, a factory for
            // an empty array and one that makes an array of length n.
            return new[] { new SharpOnvifCommon.Xml.XmlMember("Any", (SharpOnvifCommon.Xml.XmlMemberKind.AnyElement), typeof(System.Xml.XmlElement[]), typeof(System.Xml.XmlElement), (SharpOnvifCommon.Xml.XmlValueKind.XmlElement), true, "", null, 0, false, (o) => ((OSDPosConfigurationExtension)o).Any, (o, v) => ((OSDPosConfigurationExtension)o).Any = (System.Xml.XmlElement[])v, null, null, () => new System.Xml.XmlElement[0], null, (n) => new System.Xml.XmlElement[n], null, null, null), new SharpOnvifCommon.Xml.XmlMember("AnyAttr", (SharpOnvifCommon.Xml.XmlMemberKind.AnyAttribute), typeof(System.Xml.XmlAttribute[]), typeof(System.Xml.XmlAttribute), (SharpOnvifCommon.Xml.XmlValueKind.XmlAttribute), true, "", null, 0, true, (o) => ((OSDPosConfigurationExtension)o).AnyAttr, (o, v) => ((OSDPosConfigurationExtension)o).AnyAttr = (System.Xml.XmlAttribute[])v, null, null, () => new System.Xml.XmlAttribute[0], null, (n) => new System.Xml.XmlAttribute[n], null, null, null) };
        }
    }
}
