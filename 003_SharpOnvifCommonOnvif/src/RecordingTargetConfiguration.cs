#pragma warning disable CS0108, CS8618

namespace SharpOnvifCommon.Onvif
{
    using SharpOnvifCommon.Xml;
    using System;
    using System.Collections.Generic;
    using System.Threading;
    using System.Xml;
    using System.Xml.Serialization;

    /// <summary>
    /// The property order (Order 0 to 9) is the element order WriteXmlContent emits. Adding a
    /// member means updating the property, the write sequence, the read switch and BuildXmlMembers
    /// together.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public class RecordingTargetConfiguration : XmlContract {
        
        private string storageField;
        
        private string formatField;
        
        private string prefixField;
        
        private string postfixField;
        
        /// <summary>
        /// Span and segment durations are kept as raw xs:duration text such as PT30S, and nothing
        /// in this class parses or validates them.
        /// </summary>
        private string spanDurationField;
        
        private string segmentDurationField;
        
        /// <summary>
        /// Null until the first Encryption element is read or a caller assigns it.
        /// </summary>
        private RecordingEncryption[] encryptionField;
        
        private RecordingTargetConfigurationSegmentDurationOverride segmentDurationOverrideField;
        
        private string storageStrategyField;
        
        /// <summary>
        /// Collects child elements that match no known name in the ONVIF schema namespace, so
        /// WriteXmlContent can write them back after the known elements.
        /// </summary>
        private System.Xml.XmlElement[] anyField;
        
        /// <summary>
        /// Collects every attribute on the element, because ReadXmlAttribute recognises no named
        /// attribute.
        /// </summary>
        private System.Xml.XmlAttribute[] anyAttrField;

        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string Storage {
            get {
                return this.storageField;
            }
            set {
                this.storageField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string Format {
            get {
                return this.formatField;
            }
            set {
                this.formatField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string Prefix {
            get {
                return this.prefixField;
            }
            set {
                this.prefixField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public string Postfix {
            get {
                return this.postfixField;
            }
            set {
                this.postfixField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="duration", Order=4)]
        public string SpanDuration {
            get {
                return this.spanDurationField;
            }
            set {
                this.spanDurationField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="duration", Order=5)]
        public string SegmentDuration {
            get {
                return this.segmentDurationField;
            }
            set {
                this.segmentDurationField = value;
            }
        }
        
        /// <summary>
        /// One Encryption element per array item; naming the element on the array property keeps
        /// items unwrapped rather than nested in a container element.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("Encryption", Order=6)]
        public RecordingEncryption[] Encryption {
            get {
                return this.encryptionField;
            }
            set {
                this.encryptionField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=7)]
        public RecordingTargetConfigurationSegmentDurationOverride SegmentDurationOverride {
            get {
                return this.segmentDurationOverrideField;
            }
            set {
                this.segmentDurationOverrideField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=8)]
        public string StorageStrategy {
            get {
                return this.storageStrategyField;
            }
            set {
                this.storageStrategyField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAnyElementAttribute(Order=9)]
        public System.Xml.XmlElement[] Any {
            get {
                return this.anyField;
            }
            set {
                this.anyField = value;
            }
        }
        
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
        /// Cache for GetXmlMembers, shared by all instances and null until first requested.
        /// </summary>
        private static XmlMember[]? s_xmlMembers;

        /// <summary>
        /// The type name and namespace are reported to the XmlContract base through these
        /// overrides.
        /// </summary>
        protected override string XmlTypeName {
            get { return "RecordingTargetConfiguration"; }
        }

        protected override string XmlTypeNamespace {
            get { return "http://www.onvif.org/ver10/schema"; }
        }

        /// <summary>
        /// Every attribute this type writes comes from the wildcard array captured on read.
        /// </summary>
        protected override void WriteXmlAttributes(IXmlWriter writer) {
            writer.WriteAnyAttributes(this.anyAttrField);
        }

        /// <summary>
        /// Writes children in the fixed Order 0 to 9. Storage through SegmentDuration and
        /// StorageStrategy are passed to the writer even when the field is null, and what happens
        /// to a null value is up to the IXmlWriter implementation.
        /// </summary>
        protected override void WriteXmlContent(IXmlWriter writer) {
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "Storage", this.storageField /* Primitive string: Storage */);
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "Format", this.formatField /* Primitive string: Format */);
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "Prefix", this.prefixField /* Primitive string: Prefix */);
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "Postfix", this.postfixField /* Primitive string: Postfix */);
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "SpanDuration", this.spanDurationField /* Primitive string: SpanDuration */);
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "SegmentDuration", this.segmentDurationField /* Primitive string: SegmentDuration */);
            // A null array writes no Encryption element; an empty array writes none either,
            // because the loop body never runs.
            if (this.encryptionField != null) {
                for (int i = 0; i < this.encryptionField.Length; i++) {
                    // Each item becomes its own Encryption element with RecordingEncryption as the
                    // type name argument, whereas the SegmentDurationOverride call below passes
                    // null for both type arguments.
                    writer.WriteElement("http://www.onvif.org/ver10/schema", "Encryption", this.encryptionField[i], "http://www.onvif.org/ver10/schema", "RecordingEncryption");
                }
            }
            writer.WriteElement("http://www.onvif.org/ver10/schema", "SegmentDurationOverride", this.segmentDurationOverrideField /* RecordingTargetConfigurationSegmentDurationOverride */, null, null);
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "StorageStrategy", this.storageStrategyField /* Primitive string: StorageStrategy */);
            // Captured unknown elements are always written last, after StorageStrategy, whatever
            // their position in the input was.
            writer.WriteAny(this.anyField);
        }

        /// <summary>
        /// Appends every attribute to the wildcard array and returns true, so no attribute is ever
        /// reported as unhandled.
        /// </summary>
        protected override bool ReadXmlAttribute(IXmlReader reader) {
            reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
            return true;
        }

        /// <summary>
        /// Dispatches on local name, then requires the ONVIF schema namespace. A known name in
        /// another namespace breaks out of the switch instead of returning, so it lands in the
        /// wildcard array like an unknown name, and the method always returns true. A repeated
        /// scalar element, such as two Storage elements, overwrites the field, so the last one
        /// wins.
        /// </summary>
        protected override bool ReadXmlElement(IXmlReader reader) {
            switch (reader.LocalName) {
                case "Storage":
                    if (((reader.NamespaceUri != "http://www.onvif.org/ver10/schema"))) {
                        break;
                    }
                    else {
                        this.storageField = reader.ReadElementText();
                        return true;
                    }
                case "Format":
                    if (((reader.NamespaceUri != "http://www.onvif.org/ver10/schema"))) {
                        break;
                    }
                    else {
                        this.formatField = reader.ReadElementText();
                        return true;
                    }
                case "Prefix":
                    if (((reader.NamespaceUri != "http://www.onvif.org/ver10/schema"))) {
                        break;
                    }
                    else {
                        this.prefixField = reader.ReadElementText();
                        return true;
                    }
                case "Postfix":
                    if (((reader.NamespaceUri != "http://www.onvif.org/ver10/schema"))) {
                        break;
                    }
                    else {
                        this.postfixField = reader.ReadElementText();
                        return true;
                    }
                case "SpanDuration":
                    if (((reader.NamespaceUri != "http://www.onvif.org/ver10/schema"))) {
                        break;
                    }
                    else {
                        this.spanDurationField = reader.ReadElementText();
                        return true;
                    }
                case "SegmentDuration":
                    if (((reader.NamespaceUri != "http://www.onvif.org/ver10/schema"))) {
                        break;
                    }
                    else {
                        this.segmentDurationField = reader.ReadElementText();
                        return true;
                    }
                case "Encryption":
                    if (((reader.NamespaceUri != "http://www.onvif.org/ver10/schema"))) {
                        break;
                    }
                    else {
                        // Encryption may repeat, so each occurrence is read into a new
                        // RecordingEncryption and appended. The array goes by ref so the reader
                        // can replace it with a longer one.
                        reader.Append(ref this.encryptionField, reader.ReadElementObject<RecordingEncryption>(() => { return new RecordingEncryption(); }));
                        return true;
                    }
                case "SegmentDurationOverride":
                    if (((reader.NamespaceUri != "http://www.onvif.org/ver10/schema"))) {
                        break;
                    }
                    else {
                        // A second SegmentDurationOverride element replaces the first rather than
                        // accumulating.
                        this.segmentDurationOverrideField = reader.ReadElementObject<RecordingTargetConfigurationSegmentDurationOverride>(() => { return new RecordingTargetConfigurationSegmentDurationOverride(); });
                        return true;
                    }
                case "StorageStrategy":
                    if (((reader.NamespaceUri != "http://www.onvif.org/ver10/schema"))) {
                        break;
                    }
                    else {
                        this.storageStrategyField = reader.ReadElementText();
                        return true;
                    }
            }
            // Reached both for unknown local names and for known names in a foreign namespace.
            reader.Append(ref this.anyField, reader.ReadAnyElement());
            return true;
        }

        /// <summary>
        /// Runs after all children and attributes are read. The three arrays are exactly the ones
        /// filled through reader.Append, and each is passed by ref so Trim can replace it.
        /// </summary>
        protected override void EndXmlRead(IXmlReader reader) {
            reader.Trim(ref this.encryptionField);
            reader.Trim(ref this.anyField);
            reader.Trim(ref this.anyAttrField);
        }

        /// <summary>
        /// Builds the member table once. The ??= skips the call after the first success, and
        /// LazyInitializer.EnsureInitialized makes concurrent first callers share one stored array
        /// even if BuildXmlMembers runs more than once.
        /// </summary>
        public static System.Collections.Generic.IReadOnlyList<XmlMember> GetXmlMembers() => s_xmlMembers ??= LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);

        public override System.Collections.Generic.IReadOnlyList<XmlMember> XmlMembers {
            get { return GetXmlMembers(); }
        }

        /// <summary>
        /// Returns a fresh, empty instance of this exact type for the XmlContract base.
        /// </summary>
        public override XmlContract CreateXmlInstance() {
            return (new RecordingTargetConfiguration());
        }

        /// <summary>
        /// One entry per property, in declaration order. The integer after the namespace repeats
        /// each element's Order value (AnyAttr uses 0). Array entries add factories for an empty
        /// array, a single item and an array of length n. A member left out here is absent from
        /// XmlMembers, even though WriteXmlContent and ReadXmlElement would still handle it.
        /// </summary>
        private static XmlMember[] BuildXmlMembers() => [
            new XmlMember("Storage", XmlMemberKind.Element, typeof(string), typeof(string), XmlValueKind.Primitive, false, "Storage", "http://www.onvif.org/ver10/schema", 0, false, o => ((RecordingTargetConfiguration)o).Storage, (o, v) => ((RecordingTargetConfiguration)o).Storage = (string)v!),
            new XmlMember("Format", XmlMemberKind.Element, typeof(string), typeof(string), XmlValueKind.Primitive, false, "Format", "http://www.onvif.org/ver10/schema", 1, false, o => ((RecordingTargetConfiguration)o).Format, (o, v) => ((RecordingTargetConfiguration)o).Format = (string)v!),
            new XmlMember("Prefix", XmlMemberKind.Element, typeof(string), typeof(string), XmlValueKind.Primitive, false, "Prefix", "http://www.onvif.org/ver10/schema", 2, true, o => ((RecordingTargetConfiguration)o).Prefix, (o, v) => ((RecordingTargetConfiguration)o).Prefix = (string)v!),
            new XmlMember("Postfix", XmlMemberKind.Element, typeof(string), typeof(string), XmlValueKind.Primitive, false, "Postfix", "http://www.onvif.org/ver10/schema", 3, true, o => ((RecordingTargetConfiguration)o).Postfix, (o, v) => ((RecordingTargetConfiguration)o).Postfix = (string)v!),
            new XmlMember("SpanDuration", XmlMemberKind.Element, typeof(string), typeof(string), XmlValueKind.Primitive, false, "SpanDuration", "http://www.onvif.org/ver10/schema", 4, true, o => ((RecordingTargetConfiguration)o).SpanDuration, (o, v) => ((RecordingTargetConfiguration)o).SpanDuration = (string)v!),
            new XmlMember("SegmentDuration", XmlMemberKind.Element, typeof(string), typeof(string), XmlValueKind.Primitive, false, "SegmentDuration", "http://www.onvif.org/ver10/schema", 5, false, o => ((RecordingTargetConfiguration)o).SegmentDuration, (o, v) => ((RecordingTargetConfiguration)o).SegmentDuration = (string)v!),
            new XmlMember("Encryption", XmlMemberKind.Element, typeof(RecordingEncryption[]), typeof(RecordingEncryption), XmlValueKind.Contract, true, "Encryption", "http://www.onvif.org/ver10/schema", 6, true, o => ((RecordingTargetConfiguration)o).Encryption, (o, v) => ((RecordingTargetConfiguration)o).Encryption = (RecordingEncryption[])v!, default, default, () => new RecordingEncryption[0], () => new RecordingEncryption(), n => new RecordingEncryption[n]),
            new XmlMember("SegmentDurationOverride", XmlMemberKind.Element, typeof(RecordingTargetConfigurationSegmentDurationOverride), typeof(RecordingTargetConfigurationSegmentDurationOverride), XmlValueKind.Contract, false, "SegmentDurationOverride", "http://www.onvif.org/ver10/schema", 7, true, o => ((RecordingTargetConfiguration)o).SegmentDurationOverride, (o, v) => ((RecordingTargetConfiguration)o).SegmentDurationOverride = (RecordingTargetConfigurationSegmentDurationOverride)v!, default, default, () => new RecordingTargetConfigurationSegmentDurationOverride(), () => new RecordingTargetConfigurationSegmentDurationOverride()),
            new XmlMember("StorageStrategy", XmlMemberKind.Element, typeof(string), typeof(string), XmlValueKind.Primitive, false, "StorageStrategy", "http://www.onvif.org/ver10/schema", 8, true, o => ((RecordingTargetConfiguration)o).StorageStrategy, (o, v) => ((RecordingTargetConfiguration)o).StorageStrategy = (string)v!),
            new XmlMember("Any", XmlMemberKind.AnyElement, typeof(XmlElement[]), typeof(XmlElement), XmlValueKind.XmlElement, true, "", null, 9, false, o => ((RecordingTargetConfiguration)o).Any, (o, v) => ((RecordingTargetConfiguration)o).Any = (XmlElement[])v!, default, default, () => new XmlElement[0], null, n => new XmlElement[n]),
            new XmlMember("AnyAttr", XmlMemberKind.AnyAttribute, typeof(XmlAttribute[]), typeof(XmlAttribute), XmlValueKind.XmlAttribute, true, "", null, 0, true, o => ((RecordingTargetConfiguration)o).AnyAttr, (o, v) => ((RecordingTargetConfiguration)o).AnyAttr = (XmlAttribute[])v!, default, default, () => new XmlAttribute[0], null, n => new XmlAttribute[n]),
        ];
    }
    /// <summary>
    /// Holds the Duration and Expiration pair of a SegmentDurationOverride element as raw duration
    /// strings. It has no wildcard arrays, so unknown content is not kept.
    /// </summary>
    public class RecordingTargetConfigurationSegmentDurationOverride : XmlContract {
        
        private string durationField;
        
        private string expirationField;

        [System.Xml.Serialization.XmlElementAttribute(DataType="duration", Order=0)]
        public string Duration {
            get {
                return this.durationField;
            }
            set {
                this.durationField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="duration", Order=1)]
        public string Expiration {
            get {
                return this.expirationField;
            }
            set {
                this.expirationField = value;
            }
        }

        /// <summary>
        /// Per-type cache, separate from the outer class's s_xmlMembers.
        /// </summary>
        private static XmlMember[]? s_xmlMembers;

        /// <summary>
        /// Writes Duration then Expiration, matching Order 0 and 1. This class declares no
        /// WriteXmlAttributes override.
        /// </summary>
        protected override void WriteXmlContent(IXmlWriter writer) {
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "Duration", this.durationField /* Primitive string: Duration */);
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "Expiration", this.expirationField /* Primitive string: Expiration */);
        }

        /// <summary>
        /// Unlike the outer class, returns false for unknown names and for Duration or Expiration
        /// in another namespace. Those elements are not stored here and are left to whatever
        /// handles a false result.
        /// </summary>
        protected override bool ReadXmlElement(IXmlReader reader) {
            switch (reader.LocalName) {
                case "Duration":
                    if (((reader.NamespaceUri != "http://www.onvif.org/ver10/schema"))) {
                        return false;
                    }
                    else {
                        this.durationField = reader.ReadElementText();
                        return true;
                    }
                case "Expiration":
                    if (((reader.NamespaceUri != "http://www.onvif.org/ver10/schema"))) {
                        return false;
                    }
                    else {
                        this.expirationField = reader.ReadElementText();
                        return true;
                    }
                default: {
                    return false;
                }
            }
        }

        public static System.Collections.Generic.IReadOnlyList<XmlMember> GetXmlMembers() => s_xmlMembers ??= LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);

        public override System.Collections.Generic.IReadOnlyList<XmlMember> XmlMembers {
            get { return GetXmlMembers(); }
        }

        public override XmlContract CreateXmlInstance() {
            return (new RecordingTargetConfigurationSegmentDurationOverride());
        }

        /// <summary>
        /// Mirrors the two properties and their Order values 0 and 1.
        /// </summary>
        private static XmlMember[] BuildXmlMembers() => [
            new XmlMember("Duration", XmlMemberKind.Element, typeof(string), typeof(string), XmlValueKind.Primitive, false, "Duration", "http://www.onvif.org/ver10/schema", 0, false, o => ((RecordingTargetConfigurationSegmentDurationOverride)o).Duration, (o, v) => ((RecordingTargetConfigurationSegmentDurationOverride)o).Duration = (string)v!),
            new XmlMember("Expiration", XmlMemberKind.Element, typeof(string), typeof(string), XmlValueKind.Primitive, false, "Expiration", "http://www.onvif.org/ver10/schema", 1, false, o => ((RecordingTargetConfigurationSegmentDurationOverride)o).Expiration, (o, v) => ((RecordingTargetConfigurationSegmentDurationOverride)o).Expiration = (string)v!),
        ];
    }
}
