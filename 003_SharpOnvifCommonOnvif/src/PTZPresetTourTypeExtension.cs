/*
 * Holds arbitrary XML child elements for the PTZPresetTourTypeExtension schema type and moves them
 * between XML and the Any array through the XmlContract hooks. On read, ReadXmlElement runs once
 * per child element and appends each one to anyField, then EndXmlRead passes that array to the
 * reader's Trim. On write, WriteXmlContent emits the stored elements, and GetXmlMembers exposes
 * the same Any member as a cached descriptor list.
 */
namespace SharpOnvifCommon.Onvif
{
    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public class PTZPresetTourTypeExtension : SharpOnvifCommon.Xml.XmlContract
    {
        
        /// <summary>
        /// Stays null until a child element is read or a caller sets Any; the property stores and
        /// returns this same array reference, with no copy.
        /// </summary>
        private System.Xml.XmlElement[] anyField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAnyElementAttribute(Namespace="http://www.onvif.org/ver10/schema", Order=0)]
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

        protected override string XmlTypeName => "PTZPresetTourTypeExtension";

        protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

        protected override void WriteXmlContent(SharpOnvifCommon.Xml.IXmlWriter writer)
        {
            writer.WriteAny(this.anyField);
        }

        /// <summary>
        /// Returns true for every child element whatever its name or namespace, so a document with
        /// three unknown children yields three entries in Any, in document order.
        /// </summary>
        protected override bool ReadXmlElement(SharpOnvifCommon.Xml.IXmlReader reader)
        {
            reader.Append(ref this.anyField, reader.ReadAnyElement());
            return true;
        }

        protected override void EndXmlRead(SharpOnvifCommon.Xml.IXmlReader reader)
        {
            // Runs after all children are read; passing the field by reference lets the reader
            // replace the array built up through Append.
            reader.Trim(ref this.anyField);
        }

        public override System.Collections.Generic.IReadOnlyList<SharpOnvifCommon.Xml.XmlMember> XmlMembers => GetXmlMembers();

        /// <summary>
        /// LazyInitializer builds the descriptor array on the first call and stores it in
        /// s_xmlMembers; later calls, from any instance, return that cached array.
        /// </summary>
        public static System.Collections.Generic.IReadOnlyList<SharpOnvifCommon.Xml.XmlMember> GetXmlMembers() => 
            System.Threading.LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);

        public override SharpOnvifCommon.Xml.XmlContract CreateXmlInstance() => new PTZPresetTourTypeExtension();

        private static SharpOnvifCommon.Xml.XmlMember[] BuildXmlMembers() => new SharpOnvifCommon.Xml.XmlMember[] { new SharpOnvifCommon.Xml.XmlMember("Any", SharpOnvifCommon.Xml.XmlMemberKind.AnyElement, typeof(System.Xml.XmlElement[]), typeof(System.Xml.XmlElement), SharpOnvifCommon.Xml.XmlValueKind.XmlElement, isArray: true, null, null, 0, false, (SharpOnvifCommon.Xml.XmlContract o) => ((PTZPresetTourTypeExtension)o).Any, delegate (SharpOnvifCommon.Xml.XmlContract o, object value) { ((PTZPresetTourTypeExtension)o).Any = (System.Xml.XmlElement[])value; }, null, null, () => new System.Xml.XmlElement[0], null, (int n) => new System.Xml.XmlElement[n], null, null, null) };

    }
}
