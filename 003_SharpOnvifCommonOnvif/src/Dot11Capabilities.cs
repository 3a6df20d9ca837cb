/*
 * Maps the ONVIF 802.11 capability record to and from XML: five boolean flags as child elements in
 * a fixed order, followed by any extra elements, with every attribute kept as a wildcard. Writing
 * emits attributes first, then the flags and the Any elements. Reading feeds each attribute to
 * ReadXmlAttribute and each child element to ReadXmlElement, then calls EndXmlRead once to finish
 * the two wildcard arrays. A lazily built, shared table of XmlMember descriptors mirrors the same
 * members, order and types for code that works from metadata instead of the handwritten read and
 * write methods.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Xml;
using SharpOnvifCommon.Xml;
namespace SharpOnvifCommon.Onvif {

    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public class Dot11Capabilities : XmlContract
    {
        /// <summary>
        /// Kept as plain fields rather than auto-properties because the read path passes them by
        /// ref to reader.Append and reader.Trim, and a property cannot be passed by ref.
        /// </summary>
        private System.Xml.XmlElement[] anyField;
        /// <summary>
        /// Collects every attribute found on the element, since no attribute maps to a named
        /// property.
        /// </summary>
        private System.Xml.XmlAttribute[] anyAttrField;
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public bool TKIP { get; set; }
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public bool ScanAvailableNetworks { get; set; }
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public bool MultipleConfiguration { get; set; }
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public bool AdHocStationMode { get; set; }
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public bool WEP { get; set; }
        /// <remarks/>
        [System.Xml.Serialization.XmlAnyElementAttribute(Order=5)]
        public System.Xml.XmlElement[] Any { get => anyField; set => anyField = value; }
        /// <remarks/>
        [System.Xml.Serialization.XmlAnyAttributeAttribute()]
        public System.Xml.XmlAttribute[] AnyAttr { get => anyAttrField; set => anyAttrField = value; }
        /// <summary>
        /// XmlTypeNamespace qualifies each written element, and ReadXmlElement uses it to decide
        /// whether an incoming element belongs to a known property.
        /// </summary>
        protected override string XmlTypeName => "Dot11Capabilities";
        protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";
        /// <summary>
        /// There are no named attributes, so only the captured wildcard attributes are written
        /// back.
        /// </summary>
        protected override void WriteXmlAttributes(IXmlWriter writer)
        {
            writer.WriteAnyAttributes(AnyAttr);
        }
        /// <summary>
        /// Element order follows the Order values on the properties, 0 to 4 and then Any at 5, so
        /// reordering these calls changes the XML sequence. Each flag is always written, even when
        /// false, because a bool has no absent state.
        /// </summary>
        protected override void WriteXmlContent(IXmlWriter writer)
        {
            writer.WriteElementString(XmlTypeNamespace, "TKIP", writer.ToXml(TKIP));
            writer.WriteElementString(XmlTypeNamespace, "ScanAvailableNetworks", writer.ToXml(ScanAvailableNetworks));
            writer.WriteElementString(XmlTypeNamespace, "MultipleConfiguration", writer.ToXml(MultipleConfiguration));
            writer.WriteElementString(XmlTypeNamespace, "AdHocStationMode", writer.ToXml(AdHocStationMode));
            writer.WriteElementString(XmlTypeNamespace, "WEP", writer.ToXml(WEP));
            // Wildcard elements come last, so unknown content captured during a read is written
            // back after the known flags.
            writer.WriteAny(Any);
        }
        /// <summary>
        /// Returns true for every attribute, so each one counts as handled and is appended to
        /// anyAttrField.
        /// </summary>
        protected override bool ReadXmlAttribute(IXmlReader reader)
        {
            reader.Append(ref anyAttrField, reader.ReadAnyAttribute());
            return true;
        }
        /// <summary>
        /// Reading does not enforce element order. Each known element is matched by local name and
        /// namespace wherever it appears, and a repeated element overwrites the earlier value.
        /// Flags missing from the input keep their current value, which is false on an instance
        /// made by CreateXmlInstance.
        /// </summary>
        protected override bool ReadXmlElement(IXmlReader reader)
        {
            switch (reader.LocalName)
            {
                case "TKIP" when reader.NamespaceUri == XmlTypeNamespace:
                    TKIP = reader.ToBoolean(reader.ReadElementText());
                    return true;
                case "ScanAvailableNetworks" when reader.NamespaceUri == XmlTypeNamespace:
                    ScanAvailableNetworks = reader.ToBoolean(reader.ReadElementText());
                    return true;
                case "MultipleConfiguration" when reader.NamespaceUri == XmlTypeNamespace:
                    MultipleConfiguration = reader.ToBoolean(reader.ReadElementText());
                    return true;
                case "AdHocStationMode" when reader.NamespaceUri == XmlTypeNamespace:
                    AdHocStationMode = reader.ToBoolean(reader.ReadElementText());
                    return true;
                case "WEP" when reader.NamespaceUri == XmlTypeNamespace:
                    WEP = reader.ToBoolean(reader.ReadElementText());
                    return true;
            }
            // Anything not matched above, including known names in a foreign namespace, is kept in
            // Any so WriteXmlContent can write it out again.
            reader.Append(ref anyField, reader.ReadAnyElement());
            return true;
        }
        /// <summary>
        /// Runs once after all attributes and elements have been read, so the arrays grown by
        /// Append are handed to Trim only after nothing more will be added.
        /// </summary>
        protected override void EndXmlRead(IXmlReader reader)
        {
            reader.Trim(ref anyField);
            reader.Trim(ref anyAttrField);
        }
        /// <summary>
        /// The ?? check skips LazyInitializer once the cache is set. On concurrent first calls
        /// BuildXmlMembers may run more than once, but EnsureInitialized publishes a single array,
        /// and every caller gets that array.
        /// </summary>
        public static IReadOnlyList<XmlMember> GetXmlMembers() => s_xmlMembers ?? LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);
        /// <summary>
        /// Instance access goes through the same static cache, so all instances share one
        /// descriptor array.
        /// </summary>
        public override IReadOnlyList<XmlMember> XmlMembers => GetXmlMembers();
        public override XmlContract CreateXmlInstance() => new Dot11Capabilities();
        /// <summary>
        /// Builds seven descriptors: the five flags with order 0 to 4 and a default of false, Any
        /// with order 5, and AnyAttr marked isAttribute with its own order 0. The two wildcard
        /// entries default to empty arrays and supply createArray to allocate an array of length n.
        /// </summary>
        private static XmlMember[] BuildXmlMembers() => [
            new XmlMember(
                name: "TKIP",
                kind: XmlMemberKind.Element,
                memberType: typeof(bool),
                itemType: typeof(bool),
                valueKind: XmlValueKind.Primitive,
                isArray: false,
                xmlName: "TKIP",
                @namespace: "http://www.onvif.org/ver10/schema",
                order: 0,
                isAttribute: false,
                get: o => ((Dot11Capabilities)o).TKIP,
                set: (o, v) => ((Dot11Capabilities)o).TKIP = (bool)v!,
                getItem: null,
                getCount: null,
                defaultValue: () => (bool)default,
                defaultItem: () => (bool)default),
            new XmlMember(
                name: "ScanAvailableNetworks",
                kind: XmlMemberKind.Element,
                memberType: typeof(bool),
                itemType: typeof(bool),
                valueKind: XmlValueKind.Primitive,
                isArray: false,
                xmlName: "ScanAvailableNetworks",
                @namespace: "http://www.onvif.org/ver10/schema",
                order: 1,
                isAttribute: false,
                get: o => ((Dot11Capabilities)o).ScanAvailableNetworks,
                set: (o, v) => ((Dot11Capabilities)o).ScanAvailableNetworks = (bool)v!,
                getItem: null,
                getCount: null,
                defaultValue: () => (bool)default,
                defaultItem: () => (bool)default),
            new XmlMember(
                name: "MultipleConfiguration",
                kind: XmlMemberKind.Element,
                memberType: typeof(bool),
                itemType: typeof(bool),
                valueKind: XmlValueKind.Primitive,
                isArray: false,
                xmlName: "MultipleConfiguration",
                @namespace: "http://www.onvif.org/ver10/schema",
                order: 2,
                isAttribute: false,
                get: o => ((Dot11Capabilities)o).MultipleConfiguration,
                set: (o, v) => ((Dot11Capabilities)o).MultipleConfiguration = (bool)v!,
                getItem: null,
                getCount: null,
                defaultValue: () => (bool)default,
                defaultItem: () => (bool)default),
            new XmlMember(
                name: "AdHocStationMode",
                kind: XmlMemberKind.Element,
                memberType: typeof(bool),
                itemType: typeof(bool),
                valueKind: XmlValueKind.Primitive,
                isArray: false,
                xmlName: "AdHocStationMode",
                @namespace: "http://www.onvif.org/ver10/schema",
                order: 3,
                isAttribute: false,
                get: o => ((Dot11Capabilities)o).AdHocStationMode,
                set: (o, v) => ((Dot11Capabilities)o).AdHocStationMode = (bool)v!,
                getItem: null,
                getCount: null,
                defaultValue: () => (bool)default,
                defaultItem: () => (bool)default),
            new XmlMember(
                name: "WEP",
                kind: XmlMemberKind.Element,
                memberType: typeof(bool),
                itemType: typeof(bool),
                valueKind: XmlValueKind.Primitive,
                isArray: false,
                xmlName: "WEP",
                @namespace: "http://www.onvif.org/ver10/schema",
                order: 4,
                isAttribute: false,
                get: o => ((Dot11Capabilities)o).WEP,
                set: (o, v) => ((Dot11Capabilities)o).WEP = (bool)v!,
                getItem: null,
                getCount: null,
                defaultValue: () => (bool)default,
                defaultItem: () => (bool)default),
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
                get: o => ((Dot11Capabilities)o).Any,
                set: (o, v) => ((Dot11Capabilities)o).Any = (XmlElement[])v!,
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
                get: o => ((Dot11Capabilities)o).AnyAttr,
                set: (o, v) => ((Dot11Capabilities)o).AnyAttr = (XmlAttribute[])v!,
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
