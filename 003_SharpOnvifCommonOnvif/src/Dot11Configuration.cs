/*
 * Maps an ONVIF 802.11 network configuration to and from XML: a hex-encoded SSID, a station mode
 * enum, alias and priority strings, a nested security configuration, and wildcard elements and
 * attributes. Writing emits attributes, then the five named elements in schema order, then any
 * captured extra elements. Reading dispatches each child element by local name and namespace and
 * converts its text through the reader's hex helper, EnumXml, or the nested-object reader.
 * Everything else goes into the wildcard arrays, which EndXmlRead finishes. A lazily cached
 * XmlMember table describes the same members for metadata-driven code.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Xml;
using SharpOnvifCommon.Xml;
namespace SharpOnvifCommon.Onvif {

    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public class Dot11Configuration : XmlContract
    {
        /// <summary>
        /// Plain fields so the read path can pass them by ref to reader.Append and reader.Trim.
        /// </summary>
        private System.Xml.XmlElement[] anyField;
        /// <summary>
        /// Receives every attribute on the element, since none map to named properties.
        /// </summary>
        private System.Xml.XmlAttribute[] anyAttrField;
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0, DataType="hexBinary")]
        public byte[] SSID { get; set; }
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public Dot11StationMode @Mode { get; set; }
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string Alias { get; set; }
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=3, DataType="integer")]
        public string Priority { get; set; }
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public Dot11SecurityConfiguration Security { get; set; }
        /// <remarks/>
        [System.Xml.Serialization.XmlAnyElementAttribute(Order=5)]
        public System.Xml.XmlElement[] Any { get => anyField; set => anyField = value; }
        /// <remarks/>
        [System.Xml.Serialization.XmlAnyAttributeAttribute()]
        public System.Xml.XmlAttribute[] AnyAttr { get => anyAttrField; set => anyAttrField = value; }
        /// <summary>
        /// XmlTypeNamespace qualifies every written element and is the namespace each case in
        /// ReadXmlElement checks against.
        /// </summary>
        protected override string XmlTypeName => "Dot11Configuration";
        protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";
        /// <summary>
        /// Only wildcard attributes exist, so these are the only attributes written.
        /// </summary>
        protected override void WriteXmlAttributes(IXmlWriter writer)
        {
            writer.WriteAnyAttributes(AnyAttr);
        }
        /// <summary>
        /// The call sequence matches the Order values 0 to 5 on the properties, and changing it
        /// changes the emitted element order.
        /// </summary>
        protected override void WriteXmlContent(IXmlWriter writer)
        {
            // The SSID bytes are converted with writer.ToHexString, matching the hexBinary data
            // type, and ReadXmlElement reverses this with reader.FromHexString.
            writer.WriteElementString(XmlTypeNamespace, "SSID", writer.ToHexString(SSID));
            // The enum value gets its XML text from EnumXml.ToXml, and
            // EnumXml.ParseDot11StationMode does the reverse on read.
            writer.WriteElementString(XmlTypeNamespace, "Mode", EnumXml.ToXml(@Mode));
            writer.WriteElementString(XmlTypeNamespace, "Alias", Alias);
            // Priority is declared as an XML integer but held as a string, so it is written and
            // read verbatim. This class never parses it and applies no numeric range.
            writer.WriteElementString(XmlTypeNamespace, "Priority", Priority);
            // The nested configuration is passed to the writer along with its schema namespace and
            // type name.
            writer.WriteElement(XmlTypeNamespace, "Security", Security, "http://www.onvif.org/ver10/schema", "Dot11SecurityConfiguration");
            writer.WriteAny(Any);
        }
        /// <summary>
        /// Accepts every attribute and appends it to anyAttrField.
        /// </summary>
        protected override bool ReadXmlAttribute(IXmlReader reader)
        {
            reader.Append(ref anyAttrField, reader.ReadAnyAttribute());
            return true;
        }
        /// <summary>
        /// Known elements are matched in any order, and a repeat overwrites the earlier value. A
        /// missing element leaves its property as it was, which for SSID, Alias, Priority and
        /// Security on a fresh instance is null.
        /// </summary>
        protected override bool ReadXmlElement(IXmlReader reader)
        {
            switch (reader.LocalName)
            {
                case "SSID" when reader.NamespaceUri == XmlTypeNamespace:
                    // Text goes through reader.FromHexString, the counterpart of the ToHexString
                    // call used when writing.
                    SSID = reader.FromHexString(reader.ReadElementText());
                    return true;
                case "Mode" when reader.NamespaceUri == XmlTypeNamespace:
                    @Mode = EnumXml.ParseDot11StationMode(reader.ReadElementText());
                    return true;
                case "Alias" when reader.NamespaceUri == XmlTypeNamespace:
                    Alias = reader.ReadElementText();
                    return true;
                case "Priority" when reader.NamespaceUri == XmlTypeNamespace:
                    Priority = reader.ReadElementText();
                    return true;
                case "Security" when reader.NamespaceUri == XmlTypeNamespace:
                    // The factory lambda gives the reader a new Dot11SecurityConfiguration to fill
                    // from the nested element.
                    Security = reader.ReadElementObject<Dot11SecurityConfiguration>(() => new Dot11SecurityConfiguration());
                    return true;
            }
            // Unmatched elements, including known names from another namespace that fail the when
            // guard, are kept in Any for WriteXmlContent to write out again.
            reader.Append(ref anyField, reader.ReadAnyElement());
            return true;
        }
        /// <summary>
        /// Called after the last attribute and element are read, so the arrays grown by Append
        /// reach Trim only after filling is complete.
        /// </summary>
        protected override void EndXmlRead(IXmlReader reader)
        {
            reader.Trim(ref anyField);
            reader.Trim(ref anyAttrField);
        }
        /// <summary>
        /// The fast path skips LazyInitializer once the cache is set. Concurrent first callers may
        /// each build a table, but one array is published, and all callers get it.
        /// </summary>
        public static IReadOnlyList<XmlMember> GetXmlMembers() => s_xmlMembers ?? LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);
        public override IReadOnlyList<XmlMember> XmlMembers => GetXmlMembers();
        public override XmlContract CreateXmlInstance() => new Dot11Configuration();
        /// <summary>
        /// Builds seven descriptors. The metadata gives Mode a default of Dot11StationMode.Adhoc
        /// plus enumValues from EnumXml, and Security a default of a new
        /// Dot11SecurityConfiguration. SSID, Alias and Priority have no default. The wildcard
        /// entries default to empty arrays and allocate with createArray.
        /// </summary>
        private static XmlMember[] BuildXmlMembers() => [
            new XmlMember(
                name: "SSID",
                kind: XmlMemberKind.Element,
                memberType: typeof(byte[]),
                itemType: typeof(byte[]),
                valueKind: XmlValueKind.Primitive,
                isArray: false,
                xmlName: "SSID",
                @namespace: "http://www.onvif.org/ver10/schema",
                order: 0,
                isAttribute: false,
                get: o => ((Dot11Configuration)o).SSID,
                set: (o, v) => ((Dot11Configuration)o).SSID = (byte[])v!,
                getItem: null,
                getCount: null,
                defaultValue: null,
                defaultItem: null),
            new XmlMember(
                name: "Mode",
                kind: XmlMemberKind.Element,
                memberType: typeof(Dot11StationMode),
                itemType: typeof(Dot11StationMode),
                valueKind: XmlValueKind.Enum,
                isArray: false,
                xmlName: "Mode",
                @namespace: "http://www.onvif.org/ver10/schema",
                order: 1,
                isAttribute: false,
                get: o => ((Dot11Configuration)o).Mode,
                set: (o, v) => ((Dot11Configuration)o).Mode = (Dot11StationMode)v!,
                getItem: null,
                getCount: null,
                defaultValue: () => Dot11StationMode.Adhoc,
                defaultItem: () => Dot11StationMode.Adhoc,
                enumValues: () => EnumXml.ValuesOfDot11StationMode()),
            new XmlMember(
                name: "Alias",
                kind: XmlMemberKind.Element,
                memberType: typeof(string),
                itemType: typeof(string),
                valueKind: XmlValueKind.Primitive,
                isArray: false,
                xmlName: "Alias",
                @namespace: "http://www.onvif.org/ver10/schema",
                order: 2,
                isAttribute: false,
                get: o => ((Dot11Configuration)o).Alias,
                set: (o, v) => ((Dot11Configuration)o).Alias = (string?)v,
                getItem: null,
                getCount: null,
                defaultValue: null,
                defaultItem: null),
            new XmlMember(
                name: "Priority",
                kind: XmlMemberKind.Element,
                memberType: typeof(string),
                itemType: typeof(string),
                valueKind: XmlValueKind.Primitive,
                isArray: false,
                xmlName: "Priority",
                @namespace: "http://www.onvif.org/ver10/schema",
                order: 3,
                isAttribute: false,
                get: o => ((Dot11Configuration)o).Priority,
                set: (o, v) => ((Dot11Configuration)o).Priority = (string?)v,
                getItem: null,
                getCount: null,
                defaultValue: null,
                defaultItem: null),
            new XmlMember(
                name: "Security",
                kind: XmlMemberKind.Element,
                memberType: typeof(Dot11SecurityConfiguration),
                itemType: typeof(Dot11SecurityConfiguration),
                valueKind: XmlValueKind.Contract,
                isArray: false,
                xmlName: "Security",
                @namespace: "http://www.onvif.org/ver10/schema",
                order: 4,
                isAttribute: false,
                get: o => ((Dot11Configuration)o).Security,
                set: (o, v) => ((Dot11Configuration)o).Security = (Dot11SecurityConfiguration?)v,
                getItem: null,
                getCount: null,
                defaultValue: () => new Dot11SecurityConfiguration(),
                defaultItem: () => new Dot11SecurityConfiguration()),
            new XmlMember(
                name: "Any",
                kind: XmlMemberKind.AnyElement,
                memberType: typeof(XmlElement[]),
                itemType: typeof(XmlElement),
                valueKind: XmlValueKind.XmlElement,
                isArray: true,
                xmlName: "",
                @namespace: null,
                order: 5,
                isAttribute: false,
                get: o => ((Dot11Configuration)o).Any,
                set: (o, v) => ((Dot11Configuration)o).Any = (XmlElement[])v!,
                getItem: null,
                getCount: null,
                defaultValue: () => new XmlElement[0],
                setItem: null,
                createArray: n => new XmlElement[n],
                defaultItem: null,
                createInstance: null),
            new XmlMember(
                name: "AnyAttr",
                kind: XmlMemberKind.AnyAttribute,
                memberType: typeof(XmlAttribute[]),
                itemType: typeof(XmlAttribute),
                valueKind: XmlValueKind.XmlAttribute,
                isArray: true,
                xmlName: "",
                @namespace: null,
                order: 0,
                isAttribute: true,
                get: o => ((Dot11Configuration)o).AnyAttr,
                set: (o, v) => ((Dot11Configuration)o).AnyAttr = (XmlAttribute[])v!,
                getItem: null,
                getCount: null,
                defaultValue: () => new XmlAttribute[0],
                setItem: null,
                createArray: n => new XmlAttribute[n],
                defaultItem: null,
                createInstance: null) ];
        /// <summary>
        /// Null until the first GetXmlMembers call fills it.
        /// </summary>
        private static XmlMember[]? s_xmlMembers;
    }
}
