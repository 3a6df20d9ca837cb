/*
 * Holds a device's DNS settings in the ONVIF schema namespace and converts them to and from XML
 * through XmlContract overrides, with DNSInformationExtension as a nested holder for arbitrary
 * child elements. Writing is split between WriteXmlAttributes and WriteXmlContent, which emits the
 * child elements in schema Order 0 to 4. ReadXmlAttribute and ReadXmlElement take one attribute or
 * child element per call and grow the array fields with Append. EndXmlRead then passes every
 * appended array to Trim. Each class also describes its members in a lazily built static XmlMember
 * table that all instances share and that is exposed through XmlMembers.
 */
using System;
using System.Collections.Generic;
using System.Runtime;
using System.Threading;
using System.Xml;
using System.Xml.Serialization;
using SharpOnvifCommon.Xml;

namespace SharpOnvifCommon.Onvif
{
    [XmlType(Namespace="http://www.onvif.org/ver10/schema")]
    public class DNSInformation : XmlContract
    {
        /// <summary>
        /// Value type with no null state, so FromDHCP is written on every serialization and is
        /// false when never set.
        /// </summary>
        private bool fromDHCPField;
        /// <summary>
        /// The three arrays stay null until a matching element is read; a null array and an empty
        /// array both write no elements.
        /// </summary>
        private string[] searchDomainField;
        private OnvifIPAddress[] dNSFromDHCPField;
        private OnvifIPAddress[] dNSManualField;
        private DNSInformationExtension extensionField;
        /// <summary>
        /// Collects every attribute found on this element, because ReadXmlAttribute accepts all of
        /// them.
        /// </summary>
        private XmlAttribute[] anyAttrField;
        /// <summary>
        /// Shared by every instance and filled on the first call to GetXmlMembers.
        /// </summary>
        private static XmlMember[] s_xmlMembers;
        
        [XmlElement(Order=0)]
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
        [XmlElement("SearchDomain", Order=1, DataType="token")]
        public string[] SearchDomain
        {
            get
            {
                return this.searchDomainField;
            }
            set
            {
                this.searchDomainField = value;
            }
        }
        [XmlElement("DNSFromDHCP", Order=2)]
        public OnvifIPAddress[] DNSFromDHCP
        {
            get
            {
                return this.dNSFromDHCPField;
            }
            set
            {
                this.dNSFromDHCPField = value;
            }
        }
        [XmlElement("DNSManual", Order=3)]
        public OnvifIPAddress[] DNSManual
        {
            get
            {
                return this.dNSManualField;
            }
            set
            {
                this.dNSManualField = value;
            }
        }
        [XmlElement(Order=4)]
        public DNSInformationExtension Extension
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
        /// <summary>
        /// Catch-all for attributes on the DNSInformation element itself; WriteXmlAttributes writes
        /// them back.
        /// </summary>
        [XmlAnyAttribute()]
        public XmlAttribute[] AnyAttr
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

        /// <summary>
        /// Name and namespace reported for this type; they match the XmlType attribute on the
        /// class.
        /// </summary>
        protected override string XmlTypeName => "DNSInformation";

        protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

        protected override void WriteXmlAttributes(IXmlWriter writer)
        {
            writer.WriteAnyAttributes(this.anyAttrField);
        }

        protected override void WriteXmlContent(IXmlWriter writer)
        {
            // Written first and unconditionally to keep schema Order 0, so a new instance still
            // emits FromDHCP for the value false.
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "FromDHCP", writer.ToXml(this.fromDHCPField));
            // Each array item becomes its own repeated element: SearchDomain = {"a", "b"} writes
            // two SearchDomain elements in that order.
            if (this.searchDomainField != null)
            {
                for (int i = 0; i < this.searchDomainField.Length; i++)
                {
                    writer.WriteElementString("http://www.onvif.org/ver10/schema", "SearchDomain", this.searchDomainField[i]);
                }
            }
            if (this.dNSFromDHCPField != null)
            {
                for (int i = 0; i < this.dNSFromDHCPField.Length; i++)
                {
                    // Each address is written as a nested contract named DNSFromDHCP, with the
                    // schema type name IPAddress passed alongside; DNSManual below follows the
                    // same pattern.
                    writer.WriteElement("http://www.onvif.org/ver10/schema", "DNSFromDHCP", this.dNSFromDHCPField[i], "http://www.onvif.org/ver10/schema", "IPAddress");
                }
            }
            if (this.dNSManualField != null)
            {
                for (int i = 0; i < this.dNSManualField.Length; i++)
                {
                    writer.WriteElement("http://www.onvif.org/ver10/schema", "DNSManual", this.dNSManualField[i], "http://www.onvif.org/ver10/schema", "IPAddress");
                }
            }
            // Written last to keep Order 4; the field is passed even when null, so that case is
            // left to WriteElement.
            writer.WriteElement("http://www.onvif.org/ver10/schema", "Extension", this.extensionField, "http://www.onvif.org/ver10/schema", "DNSInformationExtension");
        }

        protected override bool ReadXmlAttribute(IXmlReader reader)
        {
            // Attributes are kept in arrival order, and the method returns true for every
            // attribute whatever its name or namespace.
            reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
            return true;
        }

        protected override bool ReadXmlElement(IXmlReader reader)
        {
            // Matches on local name first, then requires the schema namespace; a known name in any
            // other namespace breaks out of the switch and gets false.
            switch (reader.LocalName)
            {
                case "FromDHCP":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
                    {
                        this.fromDHCPField = reader.ToBoolean(reader.ReadElementText());
                        return true;
                    }
                    break;
                case "SearchDomain":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
                    {
                        // Repeated SearchDomain elements accumulate, so reading two of them yields
                        // a two-item array in document order.
                        reader.Append(ref this.searchDomainField, reader.ReadElementText());
                        return true;
                    }
                    break;
                case "DNSFromDHCP":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
                    {
                        // The factory supplies a new OnvifIPAddress for each DNSFromDHCP element,
                        // so no address object is shared between entries.
                        reader.Append(ref this.dNSFromDHCPField, reader.ReadElementObject(() => new OnvifIPAddress()));
                        return true;
                    }
                    break;
                case "DNSManual":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
                    {
                        reader.Append(ref this.dNSManualField, reader.ReadElementObject(() => new OnvifIPAddress()));
                        return true;
                    }
                    break;
                case "Extension":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
                    {
                        // Single-valued: a second Extension element overwrites the first instead
                        // of being appended.
                        this.extensionField = reader.ReadElementObject(() => new DNSInformationExtension());
                        return true;
                    }
                    break;
            }
            // Unknown children and foreign-namespace children are reported as not consumed here.
            return false;
        }

        protected override void EndXmlRead(IXmlReader reader)
        {
            // Each array that the read methods grow with Append goes through Trim here, so a new
            // array member needs an entry in both places.
            reader.Trim(ref this.searchDomainField);
            reader.Trim(ref this.dNSFromDHCPField);
            reader.Trim(ref this.dNSManualField);
            reader.Trim(ref this.anyAttrField);
        }

        /// <summary>
        /// Fast path returns the cached table. On first use EnsureInitialized stores one
        /// BuildXmlMembers result; if threads race, the builder may run more than once, but every
        /// caller gets the same stored array.
        /// </summary>
        public static IReadOnlyList<XmlMember> GetXmlMembers() => s_xmlMembers ?? LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);
        public override IReadOnlyList<XmlMember> XmlMembers => GetXmlMembers();

        /// <summary>
        /// Returns a new empty instance of this exact type.
        /// </summary>
        public override XmlContract CreateXmlInstance() => new DNSInformation();

        /// <summary>
        /// One entry per serialized member, in schema order. The sixth argument is true exactly for
        /// the array members, and only those get the trailing n =&gt; new T[n] allocator. AnyAttr
        /// has no element name or namespace and takes order 0.
        /// </summary>
        private static XmlMember[] BuildXmlMembers() => [
            new XmlMember("FromDHCP", XmlMemberKind.Element, typeof(bool), typeof(bool), XmlValueKind.Primitive, false, "FromDHCP", "http://www.onvif.org/ver10/schema", 0, false, o => ((DNSInformation)o).FromDHCP, (o, v) => ((DNSInformation)o).FromDHCP = (System.Boolean)v, null, null, () => default(System.Boolean), () => default(System.Boolean)),
            new XmlMember("SearchDomain", XmlMemberKind.Element, typeof(string[]), typeof(string), XmlValueKind.Primitive, true, "SearchDomain", "http://www.onvif.org/ver10/schema", 1, false, o => ((DNSInformation)o).SearchDomain, (o, v) => ((DNSInformation)o).SearchDomain = (System.String[])v, null, null, () => new System.String[0], null, n => new System.String[n]),
            new XmlMember("DNSFromDHCP", XmlMemberKind.Element, typeof(SharpOnvifCommon.Onvif.OnvifIPAddress[]), typeof(SharpOnvifCommon.Onvif.OnvifIPAddress), XmlValueKind.Contract, true, "DNSFromDHCP", "http://www.onvif.org/ver10/schema", 2, false, o => ((DNSInformation)o).DNSFromDHCP, (o, v) => ((DNSInformation)o).DNSFromDHCP = (SharpOnvifCommon.Onvif.OnvifIPAddress[])v, null, null, () => new SharpOnvifCommon.Onvif.OnvifIPAddress[0], () => new SharpOnvifCommon.Onvif.OnvifIPAddress(), n => new SharpOnvifCommon.Onvif.OnvifIPAddress[n]),
            new XmlMember("DNSManual", XmlMemberKind.Element, typeof(SharpOnvifCommon.Onvif.OnvifIPAddress[]), typeof(SharpOnvifCommon.Onvif.OnvifIPAddress), XmlValueKind.Contract, true, "DNSManual", "http://www.onvif.org/ver10/schema", 3, false, o => ((DNSInformation)o).DNSManual, (o, v) => ((DNSInformation)o).DNSManual = (SharpOnvifCommon.Onvif.OnvifIPAddress[])v, null, null, () => new SharpOnvifCommon.Onvif.OnvifIPAddress[0], () => new SharpOnvifCommon.Onvif.OnvifIPAddress(), n => new SharpOnvifCommon.Onvif.OnvifIPAddress[n]),
            new XmlMember("Extension", XmlMemberKind.Element, typeof(SharpOnvifCommon.Onvif.DNSInformationExtension), typeof(SharpOnvifCommon.Onvif.DNSInformationExtension), XmlValueKind.Contract, false, "Extension", "http://www.onvif.org/ver10/schema", 4, false, o => ((DNSInformation)o).Extension, (o, v) => ((DNSInformation)o).Extension = (SharpOnvifCommon.Onvif.DNSInformationExtension)v, null, null, () => new SharpOnvifCommon.Onvif.DNSInformationExtension(), () => new SharpOnvifCommon.Onvif.DNSInformationExtension()),
            new XmlMember("AnyAttr", XmlMemberKind.AnyAttribute, typeof(System.Xml.XmlAttribute[]), typeof(System.Xml.XmlAttribute), XmlValueKind.XmlAttribute, true, "", null, 0, false, o => ((DNSInformation)o).AnyAttr, (o, v) => ((DNSInformation)o).AnyAttr = (System.Xml.XmlAttribute[])v, null, null, () => new System.Xml.XmlAttribute[0], null, n => new System.Xml.XmlAttribute[n]),
        ];
    }

    /// <summary>
    /// Holds arbitrary child elements that extend DNSInformation; it declares no named members of
    /// its own.
    /// </summary>
    [XmlType(Namespace="http://www.onvif.org/ver10/schema")]
    public class DNSInformationExtension : XmlContract
    {
        /// <summary>
        /// Null until the first child element is read.
        /// </summary>
        private XmlElement[] anyField;
        private static XmlMember[] s_xmlMembers;

        [XmlAnyElement(Order=0)]
        public XmlElement[] Any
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

        protected override string XmlTypeName => "DNSInformationExtension";

        protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

        protected override void WriteXmlContent(IXmlWriter writer)
        {
            // Writes back each stored element as it was read.
            writer.WriteAny(this.anyField);
        }

        protected override bool ReadXmlElement(IXmlReader reader)
        {
            // Every child element is taken as-is and appended regardless of name or namespace, so
            // this method returns true for all of them.
            reader.Append(ref this.anyField, reader.ReadAnyElement());
            return true;
        }

        protected override void EndXmlRead(IXmlReader reader)
        {
            // Paired with the Append in ReadXmlElement.
            reader.Trim(ref this.anyField);
        }

        /// <summary>
        /// Same lazy, race-tolerant caching as in DNSInformation.
        /// </summary>
        public static IReadOnlyList<XmlMember> GetXmlMembers() => s_xmlMembers ?? LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);
        public override IReadOnlyList<XmlMember> XmlMembers => GetXmlMembers();

        public override XmlContract CreateXmlInstance() => new DNSInformationExtension();

        /// <summary>
        /// A single AnyElement entry with no element name or namespace.
        /// </summary>
        private static XmlMember[] BuildXmlMembers() => [
            new XmlMember("Any", XmlMemberKind.AnyElement, typeof(System.Xml.XmlElement[]), typeof(System.Xml.XmlElement), XmlValueKind.XmlElement, true, "", null, 0, false, o => ((DNSInformationExtension)o).Any, (o, v) => ((DNSInformationExtension)o).Any = (System.Xml.XmlElement[])v, null, null, () => new System.Xml.XmlElement[0], null, n => new System.Xml.XmlElement[n]),
        ];
    }
}
