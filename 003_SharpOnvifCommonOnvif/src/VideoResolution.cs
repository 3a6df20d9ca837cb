/*
 * Carries an integer width and height and maps them to two elements in the ONVIF schema namespace,
 * written as Width then Height. ReadXmlElement parses either element by name and namespace and
 * refuses anything else with false. A static member table, built once, describes the same two
 * properties for metadata-driven code.
 */
namespace SharpOnvifCommon.Onvif
{
    using System.Collections.Generic;
    using System.Threading;
    using SharpOnvifCommon.Xml;

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public class VideoResolution : XmlContract
    {
        /// <summary>
        /// Cached after the first call. Concurrent first calls may each run BuildXmlMembers, but
        /// LazyInitializer stores only one array.
        /// </summary>
        public static IReadOnlyList<XmlMember> GetXmlMembers()
            => s_xmlMembers ??= LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);
        public override IReadOnlyList<XmlMember> XmlMembers => GetXmlMembers();
        protected override string XmlTypeName => "VideoResolution";
        protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

        public override XmlContract CreateXmlInstance() => new VideoResolution();

        private int widthField;
        
        private int heightField;

        private static XmlMember[] s_xmlMembers;

        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public int Width
        {
            get
            {
                return this.widthField;
            }
            set
            {
                this.widthField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public int Height
        {
            get
            {
                return this.heightField;
            }
            set
            {
                this.heightField = value;
            }
        }

        protected override void WriteXmlContent(IXmlWriter writer)
        {
            // Both values are always written, so an instance that was never set yields a Width and
            // a Height of 0.
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "Width", writer.ToXml(this.widthField));
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "Height", writer.ToXml(this.heightField));
        }

        protected override bool ReadXmlElement(IXmlReader reader)
        {
            switch (reader.LocalName) {
            case "Width":
                // A Width element in another namespace is not read and gets false, just like an
                // unknown name.
                if (reader.NamespaceUri != "http://www.onvif.org/ver10/schema") { return false; }
                // Parsed with reader.ToInt32; a repeated Width replaces the earlier value.
                this.widthField = reader.ToInt32(reader.ReadElementText());
                return true;
            case "Height":
                if (reader.NamespaceUri != "http://www.onvif.org/ver10/schema") { return false; }
                this.heightField = reader.ToInt32(reader.ReadElementText());
                return true;
            default:
                return false;
            }
        }

        /// <summary>
        /// Positions 0 and 1 match the Order values on Width and Height. Both entries cast to
        /// VideoResolution and default to 0.
        /// </summary>
        private static XmlMember[] BuildXmlMembers() => new[] { new XmlMember("Width", XmlMemberKind.Element, typeof(int), typeof(int), XmlValueKind.Primitive, false, "Width", "http://www.onvif.org/ver10/schema", 0, false, o => ((VideoResolution)o).Width, (o, v) => ((VideoResolution)o).Width = (int)v, null, null, () => 0, () => default(int), null, null, null, null), new XmlMember("Height", XmlMemberKind.Element, typeof(int), typeof(int), XmlValueKind.Primitive, false, "Height", "http://www.onvif.org/ver10/schema", 1, false, o => ((VideoResolution)o).Height, (o, v) => ((VideoResolution)o).Height = (int)v, null, null, () => 0, () => default(int), null, null, null, null) };
    }
}
