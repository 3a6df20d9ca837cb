/*
 * Maps the ONVIF schema EAPMethodConfiguration type to and from XML through the XmlContract hooks.
 * Writing emits any captured extra attributes, then the TLSConfiguration, Password and Extension
 * elements in that fixed order. Reading dispatches each child element by local name and namespace,
 * and gathers every attribute into AnyAttr. Append grows AnyAttr during a read, and EndXmlRead
 * passes it to Trim afterwards. The same four members are also described by a static XmlMember
 * table, which is built once and shared by all instances.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Xml;
using System.Xml.Serialization;
using SharpOnvifCommon.Xml;

namespace SharpOnvifCommon.Onvif
{
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class EAPMethodConfiguration : SharpOnvifCommon.Xml.XmlContract {
        
        private TLSConfiguration tLSConfigurationField;
        
        private string passwordField;
        
        private EapMethodExtension extensionField;
        
        /// <summary>
        /// Holds attributes the schema type does not define; ReadXmlAttribute appends to it and
        /// WriteXmlAttributes writes it back out.
        /// </summary>
        private System.Xml.XmlAttribute[] anyAttrField;

        [XmlElement(Order=0)]
        public TLSConfiguration TLSConfiguration {
            get {
                return this.tLSConfigurationField;
            }
            set {
                this.tLSConfigurationField = value;
            }
        }

        [XmlElement(Order=1)]
        public string Password {
            get {
                return this.passwordField;
            }
            set {
                this.passwordField = value;
            }
        }

        [XmlElement(Order=2)]
        public EapMethodExtension Extension {
            get {
                return this.extensionField;
            }
            set {
                this.extensionField = value;
            }
        }

        [XmlAnyAttribute()]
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
                return "EAPMethodConfiguration";
            }
        }

        protected override string XmlTypeNamespace {
            get {
                return "http://www.onvif.org/ver10/schema";
            }
        }

        protected override void WriteXmlAttributes(IXmlWriter writer) {
            writer.WriteAnyAttributes(this.anyAttrField);
        }

        protected override void WriteXmlContent(IXmlWriter writer) {
            // The element order here matches the Order values 0, 1 and 2 on the properties and the
            // numbers in BuildXmlMembers, so changing one without the others makes the write order
            // disagree with the declared sequence.
            writer.WriteElement("http://www.onvif.org/ver10/schema", "TLSConfiguration", this.tLSConfigurationField, "http://www.onvif.org/ver10/schema", "TLSConfiguration");
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "Password", this.passwordField);
            writer.WriteElement("http://www.onvif.org/ver10/schema", "Extension", this.extensionField, "http://www.onvif.org/ver10/schema", "EapMethodExtension");
        }

        /// <summary>
        /// Claims every attribute unconditionally, so none is reported as unhandled; each one is
        /// appended to anyAttrField in document order.
        /// </summary>
        protected override bool ReadXmlAttribute(IXmlReader reader) {
            reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
            return true;
        }

        /// <summary>
        /// Matches on local name first and namespace second. A known name in another namespace
        /// breaks out of the switch and, like an unknown name, returns false, so the element is not
        /// consumed here. A repeated element overwrites the earlier value, so the last one wins.
        /// </summary>
        protected override bool ReadXmlElement(IXmlReader reader) {
            switch (reader.LocalName) {
                case "TLSConfiguration":
                    if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema")) {
                        this.tLSConfigurationField = reader.ReadElementObject(() => ( new TLSConfiguration()));
                        return true;
                    }
                    break;
                case "Password":
                    if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema")) {
                        this.passwordField = reader.ReadElementText();
                        return true;
                    }
                    break;
                case "Extension":
                    if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema")) {
                        this.extensionField = reader.ReadElementObject(() => ( new EapMethodExtension()));
                        return true;
                    }
                    break;
            }
            return false;
        }

        /// <summary>
        /// Runs after reading; anyAttrField is the only array grown by Append in this type, and it
        /// is passed to Trim here.
        /// </summary>
        protected override void EndXmlRead(IXmlReader reader) {
            reader.Trim(ref this.anyAttrField);
        }

        /// <summary>
        /// Shared across instances. LazyInitializer.EnsureInitialized builds it on first use; if
        /// threads race, BuildXmlMembers may run more than once, but only one array is stored and
        /// returned.
        /// </summary>
        private static XmlMember[]? s_xmlMembers;
        public static IReadOnlyList<XmlMember> GetXmlMembers() {
            return LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);
        }

        public override IReadOnlyList<XmlMember> XmlMembers => GetXmlMembers();
        /// <summary>
        /// Returns a fresh empty instance, so code that holds only an XmlContract can create
        /// another object of this type.
        /// </summary>
        public override XmlContract CreateXmlInstance() {
            return new EAPMethodConfiguration();
        }

        /// <summary>
        /// Each entry carries the member name, the element name, the namespace, a number matching
        /// its Order attribute, and a typed getter and setter. The two contract-typed members also
        /// supply factories for new child objects. AnyAttr has no element name or namespace and
        /// supplies empty and sized array factories.
        /// </summary>
        private static XmlMember[] BuildXmlMembers() {
            return new XmlMember[] {
            new XmlMember("TLSConfiguration", XmlMemberKind.Element, typeof(TLSConfiguration), typeof(TLSConfiguration), XmlValueKind.Contract, false, "TLSConfiguration", "http://www.onvif.org/ver10/schema", 0, true, o => ((EAPMethodConfiguration)o).TLSConfiguration, (o, v) => { ((EAPMethodConfiguration)o).TLSConfiguration = (TLSConfiguration?)v; }, newItem: () => ( new TLSConfiguration()), newItemUntyped: () => ( new TLSConfiguration())),
            new XmlMember("Password", XmlMemberKind.Element, typeof(string), typeof(string), XmlValueKind.Primitive, false, "Password", "http://www.onvif.org/ver10/schema", 1, true, o => ((EAPMethodConfiguration)o).Password, (o, v) => { ((EAPMethodConfiguration)o).Password = (string?)v; }),
            new XmlMember("Extension", XmlMemberKind.Element, typeof(EapMethodExtension), typeof(EapMethodExtension), XmlValueKind.Contract, false, "Extension", "http://www.onvif.org/ver10/schema", 2, true, o => ((EAPMethodConfiguration)o).Extension, (o, v) => { ((EAPMethodConfiguration)o).Extension = (EapMethodExtension?)v; }, newItem: () => ( new EapMethodExtension()), newItemUntyped: () => ( new EapMethodExtension())),
            new XmlMember("AnyAttr", XmlMemberKind.AnyAttribute, typeof(System.Xml.XmlAttribute[]), typeof(System.Xml.XmlAttribute), XmlValueKind.XmlAttribute, true, "", null, 0, true, o => ((EAPMethodConfiguration)o).AnyAttr, (o, v) => { ((EAPMethodConfiguration)o).AnyAttr = (System.Xml.XmlAttribute[]?)v; }, newItem: () => ( new System.Xml.XmlAttribute[0]), newArrayUntyped: (int n) => ( new System.Xml.XmlAttribute[n]))            };
        }
    }
}
