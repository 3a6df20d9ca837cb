/*
 * Maps a description of one wireless network, with its SSID, BSSID, security suites, ciphers and
 * signal strength, to and from XML in the ONVIF schema namespace. Writing goes through
 * WriteXmlAttributes and then WriteXmlContent, which emit the children in a fixed order from SSID
 * to Extension. Reading calls ReadXmlAttribute for each attribute and ReadXmlElement for each
 * child, then EndXmlRead. Repeating children are gathered into arrays one element at a time with
 * Append, and EndXmlRead trims those same arrays. A lazily built static member table describes the
 * same members for code that works from metadata instead of these overrides.
 */
using System;
using System.Collections.Generic;
using SharpOnvifCommon.Xml;

namespace SharpOnvifCommon.Onvif
{
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.onvif.org/ver10/schema")]
    public class Dot11AvailableNetworks : SharpOnvifCommon.Xml.XmlContract {
        /// <summary>
        /// Raw SSID bytes, written as hex text and parsed back from hex, so the XML carries
        /// hexBinary rather than a readable name.
        /// </summary>
        private byte[] sSIDField;

        private string bSSIDField;

        /// <summary>
        /// Holds zero or more suites, one per AuthAndMangementSuite element; a null array and an
        /// empty array both write no elements.
        /// </summary>
        private Dot11AuthAndMangementSuite[] authAndMangementSuiteField;

        /// <summary>
        /// PairCipher and GroupCipher share the Dot11Cipher type and parser but are separate lists,
        /// so a cipher read under one element name never lands in the other.
        /// </summary>
        private Dot11Cipher[] pairCipherField;

        private Dot11Cipher[] groupCipherField;

        /// <summary>
        /// This is an enum value type, so it can't be null, and its default value can't be told
        /// apart from a value that was actually read without signalStrengthFieldSpecified.
        /// </summary>
        private Dot11SignalStrength signalStrengthField;

        /// <summary>
        /// Set true by ReadXmlElement once SignalStrength is read. WriteXmlContent emits
        /// SignalStrength only while this is true, so assigning SignalStrength alone writes
        /// nothing.
        /// </summary>
        private bool signalStrengthFieldSpecified;

        private Dot11AvailableNetworksExtension extensionField;

        /// <summary>
        /// Receives every attribute on the element, because ReadXmlAttribute accepts all of them.
        /// </summary>
        private System.Xml.XmlAttribute[] anyAttrField;

        /// <summary>
        /// Shared by all instances and filled once by GetXmlMembers.
        /// </summary>
        private static global::SharpOnvifCommon.Xml.XmlMember[] s_xmlMembers;

        /// <summary>
        /// Service set identifier(aka Network name)
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Order=0, DataType="hexBinary")]
        public byte[] SSID {
            get {
                return this.sSIDField;
            }
            set {
                this.sSIDField = value;
            }
        }

        /// <summary>
        /// Basic service set identifier(aka MAC address of the access point)
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string BSSID {
            get {
                return this.bSSIDField;
            }
            set {
                this.bSSIDField = value;
            }
        }

        /// <summary>
        /// one of authentication and key management suite
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("AuthAndMangementSuite", Order=2)]
        public Dot11AuthAndMangementSuite[] AuthAndMangementSuite {
            get {
                return this.authAndMangementSuiteField;
            }
            set {
                this.authAndMangementSuiteField = value;
            }
        }

        /// <summary>
        /// pair wise cipher for unicast traffic
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("PairCipher", Order=3)]
        public Dot11Cipher[] PairCipher {
            get {
                return this.pairCipherField;
            }
            set {
                this.pairCipherField = value;
            }
        }

        /// <summary>
        /// group cipher for multicast/broadcast traffic
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("GroupCipher", Order=4)]
        public Dot11Cipher[] GroupCipher {
            get {
                return this.groupCipherField;
            }
            set {
                this.groupCipherField = value;
            }
        }

        /// <summary>
        /// signal strength in terms of RSSI
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public Dot11SignalStrength SignalStrength {
            get {
                return this.signalStrengthField;
            }
            set {
                this.signalStrengthField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool SignalStrengthSpecified {
            get {
                return this.signalStrengthFieldSpecified;
            }
            set {
                this.signalStrengthFieldSpecified = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=6)]
        public Dot11AvailableNetworksExtension Extension {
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

        protected override string XmlTypeName {
            get {
                return "Dot11AvailableNetworks";
            }
        }

        /// <summary>
        /// The same namespace is used for every child element written in WriteXmlContent and
        /// matched in ReadXmlElement.
        /// </summary>
        protected override string XmlTypeNamespace {
            get {
                return "http://www.onvif.org/ver10/schema";
            }
        }

        /// <summary>
        /// Only the catch-all attribute array is written, because the class has no named
        /// attributes.
        /// </summary>
        protected override void WriteXmlAttributes(SharpOnvifCommon.Xml.IXmlWriter writer) {
            writer.WriteAnyAttributes(this.anyAttrField);
        }

        /// <summary>
        /// Children are written in the order of their Order values, 0 to 6, and BuildXmlMembers
        /// uses the same order numbers. Moving these calls changes the element sequence in the
        /// output.
        /// </summary>
        protected override void WriteXmlContent(SharpOnvifCommon.Xml.IXmlWriter writer) {
            // SSID and BSSID are written without any null check, unlike the arrays and
            // SignalStrength below.
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "SSID", writer.ToHexString(this.sSIDField));
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "BSSID", this.bSSIDField);
            // A null array is skipped. Otherwise each entry becomes its own sibling element, so
            // two suites produce two AuthAndMangementSuite elements.
            if (this.authAndMangementSuiteField != null) {
                for (int i = 0; (i < this.authAndMangementSuiteField.Length); i = (i + 1)) {
                    writer.WriteElementString("http://www.onvif.org/ver10/schema", "AuthAndMangementSuite", EnumXml.ToXml(this.authAndMangementSuiteField[i]));
                }
            }

            if (this.pairCipherField != null) {
                for (int i = 0; (i < this.pairCipherField.Length); i = (i + 1)) {
                    writer.WriteElementString("http://www.onvif.org/ver10/schema", "PairCipher", EnumXml.ToXml(this.pairCipherField[i]));
                }
            }

            if (this.groupCipherField != null) {
                for (int i = 0; (i < this.groupCipherField.Length); i = (i + 1)) {
                    writer.WriteElementString("http://www.onvif.org/ver10/schema", "GroupCipher", EnumXml.ToXml(this.groupCipherField[i]));
                }
            }

            if (this.signalStrengthFieldSpecified) {
                writer.WriteElementString("http://www.onvif.org/ver10/schema", "SignalStrength", EnumXml.ToXml(this.signalStrengthField));
            }

            // Extension is passed to WriteElement together with its type name and namespace. What
            // gets written for a null extensionField is up to WriteElement.
            writer.WriteElement("http://www.onvif.org/ver10/schema", "Extension", this.extensionField, "http://www.onvif.org/ver10/schema", "Dot11AvailableNetworksExtension");
        }

        /// <summary>
        /// Stores every attribute, whatever its name or namespace, in anyAttrField. Because it
        /// always returns true, no attribute is ever reported as unhandled.
        /// </summary>
        protected override bool ReadXmlAttribute(SharpOnvifCommon.Xml.IXmlReader reader) {
            reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
            return true;
        }

        /// <summary>
        /// Matches on the local name first and then requires the ONVIF schema namespace. A known
        /// name in another namespace breaks out of the switch and returns false, like an unknown
        /// name, which tells the caller the element was not consumed here.
        /// </summary>
        protected override bool ReadXmlElement(SharpOnvifCommon.Xml.IXmlReader reader) {
            switch (reader.LocalName) {
                case "SSID":
                    if ((reader.NamespaceUri != "http://www.onvif.org/ver10/schema")) {
                        break;
                    }
                    // Single-valued members are assigned, not appended, so if SSID, BSSID,
                    // SignalStrength or Extension appears more than once, the last occurrence
                    // wins.
                    this.sSIDField = reader.FromHexString(reader.ReadElementText());
                    return true;
                case "BSSID":
                    if ((reader.NamespaceUri != "http://www.onvif.org/ver10/schema")) {
                        break;
                    }
                    this.bSSIDField = reader.ReadElementText();
                    return true;
                case "AuthAndMangementSuite":
                    if ((reader.NamespaceUri != "http://www.onvif.org/ver10/schema")) {
                        break;
                    }
                    // List members take one Append call per element. With two PairCipher elements
                    // and one GroupCipher element, pairCipherField gets two calls and
                    // groupCipherField gets one.
                    reader.Append(ref this.authAndMangementSuiteField, EnumXml.ParseDot11AuthAndMangementSuite(reader.ReadElementText()));
                    return true;
                case "PairCipher":
                    if ((reader.NamespaceUri != "http://www.onvif.org/ver10/schema")) {
                        break;
                    }
                    reader.Append(ref this.pairCipherField, EnumXml.ParseDot11Cipher(reader.ReadElementText()));
                    return true;
                case "GroupCipher":
                    if ((reader.NamespaceUri != "http://www.onvif.org/ver10/schema")) {
                        break;
                    }
                    reader.Append(ref this.groupCipherField, EnumXml.ParseDot11Cipher(reader.ReadElementText()));
                    return true;
                case "SignalStrength":
                    if ((reader.NamespaceUri != "http://www.onvif.org/ver10/schema")) {
                        break;
                    }
                    // The flag is set only after parsing returns, so if ParseDot11SignalStrength
                    // throws, the flag stays as it was.
                    this.signalStrengthField = EnumXml.ParseDot11SignalStrength(reader.ReadElementText());
                    this.signalStrengthFieldSpecified = true;
                    return true;
                case "Extension":
                    if ((reader.NamespaceUri != "http://www.onvif.org/ver10/schema")) {
                        break;
                    }
                    // The factory gives ReadElementObject a fresh Dot11AvailableNetworksExtension
                    // to fill from the nested element.
                    this.extensionField = reader.ReadElementObject(() => new Dot11AvailableNetworksExtension());
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Trims exactly the four fields that are filled through Append. Any further array member
        /// filled with Append would need its own Trim call here.
        /// </summary>
        protected override void EndXmlRead(SharpOnvifCommon.Xml.IXmlReader reader) {
            reader.Trim(ref this.authAndMangementSuiteField);
            reader.Trim(ref this.pairCipherField);
            reader.Trim(ref this.groupCipherField);
            reader.Trim(ref this.anyAttrField);
        }

        /// <summary>
        /// Copies the static field into a local so that the common path is a single read. When it
        /// is still null, LazyInitializer.EnsureInitialized runs BuildXmlMembers; if threads race,
        /// more than one array may be built, but all callers receive the one that was stored.
        /// </summary>
        public static global::System.Collections.Generic.IReadOnlyList<global::SharpOnvifCommon.Xml.XmlMember> GetXmlMembers() {
            var members = s_xmlMembers;
            return (members != null) ? members : global::System.Threading.LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);
        }

        /// <summary>
        /// Gives instance access to the same shared table, so any Dot11AvailableNetworks object can
        /// reach the metadata.
        /// </summary>
        public override global::System.Collections.Generic.IReadOnlyList<global::SharpOnvifCommon.Xml.XmlMember> XmlMembers => GetXmlMembers();

        /// <summary>
        /// Returns a new empty instance for code that creates objects from the member table rather
        /// than by a known type.
        /// </summary>
        public override global::SharpOnvifCommon.Xml.XmlContract CreateXmlInstance() => new Dot11AvailableNetworks();

        /// <summary>
        /// Each entry gives the member name, kind, declared type, element type, value kind, a flag
        /// set only for the four multi-valued members (not SSID, whose byte array is one hex
        /// value), the XML name, the namespace and the order. Order values 0 to 6 match the write
        /// order, and AnyAttr has an empty name and a null namespace. Array members add
        /// emptySequence and arrayFactory, enum members add enumValues, and SignalStrength also
        /// links its Specified flag.
        /// </summary>
        private static global::SharpOnvifCommon.Xml.XmlMember[] BuildXmlMembers() => new global::SharpOnvifCommon.Xml.XmlMember[]
        {
            new global::SharpOnvifCommon.Xml.XmlMember("SSID", global::SharpOnvifCommon.Xml.XmlMemberKind.Element, typeof(byte[]), typeof(byte[]), global::SharpOnvifCommon.Xml.XmlValueKind.Primitive, false, "SSID", "http://www.onvif.org/ver10/schema", 0, false,
                o => ((Dot11AvailableNetworks)o).SSID,
                (o, v) => ((Dot11AvailableNetworks)o).SSID = (byte[])v),
            new global::SharpOnvifCommon.Xml.XmlMember("BSSID", global::SharpOnvifCommon.Xml.XmlMemberKind.Element, typeof(string), typeof(string), global::SharpOnvifCommon.Xml.XmlValueKind.Primitive, false, "BSSID", "http://www.onvif.org/ver10/schema", 1, true,
                o => ((Dot11AvailableNetworks)o).BSSID,
                (o, v) => ((Dot11AvailableNetworks)o).BSSID = (string)v),
            new global::SharpOnvifCommon.Xml.XmlMember("AuthAndMangementSuite", global::SharpOnvifCommon.Xml.XmlMemberKind.Element, typeof(Dot11AuthAndMangementSuite[]), typeof(Dot11AuthAndMangementSuite), global::SharpOnvifCommon.Xml.XmlValueKind.Enum, true, "AuthAndMangementSuite", "http://www.onvif.org/ver10/schema", 2, true,
                o => ((Dot11AvailableNetworks)o).AuthAndMangementSuite,
                (o, v) => ((Dot11AvailableNetworks)o).AuthAndMangementSuite = (Dot11AuthAndMangementSuite[])v,
                emptySequence: () => (object)Array.Empty<Dot11AuthAndMangementSuite>(),
                minOccurrences: () => (object)Dot11AuthAndMangementSuite.None,
                arrayFactory: n => new Dot11AuthAndMangementSuite[n],
                enumValues: () => EnumXml.ValuesOfDot11AuthAndMangementSuite()),
            new global::SharpOnvifCommon.Xml.XmlMember("PairCipher", global::SharpOnvifCommon.Xml.XmlMemberKind.Element, typeof(Dot11Cipher[]), typeof(Dot11Cipher), global::SharpOnvifCommon.Xml.XmlValueKind.Enum, true, "PairCipher", "http://www.onvif.org/ver10/schema", 3, true,
                o => ((Dot11AvailableNetworks)o).PairCipher,
                (o, v) => ((Dot11AvailableNetworks)o).PairCipher = (Dot11Cipher[])v,
                emptySequence: () => (object)Array.Empty<Dot11Cipher>(),
                minOccurrences: () => (object)Dot11Cipher.CCMP,
                arrayFactory: n => new Dot11Cipher[n],
                enumValues: () => EnumXml.ValuesOfDot11Cipher()),
            new global::SharpOnvifCommon.Xml.XmlMember("GroupCipher", global::SharpOnvifCommon.Xml.XmlMemberKind.Element, typeof(Dot11Cipher[]), typeof(Dot11Cipher), global::SharpOnvifCommon.Xml.XmlValueKind.Enum, true, "GroupCipher", "http://www.onvif.org/ver10/schema", 4, true,
                o => ((Dot11AvailableNetworks)o).GroupCipher,
                (o, v) => ((Dot11AvailableNetworks)o).GroupCipher = (Dot11Cipher[])v,
                emptySequence: () => (object)Array.Empty<Dot11Cipher>(),
                minOccurrences: () => (object)Dot11Cipher.CCMP,
                arrayFactory: n => new Dot11Cipher[n],
                enumValues: () => EnumXml.ValuesOfDot11Cipher()),
            new global::SharpOnvifCommon.Xml.XmlMember("SignalStrength", global::SharpOnvifCommon.Xml.XmlMemberKind.Element, typeof(Dot11SignalStrength), typeof(Dot11SignalStrength), global::SharpOnvifCommon.Xml.XmlValueKind.Enum, false, "SignalStrength", "http://www.onvif.org/ver10/schema", 5, true,
                o => (object)((Dot11AvailableNetworks)o).SignalStrength,
                (o, v) => ((Dot11AvailableNetworks)o).SignalStrength = (Dot11SignalStrength)v,
                specifiedGetter: o => ((Dot11AvailableNetworks)o).SignalStrengthSpecified,
                specifiedSetter: (o, v) => ((Dot11AvailableNetworks)o).SignalStrengthSpecified = v,
                emptySequence: () => (object)Dot11SignalStrength.None,
                minOccurrences: () => (object)Dot11SignalStrength.None,
                enumValues: () => EnumXml.ValuesOfDot11SignalStrength()),
            new global::SharpOnvifCommon.Xml.XmlMember("Extension", global::SharpOnvifCommon.Xml.XmlMemberKind.Element, typeof(Dot11AvailableNetworksExtension), typeof(Dot11AvailableNetworksExtension), global::SharpOnvifCommon.Xml.XmlValueKind.Contract, false, "Extension", "http://www.onvif.org/ver10/schema", 6, true,
                o => ((Dot11AvailableNetworks)o).Extension,
                (o, v) => ((Dot11AvailableNetworks)o).Extension = (Dot11AvailableNetworksExtension)v,
                emptySequence: () => (object)new Dot11AvailableNetworksExtension(),
                minOccurrences: () => (object)new Dot11AvailableNetworksExtension()),
            new global::SharpOnvifCommon.Xml.XmlMember("AnyAttr", global::SharpOnvifCommon.Xml.XmlMemberKind.AnyAttribute, typeof(System.Xml.XmlAttribute[]), typeof(System.Xml.XmlAttribute), global::SharpOnvifCommon.Xml.XmlValueKind.XmlAttribute, true, "", null, 0, true,
                o => ((Dot11AvailableNetworks)o).AnyAttr,
                (o, v) => ((Dot11AvailableNetworks)o).AnyAttr = (System.Xml.XmlAttribute[])v,
                emptySequence: () => (object)Array.Empty<System.Xml.XmlAttribute>(),
                arrayFactory: n => new System.Xml.XmlAttribute[n]),
        };
    }
}
