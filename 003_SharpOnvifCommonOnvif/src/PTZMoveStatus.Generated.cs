/*
 * Maps an ONVIF PTZMoveStatus element to and from XML: optional PanTilt and Zoom children, each
 * holding a MoveStatus enum value converted through EnumXml. Neither child is written unless its
 * Specified flag is true. Reading a child sets its flag, so an element that was read is written
 * back out, and an element that was not read stays absent. The lazily built static member table
 * describes both members with IDLE as their default, their Specified accessors, and EnumXml's list
 * of MoveStatus values.
 */
using System.Xml.Serialization;
using SharpOnvifCommon.Xml;

namespace SharpOnvifCommon.Onvif
{
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class PTZMoveStatus : XmlContract
    {
        private MoveStatus panTiltField;
        /// <summary>
        /// Unlike the boolean fields in PTZFilter, both children here are optional and gated by
        /// these flags.
        /// </summary>
        private bool panTiltFieldSpecified;
        private MoveStatus zoomField;
        private bool zoomFieldSpecified;

        [XmlElement(Order = 0)]
        public MoveStatus PanTilt
        {
            get { return this.panTiltField; }
            set { this.panTiltField = value; }
        }

        [XmlIgnore]
        public bool PanTiltSpecified
        {
            get { return this.panTiltFieldSpecified; }
            set { this.panTiltFieldSpecified = value; }
        }

        [XmlElement(Order = 1)]
        public MoveStatus Zoom
        {
            get { return this.zoomField; }
            set { this.zoomField = value; }
        }

        [XmlIgnore]
        public bool ZoomSpecified
        {
            get { return this.zoomFieldSpecified; }
            set { this.zoomFieldSpecified = value; }
        }

        protected override string XmlTypeName { get { return "PTZMoveStatus"; } }

        protected override string XmlTypeNamespace { get { return "http://www.onvif.org/ver10/schema"; } }

        protected override void WriteXmlContent(IXmlWriter writer)
        {
            // Example: with ZoomSpecified true and PanTiltSpecified false, only the Zoom element
            // is written, even if PanTilt holds a value other than IDLE.
            if (this.panTiltFieldSpecified)
            {
                writer.WriteElementString("http://www.onvif.org/ver10/schema", "PanTilt", EnumXml.ToXml(this.panTiltField));
            }
            if (this.zoomFieldSpecified)
            {
                writer.WriteElementString("http://www.onvif.org/ver10/schema", "Zoom", EnumXml.ToXml(this.zoomField));
            }
        }

        protected override bool ReadXmlElement(IXmlReader reader)
        {
            switch (reader.LocalName)
            {
                case "PanTilt":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
                    {
                        // The element text is converted by EnumXml.ParseMoveStatus; whatever that
                        // call does with unknown text applies here as well.
                        this.panTiltField = EnumXml.ParseMoveStatus(reader.ReadElementText());
                        // The flag is set only after the parse call returns.
                        this.panTiltFieldSpecified = true;
                        return true;
                    }

                    // A PanTilt or Zoom element from another namespace returns false, and its flag
                    // is left unchanged.
                    return false;
                case "Zoom":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
                    {
                        this.zoomField = EnumXml.ParseMoveStatus(reader.ReadElementText());
                        this.zoomFieldSpecified = true;
                        return true;
                    }

                    return false;
                default:
                    return false;
            }
        }

        private static XmlMember[]? s_xmlMembers;

        public static System.Collections.Generic.IReadOnlyList<XmlMember> GetXmlMembers()
        {
            // The table is shared across all instances; LazyInitializer stores only one built
            // array even if two threads race to build it.
            return s_xmlMembers ?? System.Threading.LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);
        }

        public override System.Collections.Generic.IReadOnlyList<XmlMember> XmlMembers
        {
            get { return GetXmlMembers(); }
        }

        public override XmlContract CreateXmlInstance()
        {
            return new PTZMoveStatus();
        }

        private static XmlMember[] BuildXmlMembers()
        {
            // Both entries use order 0 and 1 to match the XmlElement Order values, and both supply
            // Specified accessors in line with the flag checks in WriteXmlContent.
            return new XmlMember[]
            {
                new XmlMember("PanTilt", XmlMemberKind.Element, typeof(MoveStatus), typeof(MoveStatus), XmlValueKind.Enum, false, "PanTilt", "http://www.onvif.org/ver10/schema", 0, true, o => ((PTZMoveStatus)o).PanTilt, (o, v) => ((PTZMoveStatus)o).PanTilt = (MoveStatus)v, o => ((PTZMoveStatus)o).PanTiltSpecified, (o, v) => ((PTZMoveStatus)o).PanTiltSpecified = v, () => MoveStatus.IDLE, () => MoveStatus.IDLE, null, () => EnumXml.ValuesOfMoveStatus(), null, null),
                new XmlMember("Zoom", XmlMemberKind.Element, typeof(MoveStatus), typeof(MoveStatus), XmlValueKind.Enum, false, "Zoom", "http://www.onvif.org/ver10/schema", 1, true, o => ((PTZMoveStatus)o).Zoom, (o, v) => ((PTZMoveStatus)o).Zoom = (MoveStatus)v, o => ((PTZMoveStatus)o).ZoomSpecified, (o, v) => ((PTZMoveStatus)o).ZoomSpecified = v, () => MoveStatus.IDLE, () => MoveStatus.IDLE, null, () => EnumXml.ValuesOfMoveStatus(), null, null)
            };
        }
    }
}
