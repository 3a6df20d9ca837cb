/*
 * Keeps arbitrary XML child elements for the PTZSpacesExtension schema type and round-trips them
 * through the XmlContract hooks. ReadXmlElement appends every child to anyField, EndXmlRead hands
 * the array to the reader's Trim, and WriteXmlContent writes the stored elements back out.
 * GetXmlMembers describes the single Any member through a lazily built, shared descriptor array.
 */
namespace SharpOnvifCommon.Onvif
{
    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public class PTZSpacesExtension : SharpOnvifCommon.Xml.XmlContract
    {
        
        /// <summary>
        /// Null until a child is read or Any is set; the property returns and stores this same
        /// reference, so no copy is made.
        /// </summary>
        private System.Xml.XmlElement[] anyField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAnyElementAttribute(Order=0)]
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

        private static SharpOnvifCommon.Xml.XmlMember[] s_xmlMembers;

        protected override string XmlTypeName => "PTZSpacesExtension";

        protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

        protected override void WriteXmlContent(SharpOnvifCommon.Xml.IXmlWriter writer)
        {
            writer.WriteAny(this.anyField);
        }

        /// <summary>
        /// Claims every child element regardless of name or namespace and always returns true,
        /// appending each in document order; two children give a two-entry array.
        /// </summary>
        protected override bool ReadXmlElement(SharpOnvifCommon.Xml.IXmlReader reader)
        {
            reader.Append(ref this.anyField, reader.ReadAnyElement());
            return true;
        }

        /// <summary>
        /// Called once all children are read; the ref parameter lets the reader replace the
        /// accumulated array.
        /// </summary>
        protected override void EndXmlRead(SharpOnvifCommon.Xml.IXmlReader reader)
        {
            reader.Trim(ref this.anyField);
        }

        public override System.Collections.Generic.IReadOnlyList<SharpOnvifCommon.Xml.XmlMember> XmlMembers => GetXmlMembers();

        /// <summary>
        /// The first call builds the descriptor list through BuildXmlMembers into s_xmlMembers;
        /// afterwards all instances share that cached array.
        /// </summary>
        public static System.Collections.Generic.IReadOnlyList<SharpOnvifCommon.Xml.XmlMember> GetXmlMembers() => 
            System.Threading.LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);

        public override SharpOnvifCommon.Xml.XmlContract CreateXmlInstance() => new PTZSpacesExtension();

        private static SharpOnvifCommon.Xml.XmlMember[] BuildXmlMembers() => new SharpOnvifCommon.Xml.XmlMember[] { new SharpOnvifCommon.Xml.XmlMember("Any", SharpOnvifCommon.Xml.XmlMemberKind.AnyElement, typeof(System.Xml.XmlElement[]), typeof(System.Xml.XmlElement), SharpOnvifCommon.Xml.XmlValueKind.XmlElement, isArray: true, null, null, 0, false, (SharpOnvifCommon.Xml.XmlContract o) => ((PTZSpacesExtension)o).Any, delegate (SharpOnvifCommon.Xml.XmlContract o, object value) { ((PTZSpacesExtension)o).Any = (System.Xml.XmlElement[])value; }, null, null, () => new System.Xml.XmlElement[0], null, (int n) => new System.Xml.XmlElement[n], null, null, null) };

    }
}
