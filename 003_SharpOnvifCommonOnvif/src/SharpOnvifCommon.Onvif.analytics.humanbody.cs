/*
 * Umbrella holds a colour descriptor and an optional open flag for the humanbody analytics
 * namespace, and reads and writes itself through the XmlContract override hooks. Writing emits the
 * attributes from AnyAttr, then Color, then Open only when OpenSpecified is true, and then any
 * captured extra elements, following the Order values 0, 1 and 2 on the properties. Reading routes
 * each child element by local name and namespace and appends anything unmatched to Any. EndXmlRead
 * then trims both catch-all arrays. A lazily built XmlMember table, reached through XmlMembers,
 * describes the same four members with getter and setter delegates.
 */
namespace SharpOnvifCommon.Onvif {
    
    
    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver20/analytics/humanbody")]
    public class Umbrella : SharpOnvifCommon.Xml.XmlContract {
        
        /// <summary>
        /// Child object for Color; it stays null until it is set or read, and it is passed to
        /// writer.WriteElement as it is.
        /// </summary>
        private ColorDescriptor colorField;
        
        /// <summary>
        /// Value of Open; it is written only when openFieldSpecified is true, so a false here can
        /// be an explicit false or a missing element.
        /// </summary>
        private bool openField;
        
        /// <summary>
        /// Presence flag for Open, set through OpenSpecified or by ReadXmlElement when it parses an
        /// Open element.
        /// </summary>
        private bool openFieldSpecified;
        
        /// <summary>
        /// Catch-all for child elements the switch in ReadXmlElement does not claim, including
        /// Color or Open from another namespace; WriteXmlContent writes them back last.
        /// </summary>
        private System.Xml.XmlElement[] anyField;
        
        /// <summary>
        /// Catch-all for the element's attributes; ReadXmlAttribute claims none by name, so every
        /// attribute ends up here.
        /// </summary>
        private System.Xml.XmlAttribute[] anyAttrField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public ColorDescriptor Color {
            get {
                return this.colorField;
            }
            set {
                this.colorField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public bool Open {
            get {
                return this.openField;
            }
            set {
                this.openField = value;
            }
        }
        
        /// <summary>
        /// Setting Open alone does not emit it; this must also be true, or WriteXmlContent skips
        /// the element.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool OpenSpecified {
            get {
                return this.openFieldSpecified;
            }
            set {
                this.openFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlAnyElementAttribute(Order=2)]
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
        
        protected override string XmlTypeName {
            get {
                return "Umbrella";
            }
        }
        
        protected override string XmlTypeNamespace {
            get {
                return "http://www.onvif.org/ver20/analytics/humanbody";
            }
        }
        
        protected override void WriteXmlAttributes(SharpOnvifCommon.Xml.IXmlWriter writer) {
            writer.WriteAnyAttributes(this.anyAttrField);
        }
        
        /// <summary>
        /// The write order matches the Order values on the properties: Color, then Open, then the
        /// extras.
        /// </summary>
        protected override void WriteXmlContent(SharpOnvifCommon.Xml.IXmlWriter writer) {
            // The element sits in the humanbody namespace, while its type name comes from the
            // ver10 schema namespace.
            writer.WriteElement("http://www.onvif.org/ver20/analytics/humanbody", "Color", this.colorField, "http://www.onvif.org/ver10/schema", "ColorDescriptor");
            if ((this.openFieldSpecified == true)) {
                writer.WriteElementString("http://www.onvif.org/ver20/analytics/humanbody", "Open", writer.ToXml(this.openField));
            }
            writer.WriteAny(this.anyField);
        }
        
        /// <summary>
        /// Returns true for every attribute, so each attribute counts as consumed and is appended
        /// to anyAttrField.
        /// </summary>
        protected override bool ReadXmlAttribute(SharpOnvifCommon.Xml.IXmlReader reader) {
            reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
return true;
        }
        
        /// <summary>
        /// Matches on local name first and namespace second. A break from a foreign namespace, or a
        /// name not in the switch, falls through to the Append below, so this method never returns
        /// false.
        /// </summary>
        protected override bool ReadXmlElement(SharpOnvifCommon.Xml.IXmlReader reader) {
            switch (reader.LocalName) {
                case "Color":
                    if ((reader.NamespaceUri == "http://www.onvif.org/ver20/analytics/humanbody")) {
                        this.colorField = reader.ReadElementObject(() => new ColorDescriptor());
return true;
                    }
                    break;
                case "Open":
                    if ((reader.NamespaceUri != "http://www.onvif.org/ver20/analytics/humanbody")) {
                        break;
                    }
                    // Converts the element text with reader.ToBoolean and marks Open as present,
                    // so a later write emits it again.
                    this.openField = reader.ToBoolean(reader.ReadElementText());
                    this.openFieldSpecified = true;
return true;
            }
            // The array is passed by ref so the reader can hand back a grown array; every element
            // not matched above ends up here.
            reader.Append(ref this.anyField, reader.ReadAnyElement());
return true;
        }
        
        /// <summary>
        /// Runs after reading and trims both catch-all arrays that the read appended to.
        /// </summary>
        protected override void EndXmlRead(SharpOnvifCommon.Xml.IXmlReader reader) {
            reader.Trim(ref this.anyField);
reader.Trim(ref this.anyAttrField);
        }

        /// <summary>
        /// Per-class cache for the member table; it is null until the first GetXmlMembers call.
        /// </summary>
        private static SharpOnvifCommon.Xml.XmlMember[] s_xmlMembers;

        public static System.Collections.Generic.IReadOnlyList<SharpOnvifCommon.Xml.XmlMember> GetXmlMembers() {
            // The ?? skips the initializer once the array exists. If two callers race on the first
            // call, BuildXmlMembers may run more than once, but EnsureInitialized stores only one
            // array.
            return s_xmlMembers ?? System.Threading.LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);
        }

        public override System.Collections.Generic.IReadOnlyList<SharpOnvifCommon.Xml.XmlMember> XmlMembers => GetXmlMembers();

        /// <summary>
        /// Returns a new empty Umbrella, with no members set and OpenSpecified false.
        /// </summary>
        public override SharpOnvifCommon.Xml.XmlContract CreateXmlInstance() {
            return new Umbrella();
        }

        /// <summary>
        /// Builds four entries in property order. Only Open carries Specified accessors, and the
        /// two catch-all entries supply an empty-array factory and a sized-array factory (n =&gt;
        /// new T[n]) instead of element constructors.
        /// </summary>
        private static SharpOnvifCommon.Xml.XmlMember[] BuildXmlMembers() {
            return new SharpOnvifCommon.Xml.XmlMember[] {
                new SharpOnvifCommon.Xml.XmlMember(
                    "Color",
                    SharpOnvifCommon.Xml.XmlMemberKind.Element,
                    typeof(ColorDescriptor),
                    typeof(ColorDescriptor),
                    SharpOnvifCommon.Xml.XmlValueKind.Contract,
                    false,
                    "Color",
                    "http://www.onvif.org/ver20/analytics/humanbody",
                    0,
                    true,
                    o => ((Umbrella)o).Color,
                    (o, v) => ((Umbrella)o).Color = (ColorDescriptor)v,
                    null,
                    null,
                    () => new ColorDescriptor(),
                    () => new ColorDescriptor(),
                    null,
                    null,
                    null,
                    null),
                new SharpOnvifCommon.Xml.XmlMember(
                    "Open",
                    SharpOnvifCommon.Xml.XmlMemberKind.Element,
                    typeof(bool),
                    typeof(bool),
                    SharpOnvifCommon.Xml.XmlValueKind.Primitive,
                    false,
                    "Open",
                    "http://www.onvif.org/ver20/analytics/humanbody",
                    1,
                    true,
                    o => (object)((Umbrella)o).Open,
                    (o, v) => ((Umbrella)o).Open = (bool)v,
                    o => ((Umbrella)o).OpenSpecified,
                    (o, v) => ((Umbrella)o).OpenSpecified = v,
                    () => (object)false,
                    () => (object)false,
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
                    2,
                    false,
                    o => ((Umbrella)o).Any,
                    (o, v) => ((Umbrella)o).Any = (System.Xml.XmlElement[])v,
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
                    o => ((Umbrella)o).AnyAttr,
                    (o, v) => ((Umbrella)o).AnyAttr = (System.Xml.XmlAttribute[])v,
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
