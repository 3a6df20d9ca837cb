/*
 * Maps search capabilities to and from XML in the ver10 schema namespace: a service address
 * (XAddr, typed anyURI), a MetadataSearch flag written on every call, two optional flags NLSearch
 * and ImageSearch, and open-ended extension content. Each optional bool is paired with a Specified
 * flag that WriteXmlContent checks and ReadXmlElement sets, so absent and false stay distinct
 * across a round trip. Unmatched child elements and all attributes are collected into Any and
 * AnyAttr, which are written back after the known members and passed to Trim when reading ends.
 * Member metadata is built lazily once and shared.
 */
namespace SharpOnvifCommon.Onvif
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Xml;
    using System.Xml.Serialization;

    using SharpOnvifCommon.Xml;

    [XmlType(Namespace="http://www.onvif.org/ver10/schema")]
    public class SearchCapabilities : XmlContract {
        
        private string xAddrField;
        
        /// <summary>
        /// Has no Specified partner, so it is always written, false included, and keeps its prior
        /// value (false on a new instance) when the element is missing on read.
        /// </summary>
        private bool metadataSearchField;

        private bool nLSearchField;

        /// <summary>
        /// Presence flag for NLSearch: set to true when the element is read, and it must be true
        /// for the element to be written.
        /// </summary>
        private bool nLSearchFieldSpecified;
        
        private bool imageSearchField;

        /// <summary>
        /// Same role as nLSearchFieldSpecified, for ImageSearch.
        /// </summary>
        private bool imageSearchFieldSpecified;
        
        private XmlElement[] anyField;
        
        private System.Xml.XmlAttribute[] anyAttrField;

        /// <summary>
        /// DataType anyURI is only a serializer hint; the property is a plain string and
        /// WriteXmlContent writes it with no URI check.
        /// </summary>
        [XmlElement(Order=0, DataType="anyURI")]
        public string XAddr {
            get {
                return this.xAddrField;
            }
            set {
                this.xAddrField = value;
            }
        }

        [XmlElement(Order=1)]
        public bool MetadataSearch {
            get {
                return this.metadataSearchField;
            }
            set {
                this.metadataSearchField = value;
            }
        }

        [XmlElement(Order=2)]
        public bool NLSearch {
            get {
                return this.nLSearchField;
            }
            set {
                this.nLSearchField = value;
            }
        }

        [XmlIgnore]
        public bool NLSearchSpecified {
            get {
                return this.nLSearchFieldSpecified;
            }
            set {
                this.nLSearchFieldSpecified = value;
            }
        }

        [XmlElement(Order=3)]
        public bool ImageSearch {
            get {
                return this.imageSearchField;
            }
            set {
                this.imageSearchField = value;
            }
        }

        [XmlIgnore]
        public bool ImageSearchSpecified {
            get {
                return this.imageSearchFieldSpecified;
            }
            set {
                this.imageSearchFieldSpecified = value;
            }
        }

        [XmlAnyElement(Order=4)]
        public XmlElement[] Any {
            get {
                return this.anyField;
            }
            set {
                this.anyField = value;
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

        protected override string XmlTypeName { get { return "SearchCapabilities"; } }

        protected override string XmlTypeNamespace { get { return "http://www.onvif.org/ver10/schema"; } }
        
        protected override void WriteXmlAttributes(IXmlWriter writer) {
            writer.WriteAnyAttributes(this.AnyAttr);
        }

        protected override void WriteXmlContent(IXmlWriter writer) {
            // XAddr and MetadataSearch are written unconditionally; a null XAddr is passed
            // straight to WriteElementString, which decides what that produces.
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "XAddr", this.XAddr);
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "MetadataSearch", writer.ToXml(this.MetadataSearch));
            // Example: NLSearch = true with NLSearchSpecified = false emits nothing for it, while
            // ImageSearch = false with ImageSearchSpecified = true emits an ImageSearch element
            // holding writer.ToXml(false).
            if (this.NLSearchSpecified) {
                writer.WriteElementString("http://www.onvif.org/ver10/schema", "NLSearch", writer.ToXml(this.NLSearch));
            }
            if (this.ImageSearchSpecified) {
                writer.WriteElementString("http://www.onvif.org/ver10/schema", "ImageSearch", writer.ToXml(this.ImageSearch));
            }
            // Extension elements go last, matching Order=4, so the known members always come
            // before them.
            writer.WriteAny(this.Any);
        }

        protected override bool ReadXmlAttribute(IXmlReader reader) {
            // The type declares no attributes of its own, so every attribute is stored as an
            // extension and true is returned for each.
            reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
            return true;
        }

        protected override bool ReadXmlElement(IXmlReader reader) {
            // Known names from another namespace fail the NamespaceUri test, break out of the
            // switch and fall through to Any.
            switch (reader.LocalName) {
                case "XAddr":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema") {
                        this.xAddrField = reader.ReadElementText(); return true;
                    }
                    break;
                case "MetadataSearch":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema") {
                        this.metadataSearchField = reader.ToBoolean(reader.ReadElementText()); return true;
                    }
                    break;
                case "NLSearch":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema") {
                        // Setting the flag here keeps an explicitly sent false distinct from an
                        // absent element when the object is written again.
                        this.nLSearchField = reader.ToBoolean(reader.ReadElementText()); this.nLSearchFieldSpecified = true; return true;
                    }
                    break;
                case "ImageSearch":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema") {
                        this.imageSearchField = reader.ToBoolean(reader.ReadElementText()); this.imageSearchFieldSpecified = true; return true;
                    }
                    break;
            }
            // Every unmatched child is kept rather than rejected, so unknown content survives a
            // read and write cycle.
            reader.Append(ref this.anyField, reader.ReadAnyElement());
            return true;
        }

        protected override void EndXmlRead(IXmlReader reader) {
            reader.Trim(ref this.anyField);
            reader.Trim(ref this.anyAttrField);
        }

        private static XmlMember[] s_xmlMembers;

        public static IReadOnlyList<XmlMember> GetXmlMembers() {
            // Once s_xmlMembers is set, the ?? returns it without calling EnsureInitialized; if
            // threads race, BuildXmlMembers may run more than once, but only one array is kept.
            return s_xmlMembers ?? System.Threading.LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);
        }

        public override IReadOnlyList<XmlMember> XmlMembers => GetXmlMembers();

        public override XmlContract CreateXmlInstance() => new SearchCapabilities();

        private static XmlMember[] BuildXmlMembers() {
            // Only NLSearch and ImageSearch get lambdas for their Specified properties; the Any
            // entry carries an n => new XmlElement[n] array factory, and AnyAttr is given Order 0,
            // since attributes have no element order.
            return new XmlMember[] {
                new XmlMember("XAddr", XmlMemberKind.Element, typeof(string), typeof(string), XmlValueKind.Primitive, false, "XAddr", "http://www.onvif.org/ver10/schema", 0, false, o => ((SearchCapabilities)o).XAddr, (o,v) => ((SearchCapabilities)o).XAddr = (string)v, null, null, null, null, null, null, null, null),
                new XmlMember("MetadataSearch", XmlMemberKind.Element, typeof(bool), typeof(bool), XmlValueKind.Primitive, false, "MetadataSearch", "http://www.onvif.org/ver10/schema", 1, false, o => ((SearchCapabilities)o).MetadataSearch, (o,v) => ((SearchCapabilities)o).MetadataSearch = (bool)v, null, null, () => false, () => false, null, null, null, null),
                new XmlMember("NLSearch", XmlMemberKind.Element, typeof(bool), typeof(bool), XmlValueKind.Primitive, false, "NLSearch", "http://www.onvif.org/ver10/schema", 2, true, o => ((SearchCapabilities)o).NLSearch, (o,v) => ((SearchCapabilities)o).NLSearch = (bool)v, o => ((SearchCapabilities)o).NLSearchSpecified, (o,v) => ((SearchCapabilities)o).NLSearchSpecified = v, () => false, () => false, null, null, null, null),
                new XmlMember("ImageSearch", XmlMemberKind.Element, typeof(bool), typeof(bool), XmlValueKind.Primitive, false, "ImageSearch", "http://www.onvif.org/ver10/schema", 3, true, o => ((SearchCapabilities)o).ImageSearch, (o,v) => ((SearchCapabilities)o).ImageSearch = (bool)v, o => ((SearchCapabilities)o).ImageSearchSpecified, (o,v) => ((SearchCapabilities)o).ImageSearchSpecified = v, () => false, () => false, null, null, null, null),
                new XmlMember("Any", XmlMemberKind.AnyElement, typeof(XmlElement[]), typeof(XmlElement), XmlValueKind.XmlElement, true, "", null, 4, false, o => ((SearchCapabilities)o).Any, (o,v) => ((SearchCapabilities)o).Any = (XmlElement[])v, null, null, () => new XmlElement[0], null, n => new XmlElement[n], null, null, null),
                new XmlMember("AnyAttr", XmlMemberKind.AnyAttribute, typeof(XmlAttribute[]), typeof(XmlAttribute), XmlValueKind.XmlAttribute, true, "", null, 0, true, o => ((SearchCapabilities)o).AnyAttr, (o,v) => ((SearchCapabilities)o).AnyAttr = (XmlAttribute[])v, null, null, () => new XmlAttribute[0], null, n => new XmlAttribute[n], null, null, null),
            };
        }
    }
}
