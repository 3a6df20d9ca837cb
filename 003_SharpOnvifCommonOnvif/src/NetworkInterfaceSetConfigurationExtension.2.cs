/*
 * Holds the extension block of a network interface set-configuration: any number of Dot3 and Dot11
 * settings, a nested Extension, and arbitrary other elements. Reading routes Dot3, Dot11 and
 * Extension to typed fields and appends every other child to anyField, so ReadXmlElement never
 * rejects an element. Writing emits the captured unknown elements first, then each array item as
 * its own element, then the nested extension. The arrays are grown by Append and passed to Trim
 * after reading.
 */
using System;
using System.Xml;
using System.Xml.Serialization;
using SharpOnvifCommon.Xml;

namespace SharpOnvifCommon.Onvif
{
    [XmlType(Namespace="http://www.onvif.org/ver10/schema")]
    public class NetworkInterfaceSetConfigurationExtension : XmlContract
    {
        /// <summary>
        /// Catch-all for every child element other than Dot3, Dot11 and Extension in this
        /// namespace, whatever its own name or namespace.
        /// </summary>
        private System.Xml.XmlElement[] anyField;
        private Dot3Configuration[] dot3Field;
        private Dot11Configuration[] dot11Field;
        private NetworkInterfaceSetConfigurationExtension2 extensionField;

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
        
        [XmlElement("Dot3", Order=1)]
        public Dot3Configuration[] Dot3
        {
            get
            {
                return this.dot3Field;
            }
            set
            {
                this.dot3Field = value;
            }
        }
        
        [XmlElement("Dot11", Order=2)]
        public Dot11Configuration[] Dot11
        {
            get
            {
                return this.dot11Field;
            }
            set
            {
                this.dot11Field = value;
            }
        }
        
        [XmlElement(Order=3)]
        public NetworkInterfaceSetConfigurationExtension2 Extension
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
        
        protected override string XmlTypeName => "NetworkInterfaceSetConfigurationExtension";
        protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

        /// <summary>
        /// Each array entry becomes a separate element with the same name; for example, a dot3Field
        /// of length 2 yields two Dot3 elements, and a null array yields none. Unknown elements
        /// always go out first, wherever they stood when read.
        /// </summary>
        protected override void WriteXmlContent(IXmlWriter writer)
        {
            writer.WriteAny(anyField);
            if (dot3Field != null)
            {
                int dot3FieldIndex = 0;
                while ((dot3FieldIndex < dot3Field.Length))
                {
                    writer.WriteElement("http://www.onvif.org/ver10/schema", "Dot3", dot3Field[dot3FieldIndex], "http://www.onvif.org/ver10/schema", "Dot3Configuration");
                    dot3FieldIndex = (dot3FieldIndex + 1);
                }
            }
            if (dot11Field != null)
            {
                int dot11FieldIndex = 0;
                while ((dot11FieldIndex < dot11Field.Length))
                {
                    writer.WriteElement("http://www.onvif.org/ver10/schema", "Dot11", dot11Field[dot11FieldIndex], "http://www.onvif.org/ver10/schema", "Dot11Configuration");
                    dot11FieldIndex = (dot11FieldIndex + 1);
                }
            }
            writer.WriteElement("http://www.onvif.org/ver10/schema", "Extension", extensionField, "http://www.onvif.org/ver10/schema", "NetworkInterfaceSetConfigurationExtension2");
        }
        
        /// <summary>
        /// Dot3 and Dot11 are checked before the fallback, or they would land in anyField as raw
        /// XML. Extension does not return early but shares the final return true with the fallback,
        /// so every element offered is consumed and the method always returns true.
        /// </summary>
        protected override bool ReadXmlElement(IXmlReader reader)
        {
            if ((reader.LocalName == "Dot3") && (reader.NamespaceUri == "http://www.onvif.org/ver10/schema"))
            {
                reader.Append(ref dot3Field, reader.ReadElementObject<Dot3Configuration>(() => new Dot3Configuration()));
                return true;
            }
            if ((reader.LocalName == "Dot11") && (reader.NamespaceUri == "http://www.onvif.org/ver10/schema"))
            {
                reader.Append(ref dot11Field, reader.ReadElementObject<Dot11Configuration>(() => new Dot11Configuration()));
                return true;
            }
            if ((reader.LocalName == "Extension") && (reader.NamespaceUri == "http://www.onvif.org/ver10/schema"))
            {
                extensionField = reader.ReadElementObject<NetworkInterfaceSetConfigurationExtension2>(() => new NetworkInterfaceSetConfigurationExtension2());
            }
            else
            {
                reader.Append(ref anyField, reader.ReadAnyElement());
            }

            return true;
        }

        /// <summary>
        /// Trims the three arrays filled through Append; extensionField holds a single object and
        /// is not touched.
        /// </summary>
        protected override void EndXmlRead(IXmlReader reader)
        {
            reader.Trim(ref anyField);
            reader.Trim(ref dot3Field);
            reader.Trim(ref dot11Field);
        }
    }
}
