/*
 * Maps the ONVIF NetworkProtocol type: a protocol name, an on/off flag, a list of port numbers, an
 * optional extension and any extra attributes. The name passes through EnumXml in both directions,
 * the flag and ports through the reader's and writer's converters, and the extension as a nested
 * contract. Ports and extra attributes are collected with Append while reading and passed to Trim
 * afterwards.
 */
using System;
using System.Xml;
using System.Xml.Serialization;
using SharpOnvifCommon.Xml;

namespace SharpOnvifCommon.Onvif
{
    [XmlType(Namespace="http://www.onvif.org/ver10/schema")]
    public class NetworkProtocol : XmlContract
    {
        private NetworkProtocolType nameField;
        private bool enabledField;
        /// <summary>
        /// Repeated element: each Port child adds one entry, so Port 80 followed by Port 8080 gives
        /// { 80, 8080 }, and writing emits them back in that order.
        /// </summary>
        private int[] portField;
        private NetworkProtocolExtension extensionField;
        private System.Xml.XmlAttribute[] anyAttrField;

        [XmlElement(Order=0)]
        public NetworkProtocolType Name
        {
            get
            {
                return this.nameField;
            }
            set
            {
                this.nameField = value;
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
        
        [XmlElement("Port", Order=2)]
        public int[] Port
        {
            get
            {
                return this.portField;
            }
            set
            {
                this.portField = value;
            }
        }
        
        [XmlElement(Order=3)]
        public NetworkProtocolExtension Extension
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
        
        protected override string XmlTypeName => "NetworkProtocol";
        protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

        /// <summary>
        /// Writes back the attributes collected by ReadXmlAttribute.
        /// </summary>
        protected override void WriteXmlAttributes(IXmlWriter writer)
        {
            writer.WriteAnyAttributes(anyAttrField);
        }

        /// <summary>
        /// Name and Enabled have no Specified flag and are written every time, so an object never
        /// filled in still yields the default values of nameField and enabledField. Ports follow as
        /// one element per entry, and a null array writes none.
        /// </summary>
        protected override void WriteXmlContent(IXmlWriter writer)
        {
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "Name", EnumXml.ToXml(this.nameField));
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "Enabled", writer.ToXml(this.enabledField));
            if (portField != null)
            {
                int portFieldIndex = 0;
                while ((portFieldIndex < portField.Length))
                {
                    writer.WriteElementString("http://www.onvif.org/ver10/schema", "Port", writer.ToXml(this.portField[portFieldIndex]));
                    portFieldIndex = (portFieldIndex + 1);
                }
            }
            writer.WriteElement("http://www.onvif.org/ver10/schema", "Extension", extensionField, "http://www.onvif.org/ver10/schema", "NetworkProtocolExtension");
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
        /// Name, Enabled and Extension overwrite the stored value if repeated, while Port
        /// accumulates. Unmatched names or namespaces return false for the caller to handle.
        /// </summary>
        protected override bool ReadXmlElement(IXmlReader reader)
        {
            if ((reader.LocalName == "Name") && (reader.NamespaceUri == "http://www.onvif.org/ver10/schema"))
            {
                // Turning the text into a NetworkProtocolType is left to
                // EnumXml.ParseNetworkProtocolType, including what happens with a name it does not
                // know.
                this.nameField = EnumXml.ParseNetworkProtocolType(reader.ReadElementText());
                return true;
            }
            if ((reader.LocalName == "Enabled") && (reader.NamespaceUri == "http://www.onvif.org/ver10/schema"))
            {
                this.enabledField = reader.ToBoolean(reader.ReadElementText());
                return true;
            }
            if ((reader.LocalName == "Port") && (reader.NamespaceUri == "http://www.onvif.org/ver10/schema"))
            {
                reader.Append(ref portField, reader.ToInt32(reader.ReadElementText()));
                return true;
            }
            if ((reader.LocalName == "Extension") && (reader.NamespaceUri == "http://www.onvif.org/ver10/schema"))
            {
                extensionField = reader.ReadElementObject<NetworkProtocolExtension>(() => new NetworkProtocolExtension());
                return true;
            }
            return false;
        }

        /// <summary>
        /// Both arrays grown by Append during reading are passed to Trim.
        /// </summary>
        protected override void EndXmlRead(IXmlReader reader)
        {
            reader.Trim(ref portField);
            reader.Trim(ref anyAttrField);
        }
    }
}
