/*
 * Holds three integer rate settings and maps them to and from elements in the ONVIF schema
 * namespace. WriteXmlContent emits FrameRateLimit, EncodingInterval and BitrateLimit in that fixed
 * order. ReadXmlElement fills the matching field one element at a time. None of the values has a
 * presence flag, so every one is written, even when left at its default of 0. A static member
 * table, built once, describes the same three properties with getters, setters and defaults for
 * code that works from metadata rather than from these overrides.
 */
namespace SharpOnvifCommon.Onvif
{
    using System.Collections.Generic;
    using System.Threading;
    using SharpOnvifCommon.Xml;

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public class VideoRateControl : XmlContract
    {
        /// <summary>
        /// Once the table is set, the ??= returns it without a call. Before that,
        /// LazyInitializer.EnsureInitialized publishes a single array, even if several threads race
        /// and each runs BuildXmlMembers.
        /// </summary>
        public static IReadOnlyList<XmlMember> GetXmlMembers()
            => s_xmlMembers ??= LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);
        public override IReadOnlyList<XmlMember> XmlMembers => GetXmlMembers();
        protected override string XmlTypeName => "VideoRateControl";
        protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

        public override XmlContract CreateXmlInstance() => new VideoRateControl();

        private int frameRateLimitField;
        
        private int encodingIntervalField;
        
        private int bitrateLimitField;

        /// <summary>
        /// Shared by all instances and null until the first GetXmlMembers call.
        /// </summary>
        private static XmlMember[] s_xmlMembers;

        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public int FrameRateLimit
        {
            get
            {
                return this.frameRateLimitField;
            }
            set
            {
                this.frameRateLimitField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public int EncodingInterval
        {
            get
            {
                return this.encodingIntervalField;
            }
            set
            {
                this.encodingIntervalField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public int BitrateLimit
        {
            get
            {
                return this.bitrateLimitField;
            }
            set
            {
                this.bitrateLimitField = value;
            }
        }

        protected override void WriteXmlContent(IXmlWriter writer)
        {
            // This element order matches the Order values 0, 1 and 2 on the properties and in the
            // member table, so changing one of them alone makes them disagree.
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "FrameRateLimit", writer.ToXml(this.frameRateLimitField));
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "EncodingInterval", writer.ToXml(this.encodingIntervalField));
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "BitrateLimit", writer.ToXml(this.bitrateLimitField));
        }

        protected override bool ReadXmlElement(IXmlReader reader)
        {
            switch (reader.LocalName) {
            case "FrameRateLimit":
                // An element with a known local name but another namespace gets false and its text
                // is left unread, the same as an unknown name in the default branch.
                if (reader.NamespaceUri != "http://www.onvif.org/ver10/schema") { return false; }
                // Each read overwrites the field, so if a name appears twice the last value wins.
                this.frameRateLimitField = reader.ToInt32(reader.ReadElementText());
                return true;
            case "EncodingInterval":
                if (reader.NamespaceUri != "http://www.onvif.org/ver10/schema") { return false; }
                this.encodingIntervalField = reader.ToInt32(reader.ReadElementText());
                return true;
            case "BitrateLimit":
                if (reader.NamespaceUri != "http://www.onvif.org/ver10/schema") { return false; }
                this.bitrateLimitField = reader.ToInt32(reader.ReadElementText());
                return true;
            default:
                return false;
            }
        }

        /// <summary>
        /// Positions 0 to 2 follow the declared element order, and both default factories of each
        /// entry yield 0. Each lambda casts its object to VideoRateControl, so passing any other
        /// type makes the cast throw.
        /// </summary>
        private static XmlMember[] BuildXmlMembers() => new[] { new XmlMember("FrameRateLimit", XmlMemberKind.Element, typeof(int), typeof(int), XmlValueKind.Primitive, false, "FrameRateLimit", "http://www.onvif.org/ver10/schema", 0, false, o => ((VideoRateControl)o).FrameRateLimit, (o, v) => ((VideoRateControl)o).FrameRateLimit = (int)v, null, null, () => 0, () => default(int), null, null, null, null), new XmlMember("EncodingInterval", XmlMemberKind.Element, typeof(int), typeof(int), XmlValueKind.Primitive, false, "EncodingInterval", "http://www.onvif.org/ver10/schema", 1, false, o => ((VideoRateControl)o).EncodingInterval, (o, v) => ((VideoRateControl)o).EncodingInterval = (int)v, null, null, () => 0, () => default(int), null, null, null, null), new XmlMember("BitrateLimit", XmlMemberKind.Element, typeof(int), typeof(int), XmlValueKind.Primitive, false, "BitrateLimit", "http://www.onvif.org/ver10/schema", 2, false, o => ((VideoRateControl)o).BitrateLimit, (o, v) => ((VideoRateControl)o).BitrateLimit = (int)v, null, null, () => 0, () => default(int), null, null, null, null) };
    }
}
