/*
 * Holds the bit rate, width, height, encoding name and frame rate of a video stream in the ONVIF
 * schema namespace, and converts them to and from XML by hand through the IXmlWriter and
 * IXmlReader hooks of XmlContract. Writing emits the attributes from AnyAttr, then the five fixed
 * elements in schema order, then any extension elements from Any. Reading routes each child
 * element by local name and namespace into a field, and anything it cannot match goes into the Any
 * array. Bitrate is the only optional element, and its value and the BitrateSpecified flag have to
 * be kept together. A lazily built XmlMember table, shared by all instances, lists the same
 * members with their order, XML names and accessor delegates.
 */
namespace SharpOnvifCommon.Onvif
{
    using SharpOnvifCommon.Xml;
    using System;
    using System.Threading;
    using System.Xml;
    using System.Xml.Serialization;


    /// <remarks/>
    [XmlType(Namespace="http://www.onvif.org/ver10/schema")]
    public class VideoAttributes : XmlContract
    {
        
        /// <summary>
        /// Meaningful only when bitrateFieldSpecified is true; with the flag false, even a non-zero
        /// value here is left out of the output.
        /// </summary>
        private int bitrateField;
        /// <summary>
        /// Presence flag for Bitrate: reading a Bitrate element sets it, and WriteXmlContent checks
        /// it. The Bitrate setter does not touch it, so code that assigns Bitrate must also set
        /// BitrateSpecified or the value is never written.
        /// </summary>
        private bool bitrateFieldSpecified;
        private int widthField;
        private int heightField;
        private string encodingField;
        private float framerateField;
        /// <summary>
        /// Child elements not matched to a fixed member, including a known local name from a
        /// foreign namespace; grown one element at a time with reader.Append while reading.
        /// </summary>
        private XmlElement[] anyField;
        /// <summary>
        /// Attributes of this element itself, all kept as raw XmlAttribute objects because the type
        /// declares no attribute by name.
        /// </summary>
        private XmlAttribute[] anyAttrField;
        /// <summary>
        /// Member table shared across all instances, filled on first use by GetXmlMembers.
        /// </summary>
        private static XmlMember[] s_xmlMembers;

        /// <remarks/>
        [XmlElement(Order=0)]
        public int Bitrate {
            get {
                return this.bitrateField;
            }
            set {
                this.bitrateField = value;
            }
        }
        
        /// <remarks/>
        [XmlIgnore()]
        public bool BitrateSpecified {
            get {
                return this.bitrateFieldSpecified;
            }
            set {
                this.bitrateFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [XmlElement(Order=1)]
        public int Width {
            get {
                return this.widthField;
            }
            set {
                this.widthField = value;
            }
        }
        
        /// <remarks/>
        [XmlElement(Order=2)]
        public int Height {
            get {
                return this.heightField;
            }
            set {
                this.heightField = value;
            }
        }
        
        /// <remarks/>
        [XmlElement(Order=3)]
        public string Encoding {
            get {
                return this.encodingField;
            }
            set {
                this.encodingField = value;
            }
        }
        
        /// <remarks/>
        [XmlElement(Order=4)]
        public float Framerate {
            get {
                return this.framerateField;
            }
            set {
                this.framerateField = value;
            }
        }
        
        /// <remarks/>
        [XmlAnyElement(Namespace="http://www.onvif.org/ver10/schema", Order=5)]
        public XmlElement[] Any {
            get {
                return this.anyField;
            }
            set {
                this.anyField = value;
            }
        }

        /// <remarks/>
        [XmlAnyAttribute()]
        public XmlAttribute[] AnyAttr {
            get {
                return this.anyAttrField;
            }
            set {
                this.anyAttrField = value;
            }
        }

        protected override string XmlTypeName
        {
            get
            {
                return "VideoAttributes";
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
        /// Every attribute goes through AnyAttr, because there are no named attributes to write
        /// before it.
        /// </summary>
        protected override void WriteXmlAttributes(IXmlWriter writer)
        {
            writer.WriteAnyAttributes(anyAttrField);
        }

        /// <summary>
        /// Writes Bitrate, Width, Height, Encoding, Framerate, then Any, the same order as the
        /// Order values on the properties and in BuildXmlMembers. If one of these orders changes,
        /// the output and the metadata no longer line up.
        /// </summary>
        protected override void WriteXmlContent(IXmlWriter writer)
        {
            // With the flag false the element is skipped entirely; for example, Bitrate 4096 with
            // BitrateSpecified false produces output that starts at Width.
            if (bitrateFieldSpecified)
            {
                writer.WriteElementString("http://www.onvif.org/ver10/schema", "Bitrate", writer.ToXml(bitrateField));
            }

            // Width, Height and Framerate are value types with no presence flag, so they are
            // always written: an instance that was never filled in still writes Width 0, Height 0
            // and Framerate 0.
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "Width", writer.ToXml(widthField));
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "Height", writer.ToXml(heightField));
            // Encoding is already a string, so it goes out as is with no ToXml conversion.
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "Encoding", encodingField);
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "Framerate", writer.ToXml(framerateField));
            writer.WriteAny(anyField);
        }

        /// <summary>
        /// Each attribute is appended to anyAttrField, and returning true marks it as consumed, so
        /// this type rejects no attribute.
        /// </summary>
        protected override bool ReadXmlAttribute(IXmlReader reader)
        {
            reader.Append(ref anyAttrField, reader.ReadAnyAttribute());
            return true;
        }

        /// <summary>
        /// Every path returns true. A recognised element is parsed into its field; anything else
        /// falls out of the switch and is kept in Any, including a known local name in a different
        /// namespace.
        /// </summary>
        protected override bool ReadXmlElement(IXmlReader reader)
        {
            switch (reader.LocalName)
            {
                case "Bitrate":
                    // A match on the local name alone is not enough. For example, a Width element
                    // in another namespace breaks out here, is appended to Any, and leaves
                    // widthField at its earlier value.
                    if (reader.NamespaceUri != "http://www.onvif.org/ver10/schema")
                        break;
                    // Reading Bitrate is what marks it present. A document containing Bitrate 4096
                    // writes that element back, while a document without it leaves the flag false,
                    // and Bitrate is then left out on write.
                    bitrateField = reader.ToInt32(reader.ReadElementText());
                    bitrateFieldSpecified = true;
                    return true;
                case "Width":
                    if (reader.NamespaceUri != "http://www.onvif.org/ver10/schema")
                        break;
                    widthField = reader.ToInt32(reader.ReadElementText());
                    return true;
                case "Height":
                    if (reader.NamespaceUri != "http://www.onvif.org/ver10/schema")
                        break;
                    heightField = reader.ToInt32(reader.ReadElementText());
                    return true;
                case "Encoding":
                    if (reader.NamespaceUri != "http://www.onvif.org/ver10/schema")
                        break;
                    encodingField = reader.ReadElementText();
                    return true;
                case "Framerate":
                    if (reader.NamespaceUri != "http://www.onvif.org/ver10/schema")
                        break;
                    // Framerate is parsed with ToSingle, matching the float that WriteXmlContent
                    // formats with ToXml.
                    framerateField = reader.ToSingle(reader.ReadElementText());
                    return true;
            }

            reader.Append(ref anyField, reader.ReadAnyElement());
            return true;
        }

        /// <summary>
        /// Hands reader.Trim the same two arrays that Append grew by ref in the read hooks above.
        /// </summary>
        protected override void EndXmlRead(IXmlReader reader)
        {
            reader.Trim(ref anyField);
            reader.Trim(ref anyAttrField);
        }

        /// <summary>
        /// The fast path is a Volatile.Read of the cached array. On first use,
        /// LazyInitializer.EnsureInitialized publishes exactly one array; if threads race,
        /// BuildXmlMembers may run more than once, but the extra results are thrown away.
        /// </summary>
        public static System.Collections.Generic.IReadOnlyList<XmlMember> GetXmlMembers()
        {
            return Volatile.Read(ref s_xmlMembers) ??
                   LazyInitializer.EnsureInitialized(ref s_xmlMembers, () => BuildXmlMembers());
        }

        /// <summary>
        /// The instance property forwards to the same static table, so every VideoAttributes object
        /// shares one member list.
        /// </summary>
        public override System.Collections.Generic.IReadOnlyList<XmlMember> XmlMembers => GetXmlMembers();

        /// <summary>
        /// Returns a new, empty object of this exact type, so code that holds only an XmlContract
        /// can create another VideoAttributes.
        /// </summary>
        public override XmlContract CreateXmlInstance()
        {
            return new VideoAttributes();
        }

        /// <summary>
        /// Lists seven members in property order. Only Bitrate has specifiedGetter and
        /// specifiedSetter, which are wired to BitrateSpecified. Encoding has no default factories,
        /// while the value-type members default to default(int) or default(float). Any and AnyAttr
        /// are arrays with allowMultiple true and an empty xmlName, and their arrayFactory
        /// allocates n items. AnyAttr has order 0, the same number as Bitrate, but its kind is
        /// AnyAttribute rather than Element.
        /// </summary>
        private static XmlMember[] BuildXmlMembers()
        {
            return
            [
                new XmlMember(
                    memberName: "Bitrate",
                    kind: XmlMemberKind.Element,
                    clrType: typeof(int),
                    valueType: typeof(int),
                    valueKind: XmlValueKind.Primitive,
                    allowMultiple: false,
                    xmlName: "Bitrate",
                    xmlNamespace: "http://www.onvif.org/ver10/schema",
                    order: 0,
                    isSpecificationField: true,
                    getter: o => ((VideoAttributes)o).Bitrate,
                    setter: (o, v) => ((VideoAttributes)o).Bitrate = (int)v,
                    specifiedGetter: o => ((VideoAttributes)o).BitrateSpecified,
                    specifiedSetter: (o, v) => ((VideoAttributes)o).BitrateSpecified = v,
                    defaultFactory: () => default(int),
                    itemDefaultFactory: () => default(int)),
                new XmlMember(
                    memberName: "Width",
                    kind: XmlMemberKind.Element,
                    clrType: typeof(int),
                    valueType: typeof(int),
                    valueKind: XmlValueKind.Primitive,
                    allowMultiple: false,
                    xmlName: "Width",
                    xmlNamespace: "http://www.onvif.org/ver10/schema",
                    order: 1,
                    getter: o => ((VideoAttributes)o).Width,
                    setter: (o, v) => ((VideoAttributes)o).Width = (int)v,
                    defaultFactory: () => default(int),
                    itemDefaultFactory: () => default(int)),
                new XmlMember(
                    memberName: "Height",
                    kind: XmlMemberKind.Element,
                    clrType: typeof(int),
                    valueType: typeof(int),
                    valueKind: XmlValueKind.Primitive,
                    allowMultiple: false,
                    xmlName: "Height",
                    xmlNamespace: "http://www.onvif.org/ver10/schema",
                    order: 2,
                    getter: o => ((VideoAttributes)o).Height,
                    setter: (o, v) => ((VideoAttributes)o).Height = (int)v,
                    defaultFactory: () => default(int),
                    itemDefaultFactory: () => default(int)),
                new XmlMember(
                    memberName: "Encoding",
                    kind: XmlMemberKind.Element,
                    clrType: typeof(string),
                    valueType: typeof(string),
                    valueKind: XmlValueKind.Primitive,
                    allowMultiple: false,
                    xmlName: "Encoding",
                    xmlNamespace: "http://www.onvif.org/ver10/schema",
                    order: 3,
                    getter: o => ((VideoAttributes)o).Encoding,
                    setter: (o, v) => ((VideoAttributes)o).Encoding = (string)v),
                new XmlMember(
                    memberName: "Framerate",
                    kind: XmlMemberKind.Element,
                    clrType: typeof(float),
                    valueType: typeof(float),
                    valueKind: XmlValueKind.Primitive,
                    allowMultiple: false,
                    xmlName: "Framerate",
                    xmlNamespace: "http://www.onvif.org/ver10/schema",
                    order: 4,
                    getter: o => ((VideoAttributes)o).Framerate,
                    setter: (o, v) => ((VideoAttributes)o).Framerate = (float)v,
                    defaultFactory: () => default(float),
                    itemDefaultFactory: () => default(float)),
                new XmlMember(
                    memberName: "Any",
                    kind: XmlMemberKind.AnyElement,
                    clrType: typeof(XmlElement[]),
                    valueType: typeof(XmlElement),
                    valueKind: XmlValueKind.XmlElement,
                    allowMultiple: true,
                    xmlName: "",
                    xmlNamespace: null,
                    order: 5,
                    getter: o => ((VideoAttributes)o).Any,
                    setter: (o, v) => ((VideoAttributes)o).Any = (XmlElement[])v,
                    defaultFactory: () => new XmlElement[0],
                    arrayFactory: n => new XmlElement[n]),
                new XmlMember(
                    memberName: "AnyAttr",
                    kind: XmlMemberKind.AnyAttribute,
                    clrType: typeof(XmlAttribute[]),
                    valueType: typeof(XmlAttribute),
                    valueKind: XmlValueKind.XmlAttribute,
                    allowMultiple: true,
                    xmlName: "",
                    xmlNamespace: null,
                    order: 0,
                    isSpecificationField: true,
                    getter: o => ((VideoAttributes)o).AnyAttr,
                    setter: (o, v) => ((VideoAttributes)o).AnyAttr = (XmlAttribute[])v,
                    defaultFactory: () => new XmlAttribute[0],
                    arrayFactory: n => new XmlAttribute[n])
            ];
        }
    }
}
