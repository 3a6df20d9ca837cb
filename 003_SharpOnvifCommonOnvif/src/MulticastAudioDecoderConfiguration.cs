/*
 * Maps the multicast audio decoder settings of the ONVIF version 1.0 schema to and from XML, on
 * top of the fields that ConfigurationEntity already carries. Two paths share the same private
 * fields. The XmlSerializer attributes on the properties fix the element order 0 to 10. The
 * override pairs under the binary region go through the library's own IXmlWriter and IXmlReader.
 * In both paths the base class writes or reads its own attributes and content before this class
 * handles its own, and any element or attribute that no known member claims is kept in the Any and
 * AnyAttr arrays. A lazily built static member table gives getters, setters and factories for
 * every member so the library can work on the type without reflection.
 */
namespace SharpOnvifCommon.Onvif
{
    using System;
    using System.Xml.Serialization;

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public class MulticastAudioDecoderConfiguration : ConfigurationEntity
    {
        /// <summary>
        /// Order values 0 through 10 on these properties give the same element sequence that
        /// WriteXmlContent writes by hand, so both serialization paths produce elements in one
        /// order.
        /// </summary>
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
        /// Because the attribute sits on an array, XmlSerializer writes one AudioOutputToken
        /// element per item with no wrapper element, and repeated elements are collected back into
        /// the array when read.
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

        /// <summary>
        /// Holds a nested MulticastReceiverConfiguration object and not a primitive, so both paths
        /// write and read it as a child element with its own content.
        /// </summary>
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

        /// <summary>
        /// Nested SRTPPreShared object, written as a child element after MediaFormatParameters and
        /// before any unrecognized elements.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Order = 9)]
        public SRTPPreShared SRTPPreSharedParameters {
            get {
                return this.sRTPPreSharedParametersField;
            }
            set {
                this.sRTPPreSharedParametersField = value;
            }
        }

        /// <summary>
        /// Collects elements that match no named member. They are written last, after every schema
        /// element.
        /// </summary>
        [System.Xml.Serialization.XmlAnyElementAttribute(Order = 10)]
        public System.Xml.XmlElement[] Any {
            get {
                return this.anyField;
            }
            set {
                this.anyField = value;
            }
        }

        /// <summary>
        /// Collects attributes that neither this class nor ConfigurationEntity recognizes, so they
        /// are kept on a read and written back out.
        /// </summary>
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
        /// Value-type fields start as false or 0, and the array and object fields start as null.
        /// WriteXmlContent still emits Enable, Bitrate, SamplingRate, RTPPayloadType and Priority
        /// when they were never set, so an untouched instance writes false and 0 values.
        /// </summary>
        private bool enableField;

        private string[] audioOutputTokenField;

        private string encodingField;

        private int bitrateField;

        private int samplingRateField;

        private MulticastReceiverConfiguration multicastField;

        private int rTPPayloadTypeField;

        private int priorityField;

        private string mediaFormatParametersField;

        private SRTPPreShared sRTPPreSharedParametersField;

        private System.Xml.XmlElement[] anyField;

        private System.Xml.XmlAttribute[] anyAttrField;

        #region binary
        /// <summary>
        /// Type name and namespace that the library uses for this contract. They match the
        /// XmlTypeAttribute namespace on the class.
        /// </summary>
        protected override string XmlTypeName => "MulticastAudioDecoderConfiguration";
        protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

        /// <summary>
        /// Base attributes are written first, then every captured unknown attribute. The base call
        /// has to stay first so inherited attributes keep their position.
        /// </summary>
        protected override void WriteXmlAttributes(SharpOnvifCommon.Xml.IXmlWriter writer)
        {
            base.WriteXmlAttributes(writer);
            writer.WriteAnyAttributes(anyAttrField);
        }

        /// <summary>
        /// Base content is written first, then this type's elements in schema order 0 to 10.
        /// Reordering these calls would change the element order on the wire and break agreement
        /// with the Order values on the properties.
        /// </summary>
        protected override void WriteXmlContent(SharpOnvifCommon.Xml.IXmlWriter writer)
        {
            base.WriteXmlContent(writer);
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "Enable", writer.ToXml(enableField));

            // A null token array writes no AudioOutputToken elements. Otherwise each entry becomes
            // its own element in array order, so tokens "out1" and "out2" produce two sibling
            // elements in that order.
            if (audioOutputTokenField != null)
            {
                for (var i = 0; i < audioOutputTokenField.Length; i++)
                {
                    writer.WriteElementString("http://www.onvif.org/ver10/schema", "AudioOutputToken", audioOutputTokenField[i]);
                }
            }

            // Encoding and MediaFormatParameters are passed straight through even when null. What
            // the writer does with a null value is left to IXmlWriter.WriteElementString.
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "Encoding", encodingField);
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "Bitrate", writer.ToXml(bitrateField));
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "SamplingRate", writer.ToXml(samplingRateField));
            // The last two arguments give the schema type name of the nested object, alongside the
            // element name and namespace that come first.
            writer.WriteElement("http://www.onvif.org/ver10/schema", "Multicast", multicastField, "http://www.onvif.org/ver10/schema", "MulticastReceiverConfiguration");
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "RTPPayloadType", writer.ToXml(rTPPayloadTypeField));
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "Priority", writer.ToXml(priorityField));
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "MediaFormatParameters", mediaFormatParametersField);
            writer.WriteElement("http://www.onvif.org/ver10/schema", "SRTPPreSharedParameters", sRTPPreSharedParametersField, "http://www.onvif.org/ver10/schema", "SRTPPreShared");
            // Unknown elements captured during a read go after all named elements, which matches
            // their Order of 10.
            writer.WriteAny(anyField);
         }

        /// <summary>
        /// ConfigurationEntity gets the first chance at each attribute. Any attribute it does not
        /// claim is appended to anyAttrField. The method always returns true, so every attribute is
        /// treated as consumed here.
        /// </summary>
        protected override bool ReadXmlAttribute(SharpOnvifCommon.Xml.IXmlReader reader)
        {
            if (base.ReadXmlAttribute(reader)) return true;
            // Append takes the array by ref, so it can replace the array instance. A reference to
            // AnyAttr taken before a read may not show the attributes added during that read.
            reader.Append(ref anyAttrField, reader.ReadAnyAttribute());
            return true;
        }

        /// <summary>
        /// Elements are matched by local name and namespace, not by position, so their order in the
        /// input is not enforced on read. For a single-valued member a repeated element overwrites
        /// the earlier value: Bitrate 64 followed by Bitrate 128 leaves bitrateField at 128.
        /// </summary>
        protected override bool ReadXmlElement(SharpOnvifCommon.Xml.IXmlReader reader)
        {
            switch (reader.LocalName)
            {
                // The when guard is needed because a matching local name from another namespace
                // must not fill this field. Such an element drops to the default branch instead.
                case "Enable" when reader.NamespaceUri == "http://www.onvif.org/ver10/schema":
                {
                    // Text is turned into a value by the reader's own ToBoolean, and the numeric
                    // fields below use ToInt32 in the same way. Handling of text that does not
                    // parse is left to those reader methods.
                    enableField = reader.ToBoolean(reader.ReadElementText());
                    break;
                }
                case "AudioOutputToken" when reader.NamespaceUri == "http://www.onvif.org/ver10/schema":
                {
                    // Unlike the single-valued cases, each AudioOutputToken element adds one
                    // entry, so repeated elements build up the array in document order.
                    reader.Append(ref audioOutputTokenField, reader.ReadElementText());
                    break;
                }
                case "Encoding" when reader.NamespaceUri == "http://www.onvif.org/ver10/schema":
                {    
                    encodingField = reader.ReadElementText();
                    break;
                }
                case "Bitrate" when reader.NamespaceUri == "http://www.onvif.org/ver10/schema":
                {
                    bitrateField = reader.ToInt32(reader.ReadElementText());
                    break;
                }
                case "SamplingRate" when reader.NamespaceUri == "http://www.onvif.org/ver10/schema":
                {
                    samplingRateField = reader.ToInt32(reader.ReadElementText());
                    break;
                }
                case "Multicast" when reader.NamespaceUri == "http://www.onvif.org/ver10/schema":
                {
                    // The factory lambda gives the reader a new instance to fill from the
                    // element's content. That new object replaces any earlier Multicast value.
                    multicastField = reader.ReadElementObject(() => new MulticastReceiverConfiguration());
                    break;
                }
                case "RTPPayloadType" when reader.NamespaceUri == "http://www.onvif.org/ver10/schema":
                {
                    rTPPayloadTypeField = reader.ToInt32(reader.ReadElementText());
                    break;
                }
               case "Priority" when reader.NamespaceUri == "http://www.onvif.org/ver10/schema":
                {
                    priorityField = reader.ToInt32(reader.ReadElementText());
                    break;
                }
                case "MediaFormatParameters" when reader.NamespaceUri == "http://www.onvif.org/ver10/schema":
                {
                    mediaFormatParametersField = reader.ReadElementText();
                    break;
                }
                case "SRTPPreSharedParameters" when reader.NamespaceUri == "http://www.onvif.org/ver10/schema":
                {
                    sRTPPreSharedParametersField = reader.ReadElementObject(() => new SRTPPreShared());
                    break;
                }
                // Unmatched elements go to ConfigurationEntity first so that inherited members are
                // filled. Only elements the base also rejects are kept in anyField, and the method
                // returns true either way.
                default: {
                    if (base.ReadXmlElement(reader)) return true;
                    reader.Append(ref anyField, reader.ReadAnyElement());
                    break;
                }
            }
            return true;
        }

        /// <summary>
        /// Runs after all attributes and elements of this object have been read. The base hook runs
        /// first. Then the three arrays grown by Append are each passed to Trim by ref, so they may
        /// be replaced with new instances.
        /// </summary>
        protected override void EndXmlRead(SharpOnvifCommon.Xml.IXmlReader reader) {
            base.EndXmlRead(reader);
            reader.Trim(ref audioOutputTokenField);
            reader.Trim(ref anyField);
            reader.Trim(ref anyAttrField);
        }


        /// <summary>
        /// Cached member table, shared by every instance and filled on first use by GetXmlMembers.
        /// </summary>
        private static SharpOnvifCommon.Xml.XmlMember[] s_xmlMembers;

        /// <summary>
        /// Reading the field first returns an existing table without calling LazyInitializer.
        /// LazyInitializer.EnsureInitialized with a factory may run BuildXmlMembers more than once
        /// under a race, but only one resulting array is stored and every caller gets that same
        /// array.
        /// </summary>
        public static System.Collections.Generic.IReadOnlyList<SharpOnvifCommon.Xml.XmlMember> GetXmlMembers() {
            return s_xmlMembers
                ?? System.Threading.LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);
        }

        /// <summary>
        /// The instance property hands back the same static table, so all instances share one
        /// member list.
        /// </summary>
        public override System.Collections.Generic.IReadOnlyList<SharpOnvifCommon.Xml.XmlMember> XmlMembers => GetXmlMembers();

        /// <summary>
        /// Returns a new instance with default values on every call. The library can use it to
        /// create objects without knowing the concrete type.
        /// </summary>
        public override SharpOnvifCommon.Xml.XmlContract CreateXmlInstance() => new MulticastAudioDecoderConfiguration();

        /// <summary>
        /// One XmlMember entry is created for each property. The element entries carry the same
        /// order numbers 0 to 10 as the XmlElementAttribute Order values. AnyAttr is marked as an
        /// AnyAttribute kind with order 0, because attributes are not ordered among elements. The
        /// lambdas cast the object to this type to get and set each property. The array entries
        /// also supply factories that build an empty array and an array of a given length n.
        /// </summary>
        private static SharpOnvifCommon.Xml.XmlMember[] BuildXmlMembers() {
            var defs = new SharpOnvifCommon.Xml.XmlMember[] {
                new SharpOnvifCommon.Xml.XmlMember(
                    nameof(Enable),
                    SharpOnvifCommon.Xml.XmlMemberKind.Element,
                    typeof(bool),
                    typeof(bool),
                    SharpOnvifCommon.Xml.XmlValueKind.Primitive,
                    false,
                    nameof(Enable),
                    "http://www.onvif.org/ver10/schema",
                    0,
                    false,
                    o => ((MulticastAudioDecoderConfiguration)o).Enable,
                    (o, v) => ((MulticastAudioDecoderConfiguration)o).Enable = (bool)v,
                    null,
                    null,
                    () => false,
                    () => false,
                    null,
                    null,
                    null,
                    null),
                new SharpOnvifCommon.Xml.XmlMember(
                    "AudioOutputToken",
                    SharpOnvifCommon.Xml.XmlMemberKind.Element,
                    typeof(string[]),
                    typeof(string),
                    SharpOnvifCommon.Xml.XmlValueKind.Primitive,
                    true,
                    "AudioOutputToken",
                    "http://www.onvif.org/ver10/schema",
                    1,
                    true,
                    o => ((MulticastAudioDecoderConfiguration)o).AudioOutputToken,
                    (o, v) => ((MulticastAudioDecoderConfiguration)o).AudioOutputToken = (string[])v,
                    null,
                    null,
                    () => new string[0],
                    null,
                    n => new string[n],
                    null,
                    null,
                    null),
                new SharpOnvifCommon.Xml.XmlMember(
                    nameof(Encoding),
                    SharpOnvifCommon.Xml.XmlMemberKind.Element,
                    typeof(string),
                    typeof(string),
                    SharpOnvifCommon.Xml.XmlValueKind.Primitive,
                    false,
                    nameof(Encoding),
                    "http://www.onvif.org/ver10/schema",
                    2,
                    false,
                    o => ((MulticastAudioDecoderConfiguration)o).Encoding,
                    (o, v) => ((MulticastAudioDecoderConfiguration)o).Encoding = (string)v,
                    null,
                    null,
                    null,
                    null,
                    null,
                    null,
                    null,
                    null),
                new SharpOnvifCommon.Xml.XmlMember(
                    nameof(Bitrate),
                    SharpOnvifCommon.Xml.XmlMemberKind.Element,
                    typeof(int),
                    typeof(int),
                    SharpOnvifCommon.Xml.XmlValueKind.Primitive,
                    false,
                    nameof(Bitrate),
                    "http://www.onvif.org/ver10/schema",
                    3,
                    false,
                    o => ((MulticastAudioDecoderConfiguration)o).Bitrate,
                    (o, v) => ((MulticastAudioDecoderConfiguration)o).Bitrate = (int)v,
                    null,
                    null,
                    () => 0,
                    () => 0,
                    null,
                    null,
                    null,
                    null),
                new SharpOnvifCommon.Xml.XmlMember(
                    nameof(SamplingRate),
                    SharpOnvifCommon.Xml.XmlMemberKind.Element,
                    typeof(int),
                    typeof(int),
                    SharpOnvifCommon.Xml.XmlValueKind.Primitive,
                    false,
                    nameof(SamplingRate),
                    "http://www.onvif.org/ver10/schema",
                    4,
                    false,
                    o => ((MulticastAudioDecoderConfiguration)o).SamplingRate,
                    (o, v) => ((MulticastAudioDecoderConfiguration)o).SamplingRate = (int)v,
                    null,
                    null,
                    () => 0,
                    () => 0,
                    null,
                    null,
                    null,
                    null),
                new SharpOnvifCommon.Xml.XmlMember(
                    nameof(Multicast),
                    SharpOnvifCommon.Xml.XmlMemberKind.Element,
                    typeof(MulticastReceiverConfiguration),
                    typeof(MulticastReceiverConfiguration),
                    SharpOnvifCommon.Xml.XmlValueKind.Contract,
                    false,
                    nameof(Multicast),
                    "http://www.onvif.org/ver10/schema",
                    5,
                    false,
                    o => ((MulticastAudioDecoderConfiguration)o).Multicast,
                    (o, v) => ((MulticastAudioDecoderConfiguration)o).Multicast = (MulticastReceiverConfiguration)v,
                    null,
                    null,
                    () => new MulticastReceiverConfiguration(),
                    () => new MulticastReceiverConfiguration(),
                    null,
                    null,
                    null,
                    null),
                new SharpOnvifCommon.Xml.XmlMember(
                    nameof(RTPPayloadType),
                    SharpOnvifCommon.Xml.XmlMemberKind.Element,
                    typeof(int),
                    typeof(int),
                    SharpOnvifCommon.Xml.XmlValueKind.Primitive,
                    false,
                    nameof(RTPPayloadType),
                    "http://www.onvif.org/ver10/schema",
                    6,
                    false,
                    o => ((MulticastAudioDecoderConfiguration)o).RTPPayloadType,
                    (o, v) => ((MulticastAudioDecoderConfiguration)o).RTPPayloadType = (int)v,
                    null,
                    null,
                    () => 0,
                    () => 0,
                    null,
                    null,
                    null,
                    null),
                new SharpOnvifCommon.Xml.XmlMember(
                    nameof(Priority),
                    SharpOnvifCommon.Xml.XmlMemberKind.Element,
                    typeof(int),
                    typeof(int),
                    SharpOnvifCommon.Xml.XmlValueKind.Primitive,
                    false,
                    nameof(Priority),
                    "http://www.onvif.org/ver10/schema",
                    7,
                    false,
                    o => ((MulticastAudioDecoderConfiguration)o).Priority,
                    (o, v) => ((MulticastAudioDecoderConfiguration)o).Priority = (int)v,
                    null,
                    null,
                    () => 0,
                    () => 0,
                    null,
                    null,
                    null,
                    null),
                new SharpOnvifCommon.Xml.XmlMember(
                    nameof(MediaFormatParameters),
                    SharpOnvifCommon.Xml.XmlMemberKind.Element,
                    typeof(string),
                    typeof(string),
                    SharpOnvifCommon.Xml.XmlValueKind.Primitive,
                    false,
                    nameof(MediaFormatParameters),
                    "http://www.onvif.org/ver10/schema",
                    8,
                    true,
                    o => ((MulticastAudioDecoderConfiguration)o).MediaFormatParameters,
                    (o, v) => ((MulticastAudioDecoderConfiguration)o).MediaFormatParameters = (string)v,
                    null,
                    null,
                    null,
                    null,
                    null,
                    null,
                    null,
                    null),
                new SharpOnvifCommon.Xml.XmlMember(
                    nameof(SRTPPreSharedParameters),
                    SharpOnvifCommon.Xml.XmlMemberKind.Element,
                    typeof(SRTPPreShared),
                    typeof(SRTPPreShared),
                    SharpOnvifCommon.Xml.XmlValueKind.Contract,
                    false,
                    nameof(SRTPPreSharedParameters),
                    "http://www.onvif.org/ver10/schema",
                    9,
                    true,
                    o => ((MulticastAudioDecoderConfiguration)o).SRTPPreSharedParameters,
                    (o, v) => ((MulticastAudioDecoderConfiguration)o).SRTPPreSharedParameters = (SRTPPreShared)v,
                    null,
                    null,
                    () => new SRTPPreShared(),
                    () => new SRTPPreShared(),
                    null,
                    null,
                    null,
                    null),
                new SharpOnvifCommon.Xml.XmlMember(
                    "Any",
                    SharpOnvifCommon.Xml.XmlMemberKind.AnyElement,
                    typeof(System.Xml.XmlElement[]),
                    typeof(System.Xml.XmlElement),
                    SharpOnvifCommon.Xml.XmlValueKind.XmlElement,
                    true,
                    "",
                    null,
                    10,
                    false,
                    o => ((MulticastAudioDecoderConfiguration)o).Any,
                    (o, v) => ((MulticastAudioDecoderConfiguration)o).Any = (System.Xml.XmlElement[])v,
                    null,
                    null,
                    () => new System.Xml.XmlElement[0],
                    null,
                    n => new System.Xml.XmlElement[n],
                    null,
                    null,
                    null),
                new SharpOnvifCommon.Xml.XmlMember(
                    "AnyAttr",
                    SharpOnvifCommon.Xml.XmlMemberKind.AnyAttribute,
                    typeof(System.Xml.XmlAttribute[]),
                    typeof(System.Xml.XmlAttribute),
                    SharpOnvifCommon.Xml.XmlValueKind.XmlAttribute,
                    true,
                    "",
                    null,
                    0,
                    true,
                    o => ((MulticastAudioDecoderConfiguration)o).AnyAttr,
                    (o, v) => ((MulticastAudioDecoderConfiguration)o).AnyAttr = (System.Xml.XmlAttribute[])v,
                    null,
                    null,
                    () => new System.Xml.XmlAttribute[0],
                    null,
                    n => new System.Xml.XmlAttribute[n],
                    null,
                    null,
                    null),
            };
            // The base type's member table is passed first and this type's definitions second.
            // Changing ConfigurationEntity's members therefore also changes the list that this
            // type reports.
            return SharpOnvifCommon.Xml.XmlMember.Combine(ConfigurationEntity.GetXmlMembers(), defs);
        }
        #endregion
    }
}
