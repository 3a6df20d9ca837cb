namespace SharpOnvifCommon.Onvif {
    using System.Collections.Generic;
    using System.Threading;
    using System.Xml.Serialization;
    using SharpOnvifCommon.Xml;

    #pragma warning disable 1591

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public class CertificateGenerationParameters : SharpOnvifCommon.Xml.XmlContract {
        
        private string certificateIDField;
        
        private string subjectField;
        
        /// <summary>
        /// Token text, not a parsed date. An empty or malformed value is stored and written as it
        /// is, and the same holds for ValidNotAfter.
        /// </summary>
        private string validNotBeforeField;
        
        private string validNotAfterField;
        
        /// <summary>
        /// Set only when an ONVIF-namespace Extension element is read. Otherwise it keeps the
        /// default null.
        /// </summary>
        private CertificateGenerationParametersExtension extensionField;
        
        private System.Xml.XmlAttribute[] anyAttrField;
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
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string Subject {
            get {
                return this.subjectField;
            }
            set {
                this.subjectField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2, DataType="token")]
        public string ValidNotBefore {
            get {
                return this.validNotBeforeField;
            }
            set {
                this.validNotBeforeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3, DataType="token")]
        public string ValidNotAfter {
            get {
                return this.validNotAfterField;
            }
            set {
                this.validNotAfterField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public CertificateGenerationParametersExtension Extension {
            get {
                return this.extensionField;
            }
            set {
                this.extensionField = value;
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
                return "CertificateGenerationParameters";
            }
        }
        protected override string XmlTypeNamespace {
            get {
                return "http://www.onvif.org/ver10/schema";
            }
        }
        protected override void WriteXmlAttributes(IXmlWriter writer) {
            // There are no named attributes, so the start tag carries only the captured extra
            // attributes.
            writer.WriteAnyAttributes(this.anyAttrField);
        }
        protected override void WriteXmlContent(IXmlWriter writer) {
            // These calls follow Order 0 to 4. Reordering them changes the element sequence in the
            // output.
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "CertificateID", this.certificateIDField);
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "Subject", this.subjectField);
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "ValidNotBefore", this.validNotBeforeField);
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "ValidNotAfter", this.validNotAfterField);
            writer.WriteElement("http://www.onvif.org/ver10/schema", "Extension", this.extensionField, "http://www.onvif.org/ver10/schema", "CertificateGenerationParametersExtension");
        }
        protected override bool ReadXmlAttribute(IXmlReader reader) {
            // Every attribute, whatever its name or namespace, is appended to AnyAttr and reported
            // as handled.
            reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
            return true;
        }
        protected override bool ReadXmlElement(IXmlReader reader) {
            switch (reader.LocalName) {
                case "CertificateID":
                    // Each case tests the namespace before reading. A mismatch breaks to the false
                    // return, so, for example, a Subject in another namespace is left unread.
                    if (reader.NamespaceUri != "http://www.onvif.org/ver10/schema") break;
                    this.certificateIDField = reader.ReadElementText();
                    return true;
                case "Subject":
                    if (reader.NamespaceUri != "http://www.onvif.org/ver10/schema") break;
                    this.subjectField = reader.ReadElementText();
                    return true;
                case "ValidNotBefore":
                    if (reader.NamespaceUri != "http://www.onvif.org/ver10/schema") break;
                    this.validNotBeforeField = reader.ReadElementText();
                    return true;
                case "ValidNotAfter":
                    if (reader.NamespaceUri != "http://www.onvif.org/ver10/schema") break;
                    this.validNotAfterField = reader.ReadElementText();
                    return true;
                case "Extension":
                    if (!(reader.NamespaceUri != "http://www.onvif.org/ver10/schema")) {
                        // The factory supplies the extension instance that receives the nested
                        // element and any children it holds.
                        this.extensionField = reader.ReadElementObject(static () => new CertificateGenerationParametersExtension());
                        return true;
                    }
                    break;
            }
            // Unmatched children are reported as not consumed. This type has no Any array to keep
            // them.
            return false;
        }
        protected override void EndXmlRead(IXmlReader reader) {
            // Only the attribute array is trimmed, since it is the only one filled through Append.
            reader.Trim(ref this.anyAttrField);
        }
        public static IReadOnlyList<XmlMember> GetXmlMembers() {
            // LazyInitializer stores one table in s_xmlMembers, and every caller gets that same
            // array even if the builder runs twice under a race.
            return LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);
        }
        public override IReadOnlyList<XmlMember> XmlMembers => GetXmlMembers();
        public override XmlContract CreateXmlInstance() => new CertificateGenerationParameters();
        private static XmlMember[] BuildXmlMembers() {
            // The order values 0 to 4 match the XmlElement attributes. Every entry passes true in
            // the tenth position, where CellLayout's elements pass false. Extension alone carries
            // contract factories, and AnyAttr alone carries the empty-array and sized-array
            // factories.
            return new XmlMember[] {
                new XmlMember("CertificateID", XmlMemberKind.Element, typeof(string), typeof(string), XmlValueKind.Primitive, false, "CertificateID", "http://www.onvif.org/ver10/schema", 0, true, o => ((CertificateGenerationParameters)o).CertificateID, (o, v) => ((CertificateGenerationParameters)o).CertificateID = (string)v, null, null, null, null, null, null, null, null),
                new XmlMember("Subject", XmlMemberKind.Element, typeof(string), typeof(string), XmlValueKind.Primitive, false, "Subject", "http://www.onvif.org/ver10/schema", 1, true, o => ((CertificateGenerationParameters)o).Subject, (o, v) => ((CertificateGenerationParameters)o).Subject = (string)v, null, null, null, null, null, null, null, null),
                new XmlMember("ValidNotBefore", XmlMemberKind.Element, typeof(string), typeof(string), XmlValueKind.Primitive, false, "ValidNotBefore", "http://www.onvif.org/ver10/schema", 2, true, o => ((CertificateGenerationParameters)o).ValidNotBefore, (o, v) => ((CertificateGenerationParameters)o).ValidNotBefore = (string)v, null, null, null, null, null, null, null, null),
                new XmlMember("ValidNotAfter", XmlMemberKind.Element, typeof(string), typeof(string), XmlValueKind.Primitive, false, "ValidNotAfter", "http://www.onvif.org/ver10/schema", 3, true, o => ((CertificateGenerationParameters)o).ValidNotAfter, (o, v) => ((CertificateGenerationParameters)o).ValidNotAfter = (string)v, null, null, null, null, null, null, null, null),
                new XmlMember("Extension", XmlMemberKind.Element, typeof(CertificateGenerationParametersExtension), typeof(CertificateGenerationParametersExtension), XmlValueKind.Contract, false, "Extension", "http://www.onvif.org/ver10/schema", 4, true, o => ((CertificateGenerationParameters)o).Extension, (o, v) => ((CertificateGenerationParameters)o).Extension = (CertificateGenerationParametersExtension)v, null, null, static () => new CertificateGenerationParametersExtension(), static () => (object)new CertificateGenerationParametersExtension(), null, null, null, null),
                new XmlMember("AnyAttr", XmlMemberKind.AnyAttribute, typeof(System.Xml.XmlAttribute[]), typeof(System.Xml.XmlAttribute), XmlValueKind.XmlAttribute, true, "", null, 0, true, o => ((CertificateGenerationParameters)o).AnyAttr, (o, v) => ((CertificateGenerationParameters)o).AnyAttr = (System.Xml.XmlAttribute[])v, null, null, static () => (System.Array)new System.Xml.XmlAttribute[0], null, n => new System.Xml.XmlAttribute[n], null, null, null)
            };
        }
    }
}
