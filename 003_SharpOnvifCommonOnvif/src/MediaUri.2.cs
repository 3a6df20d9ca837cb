/*
 * Holds a media URI with its validity flags and timeout, and converts them to and from XML through
 * the reader and writer overrides. Uri, InvalidAfterConnect, InvalidAfterReboot and Timeout are
 * child elements in the ONVIF schema namespace, written in that order and followed by any captured
 * unknown elements. All attributes are kept in AnyAttr. The two booleans have no presence flag, so
 * they are always written, and EndXmlRead passes both catch-all arrays to reader.Trim.
 */
namespace SharpOnvifCommon.Onvif
{
    using global::System;
    using global::System.Xml;
    using global::System.Collections.Generic;
    using SharpOnvifCommon.Xml;
    
    
    /// <summary>
    /// Structure provding information required to download a media via HTTP.
    /// </summary>
    [System.Xml.Serialization.XmlType(Namespace="http://www.onvif.org/ver10/schema")]
    public class MediaUri : XmlContract
    {
        
        private string uriField;
        
        /// <summary>
        /// A plain bool with no Specified flag, so an unset value is written as false, the value
        /// the summary requires.
        /// </summary>
        private bool invalidAfterConnectField;
        
        private bool invalidAfterRebootField;
        
        /// <summary>
        /// Declared as an XML duration but kept as a string, so a value such as PT0S passes through
        /// exactly as read, with no parsing into a time span.
        /// </summary>
        private string timeoutField;
        
        private System.Xml.XmlElement[] anyField;
        
        private System.Xml.XmlAttribute[] anyAttrField;
        
        /// <summary>
        /// Stable Media Uri.
        /// </summary>
        [System.Xml.Serialization.XmlElement(Order=0, DataType="anyURI")]
        public string Uri
        {
            get
            {
                return this.uriField;
            }
            set
            {
                this.uriField = value;
            }
        }
        
        /// <summary>
        /// Indicates if the Uri is only valid until the connection is established. The value shall be set to "false".
        /// </summary>
        [System.Xml.Serialization.XmlElement(Order=1)]
        public bool InvalidAfterConnect
        {
            get
            {
                return this.invalidAfterConnectField;
            }
            set
            {
                this.invalidAfterConnectField = value;
            }
        }
        
        /// <summary>
        /// Indicates if the Uri is invalid after a reboot of the device. The value shall be set to "false".
        /// </summary>
        [System.Xml.Serialization.XmlElement(Order=2)]
        public bool InvalidAfterReboot
        {
            get
            {
                return this.invalidAfterRebootField;
            }
            set
            {
                this.invalidAfterRebootField = value;
            }
        }
        
        /// <summary>
        /// Duration how long the Uri is valid. This parameter shall be set to PT0S to indicate that this stream URI is indefinitely valid even if /p setProfileEnabled is set.
        /// </summary>
        [System.Xml.Serialization.XmlElement(Order=3, DataType="duration")]
        public string Timeout
        {
            get
            {
                return this.timeoutField;
            }
            set
            {
                this.timeoutField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAnyElement(Order=4)]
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
                return "MediaUri";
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
            // Only captured unknown attributes are written, since the type defines none.
            writer.WriteAnyAttributes( this.anyAttrField);
        }
        
        /// <inheritdoc />
        protected override void WriteXmlContent(IXmlWriter writer)
        {
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "Uri", this.uriField);
            // writer.ToXml converts each bool to element text, and reader.ToBoolean reverses this
            // on read.
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "InvalidAfterConnect", writer.ToXml(this.invalidAfterConnectField));
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "InvalidAfterReboot", writer.ToXml(this.invalidAfterRebootField));
            // Timeout goes out exactly as the stored string holds it.
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "Timeout", this.timeoutField);
            writer.WriteAny( this.anyField);
        }
        
        /// <inheritdoc />
        protected override bool ReadXmlAttribute(IXmlReader reader)
        {
            // No constraint was specified by the WSDL.
            // Allowing this attribute here for maximum interoperability.
            // Registering it into the unknown attribute list.
            reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
            // The type defines no attributes, so each one is kept as unknown.
            return true;
        }
        
        /// <inheritdoc />
        protected override bool ReadXmlElement(IXmlReader reader)
        {
            switch (reader.LocalName)
            {
                case "Uri":
                    if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema"))
                    {
                        this.uriField = reader.ReadElementText();
                        return true;
                    }
                    break;
                case "InvalidAfterConnect":
                    if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema"))
                    {
                        // An InvalidAfterConnect element in another namespace skips this branch
                        // and is captured as an unknown element, so it never sets the flag.
                        this.invalidAfterConnectField = reader.ToBoolean(reader.ReadElementText());
                        return true;
                    }
                    break;
                case "InvalidAfterReboot":
                    if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema"))
                    {
                        this.invalidAfterRebootField = reader.ToBoolean(reader.ReadElementText());
                        return true;
                    }
                    break;
                case "Timeout":
                    if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema"))
                    {
                        // Stored as text, with no check that it is a duration.
                        this.timeoutField = reader.ReadElementText();
                        return true;
                    }
                    break;
            }
            // Any element not claimed above is captured whole, and true is returned for it.
            reader.Append(ref this.anyField, reader.ReadAnyElement());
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
