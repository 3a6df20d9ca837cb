/*
 * Reads and writes an ONVIF schema Color element as XML attributes: the floats X, Y and Z, a
 * Colorspace URI, an optional Likelihood float, and any other attributes, which are kept as raw
 * XmlAttribute objects. Writing goes through WriteXmlAttributes, and reading goes one attribute at
 * a time through ReadXmlAttribute and then EndXmlRead. A static member table, built once,
 * describes the same six members through getter and setter delegates.
 */
using SharpOnvifCommon.Xml;

namespace SharpOnvifCommon.Onvif
{
    [System.Xml.Serialization.XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class Color : XmlContract
    {
        /// <summary>
        /// Backing store for AnyAttr, which reader.Append grows and reader.Trim finishes. Both take
        /// it by ref, so either may replace the array.
        /// </summary>
        private System.Xml.XmlAttribute[] anyAttrField;
        /// <summary>
        /// One table shared by every Color, which stays null until the first GetXmlMembers call.
        /// </summary>
        private static XmlMember[] s_xmlMembers;

        [System.Xml.Serialization.XmlAttribute()]
        public float X { get; set; }

        [System.Xml.Serialization.XmlAttribute()]
        public float Y { get; set; }

        [System.Xml.Serialization.XmlAttribute()]
        public float Z { get; set; }

        [System.Xml.Serialization.XmlAttribute(DataType = "anyURI")]
        public string Colorspace { get; set; }

        [System.Xml.Serialization.XmlAttribute()]
        public float Likelihood { get; set; }

        /// <summary>
        /// Only reading a Likelihood attribute sets this to true. Assigning Likelihood in code
        /// leaves it unchanged, so the caller must set it too, or Likelihood is not written.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore()]
        public bool LikelihoodSpecified { get; set; }

        [System.Xml.Serialization.XmlAnyAttribute()]
        public System.Xml.XmlAttribute[] AnyAttr { get => anyAttrField; set => anyAttrField = value; }

        protected override string XmlTypeName => "Color";

        protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

        public override System.Collections.Generic.IReadOnlyList<XmlMember> XmlMembers => GetXmlMembers();

        public override XmlContract CreateXmlInstance() => new Color();

        public static System.Collections.Generic.IReadOnlyList<XmlMember> GetXmlMembers()
        {
            // The null check skips LazyInitializer once the table exists. If calls race,
            // BuildXmlMembers may run twice, but only one array is stored.
            return s_xmlMembers ?? System.Threading.LazyInitializer.EnsureInitialized<XmlMember[]>(ref s_xmlMembers, BuildXmlMembers);
        }

        /// <summary>
        /// Example: with X=0.5, Y=0.2, Z=0.1 and LikelihoodSpecified false, this writes X, Y, Z and
        /// Colorspace, then any extra attributes, and no Likelihood.
        /// </summary>
        protected override void WriteXmlAttributes(IXmlWriter writer)
        {
            writer.WriteAttributeString(null, "X", writer.ToXml(X));
            writer.WriteAttributeString(null, "Y", writer.ToXml(Y));
            writer.WriteAttributeString(null, "Z", writer.ToXml(Z));
            writer.WriteAttributeString(null, "Colorspace", Colorspace);
            if (LikelihoodSpecified)
            {
                writer.WriteAttributeString(null, "Likelihood", writer.ToXml(Likelihood));
            }
            writer.WriteAnyAttributes(anyAttrField);
        }

        protected override bool ReadXmlAttribute(IXmlReader reader)
        {
            // Names are matched only when the attribute has no namespace, and the match is
            // case-sensitive. An X in another namespace, or an attribute named x, goes to AnyAttr
            // and leaves X unchanged.
            if (string.IsNullOrEmpty(reader.NamespaceUri))
            {
                switch (reader.LocalName)
                {
                    case "X":
                        X = reader.ToSingle(reader.AttributeValue);
                        return true;
                    case "Y":
                        Y = reader.ToSingle(reader.AttributeValue);
                        return true;
                    case "Z":
                        Z = reader.ToSingle(reader.AttributeValue);
                        return true;
                    case "Colorspace":
                        Colorspace = reader.AttributeValue;
                        return true;
                    // Setting the flag here lets a Likelihood read from input be written again on
                    // the next write.
                    case "Likelihood":
                        Likelihood = reader.ToSingle(reader.AttributeValue);
                        LikelihoodSpecified = true;
                        return true;
                }
            }
            // Any attribute not matched above lands here, so this method never rejects an
            // attribute.
            reader.Append<System.Xml.XmlAttribute>(ref anyAttrField, reader.ReadAnyAttribute());
            return true;
        }

        protected override void EndXmlRead(IXmlReader reader)
        {
            reader.Trim<System.Xml.XmlAttribute>(ref anyAttrField);
        }

        /// <summary>
        /// Entries follow the write order. Only Likelihood passes delegates for a Specified flag,
        /// while X, Y and Z pass null there. AnyAttr supplies an empty-array factory and a factory
        /// for an array of size n.
        /// </summary>
        private static XmlMember[] BuildXmlMembers()
        {
            return new XmlMember[]
            {
                new XmlMember("X", XmlMemberKind.Attribute, typeof(float), typeof(float), XmlValueKind.Primitive, false, "X", null, 0, false,
                    o => ((Color)o).X, (o, v) => ((Color)o).X = (float)v,
                    null, null, () => 0f, () => 0f, null, null, null, null),
                new XmlMember("Y", XmlMemberKind.Attribute, typeof(float), typeof(float), XmlValueKind.Primitive, false, "Y", null, 0, false,
                    o => ((Color)o).Y, (o, v) => ((Color)o).Y = (float)v,
                    null, null, () => 0f, () => 0f, null, null, null, null),
                new XmlMember("Z", XmlMemberKind.Attribute, typeof(float), typeof(float), XmlValueKind.Primitive, false, "Z", null, 0, false,
                    o => ((Color)o).Z, (o, v) => ((Color)o).Z = (float)v,
                    null, null, () => 0f, () => 0f, null, null, null, null),
                new XmlMember("Colorspace", XmlMemberKind.Attribute, typeof(string), typeof(string), XmlValueKind.Primitive, false, "Colorspace", null, 0, true,
                    o => ((Color)o).Colorspace, (o, v) => ((Color)o).Colorspace = (string)v,
                    null, null, null, null, null, null, null, null),
                new XmlMember("Likelihood", XmlMemberKind.Attribute, typeof(float), typeof(float), XmlValueKind.Primitive, false, "Likelihood", null, 0, true,
                    o => ((Color)o).Likelihood, (o, v) => ((Color)o).Likelihood = (float)v,
                    o => ((Color)o).LikelihoodSpecified, (o, v) => ((Color)o).LikelihoodSpecified = v,
                    () => 0f, () => 0f, null, null, null, null),
                new XmlMember("AnyAttr", XmlMemberKind.AnyAttribute, typeof(System.Xml.XmlAttribute[]), typeof(System.Xml.XmlAttribute), XmlValueKind.XmlAttribute, true, "", null, 0, true,
                    o => ((Color)o).AnyAttr, (o, v) => ((Color)o).AnyAttr = (System.Xml.XmlAttribute[])v,
                    null, null, () => new System.Xml.XmlAttribute[0], null, n => new System.Xml.XmlAttribute[n], null, null, null)
            };
        }
    }
}
