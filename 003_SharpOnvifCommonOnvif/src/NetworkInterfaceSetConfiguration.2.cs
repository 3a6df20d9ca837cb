/*
 * Maps the ONVIF NetworkInterfaceSetConfiguration type to XML. Enabled and MTU are value types, so
 * each is paired with a Specified flag: the writer emits them only when the flag is set, and the
 * reader sets the flag whenever it parses the element. Reference-typed children are handed to
 * WriteElement as nested contracts. Unknown attributes are collected into anyAttrField while
 * reading, written back by WriteXmlAttributes, and the array grown by Append is passed to Trim
 * once reading ends.
 */
using System;
using System.Xml;
using System.Xml.Serialization;
using SharpOnvifCommon.Xml;

namespace SharpOnvifCommon.Onvif
{
    [XmlType(Namespace="http://www.onvif.org/ver10/schema")]
    public class NetworkInterfaceSetConfiguration : XmlContract
    {
        private bool enabledField;
        /// <summary>
        /// Gate for enabledField: while false, Enabled is left out of the output even if
        /// enabledField is true, so code setting Enabled must also set EnabledSpecified for it to
        /// be sent.
        /// </summary>
        private bool enabledFieldSpecified;
        private NetworkInterfaceConnectionSetting linkField;
        private int mTUField;
        /// <summary>
        /// Same role for mTUField. For example, MTU = 1500 with MTUSpecified false produces no MTU
        /// element at all.
        /// </summary>
        private bool mTUFieldSpecified;
        private IPv4NetworkInterfaceSetConfiguration iPv4Field;
        private IPv6NetworkInterfaceSetConfiguration iPv6Field;
        private NetworkInterfaceSetConfigurationExtension extensionField;
        /// <summary>
        /// Holds the attributes on this element that no named member claims, in the order they were
        /// read; null until the first one arrives.
        /// </summary>
        private System.Xml.XmlAttribute[] anyAttrField;

        [XmlElement(Order=0)]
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

        [XmlIgnore()]
        public bool EnabledSpecified
        {
            get
            {
                return this.enabledFieldSpecified;
            }
            set
            {
                this.enabledFieldSpecified = value;
            }
        }
        
        [XmlElement(Order=1)]
        public NetworkInterfaceConnectionSetting Link
        {
            get
            {
                return this.linkField;
            }
            set
            {
                this.linkField = value;
            }
        }
        
        [XmlElement(Order=2)]
        public int MTU
        {
            get
            {
                return this.mTUField;
            }
            set
            {
                this.mTUField = value;
            }
        }

        [XmlIgnore()]
        public bool MTUSpecified
        {
            get
            {
                return this.mTUFieldSpecified;
            }
            set
            {
                this.mTUFieldSpecified = value;
            }
        }
        
        [XmlElement(Order=3)]
        public IPv4NetworkInterfaceSetConfiguration IPv4
        {
            get
            {
                return this.iPv4Field;
            }
            set
            {
                this.iPv4Field = value;
            }
        }
        
        [XmlElement(Order=4)]
        public IPv6NetworkInterfaceSetConfiguration IPv6
        {
            get
            {
                return this.iPv6Field;
            }
            set
            {
                this.iPv6Field = value;
            }
        }
        
        [XmlElement(Order=5)]
        public NetworkInterfaceSetConfigurationExtension Extension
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
        
        protected override string XmlTypeName => "NetworkInterfaceSetConfiguration";
        protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

        /// <summary>
        /// Writes back whatever ReadXmlAttribute collected, or whatever a caller assigned to
        /// AnyAttr.
        /// </summary>
        protected override void WriteXmlAttributes(IXmlWriter writer)
        {
            writer.WriteAnyAttributes(anyAttrField);
        }

        /// <summary>
        /// Output follows the Order values 0 to 5: Enabled, Link, MTU, IPv4, IPv6, Extension.
        /// Enabled and MTU are skipped when their flags are false, while the four object-valued
        /// children are passed to WriteElement without a check here.
        /// </summary>
        protected override void WriteXmlContent(IXmlWriter writer)
        {
            if (enabledFieldSpecified)
            {
                writer.WriteElementString("http://www.onvif.org/ver10/schema", "Enabled", writer.ToXml(this.enabledField));
            }
            writer.WriteElement("http://www.onvif.org/ver10/schema", "Link", linkField, "http://www.onvif.org/ver10/schema", "NetworkInterfaceConnectionSetting");
            if (mTUFieldSpecified)
            {
                writer.WriteElementString("http://www.onvif.org/ver10/schema", "MTU", writer.ToXml(this.mTUField));
            }
            writer.WriteElement("http://www.onvif.org/ver10/schema", "IPv4", iPv4Field, "http://www.onvif.org/ver10/schema", "IPv4NetworkInterfaceSetConfiguration");
            writer.WriteElement("http://www.onvif.org/ver10/schema", "IPv6", iPv6Field, "http://www.onvif.org/ver10/schema", "IPv6NetworkInterfaceSetConfiguration");
            writer.WriteElement("http://www.onvif.org/ver10/schema", "Extension", extensionField, "http://www.onvif.org/ver10/schema", "NetworkInterfaceSetConfigurationExtension");
        }
        
        /// <summary>
        /// Every attribute offered is accepted and appended, so this override always returns true.
        /// The array is passed by ref because Append may replace it with a longer one.
        /// </summary>
        protected override bool ReadXmlAttribute(IXmlReader reader)
        {
            reader.Append(ref anyAttrField, reader.ReadAnyAttribute());
            return true;
        }

        /// <summary>
        /// Matching is by local name and namespace, not position, so children are accepted in any
        /// order, and a repeated one overwrites the earlier value. Names outside the six return
        /// false and are left to the caller.
        /// </summary>
        protected override bool ReadXmlElement(IXmlReader reader)
        {
            if ((reader.LocalName == "Enabled") && (reader.NamespaceUri == "http://www.onvif.org/ver10/schema"))
            {
                enabledField = reader.ToBoolean(reader.ReadElementText());
                // Marks the value as present so that writing this object again emits Enabled, even
                // when the parsed value is false.
                enabledFieldSpecified = true;
                return true;
            }
            if ((reader.LocalName == "Link") && (reader.NamespaceUri == "http://www.onvif.org/ver10/schema"))
            {
                linkField = reader.ReadElementObject<NetworkInterfaceConnectionSetting>(() => new NetworkInterfaceConnectionSetting());
                return true;
            }
            if ((reader.LocalName == "MTU") && (reader.NamespaceUri == "http://www.onvif.org/ver10/schema"))
            {
                mTUField = reader.ToInt32(reader.ReadElementText());
                // As with Enabled, the flag and not the value decides output, so a parsed MTU of 0
                // is still written back.
                mTUFieldSpecified = true;
                return true;
            }
            if ((reader.LocalName == "IPv4") && (reader.NamespaceUri == "http://www.onvif.org/ver10/schema"))
            {
                iPv4Field = reader.ReadElementObject<IPv4NetworkInterfaceSetConfiguration>(() => new IPv4NetworkInterfaceSetConfiguration());
                return true;
            }
            if ((reader.LocalName == "IPv6") && (reader.NamespaceUri == "http://www.onvif.org/ver10/schema"))
            {
                iPv6Field = reader.ReadElementObject<IPv6NetworkInterfaceSetConfiguration>(() => new IPv6NetworkInterfaceSetConfiguration());
                return true;
            }
            if ((reader.LocalName == "Extension") && (reader.NamespaceUri == "http://www.onvif.org/ver10/schema"))
            {
                extensionField = reader.ReadElementObject<NetworkInterfaceSetConfigurationExtension>(() => new NetworkInterfaceSetConfigurationExtension());
                return true;
            }
            return false;
        }

        /// <summary>
        /// Passes the attribute array grown by Append to Trim; the ref lets Trim hand back a
        /// different array instance.
        /// </summary>
        protected override void EndXmlRead(IXmlReader reader)
        {
            reader.Trim(ref anyAttrField);
        }
    }
}
