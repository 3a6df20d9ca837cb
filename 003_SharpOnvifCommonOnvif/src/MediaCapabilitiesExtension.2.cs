/*
 * Carries an optional ProfileCapabilities element plus arbitrary extra elements and attributes,
 * and converts them to and from XML through the reader and writer overrides. Only a
 * ProfileCapabilities element in the ONVIF schema namespace becomes the typed field; every other
 * child element and every attribute is kept in Any and AnyAttr. EndXmlRead passes both catch-all
 * arrays to reader.Trim.
 */
namespace SharpOnvifCommon.Onvif
{
    using global::System;
    using global::System.Xml;
    using global::System.Collections.Generic;
    using SharpOnvifCommon.Xml;
    
    
    /// <summary>
    /// Defines Profile capabilities.
    /// </summary>
    [System.Xml.Serialization.XmlType(Namespace="http://www.onvif.org/ver10/schema")]
    public class MediaCapabilitiesExtension : XmlContract
    {
        
        private ProfileCapabilities profileCapabilitiesField;
        
        private System.Xml.XmlElement[] anyField;
        
        private System.Xml.XmlAttribute[] anyAttrField;
        
        /// <summary>
        /// Profile capabilities.
        /// </summary>
        [System.Xml.Serialization.XmlElement(Order=0)]
        public ProfileCapabilities ProfileCapabilities
        {
            get
            {
                return this.profileCapabilitiesField;
            }
            set
            {
                this.profileCapabilitiesField = value;
            }
        }
        
        /// <summary>
        /// Extensions.
        /// </summary>
        [System.Xml.Serialization.XmlAnyElement(Namespace="http://www.onvif.org/ver10/schema", Order=1)]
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
                return "MediaCapabilitiesExtension";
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
            // The type has no typed attributes, so only the captured ones are written.
            writer.WriteAnyAttributes( this.anyAttrField);
        }
        
        /// <inheritdoc />
        protected override void WriteXmlContent(IXmlWriter writer)
        {
            // ProfileCapabilities is written first and captured elements after it, so extra
            // elements that came before it on input follow it on output.
            writer.WriteElement("http://www.onvif.org/ver10/schema", "ProfileCapabilities", this.profileCapabilitiesField, "http://www.onvif.org/ver10/schema", "ProfileCapabilities");
            writer.WriteAny( this.anyField);
        }
        
        /// <inheritdoc />
        protected override bool ReadXmlAttribute(IXmlReader reader)
        {
            // No constraint was specified by the WSDL.
            // Allowing this attribute here for maximum interoperability.
            // Registering it into the unknown attribute list.
            reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
            return true;
        }
        
        /// <inheritdoc />
        protected override bool ReadXmlElement(IXmlReader reader)
        {
            // Both the local name and the namespace must match; a ProfileCapabilities element in a
            // different namespace falls through to the catch-all list below.
            if (((reader.LocalName == "ProfileCapabilities") 
                        && (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")))
            {
                // A second matching element overwrites the first, because the field holds one
                // object.
                this.profileCapabilitiesField = reader.ReadElementObject<ProfileCapabilities>(() => new ProfileCapabilities());
                return true;
            }
            reader.Append(ref this.anyField, reader.ReadAnyElement());
            // Returns true for every element, so nothing is reported unhandled.
            return true;
        }
        
        /// <inheritdoc />
        protected override void EndXmlRead(IXmlReader reader)
        {
            // Trims both accumulated arrays once reading has finished.
            reader.Trim(ref this.anyField);
            reader.Trim(ref this.anyAttrField);
        }
    }
}
