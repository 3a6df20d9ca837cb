/*
 * Holds the MPEG-4 decoding capabilities of an ONVIF schema element: a list of resolutions, a list
 * of profiles, bitrate and frame-rate ranges, and any extra elements and attributes. It overrides
 * XmlContract hooks. The write hooks emit the start-tag attributes and then the child elements in
 * schema order. The read hooks take one attribute or child element per call. EndXmlRead finishes
 * the arrays that the read hooks appended to. BuildXmlMembers describes the same six properties as
 * a static table, which is cached once and shared by every instance.
 */
#nullable enable
using System;
using System.Collections.Generic;
using System.Threading;
using System.Xml;
using SharpOnvifCommon.Xml;
namespace SharpOnvifCommon.Onvif
{
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public class Mpeg4DecOptions : XmlContract
    {
        /// <summary>
        /// Filled one element at a time by ReadXmlElement through reader.Append, and stays null
        /// until the first matching element is read or the property is set.
        /// </summary>
        private VideoResolution[]? resolutionsAvailableField;
        
        private Mpeg4Profile[]? supportedMpeg4ProfilesField;
        
        private IntRange? supportedInputBitrateField;
        
        private IntRange? supportedFrameRateField;
        
        /// <summary>
        /// Catches child elements whose name matches nothing, or whose name is known but whose
        /// namespace differs. On write they are emitted after SupportedFrameRate, so such an
        /// element can move from its original position.
        /// </summary>
        private System.Xml.XmlElement[]? anyField;
        
        /// <summary>
        /// Every attribute read on this element lands here, since ReadXmlAttribute has no named
        /// attributes to match.
        /// </summary>
        private System.Xml.XmlAttribute[]? anyAttrField;

        /// <summary>
        /// Shared by all instances and built on first use by GetXmlMembers.
        /// </summary>
        private static XmlMember[]? s_xmlMembers;

        [System.Xml.Serialization.XmlElementAttribute("ResolutionsAvailable", Order=0)]
        public VideoResolution[]? ResolutionsAvailable
        {
            get { return this.resolutionsAvailableField; } 
            set { this.resolutionsAvailableField = value; } 
        }
        
        [System.Xml.Serialization.XmlElementAttribute("SupportedMpeg4Profiles", Order=1)]
        public Mpeg4Profile[]? SupportedMpeg4Profiles
        {
            get { return this.supportedMpeg4ProfilesField; } 
            set { this.supportedMpeg4ProfilesField = value; } 
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public IntRange? SupportedInputBitrate
        {
            get { return this.supportedInputBitrateField; } 
            set { this.supportedInputBitrateField = value; } 
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public IntRange? SupportedFrameRate
        {
            get { return this.supportedFrameRateField; } 
            set { this.supportedFrameRateField = value; } 
        }

        [System.Xml.Serialization.XmlAnyElementAttribute(Order=4)]
        public System.Xml.XmlElement[]? Any
        {
            get { return this.anyField; } 
            set { this.anyField = value; } 
        }
        
        [System.Xml.Serialization.XmlAnyAttribute()]
        public System.Xml.XmlAttribute[]? AnyAttr
        {
            get { return this.anyAttrField; } 
            set { this.anyAttrField = value; } 
        }

        protected override string XmlTypeName => "Mpeg4DecOptions";
        protected override string? XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

        protected override void WriteXmlAttributes(IXmlWriter writer)
        {
            // Only the captured extra attributes are written, because the type has no named
            // attributes.
            writer.WriteAnyAttributes(this.anyAttrField);
        }
        
        protected override void WriteXmlContent(IXmlWriter writer)
        {
            // Each array item becomes its own ResolutionsAvailable element, in array order, so two
            // items yield two sibling elements. A null array writes nothing.
            if (this.resolutionsAvailableField != null) {
                for (int i = 0; (i < this.resolutionsAvailableField.Length); i = (i + 1)) {
                    writer.WriteElement("http://www.onvif.org/ver10/schema", "ResolutionsAvailable", this.resolutionsAvailableField[i], "http://www.onvif.org/ver10/schema", "VideoResolution");
                }
            }
            if (this.supportedMpeg4ProfilesField != null) {
                for (int i = 0; (i < this.supportedMpeg4ProfilesField.Length); i = (i + 1)) {
                    // Enum values are turned into schema text by EnumXml.ToXml, paired with
                    // EnumXml.ParseMpeg4Profile on the read side.
                    writer.WriteElementString("http://www.onvif.org/ver10/schema", "SupportedMpeg4Profiles", EnumXml.ToXml(this.supportedMpeg4ProfilesField[i]));
                }
            }
            // The ranges are passed without the null check used for the arrays, so what a null
            // range produces is decided inside WriteElement.
            writer.WriteElement("http://www.onvif.org/ver10/schema", "SupportedInputBitrate", this.supportedInputBitrateField, "http://www.onvif.org/ver10/schema", "IntRange");
            writer.WriteElement("http://www.onvif.org/ver10/schema", "SupportedFrameRate", this.supportedFrameRateField, "http://www.onvif.org/ver10/schema", "IntRange");
            // Extension elements go last, after all named ones, in line with Order 4 on the Any
            // property.
            writer.WriteAny(this.anyField);
        }
        
        protected override bool ReadXmlAttribute(IXmlReader reader)
        {
            // Each call consumes one attribute and adds it to anyAttrField. Returning true tells
            // the caller the attribute was handled.
            reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
            return true;
        }
        
        protected override bool ReadXmlElement(IXmlReader reader)
        {
            // A match needs both the local name and the ONVIF schema namespace. With a known name
            // but another namespace, the case breaks out and the element is treated as unknown.
            switch (reader.LocalName) {
                case "ResolutionsAvailable":
                    if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema")) {
                        // Repeated elements accumulate: three ResolutionsAvailable children cause
                        // three Append calls in document order.
                        reader.Append(ref this.resolutionsAvailableField, reader.ReadElementObject<VideoResolution>(() => new VideoResolution()));
                        return true;
                    }
                    break;
                case "SupportedMpeg4Profiles":
                    if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema")) {
                        reader.Append(ref this.supportedMpeg4ProfilesField, EnumXml.ParseMpeg4Profile(reader.ReadElementText()));
                        return true;
                    }
                    break;
                case "SupportedInputBitrate":
                    if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema")) {
                        // A range is single-valued, so if the element appears twice the second
                        // read replaces the first.
                        this.supportedInputBitrateField = reader.ReadElementObject<IntRange>(() => new IntRange());
                        return true;
                    }
                    break;
                case "SupportedFrameRate":
                    if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema")) {
                        this.supportedFrameRateField = reader.ReadElementObject<IntRange>(() => new IntRange());
                        return true;
                    }
                    break;
            }
            // Anything not matched above is kept rather than rejected, so this method always
            // returns true and no child element is left unhandled for the caller.
            reader.Append(ref this.anyField, reader.ReadAnyElement());
            return true;
        }
        
        protected override void EndXmlRead(IXmlReader reader)
        {
            // Only the fields filled through Append are trimmed. The two ranges are assigned
            // directly and need no finishing step.
            reader.Trim(ref this.resolutionsAvailableField);
            reader.Trim(ref this.supportedMpeg4ProfilesField);
            reader.Trim(ref this.anyField);
            reader.Trim(ref this.anyAttrField);
        }
        
        /// <summary>
        /// LazyInitializer stores the first table built. If threads race, BuildXmlMembers may run
        /// more than once, but every caller gets the one stored array.
        /// </summary>
        public static IReadOnlyList<XmlMember> GetXmlMembers() =>
            LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers)!;
        
        public override IReadOnlyList<XmlMember> XmlMembers => GetXmlMembers();
        
        public override XmlContract CreateXmlInstance() => new Mpeg4DecOptions();

        /// <summary>
        /// One entry per property, with element order numbers 0 to 4 matching the XmlElement Order
        /// values. The boolean after the value kind is true for the array-typed members and false
        /// for the two IntRange ones. Array members also get an empty-array factory and an n-sized
        /// array factory. Mpeg4Profile.SP serves as the single-item factory for the enum list.
        /// </summary>
        private static XmlMember[] BuildXmlMembers() => new XmlMember[] {
            new XmlMember("ResolutionsAvailable", XmlMemberKind.Element, typeof(VideoResolution[]), typeof(VideoResolution), XmlValueKind.Contract, true, "ResolutionsAvailable", "http://www.onvif.org/ver10/schema", 0, false,
                    o => ((Mpeg4DecOptions)o).ResolutionsAvailable, (o, v) => ((Mpeg4DecOptions)o).ResolutionsAvailable = (VideoResolution[]?)v, null, null,
                    () => Array.Empty<VideoResolution>(), () => new VideoResolution(), n => new VideoResolution[n]),
            new XmlMember("SupportedMpeg4Profiles", XmlMemberKind.Element, typeof(Mpeg4Profile[]), typeof(Mpeg4Profile), XmlValueKind.Enum, true, "SupportedMpeg4Profiles", "http://www.onvif.org/ver10/schema", 1, false,
                    o => ((Mpeg4DecOptions)o).SupportedMpeg4Profiles, (o, v) => ((Mpeg4DecOptions)o).SupportedMpeg4Profiles = (Mpeg4Profile[]?)v, null, null,
                    () => Array.Empty<Mpeg4Profile>(), () => Mpeg4Profile.SP, n => new Mpeg4Profile[n], EnumXml.ValuesOfMpeg4Profile, null, null),
            new XmlMember("SupportedInputBitrate", XmlMemberKind.Element, typeof(IntRange), typeof(IntRange), XmlValueKind.Contract, false, "SupportedInputBitrate", "http://www.onvif.org/ver10/schema", 2, false,
                    o => ((Mpeg4DecOptions)o).SupportedInputBitrate, (o, v) => ((Mpeg4DecOptions)o).SupportedInputBitrate = (IntRange?)v, null, null, () => new IntRange(), () => new IntRange(), null),
            new XmlMember("SupportedFrameRate", XmlMemberKind.Element, typeof(IntRange), typeof(IntRange), XmlValueKind.Contract, false, "SupportedFrameRate", "http://www.onvif.org/ver10/schema", 3, false,
                    o => ((Mpeg4DecOptions)o).SupportedFrameRate, (o, v) => ((Mpeg4DecOptions)o).SupportedFrameRate = (IntRange?)v, null, null, () => new IntRange(), () => new IntRange(), null),
            new XmlMember("Any", XmlMemberKind.AnyElement, typeof(XmlElement[]), typeof(XmlElement), XmlValueKind.XmlElement, true, "", null, 4, false,
                    o => ((Mpeg4DecOptions)o).Any, (o, v) => ((Mpeg4DecOptions)o).Any = (XmlElement[]?)v, null, null,
                    () => Array.Empty<XmlElement>(), null, n => new XmlElement[n]),
            new XmlMember("AnyAttr", XmlMemberKind.AnyAttribute, typeof(XmlAttribute[]), typeof(XmlAttribute), XmlValueKind.XmlAttribute, true, "", null, 0, true,
                    o => ((Mpeg4DecOptions)o).AnyAttr, (o, v) => ((Mpeg4DecOptions)o).AnyAttr = (XmlAttribute[]?)v, null, null,
                    () => Array.Empty<XmlAttribute>(), null, n => new XmlAttribute[n])
        };
    }
}
