/*
 * Models the ONVIF PTZCapabilities type: an XAddr string element, a catch-all array of other child
 * elements and a catch-all array of attributes. ReadXmlElement keeps XAddr when it is in the
 * schema namespace and sends every other element into the Any array. ReadXmlAttribute collects
 * every attribute, and EndXmlRead trims both arrays once reading is done. Writing emits the
 * attributes, then XAddr, then the collected elements.
 */
namespace SharpOnvifCommon.Onvif
{
    using System;
    using System.Xml;
    using System.Xml.Schema;
    using System.Xml.Serialization;
    using System.Collections.Generic;
    using System.Threading;
    using SharpOnvifCommon.Xml;
    
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public class PTZCapabilities : XmlContract
    {
        
        /// <summary>
        /// Text of the XAddr element. The schema attribute types it as anyURI, but this class holds
        /// and writes it as a plain string with no URI checks.
        /// </summary>
        private string xAddrField;
        
        /// <summary>
        /// Receives every child element that is not a schema-namespace XAddr.
        /// </summary>
        private System.Xml.XmlElement[] anyField;
        
        private System.Xml.XmlAttribute[] anyAttrField;
        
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
        
        [System.Xml.Serialization.XmlAnyElementAttribute(Order=1)]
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
        protected override string XmlTypeName => "PTZCapabilities";

        protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

        protected override void WriteXmlAttributes(IXmlWriter writer)
        {
            writer.WriteAnyAttributes(this.anyAttrField);
        }

        /// <summary>
        /// XAddr is written first and the collected elements after it. Any extra elements that came
        /// before XAddr in the input therefore come after it in the output.
        /// </summary>
        protected override void WriteXmlContent(IXmlWriter writer)
        {
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "XAddr", this.xAddrField);
            writer.WriteAny(this.anyField);
        }
        /// <summary>
        /// Accepts every attribute unconditionally and appends it to anyAttrField.
        /// </summary>
        protected override bool ReadXmlAttribute(IXmlReader reader)
        {
            reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
            return true;
        }

        /// <summary>
        /// An XAddr element in the schema namespace is read as text and stored, and a second such
        /// XAddr overwrites the first. An XAddr in any other namespace hits break and falls through
        /// to the append below, as does every unlisted name. This method therefore returns true for
        /// every element and keeps all of them.
        /// </summary>
        protected override bool ReadXmlElement(IXmlReader reader)
        {
            switch (reader.LocalName)
            {
                case "XAddr":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
                    {
                        this.xAddrField = reader.ReadElementText();
                        return true;
                    }
                    break;
            }
            reader.Append(ref this.anyField, reader.ReadAnyElement());
            return true;
        }
        /// <summary>
        /// Runs after reading ends, so each Trim sees the final array built by the Append calls.
        /// </summary>
        protected override void EndXmlRead(IXmlReader reader)
        {
            reader.Trim(ref this.anyField);
            reader.Trim(ref this.anyAttrField);
        }
        /// <summary>
        /// Descriptor table shared by all instances, built on first request.
        /// </summary>
        private static XmlMember[] s_xmlMembers;
        /// <summary>
        /// Returns the cached table. On first use, LazyInitializer.EnsureInitialized builds and
        /// stores it, so racing threads all get the same array.
        /// </summary>
        public static IReadOnlyList<XmlMember> GetXmlMembers()
        {
            return s_xmlMembers ?? LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);
        }

        public override IReadOnlyList<XmlMember> XmlMembers => GetXmlMembers();

        public override XmlContract CreateXmlInstance()
        {
            return new PTZCapabilities();
        }

        /// <summary>
        /// The XAddr entry is a primitive string element with Order 0 and no factories, since there
        /// is no child object to create. Any has Order 1, after XAddr, and no name or namespace;
        /// AnyAttr has kind AnyAttribute. Both array entries supply an empty-array factory and n
        /// =&gt; new T[n] for an array of length n.
        /// </summary>
        private static XmlMember[] BuildXmlMembers()
        {
            return new[]
            {
                new XmlMember("XAddr", XmlMemberKind.Element, typeof(string), typeof(string), XmlValueKind.Primitive, false, "XAddr", "http://www.onvif.org/ver10/schema", 0, false, o => ((PTZCapabilities)o).XAddr, (o, v) => ((PTZCapabilities)o).XAddr = (string)v, null, null, null, null, null, null, null, null),
                new XmlMember("Any", XmlMemberKind.AnyElement, typeof(System.Xml.XmlElement[]), typeof(System.Xml.XmlElement), XmlValueKind.XmlElement, true, "", null, 1, false, o => ((PTZCapabilities)o).Any, (o, v) => ((PTZCapabilities)o).Any = (System.Xml.XmlElement[])v, null, null, () => new System.Xml.XmlElement[] { }, null, n => new System.Xml.XmlElement[n], null, null, null),
                new XmlMember("AnyAttr", XmlMemberKind.AnyAttribute, typeof(System.Xml.XmlAttribute[]), typeof(System.Xml.XmlAttribute), XmlValueKind.XmlAttribute, true, "", null, 0, true, o => ((PTZCapabilities)o).AnyAttr, (o, v) => ((PTZCapabilities)o).AnyAttr = (System.Xml.XmlAttribute[])v, null, null, () => new System.Xml.XmlAttribute[] { }, null, n => new System.Xml.XmlAttribute[n], null, null, null),
            };
        }
    }
}
