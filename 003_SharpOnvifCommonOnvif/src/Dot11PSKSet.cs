/*
 * Holds a byte-array key, a passphrase string, an extension object and arbitrary attributes, and
 * converts them to and from XML through the XmlContract override hooks. Writing emits the
 * attributes from AnyAttr, then the Key, Passphrase and Extension elements in that order, which
 * matches the Order values on the properties and the index given to each XmlMember. Reading sends
 * every attribute into AnyAttr, fills the three fields from child elements whose name and
 * namespace match, and finishes with a Trim call on the attribute array. A static XmlMember table,
 * built once and shared by all instances, describes the same four members with getter and setter
 * delegates.
 */
using System.Collections.Generic;
using System.Threading;
using System.Xml;
using System.Xml.Serialization;

using SharpOnvifCommon.Xml;

namespace SharpOnvifCommon.Onvif
{
    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public class Dot11PSKSet : SharpOnvifCommon.Xml.XmlContract
    {
        /// <summary>
        /// Raw key bytes carried in XML as hex text: ToHexString on write and FromHexString on read
        /// are the two halves of that encoding, matching the hexBinary data type on the property.
        /// </summary>
        private byte[] keyField;
        private string passphraseField;
        private Dot11PSKSetExtension extensionField;
        /// <summary>
        /// Receives every attribute found on the element, because ReadXmlAttribute accepts all of
        /// them; WriteXmlAttributes emits the same array.
        /// </summary>
        private System.Xml.XmlAttribute[] anyAttrField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0, DataType="hexBinary")]
        public byte[] Key {
            get {
                return this.keyField;
            }
            set {
                this.keyField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string Passphrase {
            get {
                return this.passphraseField;
            }
            set {
                this.passphraseField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public Dot11PSKSetExtension Extension {
            get {
                return this.extensionField;
            }
            set {
                this.extensionField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAnyAttributeAttribute()]
        public System.Xml.XmlAttribute[] AnyAttr {
            get {
                return this.anyAttrField;
            }
            set {
                this.anyAttrField = value;
            }
        }

        protected override string XmlTypeName { get { return "Dot11PSKSet"; } }
        protected override string XmlTypeNamespace { get { return "http://www.onvif.org/ver10/schema"; } }

        protected override void WriteXmlAttributes(IXmlWriter writer)
        {
            writer.WriteAnyAttributes(anyAttrField);
        }

        protected override void WriteXmlContent(IXmlWriter writer)
        {
            // The write order here must stay in step with Order 0, 1, 2 on the properties and the
            // indexes in BuildXmlMembers; moving one without the others makes the written XML
            // disagree with the member table.
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "Key", writer.ToHexString(keyField));
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "Passphrase", passphraseField);
            writer.WriteElement("http://www.onvif.org/ver10/schema", "Extension", extensionField, "http://www.onvif.org/ver10/schema", "Dot11PSKSetExtension");
        }

        /// <summary>
        /// Returns true for every attribute, so none is reported as unhandled; each one is appended
        /// to anyAttrField.
        /// </summary>
        protected override bool ReadXmlAttribute(IXmlReader reader)
        {
            reader.Append(ref anyAttrField, reader.ReadAnyAttribute());
            return true;
        }

        protected override bool ReadXmlElement(IXmlReader reader)
        {
            // Matches on local name and namespace together, so an element named Key in another
            // namespace falls through to default and returns false without being stored.
            switch (reader.LocalName)
            {
                case "Key" when reader.NamespaceUri == "http://www.onvif.org/ver10/schema":
                    keyField = reader.FromHexString(reader.ReadElementText());
                    return true;
                case "Passphrase" when reader.NamespaceUri == "http://www.onvif.org/ver10/schema":
                    passphraseField = reader.ReadElementText();
                    return true;
                case "Extension" when reader.NamespaceUri == "http://www.onvif.org/ver10/schema":
                    // The factory hands ReadElementObject a fresh Dot11PSKSetExtension to fill
                    // from the nested element.
                    extensionField = reader.ReadElementObject(() => new Dot11PSKSetExtension());
                    return true;
                default:
                    return false;
            }
        }

        protected override void EndXmlRead(IXmlReader reader)
        {
            // Applies Trim to the array that repeated Append calls built up while attributes were
            // read.
            reader.Trim(ref anyAttrField);
        }

        private static XmlMember[] s_xmlMembers;

        /// <summary>
        /// The ?? returns the cached table once it exists; before that, EnsureInitialized runs
        /// BuildXmlMembers and stores a single array even if several threads make the first call
        /// together, so every caller gets the same instance.
        /// </summary>
        public static IReadOnlyList<XmlMember> GetXmlMembers() => s_xmlMembers
            ?? LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);

        public override IReadOnlyList<XmlMember> XmlMembers => GetXmlMembers();

        public override XmlContract CreateXmlInstance() => new Dot11PSKSet();

        /// <summary>
        /// Each entry pairs a member's XML name, namespace and order index with delegates that cast
        /// the object to Dot11PSKSet to get or set the property; Extension gets factories that
        /// create an empty Dot11PSKSetExtension, and AnyAttr has no name or namespace, an
        /// empty-array default and createArray for a given length n.
        /// </summary>
        private static XmlMember[] BuildXmlMembers() => new XmlMember[]
        {
            new XmlMember(nameof(Key), XmlMemberKind.Element, typeof(byte[]), typeof(byte[]), XmlValueKind.Primitive, false, "Key", "http://www.onvif.org/ver10/schema", 0, true,
                o => ((Dot11PSKSet)o).Key, (o, v) => ((Dot11PSKSet)o).Key = (byte[])v),
            new XmlMember(nameof(Passphrase), XmlMemberKind.Element, typeof(string), typeof(string), XmlValueKind.Primitive, false, "Passphrase", "http://www.onvif.org/ver10/schema", 1, true,
                o => ((Dot11PSKSet)o).Passphrase, (o, v) => ((Dot11PSKSet)o).Passphrase = (string)v),
            new XmlMember(nameof(Extension), XmlMemberKind.Element, typeof(Dot11PSKSetExtension), typeof(Dot11PSKSetExtension), XmlValueKind.Contract, false, "Extension", "http://www.onvif.org/ver10/schema", 2, true,
                o => ((Dot11PSKSet)o).Extension, (o, v) => ((Dot11PSKSet)o).Extension = (Dot11PSKSetExtension)v,
                defaultFactory: () => new Dot11PSKSetExtension(), nullFactory: () => new Dot11PSKSetExtension()),
            new XmlMember(nameof(AnyAttr), XmlMemberKind.AnyAttribute, typeof(System.Xml.XmlAttribute[]), typeof(System.Xml.XmlAttribute), XmlValueKind.XmlAttribute, true, "", null, 0, true,
                o => ((Dot11PSKSet)o).AnyAttr, (o, v) => ((Dot11PSKSet)o).AnyAttr = (System.Xml.XmlAttribute[])v,
                defaultFactory: () => new System.Xml.XmlAttribute[0], createArray: n => new System.Xml.XmlAttribute[n])
        };
    }
}
