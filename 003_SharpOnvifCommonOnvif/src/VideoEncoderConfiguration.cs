/*
 * Maps an ONVIF video encoder configuration to and from XML through explicit writer and reader
 * overrides on top of ConfigurationEntity. Writing emits the base attributes and this type's
 * attributes first, then the base content followed by this type's child elements in a fixed schema
 * order. Reading handles one attribute or child element per call and returns true, so every item
 * is consumed. Items it does not recognise, and that the base does not claim, are kept in Any or
 * AnyAttr so they can be written back out. A static member table, built once and shared by all
 * instances, describes the same fields for metadata-driven code.
 */
using SharpOnvifCommon.Xml;


namespace SharpOnvifCommon.Onvif
{

    /// <summary>
    /// This namespace string is repeated in XmlTypeNamespace, WriteXmlContent, ReadXmlElement and
    /// the member table, so a change here must be made in all of them.
    /// </summary>
    [System.Xml.Serialization.XmlType(Namespace="http://www.onvif.org/ver10/schema")]
    public class VideoEncoderConfiguration : SharpOnvifCommon.Onvif.ConfigurationEntity
    {
        
        private VideoEncoding encodingField;
        
        private VideoResolution resolutionField;
        
        /// <summary>
        /// A value type, so an instance that never set Quality still has 0 and is written out with
        /// that value.
        /// </summary>
        private float qualityField;
        
        private VideoRateControl rateControlField;
        
        private Mpeg4Configuration mPEG4Field;
        
        private H264Configuration h264Field;
        
        private MulticastConfiguration multicastField;
        
        /// <summary>
        /// Holds the duration as plain text. Nothing in this class parses or validates it, and the
        /// text is written back exactly as it was read.
        /// </summary>
        private string sessionTimeoutField;
        
        /// <summary>
        /// Collects child elements that no known case and no base class claimed, in the order they
        /// were read.
        /// </summary>
        private System.Xml.XmlElement[] anyField;
        
        private bool guaranteedFrameRateField;
        
        /// <summary>
        /// Controls whether GuaranteedFrameRate appears in the output. If this is false, the
        /// attribute is left out even when guaranteedFrameRateField is true.
        /// </summary>
        private bool guaranteedFrameRateFieldSpecified;
        
        /// <summary>
        /// Collects attributes that neither this class nor the base recognised.
        /// </summary>
        private System.Xml.XmlAttribute[] anyAttrField;

        /// <summary>
        /// Cache for the member table returned by GetXmlMembers. It stays null until first use.
        /// </summary>
        private static SharpOnvifCommon.Xml.XmlMember[] s_xmlMembers;

        /// <summary>
        /// The Order values 0 through 8 on these properties follow the order of the writes in
        /// WriteXmlContent and the order numbers in BuildXmlMembers. Keep all three in step.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public VideoEncoding Encoding
        {
            get
            {
                return this.encodingField;
            }
            set
            {
                this.encodingField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public VideoResolution Resolution
        {
            get
            {
                return this.resolutionField;
            }
            set
            {
                this.resolutionField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public float Quality
        {
            get
            {
                return this.qualityField;
            }
            set
            {
                this.qualityField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public VideoRateControl RateControl
        {
            get
            {
                return this.rateControlField;
            }
            set
            {
                this.rateControlField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public Mpeg4Configuration MPEG4
        {
            get
            {
                return this.mPEG4Field;
            }
            set
            {
                this.mPEG4Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public H264Configuration H264
        {
            get
            {
                return this.h264Field;
            }
            set
            {
                this.h264Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=6)]
        public MulticastConfiguration Multicast
        {
            get
            {
                return this.multicastField;
            }
            set
            {
                this.multicastField = value;
            }
        }
        
        /// <summary>
        /// The duration DataType affects only the serializer metadata. The property stays a string,
        /// so the caller must supply text in the duration format.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Order=7, DataType="duration")]
        public string SessionTimeout
        {
            get
            {
                return this.sessionTimeoutField;
            }
            set
            {
                this.sessionTimeoutField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAnyElementAttribute(Order=8)]
        public System.Xml.XmlElement[] Any
        {
            get
            {
                return this.anyField;
            }
            set
            {
                this.anyField = value;
            }
        }
        
        /// <summary>
        /// Written without a namespace prefix. ReadXmlAttribute matches it only when the namespace
        /// is empty.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool GuaranteedFrameRate
        {
            get
            {
                return this.guaranteedFrameRateField;
            }
            set
            {
                this.guaranteedFrameRateField = value;
            }
        }
        
        /// <summary>
        /// Marked XmlIgnore so the flag itself is never serialized. It only decides whether
        /// GuaranteedFrameRate is emitted.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool GuaranteedFrameRateSpecified
        {
            get
            {
                return this.guaranteedFrameRateFieldSpecified;
            }
            set
            {
                this.guaranteedFrameRateFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlAnyAttributeAttribute()]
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

        /// <summary>Returns the XML structure name referenced in the source code.</summary>
        protected override System.String XmlTypeName { get { return "VideoEncoderConfiguration"; } }

        /// <summary>Returns the XML structure namespace referenced in the source code.</summary>
        protected override System.String XmlTypeNamespace { get { return "http://www.onvif.org/ver10/schema"; } }

        /// <summary>
        /// Base attributes go first, then GuaranteedFrameRate if it was specified, then any
        /// captured unknown attributes, which come after the known ones.
        /// </summary>
        protected override void WriteXmlAttributes(SharpOnvifCommon.Xml.IXmlWriter writer)
        {
            base.WriteXmlAttributes(writer);
            // For example, GuaranteedFrameRate = true with GuaranteedFrameRateSpecified = false
            // writes nothing. Setting the Specified flag to true is what makes the value appear.
            if (guaranteedFrameRateFieldSpecified) writer.WriteAttributeString(null, "GuaranteedFrameRate", writer.ToXml(guaranteedFrameRateField));
            writer.WriteAnyAttributes(anyAttrField);
        }

        /// <summary>
        /// Base content comes first, because the inherited elements come before this type's
        /// sequence. The order of the lines below is the element order in the output.
        /// </summary>
        protected override void WriteXmlContent(SharpOnvifCommon.Xml.IXmlWriter writer)
        {
            base.WriteXmlContent(writer);
            // The enum is written as text by EnumXml.ToXml, and ReadXmlElement reads it back with
            // EnumXml.ParseVideoEncoding.
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "Encoding", EnumXml.ToXml(encodingField));
            // Passes both the element name and the schema type name of the nested contract, along
            // with its namespace.
            writer.WriteElement("http://www.onvif.org/ver10/schema", "Resolution", resolutionField, "http://www.onvif.org/ver10/schema", "VideoResolution");
            // The float is formatted by the writer's ToXml, and ReadXmlElement parses it back with
            // the reader's ToSingle.
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "Quality", writer.ToXml(qualityField));
            writer.WriteElement("http://www.onvif.org/ver10/schema", "RateControl", rateControlField, "http://www.onvif.org/ver10/schema", "VideoRateControl");
            writer.WriteElement("http://www.onvif.org/ver10/schema", "MPEG4", mPEG4Field, "http://www.onvif.org/ver10/schema", "Mpeg4Configuration");
            writer.WriteElement("http://www.onvif.org/ver10/schema", "H264", h264Field, "http://www.onvif.org/ver10/schema", "H264Configuration");
            writer.WriteElement("http://www.onvif.org/ver10/schema", "Multicast", multicastField, "http://www.onvif.org/ver10/schema", "MulticastConfiguration");
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "SessionTimeout", sessionTimeoutField);
            // Unknown elements are written last, after every known element, which matches Order=8
            // on Any.
            writer.WriteAny(anyField);
        }

        /// <summary>
        /// A matching attribute sets both the value and its Specified flag, so an attribute that
        /// was read will also be written again. The method returns true on every path, so an
        /// attribute the base rejects is still consumed, as an unknown attribute.
        /// </summary>
        protected override bool ReadXmlAttribute(SharpOnvifCommon.Xml.IXmlReader reader)
        {
            if ((reader.LocalName == "GuaranteedFrameRate") && string.IsNullOrEmpty(reader.NamespaceUri)) { guaranteedFrameRateField = reader.ToBoolean(reader.AttributeValue); guaranteedFrameRateFieldSpecified = true; return true; }
            // Checked only after the local match, so this class's handling of GuaranteedFrameRate
            // comes before the base's.
            if (base.ReadXmlAttribute(reader)) return true;
            // Append takes the field by reference and may replace the array with a longer one.
            reader.Append(ref anyAttrField, reader.ReadAnyAttribute());
            return true;
        }

        /// <summary>
        /// Matches on local name and then on the exact schema namespace. An element such as Quality
        /// in another namespace drops out of the switch, is offered to the base, and otherwise ends
        /// up in Any.
        /// </summary>
        protected override bool ReadXmlElement(SharpOnvifCommon.Xml.IXmlReader reader)
        {
            switch (reader.LocalName)
            {
                // Parses the text with EnumXml.ParseVideoEncoding, the counterpart of
                // EnumXml.ToXml in WriteXmlContent.
                case "Encoding": if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema") { encodingField = EnumXml.ParseVideoEncoding(reader.ReadElementText()); return true; } break;
                // The factory supplies a new VideoResolution for the reader to fill from the child
                // element. The other nested contracts below are handled the same way.
                case "Resolution": if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema") { resolutionField = reader.ReadElementObject(() => new VideoResolution()); return true; } break;
                // A later duplicate element overwrites the earlier value, since each case assigns
                // the field directly.
                case "Quality": if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema") { qualityField = reader.ToSingle(reader.ReadElementText()); return true; } break;
                case "RateControl": if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema") { rateControlField = reader.ReadElementObject(() => new VideoRateControl()); return true; } break;
                case "MPEG4": if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema") { mPEG4Field = reader.ReadElementObject(() => new Mpeg4Configuration()); return true; } break;
                case "H264": if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema") { h264Field = reader.ReadElementObject(() => new H264Configuration()); return true; } break;
                case "Multicast": if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema") { multicastField = reader.ReadElementObject(() => new MulticastConfiguration()); return true; } break;
                // Stored as raw text, with no duration parsing, which matches how it is written.
                case "SessionTimeout": if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema") { sessionTimeoutField = reader.ReadElementText(); return true; } break;
            }
            // Known elements of the base class are claimed only after this type's own names have
            // been checked.
            if (base.ReadXmlElement(reader)) return true;
            // Every element that reaches this point is kept, so the method never returns false.
            reader.Append(ref anyField, reader.ReadAnyElement());
            return true;
        }

        /// <summary>
        /// Runs after reading has finished. The base runs first, then both capture arrays are
        /// passed by reference to Trim, which may replace them.
        /// </summary>
        protected override void EndXmlRead(SharpOnvifCommon.Xml.IXmlReader reader)
        {
            base.EndXmlRead(reader);
            reader.Trim(ref anyField);
            reader.Trim(ref anyAttrField);
        }

        /// <summary>
        /// The ??= gives a fast path once the cache is set. LazyInitializer.EnsureInitialized
        /// publishes a single array even if concurrent first calls each run BuildXmlMembers.
        /// </summary>
        public static System.Collections.Generic.IReadOnlyList<SharpOnvifCommon.Xml.XmlMember> GetXmlMembers()
        {
            return s_xmlMembers ??= System.Threading.LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers)!;
        }

        /// <summary>
        /// Every instance returns the same shared static list, not a list of its own.
        /// </summary>
        public override System.Collections.Generic.IReadOnlyList<SharpOnvifCommon.Xml.XmlMember> XmlMembers { get { return GetXmlMembers(); } }

        /// <summary>
        /// Returns a fresh instance with default values. Each derived contract needs its own
        /// override so the right type is created.
        /// </summary>
        public override SharpOnvifCommon.Xml.XmlContract CreateXmlInstance() { return new VideoEncoderConfiguration(); }

        /// <summary>
        /// Places the base members first, then this type's entries. Every getter and setter lambda
        /// casts its argument to VideoEncoderConfiguration, so they are valid only for instances of
        /// this type. The GuaranteedFrameRate entry also carries accessors for
        /// GuaranteedFrameRateSpecified. The Any and AnyAttr entries have an empty name, a null
        /// namespace, and (n) =&gt; new T[n] factories for building arrays of size n.
        /// </summary>
        private static SharpOnvifCommon.Xml.XmlMember[] BuildXmlMembers() => SharpOnvifCommon.Xml.XmlMember.Combine(ConfigurationEntity.GetXmlMembers(), [
            new SharpOnvifCommon.Xml.XmlMember("Encoding", SharpOnvifCommon.Xml.XmlMemberKind.Element, typeof(VideoEncoding), typeof(VideoEncoding), SharpOnvifCommon.Xml.XmlValueKind.Enum, false, "Encoding", "http://www.onvif.org/ver10/schema", 0, false, o => ((VideoEncoderConfiguration)o).Encoding, (o, v) => ((VideoEncoderConfiguration)o).Encoding = (VideoEncoding)v, null, null, () => VideoEncoding.JPEG, () => VideoEncoding.JPEG, null, () => EnumXml.ValuesOfVideoEncoding(), null, null),
            new SharpOnvifCommon.Xml.XmlMember("Resolution", SharpOnvifCommon.Xml.XmlMemberKind.Element, typeof(VideoResolution), typeof(VideoResolution), SharpOnvifCommon.Xml.XmlValueKind.Contract, false, "Resolution", "http://www.onvif.org/ver10/schema", 1, false, o => ((VideoEncoderConfiguration)o).Resolution, (o, v) => ((VideoEncoderConfiguration)o).Resolution = (VideoResolution)v, null, null, () => new VideoResolution(), () => new VideoResolution(), null, null, null, null),
            new SharpOnvifCommon.Xml.XmlMember("Quality", SharpOnvifCommon.Xml.XmlMemberKind.Element, typeof(float), typeof(float), SharpOnvifCommon.Xml.XmlValueKind.Primitive, false, "Quality", "http://www.onvif.org/ver10/schema", 2, false, o => ((VideoEncoderConfiguration)o).Quality, (o, v) => ((VideoEncoderConfiguration)o).Quality = (float)v, null, null, () => 0f, () => 0f, null, null, null, null),
            new SharpOnvifCommon.Xml.XmlMember("RateControl", SharpOnvifCommon.Xml.XmlMemberKind.Element, typeof(VideoRateControl), typeof(VideoRateControl), SharpOnvifCommon.Xml.XmlValueKind.Contract, false, "RateControl", "http://www.onvif.org/ver10/schema", 3, true, o => ((VideoEncoderConfiguration)o).RateControl, (o, v) => ((VideoEncoderConfiguration)o).RateControl = (VideoRateControl)v, null, null, () => new VideoRateControl(), () => new VideoRateControl(), null, null, null, null),
            new SharpOnvifCommon.Xml.XmlMember("MPEG4", SharpOnvifCommon.Xml.XmlMemberKind.Element, typeof(Mpeg4Configuration), typeof(Mpeg4Configuration), SharpOnvifCommon.Xml.XmlValueKind.Contract, false, "MPEG4", "http://www.onvif.org/ver10/schema", 4, true, o => ((VideoEncoderConfiguration)o).MPEG4, (o, v) => ((VideoEncoderConfiguration)o).MPEG4 = (Mpeg4Configuration)v, null, null, () => new Mpeg4Configuration(), () => new Mpeg4Configuration(), null, null, null, null),
            new SharpOnvifCommon.Xml.XmlMember("H264", SharpOnvifCommon.Xml.XmlMemberKind.Element, typeof(H264Configuration), typeof(H264Configuration), SharpOnvifCommon.Xml.XmlValueKind.Contract, false, "H264", "http://www.onvif.org/ver10/schema", 5, true, o => ((VideoEncoderConfiguration)o).H264, (o, v) => ((VideoEncoderConfiguration)o).H264 = (H264Configuration)v, null, null, () => new H264Configuration(), () => new H264Configuration(), null, null, null, null),
            new SharpOnvifCommon.Xml.XmlMember("Multicast", SharpOnvifCommon.Xml.XmlMemberKind.Element, typeof(MulticastConfiguration), typeof(MulticastConfiguration), SharpOnvifCommon.Xml.XmlValueKind.Contract, false, "Multicast", "http://www.onvif.org/ver10/schema", 6, false, o => ((VideoEncoderConfiguration)o).Multicast, (o, v) => ((VideoEncoderConfiguration)o).Multicast = (MulticastConfiguration)v, null, null, () => new MulticastConfiguration(), () => new MulticastConfiguration(), null, null, null, null),
            new SharpOnvifCommon.Xml.XmlMember("SessionTimeout", SharpOnvifCommon.Xml.XmlMemberKind.Element, typeof(string), typeof(string), SharpOnvifCommon.Xml.XmlValueKind.Primitive, false, "SessionTimeout", "http://www.onvif.org/ver10/schema", 7, false, o => ((VideoEncoderConfiguration)o).SessionTimeout, (o, v) => ((VideoEncoderConfiguration)o).SessionTimeout = (string)v, null, null, null, null, null, null, null, null),
            new SharpOnvifCommon.Xml.XmlMember("Any", SharpOnvifCommon.Xml.XmlMemberKind.AnyElement, typeof(System.Xml.XmlElement[]), typeof(System.Xml.XmlElement), SharpOnvifCommon.Xml.XmlValueKind.XmlElement, true, "", null, 8, false, o => ((VideoEncoderConfiguration)o).Any, (o, v) => ((VideoEncoderConfiguration)o).Any = (System.Xml.XmlElement[])v, null, null, () => new System.Xml.XmlElement[0], null, (n) => new System.Xml.XmlElement[n], null, null, null),
            new SharpOnvifCommon.Xml.XmlMember("GuaranteedFrameRate", SharpOnvifCommon.Xml.XmlMemberKind.Attribute, typeof(bool), typeof(bool), SharpOnvifCommon.Xml.XmlValueKind.Primitive, false, "GuaranteedFrameRate", null, 0, true, o => ((VideoEncoderConfiguration)o).GuaranteedFrameRate, (o, v) => ((VideoEncoderConfiguration)o).GuaranteedFrameRate = (bool)v, o => ((VideoEncoderConfiguration)o).GuaranteedFrameRateSpecified, (o, v) => ((VideoEncoderConfiguration)o).GuaranteedFrameRateSpecified = v, () => false, () => false, null, null, null, null),
            new SharpOnvifCommon.Xml.XmlMember("AnyAttr", SharpOnvifCommon.Xml.XmlMemberKind.AnyAttribute, typeof(System.Xml.XmlAttribute[]), typeof(System.Xml.XmlAttribute), SharpOnvifCommon.Xml.XmlValueKind.XmlAttribute, true, "", null, 0, true, o => ((VideoEncoderConfiguration)o).AnyAttr, (o, v) => ((VideoEncoderConfiguration)o).AnyAttr = (System.Xml.XmlAttribute[])v, null, null, () => new System.Xml.XmlAttribute[0], null, (n) => new System.Xml.XmlAttribute[n], null, null, null)]);
    }
}
