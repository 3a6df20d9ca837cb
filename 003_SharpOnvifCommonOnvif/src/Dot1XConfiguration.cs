/*
 * Maps the ONVIF Dot1XConfiguration schema type to and from XML. WriteXmlContent emits the token,
 * the two identities, the EAP method number, the certificate IDs and two nested contracts in
 * schema order, and the read hooks rebuild the same fields from an IXmlReader. The nested
 * EAPMethodConfiguration and Dot1XConfigurationExtension values are handed to their own contracts
 * for reading and writing. Extra attributes are kept in AnyAttr. Unlike Dot11Status there is no
 * Any array, so a child element that is not recognised is reported back as unhandled. A static
 * XmlMember table, built on first use, mirrors the members for accessor-based code.
 */
namespace SharpOnvifCommon.Onvif
{
    using System;
    using System.Collections.Generic;
    using System.Threading;
    using SharpOnvifCommon.Xml;
    using System.Xml;

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public class Dot1XConfiguration : XmlContract {
        
        private string dot1XConfigurationTokenField;
        
        private string identityField;
        
        private string anonymousIDField;
        
        /// <summary>
        /// Stored as a plain int with no Specified flag, so it is always written; an instance that
        /// never had it set writes 0.
        /// </summary>
        private int eAPMethodField;
        
        /// <summary>
        /// A repeated element: each entry maps to its own CACertificateID element, and the array
        /// grows by one item for each element read.
        /// </summary>
        private string[] cACertificateIDField;
        
        private EAPMethodConfiguration eAPMethodConfigurationField;
        
        private Dot1XConfigurationExtension extensionField;
        
        private System.Xml.XmlAttribute[] anyAttrField;

        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string Dot1XConfigurationToken {
            get {
                return this.dot1XConfigurationTokenField;
            }
            set {
                this.dot1XConfigurationTokenField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string Identity {
            get {
                return this.identityField;
            }
            set {
                this.identityField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string AnonymousID {
            get {
                return this.anonymousIDField;
            }
            set {
                this.anonymousIDField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public int EAPMethod {
            get {
                return this.eAPMethodField;
            }
            set {
                this.eAPMethodField = value;
            }
        }
        
        /// <summary>
        /// Naming the element on the attribute makes each array item a sibling element rather than
        /// an entry in a wrapped list.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("CACertificateID", Order=4, DataType="token")]
        public string[] CACertificateID {
            get {
                return this.cACertificateIDField;
            }
            set {
                this.cACertificateIDField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public EAPMethodConfiguration EAPMethodConfiguration {
            get {
                return this.eAPMethodConfigurationField;
            }
            set {
                this.eAPMethodConfigurationField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=6)]
        public Dot1XConfigurationExtension Extension {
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
        
        protected override string XmlTypeName
        {
            get { return "Dot1XConfiguration"; }
        }

        protected override string XmlTypeNamespace
        {
            get { return "http://www.onvif.org/ver10/schema"; }
        }

        protected override void WriteXmlAttributes(IXmlWriter writer)
        {
            // Only the foreign attributes are written, because the type has no attributes of its
            // own.
            writer.WriteAnyAttributes(this.anyAttrField);
        }

        protected override void WriteXmlContent(IXmlWriter writer)
        {
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "Dot1XConfigurationToken", this.dot1XConfigurationTokenField);
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "Identity", this.identityField);
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "AnonymousID", this.anonymousIDField);
            // The int is turned into text by writer.ToXml and read back with reader.ToInt32.
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "EAPMethod", writer.ToXml(this.eAPMethodField));
            // A null array writes nothing. Otherwise the items go out in array order, so IDs
            // {"a","b"} produce two CACertificateID elements, a first and then b.
            if (this.cACertificateIDField != null) { for (int i = 0; i < this.cACertificateIDField.Length; i++) { writer.WriteElementString("http://www.onvif.org/ver10/schema", "CACertificateID", this.cACertificateIDField[i]); } }
            // The last two arguments give the schema type name of the nested value. For Extension
            // below, that name (Dot1XConfigurationExtension) differs from the element name.
            writer.WriteElement("http://www.onvif.org/ver10/schema", "EAPMethodConfiguration", this.eAPMethodConfigurationField, "http://www.onvif.org/ver10/schema", "EAPMethodConfiguration");
            writer.WriteElement("http://www.onvif.org/ver10/schema", "Extension", this.extensionField, "http://www.onvif.org/ver10/schema", "Dot1XConfigurationExtension");
        }

        protected override bool ReadXmlAttribute(IXmlReader reader)
        {
            // Every attribute is accepted into AnyAttr, so this always returns true.
            reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
            return true;
        }

        protected override bool ReadXmlElement(IXmlReader reader)
        {
            // A matching local name counts only in the ONVIF schema namespace; otherwise the case
            // breaks and falls through to the false return.
            switch (reader.LocalName)
            {
                case "Dot1XConfigurationToken":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
                    {
                        this.dot1XConfigurationTokenField = reader.ReadElementText();
                        return true;
                    }
                    break;
                case "Identity":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
                    {
                        this.identityField = reader.ReadElementText();
                        return true;
                    }
                    break;
                case "AnonymousID":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
                    {
                        this.anonymousIDField = reader.ReadElementText();
                        return true;
                    }
                    break;
                case "EAPMethod":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
                    {
                        this.eAPMethodField = reader.ToInt32(reader.ReadElementText());
                        return true;
                    }
                    break;
                case "CACertificateID":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
                    {
                        // This appends rather than assigns, so three CACertificateID elements
                        // yield a three-item array in document order.
                        reader.Append(ref this.cACertificateIDField, reader.ReadElementText());
                        return true;
                    }
                    break;
                case "EAPMethodConfiguration":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
                    {
                        // The lambda gives ReadElementObject a new EAPMethodConfiguration to fill,
                        // and the result replaces any earlier value in the field.
                        this.eAPMethodConfigurationField = reader.ReadElementObject<EAPMethodConfiguration>(() => new EAPMethodConfiguration());
                        return true;
                    }
                    break;
                case "Extension":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
                    {
                        this.extensionField = reader.ReadElementObject<Dot1XConfigurationExtension>(() => new Dot1XConfigurationExtension());
                        return true;
                    }
                    break;
            }

            // Unknown elements, and elements with a known name in the wrong namespace, are stored
            // nowhere. False tells the caller that this hook did not consume the element.
            return false;
        }

        protected override void EndXmlRead(IXmlReader reader)
        {
            // Both arrays that were built with reader.Append are passed to reader.Trim once
            // reading ends.
            reader.Trim(ref this.cACertificateIDField);
            reader.Trim(ref this.anyAttrField);
        }

        public override IReadOnlyList<XmlMember> XmlMembers => GetXmlMembers();

        /// <summary>
        /// After the first call the ?? returns the cached table directly. EnsureInitialized keeps
        /// only one array even if threads race.
        /// </summary>
        public static IReadOnlyList<XmlMember> GetXmlMembers() => s_xmlMembers ?? LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);

        private static XmlMember[]? s_xmlMembers;

        /// <summary>
        /// Entries follow the element Order values 0 to 6, and AnyAttr comes last with order 0.
        /// EAPMethod has 0 as its default, the two nested contracts get factories that create new
        /// instances, and CACertificateID is marked as a string array with empty-array and
        /// sized-array factories.
        /// </summary>
        private static XmlMember[] BuildXmlMembers() => [
            new XmlMember("Dot1XConfigurationToken", XmlMemberKind.Element, typeof(string), typeof(string), XmlValueKind.Primitive, false, "Dot1XConfigurationToken", "http://www.onvif.org/ver10/schema", 0, false, o => ((Dot1XConfiguration)o).Dot1XConfigurationToken, (o, v) => ((Dot1XConfiguration)o).Dot1XConfigurationToken = (string)v, null, null, null, null, null, null, null, null),
            new XmlMember("Identity", XmlMemberKind.Element, typeof(string), typeof(string), XmlValueKind.Primitive, false, "Identity", "http://www.onvif.org/ver10/schema", 1, false, o => ((Dot1XConfiguration)o).Identity, (o, v) => ((Dot1XConfiguration)o).Identity = (string)v, null, null, null, null, null, null, null, null),
            new XmlMember("AnonymousID", XmlMemberKind.Element, typeof(string), typeof(string), XmlValueKind.Primitive, false, "AnonymousID", "http://www.onvif.org/ver10/schema", 2, true, o => ((Dot1XConfiguration)o).AnonymousID, (o, v) => ((Dot1XConfiguration)o).AnonymousID = (string)v, null, null, null, null, null, null, null, null),
            new XmlMember("EAPMethod", XmlMemberKind.Element, typeof(int), typeof(int), XmlValueKind.Primitive, false, "EAPMethod", "http://www.onvif.org/ver10/schema", 3, false, o => ((Dot1XConfiguration)o).EAPMethod, (o, v) => ((Dot1XConfiguration)o).EAPMethod = (int)v, null, null, () => 0, () => 0, null, null, null, null),
            new XmlMember("CACertificateID", XmlMemberKind.Element, typeof(string[]), typeof(string), XmlValueKind.Primitive, true, "CACertificateID", "http://www.onvif.org/ver10/schema", 4, true, o => ((Dot1XConfiguration)o).CACertificateID, (o, v) => ((Dot1XConfiguration)o).CACertificateID = (string[])v, null, null, () => Array.Empty<string>(), null, n => new string[n], null, null, null),
            new XmlMember("EAPMethodConfiguration", XmlMemberKind.Element, typeof(SharpOnvifCommon.Onvif.EAPMethodConfiguration), typeof(SharpOnvifCommon.Onvif.EAPMethodConfiguration), XmlValueKind.Contract, false, "EAPMethodConfiguration", "http://www.onvif.org/ver10/schema", 5, true, o => ((Dot1XConfiguration)o).EAPMethodConfiguration, (o, v) => ((Dot1XConfiguration)o).EAPMethodConfiguration = (SharpOnvifCommon.Onvif.EAPMethodConfiguration)v, null, null, () => new SharpOnvifCommon.Onvif.EAPMethodConfiguration(), () => new SharpOnvifCommon.Onvif.EAPMethodConfiguration(), null, null, null, null),
            new XmlMember("Extension", XmlMemberKind.Element, typeof(SharpOnvifCommon.Onvif.Dot1XConfigurationExtension), typeof(SharpOnvifCommon.Onvif.Dot1XConfigurationExtension), XmlValueKind.Contract, false, "Extension", "http://www.onvif.org/ver10/schema", 6, true, o => ((Dot1XConfiguration)o).Extension, (o, v) => ((Dot1XConfiguration)o).Extension = (SharpOnvifCommon.Onvif.Dot1XConfigurationExtension)v, null, null, () => new SharpOnvifCommon.Onvif.Dot1XConfigurationExtension(), () => new SharpOnvifCommon.Onvif.Dot1XConfigurationExtension(), null, null, null, null),
            new XmlMember("AnyAttr", XmlMemberKind.AnyAttribute, typeof(System.Xml.XmlAttribute[]), typeof(System.Xml.XmlAttribute), XmlValueKind.XmlAttribute, true, "", null, 0, true, o => ((Dot1XConfiguration)o).AnyAttr, (o, v) => ((Dot1XConfiguration)o).AnyAttr = (System.Xml.XmlAttribute[])v, null, null, () => Array.Empty<System.Xml.XmlAttribute>(), null, n => new System.Xml.XmlAttribute[n], null, null, null)
        ];

        /// <summary>
        /// Returns a new instance with null references, EAPMethod set to 0 and no certificate IDs.
        /// </summary>
        public override XmlContract CreateXmlInstance() => new Dot1XConfiguration();
    }
}
