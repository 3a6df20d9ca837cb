/*
 * Maps an ONVIF PTZFilter element to and from XML: three boolean child elements in the ONVIF
 * schema namespace plus any extra attributes. The write path emits Status and Position on every
 * call but FieldOfView only when its Specified flag is set. The read path sets that flag itself
 * whenever a FieldOfView element is read, so a value that was read is written back out. The static
 * member table describes the same members, in the same order, through getters, setters and
 * factories; it is built once and shared by every instance.
 */
using System.Xml.Serialization;
using SharpOnvifCommon.Xml;

namespace SharpOnvifCommon.Onvif
{
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class PTZFilter : XmlContract
    {
        /// <summary>
        /// Status and Position have no presence flag, so a false value is still written as an
        /// element rather than left out.
        /// </summary>
        private bool statusField;
        private bool positionField;
        private bool fieldOfViewField;
        /// <summary>
        /// Gates the FieldOfView element on write. Example: Status=true, Position=false and this
        /// flag false write just the Status and Position elements.
        /// </summary>
        private bool fieldOfViewFieldSpecified;
        /// <summary>
        /// Holds attributes outside the schema; filled by ReadXmlAttribute and written back by
        /// WriteXmlAttributes.
        /// </summary>
        private System.Xml.XmlAttribute[] anyAttrField;

        [XmlElement(Order = 0)]
        public bool Status
        {
            get { return this.statusField; }
            set { this.statusField = value; }
        }

        [XmlElement(Order = 1)]
        public bool Position
        {
            get { return this.positionField; }
            set { this.positionField = value; }
        }

        [XmlElement(Order = 2)]
        public bool FieldOfView
        {
            get { return this.fieldOfViewField; }
            set { this.fieldOfViewField = value; }
        }

        [XmlIgnore]
        public bool FieldOfViewSpecified
        {
            get { return this.fieldOfViewFieldSpecified; }
            set { this.fieldOfViewFieldSpecified = value; }
        }

        [XmlAnyAttribute]
        public System.Xml.XmlAttribute[] AnyAttr
        {
            get { return this.anyAttrField; }
            set { this.anyAttrField = value; }
        }

        protected override string XmlTypeName { get { return "PTZFilter"; } }

        protected override string XmlTypeNamespace { get { return "http://www.onvif.org/ver10/schema"; } }

        protected override void WriteXmlAttributes(IXmlWriter writer)
        {
            // The attribute array is passed to the writer as it stands, even when no extra
            // attribute was read.
            writer.WriteAnyAttributes(this.anyAttrField);
        }

        protected override void WriteXmlContent(IXmlWriter writer)
        {
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "Status", writer.ToXml(this.statusField));
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "Position", writer.ToXml(this.positionField));
            // Setting FieldOfView alone does not emit it; FieldOfViewSpecified must also be true.
            if (this.fieldOfViewFieldSpecified)
            {
                writer.WriteElementString("http://www.onvif.org/ver10/schema", "FieldOfView", writer.ToXml(this.fieldOfViewField));
            }
        }

        protected override bool ReadXmlAttribute(IXmlReader reader)
        {
            // Each attribute is appended to the array, and true is returned for every one, so no
            // attribute is left unhandled here.
            reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
            return true;
        }

        protected override bool ReadXmlElement(IXmlReader reader)
        {
            // A matching local name is not enough: each case also checks the namespace and returns
            // false for a foreign one, as does any unknown name.
            switch (reader.LocalName)
            {
                case "Status":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
                    {
                        this.statusField = reader.ToBoolean(reader.ReadElementText());
                        return true;
                    }

                    return false;
                case "Position":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
                    {
                        this.positionField = reader.ToBoolean(reader.ReadElementText());
                        return true;
                    }

                    return false;
                case "FieldOfView":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
                    {
                        this.fieldOfViewField = reader.ToBoolean(reader.ReadElementText());
                        // Marks FieldOfView as present so that it survives a read followed by a
                        // write.
                        this.fieldOfViewFieldSpecified = true;
                        return true;
                    }

                    return false;
                default:
                    return false;
            }
        }

        protected override void EndXmlRead(IXmlReader reader)
        {
            // Runs once the element has been read, after all the appends to the attribute array.
            reader.Trim(ref this.anyAttrField);
        }

        private static XmlMember[]? s_xmlMembers;

        public static System.Collections.Generic.IReadOnlyList<XmlMember> GetXmlMembers()
        {
            // After the first call, the null-coalescing check returns the cached table directly.
            // LazyInitializer may run BuildXmlMembers more than once under a race, but only one
            // array is stored and returned.
            return s_xmlMembers ?? System.Threading.LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);
        }

        public override System.Collections.Generic.IReadOnlyList<XmlMember> XmlMembers
        {
            get { return GetXmlMembers(); }
        }

        public override XmlContract CreateXmlInstance()
        {
            return new PTZFilter();
        }

        private static XmlMember[] BuildXmlMembers()
        {
            // The order indices 0, 1 and 2 match the XmlElement Order values. FieldOfView is the
            // only element given Specified accessors. AnyAttr has order 0, no element name, and
            // factories for an empty array and for an array of n attributes.
            return new XmlMember[]
            {
                new XmlMember("Status", XmlMemberKind.Element, typeof(bool), typeof(bool), XmlValueKind.Primitive, false, "Status", "http://www.onvif.org/ver10/schema", 0, false, o => ((PTZFilter)o).Status, (o, v) => ((PTZFilter)o).Status = (bool)v, null, null, () => default(bool), () => default(bool), null, null, null, null),
                new XmlMember("Position", XmlMemberKind.Element, typeof(bool), typeof(bool), XmlValueKind.Primitive, false, "Position", "http://www.onvif.org/ver10/schema", 1, false, o => ((PTZFilter)o).Position, (o, v) => ((PTZFilter)o).Position = (bool)v, null, null, () => default(bool), () => default(bool), null, null, null, null),
                new XmlMember("FieldOfView", XmlMemberKind.Element, typeof(bool), typeof(bool), XmlValueKind.Primitive, false, "FieldOfView", "http://www.onvif.org/ver10/schema", 2, true, o => ((PTZFilter)o).FieldOfView, (o, v) => ((PTZFilter)o).FieldOfView = (bool)v, o => ((PTZFilter)o).FieldOfViewSpecified, (o, v) => ((PTZFilter)o).FieldOfViewSpecified = v, () => default(bool), () => default(bool), null, null, null, null),
                new XmlMember("AnyAttr", XmlMemberKind.AnyAttribute, typeof(System.Xml.XmlAttribute[]), typeof(System.Xml.XmlAttribute), XmlValueKind.XmlAttribute, true, "", null, 0, true, o => ((PTZFilter)o).AnyAttr, (o, v) => ((PTZFilter)o).AnyAttr = (System.Xml.XmlAttribute[])v, null, null, () => new System.Xml.XmlAttribute[0], null, n => new System.Xml.XmlAttribute[n], null, null, null)
            };
        }
    }
}
