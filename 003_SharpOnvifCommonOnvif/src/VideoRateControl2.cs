/*
 * Models rate control with a float frame-rate limit, integer bitrate limits and an optional
 * ConstantBitRate attribute. Unrecognised elements and attributes are captured and written back
 * out. Each optional value pairs with a Specified flag: reading sets the flag together with the
 * value, and writing emits the value only while the flag is true. ReadXmlAttribute and
 * ReadXmlElement accept every node, routing unknown ones into the Any and AnyAttr arrays, and
 * EndXmlRead then passes both arrays to Trim. WriteXmlAttributes and WriteXmlContent each emit the
 * known members first and the captured extras last.
 */
namespace SharpOnvifCommon.Onvif
{
    using System.Collections.Generic;
    using System.Threading;
    using System.Xml;
    using SharpOnvifCommon.Xml;

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public class VideoRateControl2 : XmlContract
    {
        public static IReadOnlyList<XmlMember> GetXmlMembers()
            => s_xmlMembers ??= LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);
        public override IReadOnlyList<XmlMember> XmlMembers => GetXmlMembers();
        protected override string XmlTypeName => "VideoRateControl2";
        protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

        public override XmlContract CreateXmlInstance() => new VideoRateControl2();

        private float frameRateLimitField;
        
        private int bitrateLimitField;
        
        private int averageBitRateField;
        
        /// <summary>
        /// Gates AverageBitRate: false means the element is left out on write, even when
        /// averageBitRateField holds a value. A value assigned through AverageBitRate alone is
        /// therefore not written until this flag is also set true.
        /// </summary>
        private bool averageBitRateFieldSpecified;
        
        /// <summary>
        /// Holds elements this class does not parse, including known names in another namespace. It
        /// starts null.
        /// </summary>
        private System.Xml.XmlElement[] anyField;
        
        private bool constantBitRateField;
        
        /// <summary>
        /// Plays the same role for the ConstantBitRate attribute, which is written only while this
        /// is true.
        /// </summary>
        private bool constantBitRateFieldSpecified;
        
        /// <summary>
        /// Collects every attribute other than an unqualified ConstantBitRate.
        /// </summary>
        private System.Xml.XmlAttribute[] anyAttrField;

        private static XmlMember[] s_xmlMembers;

        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public float FrameRateLimit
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
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public int AverageBitRate
        {
            get
            {
                return this.averageBitRateField;
            }
            set
            {
                this.averageBitRateField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool AverageBitRateSpecified
        {
            get
            {
                return this.averageBitRateFieldSpecified;
            }
            set
            {
                this.averageBitRateFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlAnyElementAttribute(Order=3)]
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
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool ConstantBitRate
        {
            get
            {
                return this.constantBitRateField;
            }
            set
            {
                this.constantBitRateField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ConstantBitRateSpecified
        {
            get
            {
                return this.constantBitRateFieldSpecified;
            }
            set
            {
                this.constantBitRateFieldSpecified = value;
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

        protected override void WriteXmlAttributes(IXmlWriter writer)
        {
            // Written with a null namespace, which matches the read side accepting it only with an
            // empty namespace URI. For example, reading ConstantBitRate="true" sets both the value
            // and its flag, so the attribute is written back.
            if (this.constantBitRateFieldSpecified) { writer.WriteAttributeString(null, "ConstantBitRate", writer.ToXml(this.constantBitRateField)); }
            // Captured attributes follow ConstantBitRate on output.
            writer.WriteAnyAttributes(this.anyAttrField);
        }

        protected override void WriteXmlContent(IXmlWriter writer)
        {
            // FrameRateLimit and BitrateLimit have no Specified flag, so they are always written,
            // as 0 when never set.
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "FrameRateLimit", writer.ToXml(this.frameRateLimitField));
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "BitrateLimit", writer.ToXml(this.bitrateLimitField));
            if (this.averageBitRateFieldSpecified) { writer.WriteElementString("http://www.onvif.org/ver10/schema", "AverageBitRate", writer.ToXml(this.averageBitRateField)); }
            // Extra elements go last, matching Order 3 on Any.
            writer.WriteAny(this.anyField);
        }

        protected override bool ReadXmlAttribute(IXmlReader reader)
        {
            // An attribute counts as ConstantBitRate only with an empty namespace URI. A
            // ConstantBitRate in any other namespace is kept in anyAttrField instead.
            if (reader.LocalName == "ConstantBitRate" && string.IsNullOrEmpty(reader.NamespaceUri)) {
                this.constantBitRateField = reader.ToBoolean(reader.AttributeValue);
                this.constantBitRateFieldSpecified = true;
            }
            else {
                reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
            }
            // Returns true for every attribute, since each one is either parsed or captured.
            return true;
        }

        protected override bool ReadXmlElement(IXmlReader reader)
        {
            switch (reader.LocalName) {
            case "FrameRateLimit":
                // Breaking out of the switch instead of returning sends a known name in a foreign
                // namespace to the capture below rather than parsing it.
                if (reader.NamespaceUri != "http://www.onvif.org/ver10/schema") { break; }
                // Parsed as a single-precision float, so a fractional limit such as 12.5 is kept,
                // unlike the int FrameRateLimit of VideoRateControl.
                this.frameRateLimitField = reader.ToSingle(reader.ReadElementText());
                return true;
            case "BitrateLimit":
                if (reader.NamespaceUri != "http://www.onvif.org/ver10/schema") { break; }
                this.bitrateLimitField = reader.ToInt32(reader.ReadElementText());
                return true;
            case "AverageBitRate":
                if (reader.NamespaceUri != "http://www.onvif.org/ver10/schema") { break; }
                this.averageBitRateField = reader.ToInt32(reader.ReadElementText());
                // Setting the flag here is what makes a value read in appear again on write.
                this.averageBitRateFieldSpecified = true;
                return true;
            }
            // Any other element is read whole and appended to anyField, and the method still
            // returns true, so every element is handled here.
            reader.Append(ref this.anyField, reader.ReadAnyElement());
            return true;
        }

        protected override void EndXmlRead(IXmlReader reader)
        {
            // Both arrays are passed by ref, as with Append, so Trim may replace either array
            // instance.
            reader.Trim(ref this.anyField);
            reader.Trim(ref this.anyAttrField);
        }

        /// <summary>
        /// The AverageBitRate and ConstantBitRate entries supply getter and setter lambdas for
        /// their Specified flags, where the other scalar entries pass null. The Any and AnyAttr
        /// entries supply factories for an empty array and for an array of n items. Both attribute
        /// entries use position 0, separate from the element positions 0 to 3.
        /// </summary>
        private static XmlMember[] BuildXmlMembers() => new[] { new XmlMember("FrameRateLimit", XmlMemberKind.Element, typeof(float), typeof(float), XmlValueKind.Primitive, false, "FrameRateLimit", "http://www.onvif.org/ver10/schema", 0, false, o => ((VideoRateControl2)o).FrameRateLimit, (o, v) => ((VideoRateControl2)o).FrameRateLimit = (float)v, null, null, () => 0f, () => default(float), null, null, null, null), new XmlMember("BitrateLimit", XmlMemberKind.Element, typeof(int), typeof(int), XmlValueKind.Primitive, false, "BitrateLimit", "http://www.onvif.org/ver10/schema", 1, false, o => ((VideoRateControl2)o).BitrateLimit, (o, v) => ((VideoRateControl2)o).BitrateLimit = (int)v, null, null, () => 0, () => default(int), null, null, null, null), new XmlMember("AverageBitRate", XmlMemberKind.Element, typeof(int), typeof(int), XmlValueKind.Primitive, false, "AverageBitRate", "http://www.onvif.org/ver10/schema", 2, true, o => ((VideoRateControl2)o).AverageBitRate, (o, v) => ((VideoRateControl2)o).AverageBitRate = (int)v, o => ((VideoRateControl2)o).AverageBitRateSpecified, (o, v) => ((VideoRateControl2)o).AverageBitRateSpecified = v, () => 0, () => default(int), null, null, null, null), new XmlMember("Any", XmlMemberKind.AnyElement, typeof(System.Xml.XmlElement[]), typeof(System.Xml.XmlElement), XmlValueKind.XmlElement, true, "", null, 3, false, o => ((VideoRateControl2)o).Any, (o, v) => ((VideoRateControl2)o).Any = (System.Xml.XmlElement[])v, null, null, () => new System.Xml.XmlElement[0], null, n => new System.Xml.XmlElement[n], null, null, null), new XmlMember("ConstantBitRate", XmlMemberKind.Attribute, typeof(bool), typeof(bool), XmlValueKind.Primitive, false, "ConstantBitRate", null, 0, true, o => ((VideoRateControl2)o).ConstantBitRate, (o, v) => ((VideoRateControl2)o).ConstantBitRate = (bool)v, o => ((VideoRateControl2)o).ConstantBitRateSpecified, (o, v) => ((VideoRateControl2)o).ConstantBitRateSpecified = v, () => false, () => default(bool), null, null, null, null), new XmlMember("AnyAttr", XmlMemberKind.AnyAttribute, typeof(System.Xml.XmlAttribute[]), typeof(System.Xml.XmlAttribute), XmlValueKind.XmlAttribute, true, "", null, 0, true, o => ((VideoRateControl2)o).AnyAttr, (o, v) => ((VideoRateControl2)o).AnyAttr = (System.Xml.XmlAttribute[])v, null, null, () => new System.Xml.XmlAttribute[0], null, n => new System.Xml.XmlAttribute[n], null, null, null) };
    }
}
