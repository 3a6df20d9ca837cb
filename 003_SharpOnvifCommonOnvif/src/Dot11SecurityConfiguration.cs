/*
 * Holds a security mode, an optional cipher, a nested Dot11PSKSet, a Dot1X string, an extension
 * object and arbitrary attributes, and converts them to and from XML through the XmlContract
 * override hooks. The two enums are turned into text with EnumXml.ToXml and read back with the
 * matching EnumXml parse method. Algorithm is the only member with a presence flag: it is written
 * only when algorithmFieldSpecified is true, and reading it sets that flag. PSK and Extension are
 * passed to WriteElement and ReadElementObject, so their own content is written and read by
 * Dot11PSKSet and Dot11SecurityConfigurationExtension.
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
    public class Dot11SecurityConfiguration : SharpOnvifCommon.Xml.XmlContract
    {
        private Dot11SecurityMode modeField;
        private Dot11Cipher algorithmField;
        /// <summary>
        /// Presence flag for algorithmField. An enum value cannot be null, so this flag alone
        /// decides whether Algorithm is written, and assigning Algorithm does not set it.
        /// </summary>
        private bool algorithmFieldSpecified;
        private Dot11PSKSet pSKField;
        private string dot1XField;
        private Dot11SecurityConfigurationExtension extensionField;
        private System.Xml.XmlAttribute[] anyAttrField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public Dot11SecurityMode Mode {
            get {
                return this.modeField;
            }
            set {
                this.modeField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public Dot11Cipher Algorithm {
            get {
                return this.algorithmField;
            }
            set {
                this.algorithmField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool AlgorithmSpecified {
            // Kept out of XML by XmlIgnore, because it controls output rather than being output.
            // Callers must set it along with Algorithm: Algorithm = CCMP with this flag false
            // produces no Algorithm element.
            get {
                return this.algorithmFieldSpecified;
            }
            set {
                this.algorithmFieldSpecified = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public Dot11PSKSet PSK {
            get {
                return this.pSKField;
            }
            set {
                this.pSKField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public string Dot1X {
            get {
                return this.dot1XField;
            }
            set {
                this.dot1XField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public Dot11SecurityConfigurationExtension Extension {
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

        protected override string XmlTypeName { get { return "Dot11SecurityConfiguration"; } }
        protected override string XmlTypeNamespace { get { return "http://www.onvif.org/ver10/schema"; } }

        protected override void WriteXmlAttributes(IXmlWriter writer)
        {
            writer.WriteAnyAttributes(anyAttrField);
        }

        protected override void WriteXmlContent(IXmlWriter writer)
        {
            // Mode has no presence flag, so it is written every time, even when it holds its
            // default value.
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "Mode", EnumXml.ToXml(modeField));
            // With the flag false, no Algorithm element is written, whatever algorithmField holds.
            if (algorithmFieldSpecified)
                writer.WriteElementString("http://www.onvif.org/ver10/schema", "Algorithm", EnumXml.ToXml(algorithmField));
            // The last two arguments name the child's namespace and type, matching the
            // XmlTypeNamespace and XmlTypeName of Dot11PSKSet.
            writer.WriteElement("http://www.onvif.org/ver10/schema", "PSK", pSKField, "http://www.onvif.org/ver10/schema", "Dot11PSKSet");
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "Dot1X", dot1XField);
            writer.WriteElement("http://www.onvif.org/ver10/schema", "Extension", extensionField, "http://www.onvif.org/ver10/schema", "Dot11SecurityConfigurationExtension");
        }

        /// <summary>
        /// Every attribute is accepted and appended to anyAttrField, so none is reported as
        /// unhandled.
        /// </summary>
        protected override bool ReadXmlAttribute(IXmlReader reader)
        {
            reader.Append(ref anyAttrField, reader.ReadAnyAttribute());
            return true;
        }

        protected override bool ReadXmlElement(IXmlReader reader)
        {
            switch (reader.LocalName)
            {
                case "Mode" when reader.NamespaceUri == "http://www.onvif.org/ver10/schema":
                    modeField = EnumXml.ParseDot11SecurityMode(reader.ReadElementText());
                    return true;
                case "Algorithm" when reader.NamespaceUri == "http://www.onvif.org/ver10/schema":
                    algorithmField = EnumXml.ParseDot11Cipher(reader.ReadElementText());
                    // Setting the flag here means that reading and then writing again keeps the
                    // Algorithm element, since WriteXmlContent emits it only when the flag is set.
                    algorithmFieldSpecified = true;
                    return true;
                case "PSK" when reader.NamespaceUri == "http://www.onvif.org/ver10/schema":
                    // A new Dot11PSKSet is created for each PSK element, and that instance's own
                    // ReadXmlElement fills its Key, Passphrase and Extension.
                    pSKField = reader.ReadElementObject(() => new Dot11PSKSet());
                    return true;
                case "Dot1X" when reader.NamespaceUri == "http://www.onvif.org/ver10/schema":
                    dot1XField = reader.ReadElementText();
                    return true;
                case "Extension" when reader.NamespaceUri == "http://www.onvif.org/ver10/schema":
                    extensionField = reader.ReadElementObject(() => new Dot11SecurityConfigurationExtension());
                    return true;
                default:
                    // Unknown names, and known names in another namespace, return false and leave
                    // every field unchanged.
                    return false;
            }
        }

        protected override void EndXmlRead(IXmlReader reader)
        {
            // Only the attribute array is trimmed, because it is the only array this class builds
            // up with Append.
            reader.Trim(ref anyAttrField);
        }

        private static XmlMember[] s_xmlMembers;

        /// <summary>
        /// Cached after the first call; EnsureInitialized keeps a single shared array even when
        /// threads race on that call.
        /// </summary>
        public static IReadOnlyList<XmlMember> GetXmlMembers() => s_xmlMembers
            ?? LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);

        public override IReadOnlyList<XmlMember> XmlMembers => GetXmlMembers();

        public override XmlContract CreateXmlInstance() => new Dot11SecurityConfiguration();

        /// <summary>
        /// Indexes 0 to 4 follow the write order in WriteXmlContent. Mode defaults to None and
        /// Algorithm to CCMP, and Algorithm's hasValue and setHasValue delegates are bound to
        /// AlgorithmSpecified, so code driven by the table uses the same presence flag as
        /// WriteXmlContent.
        /// </summary>
        private static XmlMember[] BuildXmlMembers() => new XmlMember[]
        {
            new XmlMember(nameof(Mode), XmlMemberKind.Element, typeof(Dot11SecurityMode), typeof(Dot11SecurityMode), XmlValueKind.Enum, false, "Mode", "http://www.onvif.org/ver10/schema", 0, false,
                o => ((Dot11SecurityConfiguration)o).Mode, (o, v) => ((Dot11SecurityConfiguration)o).Mode = (Dot11SecurityMode)v,
                defaultFactory: () => Dot11SecurityMode.None, nullFactory: () => Dot11SecurityMode.None, enumValues: () => EnumXml.ValuesOfDot11SecurityMode()),
            new XmlMember(nameof(Algorithm), XmlMemberKind.Element, typeof(Dot11Cipher), typeof(Dot11Cipher), XmlValueKind.Enum, false, "Algorithm", "http://www.onvif.org/ver10/schema", 1, true,
                o => ((Dot11SecurityConfiguration)o).Algorithm, (o, v) => ((Dot11SecurityConfiguration)o).Algorithm = (Dot11Cipher)v,
                hasValue: o => ((Dot11SecurityConfiguration)o).AlgorithmSpecified, setHasValue: (o, v) => ((Dot11SecurityConfiguration)o).AlgorithmSpecified = v,
                defaultFactory: () => Dot11Cipher.CCMP, nullFactory: () => Dot11Cipher.CCMP, enumValues: () => EnumXml.ValuesOfDot11Cipher()),
            new XmlMember(nameof(PSK), XmlMemberKind.Element, typeof(Dot11PSKSet), typeof(Dot11PSKSet), XmlValueKind.Contract, false, "PSK", "http://www.onvif.org/ver10/schema", 2, true,
                o => ((Dot11SecurityConfiguration)o).PSK, (o, v) => ((Dot11SecurityConfiguration)o).PSK = (Dot11PSKSet)v,
                defaultFactory: () => new Dot11PSKSet(), nullFactory: () => new Dot11PSKSet()),
            new XmlMember(nameof(Dot1X), XmlMemberKind.Element, typeof(string), typeof(string), XmlValueKind.Primitive, false, "Dot1X", "http://www.onvif.org/ver10/schema", 3, true,
                o => ((Dot11SecurityConfiguration)o).Dot1X, (o, v) => ((Dot11SecurityConfiguration)o).Dot1X = (string)v),
            new XmlMember(nameof(Extension), XmlMemberKind.Element, typeof(Dot11SecurityConfigurationExtension), typeof(Dot11SecurityConfigurationExtension), XmlValueKind.Contract, false, "Extension", "http://www.onvif.org/ver10/schema", 4, true,
                o => ((Dot11SecurityConfiguration)o).Extension, (o, v) => ((Dot11SecurityConfiguration)o).Extension = (Dot11SecurityConfigurationExtension)v,
                defaultFactory: () => new Dot11SecurityConfigurationExtension(), nullFactory: () => new Dot11SecurityConfigurationExtension()),
            new XmlMember(nameof(AnyAttr), XmlMemberKind.AnyAttribute, typeof(System.Xml.XmlAttribute[]), typeof(System.Xml.XmlAttribute), XmlValueKind.XmlAttribute, true, "", null, 0, true,
                o => ((Dot11SecurityConfiguration)o).AnyAttr, (o, v) => ((Dot11SecurityConfiguration)o).AnyAttr = (System.Xml.XmlAttribute[])v,
                defaultFactory: () => new System.Xml.XmlAttribute[0], createArray: n => new System.Xml.XmlAttribute[n])
        };
    }
}
