namespace SharpOnvifCommon.Onvif {
    using System.Collections.Generic;
    using System.Threading;
    using System.Xml.Serialization;
    using SharpOnvifCommon.Xml;

    #pragma warning disable 1591

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public class Certificate : SharpOnvifCommon.Xml.XmlContract {
        
        private string certificateIDField;
        
        private BinaryData certificate1Field;
        private static SharpOnvifCommon.Xml.XmlMember[] s_xmlMembers;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0, DataType="token")]
        public string CertificateID {
            get {
                return this.certificateIDField;
            }
            set {
                this.certificateIDField = value;
            }
        }
        
        /// <summary>
        /// The property is named Certificate1 because C# forbids a member named like its enclosing
        /// type. The XML element name stays Certificate.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("Certificate", Order=1)]
        public BinaryData Certificate1 {
            get {
                return this.certificate1Field;
            }
            set {
                this.certificate1Field = value;
            }
        }
        protected override string XmlTypeName {
            get {
                return "Certificate";
            }
        }
        protected override string XmlTypeNamespace {
            get {
                return "http://www.onvif.org/ver10/schema";
            }
        }
        protected override void WriteXmlContent(IXmlWriter writer) {
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "CertificateID", this.certificateIDField);
            writer.WriteElement("http://www.onvif.org/ver10/schema", "Certificate", this.certificate1Field, "http://www.onvif.org/ver10/schema", "BinaryData");
        }
        protected override bool ReadXmlElement(IXmlReader reader) {
            switch (reader.LocalName) {
                case "CertificateID":
                    // A CertificateID in another namespace breaks out of the switch to the false
                    // return instead of being read.
                    if (reader.NamespaceUri != "http://www.onvif.org/ver10/schema") break;
                    this.certificateIDField = reader.ReadElementText();
                    return true;
                case "Certificate":
                    if (!(reader.NamespaceUri != "http://www.onvif.org/ver10/schema")) {
                        // The factory supplies the BinaryData instance that receives the nested
                        // element.
                        this.certificate1Field = reader.ReadElementObject(static () => new BinaryData());
                        return true;
                    }
                    break;
            }
            // False tells the caller the element was not consumed. Unknown children are not kept
            // anywhere on this type.
            return false;
        }
        public static IReadOnlyList<XmlMember> GetXmlMembers() {
            // Built once on first use. Under a race, every caller still gets the one array stored
            // in s_xmlMembers.
            return LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);
        }
        public override IReadOnlyList<XmlMember> XmlMembers => GetXmlMembers();
        public override XmlContract CreateXmlInstance() => new Certificate();
        private static XmlMember[] BuildXmlMembers() {
            // Certificate1 maps to element name Certificate with order 1, matching the property
            // attributes. Only that entry carries contract factories.
            return new XmlMember[] {
                new XmlMember("CertificateID", XmlMemberKind.Element, typeof(string), typeof(string), XmlValueKind.Primitive, false, "CertificateID", "http://www.onvif.org/ver10/schema", 0, false, o => ((Certificate)o).CertificateID, (o, v) => ((Certificate)o).CertificateID = (string)v, null, null, null, null, null, null, null, null),
                new XmlMember("Certificate1", XmlMemberKind.Element, typeof(BinaryData), typeof(BinaryData), XmlValueKind.Contract, false, "Certificate", "http://www.onvif.org/ver10/schema", 1, false, o => ((Certificate)o).Certificate1, (o, v) => ((Certificate)o).Certificate1 = (BinaryData)v, null, null, static () => new BinaryData(), static () => (object)new BinaryData(), null, null, null, null)
            };
        }
    }
}
