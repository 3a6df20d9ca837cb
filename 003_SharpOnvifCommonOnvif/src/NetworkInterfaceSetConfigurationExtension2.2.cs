/*
 * Forms the last link of the extension chain below NetworkInterfaceSetConfigurationExtension and
 * has no named children. Reading appends every child element to anyField and always returns true,
 * writing sends the collected elements back through WriteAny, and EndXmlRead passes the grown
 * array to Trim.
 */
using System;
using System.Xml;
using System.Xml.Serialization;
using SharpOnvifCommon.Xml;

namespace SharpOnvifCommon.Onvif
{
    [XmlType(Namespace="http://www.onvif.org/ver10/schema")]
    public class NetworkInterfaceSetConfigurationExtension2 : XmlContract
    {
        private System.Xml.XmlElement[] anyField;

        [XmlAnyElement(Namespace="http://www.onvif.org/ver10/schema", Order=0)]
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
        
        protected override string XmlTypeName => "NetworkInterfaceSetConfigurationExtension2";
        protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

        protected override void WriteXmlContent(IXmlWriter writer)
        {
            writer.WriteAny(anyField);
        }

        /// <summary>
        /// Takes each element without checking its name or namespace, so nothing offered here is
        /// returned to the caller.
        /// </summary>
        protected override bool ReadXmlElement(IXmlReader reader)
        {
            reader.Append(ref anyField, reader.ReadAnyElement());
            return true;
        }

        protected override void EndXmlRead(IXmlReader reader)
        {
            reader.Trim(ref anyField);
        }
    }
}
