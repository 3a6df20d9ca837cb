/*
 * Holds the ActionEngineEventPayload type of the ONVIF ver10 schema: a request envelope, a
 * response envelope, a fault and an extension, each held as a nested contract object. Writing
 * emits the attributes from AnyAttr and then the four elements in schema order. Reading fills a
 * field only when both the local name and the ver10 schema namespace match. Unlike types that keep
 * extra elements, this one has no Any array, so ReadXmlElement returns false for anything it does
 * not recognize. The static member table from BuildXmlMembers describes the same fields and
 * accessors and is built at most once per process.
 */
#pragma warning disable CS1591

namespace SharpOnvifCommon.Onvif
{
    /// <summary>Implements the URN-announced ONVIF XML type &lt;b&gt;http://www.onvif.org/ver10/schema#ActionEngineEventPayload&lt;/b&gt;.</summary>
    [global::System.Xml.Serialization.XmlType(Namespace="http://www.onvif.org/ver10/schema")]
    public class ActionEngineEventPayload: SharpOnvifCommon.Xml.XmlContract
    {
        
        /// <summary>
        /// RequestInfo and ResponseInfo share the Envelope type but are told apart only by their
        /// element local names.
        /// </summary>
        private Envelope requestInfoField;
        
        private Envelope responseInfoField;
        
        /// <summary>
        /// Content of the Fault element, typed as the Fault contract.
        /// </summary>
        private Fault faultField;
        
        /// <summary>
        /// Nested extension object. Its own class captures any elements and attributes placed
        /// inside the Extension element.
        /// </summary>
        private ActionEngineEventPayloadExtension extensionField;
        
        /// <summary>
        /// The only extension array here. It holds every attribute read, because ReadXmlAttribute
        /// accepts all of them.
        /// </summary>
        private global::System.Xml.XmlAttribute[] anyAttrField;

        /// <summary>
        /// Descriptor cache shared by all instances. It stays null until GetXmlMembers first builds
        /// it.
        /// </summary>
        private static SharpOnvifCommon.Xml.XmlMember[] s_xmlMembers;

        /// <summary>Gets or sets the &lt;b&gt;RequestInfo&lt;/b&gt; element value.</summary>
        [global::System.Xml.Serialization.XmlElement(Order=0)]
        public Envelope RequestInfo {
            get {
                return this.requestInfoField;
            }
            set {
                this.requestInfoField = value;
            }
        }
        
        /// <summary>Gets or sets the &lt;b&gt;ResponseInfo&lt;/b&gt; element value.</summary>
        [global::System.Xml.Serialization.XmlElement(Order=1)]
        public Envelope ResponseInfo {
            get {
                return this.responseInfoField;
            }
            set {
                this.responseInfoField = value;
            }
        }
        
        /// <summary>Gets or sets the &lt;b&gt;Fault&lt;/b&gt; element value.</summary>
        [global::System.Xml.Serialization.XmlElement(Order=2)]
        public Fault Fault {
            get {
                return this.faultField;
            }
            set {
                this.faultField = value;
            }
        }
        
        /// <summary>Gets or sets the &lt;b&gt;Extension&lt;/b&gt; element value.</summary>
        [global::System.Xml.Serialization.XmlElement(Order=3)]
        public ActionEngineEventPayloadExtension Extension {
            get {
                return this.extensionField;
            }
            set {
                this.extensionField = value;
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
                return "ActionEngineEventPayload";
            }
        }
        /// <inheritdoc />
        protected override string XmlTypeNamespace
        {
            get
            {
                return "http://www.onvif.org/ver10/schema";
            }
        }

        /// <inheritdoc />
        protected override void WriteXmlAttributes(SharpOnvifCommon.Xml.IXmlWriter writer)
        {
            // Attributes are written before any element content.
            writer.WriteAnyAttributes(this.anyAttrField);
        }

        /// <inheritdoc />
        protected override void WriteXmlContent(SharpOnvifCommon.Xml.IXmlWriter writer)
        {
            // The four elements are written in the same sequence as their Order values 0 to 3.
            // None has a specified flag, so each write call is made whatever the field holds.
            writer.WriteElement("http://www.onvif.org/ver10/schema", "RequestInfo", this.requestInfoField, "http://www.w3.org/2003/05/soap-envelope", "Envelope");
            writer.WriteElement("http://www.onvif.org/ver10/schema", "ResponseInfo", this.responseInfoField, "http://www.w3.org/2003/05/soap-envelope", "Envelope");
            // The element is in the ver10 schema namespace, while its content type, named by the
            // last two arguments, is Fault from the SOAP 1.2 envelope namespace.
            writer.WriteElement("http://www.onvif.org/ver10/schema", "Fault", this.faultField, "http://www.w3.org/2003/05/soap-envelope", "Fault");
            writer.WriteElement("http://www.onvif.org/ver10/schema", "Extension", this.extensionField, "http://www.onvif.org/ver10/schema", "ActionEngineEventPayloadExtension");
        }

        /// <inheritdoc />
        protected override bool ReadXmlAttribute(SharpOnvifCommon.Xml.IXmlReader reader)
        {
            // Returns true for every attribute, so all attributes end up in AnyAttr in the order
            // they are read.
            reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
            return true;
        }

        /// <inheritdoc />
        protected override bool ReadXmlElement(SharpOnvifCommon.Xml.IXmlReader reader)
        {
            switch (reader.LocalName)
            {
                case "RequestInfo":
                    // An element with this local name but another namespace goes to default and is
                    // reported as not handled. The same check applies to the other three cases.
                    if ((reader.NamespaceUri != "http://www.onvif.org/ver10/schema")) goto default;
                    // Each read creates a new Envelope and assigns it over any earlier value, so a
                    // repeated RequestInfo keeps only the last one.
                    this.requestInfoField = reader.ReadElementObject(() => new Envelope());
                    return true;
                case "ResponseInfo":
                    if ((reader.NamespaceUri != "http://www.onvif.org/ver10/schema")) goto default;
                    // ResponseInfo is read through the same Envelope factory as RequestInfo and is
                    // stored in its own field.
                    this.responseInfoField = reader.ReadElementObject(() => new Envelope());
                    return true;
                case "Fault":
                    if ((reader.NamespaceUri != "http://www.onvif.org/ver10/schema")) goto default;
                    this.faultField = reader.ReadElementObject(() => new Fault());
                    return true;
                case "Extension":
                    if ((reader.NamespaceUri != "http://www.onvif.org/ver10/schema")) goto default;
                    // The extension object reads its own children, which are all kept in its Any
                    // and AnyAttr arrays.
                    this.extensionField = reader.ReadElementObject(() => new ActionEngineEventPayloadExtension());
                    return true;
                default:
                    // Unrecognized elements are not stored on this object, because this type has
                    // no Any field to hold them.
                    return false;
            }
        }

        /// <inheritdoc />
        protected override void EndXmlRead(SharpOnvifCommon.Xml.IXmlReader reader)
        {
            // Only the attribute array needs Trim here, since no element array is built up during
            // reading.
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
                // it to every racing caller, even if BuildXmlMembers ran more than once.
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
            return new ActionEngineEventPayload();
        }
        
        static SharpOnvifCommon.Xml.XmlMember[] BuildXmlMembers()
        {
            // Builds five descriptors: the four contract elements, with Order 0 to 3 matching the
            // write sequence, and AnyAttr.
            SharpOnvifCommon.Xml.XmlMember[] members = new SharpOnvifCommon.Xml.XmlMember[5];
            // Contract-valued entries pass two factories, each of which creates a new instance of
            // the element's class. None passes a specified getter or setter.
            members[0] = new SharpOnvifCommon.Xml.XmlMember("RequestInfo", SharpOnvifCommon.Xml.XmlMemberKind.Element, typeof(SharpOnvifCommon.Onvif.Envelope), typeof(SharpOnvifCommon.Onvif.Envelope), SharpOnvifCommon.Xml.XmlValueKind.Contract, false, "RequestInfo", "http://www.onvif.org/ver10/schema", 0, true, o => ((ActionEngineEventPayload)o).RequestInfo, (o, v) => ((ActionEngineEventPayload)o).RequestInfo = (SharpOnvifCommon.Onvif.Envelope)v, null, null, () => new SharpOnvifCommon.Onvif.Envelope(), () => new SharpOnvifCommon.Onvif.Envelope(), null, null, null, null);
            members[1] = new SharpOnvifCommon.Xml.XmlMember("ResponseInfo", SharpOnvifCommon.Xml.XmlMemberKind.Element, typeof(SharpOnvifCommon.Onvif.Envelope), typeof(SharpOnvifCommon.Onvif.Envelope), SharpOnvifCommon.Xml.XmlValueKind.Contract, false, "ResponseInfo", "http://www.onvif.org/ver10/schema", 1, true, o => ((ActionEngineEventPayload)o).ResponseInfo, (o, v) => ((ActionEngineEventPayload)o).ResponseInfo = (SharpOnvifCommon.Onvif.Envelope)v, null, null, () => new SharpOnvifCommon.Onvif.Envelope(), () => new SharpOnvifCommon.Onvif.Envelope(), null, null, null, null);
            members[2] = new SharpOnvifCommon.Xml.XmlMember("Fault", SharpOnvifCommon.Xml.XmlMemberKind.Element, typeof(SharpOnvifCommon.Onvif.Fault), typeof(SharpOnvifCommon.Onvif.Fault), SharpOnvifCommon.Xml.XmlValueKind.Contract, false, "Fault", "http://www.onvif.org/ver10/schema", 2, true, o => ((ActionEngineEventPayload)o).Fault, (o, v) => ((ActionEngineEventPayload)o).Fault = (SharpOnvifCommon.Onvif.Fault)v, null, null, () => new SharpOnvifCommon.Onvif.Fault(), () => new SharpOnvifCommon.Onvif.Fault(), null, null, null, null);
            members[3] = new SharpOnvifCommon.Xml.XmlMember("Extension", SharpOnvifCommon.Xml.XmlMemberKind.Element, typeof(SharpOnvifCommon.Onvif.ActionEngineEventPayloadExtension), typeof(SharpOnvifCommon.Onvif.ActionEngineEventPayloadExtension), SharpOnvifCommon.Xml.XmlValueKind.Contract, false, "Extension", "http://www.onvif.org/ver10/schema", 3, true, o => ((ActionEngineEventPayload)o).Extension, (o, v) => ((ActionEngineEventPayload)o).Extension = (SharpOnvifCommon.Onvif.ActionEngineEventPayloadExtension)v, null, null, () => new SharpOnvifCommon.Onvif.ActionEngineEventPayloadExtension(), () => new SharpOnvifCommon.Onvif.ActionEngineEventPayloadExtension(), null, null, null, null);
            // The attribute entry passes an empty-array factory and an n => new XmlAttribute[n]
            // factory instead of object factories.
            members[4] = new SharpOnvifCommon.Xml.XmlMember("AnyAttr", SharpOnvifCommon.Xml.XmlMemberKind.AnyAttribute, typeof(global::System.Xml.XmlAttribute[]), typeof(global::System.Xml.XmlAttribute), SharpOnvifCommon.Xml.XmlValueKind.XmlAttribute, true, null, null, 0, true, o => ((ActionEngineEventPayload)o).AnyAttr, (o, v) => ((ActionEngineEventPayload)o).AnyAttr = (global::System.Xml.XmlAttribute[])v, null, null, () => new global::System.Xml.XmlAttribute[0], null, n => new global::System.Xml.XmlAttribute[n], null, null, null);
            return members;
        }
    }
}
