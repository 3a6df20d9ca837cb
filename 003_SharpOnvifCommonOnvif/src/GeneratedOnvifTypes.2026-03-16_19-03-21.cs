/*
 * Maps three ONVIF schema types to XML and back. Writing emits attributes first, then child
 * elements; reading handles one node at a time through the IXmlReader callbacks, and EndXmlRead
 * runs after the last node. Known attributes and elements are matched by local name plus
 * namespace, and any node that does not match is kept in the Any or AnyAttr arrays, so every read
 * callback reports its node as consumed. AudioEncoder2Configuration extends ConfigurationEntity
 * and calls it at each step, so base members are written first and get to claim nodes before the
 * catch-all arrays. Each class also keeps a lazily built, per-class list of XmlMember metadata,
 * reachable statically and through the instance property.
 */
namespace SharpOnvifCommon.Onvif
{
    using System;
    using System.Collections.Generic;
    using System.Xml;
    using System.Xml.Serialization;
    using SharpOnvifCommon.Xml;
    
    
    /// <summary>
    /// Audio decoder configuration options extension.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public class AudioDecoderConfigurationOptionsExtension : XmlContract
    {
        
        /// <summary>
        /// Holds child elements this type does not model; it is filled one element at a time during
        /// reads and handed to the writer as the element's whole content.
        /// </summary>
        private System.Xml.XmlElement[] anyField;

        /// <summary>
        /// Per-class metadata cache; it stays null until the first GetXmlMembers call and is then
        /// shared by every instance of this class.
        /// </summary>
        private static SharpOnvifCommon.Xml.XmlMember[] s_xmlMembers;

        /// <summary>
        /// any.
        /// </summary>
        [System.Xml.Serialization.XmlAnyElementAttribute(Order=0)]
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
        /// Gets the XML type name.
        /// </summary>
        protected override string XmlTypeName
        {
            // Names the schema type inside the ONVIF namespace that XmlTypeNamespace returns
            // below.
            get { return "AudioDecoderConfigurationOptionsExtension"; }
        }

        /// <summary>
        /// Gets the XML type namespace.
        /// </summary>
        protected override string XmlTypeNamespace
        {
            get { return "http://www.onvif.org/ver10/schema"; }
        }

        /// <summary>
        /// Writes the XML content.
        /// </summary>
        /// <param name="writer">Writer.</param>
        protected override void WriteXmlContent(SharpOnvifCommon.Xml.IXmlWriter writer)
        {
            // This type declares no elements of its own, so the collected extension elements are
            // its entire content.
            writer.WriteAny(this.anyField);
        }

        /// <summary>
        /// Reads an XML element.
        /// </summary>
        /// <param name="reader">Reader.</param>
        /// <returns>Whether the node was consumed.</returns>
        protected override bool ReadXmlElement(SharpOnvifCommon.Xml.IXmlReader reader)
        {
            // Every child element is unmodeled, so each one is appended to the extension array and
            // reported as consumed; the field is passed by ref so the reader can replace the array
            // as it grows.
            reader.Append(ref this.anyField, reader.ReadAnyElement());
            return true;
        }

        /// <summary>
        /// Completes XML read processing.
        /// </summary>
        /// <param name="reader">Reader.</param>
        protected override void EndXmlRead(SharpOnvifCommon.Xml.IXmlReader reader)
        {
            // Runs once after the last node, so Trim sees the array only after every Append has
            // finished.
            reader.Trim(ref this.anyField);
        }

        /// <summary>
        /// Gets the XML member metadata.
        /// </summary>
        /// <returns>Metadata.</returns>
        new public static System.Collections.Generic.IReadOnlyList<SharpOnvifCommon.Xml.XmlMember> GetXmlMembers()
        {
            // Returns the cached array on the fast path. On first use
            // LazyInitializer.EnsureInitialized runs BuildXmlMembers, and if threads race, several
            // may build an array but only the first one stored is kept and returned to all of
            // them. The new modifier hides the base class's static method of the same name.
            return s_xmlMembers ?? (s_xmlMembers = System.Threading.LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers));
        }

        /// <summary>
        /// Gets the XML member metadata.
        /// </summary>
        public override System.Collections.Generic.IReadOnlyList<SharpOnvifCommon.Xml.XmlMember> XmlMembers
        {
            get
            {
                // Routes instance callers to the static cache, so a lookup through an object and a
                // lookup through the type return the same list.
                return GetXmlMembers();
            }
        }

        /// <summary>
        /// Creates a new instance.
        /// </summary>
        /// <returns>New instance.</returns>
        public override SharpOnvifCommon.Xml.XmlContract CreateXmlInstance()
        {
            // Returns a fresh object of this exact type with all fields at their defaults, for
            // callers that work only through the XmlContract base.
            return new AudioDecoderConfigurationOptionsExtension();
        }

        private static SharpOnvifCommon.Xml.XmlMember[] BuildXmlMembers()
        {
            // Declares a single entry, for Any. Its getter and setter cast the untyped object to
            // this class, and its two factories return an empty array and an array of the
            // requested length n.
            return new SharpOnvifCommon.Xml.XmlMember[]
                {
                    new SharpOnvifCommon.Xml.XmlMember("Any", SharpOnvifCommon.Xml.XmlMemberKind.AnyElement, typeof(System.Xml.XmlElement[]), typeof(System.Xml.XmlElement), SharpOnvifCommon.Xml.XmlValueKind.XmlElement, true, "", null, 0, false, (o) => ((AudioDecoderConfigurationOptionsExtension)o).Any, (o,v) => ((AudioDecoderConfigurationOptionsExtension)o).Any = (System.Xml.XmlElement[])v, null, null, () => new System.Xml.XmlElement[0], null, (n) => new System.Xml.XmlElement[n], null, null, null)
                };
        }
    }
    
    /// <summary>
    /// Audio descriptor.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public class AudioDescriptor : SharpOnvifCommon.Xml.XmlContract
    {
        
        /// <summary>
        /// Unmatched child elements; every element read lands here, because the type declares no
        /// child elements of its own.
        /// </summary>
        private System.Xml.XmlElement[] anyField;

        /// <summary>
        /// A value type, so it is never null: it is always written, and it stays at
        /// default(DateTime) when the incoming XML has no UtcTime attribute.
        /// </summary>
        private System.DateTime utcTimeField;

        /// <summary>
        /// Holds every attribute other than an unqualified UtcTime, so those attributes can be
        /// written back after it.
        /// </summary>
        private System.Xml.XmlAttribute[] anyAttrField;

        private static SharpOnvifCommon.Xml.XmlMember[] s_xmlMembers;

        /// <summary>
        /// Any
        /// </summary>
        [System.Xml.Serialization.XmlAnyElementAttribute(Order=0)]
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
        /// UtcTime
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public System.DateTime UtcTime
        {
            get
            {
                return this.utcTimeField;
            }
            set
            {
                this.utcTimeField = value;
            }
        }

        /// <summary>
        /// AnyAttr
        /// </summary>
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

        /// <summary>
        /// Gets the XML type name.
        /// </summary>
        protected override string XmlTypeName
        {
            get { return "AudioDescriptor"; }
        }

        /// <summary>
        /// Gets the XML type namespace.
        /// </summary>
        protected override string XmlTypeNamespace
        {
            get { return "http://www.onvif.org/ver10/schema"; }
        }

        /// <summary>
        /// Writes XML attributes.
        /// </summary>
        /// <param name="writer">Writer.</param>
        protected override void WriteXmlAttributes(SharpOnvifCommon.Xml.IXmlWriter writer)
        {
            // UtcTime is always written first, formatted by the writer's DateTime conversion, and
            // the extension attributes follow it.
            writer.WriteAttributeString(null, "UtcTime", writer.ToXml(this.utcTimeField));
            writer.WriteAnyAttributes(this.anyAttrField);
        }

        /// <summary>
        /// Writes the XML content.
        /// </summary>
        /// <param name="writer">Writer.</param>
        protected override void WriteXmlContent(SharpOnvifCommon.Xml.IXmlWriter writer)
        {
            writer.WriteAny(this.anyField);
        }

        /// <summary>
        /// Reads an XML attribute.
        /// </summary>
        /// <param name="reader">Reader.</param>
        /// <returns>Whether the node was consumed.</returns>
        protected override bool ReadXmlAttribute(SharpOnvifCommon.Xml.IXmlReader reader)
        {
            // Matches only an attribute named UtcTime with no namespace; a UtcTime attribute in
            // any namespace fails this test and is kept in AnyAttr instead.
            if (reader.LocalName == "UtcTime" && string.IsNullOrEmpty(reader.NamespaceUri)) {
                    this.utcTimeField = reader.ToDateTime(reader.AttributeValue);
                return true;
            }
            // Any other attribute is appended to AnyAttr, so this method never declines a node.
            reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
            return true;
        }

        /// <summary>
        /// Reads an XML element.
        /// </summary>
        /// <param name="reader">Reader.</param>
        /// <returns>Whether the node was consumed.</returns>
        protected override bool ReadXmlElement(SharpOnvifCommon.Xml.IXmlReader reader)
        {
            reader.Append(ref this.anyField, reader.ReadAnyElement());
            return true;
        }

        /// <summary>
        /// Completes XML read processing.
        /// </summary>
        /// <param name="reader">Reader.</param>
        protected override void EndXmlRead(SharpOnvifCommon.Xml.IXmlReader reader)
        {
            // Both catch-all arrays are trimmed once reading ends, because Append fills them one
            // node at a time.
            reader.Trim(ref this.anyField);
            reader.Trim(ref this.anyAttrField);
        }

        /// <summary>
        /// Gets the XML member metadata.
        /// </summary>
        /// <returns>Metadata.</returns>
        new public static System.Collections.Generic.IReadOnlyList<SharpOnvifCommon.Xml.XmlMember> GetXmlMembers()
        {
            return s_xmlMembers ?? (s_xmlMembers = System.Threading.LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers));
        }

        /// <summary>
        /// Gets the XML member metadata.
        /// </summary>
        public override System.Collections.Generic.IReadOnlyList<SharpOnvifCommon.Xml.XmlMember> XmlMembers
        {
            get
            {
                return GetXmlMembers();
            }
        }

        /// <summary>
        /// Creates a new instance.
        /// </summary>
        /// <returns>New instance.</returns>
        public override SharpOnvifCommon.Xml.XmlContract CreateXmlInstance()
        {
            return new AudioDescriptor();
        }

        private static SharpOnvifCommon.Xml.XmlMember[] BuildXmlMembers()
        {
            // Three entries: Any with order 0, UtcTime as an attribute under the unqualified name
            // UtcTime, and AnyAttr. The UtcTime getter boxes the DateTime, and both of its
            // factories return default(DateTime).
            return new SharpOnvifCommon.Xml.XmlMember[]
                {
                    new SharpOnvifCommon.Xml.XmlMember("Any", SharpOnvifCommon.Xml.XmlMemberKind.AnyElement, typeof(System.Xml.XmlElement[]), typeof(System.Xml.XmlElement), SharpOnvifCommon.Xml.XmlValueKind.XmlElement, true, "", null, 0, false, (o) => ((AudioDescriptor)o).Any, (o,v) => ((AudioDescriptor)o).Any = (System.Xml.XmlElement[])v, null, null, () => new System.Xml.XmlElement[0], null, (n) => new System.Xml.XmlElement[n], null, null, null),
                    new SharpOnvifCommon.Xml.XmlMember("UtcTime", SharpOnvifCommon.Xml.XmlMemberKind.Attribute, typeof(System.DateTime), typeof(System.DateTime), SharpOnvifCommon.Xml.XmlValueKind.Primitive, false, "UtcTime", null, 0, false, (o) => (object)((AudioDescriptor)o).UtcTime, (o,v) => ((AudioDescriptor)o).UtcTime = (System.DateTime)v, null, null, () => (object)default(System.DateTime), () => (object)default(System.DateTime), null, null, null, null),
                    new SharpOnvifCommon.Xml.XmlMember("AnyAttr", SharpOnvifCommon.Xml.XmlMemberKind.AnyAttribute, typeof(System.Xml.XmlAttribute[]), typeof(System.Xml.XmlAttribute), SharpOnvifCommon.Xml.XmlValueKind.XmlAttribute, true, "", null, 0, true, (o) => ((AudioDescriptor)o).AnyAttr, (o,v) => ((AudioDescriptor)o).AnyAttr = (System.Xml.XmlAttribute[])v, null, null, () => new System.Xml.XmlAttribute[0], null, (n) => new System.Xml.XmlAttribute[n], null, null, null)
                };
        }
    }
    
    /// <summary>
    /// Audio encoder configuration.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public class AudioEncoder2Configuration : ConfigurationEntity
    {
        
        /// <summary>
        /// Text of the Encoding element; null until it is read or set.
        /// </summary>
        private string encodingField;

        /// <summary>
        /// A child object read through its own callbacks and written with the
        /// MulticastConfiguration type name.
        /// </summary>
        private MulticastConfiguration multicastField;

        /// <summary>
        /// A plain int, so Bitrate is always written, and it is written as 0 when unset; SampleRate
        /// below works the same way.
        /// </summary>
        private int bitrateField;

        private int sampleRateField;

        private System.Xml.XmlElement[] anyField;

        /// <summary>
        /// Raw attribute text, stored without conversion; it matches only when the attribute has no
        /// namespace.
        /// </summary>
        private string secureStreamingProtocolAlgorithmField;

        private System.Xml.XmlAttribute[] anyAttrField;

        private static SharpOnvifCommon.Xml.XmlMember[] s_xmlMembers;

        /// <summary>
        /// Audio encoding name.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string Encoding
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

        /// <summary>
        /// Multicast settings.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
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
        /// Bitrate.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public int Bitrate
        {
            get
            {
                return this.bitrateField;
            }
            set
            {
                this.bitrateField = value;
            }
        }

        /// <summary>
        /// Sample rate.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public int SampleRate
        {
            get
            {
                return this.sampleRateField;
            }
            set
            {
                this.sampleRateField = value;
            }
        }

        /// <summary>
        /// Extension point for additional elements.
        /// </summary>
        [System.Xml.Serialization.XmlAnyElementAttribute(Order=4)]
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
        /// Secure streaming protocol algorithm.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string SecureStreamingProtocolAlgorithm
        {
            get
            {
                return this.secureStreamingProtocolAlgorithmField;
            }
            set
            {
                this.secureStreamingProtocolAlgorithmField = value;
            }
        }

        /// <summary>
        /// AnyAttr
        /// </summary>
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

        /// <summary>
        /// Gets the XML type name.
        /// </summary>
        protected override string XmlTypeName
        {
            get { return "AudioEncoder2Configuration"; }
        }

        /// <summary>
        /// Gets the XML type namespace.
        /// </summary>
        protected override string XmlTypeNamespace
        {
            // This namespace qualifies each child element written below, and reading requires it
            // on those elements.
            get { return "http://www.onvif.org/ver10/schema"; }
        }

        /// <summary>
        /// Writes XML attributes.
        /// </summary>
        /// <param name="writer">Writer.</param>
        protected override void WriteXmlAttributes(SharpOnvifCommon.Xml.IXmlWriter writer)
        {
            // The base attributes are written before this class's own attribute, and the extension
            // attributes come last.
            base.WriteXmlAttributes(writer);
            writer.WriteAttributeString(null, "SecureStreamingProtocolAlgorithm", this.secureStreamingProtocolAlgorithmField);
            writer.WriteAnyAttributes(this.anyAttrField);
        }

        /// <summary>
        /// Writes the XML content.
        /// </summary>
        /// <param name="writer">Writer.</param>
        protected override void WriteXmlContent(SharpOnvifCommon.Xml.IXmlWriter writer)
        {
            // Base content comes first, then the elements in the order given by their Order values
            // 0 to 4; reordering these calls changes the element sequence written.
            base.WriteXmlContent(writer);
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "Encoding", this.encodingField);
            // The element name and the schema type name are passed separately, because the element
            // is named Multicast but its type is MulticastConfiguration.
            writer.WriteElement("http://www.onvif.org/ver10/schema", "Multicast", this.multicastField, "http://www.onvif.org/ver10/schema", "MulticastConfiguration");
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "Bitrate", writer.ToXml(this.bitrateField));
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "SampleRate", writer.ToXml(this.sampleRateField));
            writer.WriteAny(this.anyField);
        }

        /// <summary>
        /// Reads an XML attribute.
        /// </summary>
        /// <param name="reader">Reader.</param>
        /// <returns>Whether the node was consumed.</returns>
        protected override bool ReadXmlAttribute(SharpOnvifCommon.Xml.IXmlReader reader)
        {
            // This class's own attribute is checked first, and only the unqualified name matches.
            if (reader.LocalName == "SecureStreamingProtocolAlgorithm" && string.IsNullOrEmpty(reader.NamespaceUri)) {
                    this.secureStreamingProtocolAlgorithmField = reader.AttributeValue;
                return true;
            }
            // The base class gets the attribute next, so attributes it models are not swallowed by
            // the AnyAttr catch-all below; moving the catch-all ahead of this call would leave
            // those base fields unset.
            if (base.ReadXmlAttribute(reader)) {
                return true;
            }
            // Whatever neither this class nor the base claims is kept in AnyAttr.
            reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
            return true;
        }

        /// <summary>
        /// Reads an XML element.
        /// </summary>
        /// <param name="reader">Reader.</param>
        /// <returns>Whether the node was consumed.</returns>
        protected override bool ReadXmlElement(SharpOnvifCommon.Xml.IXmlReader reader)
        {
            // Dispatches on the local name, then requires the ONVIF schema namespace; a name that
            // matches but carries another namespace breaks out of the switch instead of returning.
            switch (reader.LocalName) {
                case "Encoding":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema") {
                            // The Encoding text is stored as read, without checking it against any
                            // list of encodings.
                            this.encodingField = reader.ReadElementText();
                        return true;
                    }
                    break;
                case "Multicast":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema") {
                        // The factory supplies the instance that the reader fills; a repeated
                        // Multicast element replaces the earlier object.
                        this.multicastField = reader.ReadElementObject<MulticastConfiguration>(() => new MulticastConfiguration());
                        return true;
                    }
                    break;
                case "Bitrate":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema") {
                            // Worked example: <Bitrate>64</Bitrate> in the ONVIF namespace gives
                            // ReadElementText "64", ToInt32 yields 64, and the node is consumed.
                            // The same element in another namespace falls through to the base
                            // class and, if the base does not claim it, into Any.
                            this.bitrateField = reader.ToInt32(reader.ReadElementText());
                        return true;
                    }
                    break;
                case "SampleRate":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema") {
                            this.sampleRateField = reader.ToInt32(reader.ReadElementText());
                        return true;
                    }
                    break;
            }
            // Unclaimed elements go to the base class before the Any catch-all, for the same
            // reason as attributes do.
            if (base.ReadXmlElement(reader)) {
                return true;
            }
            reader.Append(ref this.anyField, reader.ReadAnyElement());
            return true;
        }

        /// <summary>
        /// Completes XML read processing.
        /// </summary>
        /// <param name="reader">Reader.</param>
        protected override void EndXmlRead(SharpOnvifCommon.Xml.IXmlReader reader)
        {
            // Base cleanup runs first, then both catch-all arrays of this class are trimmed.
            base.EndXmlRead(reader);
            reader.Trim(ref this.anyField);
            reader.Trim(ref this.anyAttrField);
        }

        /// <summary>
        /// Gets the XML member metadata.
        /// </summary>
        /// <returns>Metadata.</returns>
        new public static System.Collections.Generic.IReadOnlyList<SharpOnvifCommon.Xml.XmlMember> GetXmlMembers()
        {
            // Lazy cache private to this class; its builder pulls in the base class's list through
            // ConfigurationEntity.GetXmlMembers, which is cached separately.
            return s_xmlMembers ?? (s_xmlMembers = System.Threading.LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers));
        }

        /// <summary>
        /// Gets the XML member metadata.
        /// </summary>
        public override System.Collections.Generic.IReadOnlyList<SharpOnvifCommon.Xml.XmlMember> XmlMembers
        {
            get
            {
                return GetXmlMembers();
            }
        }

        /// <summary>
        /// Creates a new instance.
        /// </summary>
        /// <returns>New instance.</returns>
        public override SharpOnvifCommon.Xml.XmlContract CreateXmlInstance()
        {
            // Returns a fresh AudioEncoder2Configuration with all fields at their defaults.
            return new AudioEncoder2Configuration();
        }

        private static SharpOnvifCommon.Xml.XmlMember[] BuildXmlMembers()
        {
            // Combine takes the base class's list first and this class's entries second, so
            // ConfigurationEntity members come before these. The element entries carry orders 0 to
            // 4, matching their XmlElementAttribute orders, and the two attributes carry 0. The
            // Int32 entries box their values and have factories returning 0, while Multicast's
            // factories each create a new MulticastConfiguration.
            return SharpOnvifCommon.Xml.XmlMember.Combine(
                    ConfigurationEntity.GetXmlMembers(),
                    new SharpOnvifCommon.Xml.XmlMember[]
                    {
                    new SharpOnvifCommon.Xml.XmlMember("Encoding", SharpOnvifCommon.Xml.XmlMemberKind.Element, typeof(string), typeof(string), SharpOnvifCommon.Xml.XmlValueKind.Primitive, false, "Encoding", "http://www.onvif.org/ver10/schema", 0, false, (o) => ((AudioEncoder2Configuration)o).Encoding, (o,v) => ((AudioEncoder2Configuration)o).Encoding = (string)v, null, null, null, null, null, null, null, null),
                    new SharpOnvifCommon.Xml.XmlMember("Multicast", SharpOnvifCommon.Xml.XmlMemberKind.Element, typeof(MulticastConfiguration), typeof(MulticastConfiguration), SharpOnvifCommon.Xml.XmlValueKind.Contract, false, "Multicast", "http://www.onvif.org/ver10/schema", 1, true, (o) => ((AudioEncoder2Configuration)o).Multicast, (o,v) => ((AudioEncoder2Configuration)o).Multicast = (MulticastConfiguration)v, null, null, () => new MulticastConfiguration(), () => new MulticastConfiguration(), null, null, null, null),
                    new SharpOnvifCommon.Xml.XmlMember("Bitrate", SharpOnvifCommon.Xml.XmlMemberKind.Element, typeof(int), typeof(int), SharpOnvifCommon.Xml.XmlValueKind.Primitive, false, "Bitrate", "http://www.onvif.org/ver10/schema", 2, false, (o) => (object)((AudioEncoder2Configuration)o).Bitrate, (o,v) => ((AudioEncoder2Configuration)o).Bitrate = (int)v, null, null, () => (object)0, () => (object)0, null, null, null, null),
                    new SharpOnvifCommon.Xml.XmlMember("SampleRate", SharpOnvifCommon.Xml.XmlMemberKind.Element, typeof(int), typeof(int), SharpOnvifCommon.Xml.XmlValueKind.Primitive, false, "SampleRate", "http://www.onvif.org/ver10/schema", 3, false, (o) => (object)((AudioEncoder2Configuration)o).SampleRate, (o,v) => ((AudioEncoder2Configuration)o).SampleRate = (int)v, null, null, () => (object)0, () => (object)0, null, null, null, null),
                    new SharpOnvifCommon.Xml.XmlMember("Any", SharpOnvifCommon.Xml.XmlMemberKind.AnyElement, typeof(System.Xml.XmlElement[]), typeof(System.Xml.XmlElement), SharpOnvifCommon.Xml.XmlValueKind.XmlElement, true, "", null, 4, false, (o) => ((AudioEncoder2Configuration)o).Any, (o,v) => ((AudioEncoder2Configuration)o).Any = (System.Xml.XmlElement[])v, null, null, () => new System.Xml.XmlElement[0], null, (n) => new System.Xml.XmlElement[n], null, null, null),
                    new SharpOnvifCommon.Xml.XmlMember("SecureStreamingProtocolAlgorithm", SharpOnvifCommon.Xml.XmlMemberKind.Attribute, typeof(string), typeof(string), SharpOnvifCommon.Xml.XmlValueKind.Primitive, false, "SecureStreamingProtocolAlgorithm", null, 0, true, (o) => ((AudioEncoder2Configuration)o).SecureStreamingProtocolAlgorithm, (o,v) => ((AudioEncoder2Configuration)o).SecureStreamingProtocolAlgorithm = (string)v, null, null, null, null, null, null, null, null),
                    new SharpOnvifCommon.Xml.XmlMember("AnyAttr", SharpOnvifCommon.Xml.XmlMemberKind.AnyAttribute, typeof(System.Xml.XmlAttribute[]), typeof(System.Xml.XmlAttribute), SharpOnvifCommon.Xml.XmlValueKind.XmlAttribute, true, "", null, 0, true, (o) => ((AudioEncoder2Configuration)o).AnyAttr, (o,v) => ((AudioEncoder2Configuration)o).AnyAttr = (System.Xml.XmlAttribute[])v, null, null, () => new System.Xml.XmlAttribute[0], null, (n) => new System.Xml.XmlAttribute[n], null, null, null)
                    });
        }
    }
}
