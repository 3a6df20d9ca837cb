/*
 * Holds the ActionEngineEventPayloadExtension type of the ver10 schema, which has no typed members
 * and exists only to carry open content. Every child element read is added to Any and every
 * attribute read is added to AnyAttr. EndXmlRead then passes both arrays to Trim. Writing emits
 * the attributes and then the elements back in the order they are stored.
 */
#pragma warning disable CS1591

namespace SharpOnvifCommon.Onvif
{
    /// <summary>Implements the URN-announced ONVIF XML type &lt;b&gt;http://www.onvif.org/ver10/schema#ActionEngineEventPayloadExtension&lt;/b&gt;.</summary>
    [global::System.Xml.Serialization.XmlType(Namespace="http://www.onvif.org/ver10/schema")]
    public class ActionEngineEventPayloadExtension: SharpOnvifCommon.Xml.XmlContract
    {
        
        /// <summary>
        /// Receives every child element, whatever its name or namespace, since this type declares
        /// no named elements.
        /// </summary>
        private global::System.Xml.XmlElement[] anyField;
        
        /// <summary>
        /// Receives every attribute read from the Extension element.
        /// </summary>
        private global::System.Xml.XmlAttribute[] anyAttrField;

        /// <summary>
        /// Descriptor cache shared by all instances. It stays null until GetXmlMembers first builds
        /// it.
        /// </summary>
        private static SharpOnvifCommon.Xml.XmlMember[] s_xmlMembers;


        /// <summary>Gets or sets the extra element nodes if xs:any element is declared in schema.</summary>
        [global::System.Xml.Serialization.XmlAnyElement(Order=0)]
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
                return "ActionEngineEventPayloadExtension";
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
            writer.WriteAnyAttributes(this.anyAttrField);
        }

        /// <inheritdoc />
        protected override void WriteXmlContent(SharpOnvifCommon.Xml.IXmlWriter writer)
        {
            writer.WriteAny(this.anyField);
        }

        /// <inheritdoc />
        protected override bool ReadXmlAttribute(SharpOnvifCommon.Xml.IXmlReader reader)
        {
            reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
            return true;
        }

        /// <inheritdoc />
        protected override bool ReadXmlElement(SharpOnvifCommon.Xml.IXmlReader reader)
        {
            // Accepts each element without checking its name or namespace, so this method always
            // returns true and nothing is reported as unhandled.
            reader.Append(ref this.anyField, reader.ReadAnyElement());
            return true;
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
                // LazyInitializer keeps only the first array stored and returns it to every
                // caller, even if a race runs BuildXmlMembers more than once.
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
            return new ActionEngineEventPayloadExtension();
        }
        
        static SharpOnvifCommon.Xml.XmlMember[] BuildXmlMembers()
        {
            // Two descriptors, one for each extension array. Each passes an empty-array factory
            // and an n => new T[n] factory instead of object factories.
            SharpOnvifCommon.Xml.XmlMember[] members = new SharpOnvifCommon.Xml.XmlMember[2];
            members[0] = new SharpOnvifCommon.Xml.XmlMember("Any", SharpOnvifCommon.Xml.XmlMemberKind.AnyElement, typeof(global::System.Xml.XmlElement[]), typeof(global::System.Xml.XmlElement), SharpOnvifCommon.Xml.XmlValueKind.XmlElement, true, null, null, 0, false, o => ((ActionEngineEventPayloadExtension)o).Any, (o, v) => ((ActionEngineEventPayloadExtension)o).Any = (global::System.Xml.XmlElement[])v, null, null, () => new global::System.Xml.XmlElement[0], null, n => new global::System.Xml.XmlElement[n], null, null, null);
            members[1] = new SharpOnvifCommon.Xml.XmlMember("AnyAttr", SharpOnvifCommon.Xml.XmlMemberKind.AnyAttribute, typeof(global::System.Xml.XmlAttribute[]), typeof(global::System.Xml.XmlAttribute), SharpOnvifCommon.Xml.XmlValueKind.XmlAttribute, true, null, null, 0, true, o => ((ActionEngineEventPayloadExtension)o).AnyAttr, (o, v) => ((ActionEngineEventPayloadExtension)o).AnyAttr = (global::System.Xml.XmlAttribute[])v, null, null, () => new global::System.Xml.XmlAttribute[0], null, n => new global::System.Xml.XmlAttribute[n], null, null, null);
            return members;
        }
    }
}
