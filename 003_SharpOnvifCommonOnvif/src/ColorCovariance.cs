/*
 * Reads and writes an ONVIF schema ColorCovariance element as XML attributes: the floats XX, YY
 * and ZZ, which are always present, the floats XY, XZ and YZ, which are each optional, a
 * Colorspace URI, and any other attributes, kept as raw XmlAttribute objects. Each optional value
 * has a Specified flag, which reading sets and writing checks, so the flags decide what a round
 * trip emits. Reading goes through ReadXmlAttribute and then EndXmlRead, and writing goes through
 * WriteXmlAttributes. A static table, built once, describes the eight members through delegates.
 */
using SharpOnvifCommon.Xml;

namespace SharpOnvifCommon.Onvif
{
    [System.Xml.Serialization.XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class ColorCovariance : XmlContract
    {
        /// <summary>
        /// Backing store for AnyAttr, which reader.Append grows and reader.Trim finishes, both by
        /// ref.
        /// </summary>
        private System.Xml.XmlAttribute[] anyAttrField;
        /// <summary>
        /// One table shared by every instance, which stays null until the first GetXmlMembers call.
        /// </summary>
        private static XmlMember[] s_xmlMembers;

        [System.Xml.Serialization.XmlAttribute()]
        public float XX { get; set; }

        [System.Xml.Serialization.XmlAttribute()]
        public float YY { get; set; }

        [System.Xml.Serialization.XmlAttribute()]
        public float ZZ { get; set; }

        [System.Xml.Serialization.XmlAttribute()]
        public float XY { get; set; }

        /// <summary>
        /// Assigning XY in code leaves this false, so XY is not written until this is set too. Only
        /// reading an XY attribute sets it. XZSpecified and YZSpecified follow the same rule.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore()]
        public bool XYSpecified { get; set; }

        [System.Xml.Serialization.XmlAttribute()]
        public float XZ { get; set; }

        [System.Xml.Serialization.XmlIgnore()]
        public bool XZSpecified { get; set; }

        [System.Xml.Serialization.XmlAttribute()]
        public float YZ { get; set; }

        [System.Xml.Serialization.XmlIgnore()]
        public bool YZSpecified { get; set; }

        [System.Xml.Serialization.XmlAttribute(DataType = "anyURI")]
        public string Colorspace { get; set; }

        [System.Xml.Serialization.XmlAnyAttribute()]
        public System.Xml.XmlAttribute[] AnyAttr { get => anyAttrField; set => anyAttrField = value; }

        protected override string XmlTypeName => "ColorCovariance";

        protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

        public override System.Collections.Generic.IReadOnlyList<XmlMember> XmlMembers => GetXmlMembers();

        public override XmlContract CreateXmlInstance() => new ColorCovariance();

        public static System.Collections.Generic.IReadOnlyList<XmlMember> GetXmlMembers()
        {
            // If calls race, BuildXmlMembers may run more than once, but only one array is stored
            // and returned.
            return s_xmlMembers ?? System.Threading.LazyInitializer.EnsureInitialized<XmlMember[]>(ref s_xmlMembers, BuildXmlMembers);
        }

        /// <summary>
        /// Example: with XX=1, YY=2, ZZ=3, XY=0.5 and only XZSpecified true, this writes XX, YY,
        /// ZZ, XZ and Colorspace, then any extra attributes. XY is dropped despite its value
        /// because its flag is false.
        /// </summary>
        protected override void WriteXmlAttributes(IXmlWriter writer)
        {
            writer.WriteAttributeString(null, "XX", writer.ToXml(XX));
            writer.WriteAttributeString(null, "YY", writer.ToXml(YY));
            writer.WriteAttributeString(null, "ZZ", writer.ToXml(ZZ));
            // The three checks are independent, so any subset of XY, XZ and YZ can appear.
            if (XYSpecified)
            {
                writer.WriteAttributeString(null, "XY", writer.ToXml(XY));
            }
            if (XZSpecified)
            {
                writer.WriteAttributeString(null, "XZ", writer.ToXml(XZ));
            }
            if (YZSpecified)
            {
                writer.WriteAttributeString(null, "YZ", writer.ToXml(YZ));
            }
            writer.WriteAttributeString(null, "Colorspace", Colorspace);
            writer.WriteAnyAttributes(anyAttrField);
        }

        protected override bool ReadXmlAttribute(IXmlReader reader)
        {
            // An attribute in a namespace is never matched by name, so an XY in another namespace
            // goes to AnyAttr and leaves XY and XYSpecified untouched. Matching is case-sensitive.
            if (string.IsNullOrEmpty(reader.NamespaceUri))
            {
                switch (reader.LocalName)
                {
                    case "XX":
                        XX = reader.ToSingle(reader.AttributeValue);
                        return true;
                    case "YY":
                        YY = reader.ToSingle(reader.AttributeValue);
                        return true;
                    case "ZZ":
                        ZZ = reader.ToSingle(reader.AttributeValue);
                        return true;
                    // Each optional case sets its flag along with the value, which lets input
                    // values be written back. The XX, YY and ZZ cases have no flag.
                    case "XY":
                        XY = reader.ToSingle(reader.AttributeValue);
                        XYSpecified = true;
                        return true;
                    case "XZ":
                        XZ = reader.ToSingle(reader.AttributeValue);
                        XZSpecified = true;
                        return true;
                    case "YZ":
                        YZ = reader.ToSingle(reader.AttributeValue);
                        YZSpecified = true;
                        return true;
                    case "Colorspace":
                        Colorspace = reader.AttributeValue;
                        return true;
                }
            }
            // Every unmatched attribute lands here, so this method returns true for every
            // attribute.
            reader.Append<System.Xml.XmlAttribute>(ref anyAttrField, reader.ReadAnyAttribute());
            return true;
        }

        protected override void EndXmlRead(IXmlReader reader)
        {
            // Runs once the attributes are read, and hands the collected extra attributes to
            // reader.Trim by ref.
            reader.Trim<System.Xml.XmlAttribute>(ref anyAttrField);
        }

        /// <summary>
        /// Entries follow the write order. XY, XZ and YZ carry delegates for their Specified flags,
        /// while XX, YY and ZZ pass null there. The Colorspace entry passes null for every later
        /// argument, including the () =&gt; 0f factories that the float entries supply. AnyAttr
        /// adds an empty-array factory and a factory for an array of size n.
        /// </summary>
        private static XmlMember[] BuildXmlMembers()
        {
            return new XmlMember[]
            {
                new XmlMember("XX", XmlMemberKind.Attribute, typeof(float), typeof(float), XmlValueKind.Primitive, false, "XX", null, 0, false,
                    o => ((ColorCovariance)o).XX, (o, v) => ((ColorCovariance)o).XX = (float)v,
                    null, null, () => 0f, () => 0f, null, null, null, null),
                new XmlMember("YY", XmlMemberKind.Attribute, typeof(float), typeof(float), XmlValueKind.Primitive, false, "YY", null, 0, false,
                    o => ((ColorCovariance)o).YY, (o, v) => ((ColorCovariance)o).YY = (float)v,
                    null, null, () => 0f, () => 0f, null, null, null, null),
                new XmlMember("ZZ", XmlMemberKind.Attribute, typeof(float), typeof(float), XmlValueKind.Primitive, false, "ZZ", null, 0, false,
                    o => ((ColorCovariance)o).ZZ, (o, v) => ((ColorCovariance)o).ZZ = (float)v,
                    null, null, () => 0f, () => 0f, null, null, null, null),
                new XmlMember("XY", XmlMemberKind.Attribute, typeof(float), typeof(float), XmlValueKind.Primitive, false, "XY", null, 0, true,
                    o => ((ColorCovariance)o).XY, (o, v) => ((ColorCovariance)o).XY = (float)v,
                    o => ((ColorCovariance)o).XYSpecified, (o, v) => ((ColorCovariance)o).XYSpecified = v,
                    () => 0f, () => 0f, null, null, null, null),
                new XmlMember("XZ", XmlMemberKind.Attribute, typeof(float), typeof(float), XmlValueKind.Primitive, false, "XZ", null, 0, true,
                    o => ((ColorCovariance)o).XZ, (o, v) => ((ColorCovariance)o).XZ = (float)v,
                    o => ((ColorCovariance)o).XZSpecified, (o, v) => ((ColorCovariance)o).XZSpecified = v,
                    () => 0f, () => 0f, null, null, null, null),
                new XmlMember("YZ", XmlMemberKind.Attribute, typeof(float), typeof(float), XmlValueKind.Primitive, false, "YZ", null, 0, true,
                    o => ((ColorCovariance)o).YZ, (o, v) => ((ColorCovariance)o).YZ = (float)v,
                    o => ((ColorCovariance)o).YZSpecified, (o, v) => ((ColorCovariance)o).YZSpecified = v,
                    () => 0f, () => 0f, null, null, null, null),
                new XmlMember("Colorspace", XmlMemberKind.Attribute, typeof(string), typeof(string), XmlValueKind.Primitive, false, "Colorspace", null, 0, true,
                    o => ((ColorCovariance)o).Colorspace, (o, v) => ((ColorCovariance)o).Colorspace = (string)v,
                    null, null, null, null, null, null, null, null),
                new XmlMember("AnyAttr", XmlMemberKind.AnyAttribute, typeof(System.Xml.XmlAttribute[]), typeof(System.Xml.XmlAttribute), XmlValueKind.XmlAttribute, true, "", null, 0, true,
                    o => ((ColorCovariance)o).AnyAttr, (o, v) => ((ColorCovariance)o).AnyAttr = (System.Xml.XmlAttribute[])v,
                    null, null, () => new System.Xml.XmlAttribute[0], null, n => new System.Xml.XmlAttribute[n], null, null, null)
            };
        }
    }
}
