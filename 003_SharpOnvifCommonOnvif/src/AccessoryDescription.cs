/*
 * Holds the Wear, Color and Subtype elements of the humanface AccessoryDescription type and maps
 * them to and from XML through hand-written overrides of XmlContract. Writing emits the attributes
 * in AnyAttr, then the elements in schema order, then any extra elements kept in Any. Reading
 * sends each attribute to AnyAttr, and each element either to its typed field, when both local
 * name and namespace match, or to Any. EndXmlRead finishes a read by passing both extension arrays
 * to Trim. The static member table from BuildXmlMembers describes the same fields, orders and
 * accessors for code that works from descriptors.
 */
#pragma warning disable CS1591

namespace SharpOnvifCommon.Onvif
{
    /// <summary>Implements the URN-announced ONVIF XML type &lt;b&gt;http://www.onvif.org/ver20/analytics/humanface#AccessoryDescription&lt;/b&gt;.</summary>
    [global::System.Xml.Serialization.XmlType(Namespace="http://www.onvif.org/ver20/analytics/humanface")]
    public class AccessoryDescription: SharpOnvifCommon.Xml.XmlContract
    {
        
        /// <summary>
        /// Backing value for Wear. On its own, a default of false looks the same as an explicit
        /// false, so wearFieldSpecified decides whether the value exists at all.
        /// </summary>
        private bool wearField;
        
        /// <summary>
        /// Gate for writing Wear. WriteXmlContent writes the element only when this is true, and
        /// ReadXmlElement sets it each time a Wear element is read. Assigning Wear alone leaves it
        /// false, so that value would not be written.
        /// </summary>
        private bool wearFieldSpecified;

        private ColorDescriptor colorField;
        
        private string subtypeField;
        
        /// <summary>
        /// Collects elements that have no typed field during reading, including Wear, Color or
        /// Subtype elements from a namespace other than humanface. WriteXmlContent writes them back
        /// after Subtype.
        /// </summary>
        private global::System.Xml.XmlElement[] anyField;
        
        /// <summary>
        /// Every attribute read lands here because ReadXmlAttribute accepts all of them.
        /// WriteXmlAttributes writes them back before any content.
        /// </summary>
        private global::System.Xml.XmlAttribute[] anyAttrField;

        /// <summary>
        /// Descriptor cache shared by all instances. It stays null until GetXmlMembers first builds
        /// it.
        /// </summary>
        private static SharpOnvifCommon.Xml.XmlMember[] s_xmlMembers;


        /// <summary>Gets or sets the &lt;b&gt;Wear&lt;/b&gt; element value.</summary>
        [global::System.Xml.Serialization.XmlElement(Order=0)]
        public bool Wear {
            get {
                return this.wearField;
            }
            set {
                this.wearField = value;
            }
        }
        [global::System.Xml.Serialization.XmlIgnore]
        public bool WearSpecified {
            get {
                return this.wearFieldSpecified;
            }
            set {
                this.wearFieldSpecified = value;
            }
        }
        
        /// <summary>Gets or sets the &lt;b&gt;Color&lt;/b&gt; element value.</summary>
        [global::System.Xml.Serialization.XmlElement(Order=1)]
        public ColorDescriptor Color {
            get {
                return this.colorField;
            }
            set {
                this.colorField = value;
            }
        }
        
        /// <summary>Gets or sets the &lt;b&gt;Subtype&lt;/b&gt; element value.</summary>
        [global::System.Xml.Serialization.XmlElement(Order=2)]
        public string Subtype {
            get {
                return this.subtypeField;
            }
            set {
                this.subtypeField = value;
            }
        }
        
        /// <summary>Gets or sets the extra element nodes if xs:any element is declared in schema.</summary>
        [global::System.Xml.Serialization.XmlAnyElement(Order=3)]
        public global::System.Xml.XmlElement[] Any {
            get {
                return this.anyField;
            }
            set {
                this.anyField = value;
            }
        }
        
        /// <summary>Gets or sets the &lt;xs:any namespace=&quot;##other&quot; processContents=&quot;lax&quot;/&gt; element value.</summary>
        [global::System.Xml.Serialization.XmlAnyAttribute()]
        public global::System.Xml.XmlAttribute[] AnyAttr {
            get {
                return this.anyAttrField;
            }
            set {
                this.anyAttrField = value;
            }
        }

        /// <inheritdoc />
        protected override string XmlTypeName
        {
            get
            {
                return "AccessoryDescription";
            }
        }
        /// <inheritdoc />
        protected override string XmlTypeNamespace
        {
            get
            {
                return "http://www.onvif.org/ver20/analytics/humanface";
            }
        }

        /// <inheritdoc />
        protected override void WriteXmlAttributes(SharpOnvifCommon.Xml.IXmlWriter writer)
        {
            writer.WriteAnyAttributes(this.anyAttrField);
        }

        /// <inheritdoc />
        protected override void WriteXmlContent(SharpOnvifCommon.Xml.IXmlWriter writer)
        {
            // Example: after reading <Wear>false</Wear> the flag is true, so false is written
            // back. A new instance whose flag was never set writes no Wear element at all.
            if (this.wearFieldSpecified)
            {
                writer.WriteElementString("http://www.onvif.org/ver20/analytics/humanface", "Wear", writer.ToXml((this.wearField)));
            }
            // The element is in the humanface namespace, while its content type, named by the last
            // two arguments, is ColorDescriptor from the ver10 schema namespace.
            writer.WriteElement("http://www.onvif.org/ver20/analytics/humanface", "Color", this.colorField, "http://www.onvif.org/ver10/schema", "ColorDescriptor");
            writer.WriteElementString("http://www.onvif.org/ver20/analytics/humanface", "Subtype", this.subtypeField);
            // Extra elements are written last, matching Order=3 on Any.
            writer.WriteAny(this.anyField);
        }

        /// <inheritdoc />
        protected override bool ReadXmlAttribute(SharpOnvifCommon.Xml.IXmlReader reader)
        {
            // Returns true for every attribute, so none is reported as unhandled. Each attribute
            // is added to AnyAttr in the order it is read.
            reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
            return true;
        }

        /// <inheritdoc />
        protected override bool ReadXmlElement(SharpOnvifCommon.Xml.IXmlReader reader)
        {
            switch (reader.LocalName)
            {
                case "Wear":
                    // A Wear element from another namespace is not taken as Wear. It falls through
                    // to default and is kept in Any, and the same check guards Color and Subtype.
                    if ((reader.NamespaceUri != "http://www.onvif.org/ver20/analytics/humanface")) goto default;
                    this.wearField = reader.ToBoolean(reader.ReadElementText());
                    this.wearFieldSpecified = true;
                    return true;
                case "Color":
                    if ((reader.NamespaceUri != "http://www.onvif.org/ver20/analytics/humanface")) goto default;
                    // A new ColorDescriptor from the factory is filled from the element and
                    // assigned over any earlier Color, so a repeated Color element keeps only the
                    // last one.
                    this.colorField = reader.ReadElementObject(() => new ColorDescriptor());
                    return true;
                case "Subtype":
                    if ((reader.NamespaceUri != "http://www.onvif.org/ver20/analytics/humanface")) goto default;
                    this.subtypeField = reader.ReadElementText();
                    return true;
                default:
                    // Unknown elements are kept rather than refused, so this method returns true
                    // for every element.
                    reader.Append(ref this.anyField, reader.ReadAnyElement());
                    return true;
            }
        }

        /// <inheritdoc />
        protected override void EndXmlRead(SharpOnvifCommon.Xml.IXmlReader reader)
        {
            // Hands both arrays that Append built up during reading to Trim.
            reader.Trim(ref this.anyField);
            reader.Trim(ref this.anyAttrField);
        }
        
        /// <summary>Gets the ordered list of XML member descriptors for this contract.</summary>
        /// <returns>The read-only list of <see cref="SharpOnvifCommon.Xml.XmlMember"/> values.</returns>
        public static global::System.Collections.Generic.IReadOnlyList<SharpOnvifCommon.Xml.XmlMember> GetXmlMembers()
        {
            // Fast path: once the table has been built, the cached array is returned with no lock
            // and no allocation.
            SharpOnvifCommon.Xml.XmlMember[] members = s_xmlMembers;
            if ((members == null))
            {
                // LazyInitializer keeps only the first array stored into s_xmlMembers and returns
                // that array to every racing caller, even if BuildXmlMembers ran more than once.
                return global::System.Threading.LazyInitializer.EnsureInitialized(ref s_xmlMembers, new global::System.Func<SharpOnvifCommon.Xml.XmlMember[]>(BuildXmlMembers));
            }
            return members;
        }

        /// <inheritdoc />
        public override global::System.Collections.Generic.IReadOnlyList<SharpOnvifCommon.Xml.XmlMember> XmlMembers
        {
            get
            {
                return GetXmlMembers();
            }
        }
        
        /// <inheritdoc />
        public override SharpOnvifCommon.Xml.XmlContract CreateXmlInstance()
        {
            return new AccessoryDescription();
        }
        
        static SharpOnvifCommon.Xml.XmlMember[] BuildXmlMembers()
        {
            // Builds one descriptor per serialized property: the three elements, Any and AnyAttr.
            // The element Order values 0 to 3 follow the sequence that WriteXmlContent writes in.
            SharpOnvifCommon.Xml.XmlMember[] members = new SharpOnvifCommon.Xml.XmlMember[5];
            // Wear is the only entry that passes a getter and setter for WearSpecified. Both of
            // its factories return default(bool), which is false.
            members[0] = new SharpOnvifCommon.Xml.XmlMember("Wear", SharpOnvifCommon.Xml.XmlMemberKind.Element, typeof(bool), typeof(bool), SharpOnvifCommon.Xml.XmlValueKind.Primitive, false, "Wear", "http://www.onvif.org/ver20/analytics/humanface", 0, true, o => ((AccessoryDescription)o).Wear, (o, v) => ((AccessoryDescription)o).Wear = (bool)v, o => ((AccessoryDescription)o).WearSpecified, (o, v) => ((AccessoryDescription)o).WearSpecified = (bool)v, () => default(bool), () => default(bool), null, null, null, null);
            members[1] = new SharpOnvifCommon.Xml.XmlMember("Color", SharpOnvifCommon.Xml.XmlMemberKind.Element, typeof(SharpOnvifCommon.Onvif.ColorDescriptor), typeof(SharpOnvifCommon.Onvif.ColorDescriptor), SharpOnvifCommon.Xml.XmlValueKind.Contract, false, "Color", "http://www.onvif.org/ver20/analytics/humanface", 1, true, o => ((AccessoryDescription)o).Color, (o, v) => ((AccessoryDescription)o).Color = (SharpOnvifCommon.Onvif.ColorDescriptor)v, null, null, () => new SharpOnvifCommon.Onvif.ColorDescriptor(), () => new SharpOnvifCommon.Onvif.ColorDescriptor(), null, null, null, null);
            members[2] = new SharpOnvifCommon.Xml.XmlMember("Subtype", SharpOnvifCommon.Xml.XmlMemberKind.Element, typeof(string), typeof(string), SharpOnvifCommon.Xml.XmlValueKind.Primitive, false, "Subtype", "http://www.onvif.org/ver20/analytics/humanface", 2, true, o => ((AccessoryDescription)o).Subtype, (o, v) => ((AccessoryDescription)o).Subtype = (string)v, null, null, null, null, null, null, null, null);
            // The array entries pass an empty-array factory and an n => new T[n] factory that
            // makes an array of a given length.
            members[3] = new SharpOnvifCommon.Xml.XmlMember("Any", SharpOnvifCommon.Xml.XmlMemberKind.AnyElement, typeof(global::System.Xml.XmlElement[]), typeof(global::System.Xml.XmlElement), SharpOnvifCommon.Xml.XmlValueKind.XmlElement, true, null, null, 3, false, o => ((AccessoryDescription)o).Any, (o, v) => ((AccessoryDescription)o).Any = (global::System.Xml.XmlElement[])v, null, null, () => new global::System.Xml.XmlElement[0], null, n => new global::System.Xml.XmlElement[n], null, null, null);
            members[4] = new SharpOnvifCommon.Xml.XmlMember("AnyAttr", SharpOnvifCommon.Xml.XmlMemberKind.AnyAttribute, typeof(global::System.Xml.XmlAttribute[]), typeof(global::System.Xml.XmlAttribute), SharpOnvifCommon.Xml.XmlValueKind.XmlAttribute, true, null, null, 0, true, o => ((AccessoryDescription)o).AnyAttr, (o, v) => ((AccessoryDescription)o).AnyAttr = (global::System.Xml.XmlAttribute[])v, null, null, () => new global::System.Xml.XmlAttribute[0], null, n => new global::System.Xml.XmlAttribute[n], null, null, null);
            return members;
        }
    }
}
