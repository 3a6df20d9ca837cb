/*
 * Maps the ONVIF schema type AnalyticsEngineInput to and from XML by hand, on top of
 * ConfigurationEntity. It follows the same pattern as the other contract types: writes call the
 * base and then emit three nested objects and any extra elements in schema order. Reads dispatch
 * each child element by local name and namespace, falling back to the base and then to a catch-all
 * array. A lazily built, shared XmlMember table describes the same members for metadata-driven
 * code.
 */
namespace SharpOnvifCommon.Onvif
{
    using System;
    using System.Collections.Generic;
    using System.Xml;
    using System.Xml.Serialization;
    using SharpOnvifCommon.Xml;

    /// <remarks />
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public class AnalyticsEngineInput : ConfigurationEntity {
        
        private SourceIdentification sourceIdentificationField;
        
        private VideoEncoderConfiguration videoInputField;
        
        private MetadataInput metadataInputField;
        
        /// <summary>
        /// Holds child elements that neither this type nor the base class recognised during
        /// reading; they are written after the three known elements.
        /// </summary>
        private System.Xml.XmlElement[] anyField;

        /// <summary>
        /// Holds attributes the base class did not claim; they are written back after the base
        /// attributes.
        /// </summary>
        private System.Xml.XmlAttribute[] anyAttrField;

        /// <summary>
        /// One table per type, built on first request and reused for every instance.
        /// </summary>
        private static XmlMember[] s_xmlMembers;

        /// <remarks />
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public SourceIdentification SourceIdentification {
            get {
                return this.sourceIdentificationField;
            }
            set {
                this.sourceIdentificationField = value;
            }
        }
        
        /// <remarks />
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public VideoEncoderConfiguration VideoInput {
            get {
                return this.videoInputField;
            }
            set {
                this.videoInputField = value;
            }
        }
        
        /// <remarks />
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public MetadataInput MetadataInput {
            get {
                return this.metadataInputField;
            }
            set {
                this.metadataInputField = value;
            }
        }

        /// <remarks />
        [System.Xml.Serialization.XmlAnyElementAttribute(Order=3)]
        public System.Xml.XmlElement[] Any {
            get {
                return this.anyField;
            }
            set {
                this.anyField = value;
            }
        }

        /// <remarks />
        [System.Xml.Serialization.XmlAnyAttributeAttribute()]
        public System.Xml.XmlAttribute[] AnyAttr {
            get {
                return this.anyAttrField;
            }
            set {
                this.anyAttrField = value;
            }
        }

        /// <summary>
        /// Schema type name and namespace supplied to the base class; the namespace is the same one
        /// the XmlTypeAttribute uses.
        /// </summary>
        protected override string XmlTypeName => "AnalyticsEngineInput";

        protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

        /// <summary>
        /// The base writes its attributes first; the kept unknown attributes follow so they survive
        /// a read-then-write cycle.
        /// </summary>
        protected override void WriteXmlAttributes(IXmlWriter writer)
        {
            base.WriteXmlAttributes(writer);
            writer.WriteAnyAttributes(this.anyAttrField);
        }

        /// <summary>
        /// Base content comes first, then the elements in the Order sequence 0, 1, 2 from the
        /// properties, and extra elements last at Order 3. Swapping these calls changes the element
        /// order in the output.
        /// </summary>
        protected override void WriteXmlContent(IXmlWriter writer)
        {
            base.WriteXmlContent(writer);
            writer.WriteElement(
                "http://www.onvif.org/ver10/schema",
                "SourceIdentification",
                this.sourceIdentificationField,
                "http://www.onvif.org/ver10/schema",
                "SourceIdentification");
            // The element is named VideoInput but the schema type passed with it is
            // VideoEncoderConfiguration, so the two names differ here.
            writer.WriteElement(
                "http://www.onvif.org/ver10/schema",
                "VideoInput",
                this.videoInputField,
                "http://www.onvif.org/ver10/schema",
                "VideoEncoderConfiguration");
            writer.WriteElement(
                "http://www.onvif.org/ver10/schema",
                "MetadataInput",
                this.metadataInputField,
                "http://www.onvif.org/ver10/schema",
                "MetadataInput");
            writer.WriteAny(this.anyField);
        }

        /// <summary>
        /// Always returns true: any attribute the base rejects is appended to anyAttrField instead
        /// of being reported as unhandled.
        /// </summary>
        protected override bool ReadXmlAttribute(IXmlReader reader)
        {
            if (base.ReadXmlAttribute(reader))
            {
                return true;
            }
            reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
            return true;
        }

        /// <summary>
        /// A known local name only matches when its namespace also matches; otherwise the element
        /// goes to the base and, failing that, into Any. Every element is therefore consumed and
        /// the method always returns true.
        /// </summary>
        protected override bool ReadXmlElement(IXmlReader reader)
        {
            switch (reader.LocalName)
            {
                case "SourceIdentification" when reader.NamespaceUri == "http://www.onvif.org/ver10/schema":
                    // Each nested element is read into a fresh object from the factory, replacing
                    // any earlier value if the element repeats.
                    this.sourceIdentificationField = reader.ReadElementObject(() => new SourceIdentification());
                    return true;
                case "VideoInput" when reader.NamespaceUri == "http://www.onvif.org/ver10/schema":
                    this.videoInputField = reader.ReadElementObject(() => new VideoEncoderConfiguration());
                    return true;
                case "MetadataInput" when reader.NamespaceUri == "http://www.onvif.org/ver10/schema":
                    this.metadataInputField = reader.ReadElementObject(() => new MetadataInput());
                    return true;
            }
            if (base.ReadXmlElement(reader))
            {
                return true;
            }
            reader.Append(ref this.anyField, reader.ReadAnyElement());
            return true;
        }

        /// <summary>
        /// Runs after reading; the base finishes first, then the two catch-all arrays grown through
        /// Append are passed to reader.Trim.
        /// </summary>
        protected override void EndXmlRead(IXmlReader reader)
        {
            base.EndXmlRead(reader);
            reader.Trim(ref this.anyField);
            reader.Trim(ref this.anyAttrField);
        }

        /// <summary>
        /// Returns the cached array directly once it exists; on first use LazyInitializer stores
        /// one array even under a thread race.
        /// </summary>
        public static IReadOnlyList<XmlMember> GetXmlMembers() => s_xmlMembers
            ?? System.Threading.LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);

        public override IReadOnlyList<XmlMember> XmlMembers => GetXmlMembers();

        /// <summary>
        /// Gives code that works from the member table a new, empty instance of this exact type.
        /// </summary>
        public override XmlContract CreateXmlInstance() => new AnalyticsEngineInput();

        /// <summary>
        /// Joins the base members with this type's five entries. Each contract entry gets default
        /// and null factories that build a new object on every call, so instances never share a
        /// nested object. Any and AnyAttr repeat, carry no name or namespace, and default to empty
        /// arrays.
        /// </summary>
        private static XmlMember[] BuildXmlMembers() => XmlMember.Combine(
            ConfigurationEntity.GetXmlMembers(),
            new[]
            {
                new XmlMember(
                    "SourceIdentification",
                    XmlMemberKind.Element,
                    typeof(SourceIdentification),
                    typeof(SourceIdentification),
                    XmlValueKind.Contract,
                    false,
                    "SourceIdentification",
                    "http://www.onvif.org/ver10/schema",
                    0,
                    false,
                    o => ((AnalyticsEngineInput)o).SourceIdentification,
                    (o, v) => ((AnalyticsEngineInput)o).SourceIdentification = (SourceIdentification)v,
                    defaultValue: () => new SourceIdentification(),
                    nullValue: () => new SourceIdentification()),
                new XmlMember(
                    "VideoInput",
                    XmlMemberKind.Element,
                    typeof(VideoEncoderConfiguration),
                    typeof(VideoEncoderConfiguration),
                    XmlValueKind.Contract,
                    false,
                    "VideoInput",
                    "http://www.onvif.org/ver10/schema",
                    1,
                    false,
                    o => ((AnalyticsEngineInput)o).VideoInput,
                    (o, v) => ((AnalyticsEngineInput)o).VideoInput = (VideoEncoderConfiguration)v,
                    defaultValue: () => new VideoEncoderConfiguration(),
                    nullValue: () => new VideoEncoderConfiguration()),
                new XmlMember(
                    "MetadataInput",
                    XmlMemberKind.Element,
                    typeof(MetadataInput),
                    typeof(MetadataInput),
                    XmlValueKind.Contract,
                    false,
                    "MetadataInput",
                    "http://www.onvif.org/ver10/schema",
                    2,
                    false,
                    o => ((AnalyticsEngineInput)o).MetadataInput,
                    (o, v) => ((AnalyticsEngineInput)o).MetadataInput = (MetadataInput)v,
                    defaultValue: () => new MetadataInput(),
                    nullValue: () => new MetadataInput()),
                new XmlMember(
                    "Any",
                    XmlMemberKind.AnyElement,
                    typeof(XmlElement[]),
                    typeof(XmlElement),
                    XmlValueKind.XmlElement,
                    true,
                    "",
                    null,
                    3,
                    false,
                    o => ((AnalyticsEngineInput)o).Any,
                    (o, v) => ((AnalyticsEngineInput)o).Any = (XmlElement[])v,
                    defaultValue: () => new XmlElement[0],
                    createArray: n => new XmlElement[n]),
                new XmlMember(
                    "AnyAttr",
                    XmlMemberKind.AnyAttribute,
                    typeof(XmlAttribute[]),
                    typeof(XmlAttribute),
                    XmlValueKind.XmlAttribute,
                    true,
                    "",
                    null,
                    0,
                    true,
                    o => ((AnalyticsEngineInput)o).AnyAttr,
                    (o, v) => ((AnalyticsEngineInput)o).AnyAttr = (XmlAttribute[])v,
                    defaultValue: () => new XmlAttribute[0],
                    createArray: n => new XmlAttribute[n])
            });
    }
}
