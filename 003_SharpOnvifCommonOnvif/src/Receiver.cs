/*
 * Maps the Receiver type of the ONVIF schema namespace to and from XML through the XmlContract
 * base. Writing emits the extension attributes first, then Token, Configuration and any extension
 * elements in schema order. Reading routes each child element by local name and namespace;
 * anything unmatched is kept in Any, and each attribute is kept in AnyAttr, so unknown content
 * survives a read/write round trip. EndXmlRead runs after reading to tidy the two extension
 * arrays. A static, lazily built XmlMember table describes the same members for code that works
 * from metadata rather than these overrides.
 */
namespace SharpOnvifCommon.Onvif
{
    [System.Xml.Serialization.XmlType(Namespace="http://www.onvif.org/ver10/schema")]
    public class Receiver : SharpOnvifCommon.Xml.XmlContract
    {
        /// <summary>
        /// Token text is stored exactly as ReadElementText returns it, with no parsing or check of
        /// its form.
        /// </summary>
        private string tokenField;
        
        private ReceiverConfiguration configurationField;
        
        /// <summary>
        /// Receives every child element that ReadXmlElement does not claim, in document order,
        /// through reader.Append.
        /// </summary>
        private System.Xml.XmlElement[] anyField;
        
        /// <summary>
        /// Receives each attribute handed to ReadXmlAttribute; the class declares no named
        /// attributes of its own.
        /// </summary>
        private System.Xml.XmlAttribute[] anyAttrField;
        
        /// <summary>
        /// Shared by all instances and filled once, on first use, by GetXmlMembers.
        /// </summary>
        private static SharpOnvifCommon.Xml.XmlMember[] s_xmlMembers;
        
        [System.Xml.Serialization.XmlElement(Order=0)]
        public string Token
        {
            get
            {
                return this.tokenField;
            }
            set
            {
                this.tokenField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElement(Order=1)]
        public ReceiverConfiguration Configuration
        {
            get
            {
                return this.configurationField;
            }
            set
            {
                this.configurationField = value;
            }
        }
        
        /// <summary>
        /// Order 2 places extension elements after Token and Configuration; WriteXmlContent and
        /// BuildXmlMembers follow the same sequence.
        /// </summary>
        [System.Xml.Serialization.XmlAnyElement(Order=2)]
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
                return "Receiver";
            }
        }

        protected override string XmlTypeNamespace
        {
            get
            {
                return "http://www.onvif.org/ver10/schema";
            }
        }

        protected override void WriteXmlAttributes(SharpOnvifCommon.Xml.IXmlWriter writer)
        {
            writer.WriteAnyAttributes(this.anyAttrField);
        }

        /// <summary>
        /// The calls follow the Order values 0, 1, 2, so reordering them would produce elements in
        /// a different sequence from the one the XmlElement attributes declare.
        /// </summary>
        protected override void WriteXmlContent(SharpOnvifCommon.Xml.IXmlWriter writer)
        {
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "Token", this.tokenField);
            // Passes the schema type name ReceiverConfiguration along with the element name, and
            // the element namespace and type namespace are the same URI.
            writer.WriteElement("http://www.onvif.org/ver10/schema", "Configuration", this.configurationField, "http://www.onvif.org/ver10/schema", "ReceiverConfiguration");
            writer.WriteAny(this.anyField);
        }

        protected override bool ReadXmlAttribute(SharpOnvifCommon.Xml.IXmlReader reader)
        {
            // Always returns true, so no attribute is left unhandled by this class.
            reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
            return true;
        }

        protected override bool ReadXmlElement(SharpOnvifCommon.Xml.IXmlReader reader)
        {
            // A known local name counts only in the schema namespace; for example, a Token element
            // in another namespace hits the break and falls through to Any instead of replacing
            // tokenField.
            switch (reader.LocalName)
            {
                case "Token":
                    if (reader.NamespaceUri != "http://www.onvif.org/ver10/schema") break;
                    this.tokenField = reader.ReadElementText();
                    return true;
                case "Configuration":
                    if (reader.NamespaceUri != "http://www.onvif.org/ver10/schema") break;
                    // The factory gives the reader a fresh ReceiverConfiguration to fill, so a
                    // repeated Configuration element replaces the earlier object rather than
                    // merging into it.
                    this.configurationField = reader.ReadElementObject(() => new ReceiverConfiguration());
                    return true;
            }
            // Reached for unknown names and for known names in a foreign namespace; it returns
            // true, so every child element is consumed here.
            reader.Append(ref this.anyField, reader.ReadAnyElement());
            return true;
        }

        /// <summary>
        /// Runs once after all attributes and elements have been read, and only touches the two
        /// extension arrays that Append built up.
        /// </summary>
        protected override void EndXmlRead(SharpOnvifCommon.Xml.IXmlReader reader)
        {
            reader.Trim(ref this.anyField);
            reader.Trim(ref this.anyAttrField);
        }

        /// <summary>
        /// LazyInitializer may run BuildXmlMembers more than once if threads race, but only one
        /// array is stored and every caller gets that stored array.
        /// </summary>
        public static global::System.Collections.Generic.IReadOnlyList<global::SharpOnvifCommon.Xml.XmlMember> GetXmlMembers()
        {
            return global::System.Threading.LazyInitializer.EnsureInitialized(
                ref s_xmlMembers,
                BuildXmlMembers);
        }

        public override global::System.Collections.Generic.IReadOnlyList<global::SharpOnvifCommon.Xml.XmlMember> XmlMembers => GetXmlMembers();

        /// <summary>
        /// Gives metadata-driven code an empty Receiver to fill without knowing the concrete type.
        /// </summary>
        public override global::SharpOnvifCommon.Xml.XmlContract CreateXmlInstance()
        {
            return new Receiver();
        }

        /// <summary>
        /// The order numbers here (0, 1, 2 for elements) must stay aligned with the XmlElement
        /// attributes and with WriteXmlContent; the two factories in the Configuration entry build
        /// the same ReceiverConfiguration that ReadXmlElement creates.
        /// </summary>
        private static SharpOnvifCommon.Xml.XmlMember[] BuildXmlMembers()
        {
            return new[]
            {
                new global::SharpOnvifCommon.Xml.XmlMember(
                    "Token",
                    global::SharpOnvifCommon.Xml.XmlMemberKind.Element,
                    typeof(string),
                    typeof(string),
                    global::SharpOnvifCommon.Xml.XmlValueKind.Primitive,
                    isByteArray: false,
                    elementName: "Token",
                    elementNamespace: "http://www.onvif.org/ver10/schema",
                    order: 0,
                    isAttribute: false,
                    read: o => ((Receiver)o).Token,
                    write: (o, v) => ((Receiver)o).Token = (string)v),
                new global::SharpOnvifCommon.Xml.XmlMember(
                    "Configuration",
                    global::SharpOnvifCommon.Xml.XmlMemberKind.Element,
                    typeof(ReceiverConfiguration),
                    typeof(ReceiverConfiguration),
                    global::SharpOnvifCommon.Xml.XmlValueKind.Contract,
                    isByteArray: false,
                    elementName: "Configuration",
                    elementNamespace: "http://www.onvif.org/ver10/schema",
                    order: 1,
                    isAttribute: false,
                    read: o => ((Receiver)o).Configuration,
                    write: (o, v) => ((Receiver)o).Configuration = (ReceiverConfiguration)v,
                    null,
                    null,
                    () => new ReceiverConfiguration(),
                    () => new ReceiverConfiguration(),
                    null,
                    null,
                    null,
                    null),
                new global::SharpOnvifCommon.Xml.XmlMember(
                    "Any",
                    global::SharpOnvifCommon.Xml.XmlMemberKind.AnyElement,
                    typeof(System.Xml.XmlElement[]),
                    typeof(System.Xml.XmlElement),
                    global::SharpOnvifCommon.Xml.XmlValueKind.XmlElement,
                    isByteArray: true,
                    elementName: "",
                    elementNamespace: null,
                    order: 2,
                    isAttribute: false,
                    read: o => ((Receiver)o).Any,
                    write: (o, v) => ((Receiver)o).Any = (System.Xml.XmlElement[])v,
                    null,
                    null,
                    () => new System.Xml.XmlElement[0],
                    null,
                    n => new System.Xml.XmlElement[n],
                    null,
                    null,
                    null),
                new global::SharpOnvifCommon.Xml.XmlMember(
                    "AnyAttr",
                    global::SharpOnvifCommon.Xml.XmlMemberKind.AnyAttribute,
                    typeof(System.Xml.XmlAttribute[]),
                    typeof(System.Xml.XmlAttribute),
                    global::SharpOnvifCommon.Xml.XmlValueKind.XmlAttribute,
                    isByteArray: true,
                    elementName: "",
                    elementNamespace: null,
                    order: 0,
                    isAttribute: true,
                    read: o => ((Receiver)o).AnyAttr,
                    write: (o, v) => ((Receiver)o).AnyAttr = (System.Xml.XmlAttribute[])v,
                    null,
                    null,
                    () => new System.Xml.XmlAttribute[0],
                    null,
                    n => new System.Xml.XmlAttribute[n],
                    null,
                    null,
                    null)
            };
        }
    }
}
