/*
 * Holds the extension of NetworkZeroConfiguration: further zero-configuration entries under
 * Additional, a nested Extension, and arbitrary other elements. Reading routes Additional and
 * Extension to typed fields and appends every other child to anyField, so no element is ever
 * rejected. Writing emits the captured unknown elements first, then each Additional entry, then
 * the nested extension.
 */
using System;
using System.Xml;
using System.Xml.Serialization;
using SharpOnvifCommon.Xml;

namespace SharpOnvifCommon.Onvif
{
    [XmlType(Namespace="http://www.onvif.org/ver10/schema")]
    public class NetworkZeroConfigurationExtension : XmlContract
    {
        private System.Xml.XmlElement[] anyField;
        /// <summary>
        /// Each entry is a full NetworkZeroConfiguration read and written through that type's own
        /// methods, so an entry can carry its own Extension with more Additional items.
        /// </summary>
        private NetworkZeroConfiguration[] additionalField;
        private NetworkZeroConfigurationExtension2 extensionField;

        [XmlAnyElement(Order=0)]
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
        
        [XmlElement("Additional", Order=1)]
        public NetworkZeroConfiguration[] Additional
        {
            get
            {
                return this.additionalField;
            }
            set
            {
                this.additionalField = value;
            }
        }
        
        [XmlElement(Order=2)]
        public NetworkZeroConfigurationExtension2 Extension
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
        
        protected override string XmlTypeName => "NetworkZeroConfigurationExtension";
        protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

        /// <summary>
        /// Unknown elements go out before the typed ones wherever they stood when read. Each
        /// Additional entry becomes its own element, and a null array writes none.
        /// </summary>
        protected override void WriteXmlContent(IXmlWriter writer)
        {
            writer.WriteAny(anyField);
            if (additionalField != null)
            {
                int additionalFieldIndex = 0;
                while ((additionalFieldIndex < additionalField.Length))
                {
                    writer.WriteElement("http://www.onvif.org/ver10/schema", "Additional", additionalField[additionalFieldIndex], "http://www.onvif.org/ver10/schema", "NetworkZeroConfiguration");
                    additionalFieldIndex = (additionalFieldIndex + 1);
                }
            }
            writer.WriteElement("http://www.onvif.org/ver10/schema", "Extension", extensionField, "http://www.onvif.org/ver10/schema", "NetworkZeroConfigurationExtension2");
        }
        
        /// <summary>
        /// Additional is checked before the fallback so that it does not end up in anyField.
        /// Extension shares the final return true with the fallback, so every element offered is
        /// consumed.
        /// </summary>
        protected override bool ReadXmlElement(IXmlReader reader)
        {
            if ((reader.LocalName == "Additional") && (reader.NamespaceUri == "http://www.onvif.org/ver10/schema"))
            {
                reader.Append(ref additionalField, reader.ReadElementObject<NetworkZeroConfiguration>(() => new NetworkZeroConfiguration()));
                return true;
            }
            if ((reader.LocalName == "Extension") && (reader.NamespaceUri == "http://www.onvif.org/ver10/schema"))
            {
                extensionField = reader.ReadElementObject<NetworkZeroConfigurationExtension2>(() => new NetworkZeroConfigurationExtension2());
            }
            else
            {
                reader.Append(ref anyField, reader.ReadAnyElement());
            }

            return true;
        }

        /// <summary>
        /// Trims the two arrays grown by Append; extensionField is a single object and is left
        /// alone.
        /// </summary>
        protected override void EndXmlRead(IXmlReader reader)
        {
            reader.Trim(ref anyField);
            reader.Trim(ref additionalField);
        }
    }
}
