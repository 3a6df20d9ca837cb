/*
 * Stores an extension point as a plain list of XML elements. Every child element read is appended
 * to Any, whatever its name or namespace. Writing passes that list back to WriteAny, and
 * EndXmlRead trims the list after reading.
 */
#pragma warning disable 1591
#pragma warning disable CS0108

namespace SharpOnvifCommon.Onvif
{
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public class ImagingSettingsExtension204 : SharpOnvifCommon.Xml.XmlContract {

        private System.Xml.XmlElement[] anyField;

        [System.Xml.Serialization.XmlAnyElementAttribute(Namespace="http://www.onvif.org/ver10/schema", Order=0)]
        public System.Xml.XmlElement[] Any {
            get {
                return this.anyField;
            }
            set {
                this.anyField = value;
            }
        }

        protected override string XmlTypeName {
            get {
                return "ImagingSettingsExtension204";
            }
        }

        protected override string XmlTypeNamespace {
            get {
                return "http://www.onvif.org/ver10/schema";
            }
        }

        protected override void WriteXmlContent(SharpOnvifCommon.Xml.IXmlWriter writer)
        {
            writer.WriteAny(this.anyField);
        }

        protected override bool ReadXmlElement(SharpOnvifCommon.Xml.IXmlReader reader)
        {
            // The method appends without checking the name or namespace, and returns true for
            // every child, so this type never reports an element as unknown.
            reader.Append(ref this.anyField, reader.ReadAnyElement());
            return true;
        }

        protected override void EndXmlRead(SharpOnvifCommon.Xml.IXmlReader reader)
        {
            // Trims the same field that Append grows in ReadXmlElement.
            reader.Trim(ref this.anyField);
        }

        public static System.Collections.Generic.IReadOnlyList<SharpOnvifCommon.Xml.XmlMember> GetXmlMembers()
        {
            // The descriptor table is built once and cached in a static field shared by all
            // instances.
            return s_xmlMembers ?? (s_xmlMembers = System.Threading.LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers));
        }

        public override System.Collections.Generic.IReadOnlyList<SharpOnvifCommon.Xml.XmlMember> XmlMembers {
            get {
                return GetXmlMembers();
            }
        }

        public override SharpOnvifCommon.Xml.XmlContract CreateXmlInstance()
        {
            return new ImagingSettingsExtension204();
        }

		            private static SharpOnvifCommon.Xml.XmlMember[] s_xmlMembers;
		private static SharpOnvifCommon.Xml.XmlMember[] BuildXmlMembers()
        {
            // The single Any descriptor has an empty name and a null namespace. It supplies an
            // empty-array factory and n => new XmlElement[n] for the element list.
            return new SharpOnvifCommon.Xml.XmlMember[] {
                new SharpOnvifCommon.Xml.XmlMember("Any", SharpOnvifCommon.Xml.XmlMemberKind.AnyElement, typeof(System.Xml.XmlElement[]), typeof(System.Xml.XmlElement), SharpOnvifCommon.Xml.XmlValueKind.XmlElement, true, "", null, 0, false, o => ((ImagingSettingsExtension204)o).Any, (o, v) => ((ImagingSettingsExtension204)o).Any = (System.Xml.XmlElement[])v, null, null, () => new System.Xml.XmlElement[0], null, n => new System.Xml.XmlElement[n], null, null, null),};
        }
    }
}
#pragma warning restore 1591
