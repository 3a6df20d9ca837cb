/*
 * Maps a handful of XML elements onto plain fields and back, through hooks inherited from
 * XmlContract. Writing goes through WriteXmlAttributes and WriteXmlContent. Reading calls
 * ReadXmlAttribute or ReadXmlElement once per incoming node, and the bool each returns says
 * whether the class took that node. EndXmlRead then passes any arrays grown by reader.Append to
 * reader.Trim. Each class also publishes a static XmlMember table of names, kinds, accessors and
 * factories, built once and shared by all instances. Detail and DeviceCapabilitiesExtension keep
 * unknown content as raw nodes, DeviceCapabilities nests other contracts by element name, and
 * DeviceEntity carries only a token attribute.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Xml;
using System.Xml.Serialization;
using SharpOnvifCommon.Xml;

namespace SharpOnvifCommon.Onvif {

/// <remarks/>
[System.Xml.Serialization.XmlType(Namespace = "http://www.w3.org/2003/05/soap-envelope")]
public class Detail : global::SharpOnvifCommon.Xml.XmlContract {

    /// <summary>
    /// Raw child elements of the detail, stored as XmlElement nodes in arrival order;
    /// ReadXmlElement grows this array one node at a time and WriteXmlContent hands it to WriteAny.
    /// </summary>
    private global::System.Xml.XmlElement[] anyField;

    /// <summary>
    /// Raw attributes found on the detail element, whatever their name or namespace, filled through
    /// ReadXmlAttribute and written through WriteAnyAttributes.
    /// </summary>
    private global::System.Xml.XmlAttribute[] anyAttrField;

    /// <summary>
    /// Per-class cache of the member table, null until the first GetXmlMembers call fills it; it is
    /// static, so every Detail instance shares one array.
    /// </summary>
    private static global::SharpOnvifCommon.Xml.XmlMember[] s_xmlMembers;

    /// <remarks/>
    [System.Xml.Serialization.XmlAnyElementAttribute(Order=0)]
    public global::System.Xml.XmlElement[] Any {
        get {
            return this.anyField;
        }
        set {
            this.anyField = value;
        }
    }

    /// <remarks/>
    [global::System.Xml.Serialization.XmlAnyAttributeAttribute()]
    public global::System.Xml.XmlAttribute[] AnyAttr {
        get {
            return this.anyAttrField;
        }
        set {
            this.anyAttrField = value;
        }
    }

    protected override string XmlTypeName {
        get {
            // The type name is lowercase here, while the other classes in this document return
            // their own class name, so it must match the element name exactly as the envelope
            // schema spells it.
            return "detail";
        }
    }

    protected override string XmlTypeNamespace {
        get {
            return "http://www.w3.org/2003/05/soap-envelope";
        }
    }

    protected override void WriteXmlAttributes(global::SharpOnvifCommon.Xml.IXmlWriter writer) {
        // Detail has no named attributes, so everything on the element goes through the wildcard
        // array.
        writer.WriteAnyAttributes(this.anyAttrField);
    }

    protected override void WriteXmlContent(global::SharpOnvifCommon.Xml.IXmlWriter writer) {
        writer.WriteAny(this.anyField);
    }

    protected override bool ReadXmlAttribute(global::SharpOnvifCommon.Xml.IXmlReader reader) {
        // Takes every attribute without looking at its name or namespace; returning true, where
        // other classes here return false for names they do not know, marks the node as consumed
        // so nothing is left over.
        reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
        return true;
    }

    protected override bool ReadXmlElement(global::SharpOnvifCommon.Xml.IXmlReader reader) {
        // Likewise every child element is accepted and appended, so a detail with three children
        // ends with a three-entry anyField in document order.
        reader.Append(ref this.anyField, reader.ReadAnyElement());
        return true;
    }

    protected override void EndXmlRead(global::SharpOnvifCommon.Xml.IXmlReader reader) {
        // Runs once after the last node; both arrays were grown by Append during the read and are
        // trimmed independently, so their order here does not matter.
        reader.Trim(ref this.anyField);
        reader.Trim(ref this.anyAttrField);
    }

    public static global::System.Collections.Generic.IReadOnlyList<global::SharpOnvifCommon.Xml.XmlMember> GetXmlMembers() {
        // EnsureInitialized calls BuildXmlMembers only while s_xmlMembers is null; if two threads
        // race, both may build, but only one array is stored and returned to every caller
        // afterwards.
        return global::System.Threading.LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);
    }
    public override global::System.Collections.Generic.IReadOnlyList<global::SharpOnvifCommon.Xml.XmlMember> XmlMembers {
        // The instance property forwards to the static table, so metadata lookups never allocate
        // per object.
        get { return GetXmlMembers(); }
    }

    public override global::SharpOnvifCommon.Xml.XmlContract CreateXmlInstance() {
        // Lets code that holds only an XmlContract create a fresh, empty object of the same
        // concrete type, for example to read a second element into.
        return new Detail();
    }
    static private global::SharpOnvifCommon.Xml.XmlMember[] BuildXmlMembers() {
        // Each entry pairs a member name and kind with delegates: a getter and setter that cast
        // the object to Detail, a factory for an empty array, and one that allocates an array of
        // length n. The wildcard entries use an empty element name, no namespace and order 0.
        return new global::SharpOnvifCommon.Xml.XmlMember[] {
            new global::SharpOnvifCommon.Xml.XmlMember("Any", global::SharpOnvifCommon.Xml.XmlMemberKind.AnyElement, typeof(global::System.Xml.XmlElement[]), typeof(global::System.Xml.XmlElement), global::SharpOnvifCommon.Xml.XmlValueKind.XmlElement, true, "", null, 0, false, static o => ((Detail)o).Any, static (o, v) => ((Detail)o).Any = (global::System.Xml.XmlElement[])v, null, null, static () => new global::System.Xml.XmlElement[0], null, static n => new global::System.Xml.XmlElement[n]),
            new global::SharpOnvifCommon.Xml.XmlMember("AnyAttr", global::SharpOnvifCommon.Xml.XmlMemberKind.AnyAttribute, typeof(global::System.Xml.XmlAttribute[]), typeof(global::System.Xml.XmlAttribute), global::SharpOnvifCommon.Xml.XmlValueKind.XmlAttribute, true, "", null, 0, false, static o => ((Detail)o).AnyAttr, static (o, v) => ((Detail)o).AnyAttr = (global::System.Xml.XmlAttribute[])v, null, null, static () => new global::System.Xml.XmlAttribute[0], null, static n => new global::System.Xml.XmlAttribute[n]),
        };
    }
}

/// <remarks/>
[System.Xml.Serialization.XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
public class DeviceCapabilities : global::SharpOnvifCommon.Xml.XmlContract {

    /// <summary>
    /// Holds the address as text; the anyURI data type is only declared, and nothing here parses or
    /// checks it.
    /// </summary>
    private string xAddrField;

    /// <summary>
    /// This and the next three fields hold nested contracts; each stays null unless its matching
    /// child element is read or a caller sets it.
    /// </summary>
    private NetworkCapabilities networkField;

    private SystemCapabilities systemField;

    private IOCapabilities iOField;

    private SecurityCapabilities securityField;

    private DeviceCapabilitiesExtension extensionField;

    /// <summary>
    /// Wildcard attributes on the capabilities element; this class has no named attributes.
    /// </summary>
    private global::System.Xml.XmlAttribute[] anyAttrField;

    private static global::SharpOnvifCommon.Xml.XmlMember[] s_xmlMembers;

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Order=0, DataType="anyURI")]
    public string XAddr {
        get {
            return this.xAddrField;
        }
        set {
            this.xAddrField = value;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Order=1)]
    public NetworkCapabilities Network {
        get {
            return this.networkField;
        }
        set {
            this.networkField = value;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Order=2)]
    public SystemCapabilities System {
        get {
            return this.systemField;
        }
        set {
            this.systemField = value;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Order=3)]
    public IOCapabilities IO {
        get {
            return this.iOField;
        }
        set {
            this.iOField = value;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Order=4)]
    public SecurityCapabilities Security {
        get {
            return this.securityField;
        }
        set {
            this.securityField = value;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(Order=5)]
    public DeviceCapabilitiesExtension Extension {
        get {
            return this.extensionField;
        }
        set {
            this.extensionField = value;
        }
    }

    /// <remarks/>
    [global::System.Xml.Serialization.XmlAnyAttributeAttribute()]
    public global::System.Xml.XmlAttribute[] AnyAttr {
        get {
            return this.anyAttrField;
        }
        set {
            this.anyAttrField = value;
        }
    }

    protected override string XmlTypeName {
        get {
            // Type name and namespace below are also passed as the last two arguments when a
            // parent writes this object as a nested element.
            return "DeviceCapabilities";
        }
    }

    protected override string XmlTypeNamespace {
        get {
            return "http://www.onvif.org/ver10/schema";
        }
    }

    protected override void WriteXmlAttributes(global::SharpOnvifCommon.Xml.IXmlWriter writer) {
        // Every named member is an element, so only the wildcard array is written as attributes.
        writer.WriteAnyAttributes(this.anyAttrField);
    }

    protected override void WriteXmlContent(global::SharpOnvifCommon.Xml.IXmlWriter writer) {
        // Elements go out in the same 0 to 5 sequence as the Order values on the properties;
        // moving these lines changes the element order in the output. Each nested write passes the
        // element name together with the schema type name of the contract it holds.
        writer.WriteElementString("http://www.onvif.org/ver10/schema", "XAddr", this.xAddrField);
        writer.WriteElement("http://www.onvif.org/ver10/schema", "Network", this.networkField, "http://www.onvif.org/ver10/schema", "NetworkCapabilities");
        writer.WriteElement("http://www.onvif.org/ver10/schema", "System", this.systemField, "http://www.onvif.org/ver10/schema", "SystemCapabilities");
        writer.WriteElement("http://www.onvif.org/ver10/schema", "IO", this.iOField, "http://www.onvif.org/ver10/schema", "IOCapabilities");
        writer.WriteElement("http://www.onvif.org/ver10/schema", "Security", this.securityField, "http://www.onvif.org/ver10/schema", "SecurityCapabilities");
        writer.WriteElement("http://www.onvif.org/ver10/schema", "Extension", this.extensionField, "http://www.onvif.org/ver10/schema", "DeviceCapabilitiesExtension");
    }

    protected override bool ReadXmlAttribute(global::SharpOnvifCommon.Xml.IXmlReader reader) {
        reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
        return true;
    }

    protected override bool ReadXmlElement(global::SharpOnvifCommon.Xml.IXmlReader reader) {
        // Dispatches on the local name first and checks the namespace second. A matching name in
        // another namespace hits break and ends at return false, exactly like an unknown name.
        // Read order is not enforced, and a repeated element overwrites the value stored before
        // it.
        switch (reader.LocalName) {
        case "XAddr":
            if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema") {
                this.xAddrField = reader.ReadElementText();
                return true;
            }
            break;
        case "Network":
            if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema") {
                // The factory lambda supplies a new NetworkCapabilities into which the reader
                // loads the element's subtree; the remaining cases follow the same pattern with
                // their own types.
                this.networkField = reader.ReadElementObject(() => new NetworkCapabilities());
                return true;
            }
            break;
        case "System":
            if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema") {
                this.systemField = reader.ReadElementObject(() => new SystemCapabilities());
                return true;
            }
            break;
        case "IO":
            if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema") {
                this.iOField = reader.ReadElementObject(() => new IOCapabilities());
                return true;
            }
            break;
        case "Security":
            if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema") {
                this.securityField = reader.ReadElementObject(() => new SecurityCapabilities());
                return true;
            }
            break;
        case "Extension":
            if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema") {
                this.extensionField = reader.ReadElementObject(() => new DeviceCapabilitiesExtension());
                return true;
            }
            break;
        }
        // Unlike Detail there is no element wildcard here, so foreign children are reported as not
        // taken rather than stored.
        return false;
    }

    protected override void EndXmlRead(global::SharpOnvifCommon.Xml.IXmlReader reader) {
        // Only the attribute array is grown by Append in this class, so it is the only one to
        // trim.
        reader.Trim(ref this.anyAttrField);
    }

    public static global::System.Collections.Generic.IReadOnlyList<global::SharpOnvifCommon.Xml.XmlMember> GetXmlMembers() {
        return global::System.Threading.LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);
    }
    public override global::System.Collections.Generic.IReadOnlyList<global::SharpOnvifCommon.Xml.XmlMember> XmlMembers {
        get { return GetXmlMembers(); }
    }

    public override global::SharpOnvifCommon.Xml.XmlContract CreateXmlInstance() {
        return new DeviceCapabilities();
    }
    static private global::SharpOnvifCommon.Xml.XmlMember[] BuildXmlMembers() {
        // Order numbers 0 to 5 match the Order attributes on the properties. Contract-valued
        // entries carry two factories for their nested type, while the string entry carries none.
        // AnyAttr uses an empty name and order 0, like the wildcard entries in Detail.
        return new global::SharpOnvifCommon.Xml.XmlMember[] {
            new global::SharpOnvifCommon.Xml.XmlMember("XAddr", global::SharpOnvifCommon.Xml.XmlMemberKind.Element, typeof(string), typeof(string), global::SharpOnvifCommon.Xml.XmlValueKind.Primitive, false, "XAddr", "http://www.onvif.org/ver10/schema", 0, false, static o => ((DeviceCapabilities)o).XAddr, static (o, v) => ((DeviceCapabilities)o).XAddr = (string)v, null, null, null, null, null),
            new global::SharpOnvifCommon.Xml.XmlMember("Network", global::SharpOnvifCommon.Xml.XmlMemberKind.Element, typeof(NetworkCapabilities), typeof(NetworkCapabilities), global::SharpOnvifCommon.Xml.XmlValueKind.Contract, false, "Network", "http://www.onvif.org/ver10/schema", 1, false, static o => ((DeviceCapabilities)o).Network, static (o, v) => ((DeviceCapabilities)o).Network = (NetworkCapabilities)v, null, null, static () => new NetworkCapabilities(), static () => new NetworkCapabilities(), null),
            new global::SharpOnvifCommon.Xml.XmlMember("System", global::SharpOnvifCommon.Xml.XmlMemberKind.Element, typeof(SystemCapabilities), typeof(SystemCapabilities), global::SharpOnvifCommon.Xml.XmlValueKind.Contract, false, "System", "http://www.onvif.org/ver10/schema", 2, false, static o => ((DeviceCapabilities)o).System, static (o, v) => ((DeviceCapabilities)o).System = (SystemCapabilities)v, null, null, static () => new SystemCapabilities(), static () => new SystemCapabilities(), null),
            new global::SharpOnvifCommon.Xml.XmlMember("IO", global::SharpOnvifCommon.Xml.XmlMemberKind.Element, typeof(IOCapabilities), typeof(IOCapabilities), global::SharpOnvifCommon.Xml.XmlValueKind.Contract, false, "IO", "http://www.onvif.org/ver10/schema", 3, false, static o => ((DeviceCapabilities)o).IO, static (o, v) => ((DeviceCapabilities)o).IO = (IOCapabilities)v, null, null, static () => new IOCapabilities(), static () => new IOCapabilities(), null),
            new global::SharpOnvifCommon.Xml.XmlMember("Security", global::SharpOnvifCommon.Xml.XmlMemberKind.Element, typeof(SecurityCapabilities), typeof(SecurityCapabilities), global::SharpOnvifCommon.Xml.XmlValueKind.Contract, false, "Security", "http://www.onvif.org/ver10/schema", 4, false, static o => ((DeviceCapabilities)o).Security, static (o, v) => ((DeviceCapabilities)o).Security = (SecurityCapabilities)v, null, null, static () => new SecurityCapabilities(), static () => new SecurityCapabilities(), null),
            new global::SharpOnvifCommon.Xml.XmlMember("Extension", global::SharpOnvifCommon.Xml.XmlMemberKind.Element, typeof(DeviceCapabilitiesExtension), typeof(DeviceCapabilitiesExtension), global::SharpOnvifCommon.Xml.XmlValueKind.Contract, false, "Extension", "http://www.onvif.org/ver10/schema", 5, false, static o => ((DeviceCapabilities)o).Extension, static (o, v) => ((DeviceCapabilities)o).Extension = (DeviceCapabilitiesExtension)v, null, null, static () => new DeviceCapabilitiesExtension(), static () => new DeviceCapabilitiesExtension(), null),
            new global::SharpOnvifCommon.Xml.XmlMember("AnyAttr", global::SharpOnvifCommon.Xml.XmlMemberKind.AnyAttribute, typeof(global::System.Xml.XmlAttribute[]), typeof(global::System.Xml.XmlAttribute), global::SharpOnvifCommon.Xml.XmlValueKind.XmlAttribute, true, "", null, 0, false, static o => ((DeviceCapabilities)o).AnyAttr, static (o, v) => ((DeviceCapabilities)o).AnyAttr = (global::System.Xml.XmlAttribute[])v, null, null, static () => new global::System.Xml.XmlAttribute[0], null, static n => new global::System.Xml.XmlAttribute[n]),
        };
    }
}

/// <remarks/>
[System.Xml.Serialization.XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
public class DeviceCapabilitiesExtension : global::SharpOnvifCommon.Xml.XmlContract {

    /// <summary>
    /// Raw elements of the extension, in arrival order; this class defines no named content, so
    /// every child ends up here.
    /// </summary>
    private global::System.Xml.XmlElement[] anyField;

    private static global::SharpOnvifCommon.Xml.XmlMember[] s_xmlMembers;

    /// <remarks/>
    [System.Xml.Serialization.XmlAnyElementAttribute(Order=0)]
    public global::System.Xml.XmlElement[] Any {
        get {
            return this.anyField;
        }
        set {
            this.anyField = value;
        }
    }

    protected override string XmlTypeName {
        get {
            // As with DeviceCapabilities, the type name matches the class name and is used when
            // the object is written as a nested element.
            return "DeviceCapabilitiesExtension";
        }
    }

    protected override string XmlTypeNamespace {
        get {
            return "http://www.onvif.org/ver10/schema";
        }
    }

    protected override void WriteXmlContent(global::SharpOnvifCommon.Xml.IXmlWriter writer) {
        // With no attributes override, this class writes only the stored child elements.
        writer.WriteAny(this.anyField);
    }

    protected override bool ReadXmlElement(global::SharpOnvifCommon.Xml.IXmlReader reader) {
        // Accepts every child element, so a later known element still lands here as a raw node
        // rather than a typed field.
        reader.Append(ref this.anyField, reader.ReadAnyElement());
        return true;
    }

    protected override void EndXmlRead(global::SharpOnvifCommon.Xml.IXmlReader reader) {
        // Trims the one array that Append grew during the read.
        reader.Trim(ref this.anyField);
    }

    public static global::System.Collections.Generic.IReadOnlyList<global::SharpOnvifCommon.Xml.XmlMember> GetXmlMembers() {
        // Same lazy, race-tolerant caching as in the other classes, with its own static slot.
        return global::System.Threading.LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);
    }
    public override global::System.Collections.Generic.IReadOnlyList<global::SharpOnvifCommon.Xml.XmlMember> XmlMembers {
        get { return GetXmlMembers(); }
    }

    public override global::SharpOnvifCommon.Xml.XmlContract CreateXmlInstance() {
        // Returns an empty extension, which DeviceCapabilities also creates through its Extension
        // entry and its read lambda.
        return new DeviceCapabilitiesExtension();
    }
    static private global::SharpOnvifCommon.Xml.XmlMember[] BuildXmlMembers() {
        // A single wildcard entry, shaped like Detail's Any entry but casting to this type.
        return new global::SharpOnvifCommon.Xml.XmlMember[] {
            new global::SharpOnvifCommon.Xml.XmlMember("Any", global::SharpOnvifCommon.Xml.XmlMemberKind.AnyElement, typeof(global::System.Xml.XmlElement[]), typeof(global::System.Xml.XmlElement), global::SharpOnvifCommon.Xml.XmlValueKind.XmlElement, true, "", null, 0, false, static o => ((DeviceCapabilitiesExtension)o).Any, static (o, v) => ((DeviceCapabilitiesExtension)o).Any = (global::System.Xml.XmlElement[])v, null, null, static () => new global::System.Xml.XmlElement[0], null, static n => new global::System.Xml.XmlElement[n]),
        };
    }
}

/// <remarks/>
[System.Xml.Serialization.XmlInclude(typeof(AudioOutput))]
[System.Xml.Serialization.XmlInclude(typeof(AudioSource))]
[System.Xml.Serialization.XmlInclude(typeof(DigitalInput))]
[System.Xml.Serialization.XmlInclude(typeof(OSDConfiguration))]
[System.Xml.Serialization.XmlInclude(typeof(OnvifNetworkInterface))]
[System.Xml.Serialization.XmlInclude(typeof(PTZNode))]
[System.Xml.Serialization.XmlInclude(typeof(RelayOutput))]
[System.Xml.Serialization.XmlInclude(typeof(VideoOutput))]
[System.Xml.Serialization.XmlInclude(typeof(VideoSource))]
[System.Xml.Serialization.XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
public class DeviceEntity : global::SharpOnvifCommon.Xml.XmlContract {

    /// <summary>
    /// Identifier carried as an attribute; it is null until read or set, and is written from this
    /// field.
    /// </summary>
    private string tokenField;

    private static global::SharpOnvifCommon.Xml.XmlMember[] s_xmlMembers;

    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public string token {
        get {
            return this.tokenField;
        }
        set {
            this.tokenField = value;
        }
    }

    protected override string XmlTypeName {
        get {
            // DeviceEntity has no element content, so name, namespace and the attribute hooks make
            // up its whole mapping.
            return "DeviceEntity";
        }
    }

    protected override string XmlTypeNamespace {
        get {
            return "http://www.onvif.org/ver10/schema";
        }
    }

    protected override void WriteXmlAttributes(global::SharpOnvifCommon.Xml.IXmlWriter writer) {
        // A null namespace writes token as an unqualified attribute, which is the form
        // ReadXmlAttribute below expects.
        writer.WriteAttributeString(null, "token", this.tokenField);
    }

    protected override bool ReadXmlAttribute(global::SharpOnvifCommon.Xml.IXmlReader reader) {
        // Both tests must pass: a token attribute carrying a namespace prefix is rejected, while a
        // null or empty namespace counts as no namespace.
        if (reader.LocalName == "token" && string.IsNullOrEmpty(reader.NamespaceUri)) {
            this.tokenField = reader.AttributeValue;
            return true;
        }
        // Any other attribute is reported as not taken, because this class has no wildcard array
        // to store it.
        return false;
    }

    public static global::System.Collections.Generic.IReadOnlyList<global::SharpOnvifCommon.Xml.XmlMember> GetXmlMembers() {
        // Cached in its own static slot, separate from any subclass table.
        return global::System.Threading.LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);
    }
    public override global::System.Collections.Generic.IReadOnlyList<global::SharpOnvifCommon.Xml.XmlMember> XmlMembers {
        get { return GetXmlMembers(); }
    }

    public override global::SharpOnvifCommon.Xml.XmlContract CreateXmlInstance() {
        // Always returns a plain DeviceEntity; the derived types named in the XmlInclude
        // attributes are not produced here.
        return new DeviceEntity();
    }
    static private global::SharpOnvifCommon.Xml.XmlMember[] BuildXmlMembers() {
        // The single entry is marked as an attribute with a null namespace, matching the
        // unqualified form used when writing and reading.
        return new global::SharpOnvifCommon.Xml.XmlMember[] {
            new global::SharpOnvifCommon.Xml.XmlMember("token", global::SharpOnvifCommon.Xml.XmlMemberKind.Attribute, typeof(string), typeof(string), global::SharpOnvifCommon.Xml.XmlValueKind.Primitive, false, "token", null, 0, false, static o => ((DeviceEntity)o).token, static (o, v) => ((DeviceEntity)o).token = (string)v, null, null, null, null, null),
        };
    }
}
}
