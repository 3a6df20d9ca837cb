/*
 * Maps the ONVIF schema type NetworkInterfaceLink to and from XML through the XmlContract override
 * points. WriteXmlContent emits three child elements in schema order. ReadXmlElement recognises
 * each child by local name and namespace and stores it in the matching field. The two connection
 * settings travel as nested contract objects, and the interface type travels as text converted to
 * and from an int.
 */
using System.Xml;
using System.Xml.Serialization;
using SharpOnvifCommon.Xml;

namespace SharpOnvifCommon.Onvif
{
    /// <summary>
    /// The same namespace string appears here, in XmlTypeNamespace, and in every element name read
    /// and written below, so a change to one has to be repeated in all of them.
    /// </summary>
    [XmlType(Namespace="http://www.onvif.org/ver10/schema")]
    public class NetworkInterfaceLink : XmlContract
    {
        private NetworkInterfaceConnectionSetting adminSettingsField;
        private NetworkInterfaceConnectionSetting operSettingsField;
        /// <summary>
        /// As a non-nullable int with no Specified flag it cannot be marked absent: it starts at 0
        /// and is written even if never set.
        /// </summary>
        private int interfaceTypeField;

        [XmlElement(Order=0)]
        public NetworkInterfaceConnectionSetting AdminSettings
        {
            get
            {
                return this.adminSettingsField;
            }
            set
            {
                this.adminSettingsField = value;
            }
        }

        [XmlElement(Order=1)]
        public NetworkInterfaceConnectionSetting OperSettings
        {
            get
            {
                return this.operSettingsField;
            }
            set
            {
                this.operSettingsField = value;
            }
        }

        [XmlElement(Order=2)]
        public int InterfaceType
        {
            get
            {
                return this.interfaceTypeField;
            }
            set
            {
                this.interfaceTypeField = value;
            }
        }
        
        protected override string XmlTypeName => "NetworkInterfaceLink";
        protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

        /// <summary>
        /// Children go out as AdminSettings, OperSettings, InterfaceType, matching the Order values
        /// 0 to 2 on the properties.
        /// </summary>
        protected override void WriteXmlContent(IXmlWriter writer)
        {
            writer.WriteElement("http://www.onvif.org/ver10/schema", "AdminSettings", adminSettingsField, "http://www.onvif.org/ver10/schema", "NetworkInterfaceConnectionSetting");
            writer.WriteElement("http://www.onvif.org/ver10/schema", "OperSettings", operSettingsField, "http://www.onvif.org/ver10/schema", "NetworkInterfaceConnectionSetting");
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "InterfaceType", writer.ToXml(this.interfaceTypeField));
        }
        
        /// <summary>
        /// Returns true when the current element was consumed into a field and false for any other
        /// name or namespace, leaving that element to the caller. Matching is by name, not
        /// position, so a repeated AdminSettings overwrites the earlier value.
        /// </summary>
        protected override bool ReadXmlElement(IXmlReader reader)
        {
            if ((reader.LocalName == "AdminSettings") && (reader.NamespaceUri == "http://www.onvif.org/ver10/schema"))
            {
                this.adminSettingsField = reader.ReadElementObject<NetworkInterfaceConnectionSetting>(() => new NetworkInterfaceConnectionSetting());
                return true;
            }
            if ((reader.LocalName == "OperSettings") && (reader.NamespaceUri == "http://www.onvif.org/ver10/schema"))
            {
                this.operSettingsField = reader.ReadElementObject<NetworkInterfaceConnectionSetting>(() => new NetworkInterfaceConnectionSetting());
                return true;
            }
            if ((reader.LocalName == "InterfaceType") && (reader.NamespaceUri == "http://www.onvif.org/ver10/schema"))
            {
                // The text is converted with the reader's ToInt32 and stored directly; there is no
                // flag to record that the element was present.
                this.interfaceTypeField = reader.ToInt32(reader.ReadElementText());
                return true;
            }
            return false;
        }
    }
}
