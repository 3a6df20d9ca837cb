/*
 * Defines XML data contracts for several ONVIF schema and xmlmime types, a factory that maps an
 * XML type's namespace and local name to a new contract object, and a set of ONVIF enumerations.
 * Each contract class overrides XmlContract hooks. XmlTypeName and XmlTypeNamespace name the type.
 * WriteXmlAttributes and WriteXmlContent emit its attributes and child content through IXmlWriter.
 * ReadXmlAttribute, ReadXmlElement and ReadXmlText fill private backing fields from IXmlReader,
 * one node per call, and claim a node only when both its local name and its namespace match;
 * WideDynamicRangeOptions20 also overrides EndXmlRead to pass its Mode array to reader.Trim.
 * XmlTypeFactory.Create returns null for any name and namespace pair it does not list, so callers
 * must handle a null result.
 */
using System.CodeDom.Compiler;
using System.Xml;
using System.Xml.Serialization;
using System;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Net.Security;
using SharpOnvifCommon.Xml;

namespace SharpOnvifCommon.Onvif {
    /// <summary>
    /// Options for wide dynamic range: a list of allowed Mode values plus a Level range. XmlElement
    /// on an array means XmlSerializer expects repeated Mode elements with no wrapper element, so
    /// Mode may appear any number of times, including zero.
    /// </summary>
    [System.Xml.Serialization.XmlType(Namespace="http://www.onvif.org/ver10/schema")]
    public class WideDynamicRangeOptions20 : XmlContract {

        /// <summary>
        /// Backing array for Mode. When it is null, WriteXmlContent writes no Mode elements, the
        /// same result as an empty array.
        /// </summary>
        private WideDynamicMode[] modeField;

        /// <summary>
        /// Backing field for Level. It is written after all Mode elements and stays null if no
        /// Level element is read.
        /// </summary>
        private FloatRange levelField;

        /// <summary>
        /// Order=0 puts Mode first, matching the order in which WriteXmlContent emits the elements.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("Mode", Order=0)]
        public WideDynamicMode[] Mode {
            get {
                return this.modeField;
            }
            set {
                this.modeField = value;
            }
        }

        /// <summary>
        /// Order=1 keeps Level after the Mode elements. Reordering these attributes without also
        /// changing WriteXmlContent would make XmlSerializer and the hand-written writer produce
        /// different element orders.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public FloatRange Level {
            get {
                return this.levelField;
            }
            set {
                this.levelField = value;
            }
        }

        /// <summary>
        /// This name and the namespace below are what XmlContract reports for this type, and they
        /// must stay in step with the XmlType attribute on the class.
        /// </summary>
        protected override string XmlTypeName { get { return "WideDynamicRangeOptions20"; } }

        protected override string XmlTypeNamespace { get { return "http://www.onvif.org/ver10/schema"; } }

        /// <summary>
        /// Writes each Mode entry as its own text element, in array order, converting the enum
        /// through EnumXml.ToXml, then writes Level as an element of schema type FloatRange. For a
        /// two-entry Mode array, the output is Mode, Mode, Level.
        /// </summary>
        protected override void WriteXmlContent(IXmlWriter writer) {
            // The null check only guards the loop. Level below is written whether or not any Mode
            // was written.
            if ((this.modeField != null)) {
                for (int i = 0; (i < this.modeField.Length); i = (i + 1)) {
                    writer.WriteElementString("http://www.onvif.org/ver10/schema", "Mode", Onvif.EnumXml.ToXml(this.modeField[i]));
                }
            }
            writer.WriteElement("http://www.onvif.org/ver10/schema", "Level", this.levelField, "http://www.onvif.org/ver10/schema", "FloatRange");
        }

        /// <summary>
        /// Handles one child element per call. It matches on both local name and namespace,
        /// consumes the element and returns true. Any other element returns false and is not
        /// consumed here, including a Mode element in a different namespace.
        /// </summary>
        protected override bool ReadXmlElement(IXmlReader reader) {
            if ((reader.LocalName == "Mode") && reader.NamespaceUri == "http://www.onvif.org/ver10/schema") {
                // Each Mode element's text is parsed by EnumXml.ParseWideDynamicMode and handed to
                // reader.Append. The field is passed by reference, so the array reference itself
                // can be replaced as entries are added.
                reader.Append(ref this.modeField, Onvif.EnumXml.ParseWideDynamicMode(reader.ReadElementText()));
                return true;
            }
            if ((reader.LocalName == "Level") && reader.NamespaceUri == "http://www.onvif.org/ver10/schema") {
                // Level is read as a nested contract. The lambda supplies the empty FloatRange
                // that ReadElementObject fills, and a second Level element would overwrite the
                // first.
                this.levelField = reader.ReadElementObject(() => new Onvif.FloatRange());
                return true;
            }
            return false;
        }

        /// <summary>
        /// Called once this object's reading ends. The Mode array is passed by reference to
        /// reader.Trim, so modeField can point to a different array afterwards.
        /// </summary>
        protected override void EndXmlRead(IXmlReader reader) {
            reader.Trim(ref this.modeField);
        }
    }
    
    /// <summary>
    /// Zoom limits, carrying a single Range element of schema type Space1DDescription.
    /// </summary>
    [System.Xml.Serialization.XmlType(Namespace="http://www.onvif.org/ver10/schema")]
    public class ZoomLimits : XmlContract {

        /// <summary>
        /// Backing field for Range. It stays null if the element never appears in the input.
        /// </summary>
        private Space1DDescription rangeField;

        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public Space1DDescription Range {
            get {
                return this.rangeField;
            }
            set {
                this.rangeField = value;
            }
        }

        /// <summary>
        /// Type name and namespace reported to XmlContract. They match the XmlType attribute on the
        /// class.
        /// </summary>
        protected override string XmlTypeName { get { return "ZoomLimits"; } }

        protected override string XmlTypeNamespace { get { return "http://www.onvif.org/ver10/schema"; } }

        /// <summary>
        /// Writes the only child element. The last two arguments give the element's schema type
        /// namespace and name.
        /// </summary>
        protected override void WriteXmlContent(IXmlWriter writer) {
            writer.WriteElement("http://www.onvif.org/ver10/schema", "Range", this.rangeField, "http://www.onvif.org/ver10/schema", "Space1DDescription");
        }

        /// <summary>
        /// Accepts only Range in the ONVIF schema namespace. If Range appears twice, the later
        /// element wins because the field is simply reassigned.
        /// </summary>
        protected override bool ReadXmlElement(IXmlReader reader) {
            if ((reader.LocalName == "Range") && reader.NamespaceUri == "http://www.onvif.org/ver10/schema") {
                this.rangeField = reader.ReadElementObject(() => new Onvif.Space1DDescription());
                return true;
            }
            return false;
        }
    }


    /// <summary>
    /// Binary data carried as base64 text content, with an optional xmlmime contentType attribute.
    /// The lowercase class name is the XML type name it maps to, and it must stay that way for
    /// XmlTypeName to match.
    /// </summary>
    [System.Xml.Serialization.XmlType(Namespace="http://www.w3.org/2005/05/xmlmime")]
    public class base64Binary : XmlContract {

        /// <summary>
        /// Raw bytes. They are encoded to text on write and rebuilt from the element's text on
        /// read.
        /// </summary>
        private byte[] valueField;

        /// <summary>
        /// Media type of the data, carried as the xmlmime contentType attribute.
        /// </summary>
        private string contentTypeField;

        /// <summary>
        /// XmlText maps the byte array to the element's own text, not to a child element. For
        /// byte[] with no DataType, XmlSerializer uses base64.
        /// </summary>
        [System.Xml.Serialization.XmlTextAttribute()]
        public byte[] Value {
            get {
                return this.valueField;
            }
            set {
                this.valueField = value;
            }
        }

        /// <summary>
        /// Form=Qualified makes the attribute carry the xmlmime namespace rather than being
        /// unqualified.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute(Form=System.Xml.Schema.XmlSchemaForm.Qualified, Namespace="http://www.w3.org/2005/05/xmlmime")]
        public string contentType {
            get {
                return this.contentTypeField;
            }
            set {
                this.contentTypeField = value;
            }
        }

        protected override string XmlTypeName { get { return "base64Binary"; } }

        protected override string XmlTypeNamespace { get { return "http://www.w3.org/2005/05/xmlmime"; } }

        /// <summary>
        /// Attributes go through this hook, which is separate from the text written in
        /// WriteXmlContent. contentType is written in the xmlmime namespace.
        /// </summary>
        protected override void WriteXmlAttributes(IXmlWriter writer) {
            writer.WriteAttributeString("http://www.w3.org/2005/05/xmlmime", "contentType", this.contentTypeField);
        }

        protected override void WriteXmlContent(IXmlWriter writer) {
            // writer.ToXml turns the bytes into text, and that text becomes the element's content.
            writer.WriteText(writer.ToXml(this.valueField));
        }

        /// <summary>
        /// Claims only contentType in the xmlmime namespace. An unqualified contentType attribute
        /// has an empty namespace, does not match, and the method returns false.
        /// </summary>
        protected override bool ReadXmlAttribute(IXmlReader reader) {
            if ((reader.LocalName == "contentType") && reader.NamespaceUri == "http://www.w3.org/2005/05/xmlmime") {
                this.contentTypeField = reader.AttributeValue;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Receives the element's text and replaces valueField with whatever reader.ToByteArray
        /// returns. Earlier contents are not merged.
        /// </summary>
        protected override void ReadXmlText(IXmlReader reader, System.String text) {
            this.valueField = reader.ToByteArray((text));
        }
    }

    /// <summary>
    /// Same shape as base64Binary, but the bytes travel as hexadecimal text. Only the two text
    /// conversion calls and the DataType differ between the classes.
    /// </summary>
    [System.Xml.Serialization.XmlType(Namespace="http://www.w3.org/2005/05/xmlmime")]
    public class hexBinary : XmlContract {

        private byte[] valueField;

        private string contentTypeField;

        /// <summary>
        /// DataType=hexBinary tells XmlSerializer to use hex instead of its default base64 for this
        /// byte array. In hexBinary form each byte takes two characters, so a 3-byte value becomes
        /// 6 characters.
        /// </summary>
        [System.Xml.Serialization.XmlTextAttribute(DataType="hexBinary")]
        public byte[] Value {
            get {
                return this.valueField;
            }
            set {
                this.valueField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute(Form=System.Xml.Schema.XmlSchemaForm.Qualified, Namespace="http://www.w3.org/2005/05/xmlmime")]
        public string contentType {
            get {
                return this.contentTypeField;
            }
            set {
                this.contentTypeField = value;
            }
        }

        protected override string XmlTypeName { get { return "hexBinary"; } }

        protected override string XmlTypeNamespace { get { return "http://www.w3.org/2005/05/xmlmime"; } }

        /// <summary>
        /// Writes contentType exactly as base64Binary does, qualified by the xmlmime namespace.
        /// </summary>
        protected override void WriteXmlAttributes(IXmlWriter writer) {
            writer.WriteAttributeString("http://www.w3.org/2005/05/xmlmime", "contentType", this.contentTypeField);
        }

        protected override void WriteXmlContent(IXmlWriter writer) {
            // Bytes are converted by writer.ToHexString. The inverse on read is
            // reader.FromHexString, so the two calls must stay paired.
            writer.WriteText(writer.ToHexString(this.valueField));
        }

        /// <summary>
        /// As in base64Binary, only a namespace-qualified contentType is accepted.
        /// </summary>
        protected override bool ReadXmlAttribute(IXmlReader reader) {
            if ((reader.LocalName == "contentType") && reader.NamespaceUri == "http://www.w3.org/2005/05/xmlmime") {
                this.contentTypeField = reader.AttributeValue;
                return true;
            }
            return false;
        }

        protected override void ReadXmlText(IXmlReader reader, System.String text) {
            // Replaces valueField with the bytes decoded from the element's text.
            this.valueField = reader.FromHexString((text));
        }
    }

    /// <summary>
    /// Maps an XML type's namespace and local name to a new, empty contract object of the matching
    /// class.
    /// </summary>
    public static class XmlTypeFactory {

        /// <summary>
        /// Xml Type Factory
        /// </summary>
        /// <param name="ns">Namespace</param>
        /// <param name="name">Name</param>
        /// <returns>Xml Contract</returns>
        public static XmlContract Create(string ns, string name) {
            // Switches on the local name first and checks the namespace only afterwards. A known
            // name under the wrong namespace therefore breaks out and reaches the final return
            // null. Both comparisons are ordinal and case-sensitive. A null name matches no case,
            // and a null namespace fails every check.
            switch (name) {
            // Each case builds a fresh instance. Nothing is cached, so two calls with the same
            // arguments return different objects.
            case "AnalyticsEngine": {
                    if (ns == "http://www.onvif.org/ver10/schema") {
                        return new Onvif.AnalyticsEngine();
                    }
                    break;
                }
            case "AnalyticsEngineControl": {
                    if (ns == "http://www.onvif.org/ver10/schema") {
                        return new Onvif.AnalyticsEngineControl();
                    }
                    break;
                }
            case "AnalyticsEngineInput": {
                    if (ns == "http://www.onvif.org/ver10/schema") {
                        return new Onvif.AnalyticsEngineInput();
                    }
                    break;
                }
            case "AudioDecoderConfiguration": {
                    if (ns == "http://www.onvif.org/ver10/schema") {
                        return new Onvif.AudioDecoderConfiguration();
                    }
                    break;
                }
            case "AudioEncoder2Configuration": {
                    if (ns == "http://www.onvif.org/ver10/schema") {
                        return new Onvif.AudioEncoder2Configuration();
                    }
                    break;
                }
            case "AudioEncoderConfiguration": {
                    if (ns == "http://www.onvif.org/ver10/schema") {
                        return new Onvif.AudioEncoderConfiguration();
                    }
                    break;
                }
            case "AudioOutput": {
                    if (ns == "http://www.onvif.org/ver10/schema") {
                        return new Onvif.AudioOutput();
                    }
                    break;
                }
            case "AudioOutputConfiguration": {
                    if (ns == "http://www.onvif.org/ver10/schema") {
                        return new Onvif.AudioOutputConfiguration();
                    }
                    break;
                }
            case "AudioSource": {
                    if (ns == "http://www.onvif.org/ver10/schema") {
                        return new Onvif.AudioSource();
                    }
                    break;
                }
            case "AudioSourceConfiguration": {
                    if (ns == "http://www.onvif.org/ver10/schema") {
                        return new Onvif.AudioSourceConfiguration();
                    }
                    break;
                }
            // This fault base type is registered under the docs.oasis-open.org wsrf/bf-2
            // namespace, not the ONVIF schema namespace used by most other entries.
            case "BaseFaultType": {
                    if (ns == "http://docs.oasis-open.org/wsrf/bf-2") {
                        return new Onvif.BaseFaultType();
                    }
                    break;
                }
            case "ConfigurationEntity": {
                    if (ns == "http://www.onvif.org/ver10/schema") {
                        return new Onvif.ConfigurationEntity();
                    }
                    break;
                }
            case "DeviceEntity": {
                    if (ns == "http://www.onvif.org/ver10/schema") {
                        return new Onvif.DeviceEntity();
                    }
                    break;
                }
            case "DigitalInput": {
                    if (ns == "http://www.onvif.org/ver10/schema") {
                        return new Onvif.DigitalInput();
                    }
                    break;
                }
            case "EventFilter": {
                    if (ns == "http://www.onvif.org/ver10/schema") {
                        return new Onvif.EventFilter();
                    }
                    break;
                }
            case "ExtensibleDocumented": {
                    if (ns == "http://docs.oasis-open.org/wsn/t-1") {
                        return new Onvif.ExtensibleDocumented();
                    }
                    break;
                }
            // FilterType and the fault types registered with the wsn/b-2 namespace need that exact
            // namespace. The wsn/t-1 entries are the topic types.
            case "FilterType": {
                    if (ns == "http://docs.oasis-open.org/wsn/b-2") {
                        return new Onvif.FilterType();
                    }
                    break;
                }
            case "H264Options": {
                    if (ns == "http://www.onvif.org/ver10/schema") {
                        return new Onvif.H264Options();
                    }
                    break;
                }
            case "H264Options2": {
                    if (ns == "http://www.onvif.org/ver10/schema") {
                        return new Onvif.H264Options2();
                    }
                    break;
                }
            case "InvalidFilterFaultType": {
                    if (ns == "http://docs.oasis-open.org/wsn/b-2") {
                        return new Onvif.InvalidFilterFaultType();
                    }
                    break;
                }
            case "InvalidMessageContentExpressionFaultType": {
                    if (ns == "http://docs.oasis-open.org/wsn/b-2") {
                        return new Onvif.InvalidMessageContentExpressionFaultType();
                    }
                    break;
                }
            case "InvalidProducerPropertiesExpressionFaultType": {
                    if (ns == "http://docs.oasis-open.org/wsn/b-2") {
                        return new Onvif.InvalidProducerPropertiesExpressionFaultType();
                    }
                    break;
                }
            case "InvalidTopicExpressionFaultType": {
                    if (ns == "http://docs.oasis-open.org/wsn/b-2") {
                        return new Onvif.InvalidTopicExpressionFaultType();
                    }
                    break;
                }
            case "JpegOptions": {
                    if (ns == "http://www.onvif.org/ver10/schema") {
                        return new Onvif.JpegOptions();
                    }
                    break;
                }
            case "JpegOptions2": {
                    if (ns == "http://www.onvif.org/ver10/schema") {
                        return new Onvif.JpegOptions2();
                    }
                    break;
                }
            case "MessageDescription": {
                    if (ns == "http://www.onvif.org/ver10/schema") {
                        return new Onvif.MessageDescription();
                    }
                    break;
                }
            case "MetadataConfiguration": {
                    if (ns == "http://www.onvif.org/ver10/schema") {
                        return new Onvif.MetadataConfiguration();
                    }
                    break;
                }
            case "Mpeg4Options": {
                    if (ns == "http://www.onvif.org/ver10/schema") {
                        return new Onvif.Mpeg4Options();
                    }
                    break;
                }
            case "Mpeg4Options2": {
                    if (ns == "http://www.onvif.org/ver10/schema") {
                        return new Onvif.Mpeg4Options2();
                    }
                    break;
                }
            case "MulticastAudioDecoderConfiguration": {
                    if (ns == "http://www.onvif.org/ver10/schema") {
                        return new Onvif.MulticastAudioDecoderConfiguration();
                    }
                    break;
                }
            case "MultipleTopicsSpecifiedFaultType": {
                    if (ns == "http://docs.oasis-open.org/wsn/b-2") {
                        return new Onvif.MultipleTopicsSpecifiedFaultType();
                    }
                    break;
                }
            // The XML name NetworkInterface creates an OnvifNetworkInterface, so the class name is
            // not the lookup key. Create with the ONVIF schema namespace and
            // "OnvifNetworkInterface" returns null.
            case "NetworkInterface": {
                    if (ns == "http://www.onvif.org/ver10/schema") {
                        return new Onvif.OnvifNetworkInterface();
                    }
                    break;
                }
            case "NoCurrentMessageOnTopicFaultType": {
                    if (ns == "http://docs.oasis-open.org/wsn/b-2") {
                        return new Onvif.NoCurrentMessageOnTopicFaultType();
                    }
                    break;
                }
            case "NotifyMessageNotSupportedFaultType": {
                    if (ns == "http://docs.oasis-open.org/wsn/b-2") {
                        return new Onvif.NotifyMessageNotSupportedFaultType();
                    }
                    break;
                }
            case "OSDConfiguration": {
                    if (ns == "http://www.onvif.org/ver10/schema") {
                        return new Onvif.OSDConfiguration();
                    }
                    break;
                }
            // Likewise, the XML name Object creates an OnvifObject, and "OnvifObject" itself is
            // not recognized.
            case "Object": {
                    if (ns == "http://www.onvif.org/ver10/schema") {
                        return new Onvif.OnvifObject();
                    }
                    break;
                }
            case "ObjectId": {
                    if (ns == "http://www.onvif.org/ver10/schema") {
                        return new Onvif.ObjectId();
                    }
                    break;
                }
            case "ObjectState": {
                    if (ns == "http://www.onvif.org/ver10/schema") {
                        return new Onvif.ObjectState();
                    }
                    break;
                }
            case "PTZConfiguration": {
                    if (ns == "http://www.onvif.org/ver10/schema") {
                        return new Onvif.PTZConfiguration();
                    }
                    break;
                }
            case "PTZNode": {
                    if (ns == "http://www.onvif.org/ver10/schema") {
                        return new Onvif.PTZNode();
                    }
                    break;
                }
            case "PauseFailedFaultType": {
                    if (ns == "http://docs.oasis-open.org/wsn/b-2") {
                        return new Onvif.PauseFailedFaultType();
                    }
                    break;
                }
            case "RelayOutput": {
                    if (ns == "http://www.onvif.org/ver10/schema") {
                        return new Onvif.RelayOutput();
                    }
                    break;
                }
            // The two resource fault types use the wsrf/r-2 namespace, not wsn/b-2.
            case "ResourceUnavailableFaultType": {
                    if (ns == "http://docs.oasis-open.org/wsrf/r-2") {
                        return new Onvif.ResourceUnavailableFaultType();
                    }
                    break;
                }
            case "ResourceUnknownFaultType": {
                    if (ns == "http://docs.oasis-open.org/wsrf/r-2") {
                        return new Onvif.ResourceUnknownFaultType();
                    }
                    break;
                }
            case "ResumeFailedFaultType": {
                    if (ns == "http://docs.oasis-open.org/wsn/b-2") {
                        return new Onvif.ResumeFailedFaultType();
                    }
                    break;
                }
            case "SubscribeCreationFailedFaultType": {
                    if (ns == "http://docs.oasis-open.org/wsn/b-2") {
                        return new Onvif.SubscribeCreationFailedFaultType();
                    }
                    break;
                }
            case "TopicExpressionDialectUnknownFaultType": {
                    if (ns == "http://docs.oasis-open.org/wsn/b-2") {
                        return new Onvif.TopicExpressionDialectUnknownFaultType();
                    }
                    break;
                }
            case "TopicNamespaceType": {
                    if (ns == "http://docs.oasis-open.org/wsn/t-1") {
                        return new Onvif.TopicNamespaceType();
                    }
                    break;
                }
            case "TopicNotSupportedFaultType": {
                    if (ns == "http://docs.oasis-open.org/wsn/b-2") {
                        return new Onvif.TopicNotSupportedFaultType();
                    }
                    break;
                }
            case "TopicSetType": {
                    if (ns == "http://docs.oasis-open.org/wsn/t-1") {
                        return new Onvif.TopicSetType();
                    }
                    break;
                }
            case "TopicType": {
                    if (ns == "http://docs.oasis-open.org/wsn/t-1") {
                        return new Onvif.TopicType();
                    }
                    break;
                }
            case "UnableToCreatePullPointFaultType": {
                    if (ns == "http://docs.oasis-open.org/wsn/b-2") {
                        return new Onvif.UnableToCreatePullPointFaultType();
                    }
                    break;
                }
            case "UnableToDestroyPullPointFaultType": {
                    if (ns == "http://docs.oasis-open.org/wsn/b-2") {
                        return new Onvif.UnableToDestroyPullPointFaultType();
                    }
                    break;
                }
            case "UnableToDestroySubscriptionFaultType": {
                    if (ns == "http://docs.oasis-open.org/wsn/b-2") {
                        return new Onvif.UnableToDestroySubscriptionFaultType();
                    }
                    break;
                }
            case "UnableToGetMessagesFaultType": {
                    if (ns == "http://docs.oasis-open.org/wsn/b-2") {
                        return new Onvif.UnableToGetMessagesFaultType();
                    }
                    break;
                }
            case "UnacceptableInitialTerminationTimeFaultType": {
                    if (ns == "http://docs.oasis-open.org/wsn/b-2") {
                        return new Onvif.UnacceptableInitialTerminationTimeFaultType();
                    }
                    break;
                }
            case "UnacceptableTerminationTimeFaultType": {
                    if (ns == "http://docs.oasis-open.org/wsn/b-2") {
                        return new Onvif.UnacceptableTerminationTimeFaultType();
                    }
                    break;
                }
            case "UnrecognizedPolicyRequestFaultType": {
                    if (ns == "http://docs.oasis-open.org/wsn/b-2") {
                        return new Onvif.UnrecognizedPolicyRequestFaultType();
                    }
                    break;
                }
            case "UnsupportedPolicyRequestFaultType": {
                    if (ns == "http://docs.oasis-open.org/wsn/b-2") {
                        return new Onvif.UnsupportedPolicyRequestFaultType();
                    }
                    break;
                }
            case "VideoAnalyticsConfiguration": {
                    if (ns == "http://www.onvif.org/ver10/schema") {
                        return new Onvif.VideoAnalyticsConfiguration();
                    }
                    break;
                }
            case "VideoEncoder2Configuration": {
                    if (ns == "http://www.onvif.org/ver10/schema") {
                        return new Onvif.VideoEncoder2Configuration();
                    }
                    break;
                }
            case "VideoEncoderConfiguration": {
                    if (ns == "http://www.onvif.org/ver10/schema") {
                        return new Onvif.VideoEncoderConfiguration();
                    }
                    break;
                }
            case "VideoOutput": {
                    if (ns == "http://www.onvif.org/ver10/schema") {
                        return new Onvif.VideoOutput();
                    }
                    break;
                }
            case "VideoOutputConfiguration": {
                    if (ns == "http://www.onvif.org/ver10/schema") {
                        return new Onvif.VideoOutputConfiguration();
                    }
                    break;
                }
            case "VideoSource": {
                    if (ns == "http://www.onvif.org/ver10/schema") {
                        return new Onvif.VideoSource();
                    }
                    break;
                }
            case "VideoSourceConfiguration": {
                    if (ns == "http://www.onvif.org/ver10/schema") {
                        return new Onvif.VideoSourceConfiguration();
                    }
                    break;
                }
            }
            return null;
        }
    }

    /// <summary>
    /// Auto-focus modes; OnceAfterMove is the only member.
    /// </summary>
    [System.Xml.Serialization.XmlType(Namespace="http://www.onvif.org/ver10/schema")]
    public enum AFModes {
        
        OnceAfterMove,
    }

    /// <summary>
    /// Members such as gun_shot carry no XmlEnum attribute, so the underscored names are the XML
    /// values themselves.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public enum AudioClassType {
        
        gun_shot,
        
        scream,
        
        glass_breaking,
        
        tire_screech,
    }
    
    /// <summary>
    /// A separate audio class list with PascalCase members plus Alarm. Casting to or from
    /// AudioClassType goes by underlying number: GunShot and gun_shot are both 0, while Alarm (4)
    /// has no counterpart.
    /// </summary>
    [System.Xml.Serialization.XmlType(Namespace="http://www.onvif.org/ver10/schema")]
    public enum AudioClassification {
        
        GunShot,
        
        Scream,
        
        GlassBreaking,
        
        TireScreech,
        
        Alarm,
    }
    
    /// <summary>
    /// Underlying values run 0 to 3 in declaration order. Inserting a member in the middle would
    /// shift any value stored or compared as a number.
    /// </summary>
    [System.Xml.Serialization.XmlType(Namespace="http://www.onvif.org/ver10/schema")]
    public enum AudioEncoding {
        
        G711,
        
        G726,
        
        AAC,
        
        OPUS,
    }
    
    /// <summary>
    /// Two members are renamed on the wire because their XML forms contain a hyphen, which a C#
    /// identifier cannot hold.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public enum AudioEncodingMimeNames {
        
        PCMU,
        
        G726,
        
        [System.Xml.Serialization.XmlEnumAttribute("MP4A-LATM")]
        MP4ALATM,
        
        [System.Xml.Serialization.XmlEnumAttribute("mpeg4-generic")]
        mpeg4generic,
    }

    /// <summary>
    /// Wire values are the upper-case member names AUTO and MANUAL, matched case-sensitively.
    /// </summary>
    [System.Xml.Serialization.XmlType(Namespace="http://www.onvif.org/ver10/schema")]
    public enum AutoFocusMode {
        
        AUTO,
        
        MANUAL,
    }
    
    [System.Xml.Serialization.XmlType(Namespace="http://www.onvif.org/ver10/schema")]
    public enum BacklightCompensationMode {
        
        OFF,
        
        ON,
    }
    
    /// <summary>
    /// Declared in the humanbody analytics namespace rather than the ONVIF schema namespace that
    /// most types in this file use.
    /// </summary>
    [System.Xml.Serialization.XmlType(Namespace="http://www.onvif.org/ver20/analytics/humanbody")]
    public enum BagCategory {
        
        ShoulderBag,
        
        Backpack,
        
        ToteBag,
        
        Briefcase,
        
        Suitcase,
        
        SingleShoulderBag,
        
        Other,
    }
    
    /// <summary>
    /// Barcode symbologies. Most members map to a hyphenated XML value through XmlEnum, so Code128
    /// is written as Code-128. DataMatrix, Maxicode, Postnet, RM4SCC, PDF417 and QRCode have no
    /// attribute and use their member names unchanged.
    /// </summary>
    [System.Xml.Serialization.XmlType(Namespace="http://www.onvif.org/ver10/schema")]
    public enum BarcodeType {
        
        [System.Xml.Serialization.XmlEnumAttribute("Code-39")]
        Code39,
        
        [System.Xml.Serialization.XmlEnumAttribute("Code-49")]
        Code49,
        
        [System.Xml.Serialization.XmlEnumAttribute("Code-93")]
        Code93,
        
        [System.Xml.Serialization.XmlEnumAttribute("Code-128")]
        Code128,
        
        [System.Xml.Serialization.XmlEnumAttribute("Code-11")]
        Code11,
        
        [System.Xml.Serialization.XmlEnumAttribute("Code-25-Interleaved")]
        Code25Interleaved,
        
        [System.Xml.Serialization.XmlEnumAttribute("Code-25-NonInterleaved")]
        Code25NonInterleaved,
        
        DataMatrix,
        
        Maxicode,
        
        Postnet,
        
        RM4SCC,
        
        [System.Xml.Serialization.XmlEnumAttribute("ISBN-13")]
        ISBN13,
        
        [System.Xml.Serialization.XmlEnumAttribute("ISBN-13-Dual")]
        ISBN13Dual,
        
        [System.Xml.Serialization.XmlEnumAttribute("ISBN-10")]
        ISBN10,
        
        [System.Xml.Serialization.XmlEnumAttribute("ITF-14")]
        ITF14,
        
        [System.Xml.Serialization.XmlEnumAttribute("EAN-2")]
        EAN2,
        
        [System.Xml.Serialization.XmlEnumAttribute("EAN-8")]
        EAN8,
        
        [System.Xml.Serialization.XmlEnumAttribute("EAN-13")]
        EAN13,
        
        [System.Xml.Serialization.XmlEnumAttribute("EAN-14")]
        EAN14,
        
        [System.Xml.Serialization.XmlEnumAttribute("EAN-18")]
        EAN18,
        
        [System.Xml.Serialization.XmlEnumAttribute("EAN-99")]
        EAN99,
        
        [System.Xml.Serialization.XmlEnumAttribute("EAN-128")]
        EAN128,
        
        [System.Xml.Serialization.XmlEnumAttribute("SCC-14")]
        SCC14,
        
        [System.Xml.Serialization.XmlEnumAttribute("SSCC-18")]
        SSCC18,
        
        [System.Xml.Serialization.XmlEnumAttribute("UPC-A")]
        UPCA,
        
        [System.Xml.Serialization.XmlEnumAttribute("UPC-E")]
        UPCE,
        
        PDF417,
        
        QRCode,
    }
}
