/*
 * Maps the ONVIF Dot11Status schema type to and from XML by hand. The private fields hold the
 * values, WriteXmlContent emits them as child elements in schema order, and ReadXmlAttribute,
 * ReadXmlElement and EndXmlRead fill them back in from an IXmlReader. Each of the three enum
 * members has a matching Specified flag: the flag decides whether the member is written, and it is
 * set whenever the member is read. Attributes and child elements that no case recognises are kept
 * in AnyAttr and Any rather than dropped. A static XmlMember table, built on first use, describes
 * the same members for code that works through accessors instead of these hooks.
 */
namespace SharpOnvifCommon.Onvif
{
    using System;
    using System.Collections.Generic;
    using System.Threading;
    using SharpOnvifCommon.Xml;
    using System.Xml;

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public class Dot11Status : XmlContract {
        
        /// <summary>
        /// Raw SSID bytes. On the wire they are text in the XML Schema hexBinary form, with two hex
        /// digits per byte, so a 4-byte SSID becomes 8 characters.
        /// </summary>
        private byte[] sSIDField;
        
        private string bSSIDField;
        
        private Dot11Cipher pairCipherField;
        
        /// <summary>
        /// Gates PairCipher. When this is false the element is left out on write, whatever
        /// pairCipherField holds, because an enum field has no null value to mark that it is
        /// absent.
        /// </summary>
        private bool pairCipherFieldSpecified;
        
        private Dot11Cipher groupCipherField;
        
        private bool groupCipherFieldSpecified;
        
        private Dot11SignalStrength signalStrengthField;

        private bool signalStrengthFieldSpecified;
        
        private string activeConfigAliasField;
        
        /// <summary>
        /// Collects child elements that were not recognised, including known names in a foreign
        /// namespace, so that they are written back at the end of the content.
        /// </summary>
        private System.Xml.XmlElement[] anyField;
        
        private System.Xml.XmlAttribute[] anyAttrField;

        [System.Xml.Serialization.XmlElementAttribute(Order=0, DataType="hexBinary")]
        public byte[] SSID {
            get {
                return this.sSIDField;
            }
            set {
                this.sSIDField = value;
            }
        }
        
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
        /// Assigning this property alone does not make the value appear in the output;
        /// PairCipherSpecified must also be set to true.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public Dot11Cipher PairCipher {
            get {
                return this.pairCipherField;
            }
            set {
                this.pairCipherField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool PairCipherSpecified {
            get {
                return this.pairCipherFieldSpecified;
            }
            set {
                this.pairCipherFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public Dot11Cipher GroupCipher {
            get {
                return this.groupCipherField;
            }
            set {
                this.groupCipherField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool GroupCipherSpecified {
            get {
                return this.groupCipherFieldSpecified;
            }
            set {
                this.groupCipherFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public Dot11SignalStrength SignalStrength {
            get {
                return this.signalStrengthField;
            }
            set {
                this.signalStrengthField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool SignalStrengthSpecified {
            get {
                return this.signalStrengthFieldSpecified;
            }
            set {
                this.signalStrengthFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public string ActiveConfigAlias {
            get {
                return this.activeConfigAliasField;
            }
            set {
                this.activeConfigAliasField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAnyElementAttribute(Order=6)]
        public System.Xml.XmlElement[] Any {
            get {
                return this.anyField;
            }
            set {
                this.anyField = value;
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
            get { return "Dot11Status"; }
        }

        protected override string XmlTypeNamespace
        {
            get { return "http://www.onvif.org/ver10/schema"; }
        }

        protected override void WriteXmlAttributes(IXmlWriter writer)
        {
            // Only the captured extra attributes are written, because the type declares no
            // attributes of its own.
            writer.WriteAnyAttributes(this.anyAttrField);
        }

        protected override void WriteXmlContent(IXmlWriter writer)
        {
            // Elements go out in the same order as the Order values 0 to 6 on the properties.
            // SSID, BSSID and ActiveConfigAlias are passed to the writer every time, while the
            // three enums are emitted only when their flag is set.
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "SSID", writer.ToHexString(this.sSIDField));
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "BSSID", this.bSSIDField);
            if (this.pairCipherFieldSpecified) { writer.WriteElementString("http://www.onvif.org/ver10/schema", "PairCipher", EnumXml.ToXml(this.pairCipherField)); }
            if (this.groupCipherFieldSpecified) { writer.WriteElementString("http://www.onvif.org/ver10/schema", "GroupCipher", EnumXml.ToXml(this.groupCipherField)); }
            if (this.signalStrengthFieldSpecified) { writer.WriteElementString("http://www.onvif.org/ver10/schema", "SignalStrength", EnumXml.ToXml(this.signalStrengthField)); }
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "ActiveConfigAlias", this.activeConfigAliasField);
            // Unrecognised elements captured while reading are replayed last, after all the known
            // members.
            writer.WriteAny(this.anyField);
        }

        protected override bool ReadXmlAttribute(IXmlReader reader)
        {
            // Every attribute is accepted and stored, so this hook always returns true.
            reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
            return true;
        }

        protected override bool ReadXmlElement(IXmlReader reader)
        {
            // Each known name is accepted only in the ONVIF schema namespace. On a mismatch the
            // case breaks out, and the element is handled as an unknown one below.
            switch (reader.LocalName)
            {
                case "SSID":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
                    {
                        // Hex text is turned back into bytes, which reverses ToHexString in
                        // WriteXmlContent.
                        this.sSIDField = reader.FromHexString(reader.ReadElementText());
                        return true;
                    }
                    break;
                case "BSSID":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
                    {
                        this.bSSIDField = reader.ReadElementText();
                        return true;
                    }
                    break;
                case "PairCipher":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
                    {
                        this.pairCipherField = EnumXml.ParseDot11Cipher(reader.ReadElementText());
                        // Reading the element is what marks it present, so a parsed value is
                        // written again on a later save.
                        this.pairCipherFieldSpecified = true;
                        return true;
                    }
                    break;
                case "GroupCipher":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
                    {
                        this.groupCipherField = EnumXml.ParseDot11Cipher(reader.ReadElementText());
                        this.groupCipherFieldSpecified = true;
                        return true;
                    }
                    break;
                case "SignalStrength":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
                    {
                        this.signalStrengthField = EnumXml.ParseDot11SignalStrength(reader.ReadElementText());
                        this.signalStrengthFieldSpecified = true;
                        return true;
                    }
                    break;
                case "ActiveConfigAlias":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
                    {
                        this.activeConfigAliasField = reader.ReadElementText();
                        return true;
                    }
                    break;
            }

            // Anything not matched above, such as a BSSID element in another namespace, is
            // appended to Any. Because this returns true, no child element is ever reported as
            // unhandled.
            reader.Append(ref this.anyField, reader.ReadAnyElement());
            return true;
        }

        protected override void EndXmlRead(IXmlReader reader)
        {
            // Every array that the read hooks grow with reader.Append is also passed to
            // reader.Trim here, so any new member that is appended needs its own Trim call.
            reader.Trim(ref this.anyField);
            reader.Trim(ref this.anyAttrField);
        }

        public override IReadOnlyList<XmlMember> XmlMembers => GetXmlMembers();

        /// <summary>
        /// The ?? skips the LazyInitializer call once the table exists. EnsureInitialized stores a
        /// single array in s_xmlMembers even if several threads race on first use.
        /// </summary>
        public static IReadOnlyList<XmlMember> GetXmlMembers() => s_xmlMembers ?? LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);

        private static XmlMember[]? s_xmlMembers;

        /// <summary>
        /// There is one entry per property, with order indices matching the XmlElementAttribute
        /// Order values. The enum entries carry getters and setters for their Specified flags,
        /// default factories (CCMP for both ciphers, None for SignalStrength) and the EnumXml value
        /// lists. The two array entries supply an empty-array factory and an n =&gt; new T[n]
        /// allocator.
        /// </summary>
        private static XmlMember[] BuildXmlMembers() => [
            new XmlMember("SSID", XmlMemberKind.Element, typeof(byte[]), typeof(byte[]), XmlValueKind.Primitive, false, "SSID", "http://www.onvif.org/ver10/schema", 0, false, o => ((Dot11Status)o).SSID, (o, v) => ((Dot11Status)o).SSID = (byte[])v, null, null, null, null, null, null, null, null),
            new XmlMember("BSSID", XmlMemberKind.Element, typeof(string), typeof(string), XmlValueKind.Primitive, false, "BSSID", "http://www.onvif.org/ver10/schema", 1, true, o => ((Dot11Status)o).BSSID, (o, v) => ((Dot11Status)o).BSSID = (string)v, null, null, null, null, null, null, null, null),
            new XmlMember("PairCipher", XmlMemberKind.Element, typeof(Dot11Cipher), typeof(Dot11Cipher), XmlValueKind.Enum, false, "PairCipher", "http://www.onvif.org/ver10/schema", 2, true, o => ((Dot11Status)o).PairCipher, (o, v) => ((Dot11Status)o).PairCipher = (Dot11Cipher)v, o => ((Dot11Status)o).PairCipherSpecified, (o, v) => ((Dot11Status)o).PairCipherSpecified = (Boolean)v, () => Dot11Cipher.CCMP, () => Dot11Cipher.CCMP, null, () => EnumXml.ValuesOfDot11Cipher(), null, null),
            new XmlMember("GroupCipher", XmlMemberKind.Element, typeof(Dot11Cipher), typeof(Dot11Cipher), XmlValueKind.Enum, false, "GroupCipher", "http://www.onvif.org/ver10/schema", 3, true, o => ((Dot11Status)o).GroupCipher, (o, v) => ((Dot11Status)o).GroupCipher = (Dot11Cipher)v, o => ((Dot11Status)o).GroupCipherSpecified, (o, v) => ((Dot11Status)o).GroupCipherSpecified = (Boolean)v, () => Dot11Cipher.CCMP, () => Dot11Cipher.CCMP, null, () => EnumXml.ValuesOfDot11Cipher(), null, null),
            new XmlMember("SignalStrength", XmlMemberKind.Element, typeof(Dot11SignalStrength), typeof(Dot11SignalStrength), XmlValueKind.Enum, false, "SignalStrength", "http://www.onvif.org/ver10/schema", 4, true, o => ((Dot11Status)o).SignalStrength, (o, v) => ((Dot11Status)o).SignalStrength = (Dot11SignalStrength)v, o => ((Dot11Status)o).SignalStrengthSpecified, (o, v) => ((Dot11Status)o).SignalStrengthSpecified = (Boolean)v, () => Dot11SignalStrength.None, () => Dot11SignalStrength.None, null, () => EnumXml.ValuesOfDot11SignalStrength(), null, null),
            new XmlMember("ActiveConfigAlias", XmlMemberKind.Element, typeof(string), typeof(string), XmlValueKind.Primitive, false, "ActiveConfigAlias", "http://www.onvif.org/ver10/schema", 5, false, o => ((Dot11Status)o).ActiveConfigAlias, (o, v) => ((Dot11Status)o).ActiveConfigAlias = (string)v, null, null, null, null, null, null, null, null),
            new XmlMember("Any", XmlMemberKind.AnyElement, typeof(System.Xml.XmlElement[]), typeof(System.Xml.XmlElement), XmlValueKind.XmlElement, true, "", null, 6, false, o => ((Dot11Status)o).Any, (o, v) => ((Dot11Status)o).Any = (System.Xml.XmlElement[])v, null, null, () => Array.Empty<System.Xml.XmlElement>(), null, n => new System.Xml.XmlElement[n], null, null, null),
            new XmlMember("AnyAttr", XmlMemberKind.AnyAttribute, typeof(System.Xml.XmlAttribute[]), typeof(System.Xml.XmlAttribute), XmlValueKind.XmlAttribute, true, "", null, 0, true, o => ((Dot11Status)o).AnyAttr, (o, v) => ((Dot11Status)o).AnyAttr = (System.Xml.XmlAttribute[])v, null, null, () => Array.Empty<System.Xml.XmlAttribute>(), null, n => new System.Xml.XmlAttribute[n], null, null, null)
        ];

        /// <summary>
        /// Returns a new, empty instance: every Specified flag is false, and Any and AnyAttr are
        /// null.
        /// </summary>
        public override XmlContract CreateXmlInstance() => new Dot11Status();
    }
}
