/*
 * Maps the ONVIF NetworkZeroConfiguration type: an interface token, an enabled flag, a list of
 * address strings, an optional extension and any extra attributes. Reading matches children by
 * name and namespace, writing follows the Order sequence, and repeated Addresses accumulate
 * through Append before being passed to Trim. The type is also nested inside its own extension,
 * where NetworkZeroConfigurationExtension holds further instances as Additional.
 */
using System;
using System.Xml;
using System.Xml.Serialization;
using SharpOnvifCommon.Xml;

namespace SharpOnvifCommon.Onvif
{
    [XmlType(Namespace="http://www.onvif.org/ver10/schema")]
    public class NetworkZeroConfiguration : XmlContract
    {
        private string interfaceTokenField;
        private bool enabledField;
        /// <summary>
        /// One entry per Addresses element, holding the element text in reading order; null when
        /// none were read.
        /// </summary>
        private string[] addressesField;
        private NetworkZeroConfigurationExtension extensionField;
        private System.Xml.XmlAttribute[] anyAttrField;

        [XmlElement(Order=0)]
        public string InterfaceToken
        {
            get
            {
                return this.interfaceTokenField;
            }
            set
            {
                this.interfaceTokenField = value;
            }
        }
        
        [XmlElement(Order=1)]
        public bool Enabled
        {
            get
            {
                return this.enabledField;
            }
            set
            {
                this.enabledField = value;
            }
        }
        
        /// <summary>
        /// The token DataType applies to XmlSerializer only; the hand-written methods below pass
        /// the string through with no token handling of their own.
        /// </summary>
        [XmlElement("Addresses", Order=2, DataType="token")]
        public string[] Addresses
        {
            get
            {
                return this.addressesField;
            }
            set
            {
                this.addressesField = value;
            }
        }
        
        [XmlElement(Order=3)]
        public NetworkZeroConfigurationExtension Extension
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

        [XmlAnyAttribute()]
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
        
        protected override string XmlTypeName => "NetworkZeroConfiguration";
        protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

        protected override void WriteXmlAttributes(IXmlWriter writer)
        {
            writer.WriteAnyAttributes(anyAttrField);
        }

        /// <summary>
        /// InterfaceToken and Enabled are written unconditionally. Addresses produce one element
        /// per array entry, so two addresses yield two Addresses elements, and a null array yields
        /// none.
        /// </summary>
        protected override void WriteXmlContent(IXmlWriter writer)
        {
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "InterfaceToken", this.interfaceTokenField);
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "Enabled", writer.ToXml(this.enabledField));
            if (addressesField != null)
            {
                int addressesFieldIndex = 0;
                while ((addressesFieldIndex < addressesField.Length))
                {
                    writer.WriteElementString("http://www.onvif.org/ver10/schema", "Addresses", this.addressesField[addressesFieldIndex]);
                    addressesFieldIndex = (addressesFieldIndex + 1);
                }
            }
            writer.WriteElement("http://www.onvif.org/ver10/schema", "Extension", extensionField, "http://www.onvif.org/ver10/schema", "NetworkZeroConfigurationExtension");
        }
        
        /// <summary>
        /// Every attribute is accepted and appended to anyAttrField, so this override always
        /// returns true.
        /// </summary>
        protected override bool ReadXmlAttribute(IXmlReader reader)
        {
            reader.Append(ref anyAttrField, reader.ReadAnyAttribute());
            return true;
        }

        /// <summary>
        /// Single-valued children overwrite on repeat, while Addresses accumulate. Unmatched names
        /// or namespaces return false and are left to the caller.
        /// </summary>
        protected override bool ReadXmlElement(IXmlReader reader)
        {
            if ((reader.LocalName == "InterfaceToken") && (reader.NamespaceUri == "http://www.onvif.org/ver10/schema"))
            {
                this.interfaceTokenField = reader.ReadElementText();
                return true;
            }
            if ((reader.LocalName == "Enabled") && (reader.NamespaceUri == "http://www.onvif.org/ver10/schema"))
            {
                this.enabledField = reader.ToBoolean(reader.ReadElementText());
                return true;
            }
            if ((reader.LocalName == "Addresses") && (reader.NamespaceUri == "http://www.onvif.org/ver10/schema"))
            {
                // Unlike Enabled, the text is stored as read, with no conversion.
                reader.Append(ref addressesField, reader.ReadElementText());
                return true;
            }
            if ((reader.LocalName == "Extension") && (reader.NamespaceUri == "http://www.onvif.org/ver10/schema"))
            {
                extensionField = reader.ReadElementObject<NetworkZeroConfigurationExtension>(() => new NetworkZeroConfigurationExtension());
                return true;
            }
            return false;
        }

        /// <summary>
        /// Both arrays grown by Append are passed to Trim once reading finishes.
        /// </summary>
        protected override void EndXmlRead(IXmlReader reader)
        {
            reader.Trim(ref addressesField);
            reader.Trim(ref anyAttrField);
        }
    }
}
