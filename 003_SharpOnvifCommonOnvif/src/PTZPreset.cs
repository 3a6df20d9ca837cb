/*
 * Maps the ONVIF PTZPreset type to and from XML. It holds a Name string, a PTZVector position, a
 * token attribute and a catch-all attribute list. Writing emits token and the extra attributes
 * first, then Name and PTZPosition. Reading takes attributes and elements one per call and routes
 * recognized names into fields. There is no catch-all element list, so ReadXmlElement returns
 * false for unrecognized child elements instead of storing them. A lazily built static member
 * table mirrors the four members.
 */
using System.Collections.Generic;
using System.Threading;
using System.Xml;
using System.Xml.Serialization;
using SharpOnvifCommon.Xml;

namespace SharpOnvifCommon.Onvif
{
    /// <remarks/>
    [XmlTypeAttribute(Namespace = "http://www.onvif.org/ver10/schema")]
    public class PTZPreset : XmlContract
    {
        /// <remarks/>
        [XmlElement(Order = 0)]
        public string Name
        {
            get
            {
                return this.nameField;
            }
            set
            {
                this.nameField = value;
            }
        }
        /// <remarks/>
        [XmlElement(Order = 1)]
        public PTZVector PTZPosition
        {
            get
            {
                return this.pTZPositionField;
            }
            set
            {
                this.pTZPositionField = value;
            }
        }
        /// <remarks/>
        [XmlAttributeAttribute]
        public string token
        {
            get
            {
                return this.tokenField;
            }
            set
            {
                this.tokenField = value;
            }
        }
        /// <remarks/>
        [XmlAnyAttribute]
        public System.Xml.XmlAttribute[] AnyAttr
        {
            get
            {
                return this.anyAttrField;
            }
            set
            {
                this.anyAttrField = value;
            }
        }

        protected override string XmlTypeName => "PTZPreset";

        protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

        /// <summary>
        /// Writes token before the catch-all attributes, passing a null namespace to match the
        /// no-namespace check in ReadXmlAttribute.
        /// </summary>
        protected override void WriteXmlAttributes(IXmlWriter writer)
        {
            writer.WriteAttributeString(
                null,
                "token",
                this.tokenField);

            writer.WriteAnyAttributes(
                this.anyAttrField);
        }

        protected override void WriteXmlContent(IXmlWriter writer)
        {
            // Name goes out as a plain element string and PTZPosition as a nested PTZVector
            // element, in Order 0 then 1.
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "Name", this.nameField);
            writer.WriteElement("http://www.onvif.org/ver10/schema", "PTZPosition", this.pTZPositionField, "http://www.onvif.org/ver10/schema", "PTZVector");
        }

        /// <summary>
        /// Matches token only when the attribute has a null or empty namespace. A token attribute
        /// in any other namespace, like every other attribute, is appended to anyAttrField. The
        /// method returns true in every case.
        /// </summary>
        protected override bool ReadXmlAttribute(IXmlReader reader)
        {
            switch (reader.LocalName)
            {
                case "token" when string.IsNullOrEmpty(reader.NamespaceUri):
                    // A repeated token attribute overwrites the earlier value.
                    this.tokenField = reader.AttributeValue;
                    return true;
            }

            reader.Append(
                ref this.anyAttrField,
                reader.ReadAnyAttribute());

            return true;
        }

        /// <summary>
        /// Recognizes Name and PTZPosition only in the ONVIF schema namespace, and a repeat of
        /// either overwrites the field.
        /// </summary>
        protected override bool ReadXmlElement(IXmlReader reader)
        {
            switch (reader.LocalName)
            {
                case "Name" when reader.NamespaceUri == "http://www.onvif.org/ver10/schema":
                    this.nameField = reader.ReadElementText();
                    return true;
                case "PTZPosition" when reader.NamespaceUri == "http://www.onvif.org/ver10/schema":
                    this.pTZPositionField = reader.ReadElementObject(() => new PTZVector());
                    return true;
            }

            // Any other child element, including a Name in another namespace, gets false here, and
            // no field is changed.
            return false;
        }

        /// <summary>
        /// Only anyAttrField is passed to Trim, since it is the one array this type fills through
        /// Append.
        /// </summary>
        protected override void EndXmlRead(IXmlReader reader)
        {
            reader.Trim(
                ref this.anyAttrField);
        }

        /// <summary>
        /// Builds the table once with LazyInitializer. Under a race BuildXmlMembers may run more
        /// than once, but only one array is kept and returned.
        /// </summary>
        public static IReadOnlyList<XmlMember> GetXmlMembers()
        {
            return LazyInitializer.EnsureInitialized(
                ref s_xmlMembers,
                BuildXmlMembers);
        }

        public override IReadOnlyList<XmlMember> XmlMembers =>
            GetXmlMembers();

        /// <summary>
        /// A new preset has null Name, PTZPosition, token and AnyAttr.
        /// </summary>
        public override XmlContract CreateXmlInstance()
        {
            return new PTZPreset();
        }

        /// <summary>
        /// Lists Name, PTZPosition, token and AnyAttr. token is the one entry of kind Attribute
        /// with a null namespace, matching how it is read and written. The casts inside the lambdas
        /// throw InvalidCastException for objects that are not PTZPreset.
        /// </summary>
        private static XmlMember[] BuildXmlMembers()
        {
            return new XmlMember[]
            {
                new XmlMember(
                    "Name",
                    XmlMemberKind.Element,
                    typeof(string),
                    typeof(string),
                    XmlValueKind.Primitive,
                    false,
                    "Name",
                    "http://www.onvif.org/ver10/schema",
                    0,
                    true,
                    o => ((PTZPreset)o).Name,
                    (o, v) => ((PTZPreset)o).Name = (string)v,
                    null,
                    null,
                    null,
                    null),
                new XmlMember(
                    "PTZPosition",
                    XmlMemberKind.Element,
                    typeof(PTZVector),
                    typeof(PTZVector),
                    XmlValueKind.Contract,
                    false,
                    "PTZPosition",
                    "http://www.onvif.org/ver10/schema",
                    1,
                    true,
                    o => ((PTZPreset)o).PTZPosition,
                    (o, v) => ((PTZPreset)o).PTZPosition = (PTZVector)v,
                    null,
                    null,
                    () => new PTZVector(),
                    () => new PTZVector()),
                new XmlMember(
                    "token",
                    XmlMemberKind.Attribute,
                    typeof(string),
                    typeof(string),
                    XmlValueKind.Primitive,
                    false,
                    "token",
                    null,
                    0,
                    true,
                    o => ((PTZPreset)o).token,
                    (o, v) => ((PTZPreset)o).token = (string)v,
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
                    o => ((PTZPreset)o).AnyAttr,
                    (o, v) => ((PTZPreset)o).AnyAttr = (System.Xml.XmlAttribute[])v,
                    null,
                    null,
                    () => new System.Xml.XmlAttribute[0],
                    null,
                    n => new System.Xml.XmlAttribute[n])
            };
        }

        private string nameField;

        private PTZVector pTZPositionField;

        /// <summary>
        /// Holds the value of the no-namespace token attribute, or null when none was read or set.
        /// </summary>
        private string tokenField;

        private System.Xml.XmlAttribute[] anyAttrField;
        private static XmlMember[] s_xmlMembers;
    }
}
