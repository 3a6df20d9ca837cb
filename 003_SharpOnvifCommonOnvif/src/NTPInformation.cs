/*
 * Maps NTP settings in the ONVIF schema namespace to and from XML. The settings hold a FromDHCP
 * boolean, two repeated NetworkHost lists (NTPFromDHCP and NTPManual), an optional Extension
 * element and wildcard attributes. Wildcard attributes are written first, then FromDHCP, each
 * NTPFromDHCP host, each NTPManual host and finally Extension. Reading dispatches each child
 * element on local name and namespace and appends repeated hosts with Append. EndXmlRead then
 * passes the arrays through Trim. A lazily built XmlMember table describes the same members.
 */
using SharpOnvifCommon.Xml;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Linq;
using System.Xml.Serialization;

namespace SharpOnvifCommon.Onvif
{
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class NTPInformation : XmlContract
    {
    
        private bool fromDHCPField;

        /// <summary>
        /// Holds one NetworkHost per NTPFromDHCP element, in document order. Null writes no
        /// elements.
        /// </summary>
        private NetworkHost[] nTPFromDHCPField;

        /// <summary>
        /// Same layout as nTPFromDHCPField but for NTPManual elements. The two lists are read and
        /// written separately and are never merged.
        /// </summary>
        private NetworkHost[] nTPManualField;

        private NTPInformationExtension extensionField;

        /// <summary>
        /// Holds every attribute read on the element. This type has no wildcard element field, so
        /// unknown child elements are not kept anywhere in it.
        /// </summary>
        private System.Xml.XmlAttribute[] anyAttrField;

        private static XmlMember[]? s_xmlMembers;

        [XmlElement(Order = 0)]
        public bool FromDHCP
        {
            get
            {
                return this.fromDHCPField;
            }
            set
            {
                this.fromDHCPField = value;
            }
        }

        [XmlElement("NTPFromDHCP", Order = 1)]
        public NetworkHost[] NTPFromDHCP
        {
            get
            {
                return this.nTPFromDHCPField;
            }
            set
            {
                this.nTPFromDHCPField = value;
            }
        }

        [XmlElement("NTPManual", Order = 2)]
        public NetworkHost[] NTPManual
        {
            get
            {
                return this.nTPManualField;
            }
            set
            {
                this.nTPManualField = value;
            }
        }

        [XmlElement(Order = 3)]
        public NTPInformationExtension Extension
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

        protected override string XmlTypeName => "NTPInformation";

        protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

        protected override void WriteXmlAttributes(IXmlWriter writer)
        {
            writer.WriteAnyAttributes(this.anyAttrField);
        }

        /// <summary>
        /// The element order must match the Order values and the BuildXmlMembers order numbers:
        /// FromDHCP, NTPFromDHCP, NTPManual, Extension. No wildcard element content is written.
        /// </summary>
        protected override void WriteXmlContent(IXmlWriter writer)
        {
            // FromDHCP is a bool and is always written, including false.
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "FromDHCP", writer.ToXml(this.fromDHCPField));

            // Three hosts in the array produce three NTPFromDHCP siblings, each written with the
            // NetworkHost type name.
            if ((this.nTPFromDHCPField != null))
            {
                for (int i = 0; (i < this.nTPFromDHCPField.Length); i = (i + 1))
                {
                    writer.WriteElement("http://www.onvif.org/ver10/schema", "NTPFromDHCP", this.nTPFromDHCPField[i], "http://www.onvif.org/ver10/schema", "NetworkHost");
                }
            }

            if ((this.nTPManualField != null))
            {
                for (int i = 0; (i < this.nTPManualField.Length); i = (i + 1))
                {
                    writer.WriteElement("http://www.onvif.org/ver10/schema", "NTPManual", this.nTPManualField[i], "http://www.onvif.org/ver10/schema", "NetworkHost");
                }
            }

            writer.WriteElement("http://www.onvif.org/ver10/schema", "Extension", this.extensionField, "http://www.onvif.org/ver10/schema", "NTPInformationExtension");
        }

        protected override bool ReadXmlAttribute(IXmlReader reader)
        {
            reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());

            return true;
        }

        /// <summary>
        /// Names are matched only in the ONVIF schema namespace. An element with any other name, or
        /// a known name in a different namespace, falls out of the switch and the method returns
        /// false, reporting it as not consumed. A repeated FromDHCP or Extension element replaces
        /// the earlier value, while repeated host elements accumulate.
        /// </summary>
        protected override bool ReadXmlElement(IXmlReader reader)
        {
            switch (reader.LocalName)
            {
                case "FromDHCP":
                    if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema"))
                    {
                        this.fromDHCPField = reader.ToBoolean(reader.ReadElementText());

                        return true;
                    }
                    break;

                case "NTPFromDHCP":
                    if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema"))
                    {
                        // Each NTPFromDHCP element builds a fresh NetworkHost and appends it, so
                        // the array grows by one per element.
                        reader.Append(ref this.nTPFromDHCPField, reader.ReadElementObject(() => new NetworkHost()));

                        return true;
                    }
                    break;

                case "NTPManual":
                    if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema"))
                    {
                        reader.Append(ref this.nTPManualField, reader.ReadElementObject(() => new NetworkHost()));

                        return true;
                    }
                    break;

                case "Extension":
                    if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema"))
                    {
                        this.extensionField = reader.ReadElementObject(() => new NTPInformationExtension());

                        return true;
                    }
                    break;
            }

            return false;
        }

        /// <summary>
        /// Trims the two host arrays and the attribute array built with Append. fromDHCPField and
        /// extensionField are single values and are left alone.
        /// </summary>
        protected override void EndXmlRead(IXmlReader reader)
        {
            reader.Trim(ref this.nTPFromDHCPField);
            reader.Trim(ref this.nTPManualField);
            reader.Trim(ref this.anyAttrField);
        }

        /// <summary>
        /// Returns the cached table when it exists. Otherwise EnsureInitialized runs
        /// BuildXmlMembers and publishes one result for all threads.
        /// </summary>
        public static IReadOnlyList<XmlMember> GetXmlMembers()
        {
            return s_xmlMembers ?? System.Threading.LazyInitializer.EnsureInitialized(ref s_xmlMembers!, BuildXmlMembers)!;
        }

        public override IReadOnlyList<XmlMember> XmlMembers => GetXmlMembers();
        public override XmlContract CreateXmlInstance() => new NTPInformation();

        /// <summary>
        /// The entries follow write order 0 to 3, with AnyAttr also given 0. The host arrays get a
        /// new NetworkHost as list value and an arrayFactory. FromDHCP defaults to false.
        /// </summary>
        private static XmlMember[] BuildXmlMembers()
        {
            return new XmlMember[]
            {
                new XmlMember("FromDHCP", XmlMemberKind.Element, typeof(bool), typeof(bool), XmlValueKind.Primitive, false, "FromDHCP", "http://www.onvif.org/ver10/schema", 0, false, o => ((NTPInformation)o).FromDHCP, (o, v) => { ((NTPInformation)o).FromDHCP = (bool)v!; }, createDefaultValue: () => false, createListValue: () => false, arrayElementNamespace: null, any: false),
                new XmlMember("NTPFromDHCP", XmlMemberKind.Element, typeof(NetworkHost[]), typeof(NetworkHost), XmlValueKind.Contract, true, "NTPFromDHCP", "http://www.onvif.org/ver10/schema", 1, true, o => ((NTPInformation)o).NTPFromDHCP, (o, v) => { ((NTPInformation)o).NTPFromDHCP = (NetworkHost[])v!; }, createDefaultValue: () => Array.Empty<NetworkHost>(), createListValue: () => new NetworkHost(), arrayFactory: n => new NetworkHost[n], arrayElementNamespace: null, any: false),
                new XmlMember("NTPManual", XmlMemberKind.Element, typeof(NetworkHost[]), typeof(NetworkHost), XmlValueKind.Contract, true, "NTPManual", "http://www.onvif.org/ver10/schema", 2, true, o => ((NTPInformation)o).NTPManual, (o, v) => { ((NTPInformation)o).NTPManual = (NetworkHost[])v!; }, createDefaultValue: () => Array.Empty<NetworkHost>(), createListValue: () => new NetworkHost(), arrayFactory: n => new NetworkHost[n], arrayElementNamespace: null, any: false),
                new XmlMember("Extension", XmlMemberKind.Element, typeof(NTPInformationExtension), typeof(NTPInformationExtension), XmlValueKind.Contract, false, "Extension", "http://www.onvif.org/ver10/schema", 3, true, o => ((NTPInformation)o).Extension, (o, v) => { ((NTPInformation)o).Extension = (NTPInformationExtension)v!; }, createDefaultValue: () => new NTPInformationExtension(), createListValue: () => new NTPInformationExtension(), arrayElementNamespace: null, any: false),
                new XmlMember("AnyAttr", XmlMemberKind.AnyAttribute, typeof(System.Xml.XmlAttribute[]), typeof(System.Xml.XmlAttribute), XmlValueKind.XmlAttribute, true, "", null, 0, true, o => ((NTPInformation)o).AnyAttr, (o, v) => { ((NTPInformation)o).AnyAttr = (System.Xml.XmlAttribute[])v!; }, createDefaultValue: () => Array.Empty<System.Xml.XmlAttribute>(), createListValue: null, arrayFactory: n => new System.Xml.XmlAttribute[n], arrayElementNamespace: null, any: true),
            };
        }
    }
}
