/*
 * Holds MPEG-4 encoder option ranges for the ONVIF schema: available resolutions, GOV length,
 * frame rate and encoding interval ranges, and supported profiles. Unlike the decoder options it
 * keeps no extension elements or attributes. ReadXmlElement returns false for anything it does not
 * recognise, which lets Mpeg4Options2 try the element itself and then capture it. The subclass
 * extends the write, read and end hooks by calling each base version. The lazily built static
 * member table is reused by Mpeg4Options2 as the first part of its own table.
 */
#nullable enable
using System;
using System.Collections.Generic;
using System.Threading;
using System.Xml;
using SharpOnvifCommon.Xml;
namespace SharpOnvifCommon.Onvif
{
    /// <summary>
    /// The XmlInclude attribute lets System.Xml.Serialization recognise an Mpeg4Options2 where an
    /// Mpeg4Options is expected.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Mpeg4Options2))]
    public class Mpeg4Options : XmlContract
    {
        /// <summary>
        /// Appended to one element at a time while reading, and finished by EndXmlRead.
        /// </summary>
        private VideoResolution[]? resolutionsAvailableField;
        
        private IntRange? govLengthRangeField;
        
        private IntRange? frameRateRangeField;
        
        private IntRange? encodingIntervalRangeField;
        
        /// <summary>
        /// Holds profiles parsed from element text by EnumXml.ParseMpeg4Profile, and repeated
        /// elements accumulate in read order.
        /// </summary>
        private Mpeg4Profile[]? mpeg4ProfilesSupportedField;

        /// <summary>
        /// Private to this class, so Mpeg4Options2 keeps a separate cached table of its own.
        /// </summary>
        private static XmlMember[]? s_xmlMembers;

        [System.Xml.Serialization.XmlElementAttribute("ResolutionsAvailable", Order=0)]
        public VideoResolution[]? ResolutionsAvailable
        {
            get { return this.resolutionsAvailableField; } 
            set { this.resolutionsAvailableField = value; } 
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public IntRange? GovLengthRange
        {
            get { return this.govLengthRangeField; } 
            set { this.govLengthRangeField = value; } 
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public IntRange? FrameRateRange
        {
            get { return this.frameRateRangeField; } 
            set { this.frameRateRangeField = value; } 
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public IntRange? EncodingIntervalRange
        {
            get { return this.encodingIntervalRangeField; } 
            set { this.encodingIntervalRangeField = value; } 
        }
        
        [System.Xml.Serialization.XmlElementAttribute("Mpeg4ProfilesSupported", Order=4)]
        public Mpeg4Profile[]? Mpeg4ProfilesSupported
        {
            get { return this.mpeg4ProfilesSupportedField; } 
            set { this.mpeg4ProfilesSupportedField = value; } 
        }

        protected override string XmlTypeName => "Mpeg4Options";
        protected override string? XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

        /// <summary>
        /// Writes the five named members in schema order. There is no WriteXmlAttributes override
        /// in this class.
        /// </summary>
        protected override void WriteXmlContent(IXmlWriter writer)
        {
            // A null or empty array writes no elements; otherwise there is one
            // ResolutionsAvailable element per item.
            if (this.resolutionsAvailableField != null) {
                for (int i = 0; (i < this.resolutionsAvailableField.Length); i = (i + 1)) {
                    writer.WriteElement("http://www.onvif.org/ver10/schema", "ResolutionsAvailable", this.resolutionsAvailableField[i], "http://www.onvif.org/ver10/schema", "VideoResolution");
                }
            }
            // The three ranges are single elements written between the two lists, which fixes
            // their place in the output.
            writer.WriteElement("http://www.onvif.org/ver10/schema", "GovLengthRange", this.govLengthRangeField, "http://www.onvif.org/ver10/schema", "IntRange");
            writer.WriteElement("http://www.onvif.org/ver10/schema", "FrameRateRange", this.frameRateRangeField, "http://www.onvif.org/ver10/schema", "IntRange");
            writer.WriteElement("http://www.onvif.org/ver10/schema", "EncodingIntervalRange", this.encodingIntervalRangeField, "http://www.onvif.org/ver10/schema", "IntRange");
            if (this.mpeg4ProfilesSupportedField != null) {
                for (int i = 0; (i < this.mpeg4ProfilesSupportedField.Length); i = (i + 1)) {
                    writer.WriteElementString("http://www.onvif.org/ver10/schema", "Mpeg4ProfilesSupported", EnumXml.ToXml(this.mpeg4ProfilesSupportedField[i]));
                }
            }
        }
        
        protected override bool ReadXmlElement(IXmlReader reader)
        {
            // An element counts as known only when both its local name and the schema namespace
            // match.
            switch (reader.LocalName) {
                case "ResolutionsAvailable":
                    if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema")) {
                        reader.Append(ref this.resolutionsAvailableField, reader.ReadElementObject<VideoResolution>(() => new VideoResolution()));
                        return true;
                    }
                    break;
                case "GovLengthRange":
                    if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema")) {
                        // Ranges are overwritten rather than collected, so only the last
                        // occurrence of a repeated range element is kept.
                        this.govLengthRangeField = reader.ReadElementObject<IntRange>(() => new IntRange());
                        return true;
                    }
                    break;
                case "FrameRateRange":
                    if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema")) {
                        this.frameRateRangeField = reader.ReadElementObject<IntRange>(() => new IntRange());
                        return true;
                    }
                    break;
                case "EncodingIntervalRange":
                    if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema")) {
                        this.encodingIntervalRangeField = reader.ReadElementObject<IntRange>(() => new IntRange());
                        return true;
                    }
                    break;
                case "Mpeg4ProfilesSupported":
                    if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema")) {
                        // Each profile element adds one parsed value, so two
                        // SupportedMpeg4Profiles-style repeats give a two-item list.
                        reader.Append(ref this.mpeg4ProfilesSupportedField, EnumXml.ParseMpeg4Profile(reader.ReadElementText()));
                        return true;
                    }
                    break;
            }
            // Unmatched elements, including known names in another namespace, are reported as not
            // handled. Mpeg4Options2 relies on this false to fall back to its Any capture.
            return false;
        }
        
        /// <summary>
        /// Only the two list fields built by Append are trimmed. Mpeg4Options2 calls this before
        /// trimming its own arrays.
        /// </summary>
        protected override void EndXmlRead(IXmlReader reader)
        {
            reader.Trim(ref this.resolutionsAvailableField);
            reader.Trim(ref this.mpeg4ProfilesSupportedField);
        }
        
        /// <summary>
        /// Built once and cached. A race may build extra copies, but only one is kept and returned.
        /// </summary>
        public static IReadOnlyList<XmlMember> GetXmlMembers() =>
            LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers)!;
        
        /// <summary>
        /// Mpeg4Options2 overrides this to return its combined table instead.
        /// </summary>
        public override IReadOnlyList<XmlMember> XmlMembers => GetXmlMembers();
        
        public override XmlContract CreateXmlInstance() => new Mpeg4Options();

        /// <summary>
        /// Order numbers 0 to 4 follow the XmlElement Order values. The two list entries carry
        /// array factories, while the three ranges pass null for the n-sized array factory.
        /// Mpeg4Profile.SP is the single-item factory for the enum list.
        /// </summary>
        private static XmlMember[] BuildXmlMembers() => new XmlMember[] {
            new XmlMember("ResolutionsAvailable", XmlMemberKind.Element, typeof(VideoResolution[]), typeof(VideoResolution), XmlValueKind.Contract, true, "ResolutionsAvailable", "http://www.onvif.org/ver10/schema", 0, false,
                    o => ((Mpeg4Options)o).ResolutionsAvailable, (o, v) => ((Mpeg4Options)o).ResolutionsAvailable = (VideoResolution[]?)v, null, null,
                    () => Array.Empty<VideoResolution>(), () => new VideoResolution(), n => new VideoResolution[n]),
            new XmlMember("GovLengthRange", XmlMemberKind.Element, typeof(IntRange), typeof(IntRange), XmlValueKind.Contract, false, "GovLengthRange", "http://www.onvif.org/ver10/schema", 1, false,
                    o => ((Mpeg4Options)o).GovLengthRange, (o, v) => ((Mpeg4Options)o).GovLengthRange = (IntRange?)v, null, null, () => new IntRange(), () => new IntRange(), null),
            new XmlMember("FrameRateRange", XmlMemberKind.Element, typeof(IntRange), typeof(IntRange), XmlValueKind.Contract, false, "FrameRateRange", "http://www.onvif.org/ver10/schema", 2, false,
                    o => ((Mpeg4Options)o).FrameRateRange, (o, v) => ((Mpeg4Options)o).FrameRateRange = (IntRange?)v, null, null, () => new IntRange(), () => new IntRange(), null),
            new XmlMember("EncodingIntervalRange", XmlMemberKind.Element, typeof(IntRange), typeof(IntRange), XmlValueKind.Contract, false, "EncodingIntervalRange", "http://www.onvif.org/ver10/schema", 3, false,
                    o => ((Mpeg4Options)o).EncodingIntervalRange, (o, v) => ((Mpeg4Options)o).EncodingIntervalRange = (IntRange?)v, null, null, () => new IntRange(), () => new IntRange(), null),
            new XmlMember("Mpeg4ProfilesSupported", XmlMemberKind.Element, typeof(Mpeg4Profile[]), typeof(Mpeg4Profile), XmlValueKind.Enum, true, "Mpeg4ProfilesSupported", "http://www.onvif.org/ver10/schema", 4, false,
                    o => ((Mpeg4Options)o).Mpeg4ProfilesSupported, (o, v) => ((Mpeg4Options)o).Mpeg4ProfilesSupported = (Mpeg4Profile[]?)v, null, null,
                    () => Array.Empty<Mpeg4Profile>(), () => Mpeg4Profile.SP, n => new Mpeg4Profile[n], EnumXml.ValuesOfMpeg4Profile, null, null)
        };
    }
}
