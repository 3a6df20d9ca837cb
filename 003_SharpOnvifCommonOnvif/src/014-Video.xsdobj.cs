/*
 * Holds three schema types: an open-content extension for VideoOutput and two rate-control
 * records. VideoOutputExtension keeps every child element in Any. VideoRateControl reads and
 * writes three integers with no optional parts and rejects unknown elements by returning false.
 * VideoRateControl2 uses a float frame rate, an optional AverageBitRate element, an optional
 * ConstantBitRate attribute, and catch-all arrays for anything else. Each Specified flag is set
 * when its item is read and checked before the item is written.
 */
namespace SharpOnvifCommon.Onvif
{
    using System;
    using System.Xml;
    using System.Xml.Serialization;
    using SharpOnvifCommon.Xml;

    [XmlType(Namespace="http://www.onvif.org/ver10/schema")]
    public class VideoOutputExtension : XmlContract
    {

        /// <summary>
        /// Every child element of the extension lands here in document order; none of them is
        /// interpreted.
        /// </summary>
        private XmlElement[] anyField;

        [XmlAnyElement(Namespace="http://www.onvif.org/ver10/schema", Order=0)]
        public XmlElement[] Any {
            get {
                return this.anyField;
            }
            set {
                this.anyField = value;
            }
        }

        protected override string XmlTypeName => "VideoOutputExtension";

        protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

        protected override void WriteXmlContent(IXmlWriter writer) {
            writer.WriteAny(this.anyField);
        }

        protected override bool ReadXmlElement(IXmlReader reader)
        {
            // There is no name or namespace test: each element is appended to Any, so reading
            // never reports an element as unhandled.
            reader.Append(ref this.anyField, reader.ReadAnyElement());
            return true;
        }

        protected override void EndXmlRead(IXmlReader reader)
        {
            reader.Trim(ref this.anyField);
        }
    }

    /// <summary>
    /// Fixed three-integer record. It overrides no attribute hooks, so attribute handling is
    /// whatever XmlContract provides.
    /// </summary>
    [XmlType(Namespace="http://www.onvif.org/ver10/schema")]
    public class VideoRateControl : XmlContract
    {

        /// <summary>
        /// None of the three ints has a Specified flag, so all three are always written; a value
        /// never set is still written from its default of 0.
        /// </summary>
        private int frameRateLimitField;

        private int encodingIntervalField;

        private int bitrateLimitField;

        [XmlElement(Order=0)]
        public int FrameRateLimit {
            get {
                return this.frameRateLimitField;
            }
            set {
                this.frameRateLimitField = value;
            }
        }

        [XmlElement(Order=1)]
        public int EncodingInterval {
            get {
                return this.encodingIntervalField;
            }
            set {
                this.encodingIntervalField = value;
            }
        }

        [XmlElement(Order=2)]
        public int BitrateLimit {
            get {
                return this.bitrateLimitField;
            }
            set {
                this.bitrateLimitField = value;
            }
        }

        protected override string XmlTypeName => "VideoRateControl";

        protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

        /// <summary>
        /// Elements are written in the same order as their Order values, 0 to 2.
        /// </summary>
        protected override void WriteXmlContent(IXmlWriter writer) {
            writer.WriteElementString(@"http://www.onvif.org/ver10/schema", @"FrameRateLimit", writer.ToXml(this.frameRateLimitField));
            writer.WriteElementString(@"http://www.onvif.org/ver10/schema", @"EncodingInterval", writer.ToXml(this.encodingIntervalField));
            writer.WriteElementString(@"http://www.onvif.org/ver10/schema", @"BitrateLimit", writer.ToXml(this.bitrateLimitField));
        }

        protected override bool ReadXmlElement(IXmlReader reader)
        {
            // Only the three known names in the ONVIF schema namespace are consumed. For example,
            // a BitrateLimit element in another namespace reaches the final return false and is
            // reported as not handled.
            switch (reader.LocalName) {
                case "FrameRateLimit":
                    if ((reader.NamespaceUri == @"http://www.onvif.org/ver10/schema")) {
                        this.frameRateLimitField = reader.ToInt32(reader.ReadElementText());
                        return true;
                    }
                    break;
                case "EncodingInterval":
                    if ((reader.NamespaceUri == @"http://www.onvif.org/ver10/schema")) {
                        this.encodingIntervalField = reader.ToInt32(reader.ReadElementText());
                        return true;
                    }
                    break;
                case "BitrateLimit":
                    if ((reader.NamespaceUri == @"http://www.onvif.org/ver10/schema")) {
                        this.bitrateLimitField = reader.ToInt32(reader.ReadElementText());
                        return true;
                    }
                    break;
                default:
                    break;
            }
            return false;
        }
    }

    [XmlType(Namespace="http://www.onvif.org/ver10/schema")]
    public class VideoRateControl2 : XmlContract
    {

        /// <summary>
        /// A float here, unlike the int FrameRateLimit of VideoRateControl; parsed with ToSingle
        /// and written through the float overload of ToXml.
        /// </summary>
        private float frameRateLimitField;

        private int bitrateLimitField;

        private int averageBitRateField;

        /// <summary>
        /// Presence flag for AverageBitRate: reading sets it true, and writing omits the element
        /// while it is false.
        /// </summary>
        private bool averageBitRateFieldSpecified;

        private XmlElement[] anyField;

        /// <summary>
        /// Carried as an XML attribute, not an element; constantBitRateFieldSpecified decides
        /// whether it is written.
        /// </summary>
        private bool constantBitRateField;

        private bool constantBitRateFieldSpecified;

        private XmlAttribute[] anyAttrField;

        [XmlElement(Order=0)]
        public float FrameRateLimit {
            get {
                return this.frameRateLimitField;
            }
            set {
                this.frameRateLimitField = value;
            }
        }

        [XmlElement(Order=1)]
        public int BitrateLimit {
            get {
                return this.bitrateLimitField;
            }
            set {
                this.bitrateLimitField = value;
            }
        }

        [XmlElement(Order=2)]
        public int AverageBitRate {
            get {
                return this.averageBitRateField;
            }
            set {
                this.averageBitRateField = value;
            }
        }

        [XmlIgnore]
        public bool AverageBitRateSpecified {
            get {
                return this.averageBitRateFieldSpecified;
            }
            set {
                this.averageBitRateFieldSpecified = value;
            }
        }

        [XmlAnyElement(Order=3)]
        public XmlElement[] Any {
            get {
                return this.anyField;
            }
            set {
                this.anyField = value;
            }
        }

        [XmlAttribute()]
        public bool ConstantBitRate {
            get {
                return this.constantBitRateField;
            }
            set {
                this.constantBitRateField = value;
            }
        }

        [XmlIgnore]
        public bool ConstantBitRateSpecified {
            get {
                return this.constantBitRateFieldSpecified;
            }
            set {
                this.constantBitRateFieldSpecified = value;
            }
        }

        [XmlAnyAttribute()]
        public XmlAttribute[] AnyAttr {
            get {
                return this.anyAttrField;
            }
            set {
                this.anyAttrField = value;
            }
        }

        protected override string XmlTypeName => "VideoRateControl2";

        protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

        protected override void WriteXmlAttributes(IXmlWriter writer) {
            if (this.constantBitRateFieldSpecified) {
                // A null namespace writes the attribute unqualified. This matches the read side,
                // which accepts ConstantBitRate only when the attribute has no namespace.
                writer.WriteAttributeString(null, @"ConstantBitRate", writer.ToXml(this.constantBitRateField));
            }
            writer.WriteAnyAttributes(this.anyAttrField);
        }

        /// <summary>
        /// FrameRateLimit and BitrateLimit are always written, AverageBitRate only when specified,
        /// and captured extra elements come last, matching Order 3.
        /// </summary>
        protected override void WriteXmlContent(IXmlWriter writer) {
            writer.WriteElementString(@"http://www.onvif.org/ver10/schema", @"FrameRateLimit", writer.ToXml(this.frameRateLimitField));
            writer.WriteElementString(@"http://www.onvif.org/ver10/schema", @"BitrateLimit", writer.ToXml(this.bitrateLimitField));
            if (this.averageBitRateFieldSpecified) {
                writer.WriteElementString(@"http://www.onvif.org/ver10/schema", @"AverageBitRate", writer.ToXml(this.averageBitRateField));
            }
            writer.WriteAny(this.anyField);
        }

        protected override bool ReadXmlAttribute(IXmlReader reader)
        {
            // A ConstantBitRate attribute that carries a namespace fails this test and is kept in
            // AnyAttr instead.
            if (string.IsNullOrEmpty(reader.NamespaceUri) 
                        && (reader.LocalName == @"ConstantBitRate")) {
                // Example: ConstantBitRate="true" sets the field to true and marks it specified,
                // so the attribute is written again on output.
                this.constantBitRateField = reader.ToBoolean(reader.AttributeValue);
                this.constantBitRateFieldSpecified = true;
                return true;
            }
            reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
            return true;
        }

        protected override bool ReadXmlElement(IXmlReader reader)
        {
            // Known names must also be in the ONVIF schema namespace. Anything else, including a
            // known name in another namespace, falls to the Any catch-all below.
            switch (reader.LocalName) {
                case "FrameRateLimit":
                    if ((reader.NamespaceUri == @"http://www.onvif.org/ver10/schema")) {
                        this.frameRateLimitField = reader.ToSingle(reader.ReadElementText());
                        return true;
                    }
                    break;
                case "BitrateLimit":
                    if ((reader.NamespaceUri == @"http://www.onvif.org/ver10/schema")) {
                        this.bitrateLimitField = reader.ToInt32(reader.ReadElementText());
                        return true;
                    }
                    break;
                case "AverageBitRate":
                    if ((reader.NamespaceUri == @"http://www.onvif.org/ver10/schema")) {
                        this.averageBitRateField = reader.ToInt32(reader.ReadElementText());
                        this.averageBitRateFieldSpecified = true;
                        return true;
                    }
                    break;
                default:
                    break;
            }
            // Unmatched elements are appended to Any and reported as handled, so this method never
            // returns false.
            reader.Append(ref this.anyField, reader.ReadAnyElement());
            return true;
        }

        protected override void EndXmlRead(IXmlReader reader)
        {
            // Once reading has finished, both open-content arrays go to Trim by ref.
            reader.Trim(ref this.anyField);
            reader.Trim(ref this.anyAttrField);
        }
    }
}
