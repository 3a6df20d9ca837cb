/*
 * Holds a white balance setting in which only Mode is always written, the two gains each depend on
 * a Specified flag, and an optional nested WhiteBalance20Extension can follow; it converts this to
 * and from ONVIF schema XML. Writing emits the captured attributes, then Mode, the gains whose
 * flags are set, and the extension. Reading sets each gain's flag when its element is seen, so a
 * gain absent on input stays absent on output. Unlike WhiteBalance, this type keeps no
 * unrecognised child elements; extra elements live inside the extension object. A static XmlMember
 * table, built on first use, describes the members, including accessors for both flags.
 */
#pragma warning disable CS1591

using System.Collections.Generic;
using SharpOnvifCommon.Xml;
using System.Xml.Serialization;

namespace SharpOnvifCommon.Onvif
{
    [XmlType(Namespace="http://www.onvif.org/ver10/schema")]
    public class WhiteBalance20 : XmlContract
    {

        private WhiteBalanceMode modeField;
        private float crGainField;
        /// <summary>
        /// Presence flag for crGainField; only the read path sets it, so code that assigns CrGain
        /// must also set CrGainSpecified, or the value is never written.
        /// </summary>
        private bool crGainFieldSpecified;
        private float cbGainField;
        /// <summary>
        /// Presence flag for cbGainField, with the same rule: assigning CbGain alone does not cause
        /// it to be written.
        /// </summary>
        private bool cbGainFieldSpecified;
        /// <summary>
        /// Starts null and is filled only when an Extension element is read or a caller assigns it.
        /// </summary>
        private WhiteBalance20Extension extensionField;
        private System.Xml.XmlAttribute[] anyAttrField;

        [XmlElement(Order=0)]
        public WhiteBalanceMode Mode { get { return this.modeField; } set { this.modeField = value; } }

        [XmlElement(Order=1)]
        public float CrGain { get { return this.crGainField; } set { this.crGainField = value; } }
        /// <summary>
        /// XmlIgnore keeps System.Xml.Serialization from treating the flag as an XML member; in
        /// this class it only decides whether CrGain is written.
        /// </summary>
        [XmlIgnore]
        public bool CrGainSpecified { get { return this.crGainFieldSpecified; } set { this.crGainFieldSpecified = value; } }

        [XmlElement(Order=2)]
        public float CbGain { get { return this.cbGainField; } set { this.cbGainField = value; } }
        [XmlIgnore]
        public bool CbGainSpecified { get { return this.cbGainFieldSpecified; } set { this.cbGainFieldSpecified = value; } }

        [XmlElement(Order=3)]
        public WhiteBalance20Extension Extension { get { return this.extensionField; } set { this.extensionField = value; } }

        [XmlAnyAttribute]
        public System.Xml.XmlAttribute[] AnyAttr { get { return this.anyAttrField; } set { this.anyAttrField = value; } }

        protected override string XmlTypeName => "WhiteBalance20";
        protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

        protected override void WriteXmlAttributes(IXmlWriter writer)
        {
            writer.WriteAnyAttributes(this.anyAttrField);
        }

        protected override void WriteXmlContent(IXmlWriter writer)
        {
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "Mode", EnumXml.ToXml(this.modeField));
            // A value whose flag is cleared is dropped: CrGain 2.0 with CrGainSpecified false
            // writes no CrGain element.
            if (this.crGainFieldSpecified) { writer.WriteElementString("http://www.onvif.org/ver10/schema", "CrGain", writer.ToXml(this.crGainField)); }
            if (this.cbGainFieldSpecified) { writer.WriteElementString("http://www.onvif.org/ver10/schema", "CbGain", writer.ToXml(this.cbGainField)); }
            // The extension is passed whether or not it is set; the last two arguments give its
            // schema type name and namespace.
            writer.WriteElement("http://www.onvif.org/ver10/schema", "Extension", this.extensionField, "http://www.onvif.org/ver10/schema", "WhiteBalance20Extension");
        }

        protected override bool ReadXmlAttribute(IXmlReader reader)
        {
            reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
            return true;
        }

        /// <summary>
        /// A known name counts only in the ONVIF schema namespace; any other element, including a
        /// Mode element from a different namespace, returns false and is not stored on this object.
        /// </summary>
        protected override bool ReadXmlElement(IXmlReader reader)
        {
            switch (reader.LocalName)
            {
                case "Mode" when reader.NamespaceUri == "http://www.onvif.org/ver10/schema":
                    this.modeField = EnumXml.ParseWhiteBalanceMode(reader.ReadElementText());
                    return true;
                case "CrGain" when reader.NamespaceUri == "http://www.onvif.org/ver10/schema":
                    this.crGainField = reader.ToSingle(reader.ReadElementText());
                    // Marking the gain as present lets WriteXmlContent emit it again when the
                    // object is written out.
                    this.crGainFieldSpecified = true;
                    return true;
                case "CbGain" when reader.NamespaceUri == "http://www.onvif.org/ver10/schema":
                    this.cbGainField = reader.ToSingle(reader.ReadElementText());
                    this.cbGainFieldSpecified = true;
                    return true;
                case "Extension" when reader.NamespaceUri == "http://www.onvif.org/ver10/schema":
                    // The extension is read as its own object, created by the factory, so its
                    // children go into that object's Any array rather than into this class.
                    this.extensionField = reader.ReadElementObject(static () => new WhiteBalance20Extension());
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Only AnyAttr needs trimming, because this type collects no extra elements.
        /// </summary>
        protected override void EndXmlRead(IXmlReader reader)
        {
            reader.Trim(ref this.anyAttrField);
        }

        private static XmlMember[] s_xmlMembers;

        /// <summary>
        /// Built on the first call through ??=; concurrent first calls may each build a table, and
        /// the last assignment is kept.
        /// </summary>
        public static IReadOnlyList<XmlMember> GetXmlMembers() => s_xmlMembers ??= BuildXmlMembers();

        public override IReadOnlyList<XmlMember> XmlMembers => GetXmlMembers();

        public override XmlContract CreateXmlInstance() => new WhiteBalance20();

        /// <summary>
        /// Entries mirror the properties with orders 0 to 3. The CrGain and CbGain entries also
        /// carry a getter and setter for their Specified flags, slots the WhiteBalance entries
        /// leave null. The Extension entry is a Contract member whose factories create a new
        /// WhiteBalance20Extension.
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
                    static o => ((WhiteBalance20)o).Mode,
                    static (o,v) => ((WhiteBalance20)o).Mode = (WhiteBalanceMode)v,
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
                    true,
                    static o => ((WhiteBalance20)o).CrGain,
                    static (o,v) => ((WhiteBalance20)o).CrGain = (float)v,
                    static o => ((WhiteBalance20)o).CrGainSpecified,
                    static (o,v) => ((WhiteBalance20)o).CrGainSpecified = (bool)v,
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
                    true,
                    static o => ((WhiteBalance20)o).CbGain,
                    static (o,v) => ((WhiteBalance20)o).CbGain = (float)v,
                    static o => ((WhiteBalance20)o).CbGainSpecified,
                    static (o,v) => ((WhiteBalance20)o).CbGainSpecified = (bool)v,
                    static () => (float)0,
                    static () => (float)0,
                    null,
                    null,
                    null,
                    null),
                new XmlMember(
                    "Extension",
                    XmlMemberKind.Element,
                    typeof(WhiteBalance20Extension),
                    typeof(WhiteBalance20Extension),
                    XmlValueKind.Contract,
                    false,
                    "Extension",
                    @"http://www.onvif.org/ver10/schema",
                    3,
                    true,
                    static o => ((WhiteBalance20)o).Extension,
                    static (o,v) => ((WhiteBalance20)o).Extension = (WhiteBalance20Extension)v,
                    null,
                    null,
                    static () => new WhiteBalance20Extension(),
                    static () => new WhiteBalance20Extension(),
                    null,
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
                    static o => ((WhiteBalance20)o).AnyAttr,
                    static (o,v) => ((WhiteBalance20)o).AnyAttr = (System.Xml.XmlAttribute[])v,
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
