/*
 * Defines XML data contracts for a set of ONVIF schema types: multicast audio decoder settings and
 * their options, multicast send and receive settings, an NTP status record with its extension, and
 * one fault type from a different namespace. Each contract keeps its values in private fields
 * behind plain properties. It serialises itself through overrides: WriteXmlAttributes and
 * WriteXmlContent emit attributes and then child elements in schema order. ReadXmlAttribute and
 * ReadXmlElement receive one attribute or child at a time, dispatch on local name plus namespace,
 * and either store the value or append it to an array. Nested types are read through
 * ReadElementObject with a factory delegate and written through WriteElement with their schema
 * type name. EndXmlRead finishes a read by passing the arrays built with Append to Trim.
 */
namespace SharpOnvifCommon.Onvif {
    using System.Xml.Serialization;


    /// <summary>
    /// Audio decoder settings for a multicast stream. The class extends ConfigurationEntity, so
    /// each serialisation override also calls the base class. For attributes, for content writing
    /// and in EndXmlRead, the base call comes before this type's own work. For element reading, the
    /// base call comes after this type's own named cases have been tried.
    /// </summary>
    [System.Xml.Serialization.XmlType(Namespace="http://www.onvif.org/ver10/schema")]
    public class MulticastAudioDecoderConfiguration : ConfigurationEntity {
        
        private bool enableField;
        
        /// <summary>
        /// Repeated element. Each entry is written as its own AudioOutputToken element, and on read
        /// each element appends one entry.
        /// </summary>
        private string[] audioOutputTokenField;
        
        private string encodingField;
        
        private int bitrateField;
        
        private int samplingRateField;
        
        private MulticastReceiverConfiguration multicastField;
        
        private int rTPPayloadTypeField;
        
        private int priorityField;
        
        private string mediaFormatParametersField;
        
        private SRTPPreShared sRTPPreSharedParametersField;
        
        /// <summary>
        /// Catch-all storage for child elements that no named case or base class claims.
        /// WriteXmlContent writes them back after the known members, so unknown content survives a
        /// read-then-write round trip.
        /// </summary>
        private System.Xml.XmlElement[] anyField;
        
        /// <summary>
        /// Catch-all storage for attributes the base class does not claim. They are re-emitted by
        /// WriteAnyAttributes after the base attributes.
        /// </summary>
        private System.Xml.XmlAttribute[] anyAttrField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public bool Enable {
            get {
                return this.enableField;
            }
            set {
                this.enableField = value;
            }
        }
        
        /// <summary>
        /// An explicit element name on an array property maps each array entry to a separate
        /// AudioOutputToken element, not to one list-valued element.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("AudioOutputToken", Order=1)]
        public string[] AudioOutputToken {
            get {
                return this.audioOutputTokenField;
            }
            set {
                this.audioOutputTokenField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string Encoding {
            get {
                return this.encodingField;
            }
            set {
                this.encodingField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public int Bitrate {
            get {
                return this.bitrateField;
            }
            set {
                this.bitrateField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public int SamplingRate {
            get {
                return this.samplingRateField;
            }
            set {
                this.samplingRateField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public MulticastReceiverConfiguration Multicast {
            get {
                return this.multicastField;
            }
            set {
                this.multicastField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=6)]
        public int RTPPayloadType {
            get {
                return this.rTPPayloadTypeField;
            }
            set {
                this.rTPPayloadTypeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=7)]
        public int Priority {
            get {
                return this.priorityField;
            }
            set {
                this.priorityField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=8)]
        public string MediaFormatParameters {
            get {
                return this.mediaFormatParametersField;
            }
            set {
                this.mediaFormatParametersField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=9)]
        public SRTPPreShared SRTPPreSharedParameters {
            get {
                return this.sRTPPreSharedParametersField;
            }
            set {
                this.sRTPPreSharedParametersField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAnyElementAttribute(Order=10)]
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
        /// These two overrides name the schema type this contract stands for. Classes that nest a
        /// contract pass the matching pair to WriteElement, for example
        /// MulticastReceiverConfiguration for the Multicast member below.
        /// </summary>
        protected override string XmlTypeName => "MulticastAudioDecoderConfiguration";

        protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";


        protected override void WriteXmlAttributes(SharpOnvifCommon.Xml.IXmlWriter writer) {
            // Inherited attributes are written first, then the wildcard attributes collected
            // during a read.
            base.WriteXmlAttributes(writer);
            writer.WriteAnyAttributes(this.anyAttrField);
        }

        protected override void WriteXmlContent(SharpOnvifCommon.Xml.IXmlWriter writer) {
            // Inherited content is written before this type's own elements. This matches XML
            // Schema extension, where the base type's elements precede the derived type's
            // additions.
            base.WriteXmlContent(writer);
            // Value-type members are written unconditionally, so Enable appears even when it is
            // false. The same holds for Bitrate, SamplingRate, RTPPayloadType and Priority at 0.
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "Enable", writer.ToXml(enableField));
            // A null token array writes no element. An array such as two tokens writes two
            // AudioOutputToken elements in array order, placed between Enable and Encoding as the
            // schema order requires.
            if ((this.audioOutputTokenField != null)) {
                for (int i = 0; (i < this.audioOutputTokenField.Length); i = (i + 1)) {
                    writer.WriteElementString("http://www.onvif.org/ver10/schema", "AudioOutputToken", this.audioOutputTokenField[i]);
                }
            }
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "Encoding", encodingField);
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "Bitrate", writer.ToXml(bitrateField));
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "SamplingRate", writer.ToXml(samplingRateField));
            // A nested object is written with its element name and its schema type name.
            // SRTPPreSharedParameters below follows the same pattern with SRTPPreShared.
            writer.WriteElement("http://www.onvif.org/ver10/schema", "Multicast", this.multicastField, "http://www.onvif.org/ver10/schema", "MulticastReceiverConfiguration");
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "RTPPayloadType", writer.ToXml(rTPPayloadTypeField));
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "Priority", writer.ToXml(priorityField));
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "MediaFormatParameters", mediaFormatParametersField);
            writer.WriteElement("http://www.onvif.org/ver10/schema", "SRTPPreSharedParameters", this.sRTPPreSharedParametersField, "http://www.onvif.org/ver10/schema", "SRTPPreShared");
            // Wildcard elements come last, after every named member.
            writer.WriteAny(this.anyField);
        }

        /// <summary>
        /// Attributes go to the base class first. Anything it does not claim is appended to
        /// anyAttrField, so this override returns true for every attribute.
        /// </summary>
        protected override bool ReadXmlAttribute(SharpOnvifCommon.Xml.IXmlReader reader) {
            if (base.ReadXmlAttribute(reader)) {
                return true;
            }
            reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
            return true;
        }

        /// <summary>
        /// Dispatch is on local name, then namespace. A known name in a different namespace breaks
        /// out of the switch and is handled as if unknown. Named cases are tried before the base
        /// class, and the base class before the wildcard. As a result, anyField only receives
        /// elements that neither level recognises.
        /// </summary>
        protected override bool ReadXmlElement(SharpOnvifCommon.Xml.IXmlReader reader) {
            switch (reader.LocalName) {
                case "Enable":
                    if ((reader.NamespaceUri != "http://www.onvif.org/ver10/schema")) {
                        break;
                    }
                    // The text is converted by the reader's ToBoolean. If a second Enable element
                    // appears, it overwrites the earlier value; the other scalar cases behave the
                    // same way.
                    this.enableField = reader.ToBoolean(reader.ReadElementText());
                    return true;
                case "AudioOutputToken":
                    if ((reader.NamespaceUri != "http://www.onvif.org/ver10/schema")) {
                        break;
                    }
                    // Each AudioOutputToken element appends one entry, so the array grows in
                    // document order. For example, three such elements give a three-entry array.
                    reader.Append(ref this.audioOutputTokenField, reader.ReadElementText());
                    return true;
                case "Encoding":
                    if ((reader.NamespaceUri != "http://www.onvif.org/ver10/schema")) {
                        break;
                    }
                    this.encodingField = reader.ReadElementText();
                    return true;
                case "Bitrate":
                    if ((reader.NamespaceUri != "http://www.onvif.org/ver10/schema")) {
                        break;
                    }
                    // The element text is parsed with ToInt32. The same pattern is used for
                    // SamplingRate, RTPPayloadType and Priority.
                    this.bitrateField = reader.ToInt32(reader.ReadElementText());
                    return true;
                case "SamplingRate":
                    if ((reader.NamespaceUri != "http://www.onvif.org/ver10/schema")) {
                        break;
                    }
                    this.samplingRateField = reader.ToInt32(reader.ReadElementText());
                    return true;
                case "Multicast":
                    if ((reader.NamespaceUri != "http://www.onvif.org/ver10/schema")) {
                        break;
                    }
                    // ReadElementObject creates the child through the factory delegate and fills
                    // it from the element. The cast gives the field its declared type.
                    this.multicastField = ((MulticastReceiverConfiguration)(reader.ReadElementObject<MulticastReceiverConfiguration>(delegate() { return new MulticastReceiverConfiguration(); })));
                    return true;
                case "RTPPayloadType":
                    if ((reader.NamespaceUri != "http://www.onvif.org/ver10/schema")) {
                        break;
                    }
                    this.rTPPayloadTypeField = reader.ToInt32(reader.ReadElementText());
                    return true;
                case "Priority":
                    if ((reader.NamespaceUri != "http://www.onvif.org/ver10/schema")) {
                        break;
                    }
                    this.priorityField = reader.ToInt32(reader.ReadElementText());
                    return true;
                case "MediaFormatParameters":
                    if ((reader.NamespaceUri != "http://www.onvif.org/ver10/schema")) {
                        break;
                    }
                    this.mediaFormatParametersField = reader.ReadElementText();
                    return true;
                case "SRTPPreSharedParameters":
                    if ((reader.NamespaceUri != "http://www.onvif.org/ver10/schema")) {
                        break;
                    }
                    this.sRTPPreSharedParametersField = ((SRTPPreShared)(reader.ReadElementObject<SRTPPreShared>(delegate() { return new SRTPPreShared(); })));
                    return true;
                default: break;
            }
            // The base class gets its chance only after none of this type's named cases matched,
            // or a name matched in the wrong namespace.
            if (base.ReadXmlElement(reader)) {
                return true;
            }
            // Whatever the base class does not consume is appended to anyField. Every path through
            // this method therefore returns true.
            reader.Append(ref this.anyField, reader.ReadAnyElement());
            return true;
        }

        /// <summary>
        /// The base class finishes its read first. Then each array that Append grew during reading
        /// is passed to Trim.
        /// </summary>
        protected override void EndXmlRead(SharpOnvifCommon.Xml.IXmlReader reader) {
            base.EndXmlRead(reader);
            reader.Trim(ref this.audioOutputTokenField);
            reader.Trim(ref this.anyField);
            reader.Trim(ref this.anyAttrField);
        }
    }

    /// <summary>
    /// Option ranges and lists for multicast audio decoding. The class derives directly from
    /// XmlContract, so none of its overrides call a base class.
    /// </summary>
    [System.Xml.Serialization.XmlType(Namespace="http://www.onvif.org/ver10/schema")]
    public class MulticastAudioDecoderConfigurationOptions : SharpOnvifCommon.Xml.XmlContract {
        
        private AudioDecoder2Options encodingOptionsField;
        
        private IntRange priorityRangeField;
        
        /// <summary>
        /// Unlike the repeated AudioOutputToken elements of MulticastAudioDecoderConfiguration,
        /// these tokens travel together in one AudioOutputTokens element that holds a joined list.
        /// </summary>
        private string[] audioOutputTokensField;
        
        private System.Xml.XmlElement[] anyField;
        
        /// <summary>
        /// List-valued XML attribute rather than an element. It is written and read as a single
        /// attribute string.
        /// </summary>
        private string[] secureStreamingProtocolAlgorithmsField;
        
        private System.Xml.XmlAttribute[] anyAttrField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public AudioDecoder2Options EncodingOptions {
            get {
                return this.encodingOptionsField;
            }
            set {
                this.encodingOptionsField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public IntRange PriorityRange {
            get {
                return this.priorityRangeField;
            }
            set {
                this.priorityRangeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string[] AudioOutputTokens {
            get {
                return this.audioOutputTokensField;
            }
            set {
                this.audioOutputTokensField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAnyElementAttribute(Order=3)]
        public System.Xml.XmlElement[] Any {
            get {
                return this.anyField;
            }
            set {
                this.anyField = value;
            }
        }
        
        /// <summary>
        /// XmlAttributeAttribute on a string array marks this member as one list-valued attribute.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string[] SecureStreamingProtocolAlgorithms {
            get {
                return this.secureStreamingProtocolAlgorithmsField;
            }
            set {
                this.secureStreamingProtocolAlgorithmsField = value;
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


        protected override string XmlTypeName => "MulticastAudioDecoderConfigurationOptions";

        protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";


        protected override void WriteXmlAttributes(SharpOnvifCommon.Xml.IXmlWriter writer) {
            // The null namespace writes the attribute unqualified. JoinList flattens the array
            // into a single attribute value.
            writer.WriteAttributeString(((string)(null)), "SecureStreamingProtocolAlgorithms", writer.JoinList(this.secureStreamingProtocolAlgorithmsField));
            writer.WriteAnyAttributes(this.anyAttrField);
        }

        protected override void WriteXmlContent(SharpOnvifCommon.Xml.IXmlWriter writer) {
            // The nested option objects are written with their schema type names,
            // AudioDecoder2Options and IntRange.
            writer.WriteElement("http://www.onvif.org/ver10/schema", "EncodingOptions", this.encodingOptionsField, "http://www.onvif.org/ver10/schema", "AudioDecoder2Options");
            writer.WriteElement("http://www.onvif.org/ver10/schema", "PriorityRange", this.priorityRangeField, "http://www.onvif.org/ver10/schema", "IntRange");
            // The whole token list goes into one element. Two tokens produce one AudioOutputTokens
            // element, not two elements; contrast the per-token loop in
            // MulticastAudioDecoderConfiguration.
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "AudioOutputTokens", writer.JoinList(audioOutputTokensField));
            writer.WriteAny(this.anyField);
        }

        /// <summary>
        /// Only an unqualified SecureStreamingProtocolAlgorithms attribute is parsed as the list.
        /// The same local name in any namespace, and every other attribute, is appended to
        /// anyAttrField, so this override returns true for every attribute.
        /// </summary>
        protected override bool ReadXmlAttribute(SharpOnvifCommon.Xml.IXmlReader reader) {
            switch (reader.LocalName) {
                case "SecureStreamingProtocolAlgorithms":
                    if ((!string.IsNullOrEmpty(reader.NamespaceUri))) {
                        break;
                    }
                    // SplitList turns the attribute text back into an array. It replaces any
                    // earlier value rather than appending to it.
                    this.secureStreamingProtocolAlgorithmsField = reader.SplitList(reader.AttributeValue);
                    return true;
                default: break;
            }
            reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
            return true;
        }

        /// <summary>
        /// Known names in the schema namespace are stored in their fields. Every other element is
        /// appended to anyField, so the method returns true for all elements.
        /// </summary>
        protected override bool ReadXmlElement(SharpOnvifCommon.Xml.IXmlReader reader) {
            switch (reader.LocalName) {
                case "EncodingOptions":
                    if ((reader.NamespaceUri != "http://www.onvif.org/ver10/schema")) {
                        break;
                    }
                    this.encodingOptionsField = ((AudioDecoder2Options)(reader.ReadElementObject<AudioDecoder2Options>(delegate() { return new AudioDecoder2Options(); })));
                    return true;
                case "PriorityRange":
                    if ((reader.NamespaceUri != "http://www.onvif.org/ver10/schema")) {
                        break;
                    }
                    this.priorityRangeField = ((IntRange)(reader.ReadElementObject<IntRange>(delegate() { return new IntRange(); })));
                    return true;
                case "AudioOutputTokens":
                    if ((reader.NamespaceUri != "http://www.onvif.org/ver10/schema")) {
                        break;
                    }
                    // The list arrives in a single element, so SplitList replaces the array. A
                    // second AudioOutputTokens element would overwrite the first rather than
                    // extend it.
                    this.audioOutputTokensField = reader.SplitList(reader.ReadElementText());
                    return true;
                default: break;
            }
            reader.Append(ref this.anyField, reader.ReadAnyElement());
            return true;
        }

        /// <summary>
        /// Only the two wildcard arrays are trimmed. audioOutputTokensField comes from SplitList
        /// rather than Append, so it is left unchanged.
        /// </summary>
        protected override void EndXmlRead(SharpOnvifCommon.Xml.IXmlReader reader) {
            reader.Trim(ref this.anyField);
            reader.Trim(ref this.anyAttrField);
        }
    }

    /// <summary>
    /// Multicast send settings: an address, port, TTL and auto-start flag, with wildcard capture of
    /// any other elements and attributes.
    /// </summary>
    [System.Xml.Serialization.XmlType(Namespace="http://www.onvif.org/ver10/schema")]
    public class MulticastConfiguration : SharpOnvifCommon.Xml.XmlContract {
        
        /// <summary>
        /// Declared as OnvifIPAddress but written under the schema type name IPAddress.
        /// </summary>
        private OnvifIPAddress addressField;
        
        private int portField;
        
        private int tTLField;
        
        private bool autoStartField;
        
        private System.Xml.XmlElement[] anyField;
        
        private System.Xml.XmlAttribute[] anyAttrField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public OnvifIPAddress Address {
            get {
                return this.addressField;
            }
            set {
                this.addressField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public int Port {
            get {
                return this.portField;
            }
            set {
                this.portField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public int TTL {
            get {
                return this.tTLField;
            }
            set {
                this.tTLField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public bool AutoStart {
            get {
                return this.autoStartField;
            }
            set {
                this.autoStartField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAnyElementAttribute(Order=4)]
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


        protected override string XmlTypeName => "MulticastConfiguration";

        protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";


        protected override void WriteXmlAttributes(SharpOnvifCommon.Xml.IXmlWriter writer) {
            writer.WriteAnyAttributes(this.anyAttrField);
        }

        protected override void WriteXmlContent(SharpOnvifCommon.Xml.IXmlWriter writer) {
            // The element name is Address and the schema type passed is IPAddress, not the C#
            // class name OnvifIPAddress.
            writer.WriteElement("http://www.onvif.org/ver10/schema", "Address", this.addressField, "http://www.onvif.org/ver10/schema", "IPAddress");
            // Port, TTL and AutoStart are value types and are written on every call. An unset port
            // still produces a Port element from its default of 0.
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "Port", writer.ToXml(portField));
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "TTL", writer.ToXml(tTLField));
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "AutoStart", writer.ToXml(autoStartField));
            writer.WriteAny(this.anyField);
        }

        /// <summary>
        /// This class has no named attributes. Every attribute is appended to anyAttrField and
        /// reported as consumed.
        /// </summary>
        protected override bool ReadXmlAttribute(SharpOnvifCommon.Xml.IXmlReader reader) {
            reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
            return true;
        }

        /// <summary>
        /// Same dispatch scheme as the other contracts here. A known name with the wrong namespace
        /// breaks out of the switch and ends up in anyField together with unknown names.
        /// </summary>
        protected override bool ReadXmlElement(SharpOnvifCommon.Xml.IXmlReader reader) {
            switch (reader.LocalName) {
                case "Address":
                    if ((reader.NamespaceUri != "http://www.onvif.org/ver10/schema")) {
                        break;
                    }
                    this.addressField = ((OnvifIPAddress)(reader.ReadElementObject<OnvifIPAddress>(delegate() { return new OnvifIPAddress(); })));
                    return true;
                case "Port":
                    if ((reader.NamespaceUri != "http://www.onvif.org/ver10/schema")) {
                        break;
                    }
                    this.portField = reader.ToInt32(reader.ReadElementText());
                    return true;
                case "TTL":
                    if ((reader.NamespaceUri != "http://www.onvif.org/ver10/schema")) {
                        break;
                    }
                    this.tTLField = reader.ToInt32(reader.ReadElementText());
                    return true;
                case "AutoStart":
                    if ((reader.NamespaceUri != "http://www.onvif.org/ver10/schema")) {
                        break;
                    }
                    // The AutoStart text is parsed with ToBoolean; a repeated AutoStart element
                    // overwrites the earlier value.
                    this.autoStartField = reader.ToBoolean(reader.ReadElementText());
                    return true;
                default: break;
            }
            reader.Append(ref this.anyField, reader.ReadAnyElement());
            return true;
        }

        /// <summary>
        /// Only the wildcard arrays are grown by Append in this class, so only they are trimmed.
        /// </summary>
        protected override void EndXmlRead(SharpOnvifCommon.Xml.IXmlReader reader) {
            reader.Trim(ref this.anyField);
            reader.Trim(ref this.anyAttrField);
        }
    }

    /// <summary>
    /// Multicast receive settings. The layout matches MulticastConfiguration minus AutoStart, plus
    /// repeated InterfaceToken elements and a second OnvifIPAddress member named
    /// SourceSpecificMulticast.
    /// </summary>
    [System.Xml.Serialization.XmlType(Namespace="http://www.onvif.org/ver10/schema")]
    public class MulticastReceiverConfiguration : SharpOnvifCommon.Xml.XmlContract {
        
        private OnvifIPAddress addressField;
        
        private int portField;
        
        private int tTLField;
        
        /// <summary>
        /// Repeated element: one InterfaceToken element per array entry.
        /// </summary>
        private string[] interfaceTokenField;
        
        /// <summary>
        /// Same C# type as Address and written with the same IPAddress schema type; the two differ
        /// only by element name.
        /// </summary>
        private OnvifIPAddress sourceSpecificMulticastField;
        
        private System.Xml.XmlElement[] anyField;
        
        private System.Xml.XmlAttribute[] anyAttrField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public OnvifIPAddress Address {
            get {
                return this.addressField;
            }
            set {
                this.addressField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public int Port {
            get {
                return this.portField;
            }
            set {
                this.portField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public int TTL {
            get {
                return this.tTLField;
            }
            set {
                this.tTLField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("InterfaceToken", Order=3)]
        public string[] InterfaceToken {
            get {
                return this.interfaceTokenField;
            }
            set {
                this.interfaceTokenField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public OnvifIPAddress SourceSpecificMulticast {
            get {
                return this.sourceSpecificMulticastField;
            }
            set {
                this.sourceSpecificMulticastField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAnyElementAttribute(Order=5)]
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


        protected override string XmlTypeName => "MulticastReceiverConfiguration";

        protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";


        protected override void WriteXmlAttributes(SharpOnvifCommon.Xml.IXmlWriter writer) {
            writer.WriteAnyAttributes(this.anyAttrField);
        }

        protected override void WriteXmlContent(SharpOnvifCommon.Xml.IXmlWriter writer) {
            writer.WriteElement("http://www.onvif.org/ver10/schema", "Address", this.addressField, "http://www.onvif.org/ver10/schema", "IPAddress");
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "Port", writer.ToXml(portField));
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "TTL", writer.ToXml(tTLField));
            // A null array writes no InterfaceToken element. An array of n entries writes n
            // elements between TTL and SourceSpecificMulticast, which keeps the schema order.
            if ((this.interfaceTokenField != null)) {
                for (int i = 0; (i < this.interfaceTokenField.Length); i = (i + 1)) {
                    writer.WriteElementString("http://www.onvif.org/ver10/schema", "InterfaceToken", this.interfaceTokenField[i]);
                }
            }
            // Written after the interface tokens and before the wildcard elements.
            writer.WriteElement("http://www.onvif.org/ver10/schema", "SourceSpecificMulticast", this.sourceSpecificMulticastField, "http://www.onvif.org/ver10/schema", "IPAddress");
            writer.WriteAny(this.anyField);
        }

        protected override bool ReadXmlAttribute(SharpOnvifCommon.Xml.IXmlReader reader) {
            // Every attribute goes into anyAttrField.
            reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
            return true;
        }

        protected override bool ReadXmlElement(SharpOnvifCommon.Xml.IXmlReader reader) {
            switch (reader.LocalName) {
                case "Address":
                    if ((reader.NamespaceUri != "http://www.onvif.org/ver10/schema")) {
                        break;
                    }
                    this.addressField = ((OnvifIPAddress)(reader.ReadElementObject<OnvifIPAddress>(delegate() { return new OnvifIPAddress(); })));
                    return true;
                case "Port":
                    if ((reader.NamespaceUri != "http://www.onvif.org/ver10/schema")) {
                        break;
                    }
                    this.portField = reader.ToInt32(reader.ReadElementText());
                    return true;
                case "TTL":
                    if ((reader.NamespaceUri != "http://www.onvif.org/ver10/schema")) {
                        break;
                    }
                    this.tTLField = reader.ToInt32(reader.ReadElementText());
                    return true;
                case "InterfaceToken":
                    if ((reader.NamespaceUri != "http://www.onvif.org/ver10/schema")) {
                        break;
                    }
                    // Each InterfaceToken element appends one entry in document order.
                    reader.Append(ref this.interfaceTokenField, reader.ReadElementText());
                    return true;
                case "SourceSpecificMulticast":
                    if ((reader.NamespaceUri != "http://www.onvif.org/ver10/schema")) {
                        break;
                    }
                    // Read with the same OnvifIPAddress factory as Address.
                    this.sourceSpecificMulticastField = ((OnvifIPAddress)(reader.ReadElementObject<OnvifIPAddress>(delegate() { return new OnvifIPAddress(); })));
                    return true;
                default: break;
            }
            // Unknown elements, and known names in another namespace, are kept in anyField.
            reader.Append(ref this.anyField, reader.ReadAnyElement());
            return true;
        }

        /// <summary>
        /// Trims the one repeated named array plus both wildcard arrays, since all three were grown
        /// with Append.
        /// </summary>
        protected override void EndXmlRead(SharpOnvifCommon.Xml.IXmlReader reader) {
            reader.Trim(ref this.interfaceTokenField);
            reader.Trim(ref this.anyField);
            reader.Trim(ref this.anyAttrField);
        }
    }

    /// <summary>
    /// Fault type in a namespace different from the other types in this file. It adds no members
    /// and overrides only the schema type name and namespace, so all member reading and writing
    /// comes from BaseFaultType.
    /// </summary>
    [System.Xml.Serialization.XmlType(Namespace="http://docs.oasis-open.org/wsn/b-2")]
    public class MultipleTopicsSpecifiedFaultType : BaseFaultType {


        protected override string XmlTypeName => "MultipleTopicsSpecifiedFaultType";

        protected override string XmlTypeNamespace => "http://docs.oasis-open.org/wsn/b-2";
    }

    /// <summary>
    /// NTP status record: a DHCP flag, two repeated host lists and an Extension element. It keeps
    /// wildcard attributes but has no wildcard element field.
    /// </summary>
    [System.Xml.Serialization.XmlType(Namespace="http://www.onvif.org/ver10/schema")]
    public class NTPInformation : SharpOnvifCommon.Xml.XmlContract {
        
        private bool fromDHCPField;
        
        /// <summary>
        /// Repeated NetworkHost elements under the name NTPFromDHCP. They are written one per entry
        /// and appended one per element on read.
        /// </summary>
        private NetworkHost[] nTPFromDHCPField;
        
        /// <summary>
        /// Same shape as nTPFromDHCPField under the element name NTPManual. It is written after all
        /// NTPFromDHCP elements.
        /// </summary>
        private NetworkHost[] nTPManualField;
        
        /// <summary>
        /// A single nested object. Open-ended child content lives inside it, not in this class.
        /// </summary>
        private NTPInformationExtension extensionField;
        
        private System.Xml.XmlAttribute[] anyAttrField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public bool FromDHCP {
            get {
                return this.fromDHCPField;
            }
            set {
                this.fromDHCPField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("NTPFromDHCP", Order=1)]
        public NetworkHost[] NTPFromDHCP {
            get {
                return this.nTPFromDHCPField;
            }
            set {
                this.nTPFromDHCPField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("NTPManual", Order=2)]
        public NetworkHost[] NTPManual {
            get {
                return this.nTPManualField;
            }
            set {
                this.nTPManualField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public NTPInformationExtension Extension {
            get {
                return this.extensionField;
            }
            set {
                this.extensionField = value;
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


        protected override string XmlTypeName => "NTPInformation";

        protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";


        protected override void WriteXmlAttributes(SharpOnvifCommon.Xml.IXmlWriter writer) {
            writer.WriteAnyAttributes(this.anyAttrField);
        }

        /// <summary>
        /// There is no base call and no WriteAny, so the written content ends with the Extension
        /// element.
        /// </summary>
        protected override void WriteXmlContent(SharpOnvifCommon.Xml.IXmlWriter writer) {
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "FromDHCP", writer.ToXml(fromDHCPField));
            // A null host array writes nothing. Otherwise each NetworkHost is written as its own
            // element with schema type NetworkHost.
            if ((this.nTPFromDHCPField != null)) {
                for (int i = 0; (i < this.nTPFromDHCPField.Length); i = (i + 1)) {
                    writer.WriteElement("http://www.onvif.org/ver10/schema", "NTPFromDHCP", this.nTPFromDHCPField[i], "http://www.onvif.org/ver10/schema", "NetworkHost");
                }
            }
            if ((this.nTPManualField != null)) {
                for (int i = 0; (i < this.nTPManualField.Length); i = (i + 1)) {
                    writer.WriteElement("http://www.onvif.org/ver10/schema", "NTPManual", this.nTPManualField[i], "http://www.onvif.org/ver10/schema", "NetworkHost");
                }
            }
            // Extension is written last, after both host lists.
            writer.WriteElement("http://www.onvif.org/ver10/schema", "Extension", this.extensionField, "http://www.onvif.org/ver10/schema", "NTPInformationExtension");
        }

        protected override bool ReadXmlAttribute(SharpOnvifCommon.Xml.IXmlReader reader) {
            reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
            return true;
        }

        /// <summary>
        /// Unlike the other contracts here, unknown elements, and known names in another namespace,
        /// are not captured in a wildcard array.
        /// </summary>
        protected override bool ReadXmlElement(SharpOnvifCommon.Xml.IXmlReader reader) {
            switch (reader.LocalName) {
                case "FromDHCP":
                    if ((reader.NamespaceUri != "http://www.onvif.org/ver10/schema")) {
                        break;
                    }
                    this.fromDHCPField = reader.ToBoolean(reader.ReadElementText());
                    return true;
                case "NTPFromDHCP":
                    if ((reader.NamespaceUri != "http://www.onvif.org/ver10/schema")) {
                        break;
                    }
                    // Each NTPFromDHCP element is read into a new NetworkHost and appended. For
                    // example, two such elements give a two-entry array in document order.
                    reader.Append(ref this.nTPFromDHCPField, reader.ReadElementObject<NetworkHost>(delegate() { return new NetworkHost(); }));
                    return true;
                case "NTPManual":
                    if ((reader.NamespaceUri != "http://www.onvif.org/ver10/schema")) {
                        break;
                    }
                    // Same as NTPFromDHCP, but for the NTPManual list.
                    reader.Append(ref this.nTPManualField, reader.ReadElementObject<NetworkHost>(delegate() { return new NetworkHost(); }));
                    return true;
                case "Extension":
                    if ((reader.NamespaceUri != "http://www.onvif.org/ver10/schema")) {
                        break;
                    }
                    this.extensionField = ((NTPInformationExtension)(reader.ReadElementObject<NTPInformationExtension>(delegate() { return new NTPInformationExtension(); })));
                    return true;
                default: break;
            }
            // Returning false reports that this class did not consume the element; it is not
            // stored anywhere in this object.
            return false;
        }

        /// <summary>
        /// Trims the two host arrays and the wildcard attributes. extensionField is a single
        /// object, so there is nothing to trim.
        /// </summary>
        protected override void EndXmlRead(SharpOnvifCommon.Xml.IXmlReader reader) {
            reader.Trim(ref this.nTPFromDHCPField);
            reader.Trim(ref this.nTPManualField);
            reader.Trim(ref this.anyAttrField);
        }
    }

    /// <summary>
    /// Holds only wildcard content. Every child element, whatever its name or namespace, is
    /// appended to Any.
    /// </summary>
    [System.Xml.Serialization.XmlType(Namespace="http://www.onvif.org/ver10/schema")]
    public class NTPInformationExtension : SharpOnvifCommon.Xml.XmlContract {
        
        private System.Xml.XmlElement[] anyField;
        
        [System.Xml.Serialization.XmlAnyElementAttribute(Order=0)]
        public System.Xml.XmlElement[] Any {
            get {
                return this.anyField;
            }
            set {
                this.anyField = value;
            }
        }


        /// <summary>
        /// No attribute overrides are declared, so attribute handling is whatever XmlContract
        /// provides.
        /// </summary>
        protected override string XmlTypeName => "NTPInformationExtension";

        protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";


        /// <summary>
        /// The content is just the captured elements, in the order they were read.
        /// </summary>
        protected override void WriteXmlContent(SharpOnvifCommon.Xml.IXmlWriter writer) {
            writer.WriteAny(this.anyField);
        }

        /// <summary>
        /// There is no switch: each child element is accepted and the method returns true for all
        /// of them.
        /// </summary>
        protected override bool ReadXmlElement(SharpOnvifCommon.Xml.IXmlReader reader) {
            reader.Append(ref this.anyField, reader.ReadAnyElement());
            return true;
        }

        /// <summary>
        /// Trims the single array that Append grew while reading.
        /// </summary>
        protected override void EndXmlRead(SharpOnvifCommon.Xml.IXmlReader reader) {
            reader.Trim(ref this.anyField);
        }
    }
}
