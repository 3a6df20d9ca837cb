/*
 * Holds the capabilities of a recording service: its address, four support flags, a maximum string
 * length, and extension elements and attributes, with conversion to and from XML in the ONVIF
 * schema namespace. Writing emits the extension attributes first, then the six known elements in
 * Order 0 to 5, and the extension elements last. Reading passes each attribute and child element
 * to the overrides, which fill the matching field when both name and namespace fit and otherwise
 * append the item to an extension array; EndXmlRead then trims those arrays. A lazily built static
 * table describes the same eight members with getters, setters and default factories.
 */
namespace SharpOnvifCommon.Onvif
{
    #pragma warning disable

    using System.Xml;

    using System.Xml.Serialization;
    using SharpOnvifCommon.Xml;

    /// <summary>
    ///The capabilities of the recording service.
    /// </summary>
    [XmlTypeAttribute(Namespace = "http://www.onvif.org/ver10/schema")]
    public class RecordingCapabilities : XmlContract
    {
        /// <summary>
        ///URI of the recording service.
        /// </summary>
        private string xAddrField;
        
        /// <summary>
        ///Indicates support for receiver based sources.
        /// </summary>
        private bool receiverSourceField;
        
        /// <summary>
        ///Indicates support for media profile based sources.
        /// </summary>
        private bool mediaProfileSourceField;
        
        /// <summary>
        ///Indicates support for creation and deletion of recordings.
        /// </summary>
        private bool dynamicRecordingsField;
        
        /// <summary>
        ///Indicates support for creation and deletion of tracks.
        /// </summary>
        private bool dynamicTracksField;
        
        /// <summary>
        ///Maximum supported string length.
        /// </summary>
        private int maxStringLengthField;
        
        /// <summary>
        ///Extension point for additional recording service capabilities.
        /// </summary>
        private System.Xml.XmlElement[] anyField;
        
        /// <summary>
        ///Extension attribute.
        /// </summary>
        private System.Xml.XmlAttribute[] anyAttrField;
        

        /// <summary>
        ///URI of the recording service.
        /// </summary>
        [XmlElement(Order=0, DataType="anyURI")]
        ///<exclude />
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
        
        /// <summary>
        ///Indicates support for receiver based sources.
        /// </summary>
        [XmlElement(Order=1)]
        ///<exclude />
        public bool ReceiverSource
        {
            get
            {
                return this.receiverSourceField;
            }
            set
            {
                this.receiverSourceField = value;
            }
        }
        
        /// <summary>
        ///Indicates support for media profile based sources.
        /// </summary>
        [XmlElement(Order=2)]
        ///<exclude />
        public bool MediaProfileSource
        {
            get
            {
                return this.mediaProfileSourceField;
            }
            set
            {
                this.mediaProfileSourceField = value;
            }
        }
        
        /// <summary>
        ///Indicates support for creation and deletion of recordings.
        /// </summary>
        [XmlElement(Order=3)]
        ///<exclude />
        public bool DynamicRecordings
        {
            get
            {
                return this.dynamicRecordingsField;
            }
            set
            {
                this.dynamicRecordingsField = value;
            }
        }
        
        /// <summary>
        ///Indicates support for creation and deletion of tracks.
        /// </summary>
        [XmlElement(Order=4)]
        ///<exclude />
        public bool DynamicTracks
        {
            get
            {
                return this.dynamicTracksField;
            }
            set
            {
                this.dynamicTracksField = value;
            }
        }
        
        /// <summary>
        ///Maximum supported string length.
        /// </summary>
        [XmlElement(Order=5)]
        ///<exclude />
        public int MaxStringLength
        {
            get
            {
                return this.maxStringLengthField;
            }
            set
            {
                this.maxStringLengthField = value;
            }
        }
        
        /// <summary>
        ///Extension point for additional recording service capabilities.
        /// </summary>
        [XmlAnyElement(Order=6)]
        ///<exclude />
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
        ///Extension attribute.
        /// </summary>
        [XmlAnyAttribute()]
        ///<exclude />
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
        /// Type name and namespace given to the base class; the namespace is the same schema URI
        /// used on the attribute above and on each known element below.
        /// </summary>
        protected override string XmlTypeName => "RecordingCapabilities";
        protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";
        /// <summary>
        /// Only extension attributes are written, because the type declares no attributes of its
        /// own.
        /// </summary>
        protected override void WriteXmlAttributes(IXmlWriter writer)
        {
            writer.WriteAnyAttributes(this.anyAttrField);
        }
        protected override void WriteXmlContent(IXmlWriter writer)
        {
            // XAddr is written as its raw string with no conversion, while the boolean and integer
            // fields below go through writer.ToXml to get their XML text.
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "XAddr", this.xAddrField);
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "ReceiverSource", writer.ToXml(this.receiverSourceField));
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "MediaProfileSource", writer.ToXml(this.mediaProfileSourceField));
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "DynamicRecordings", writer.ToXml(this.dynamicRecordingsField));
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "DynamicTracks", writer.ToXml(this.dynamicTracksField));
            // MaxStringLength is the only integer member and is converted by the same ToXml call
            // as the flags.
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "MaxStringLength", writer.ToXml(this.maxStringLengthField));
            // Extension elements go out after every known element, matching Order 6 on Any.
            writer.WriteAny(this.anyField);
        }
        /// <summary>
        /// Every attribute is read as an extension attribute and appended, and the method returns
        /// true for all of them.
        /// </summary>
        protected override bool ReadXmlAttribute(IXmlReader reader)
        {
            reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());

            return true;
        }
        /// <summary>
        /// A known element is taken only when both its local name and the schema namespace match;
        /// otherwise break leaves the switch and the element is stored as an extension. For
        /// example, a DynamicTracks element in the schema namespace sets dynamicTracksField from
        /// its text, while one in a vendor namespace is kept whole in anyField and
        /// dynamicTracksField keeps its earlier value.
        /// </summary>
        protected override bool ReadXmlElement(IXmlReader reader)
        {
            switch(reader.LocalName)
            {
                case "XAddr":
                    if(reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
                    {
                        // The text is stored as read, with no conversion here, unlike the other
                        // known elements, which go through ToBoolean or ToInt32.
                        this.xAddrField = reader.ReadElementText();
                        return true;
                    }
                break;
                case "ReceiverSource":
                    if(reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
                    {
                        // The four flags share this path: ToBoolean converts the element text, and
                        // only the field that is set differs.
                        this.receiverSourceField = reader.ToBoolean(reader.ReadElementText());
                        return true;
                    }
                break;
                case "MediaProfileSource":
                    if(reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
                    {
                        this.mediaProfileSourceField = reader.ToBoolean(reader.ReadElementText());
                        return true;
                    }
                break;
                case "DynamicRecordings":
                    if(reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
                    {
                        this.dynamicRecordingsField = reader.ToBoolean(reader.ReadElementText());
                        return true;
                    }
                break;
                case "DynamicTracks":
                    if(reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
                    {
                        this.dynamicTracksField = reader.ToBoolean(reader.ReadElementText());
                        return true;
                    }
                break;
                case "MaxStringLength":
                    if(reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
                    {
                        // The converted number is stored as is, with no range check in this
                        // method, so zero or negative values are kept.
                        this.maxStringLengthField = reader.ToInt32(reader.ReadElementText());
                        return true;
                    }
                break;
            }
            // Reached for every unknown name and for any known name in a foreign namespace; the
            // element is read whole with ReadAnyElement and appended to anyField.
            reader.Append(ref this.anyField, reader.ReadAnyElement());

            return true;
        }
        /// <summary>
        /// Called once reading ends, after the last Append; both extension arrays are passed to
        /// Trim, elements first, then attributes.
        /// </summary>
        protected override void EndXmlRead(IXmlReader reader)
        {
            reader.Trim(ref this.anyField);
            reader.Trim(ref this.anyAttrField);
        }


        private static XmlMember[]? s_xmlMembers;

        /// <summary>
        /// The table is built on first use and cached in s_xmlMembers; if threads race on the first
        /// call, EnsureInitialized may run BuildXmlMembers more than once but stores one array that
        /// every caller sees, and later calls return the cached array through ??=.
        /// </summary>
        public static System.Collections.Generic.IReadOnlyList<XmlMember> GetXmlMembers() =>
            s_xmlMembers ??= System.Threading.LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);
        public override System.Collections.Generic.IReadOnlyList<XmlMember> XmlMembers => GetXmlMembers();
        /// <summary>
        /// Returns a new instance with all fields at their default values.
        /// </summary>
        public override XmlContract CreateXmlInstance() => new RecordingCapabilities();

        /// <summary>
        /// Entries use the same element names, namespace and order numbers as the properties, and
        /// each get and set lambda casts the object to RecordingCapabilities. The value-type
        /// members supply createDefaultValue and createEmptyValue returning false or 0, while XAddr
        /// supplies neither. Any and AnyAttr default to empty arrays and use createArray to
        /// allocate an array of length n; AnyAttr has order 0 with allowMultipleInOrderGroup set to
        /// true, while Any has order 6.
        /// </summary>
        private static XmlMember[] BuildXmlMembers() =>
        [
            new XmlMember("XAddr", XmlMemberKind.Element, typeof(string), typeof(string),
                XmlValueKind.Primitive, false, "XAddr", xmlNamespace: "http://www.onvif.org/ver10/schema",
                order: 0, allowMultipleInOrderGroup: false,
                get: static o => ((RecordingCapabilities)o).XAddr,
                set: static (o, v) => ((RecordingCapabilities)o).XAddr = (string)v!),

            new XmlMember("ReceiverSource", XmlMemberKind.Element, typeof(bool), typeof(bool),
                XmlValueKind.Primitive, false, "ReceiverSource", xmlNamespace: "http://www.onvif.org/ver10/schema",
                order: 1, allowMultipleInOrderGroup: false,
                get: static o => ((RecordingCapabilities)o).ReceiverSource,
                set: static (o, v) => ((RecordingCapabilities)o).ReceiverSource = (bool)v!,
                createDefaultValue: static () => (bool)default, 
                createEmptyValue: static () => (bool)default),

            new XmlMember("MediaProfileSource", XmlMemberKind.Element, typeof(bool), typeof(bool),
                XmlValueKind.Primitive, false, "MediaProfileSource", xmlNamespace: "http://www.onvif.org/ver10/schema",
                order: 2, allowMultipleInOrderGroup: false,
                get: static o => ((RecordingCapabilities)o).MediaProfileSource,
                set: static (o, v) => ((RecordingCapabilities)o).MediaProfileSource = (bool)v!,
                createDefaultValue: static () => (bool)default, 
                createEmptyValue: static () => (bool)default),

            new XmlMember("DynamicRecordings", XmlMemberKind.Element, typeof(bool), typeof(bool),
                XmlValueKind.Primitive, false, "DynamicRecordings", xmlNamespace: "http://www.onvif.org/ver10/schema",
                order: 3, allowMultipleInOrderGroup: false,
                get: static o => ((RecordingCapabilities)o).DynamicRecordings,
                set: static (o, v) => ((RecordingCapabilities)o).DynamicRecordings = (bool)v!,
                createDefaultValue: static () => (bool)default, 
                createEmptyValue: static () => (bool)default),

            new XmlMember("DynamicTracks", XmlMemberKind.Element, typeof(bool), typeof(bool),
                XmlValueKind.Primitive, false, "DynamicTracks", xmlNamespace: "http://www.onvif.org/ver10/schema",
                order: 4, allowMultipleInOrderGroup: false,
                get: static o => ((RecordingCapabilities)o).DynamicTracks,
                set: static (o, v) => ((RecordingCapabilities)o).DynamicTracks = (bool)v!,
                createDefaultValue: static () => (bool)default, 
                createEmptyValue: static () => (bool)default),

            new XmlMember("MaxStringLength", XmlMemberKind.Element, typeof(int), typeof(int),
                XmlValueKind.Primitive, false, "MaxStringLength", xmlNamespace: "http://www.onvif.org/ver10/schema",
                order: 5, allowMultipleInOrderGroup: false,
                get: static o => ((RecordingCapabilities)o).MaxStringLength,
                set: static (o, v) => ((RecordingCapabilities)o).MaxStringLength = (int)v!,
                createDefaultValue: static () => (int)default, 
                createEmptyValue: static () => (int)default),

            new XmlMember("Any", XmlMemberKind.AnyElement, typeof(XmlElement[]), typeof(XmlElement),
                XmlValueKind.XmlElement, true, "", xmlNamespace: null,
                order: 6, allowMultipleInOrderGroup: false,
                get: static o => ((RecordingCapabilities)o).Any,
                set: static (o, v) => ((RecordingCapabilities)o).Any = (XmlElement[])v!,
                createDefaultValue: static () => new XmlElement[0], 
                createArray: static n => new XmlElement[n]),

            new XmlMember("AnyAttr", XmlMemberKind.AnyAttribute, typeof(XmlAttribute[]), typeof(XmlAttribute),
                XmlValueKind.XmlAttribute, true, "", xmlNamespace: null,
                order: 0, allowMultipleInOrderGroup: true,
                get: static o => ((RecordingCapabilities)o).AnyAttr,
                set: static (o, v) => ((RecordingCapabilities)o).AnyAttr = (XmlAttribute[])v!,
                createDefaultValue: static () => new XmlAttribute[0], 
                createArray: static n => new XmlAttribute[n]),
        ];
    }
}
#pragma warning restore
