/*
 * Describes a media service endpoint, its streaming capabilities and an extension block, and
 * converts them to and from XML through the reader and writer overrides. XAddr,
 * StreamingCapabilities and Extension are child elements in the ONVIF schema namespace. Other
 * child elements collect in Any and all attributes collect in AnyAttr. The writer places Any
 * between StreamingCapabilities and Extension, matching the declared Order values, and EndXmlRead
 * passes both catch-all arrays to reader.Trim after reading.
 */
namespace SharpOnvifCommon.Onvif
{
    using global::System;
    using global::System.Xml;
    using global::System.Collections.Generic;
    using SharpOnvifCommon.Xml;
    
    
    /// <summary>
    /// Define the capabilities of media service
    /// </summary>
    [System.Xml.Serialization.XmlType(Namespace="http://www.onvif.org/ver10/schema")]
    public class MediaCapabilities : XmlContract
    {
        
        /// <summary>
        /// Declared anyURI but read and written as raw element text, with no URI parsing here.
        /// </summary>
        private string xAddrField;
        
        private RealTimeStreamingCapabilities streamingCapabilitiesField;
        
        private System.Xml.XmlElement[] anyField;
        
        /// <summary>
        /// Holds one typed extension object; a repeated Extension element overwrites it on read.
        /// </summary>
        private MediaCapabilitiesExtension extensionField;
        
        private System.Xml.XmlAttribute[] anyAttrField;
        
        /// <summary>
        /// Returns the URL following the syntax described in http://www.ietf.org/rfc/rfc3986.txt that addresses the media service.
        /// </summary>
        [System.Xml.Serialization.XmlElement(Order=0, DataType="anyURI")]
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
        
        [System.Xml.Serialization.XmlElement(Order=1)]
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
        
        [System.Xml.Serialization.XmlAnyElement(Order=2)]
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
        
        [System.Xml.Serialization.XmlElement(Order=3)]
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
        
        [System.Xml.Serialization.XmlAnyAttribute()]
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
        
        /// <inheritdoc />
        protected override string XmlTypeName
        {
            get
            {
                return "MediaCapabilities";
            }
        }
        
        /// <inheritdoc />
        protected override string XmlTypeNamespace
        {
            get
            {
                return "http://www.onvif.org/ver10/schema";
            }
        }
        
        /// <inheritdoc />
        protected override void WriteXmlAttributes(IXmlWriter writer)
        {
            writer.WriteAnyAttributes( this.anyAttrField);
        }
        
        /// <inheritdoc />
        protected override void WriteXmlContent(IXmlWriter writer)
        {
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "XAddr", this.xAddrField);
            // The element is named StreamingCapabilities, while the last argument gives its schema
            // type, RealTimeStreamingCapabilities; in this type the two differ.
            writer.WriteElement("http://www.onvif.org/ver10/schema", "StreamingCapabilities", this.streamingCapabilitiesField, "http://www.onvif.org/ver10/schema", "RealTimeStreamingCapabilities");
            // Unknown elements are written in this middle slot, so an unknown element read after
            // Extension comes back before Extension on the next write.
            writer.WriteAny( this.anyField);
            writer.WriteElement("http://www.onvif.org/ver10/schema", "Extension", this.extensionField, "http://www.onvif.org/ver10/schema", "MediaCapabilitiesExtension");
        }
        
        /// <inheritdoc />
        protected override bool ReadXmlAttribute(IXmlReader reader)
        {
            // No constraint was specified by the WSDL.
            // Allowing this attribute here for maximum interoperability.
            // Registering it into the unknown attribute list.
            reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
            // The type declares no attributes, so each one read is kept in anyAttrField.
            return true;
        }
        
        /// <inheritdoc />
        protected override bool ReadXmlElement(IXmlReader reader)
        {
            switch (reader.LocalName)
            {
                case "XAddr":
                    if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema"))
                    {
                        this.xAddrField = reader.ReadElementText();
                        return true;
                    }
                    break;
                case "StreamingCapabilities":
                    if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema"))
                    {
                        // ReadElementObject is given a factory for the element's schema type, not
                        // for a type named after the element.
                        this.streamingCapabilitiesField = reader.ReadElementObject<RealTimeStreamingCapabilities>(() => new RealTimeStreamingCapabilities());
                        return true;
                    }
                    break;
                case "Extension":
                    if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema"))
                    {
                        this.extensionField = reader.ReadElementObject<MediaCapabilitiesExtension>(() => new MediaCapabilitiesExtension());
                        return true;
                    }
                    break;
            }
            // Unrecognised names, and recognised names in another namespace, are captured whole,
            // so this method never returns false.
            reader.Append(ref this.anyField, reader.ReadAnyElement());
            return true;
        }
        
        /// <inheritdoc />
        protected override void EndXmlRead(IXmlReader reader)
        {
            // Applies Trim to both arrays built by Append.
            reader.Trim(ref this.anyField);
            reader.Trim(ref this.anyAttrField);
        }
    }
}
