/*
 * Holds the address and streaming details of a media capability entry in the ONVIF schema
 * namespace, and reads and writes it through IXmlWriter and IXmlReader with code written out
 * member by member. Writing emits XAddr, StreamingCapabilities, the captured unknown elements and
 * Extension, in that sequence. Reading sorts each child element by local name and namespace.
 * Anything it does not recognise is appended to the Any array, so unknown content is carried
 * through a read and a later write. A lazily built, shared XmlMember table describes the same five
 * properties for code that works from metadata rather than from these overrides.
 */
using System;
using System.Xml;
using SharpOnvifCommon.Xml;



namespace SharpOnvifCommon.Onvif
{
    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public class MediaCapabilities: XmlContract
    {
        
        /// <summary>
        /// Endpoint address kept as plain text. It is read and written with no URI parsing, even
        /// though the property is tagged anyURI.
        /// </summary>
        private string xAddrField;
        
        /// <summary>
        /// Written under the element name StreamingCapabilities. It stays null until such an
        /// element in the schema namespace is read or the property is set.
        /// </summary>
        private RealTimeStreamingCapabilities streamingCapabilitiesField;
        
        /// <summary>
        /// Collects every child element that ReadXmlElement does not claim, including a known name
        /// in a foreign namespace. Append grows it one element at a time.
        /// </summary>
        private System.Xml.XmlElement[] anyField;
        
        /// <summary>
        /// Null until an Extension element in the schema namespace is read or the property is set.
        /// </summary>
        private MediaCapabilitiesExtension extensionField;
        
        /// <summary>
        /// Every attribute on the element lands here, because ReadXmlAttribute has no named
        /// attributes to match against.
        /// </summary>
        private System.Xml.XmlAttribute[] anyAttrField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0, DataType="anyURI")]
        public string XAddr
        {
            get
            {
                return this.xAddrField;
            }
            set
            {
                this.xAddrField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public RealTimeStreamingCapabilities StreamingCapabilities
        {
            get
            {
                return this.streamingCapabilitiesField;
            }
            set
            {
                this.streamingCapabilitiesField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAnyElementAttribute(Order=2)]
        public System.Xml.XmlElement[] Any
        {
            get
            {
                return this.anyField;
            }
            set
            {
                this.anyField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public MediaCapabilitiesExtension Extension
        {
            get
            {
                return this.extensionField;
            }
            set
            {
                this.extensionField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAnyAttributeAttribute()]
        public System.Xml.XmlAttribute[] AnyAttr
        {
            get
            {
                return this.anyAttrField;
            }
            set
            {
                this.anyAttrField = value;
            }
        }

        /// <summary>
        /// Element name and namespace this contract reports for itself to the base class.
        /// </summary>
        protected override string XmlTypeName => "MediaCapabilities";
        protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

        protected override void WriteXmlAttributes(IXmlWriter writer)
        {
            writer.WriteAnyAttributes(anyAttrField);
        }

        /// <summary>
        /// The sequence follows the Order values 0 to 3 on the properties. Captured unknown
        /// elements are therefore always emitted after StreamingCapabilities and before Extension,
        /// whatever position they had in the input.
        /// </summary>
        protected override void WriteXmlContent(IXmlWriter writer)
        {
            writer.WriteElementString(@"http://www.onvif.org/ver10/schema", "XAddr", xAddrField);
            writer.WriteElement(@"http://www.onvif.org/ver10/schema", "StreamingCapabilities", streamingCapabilitiesField, @"http://www.onvif.org/ver10/schema", "RealTimeStreamingCapabilities");
            writer.WriteAny(anyField);
            writer.WriteElement(@"http://www.onvif.org/ver10/schema", "Extension", extensionField, @"http://www.onvif.org/ver10/schema", "MediaCapabilitiesExtension");
        }

        /// <summary>
        /// Returns true for every attribute, so none is reported back as unhandled, and each one is
        /// added to anyAttrField.
        /// </summary>
        protected override bool ReadXmlAttribute(IXmlReader reader)
        {
            reader.Append(ref anyAttrField, reader.ReadAnyAttribute());
            return true;
        }

        /// <summary>
        /// A known name is taken only when its namespace also matches. For example, an XAddr
        /// element in another namespace breaks out of the switch and is kept in Any. A repeated
        /// known element overwrites the earlier value, so the last one read wins.
        /// </summary>
        protected override bool ReadXmlElement(IXmlReader reader)
        {
            switch (reader.LocalName)
            {
                case "XAddr":
                    if (reader.NamespaceUri == @"http://www.onvif.org/ver10/schema")
                    {
                        xAddrField = reader.ReadElementText();
                        return true;
                    }
                    break;
                case "StreamingCapabilities":
                    if (reader.NamespaceUri == @"http://www.onvif.org/ver10/schema")
                    {
                        streamingCapabilitiesField = reader.ReadElementObject<RealTimeStreamingCapabilities>(() => new RealTimeStreamingCapabilities());
                        return true;
                    }
                    break;
                case "Extension":
                    if (reader.NamespaceUri == @"http://www.onvif.org/ver10/schema")
                    {
                        extensionField = reader.ReadElementObject<MediaCapabilitiesExtension>(() => new MediaCapabilitiesExtension());
                        return true;
                    }
                    break;
            }
            // Reached both for unknown names and for known names in the wrong namespace. Returning
            // true claims the element in both cases.
            reader.Append(ref anyField, reader.ReadAnyElement());
            return true;
        }

        /// <summary>
        /// Applies Trim to both arrays that Append grew while elements and attributes were read.
        /// </summary>
        protected override void EndXmlRead(IXmlReader reader)
        {
            reader.Trim(ref anyField);
            reader.Trim(ref anyAttrField);
        }

        /// <summary>
        /// Shared by all instances. It is null until the first GetXmlMembers call fills it.
        /// </summary>
        static XmlMember[] s_xmlMembers;

        /// <summary>
        /// The ?? skips LazyInitializer once the array is set. If several threads race on the first
        /// call, BuildXmlMembers can run more than once, but only one array is stored and returned
        /// to all of them.
        /// </summary>
        public static System.Collections.Generic.IReadOnlyList<XmlMember> GetXmlMembers()
            => s_xmlMembers ?? System.Threading.LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);

        public override System.Collections.Generic.IReadOnlyList<XmlMember> XmlMembers => GetXmlMembers();

        /// <summary>
        /// Returns a fresh, empty MediaCapabilities, so code holding only an XmlContract can create
        /// another instance of the same type.
        /// </summary>
        public override XmlContract CreateXmlInstance() => new MediaCapabilities();

        /// <summary>
        /// Holds one entry per property, each with getter and setter lambdas that cast the object
        /// to MediaCapabilities. The integer after the namespace repeats the property's Order
        /// value, 0 to 3, and AnyAttr has 0. The two array entries carry factories for an empty
        /// array and for an array of length n.
        /// </summary>
        private static XmlMember[] BuildXmlMembers() => new XmlMember[] {
            new XmlMember("XAddr", XmlMemberKind.Element, typeof(string), typeof(string), XmlValueKind.Primitive, false, "XAddr", "http://www.onvif.org/ver10/schema", 0, false, o => ((MediaCapabilities)o).XAddr, (o, v) => ((MediaCapabilities)o).XAddr = (string)v, null, null, null, null, null, null, null, null),
            new XmlMember("StreamingCapabilities", XmlMemberKind.Element, typeof(RealTimeStreamingCapabilities), typeof(RealTimeStreamingCapabilities), XmlValueKind.Contract, false, "StreamingCapabilities", "http://www.onvif.org/ver10/schema", 1, false, o => ((MediaCapabilities)o).StreamingCapabilities, (o, v) => ((MediaCapabilities)o).StreamingCapabilities = (RealTimeStreamingCapabilities)v, null, null, () => new RealTimeStreamingCapabilities(), () => new RealTimeStreamingCapabilities(), null, null, null, null),
            new XmlMember("Any", XmlMemberKind.AnyElement, typeof(System.Xml.XmlElement[]), typeof(System.Xml.XmlElement), XmlValueKind.XmlElement, true, "", null, 2, false, o => ((MediaCapabilities)o).Any, (o, v) => ((MediaCapabilities)o).Any = (System.Xml.XmlElement[])v, null, null, () => new System.Xml.XmlElement[0], null, n => new System.Xml.XmlElement[n], null, null, null),
            new XmlMember("Extension", XmlMemberKind.Element, typeof(MediaCapabilitiesExtension), typeof(MediaCapabilitiesExtension), XmlValueKind.Contract, false, "Extension", "http://www.onvif.org/ver10/schema", 3, true, o => ((MediaCapabilities)o).Extension, (o, v) => ((MediaCapabilities)o).Extension = (MediaCapabilitiesExtension)v, null, null, () => new MediaCapabilitiesExtension(), () => new MediaCapabilitiesExtension(), null, null, null, null),
            new XmlMember("AnyAttr", XmlMemberKind.AnyAttribute, typeof(System.Xml.XmlAttribute[]), typeof(System.Xml.XmlAttribute), XmlValueKind.XmlAttribute, true, "", null, 0, true, o => ((MediaCapabilities)o).AnyAttr, (o, v) => ((MediaCapabilities)o).AnyAttr = (System.Xml.XmlAttribute[])v, null, null, () => new System.Xml.XmlAttribute[0], null, n => new System.Xml.XmlAttribute[n], null, null, null),
        };
    }
}
