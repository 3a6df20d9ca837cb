/*
 * Maps the ReceiverCapabilities type of the ONVIF schema namespace to and from XML through the
 * XmlContract base. It carries one address string, three bool flags and two int counts, each
 * written as a child element in a fixed order, with extra elements and attributes preserved in Any
 * and AnyAttr. On read, a child element is matched by local name and schema namespace; its text is
 * converted by the reader's ToBoolean or ToInt32 helpers, and anything unmatched goes to Any.
 * Because the flags and counts are value types, an element that is absent from the input leaves
 * its field at false or 0. A lazily built static XmlMember table mirrors the same members, order
 * and defaults for metadata-driven use.
 */
namespace SharpOnvifCommon.Onvif
{
    [System.Xml.Serialization.XmlType(Namespace="http://www.onvif.org/ver10/schema")]
    public class ReceiverCapabilities : SharpOnvifCommon.Xml.XmlContract
    {
        /// <summary>
        /// The anyURI data type applies only to the attribute; the value is stored as a plain
        /// string, and ReadXmlElement takes it as raw text without checking that it is a URI.
        /// </summary>
        private string xAddrField;
        
        /// <summary>
        /// This and the next two flags start at false, and they stay false unless a matching
        /// element is read, so a missing element cannot be told apart from an explicit false.
        /// </summary>
        private bool rTP_MulticastField;
        
        private bool rTP_TCPField;
        
        private bool rTP_RTSP_TCPField;
        
        /// <summary>
        /// This and the next count start at 0 and hold whatever ToInt32 returns for the element
        /// text; the code sets no range on them.
        /// </summary>
        private int supportedReceiversField;
        
        private int maximumRTSPURILengthField;
        
        /// <summary>
        /// Receives every child element ReadXmlElement does not claim, in document order, through
        /// reader.Append.
        /// </summary>
        private System.Xml.XmlElement[] anyField;
        
        /// <summary>
        /// Receives each attribute handed to ReadXmlAttribute; no named attributes are declared.
        /// </summary>
        private System.Xml.XmlAttribute[] anyAttrField;
        
        /// <summary>
        /// Shared by all instances, and filled once, on first use, by GetXmlMembers.
        /// </summary>
        private static SharpOnvifCommon.Xml.XmlMember[] s_xmlMembers;
        
        /// <summary>
        /// Order 0 to 5 on the named elements and 6 on Any fix the element sequence, which
        /// WriteXmlContent and BuildXmlMembers repeat.
        /// </summary>
        [System.Xml.Serialization.XmlElement(Order=0, DataType="anyURI")]
        public string XAddr
        {
            get
            {
                return this.xAddrField;
            }
            set
            {
                this.xAddrField = value;
            }
        }

        [System.Xml.Serialization.XmlElement(Order=1)]
        public bool RTP_Multicast
        {
            get
            {
                return this.rTP_MulticastField;
            }
            set
            {
                this.rTP_MulticastField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElement(Order=2)]
        public bool RTP_TCP
        {
            get
            {
                return this.rTP_TCPField;
            }
            set
            {
                this.rTP_TCPField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElement(Order=3)]
        public bool RTP_RTSP_TCP
        {
            get
            {
                return this.rTP_RTSP_TCPField;
            }
            set
            {
                this.rTP_RTSP_TCPField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElement(Order=4)]
        public int SupportedReceivers
        {
            get
            {
                return this.supportedReceiversField;
            }
            set
            {
                this.supportedReceiversField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElement(Order=5)]
        public int MaximumRTSPURILength
        {
            get
            {
                return this.maximumRTSPURILengthField;
            }
            set
            {
                this.maximumRTSPURILengthField = value;
            }
        }
        
        /// <summary>
        /// Order 6 places extension elements after all six named elements.
        /// </summary>
        [System.Xml.Serialization.XmlAnyElement(Order=6)]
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
        
        [System.Xml.Serialization.XmlAnyAttribute()]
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

        protected override string XmlTypeName
        {
            get
            {
                return "ReceiverCapabilities";
            }
        }
        
        protected override string XmlTypeNamespace
        {
            get
            {
                return "http://www.onvif.org/ver10/schema";
            }
        }

        /// <summary>
        /// Attributes are written before content, which lets them attach to the element's start
        /// tag.
        /// </summary>
        protected override void WriteXmlAttributes(SharpOnvifCommon.Xml.IXmlWriter writer)
        {
            writer.WriteAnyAttributes(this.anyAttrField);
        }

        /// <summary>
        /// All six named elements are written every time: the bools and ints have no null state, so
        /// a false or 0 is emitted as an element rather than omitted.
        /// </summary>
        protected override void WriteXmlContent(SharpOnvifCommon.Xml.IXmlWriter writer)
        {
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "XAddr", this.xAddrField);
            // writer.ToXml turns the bool into its XML text before it is written as element
            // content; the int elements below go through the matching overload.
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "RTP_Multicast", writer.ToXml(this.rTP_MulticastField));
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "RTP_TCP", writer.ToXml(this.rTP_TCPField));
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "RTP_RTSP_TCP", writer.ToXml(this.rTP_RTSP_TCPField));
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "SupportedReceivers", writer.ToXml(this.supportedReceiversField));
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "MaximumRTSPURILength", writer.ToXml(this.maximumRTSPURILengthField));
            writer.WriteAny(this.anyField);
        }

        protected override bool ReadXmlAttribute(SharpOnvifCommon.Xml.IXmlReader reader)
        {
            // Always returns true, so every attribute passed in ends up in AnyAttr.
            reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
            return true;
        }

        protected override bool ReadXmlElement(SharpOnvifCommon.Xml.IXmlReader reader)
        {
            // Each case applies only in the schema namespace, and a mismatch breaks to the Any
            // fallback; for example, an RTP_TCP element in a foreign namespace is kept in Any and
            // rTP_TCPField keeps its earlier value.
            switch (reader.LocalName)
            {
                case "XAddr":
                    if (reader.NamespaceUri != "http://www.onvif.org/ver10/schema") break;
                    this.xAddrField = reader.ReadElementText();
                    return true;
                case "RTP_Multicast":
                    if (reader.NamespaceUri != "http://www.onvif.org/ver10/schema") break;
                    // The text is read first and then converted; parsing is left to
                    // reader.ToBoolean, and the three flag cases share the same pattern.
                    this.rTP_MulticastField = reader.ToBoolean(reader.ReadElementText());
                    return true;
                case "RTP_TCP":
                    if (reader.NamespaceUri != "http://www.onvif.org/ver10/schema") break;
                    this.rTP_TCPField = reader.ToBoolean(reader.ReadElementText());
                    return true;
                case "RTP_RTSP_TCP":
                    if (reader.NamespaceUri != "http://www.onvif.org/ver10/schema") break;
                    this.rTP_RTSP_TCPField = reader.ToBoolean(reader.ReadElementText());
                    return true;
                case "SupportedReceivers":
                    if (reader.NamespaceUri != "http://www.onvif.org/ver10/schema") break;
                    // For example, an element whose text is 4 is read as the string "4", which
                    // ToInt32 turns into 4 in supportedReceiversField.
                    this.supportedReceiversField = reader.ToInt32(reader.ReadElementText());
                    return true;
                case "MaximumRTSPURILength":
                    if (reader.NamespaceUri != "http://www.onvif.org/ver10/schema") break;
                    this.maximumRTSPURILengthField = reader.ToInt32(reader.ReadElementText());
                    return true;
            }
            // Reached for unknown names and for known names in a foreign namespace; it returns
            // true, so no child element is left unconsumed.
            reader.Append(ref this.anyField, reader.ReadAnyElement());
            return true;
        }

        /// <summary>
        /// Runs once after all content has been read, and only touches the two extension arrays
        /// that Append built up.
        /// </summary>
        protected override void EndXmlRead(SharpOnvifCommon.Xml.IXmlReader reader)
        {
            reader.Trim(ref this.anyField);
            reader.Trim(ref this.anyAttrField);
        }

        /// <summary>
        /// LazyInitializer may run BuildXmlMembers more than once under a race, but only one array
        /// is kept and every caller sees that one.
        /// </summary>
        public static global::System.Collections.Generic.IReadOnlyList<global::SharpOnvifCommon.Xml.XmlMember> GetXmlMembers()
        {
            return global::System.Threading.LazyInitializer.EnsureInitialized(
                ref s_xmlMembers,
                BuildXmlMembers);
        }

        /// <summary>
        /// Each instance returns the shared static table, so the metadata is the same for every
        /// object of this type.
        /// </summary>
        public override global::System.Collections.Generic.IReadOnlyList<global::SharpOnvifCommon.Xml.XmlMember> XmlMembers => GetXmlMembers();

        /// <summary>
        /// Gives metadata-driven code an empty ReceiverCapabilities; its flags start at false and
        /// its counts at 0.
        /// </summary>
        public override global::SharpOnvifCommon.Xml.XmlContract CreateXmlInstance()
        {
            return new ReceiverCapabilities();
        }

        /// <summary>
        /// The collection expression builds the array that s_xmlMembers caches; the lambdas are
        /// static, so the table captures no instance state and can be shared.
        /// </summary>
        private static SharpOnvifCommon.Xml.XmlMember[] BuildXmlMembers()
        {
            return
            [
                new global::SharpOnvifCommon.Xml.XmlMember(
                    "XAddr",
                    global::SharpOnvifCommon.Xml.XmlMemberKind.Element,
                    runtimeType: typeof(string),
                    declaredType: typeof(string),
                    valueKind: global::SharpOnvifCommon.Xml.XmlValueKind.Primitive,
                    isByteArray: false,
                    elementName: "XAddr",
                    elementNamespace: "http://www.onvif.org/ver10/schema",
                    order: 0,
                    isAttribute: false,
                    read: static o => ((ReceiverCapabilities)o).XAddr,
                    write: static (o, v) => ((ReceiverCapabilities)o).XAddr = (string)v),
                new global::SharpOnvifCommon.Xml.XmlMember(
                    "RTP_Multicast",
                    global::SharpOnvifCommon.Xml.XmlMemberKind.Element,
                    runtimeType: typeof(bool),
                    declaredType: typeof(bool),
                    valueKind: global::SharpOnvifCommon.Xml.XmlValueKind.Primitive,
                    isByteArray: false,
                    elementName: "RTP_Multicast",
                    elementNamespace: "http://www.onvif.org/ver10/schema",
                    order: 1,
                    isAttribute: false,
                    read: static o => ((ReceiverCapabilities)o).RTP_Multicast,
                    write: static (o, v) => ((ReceiverCapabilities)o).RTP_Multicast = (bool)v,
                    null,
                    null,
                    static () => false,
                    static () => false,
                    null,
                    null,
                    null,
                    null),
                new global::SharpOnvifCommon.Xml.XmlMember(
                    "RTP_TCP",
                    global::SharpOnvifCommon.Xml.XmlMemberKind.Element,
                    runtimeType: typeof(bool),
                    declaredType: typeof(bool),
                    valueKind: global::SharpOnvifCommon.Xml.XmlValueKind.Primitive,
                    isByteArray: false,
                    elementName: "RTP_TCP",
                    elementNamespace: "http://www.onvif.org/ver10/schema",
                    order: 2,
                    isAttribute: false,
                    read: static o => ((ReceiverCapabilities)o).RTP_TCP,
                    write: static (o, v) => ((ReceiverCapabilities)o).RTP_TCP = (bool)v,
                    null,
                    null,
                    static () => false,
                    static () => false,
                    null,
                    null,
                    null,
                    null),
                new global::SharpOnvifCommon.Xml.XmlMember(
                    "RTP_RTSP_TCP",
                    global::SharpOnvifCommon.Xml.XmlMemberKind.Element,
                    runtimeType: typeof(bool),
                    declaredType: typeof(bool),
                    valueKind: global::SharpOnvifCommon.Xml.XmlValueKind.Primitive,
                    isByteArray: false,
                    elementName: "RTP_RTSP_TCP",
                    elementNamespace: "http://www.onvif.org/ver10/schema",
                    order: 3,
                    isAttribute: false,
                    read: static o => ((ReceiverCapabilities)o).RTP_RTSP_TCP,
                    write: static (o, v) => ((ReceiverCapabilities)o).RTP_RTSP_TCP = (bool)v,
                    null,
                    null,
                    static () => false,
                    static () => false,
                    null,
                    null,
                    null,
                    null),
                new global::SharpOnvifCommon.Xml.XmlMember(
                    "SupportedReceivers",
                    global::SharpOnvifCommon.Xml.XmlMemberKind.Element,
                    runtimeType: typeof(int),
                    declaredType: typeof(int),
                    valueKind: global::SharpOnvifCommon.Xml.XmlValueKind.Primitive,
                    isByteArray: false,
                    elementName: "SupportedReceivers",
                    elementNamespace: "http://www.onvif.org/ver10/schema",
                    order: 4,
                    isAttribute: false,
                    read: static o => ((ReceiverCapabilities)o).SupportedReceivers,
                    write: static (o, v) => ((ReceiverCapabilities)o).SupportedReceivers = (int)v,
                    null,
                    null,
                    static () => 0,
                    static () => 0,
                    null,
                    null,
                    null,
                    null),
                new global::SharpOnvifCommon.Xml.XmlMember(
                    "MaximumRTSPURILength",
                    global::SharpOnvifCommon.Xml.XmlMemberKind.Element,
                    runtimeType: typeof(int),
                    declaredType: typeof(int),
                    valueKind: global::SharpOnvifCommon.Xml.XmlValueKind.Primitive,
                    isByteArray: false,
                    elementName: "MaximumRTSPURILength",
                    elementNamespace: "http://www.onvif.org/ver10/schema",
                    order: 5,
                    isAttribute: false,
                    read: static o => ((ReceiverCapabilities)o).MaximumRTSPURILength,
                    write: static (o, v) => ((ReceiverCapabilities)o).MaximumRTSPURILength = (int)v,
                    null,
                    null,
                    static () => 0,
                    static () => 0,
                    null,
                    null,
                    null,
                    null),
                new global::SharpOnvifCommon.Xml.XmlMember(
                    "Any",
                    global::SharpOnvifCommon.Xml.XmlMemberKind.AnyElement,
                    runtimeType: typeof(System.Xml.XmlElement[]),
                    declaredType: typeof(System.Xml.XmlElement),
                    valueKind: global::SharpOnvifCommon.Xml.XmlValueKind.XmlElement,
                    isByteArray: true,
                    elementName: "",
                    elementNamespace: null,
                    order: 6,
                    isAttribute: false,
                    read: static o => ((ReceiverCapabilities)o).Any,
                    write: static (o, v) => ((ReceiverCapabilities)o).Any = (System.Xml.XmlElement[])v,
                    null,
                    null,
                    static () => new System.Xml.XmlElement[0],
                    null,
                    static n => new System.Xml.XmlElement[n],
                    null,
                    null,
                    null),
                new global::SharpOnvifCommon.Xml.XmlMember(
                    "AnyAttr",
                    global::SharpOnvifCommon.Xml.XmlMemberKind.AnyAttribute,
                    runtimeType: typeof(System.Xml.XmlAttribute[]),
                    declaredType: typeof(System.Xml.XmlAttribute),
                    valueKind: global::SharpOnvifCommon.Xml.XmlValueKind.XmlAttribute,
                    isByteArray: true,
                    elementName: "",
                    elementNamespace: null,
                    order: 0,
                    isAttribute: true,
                    read: static o => ((ReceiverCapabilities)o).AnyAttr,
                    write: static (o, v) => ((ReceiverCapabilities)o).AnyAttr = (System.Xml.XmlAttribute[])v,
                    null,
                    null,
                    static () => new System.Xml.XmlAttribute[0],
                    null,
                    static n => new System.Xml.XmlAttribute[n],
                    null,
                    null,
                    null)
            ];
        }
    }
}
