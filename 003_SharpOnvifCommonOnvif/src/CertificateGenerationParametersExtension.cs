namespace SharpOnvifCommon.Onvif {
    using System.Collections.Generic;
    using System.Threading;
    using System.Xml.Serialization;
    using SharpOnvifCommon.Xml;

    #pragma warning disable 1591

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public class CertificateGenerationParametersExtension : SharpOnvifCommon.Xml.XmlContract {
        
        private System.Xml.XmlElement[] anyField;
        private static SharpOnvifCommon.Xml.XmlMember[] s_xmlMembers;
        
        [System.Xml.Serialization.XmlAnyElementAttribute(Order=0)]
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
                return "CertificateGenerationParametersExtension";
            }
        }
        protected override string XmlTypeNamespace {
            get {
                return "http://www.onvif.org/ver10/schema";
            }
        }
        protected override void WriteXmlContent(IXmlWriter writer) {
            writer.WriteAny(this.anyField);
        }
        protected override bool ReadXmlElement(IXmlReader reader) {
            // Every child is taken, whatever its name or namespace, so this method always returns
            // true and never leaves an element unconsumed.
            reader.Append(ref this.anyField, reader.ReadAnyElement());
            return true;
        }
        protected override void EndXmlRead(IXmlReader reader) {
            // Runs once after the last child, when Append has finished filling the array.
            reader.Trim(ref this.anyField);
        }
        public static IReadOnlyList<XmlMember> GetXmlMembers() {
            // Built on first use. Concurrent first callers still all receive the one array stored
            // in s_xmlMembers.
            return LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);
        }
        public override IReadOnlyList<XmlMember> XmlMembers => GetXmlMembers();
        public override XmlContract CreateXmlInstance() => new CertificateGenerationParametersExtension();
        private static XmlMember[] BuildXmlMembers() {
            // The single Any entry has order 0. Its factories supply an empty array and an array
            // of a requested length, for example three slots from n => new XmlElement[n] with n =
            // 3.
            return new XmlMember[] {
                new XmlMember("Any", XmlMemberKind.AnyElement, typeof(System.Xml.XmlElement[]), typeof(System.Xml.XmlElement), XmlValueKind.XmlElement, true, "", null, 0, false, o => ((CertificateGenerationParametersExtension)o).Any, (o, v) => ((CertificateGenerationParametersExtension)o).Any = (System.Xml.XmlElement[])v, null, null, static () => (System.Array)new System.Xml.XmlElement[0], null, n => new System.Xml.XmlElement[n], null, null, null)
            };
        }
    }
}
