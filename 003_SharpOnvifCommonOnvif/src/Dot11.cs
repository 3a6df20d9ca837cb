/*
 * Maps the wireless-network parts of the ONVIF schema namespace to classes that serialize
 * themselves through XmlContract overrides: scanned networks, device capabilities, station
 * configuration, security settings and pre-shared keys. Attributes are written by
 * WriteXmlAttributes and child elements by WriteXmlContent, which emits them in the same sequence
 * as the Order values on the properties. On reading, each attribute goes to ReadXmlAttribute and
 * each child element to ReadXmlElement, which dispatches on local name and then namespace.
 * EndXmlRead then runs after the children are read. Nested objects are written with WriteElement
 * and read with ReadElementObject and a factory, so a Dot11Configuration holds a
 * Dot11SecurityConfiguration, which holds a Dot11PSKSet. Repeating and wildcard content is
 * gathered into arrays through reader.Append and handed to reader.Trim in EndXmlRead.
 */
namespace SharpOnvifCommon.Onvif;

using System;
using System.Xml;
using System.Xml.Serialization;
using SharpOnvifCommon.Xml;

#pragma warning disable CS1591

/// <summary>
/// Holds one scanned network entry: SSID bytes, BSSID text, lists of suites and ciphers, an
/// optional signal strength and an optional extension. There is no Any array here, so
/// ReadXmlElement returns false for a child it does not match instead of storing it.
/// </summary>
[XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
public class Dot11AvailableNetworks : XmlContract {
    
    /// <summary>
    /// Raw SSID bytes, carried as hexBinary text with two hex digits per byte, so a 4-byte SSID
    /// appears in the XML as 8 characters.
    /// </summary>
    private byte[] sSIDField;
    
    /// <summary>
    /// Kept and written as plain text; nothing here checks its format.
    /// </summary>
    private string bSSIDField;
    
    /// <summary>
    /// A null array and an empty array both produce no AuthAndMangementSuite elements on write. On
    /// read, each occurrence is appended, so the array keeps document order.
    /// </summary>
    private Dot11AuthAndMangementSuite[] authAndMangementSuiteField;
    
    /// <summary>
    /// Pair and group ciphers share the Dot11Cipher type but are kept apart by element name, both
    /// when written and when read.
    /// </summary>
    private Dot11Cipher[] pairCipherField;
    
    private Dot11Cipher[] groupCipherField;
    
    /// <summary>
    /// A value type that cannot be null, so whether it is sent depends on
    /// signalStrengthFieldSpecified rather than on this value.
    /// </summary>
    private Dot11SignalStrength signalStrengthField;
    
    /// <summary>
    /// Setting SignalStrength alone leaves this false, and the element is then skipped on write.
    /// Reading a SignalStrength element sets both the value and this flag.
    /// </summary>
    private bool signalStrengthFieldSpecified;
    
    private Dot11AvailableNetworksExtension extensionField;
    
    /// <summary>
    /// Collects every attribute on the element, because ReadXmlAttribute accepts all of them.
    /// WriteXmlAttributes passes the array back to the writer.
    /// </summary>
    private XmlAttribute[] anyAttrField;
    
    [XmlElementAttribute(Order=0, DataType="hexBinary")]
    public byte[] SSID {
        get {
            return this.sSIDField;
        }
        set {
            this.sSIDField = value;
        }
    }
    
    [XmlElementAttribute(Order=1)]
    public string BSSID {
        get {
            return this.bSSIDField;
        }
        set {
            this.bSSIDField = value;
        }
    }
    
    [XmlElementAttribute("AuthAndMangementSuite", Order=2)]
    public Dot11AuthAndMangementSuite[] AuthAndMangementSuite {
        get {
            return this.authAndMangementSuiteField;
        }
        set {
            this.authAndMangementSuiteField = value;
        }
    }
    
    [XmlElementAttribute("PairCipher", Order=3)]
    public Dot11Cipher[] PairCipher {
        get {
            return this.pairCipherField;
        }
        set {
            this.pairCipherField = value;
        }
    }
    
    [XmlElementAttribute("GroupCipher", Order=4)]
    public Dot11Cipher[] GroupCipher {
        get {
            return this.groupCipherField;
        }
        set {
            this.groupCipherField = value;
        }
    }
    
    [XmlElementAttribute(Order=5)]
    public Dot11SignalStrength SignalStrength {
        get {
            return this.signalStrengthField;
        }
        set {
            this.signalStrengthField = value;
        }
    }
    
    /// <summary>
    /// XmlIgnore keeps the flag out of the element list. XmlSerializer treats a property named
    /// after a member plus "Specified" as that member's presence switch.
    /// </summary>
    [XmlIgnoreAttribute()]
    public bool SignalStrengthSpecified {
        get {
            return this.signalStrengthFieldSpecified;
        }
        set {
            this.signalStrengthFieldSpecified = value;
        }
    }
    
    [XmlElementAttribute(Order=6)]
    public Dot11AvailableNetworksExtension Extension {
        get {
            return this.extensionField;
        }
        set {
            this.extensionField = value;
        }
    }
    
    [XmlAnyAttributeAttribute()]
    public XmlAttribute[] AnyAttr {
        get {
            return this.anyAttrField;
        }
        set {
            this.anyAttrField = value;
        }
    }

    /// <summary>The element name used when serializing this contract.</summary>
    protected override string XmlTypeName { get { return "Dot11AvailableNetworks"; } }
    /// <summary>The XML namespace of the element used when serializing this contract.</summary>
    protected override string XmlTypeNamespace { get { return "http://www.onvif.org/ver10/schema"; } }

    /// <summary>Writes this instance's XML attributes via the given writer.</summary>
    protected override void WriteXmlAttributes(IXmlWriter writer) {
                // Hands the collected attribute array, which may be null, to the writer.
                // Attributes gathered by ReadXmlAttribute are passed back out this way.
                writer.WriteAnyAttributes(this.anyAttrField);
            }

    /// <summary>Writes the child elements of this instance via the given writer.</summary>
    protected override void WriteXmlContent(IXmlWriter writer) {
                // Elements go out as SSID, BSSID, suites, pair ciphers, group ciphers, signal
                // strength, extension, matching Order 0 to 6. Reordering these calls changes the
                // output sequence, even though ReadXmlElement accepts the children in any order.
                writer.WriteElementString("http://www.onvif.org/ver10/schema", "SSID", writer.ToHexString(this.sSIDField));
                writer.WriteElementString("http://www.onvif.org/ver10/schema", "BSSID", this.bSSIDField);
                // The null check lets an unset array mean zero elements. An array of three suites
                // yields three sibling AuthAndMangementSuite elements, each converted to schema
                // text by EnumXml.ToXml.
                if (this.authAndMangementSuiteField != null) {
                    for (int i = 0; i < this.authAndMangementSuiteField.Length; i++) {
                        writer.WriteElementString("http://www.onvif.org/ver10/schema", "AuthAndMangementSuite", EnumXml.ToXml(this.authAndMangementSuiteField[i]));
                    }
                }
                if (this.pairCipherField != null) {
                    for (int i = 0; i < this.pairCipherField.Length; i++) {
                        writer.WriteElementString("http://www.onvif.org/ver10/schema", "PairCipher", EnumXml.ToXml(this.pairCipherField[i]));
                    }
                }
                if (this.groupCipherField != null) {
                    for (int i = 0; i < this.groupCipherField.Length; i++) {
                        writer.WriteElementString("http://www.onvif.org/ver10/schema", "GroupCipher", EnumXml.ToXml(this.groupCipherField[i]));
                    }
                }
                // The enum field always holds some value, even if it was never assigned. Without
                // this flag check, its default would be sent as though it were real data.
                if (this.signalStrengthFieldSpecified) {
                    writer.WriteElementString("http://www.onvif.org/ver10/schema", "SignalStrength", EnumXml.ToXml(this.signalStrengthField));
                }
                // The nested extension is passed to WriteElement together with its schema type
                // name and namespace.
                writer.WriteElement("http://www.onvif.org/ver10/schema", "Extension", this.extensionField, "http://www.onvif.org/ver10/schema", "Dot11AvailableNetworksExtension");
            }

    /// <summary>Reads a single XML attribute belonging to this instance via the given reader. Returns true if the attribute was recognized.</summary>
    protected override bool ReadXmlAttribute(IXmlReader reader) {
                // Every attribute is appended, so this always returns true and no attribute is
                // reported as unrecognized.
                reader.Append<XmlAttribute>(ref this.anyAttrField, reader.ReadAnyAttribute());
                return true;
            }

    /// <summary>Reads a single child element belonging to this instance via the given reader. Returns true if the element was recognized.</summary>
    protected override bool ReadXmlElement(IXmlReader reader) {
                // Each case checks the namespace only after the local name matches. An SSID
                // element from another namespace hits break and reaches the final return false,
                // exactly like an unknown name.
                switch (reader.LocalName) {
                    case "SSID":
                        if ((reader.NamespaceUri != "http://www.onvif.org/ver10/schema")) {
                            break;
                        }
                        // A repeated SSID element overwrites the earlier value, so only the last
                        // occurrence survives.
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
                        // Each element's text is parsed to one enum value and appended. The array
                        // is passed by ref so Append can replace it. Two AuthAndMangementSuite
                        // elements give an array of length two, in document order.
                        reader.Append<Dot11AuthAndMangementSuite>(ref this.authAndMangementSuiteField, EnumXml.ParseDot11AuthAndMangementSuite(reader.ReadElementText()));
                        return true;
                    case "PairCipher":
                        if ((reader.NamespaceUri != "http://www.onvif.org/ver10/schema")) {
                            break;
                        }
                        // Same append pattern as the suites, filling only pairCipherField. A
                        // GroupCipher element never lands here.
                        reader.Append<Dot11Cipher>(ref this.pairCipherField, EnumXml.ParseDot11Cipher(reader.ReadElementText()));
                        return true;
                    case "GroupCipher":
                        if ((reader.NamespaceUri != "http://www.onvif.org/ver10/schema")) {
                            break;
                        }
                        reader.Append<Dot11Cipher>(ref this.groupCipherField, EnumXml.ParseDot11Cipher(reader.ReadElementText()));
                        return true;
                    case "SignalStrength":
                        if ((reader.NamespaceUri != "http://www.onvif.org/ver10/schema")) {
                            break;
                        }
                        // The value and its flag are set together, so a signal strength read from
                        // XML is written again on the next serialization.
                        this.signalStrengthField = EnumXml.ParseDot11SignalStrength(reader.ReadElementText());
                        this.signalStrengthFieldSpecified = true;
                        return true;
                    case "Extension":
                        if ((reader.NamespaceUri != "http://www.onvif.org/ver10/schema")) {
                            break;
                        }
                        // The factory lambda gives ReadElementObject a fresh
                        // Dot11AvailableNetworksExtension to fill. A second Extension element
                        // replaces the first rather than merging with it.
                        this.extensionField = reader.ReadElementObject<Dot11AvailableNetworksExtension>(() => new global::SharpOnvifCommon.Onvif.Dot11AvailableNetworksExtension());
                        return true;
                }
                // Reached by unknown names and by known names in a foreign namespace. False marks
                // the element as not recognized by this class.
                return false;
            }

    /// <summary>Called after child-content reading is complete, to perform any required post-processing.</summary>
    protected override void EndXmlRead(IXmlReader reader) {
                // Called once per object after child reading, for each array that Append filled.
                // The fields are passed by ref so Trim can replace them. Scalar fields such as
                // SSID and BSSID are assigned directly and need no step here.
                reader.Trim<Dot11AuthAndMangementSuite>(ref this.authAndMangementSuiteField);
                reader.Trim<Dot11Cipher>(ref this.pairCipherField);
                reader.Trim<Dot11Cipher>(ref this.groupCipherField);
                reader.Trim<XmlAttribute>(ref this.anyAttrField);
            }
}

/// <summary>
/// Extension point with no named children: every child element, from any namespace, is kept in Any.
/// It has no attribute members, so it overrides no attribute hooks.
/// </summary>
[XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
public class Dot11AvailableNetworksExtension : XmlContract {
    
    private global::System.Xml.XmlElement[] anyField;
    
    [XmlAnyElementAttribute(Order=0)]
    public global::System.Xml.XmlElement[] Any {
        get {
            return this.anyField;
        }
        set {
            this.anyField = value;
        }
    }

    /// <summary>The element name used when serializing this contract.</summary>
    protected override string XmlTypeName { get { return "Dot11AvailableNetworksExtension"; } }
    /// <summary>The XML namespace of the element used when serializing this contract.</summary>
    protected override string XmlTypeNamespace { get { return "http://www.onvif.org/ver10/schema"; } }

    /// <summary>Writes the child elements of this instance via the given writer.</summary>
    protected override void WriteXmlContent(IXmlWriter writer) {
                // Passes the stored elements, possibly null, straight to WriteAny. Nothing else is
                // written.
                writer.WriteAny(this.anyField);
            }

    /// <summary>Reads a single child element belonging to this instance via the given reader. Returns true if the element was recognized.</summary>
    protected override bool ReadXmlElement(IXmlReader reader) {
                // No name or namespace test is made, so each child is taken and the method always
                // returns true.
                reader.Append<global::System.Xml.XmlElement>(ref this.anyField, reader.ReadAnyElement());
                return true;
            }

    /// <summary>Called after child-content reading is complete, to perform any required post-processing.</summary>
    protected override void EndXmlRead(IXmlReader reader) {
                // The only array here is Any, so it is the only one passed to Trim.
                reader.Trim<global::System.Xml.XmlElement>(ref this.anyField);
            }
}

/// <summary>
/// Five boolean capability flags plus open content and attributes. With no Specified companions,
/// all five flags are written on every serialization, false values included.
/// </summary>
[XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
public class Dot11Capabilities : XmlContract {
    
    /// <summary>
    /// Stays false when the input has no TKIP element, since nothing else sets it. An instance read
    /// from XML that lacks TKIP therefore writes TKIP as false.
    /// </summary>
    private bool tKIPField;
    
    private bool scanAvailableNetworksField;
    
    private bool multipleConfigurationField;
    
    private bool adHocStationModeField;
    
    private bool wEPField;
    
    /// <summary>
    /// Receives every child that none of the five named cases claims, including a named element in
    /// a foreign namespace.
    /// </summary>
    private global::System.Xml.XmlElement[] anyField;
    
    private XmlAttribute[] anyAttrField;
    
    [XmlElementAttribute(Order=0)]
    public bool TKIP {
        get {
            return this.tKIPField;
        }
        set {
            this.tKIPField = value;
        }
    }
    
    [XmlElementAttribute(Order=1)]
    public bool ScanAvailableNetworks {
        get {
            return this.scanAvailableNetworksField;
        }
        set {
            this.scanAvailableNetworksField = value;
        }
    }
    
    [XmlElementAttribute(Order=2)]
    public bool MultipleConfiguration {
        get {
            return this.multipleConfigurationField;
        }
        set {
            this.multipleConfigurationField = value;
        }
    }
    
    [XmlElementAttribute(Order=3)]
    public bool AdHocStationMode {
        get {
            return this.adHocStationModeField;
        }
        set {
            this.adHocStationModeField = value;
        }
    }
    
    [XmlElementAttribute(Order=4)]
    public bool WEP {
        get {
            return this.wEPField;
        }
        set {
            this.wEPField = value;
        }
    }
    
    [XmlAnyElementAttribute(Order=5)]
    public global::System.Xml.XmlElement[] Any {
        get {
            return this.anyField;
        }
        set {
            this.anyField = value;
        }
    }
    
    [XmlAnyAttributeAttribute()]
    public XmlAttribute[] AnyAttr {
        get {
            return this.anyAttrField;
        }
        set {
            this.anyAttrField = value;
        }
    }

    /// <summary>The element name used when serializing this contract.</summary>
    protected override string XmlTypeName { get { return "Dot11Capabilities"; } }
    /// <summary>The XML namespace of the element used when serializing this contract.</summary>
    protected override string XmlTypeNamespace { get { return "http://www.onvif.org/ver10/schema"; } }

    /// <summary>Writes this instance's XML attributes via the given writer.</summary>
    protected override void WriteXmlAttributes(IXmlWriter writer) {
                writer.WriteAnyAttributes(this.anyAttrField);
            }

    /// <summary>Writes the child elements of this instance via the given writer.</summary>
    protected override void WriteXmlContent(IXmlWriter writer) {
                // Each flag goes through writer.ToXml before being written. The five flags follow
                // Order 0 to 4, and open content comes last at Order 5.
                writer.WriteElementString("http://www.onvif.org/ver10/schema", "TKIP", writer.ToXml(this.tKIPField));
                writer.WriteElementString("http://www.onvif.org/ver10/schema", "ScanAvailableNetworks", writer.ToXml(this.scanAvailableNetworksField));
                writer.WriteElementString("http://www.onvif.org/ver10/schema", "MultipleConfiguration", writer.ToXml(this.multipleConfigurationField));
                writer.WriteElementString("http://www.onvif.org/ver10/schema", "AdHocStationMode", writer.ToXml(this.adHocStationModeField));
                writer.WriteElementString("http://www.onvif.org/ver10/schema", "WEP", writer.ToXml(this.wEPField));
                // Extra elements are written after the named ones, whatever their position was
                // when read.
                writer.WriteAny(this.anyField);
            }

    /// <summary>Reads a single XML attribute belonging to this instance via the given reader. Returns true if the attribute was recognized.</summary>
    protected override bool ReadXmlAttribute(IXmlReader reader) {
                // Like the other classes, every attribute is accepted and collected here.
                reader.Append<XmlAttribute>(ref this.anyAttrField, reader.ReadAnyAttribute());
                return true;
            }

    /// <summary>Reads a single child element belonging to this instance via the given reader. Returns true if the element was recognized.</summary>
    protected override bool ReadXmlElement(IXmlReader reader) {
                // The same name-then-namespace dispatch as above. Here, though, a miss breaks out
                // to the Any bucket instead of returning false.
                switch (reader.LocalName) {
                    case "TKIP":
                        if ((reader.NamespaceUri != "http://www.onvif.org/ver10/schema")) {
                            break;
                        }
                        // reader.ToBoolean turns the element text into the flag. A second TKIP
                        // element overwrites the first.
                        this.tKIPField = reader.ToBoolean(reader.ReadElementText());
                        return true;
                    case "ScanAvailableNetworks":
                        if ((reader.NamespaceUri != "http://www.onvif.org/ver10/schema")) {
                            break;
                        }
                        this.scanAvailableNetworksField = reader.ToBoolean(reader.ReadElementText());
                        return true;
                    case "MultipleConfiguration":
                        if ((reader.NamespaceUri != "http://www.onvif.org/ver10/schema")) {
                            break;
                        }
                        this.multipleConfigurationField = reader.ToBoolean(reader.ReadElementText());
                        return true;
                    case "AdHocStationMode":
                        if ((reader.NamespaceUri != "http://www.onvif.org/ver10/schema")) {
                            break;
                        }
                        this.adHocStationModeField = reader.ToBoolean(reader.ReadElementText());
                        return true;
                    case "WEP":
                        if ((reader.NamespaceUri != "http://www.onvif.org/ver10/schema")) {
                            break;
                        }
                        this.wEPField = reader.ToBoolean(reader.ReadElementText());
                        return true;
                }
                // Reached by any unmatched child, whether its name is unknown or its namespace
                // differs. A TKIP element from another namespace therefore ends up in Any, not
                // tKIPField, and the method always returns true.
                reader.Append<global::System.Xml.XmlElement>(ref this.anyField, reader.ReadAnyElement());
                return true;
            }

    /// <summary>Called after child-content reading is complete, to perform any required post-processing.</summary>
    protected override void EndXmlRead(IXmlReader reader) {
                // Both collected arrays are trimmed once reading is finished.
                reader.Trim<global::System.Xml.XmlElement>(ref this.anyField);
                reader.Trim<XmlAttribute>(ref this.anyAttrField);
            }
}

/// <summary>
/// One station configuration: SSID, station mode, alias, priority and a nested
/// Dot11SecurityConfiguration. Unmatched children go to Any, so ReadXmlElement here always returns
/// true.
/// </summary>
[XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
public class Dot11Configuration : XmlContract {
    
    /// <summary>
    /// Same hexBinary handling as in Dot11AvailableNetworks: written through ToHexString and read
    /// through FromHexString.
    /// </summary>
    private byte[] sSIDField;
    
    /// <summary>
    /// There is no Specified flag, so Mode is always written, even when it was never set or read.
    /// </summary>
    private Dot11StationMode modeField;
    
    private string aliasField;
    
    /// <summary>
    /// Held as text although the schema type is integer, so no parse or range check happens here.
    /// The text "10" reads and writes back unchanged, and a number too large for Int32 is still
    /// kept.
    /// </summary>
    private string priorityField;
    
    /// <summary>
    /// Nested security settings. They are read and written as a whole object through
    /// ReadElementObject and WriteElement.
    /// </summary>
    private Dot11SecurityConfiguration securityField;
    
    private global::System.Xml.XmlElement[] anyField;
    
    private XmlAttribute[] anyAttrField;
    
    [XmlElementAttribute(Order=0, DataType="hexBinary")]
    public byte[] SSID {
        get {
            return this.sSIDField;
        }
        set {
            this.sSIDField = value;
        }
    }
    
    [XmlElementAttribute(Order=1)]
    public Dot11StationMode Mode {
        get {
            return this.modeField;
        }
        set {
            this.modeField = value;
        }
    }
    
    [XmlElementAttribute(Order=2)]
    public string Alias {
        get {
            return this.aliasField;
        }
        set {
            this.aliasField = value;
        }
    }
    
    /// <summary>
    /// XmlSerializer maps xs:integer to a string member because that type has no fixed size.
    /// </summary>
    [XmlElementAttribute(Order=3, DataType="integer")]
    public string Priority {
        get {
            return this.priorityField;
        }
        set {
            this.priorityField = value;
        }
    }
    
    [XmlElementAttribute(Order=4)]
    public Dot11SecurityConfiguration Security {
        get {
            return this.securityField;
        }
        set {
            this.securityField = value;
        }
    }
    
    [XmlAnyElementAttribute(Order=5)]
    public global::System.Xml.XmlElement[] Any {
        get {
            return this.anyField;
        }
        set {
            this.anyField = value;
        }
    }
    
    [XmlAnyAttributeAttribute()]
    public XmlAttribute[] AnyAttr {
        get {
            return this.anyAttrField;
        }
        set {
            this.anyAttrField = value;
        }
    }

    /// <summary>The element name used when serializing this contract.</summary>
    protected override string XmlTypeName { get { return "Dot11Configuration"; } }
    /// <summary>The XML namespace of the element used when serializing this contract.</summary>
    protected override string XmlTypeNamespace { get { return "http://www.onvif.org/ver10/schema"; } }

    /// <summary>Writes this instance's XML attributes via the given writer.</summary>
    protected override void WriteXmlAttributes(IXmlWriter writer) {
                writer.WriteAnyAttributes(this.anyAttrField);
            }

    /// <summary>Writes the child elements of this instance via the given writer.</summary>
    protected override void WriteXmlContent(IXmlWriter writer) {
                // Output order is SSID, Mode, Alias, Priority, Security, then open content,
                // matching Order 0 to 5.
                writer.WriteElementString("http://www.onvif.org/ver10/schema", "SSID", writer.ToHexString(this.sSIDField));
                // EnumXml.ToXml supplies the schema text for the station mode on every write.
                writer.WriteElementString("http://www.onvif.org/ver10/schema", "Mode", EnumXml.ToXml(this.modeField));
                writer.WriteElementString("http://www.onvif.org/ver10/schema", "Alias", this.aliasField);
                // Priority text is written exactly as stored, with no numeric formatting.
                writer.WriteElementString("http://www.onvif.org/ver10/schema", "Priority", this.priorityField);
                // The nested security object is written with its own schema type name and
                // namespace.
                writer.WriteElement("http://www.onvif.org/ver10/schema", "Security", this.securityField, "http://www.onvif.org/ver10/schema", "Dot11SecurityConfiguration");
                writer.WriteAny(this.anyField);
            }

    /// <summary>Reads a single XML attribute belonging to this instance via the given reader. Returns true if the attribute was recognized.</summary>
    protected override bool ReadXmlAttribute(IXmlReader reader) {
                // Collects every attribute, as in the other classes.
                reader.Append<XmlAttribute>(ref this.anyAttrField, reader.ReadAnyAttribute());
                return true;
            }

    /// <summary>Reads a single child element belonging to this instance via the given reader. Returns true if the element was recognized.</summary>
    protected override bool ReadXmlElement(IXmlReader reader) {
                // Matching names in the schema namespace fill the typed fields. Everything else
                // drops through to the Any append below.
                switch (reader.LocalName) {
                    case "SSID":
                        if ((reader.NamespaceUri != "http://www.onvif.org/ver10/schema")) {
                            break;
                        }
                        this.sSIDField = reader.FromHexString(reader.ReadElementText());
                        return true;
                    case "Mode":
                        if ((reader.NamespaceUri != "http://www.onvif.org/ver10/schema")) {
                            break;
                        }
                        // EnumXml.ParseDot11StationMode converts the element text to the enum. A
                        // repeated Mode element overwrites the earlier value.
                        this.modeField = EnumXml.ParseDot11StationMode(reader.ReadElementText());
                        return true;
                    case "Alias":
                        if ((reader.NamespaceUri != "http://www.onvif.org/ver10/schema")) {
                            break;
                        }
                        this.aliasField = reader.ReadElementText();
                        return true;
                    case "Priority":
                        if ((reader.NamespaceUri != "http://www.onvif.org/ver10/schema")) {
                            break;
                        }
                        // Stored as read, so whatever text the element holds is kept without
                        // validation.
                        this.priorityField = reader.ReadElementText();
                        return true;
                    case "Security":
                        if ((reader.NamespaceUri != "http://www.onvif.org/ver10/schema")) {
                            break;
                        }
                        // A fresh Dot11SecurityConfiguration is built by the factory and filled
                        // from the nested element. A later Security element replaces it.
                        this.securityField = reader.ReadElementObject<Dot11SecurityConfiguration>(() => new global::SharpOnvifCommon.Onvif.Dot11SecurityConfiguration());
                        return true;
                }
                // Unknown names and foreign namespaces both land here, so this class never reports
                // a child as unrecognized.
                reader.Append<global::System.Xml.XmlElement>(ref this.anyField, reader.ReadAnyElement());
                return true;
            }

    /// <summary>Called after child-content reading is complete, to perform any required post-processing.</summary>
    protected override void EndXmlRead(IXmlReader reader) {
                // Trims the open-content and attribute arrays after all children are read.
                reader.Trim<global::System.Xml.XmlElement>(ref this.anyField);
                reader.Trim<XmlAttribute>(ref this.anyAttrField);
            }
}

/// <summary>
/// A pre-shared key given as raw key bytes, as passphrase text, or both, plus an optional
/// extension. There is no Any array, so unmatched children make ReadXmlElement return false.
/// </summary>
[XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
public class Dot11PSKSet : XmlContract {
    
    /// <summary>
    /// Raw key bytes in hexBinary form, two hex digits per byte, so a 32-byte key travels as 64
    /// characters.
    /// </summary>
    private byte[] keyField;
    
    /// <summary>
    /// Written as element text exactly as stored, independent of the key bytes.
    /// </summary>
    private string passphraseField;
    
    /// <summary>
    /// Optional nested extension, read through a factory and written with WriteElement.
    /// </summary>
    private Dot11PSKSetExtension extensionField;
    
    private XmlAttribute[] anyAttrField;
    
    [XmlElementAttribute(Order=0, DataType="hexBinary")]
    public byte[] Key {
        get {
            return this.keyField;
        }
        set {
            this.keyField = value;
        }
    }
    
    [XmlElementAttribute(Order=1)]
    public string Passphrase {
        get {
            return this.passphraseField;
        }
        set {
            this.passphraseField = value;
        }
    }
    
    [XmlElementAttribute(Order=2)]
    public Dot11PSKSetExtension Extension {
        get {
            return this.extensionField;
        }
        set {
            this.extensionField = value;
        }
    }
    
    [XmlAnyAttributeAttribute()]
    public XmlAttribute[] AnyAttr {
        get {
            return this.anyAttrField;
        }
        set {
            this.anyAttrField = value;
        }
    }

    /// <summary>The element name used when serializing this contract.</summary>
    protected override string XmlTypeName { get { return "Dot11PSKSet"; } }
    /// <summary>The XML namespace of the element used when serializing this contract.</summary>
    protected override string XmlTypeNamespace { get { return "http://www.onvif.org/ver10/schema"; } }

    /// <summary>Writes this instance's XML attributes via the given writer.</summary>
    protected override void WriteXmlAttributes(IXmlWriter writer) {
                writer.WriteAnyAttributes(this.anyAttrField);
            }

    /// <summary>Writes the child elements of this instance via the given writer.</summary>
    protected override void WriteXmlContent(IXmlWriter writer) {
                // Output order is Key, Passphrase, Extension, matching Order 0 to 2.
                writer.WriteElementString("http://www.onvif.org/ver10/schema", "Key", writer.ToHexString(this.keyField));
                writer.WriteElementString("http://www.onvif.org/ver10/schema", "Passphrase", this.passphraseField);
                writer.WriteElement("http://www.onvif.org/ver10/schema", "Extension", this.extensionField, "http://www.onvif.org/ver10/schema", "Dot11PSKSetExtension");
            }

    /// <summary>Reads a single XML attribute belonging to this instance via the given reader. Returns true if the attribute was recognized.</summary>
    protected override bool ReadXmlAttribute(IXmlReader reader) {
                // Attributes are always accepted and appended.
                reader.Append<XmlAttribute>(ref this.anyAttrField, reader.ReadAnyAttribute());
                return true;
            }

    /// <summary>Reads a single child element belonging to this instance via the given reader. Returns true if the element was recognized.</summary>
    protected override bool ReadXmlElement(IXmlReader reader) {
                // A known name in a foreign namespace breaks out of the switch and ends at return
                // false.
                switch (reader.LocalName) {
                    case "Key":
                        if ((reader.NamespaceUri != "http://www.onvif.org/ver10/schema")) {
                            break;
                        }
                        // The element text is decoded from hex by FromHexString into a new byte
                        // array. A repeated Key element overwrites the earlier value.
                        this.keyField = reader.FromHexString(reader.ReadElementText());
                        return true;
                    case "Passphrase":
                        if ((reader.NamespaceUri != "http://www.onvif.org/ver10/schema")) {
                            break;
                        }
                        this.passphraseField = reader.ReadElementText();
                        return true;
                    case "Extension":
                        if ((reader.NamespaceUri != "http://www.onvif.org/ver10/schema")) {
                            break;
                        }
                        // A second Extension element replaces the first.
                        this.extensionField = reader.ReadElementObject<Dot11PSKSetExtension>(() => new global::SharpOnvifCommon.Onvif.Dot11PSKSetExtension());
                        return true;
                }
                // Unmatched children are reported as not recognized instead of being stored.
                return false;
            }

    /// <summary>Called after child-content reading is complete, to perform any required post-processing.</summary>
    protected override void EndXmlRead(IXmlReader reader) {
                // The attribute array is the only one filled by Append here, so it is the only one
                // trimmed.
                reader.Trim<XmlAttribute>(ref this.anyAttrField);
            }
}

/// <summary>
/// Extension point for a PSK set that keeps every child element in Any. It declares no attribute
/// members.
/// </summary>
[XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
public class Dot11PSKSetExtension : XmlContract {
    
    private global::System.Xml.XmlElement[] anyField;
    
    [XmlAnyElementAttribute(Order=0)]
    public global::System.Xml.XmlElement[] Any {
        get {
            return this.anyField;
        }
        set {
            this.anyField = value;
        }
    }

    /// <summary>The element name used when serializing this contract.</summary>
    protected override string XmlTypeName { get { return "Dot11PSKSetExtension"; } }
    /// <summary>The XML namespace of the element used when serializing this contract.</summary>
    protected override string XmlTypeNamespace { get { return "http://www.onvif.org/ver10/schema"; } }

    /// <summary>Writes the child elements of this instance via the given writer.</summary>
    protected override void WriteXmlContent(IXmlWriter writer) {
                // Writes only the stored open content.
                writer.WriteAny(this.anyField);
            }

    /// <summary>Reads a single child element belonging to this instance via the given reader. Returns true if the element was recognized.</summary>
    protected override bool ReadXmlElement(IXmlReader reader) {
                // Always accepts the child, so the method returns true for any element.
                reader.Append<global::System.Xml.XmlElement>(ref this.anyField, reader.ReadAnyElement());
                return true;
            }

    /// <summary>Called after child-content reading is complete, to perform any required post-processing.</summary>
    protected override void EndXmlRead(IXmlReader reader) {
                // Trims the single open-content array after reading.
                reader.Trim<global::System.Xml.XmlElement>(ref this.anyField);
            }
}

/// <summary>
/// Security settings for one configuration: a mode, an optional cipher algorithm, an optional PSK
/// set, Dot1X text and an optional extension. There is no Any array, so unmatched children return
/// false.
/// </summary>
[XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
public class Dot11SecurityConfiguration : XmlContract {
    
    /// <summary>
    /// Always written, with no presence flag, so its default is sent when nothing was set.
    /// </summary>
    private Dot11SecurityMode modeField;
    
    /// <summary>
    /// Dot11Cipher value that cannot be null. Whether it appears in the XML is decided by
    /// algorithmFieldSpecified.
    /// </summary>
    private Dot11Cipher algorithmField;
    
    /// <summary>
    /// Setting Algorithm alone leaves this false and the element is skipped. Reading an Algorithm
    /// element sets both the value and this flag.
    /// </summary>
    private bool algorithmFieldSpecified;
    
    /// <summary>
    /// Nested pre-shared key object, which holds its own key, passphrase and extension.
    /// </summary>
    private Dot11PSKSet pSKField;
    
    /// <summary>
    /// Plain text, read and written without interpretation.
    /// </summary>
    private string dot1XField;
    
    private Dot11SecurityConfigurationExtension extensionField;
    
    private XmlAttribute[] anyAttrField;
    
    [XmlElementAttribute(Order=0)]
    public Dot11SecurityMode Mode {
        get {
            return this.modeField;
        }
        set {
            this.modeField = value;
        }
    }
    
    [XmlElementAttribute(Order=1)]
    public Dot11Cipher Algorithm {
        get {
            return this.algorithmField;
        }
        set {
            this.algorithmField = value;
        }
    }
    
    /// <summary>
    /// Excluded from serialization as an element and used only as Algorithm's presence switch.
    /// </summary>
    [XmlIgnoreAttribute()]
    public bool AlgorithmSpecified {
        get {
            return this.algorithmFieldSpecified;
        }
        set {
            this.algorithmFieldSpecified = value;
        }
    }
    
    [XmlElementAttribute(Order=2)]
    public Dot11PSKSet PSK {
        get {
            return this.pSKField;
        }
        set {
            this.pSKField = value;
        }
    }
    
    [XmlElementAttribute(Order=3)]
    public string Dot1X {
        get {
            return this.dot1XField;
        }
        set {
            this.dot1XField = value;
        }
    }
    
    [XmlElementAttribute(Order=4)]
    public Dot11SecurityConfigurationExtension Extension {
        get {
            return this.extensionField;
        }
        set {
            this.extensionField = value;
        }
    }
    
    [XmlAnyAttributeAttribute()]
    public XmlAttribute[] AnyAttr {
        get {
            return this.anyAttrField;
        }
        set {
            this.anyAttrField = value;
        }
    }

    /// <summary>The element name used when serializing this contract.</summary>
    protected override string XmlTypeName { get { return "Dot11SecurityConfiguration"; } }
    /// <summary>The XML namespace of the element used when serializing this contract.</summary>
    protected override string XmlTypeNamespace { get { return "http://www.onvif.org/ver10/schema"; } }

    /// <summary>Writes this instance's XML attributes via the given writer.</summary>
    protected override void WriteXmlAttributes(IXmlWriter writer) {
                // Hands the collected attributes back to the writer.
                writer.WriteAnyAttributes(this.anyAttrField);
            }

    /// <summary>Writes the child elements of this instance via the given writer.</summary>
    protected override void WriteXmlContent(IXmlWriter writer) {
                // Output order is Mode, Algorithm, PSK, Dot1X, Extension, matching Order 0 to 4.
                writer.WriteElementString("http://www.onvif.org/ver10/schema", "Mode", EnumXml.ToXml(this.modeField));
                // Written only when the flag is set, so an unset cipher does not appear with its
                // default value.
                if (this.algorithmFieldSpecified) {
                    writer.WriteElementString("http://www.onvif.org/ver10/schema", "Algorithm", EnumXml.ToXml(this.algorithmField));
                }
                // The PSK set is passed to WriteElement with its schema type name and namespace.
                writer.WriteElement("http://www.onvif.org/ver10/schema", "PSK", this.pSKField, "http://www.onvif.org/ver10/schema", "Dot11PSKSet");
                writer.WriteElementString("http://www.onvif.org/ver10/schema", "Dot1X", this.dot1XField);
                writer.WriteElement("http://www.onvif.org/ver10/schema", "Extension", this.extensionField, "http://www.onvif.org/ver10/schema", "Dot11SecurityConfigurationExtension");
            }

    /// <summary>Reads a single XML attribute belonging to this instance via the given reader. Returns true if the attribute was recognized.</summary>
    protected override bool ReadXmlAttribute(IXmlReader reader) {
                // Every attribute is accepted, so this returns true for each one.
                reader.Append<XmlAttribute>(ref this.anyAttrField, reader.ReadAnyAttribute());
                return true;
            }

    /// <summary>Reads a single child element belonging to this instance via the given reader. Returns true if the element was recognized.</summary>
    protected override bool ReadXmlElement(IXmlReader reader) {
                // A known name in a foreign namespace breaks out of the switch and reaches return
                // false.
                switch (reader.LocalName) {
                    case "Mode":
                        if ((reader.NamespaceUri != "http://www.onvif.org/ver10/schema")) {
                            break;
                        }
                        // EnumXml.ParseDot11SecurityMode converts the text. A repeated Mode
                        // element overwrites the earlier value.
                        this.modeField = EnumXml.ParseDot11SecurityMode(reader.ReadElementText());
                        return true;
                    case "Algorithm":
                        if ((reader.NamespaceUri != "http://www.onvif.org/ver10/schema")) {
                            break;
                        }
                        // The parsed cipher and its flag are set together, so the algorithm is
                        // written again on the next serialization.
                        this.algorithmField = EnumXml.ParseDot11Cipher(reader.ReadElementText());
                        this.algorithmFieldSpecified = true;
                        return true;
                    case "PSK":
                        if ((reader.NamespaceUri != "http://www.onvif.org/ver10/schema")) {
                            break;
                        }
                        // The factory supplies a fresh Dot11PSKSet, which then reads its own Key,
                        // Passphrase and Extension children.
                        this.pSKField = reader.ReadElementObject<Dot11PSKSet>(() => new global::SharpOnvifCommon.Onvif.Dot11PSKSet());
                        return true;
                    case "Dot1X":
                        if ((reader.NamespaceUri != "http://www.onvif.org/ver10/schema")) {
                            break;
                        }
                        // Stored as raw element text.
                        this.dot1XField = reader.ReadElementText();
                        return true;
                    case "Extension":
                        if ((reader.NamespaceUri != "http://www.onvif.org/ver10/schema")) {
                            break;
                        }
                        this.extensionField = reader.ReadElementObject<Dot11SecurityConfigurationExtension>(() => new global::SharpOnvifCommon.Onvif.Dot11SecurityConfigurationExtension());
                        return true;
                }
                // Unmatched children are reported as not recognized rather than kept.
                return false;
            }

    /// <summary>Called after child-content reading is complete, to perform any required post-processing.</summary>
    protected override void EndXmlRead(IXmlReader reader) {
                // Only the attribute array is collected with Append in this class, so only it is
                // trimmed.
                reader.Trim<XmlAttribute>(ref this.anyAttrField);
            }
}

/// <summary>
/// Extension point that keeps both open child content and any attributes. Unlike the other two
/// extension classes, it also overrides the attribute hooks.
/// </summary>
[XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
public class Dot11SecurityConfigurationExtension : XmlContract {
    
    private global::System.Xml.XmlElement[] anyField;
    
    private XmlAttribute[] anyAttrField;
    
    [XmlAnyElementAttribute(Order=0)]
    public global::System.Xml.XmlElement[] Any {
        get {
            return this.anyField;
        }
        set {
            this.anyField = value;
        }
    }
    
    [XmlAnyAttributeAttribute()]
    public XmlAttribute[] AnyAttr {
        get {
            return this.anyAttrField;
        }
        set {
            this.anyAttrField = value;
        }
    }

    /// <summary>The element name used when serializing this contract.</summary>
    protected override string XmlTypeName { get { return "Dot11SecurityConfigurationExtension"; } }
    /// <summary>The XML namespace of the element used when serializing this contract.</summary>
    protected override string XmlTypeNamespace { get { return "http://www.onvif.org/ver10/schema"; } }

    /// <summary>Writes this instance's XML attributes via the given writer.</summary>
    protected override void WriteXmlAttributes(IXmlWriter writer) {
                // Passes the collected attributes back to the writer.
                writer.WriteAnyAttributes(this.anyAttrField);
            }

    /// <summary>Writes the child elements of this instance via the given writer.</summary>
    protected override void WriteXmlContent(IXmlWriter writer) {
                // Writes only the stored open content.
                writer.WriteAny(this.anyField);
            }

    /// <summary>Reads a single XML attribute belonging to this instance via the given reader. Returns true if the attribute was recognized.</summary>
    protected override bool ReadXmlAttribute(IXmlReader reader) {
                // Every attribute is accepted and appended, so this always returns true.
                reader.Append<XmlAttribute>(ref this.anyAttrField, reader.ReadAnyAttribute());
                return true;
            }

    /// <summary>Reads a single child element belonging to this instance via the given reader. Returns true if the element was recognized.</summary>
    protected override bool ReadXmlElement(IXmlReader reader) {
                // Every child element is accepted without a name or namespace test.
                reader.Append<global::System.Xml.XmlElement>(ref this.anyField, reader.ReadAnyElement());
                return true;
            }

    /// <summary>Called after child-content reading is complete, to perform any required post-processing.</summary>
    protected override void EndXmlRead(IXmlReader reader) {
                // Both collected arrays are trimmed once reading finishes.
                reader.Trim<global::System.Xml.XmlElement>(ref this.anyField);
                reader.Trim<XmlAttribute>(ref this.anyAttrField);
            }
}

#pragma warning restore CS1591
