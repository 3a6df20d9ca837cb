/*
 * Maps the ONVIF schema multicast settings (address, port, TTL and auto-start flag) to and from
 * XML. Writing emits the pass-through attributes and then the four elements in schema order,
 * followed by any preserved unknown elements. Reading dispatches each child element by local name
 * and namespace. Anything unmatched is appended to Any, and every attribute goes to AnyAttr,
 * because the type declares none of its own. EndXmlRead finishes a read, and a static lazily built
 * XmlMember table describes the same members for metadata-driven code.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Xml;
using System.Xml.Serialization;
using SharpOnvifCommon.Xml;

namespace SharpOnvifCommon.Onvif
{
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class MulticastConfiguration : XmlContract
    {
        /// <summary>
        /// Stays null unless an Address element in the schema namespace is read or the property is
        /// set.
        /// </summary>
        private OnvifIPAddress addressField;

        /// <summary>
        /// Value fields keep their defaults, 0 or false, when the matching element is absent from
        /// the input.
        /// </summary>
        private int portField;

        private int tTLField;

        private bool autoStartField;

        private XmlElement[] anyField;

        private XmlAttribute[] anyAttrField;

        /// <summary>
        /// Built on the first GetXmlMembers call and then shared by every instance.
        /// </summary>
        private static XmlMember[] s_xmlMembers;


        [XmlElement(Order = 0)]
        public OnvifIPAddress Address
        {
            get
            {
                return addressField;
            }
            set
            {
                addressField = value;
            }
        }


        [XmlElement(Order = 1)]
        public int Port
        {
            get
            {
                return portField;
            }
            set
            {
                portField = value;
            }
        }


        [XmlElement(Order = 2)]
        public int TTL
        {
            get
            {
                return tTLField;
            }
            set
            {
                tTLField = value;
            }
        }


        [XmlElement(Order = 3)]
        public bool AutoStart
        {
            get
            {
                return autoStartField;
            }
            set
            {
                autoStartField = value;
            }
        }


        [XmlAnyElement(Order = 4)]
        public XmlElement[] Any
        {
            get
            {
                return anyField;
            }
            set
            {
                anyField = value;
            }
        }


        [XmlAnyAttribute]
        public XmlAttribute[] AnyAttr
        {
            get
            {
                return anyAttrField;
            }
            set
            {
                anyAttrField = value;
            }
        }

        protected override string XmlTypeName => "MulticastConfiguration";
        protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

        /// <summary>
        /// The contract has no declared attributes, so only preserved unknown attributes are
        /// written.
        /// </summary>
        protected override void WriteXmlAttributes(IXmlWriter writer)
        {
            writer.WriteAnyAttributes(anyAttrField);
        }

        protected override void WriteXmlContent(IXmlWriter writer)
        {
            // The schema type name passed here is IPAddress, while the C# type is OnvifIPAddress.
            writer.WriteElement("http://www.onvif.org/ver10/schema", "Address", addressField, "http://www.onvif.org/ver10/schema", "IPAddress");
            // The int and bool fields have no null state, so all three are passed to the writer on
            // every write, 0 or false included.
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "Port", writer.ToXml(portField));
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "TTL", writer.ToXml(tTLField));
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "AutoStart", writer.ToXml(autoStartField));
            writer.WriteAny(anyField);
        }

        /// <summary>
        /// Always returns true, and every attribute, whatever its name or namespace, is appended to
        /// anyAttrField.
        /// </summary>
        protected override bool ReadXmlAttribute(IXmlReader reader)
        {
            reader.Append(ref anyAttrField, reader.ReadAnyAttribute());
            return true;
        }

        /// <summary>
        /// Always returns true. A known local name in a different namespace breaks out of the
        /// switch and is kept as an unknown element, not parsed.
        /// </summary>
        protected override bool ReadXmlElement(IXmlReader reader)
        {
            switch (reader.LocalName)
            {
                case "Address":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
                    {
                        addressField = reader.ReadElementObject<OnvifIPAddress>(() => new OnvifIPAddress());
                        return true;
                    }
                    break;
                case "Port":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
                    {
                        // The text goes through ToInt32. For example, a Port element containing
                        // 5004 sets portField to 5004, and a later duplicate Port element
                        // overwrites it.
                        portField = reader.ToInt32(reader.ReadElementText());
                        return true;
                    }
                    break;
                case "TTL":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
                    {
                        tTLField = reader.ToInt32(reader.ReadElementText());
                        return true;
                    }
                    break;
                case "AutoStart":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
                    {
                        // Converted by the reader's ToBoolean, the counterpart of writer.ToXml
                        // used for AutoStart on write.
                        autoStartField = reader.ToBoolean(reader.ReadElementText());
                        return true;
                    }
                    break;
            }
            // Reached for unknown names and for known names in another namespace, so such elements
            // survive a read and write cycle.
            reader.Append(ref anyField, reader.ReadAnyElement());
            return true;
        }

        /// <summary>
        /// Called once after every child and attribute has been read, so both Append-built arrays
        /// go through reader.Trim only after the last Append.
        /// </summary>
        protected override void EndXmlRead(IXmlReader reader)
        {
            reader.Trim(ref anyField);
            reader.Trim(ref anyAttrField);
        }

        /// <summary>
        /// The null check avoids the library call once the cache exists. EnsureInitialized makes
        /// every caller see one stored array, even under concurrent first use.
        /// </summary>
        public static IReadOnlyList<XmlMember> GetXmlMembers() => s_xmlMembers ?? LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);

        public override IReadOnlyList<XmlMember> XmlMembers => GetXmlMembers();

        public override XmlContract CreateXmlInstance() => new MulticastConfiguration();

        /// <summary>
        /// The integer after each namespace repeats the property's Order value, 0 to 4, and AnyAttr
        /// uses 0. The value-typed entries supply default(int) or default(bool) factories.
        /// </summary>
        private static XmlMember[] BuildXmlMembers()
        {
            return new XmlMember[]
            {
                new XmlMember("Address", XmlMemberKind.Element, typeof(OnvifIPAddress), typeof(OnvifIPAddress), XmlValueKind.Contract, false, "Address", "http://www.onvif.org/ver10/schema", 0, false, o => ((MulticastConfiguration)o).Address, (o, v) => ((MulticastConfiguration)o).Address = (OnvifIPAddress)v, null, null, () => new OnvifIPAddress(), () => new OnvifIPAddress(), null, null, null, null),
                new XmlMember("Port", XmlMemberKind.Element, typeof(int), typeof(int), XmlValueKind.Primitive, false, "Port", "http://www.onvif.org/ver10/schema", 1, false, o => ((MulticastConfiguration)o).Port, (o, v) => ((MulticastConfiguration)o).Port = (int)v, null, null, () => default(int), () => default(int), null, null, null, null),
                new XmlMember("TTL", XmlMemberKind.Element, typeof(int), typeof(int), XmlValueKind.Primitive, false, "TTL", "http://www.onvif.org/ver10/schema", 2, false, o => ((MulticastConfiguration)o).TTL, (o, v) => ((MulticastConfiguration)o).TTL = (int)v, null, null, () => default(int), () => default(int), null, null, null, null),
                new XmlMember("AutoStart", XmlMemberKind.Element, typeof(bool), typeof(bool), XmlValueKind.Primitive, false, "AutoStart", "http://www.onvif.org/ver10/schema", 3, false, o => ((MulticastConfiguration)o).AutoStart, (o, v) => ((MulticastConfiguration)o).AutoStart = (bool)v, null, null, () => default(bool), () => default(bool), null, null, null, null),
                new XmlMember("Any", XmlMemberKind.AnyElement, typeof(XmlElement[]), typeof(XmlElement), XmlValueKind.XmlElement, true, "", null, 4, false, o => ((MulticastConfiguration)o).Any, (o, v) => ((MulticastConfiguration)o).Any = (XmlElement[])v, null, null, () => new XmlElement[0], null, n => new XmlElement[n], null, null, null),
                new XmlMember("AnyAttr", XmlMemberKind.AnyAttribute, typeof(XmlAttribute[]), typeof(XmlAttribute), XmlValueKind.XmlAttribute, true, "", null, 0, true, o => ((MulticastConfiguration)o).AnyAttr, (o, v) => ((MulticastConfiguration)o).AnyAttr = (XmlAttribute[])v, null, null, () => new XmlAttribute[0], null, n => new XmlAttribute[n], null, null, null),
            };
        }
    }
}
