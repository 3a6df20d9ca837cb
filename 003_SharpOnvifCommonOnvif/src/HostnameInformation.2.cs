/*
 * HostnameInformation maps the ver10 schema HostnameInformation element: a FromDHCP flag, a Name
 * token and an optional extension object. Attributes of any kind are captured into AnyAttr and
 * written back. Unknown child elements are not kept, because ReadXmlElement returns false for
 * them. EndXmlRead trims only the attribute array, the one array this class appends to.
 */
namespace SharpOnvifCommon.Onvif
{
    using System;
    using System.Xml;
    using System.Xml.Serialization;
    using SharpOnvifCommon.Xml;
    
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public class HostnameInformation : XmlContract {
        
        /// <summary>
        /// Always written, with no Specified flag, so false and a missing element both end up as
        /// false after a round trip.
        /// </summary>
        private bool fromDHCPField;
        
        private string nameField;
        
        private HostnameInformationExtension extensionField;
        
        private XmlAttribute[] anyAttrField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public bool FromDHCP {
            get {
                return this.fromDHCPField;
            }
            set {
                this.fromDHCPField = value;
            }
        }
        
        /// <summary>
        /// Marked with the XML token type, but it is read and written here as plain text without
        /// conversion.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Order=1, DataType="token")]
        public string Name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public HostnameInformationExtension Extension {
            get {
                return this.extensionField;
            }
            set {
                this.extensionField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAnyAttributeAttribute()]
        public XmlAttribute[] AnyAttr {
            get {
                return this.anyAttrField;
            }
            set {
                this.anyAttrField = value;
            }
        }

        protected override string XmlTypeName { get { return "HostnameInformation"; } }

        protected override string XmlTypeNamespace { get { return "http://www.onvif.org/ver10/schema"; } }

        protected override void WriteXmlAttributes(IXmlWriter writer)
        {
            writer.WriteAnyAttributes(anyAttrField);
        }
        
        protected override void WriteXmlContent(IXmlWriter writer)
        {
            // FromDHCP goes through writer.ToXml on every write, even when left at its default of
            // false.
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "FromDHCP", writer.ToXml(fromDHCPField));
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "Name", nameField);
            // The extension is passed straight to WriteElement, which decides what a null
            // Extension produces.
            writer.WriteElement("http://www.onvif.org/ver10/schema", "Extension", extensionField, "http://www.onvif.org/ver10/schema", "HostnameInformationExtension");
        }

        protected override bool ReadXmlAttribute(IXmlReader reader)
        {
            // Unlike elements, every attribute is kept, and the method always returns true.
            reader.Append(ref anyAttrField, reader.ReadAnyAttribute());
            return true;
        }

        protected override bool ReadXmlElement(IXmlReader reader)
        {
            switch (reader.LocalName)
            {
                case "FromDHCP":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
                    {
                        fromDHCPField = reader.ToBoolean(reader.ReadElementText());
                        return true;
                    }
                    break;
                case "Name":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
                    {
                        nameField = reader.ReadElementText();
                        return true;
                    }
                    break;
                case "Extension":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
                    {
                        // A new HostnameInformationExtension is created for each Extension
                        // element, so a later one replaces an earlier one.
                        extensionField = reader.ReadElementObject(() => new HostnameInformationExtension());
                        return true;
                    }
                    break;
            }
            // Unknown elements, or known names in another namespace, are reported as not handled
            // and not stored.
            return false;
        }

        protected override void EndXmlRead(IXmlReader reader)
        {
            // Only the attribute array is trimmed, since no element array is appended to here.
            reader.Trim(ref anyAttrField);
        }
    }
}
