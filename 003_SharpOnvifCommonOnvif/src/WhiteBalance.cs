/*
 * Holds a white balance setting made of a mode and two float gains, and converts it to and from
 * XML in the ONVIF schema namespace. Writing emits the captured attributes first, then Mode,
 * CrGain, CbGain and any extra elements, in that order. Reading fills the same fields. Every
 * element or attribute it does not recognise is kept in the Any and AnyAttr arrays, so it can be
 * written back out. EndXmlRead runs after reading to trim those arrays. A static XmlMember table,
 * built on first use, describes the same five members with accessors and value factories for code
 * that works from metadata instead of these overrides.
 */
#pragma warning disable CS1591

using System.Collections.Generic;
using SharpOnvifCommon.Xml;
using System.Xml.Serialization;

namespace SharpOnvifCommon.Onvif
{
    [XmlType(Namespace="http://www.onvif.org/ver10/schema")]
    public class WhiteBalance : XmlContract
    {

        /// <summary>
        /// A fresh instance holds default(WhiteBalanceMode) until a caller sets it or an element is
        /// read; the value is written through EnumXml.ToXml.
        /// </summary>
        private WhiteBalanceMode modeField;
        /// <summary>
        /// Both gains are plain floats with no presence flag, so WriteXmlContent always emits them,
        /// writing 0 when nothing was set.
        /// </summary>
        private float crGainField;
        private float cbGainField;
        /// <summary>
        /// Unrecognised child elements gathered while reading; the field starts null and is written
        /// back after the known elements.
        /// </summary>
        private System.Xml.XmlElement[] anyField;
        private System.Xml.XmlAttribute[] anyAttrField;

        [XmlElement(Order=0)]
        public WhiteBalanceMode Mode { get { return this.modeField; } set { this.modeField = value; } }

        [XmlElement(Order=1)]
        public float CrGain { get { return this.crGainField; } set { this.crGainField = value; } }

        [XmlElement(Order=2)]
        public float CbGain { get { return this.cbGainField; } set { this.cbGainField = value; } }

        /// <summary>
        /// Order 3 places the captured extra elements after CbGain, the same position
        /// WriteXmlContent gives them.
        /// </summary>
        [XmlAnyElement(Order=3)]
        public System.Xml.XmlElement[] Any { get { return this.anyField; } set { this.anyField = value; } }

        [XmlAnyAttribute]
        public System.Xml.XmlAttribute[] AnyAttr { get { return this.anyAttrField; } set { this.anyAttrField = value; } }

        protected override string XmlTypeName => "WhiteBalance";
        protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

        /// <summary>
        /// Only the attributes captured in AnyAttr are written, because the type defines no
        /// attributes of its own.
        /// </summary>
        protected override void WriteXmlAttributes(IXmlWriter writer)
        {
            writer.WriteAnyAttributes(this.anyAttrField);
        }

        /// <summary>
        /// Element order must stay Mode, CrGain, CbGain, then extras, matching the Order values on
        /// the properties and in the member table; for example a CrGain of 1.5 is turned into text
        /// by writer.ToXml before it is written.
        /// </summary>
        protected override void WriteXmlContent(IXmlWriter writer)
        {
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "Mode", EnumXml.ToXml(this.modeField));
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "CrGain", writer.ToXml(this.crGainField));
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "CbGain", writer.ToXml(this.cbGainField));
            writer.WriteAny(this.anyField);
        }

        /// <summary>
        /// Every attribute is accepted and stored, so this always returns true.
        /// </summary>
        protected override bool ReadXmlAttribute(IXmlReader reader)
        {
            reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
            return true;
        }

        /// <summary>
        /// A known name counts only in the ONVIF schema namespace; a CrGain element from another
        /// namespace falls through the switch and is kept in Any like any unknown element, so this
        /// method always returns true.
        /// </summary>
        protected override bool ReadXmlElement(IXmlReader reader)
        {
            switch (reader.LocalName)
            {
                case "Mode" when reader.NamespaceUri == "http://www.onvif.org/ver10/schema":
                    this.modeField = EnumXml.ParseWhiteBalanceMode(reader.ReadElementText());
                    return true;
                case "CrGain" when reader.NamespaceUri == "http://www.onvif.org/ver10/schema":
                    // The text is converted by the reader's ToSingle, so number format handling is
                    // left to the reader rather than done here.
                    this.crGainField = reader.ToSingle(reader.ReadElementText());
                    return true;
                case "CbGain" when reader.NamespaceUri == "http://www.onvif.org/ver10/schema":
                    this.cbGainField = reader.ToSingle(reader.ReadElementText());
                    return true;
            }
            // Reached for every element the switch did not match; the field is passed by reference
            // so Append can replace the array.
            reader.Append(ref this.anyField, reader.ReadAnyElement());
            return true;
        }

        /// <summary>
        /// Called once reading is complete; both Trim calls take their array by reference and may
        /// replace it.
        /// </summary>
        protected override void EndXmlRead(IXmlReader reader)
        {
            reader.Trim(ref this.anyField);
            reader.Trim(ref this.anyAttrField);
        }

        /// <summary>
        /// Member table shared by all instances and filled on the first request.
        /// </summary>
        private static XmlMember[] s_xmlMembers;

        /// <summary>
        /// The ??= builds the table on the first call; concurrent first calls may each build one
        /// and the last assignment is kept, which does no harm because every build yields
        /// equivalent entries.
        /// </summary>
        public static IReadOnlyList<XmlMember> GetXmlMembers() => s_xmlMembers ??= BuildXmlMembers();

        public override IReadOnlyList<XmlMember> XmlMembers => GetXmlMembers();

        /// <summary>
        /// Returns a blank instance, so metadata-driven code can create this type without naming
        /// it.
        /// </summary>
        public override XmlContract CreateXmlInstance() => new WhiteBalance();

        /// <summary>
        /// One entry per property, in declaration order, each giving name, kind, types, XML name,
        /// namespace, order index, getter, setter and value factories; Mode reports AUTO and the
        /// gains report 0. Any and AnyAttr have an empty XML name and a null namespace, and each
        /// has a factory that makes an array of n items.
        /// </summary>
        private static XmlMember[] BuildXmlMembers()
        {
            return new XmlMember[]
            {
                new XmlMember(
                    "Mode",
                    XmlMemberKind.Element,
                    typeof(WhiteBalanceMode),
                    typeof(WhiteBalanceMode),
                    XmlValueKind.Enum,
                    false,
                    "Mode",
                    @"http://www.onvif.org/ver10/schema",
                    0,
                    false,
                    static o => ((WhiteBalance)o).Mode,
                    static (o,v) => ((WhiteBalance)o).Mode = (WhiteBalanceMode)v,
                    null,
                    null,
                    static () => WhiteBalanceMode.AUTO,
                    static () => WhiteBalanceMode.AUTO,
                    null,
                    static () => EnumXml.ValuesOfWhiteBalanceMode(),
                    null,
                    null),
                new XmlMember(
                    "CrGain",
                    XmlMemberKind.Element,
                    typeof(float),
                    typeof(float),
                    XmlValueKind.Primitive,
                    false,
                    "CrGain",
                    @"http://www.onvif.org/ver10/schema",
                    1,
                    false,
                    static o => ((WhiteBalance)o).CrGain,
                    static (o,v) => ((WhiteBalance)o).CrGain = (float)v,
                    null,
                    null,
                    static () => (float)0,
                    static () => (float)0,
                    null,
                    null,
                    null,
                    null),
                new XmlMember(
                    "CbGain",
                    XmlMemberKind.Element,
                    typeof(float),
                    typeof(float),
                    XmlValueKind.Primitive,
                    false,
                    "CbGain",
                    @"http://www.onvif.org/ver10/schema",
                    2,
                    false,
                    static o => ((WhiteBalance)o).CbGain,
                    static (o,v) => ((WhiteBalance)o).CbGain = (float)v,
                    null,
                    null,
                    static () => (float)0,
                    static () => (float)0,
                    null,
                    null,
                    null,
                    null),
                new XmlMember(
                    "Any",
                    XmlMemberKind.AnyElement,
                    typeof(System.Xml.XmlElement[]),
                    typeof(System.Xml.XmlElement),
                    XmlValueKind.XmlElement,
                    true,
                    "",
                    null,
                    3,
                    false,
                    static o => ((WhiteBalance)o).Any,
                    static (o,v) => ((WhiteBalance)o).Any = (System.Xml.XmlElement[])v,
                    null,
                    null,
                    static () => new System.Xml.XmlElement[0],
                    null,
                    static n => new System.Xml.XmlElement[n],
                    null,
                    null,
                    null),
                new XmlMember(
                    "AnyAttr",
                    XmlMemberKind.AnyAttribute,
                    typeof(System.Xml.XmlAttribute[]),
                    typeof(System.Xml.XmlAttribute),
                    XmlValueKind.XmlAttribute,
                    true,
                    "",
                    null,
                    0,
                    true,
                    static o => ((WhiteBalance)o).AnyAttr,
                    static (o,v) => ((WhiteBalance)o).AnyAttr = (System.Xml.XmlAttribute[])v,
                    null,
                    null,
                    static () => new System.Xml.XmlAttribute[0],
                    null,
                    static n => new System.Xml.XmlAttribute[n],
                    null,
                    null,
                    null)
            };
        }
    }
}

#pragma warning restore CS1591
