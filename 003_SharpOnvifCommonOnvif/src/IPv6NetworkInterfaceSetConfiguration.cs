/*
 * Carries the IPv6 settings for changing an interface: enabled state, router-advertisement
 * acceptance, manual prefixed addresses and a DHCP mode. Three of these values have companion
 * Specified flags that decide whether they are written at all. Manual is written only when its
 * array is non-null. Reading parses each recognised child, sets the matching Specified flag and
 * appends Manual entries one by one, and EndXmlRead runs after all children. A lazily built
 * XmlMember table mirrors the four serialized members and exposes the Specified flags through
 * extra getter and setter lambdas.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using SharpOnvifCommon.Xml;

namespace SharpOnvifCommon.Onvif
{
    /// <summary>
    /// Data structure for setting IPv6 configuration for an interface.
    /// </summary>
    [System.Xml.Serialization.XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class IPv6NetworkInterfaceSetConfiguration
        : SharpOnvifCommon.Xml.XmlContract
    {

        private bool enabledField;

        /// <summary>
        /// Only ReadXmlElement or the EnabledSpecified setter changes this flag. Setting Enabled
        /// alone leaves it false, so Enabled = true with no flag writes no Enabled element.
        /// </summary>
        private bool enabledFieldSpecified;

        private bool acceptRouterAdvertField;

        private bool acceptRouterAdvertFieldSpecified;

        /// <summary>
        /// A null or empty array produces no Manual elements. When reading, the array gains one
        /// slot per Manual child.
        /// </summary>
        private PrefixedIPv6Address[] manualField;

        private IPv6DHCPConfiguration dHCPField;

        /// <summary>
        /// Controls whether the DHCP element is written. Without it the enum value, whatever it
        /// holds, is not written.
        /// </summary>
        private bool dHCPFieldSpecified;

        [System.Xml.Serialization.XmlElement(Order = 0)]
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

        [System.Xml.Serialization.XmlIgnore]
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

        [System.Xml.Serialization.XmlElement(Order = 1)]
        public bool AcceptRouterAdvert
        {
            get
            {
                return this.acceptRouterAdvertField;
            }
            set
            {
                this.acceptRouterAdvertField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnore]
        public bool AcceptRouterAdvertSpecified
        {
            get
            {
                return this.acceptRouterAdvertFieldSpecified;
            }
            set
            {
                this.acceptRouterAdvertFieldSpecified = value;
            }
        }

        [System.Xml.Serialization.XmlElement("Manual", Order = 2)]
        public PrefixedIPv6Address[] Manual
        {
            get
            {
                return this.manualField;
            }
            set
            {
                this.manualField = value;
            }
        }

        [System.Xml.Serialization.XmlElement(Order = 3)]
        public IPv6DHCPConfiguration DHCP
        {
            get
            {
                return this.dHCPField;
            }
            set
            {
                this.dHCPField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnore]
        public bool DHCPSpecified
        {
            get
            {
                return this.dHCPFieldSpecified;
            }
            set
            {
                this.dHCPFieldSpecified = value;
            }
        }


        // ---- generated contract support ------------------------
        protected override string XmlTypeName { get { return @"IPv6NetworkInterfaceSetConfiguration"; } }
        protected override string XmlTypeNamespace { get { return @"http://www.onvif.org/ver10/schema"; } }

        protected override void WriteXmlContent(IXmlWriter writer)
        {
            // Each optional value is written only when its flag is set. A default-constructed
            // instance therefore writes nothing, since Manual is still null.
            if (this.enabledFieldSpecified)
                writer.WriteElementString(@"http://www.onvif.org/ver10/schema", @"Enabled", writer.ToXml(this.enabledField));
            if (this.acceptRouterAdvertFieldSpecified)
                writer.WriteElementString(@"http://www.onvif.org/ver10/schema", @"AcceptRouterAdvert", writer.ToXml(this.acceptRouterAdvertField));
            // Each address becomes its own repeated Manual element, so an array of three writes
            // three sibling Manual elements in array order.
            if (this.manualField != null)
                for (int i = 0; i < this.manualField.Length; i++)
                    writer.WriteElement(@"http://www.onvif.org/ver10/schema", @"Manual", this.manualField[i], @"http://www.onvif.org/ver10/schema", @"PrefixedIPv6Address");
            if (this.dHCPFieldSpecified)
                writer.WriteElementString(@"http://www.onvif.org/ver10/schema", @"DHCP", EnumXml.ToXml(this.dHCPField));
        }

        protected override bool ReadXmlElement(IXmlReader reader)
        {
            switch (reader.LocalName)
            {
                case @"Enabled":
                    {
                        if (reader.NamespaceUri != @"http://www.onvif.org/ver10/schema") break;
                        this.enabledField = reader.ToBoolean(reader.ReadElementText());
                        // Marks the value as present, so a read-then-write round trip emits the
                        // element again.
                        this.enabledFieldSpecified = true;
                        return true;
                    }

                case @"AcceptRouterAdvert":
                    {
                        if (reader.NamespaceUri != @"http://www.onvif.org/ver10/schema") break;
                        this.acceptRouterAdvertField = reader.ToBoolean(reader.ReadElementText());
                        this.acceptRouterAdvertFieldSpecified = true;
                        return true;
                    }

                case @"Manual":
                    {
                        if (reader.NamespaceUri != @"http://www.onvif.org/ver10/schema") break;
                        // Append adds the parsed item to manualField on each Manual element, so
                        // entries keep document order.
                        reader.Append(ref this.manualField, reader.ReadElementObject<PrefixedIPv6Address>(() => new PrefixedIPv6Address()));
                        return true;
                    }

                case @"DHCP":
                    {
                        if (reader.NamespaceUri != @"http://www.onvif.org/ver10/schema") break;
                        // Parsed from element text by EnumXml, and the next line marks it as
                        // present.
                        this.dHCPField = EnumXml.ParseIPv6DHCPConfiguration(reader.ReadElementText());
                        this.dHCPFieldSpecified = true;
                        return true;
                    }
            }

            return false;
        }

        protected override void EndXmlRead(IXmlReader reader)
        {
            // Runs once after every child has been read, so it sees manualField after the last
            // Append.
            reader.Trim(ref this.manualField);
        }

        private static XmlMember[] s_xmlMembers;

        /// <summary>The serializable members of this contract, in schema order.</summary>
        public static IReadOnlyList<XmlMember> GetXmlMembers()
            => s_xmlMembers ?? LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);

        /// <summary>See <see cref="XmlContract.XmlMembers"/>.</summary>
        public override IReadOnlyList<XmlMember> XmlMembers => GetXmlMembers();

        /// <summary>See <see cref="XmlContract.CreateXmlInstance()"/>.</summary>
        public override XmlContract CreateXmlInstance() => new IPv6NetworkInterfaceSetConfiguration();

        private static XmlMember[] BuildXmlMembers()
        {
            // Four entries. Manual is the only member without Specified lambdas, since its
            // presence depends on the array itself.
            var members = new XmlMember[4];
            members[0] = new XmlMember(@"Enabled", XmlMemberKind.Element, typeof(bool), typeof(bool), XmlValueKind.Primitive, false,
                @"Enabled", @"http://www.onvif.org/ver10/schema", 0, true,
                o => ((IPv6NetworkInterfaceSetConfiguration)o).Enabled,
                (o, v) => ((IPv6NetworkInterfaceSetConfiguration)o).Enabled = (bool)v,
                o => ((IPv6NetworkInterfaceSetConfiguration)o).EnabledSpecified,
                (o, v) => ((IPv6NetworkInterfaceSetConfiguration)o).EnabledSpecified = v,
                () => false,
                () => false,
                null, null, null, null);
            members[1] = new XmlMember(@"AcceptRouterAdvert", XmlMemberKind.Element, typeof(bool), typeof(bool), XmlValueKind.Primitive, false,
                @"AcceptRouterAdvert", @"http://www.onvif.org/ver10/schema", 1, true,
                o => ((IPv6NetworkInterfaceSetConfiguration)o).AcceptRouterAdvert,
                (o, v) => ((IPv6NetworkInterfaceSetConfiguration)o).AcceptRouterAdvert = (bool)v,
                o => ((IPv6NetworkInterfaceSetConfiguration)o).AcceptRouterAdvertSpecified,
                (o, v) => ((IPv6NetworkInterfaceSetConfiguration)o).AcceptRouterAdvertSpecified = v,
                () => false,
                () => false,
                null, null, null, null);
            // Declares the array type and the item type separately. The first default lambda
            // returns an empty array, the second a new single address, and the n => lambda builds
            // an array of a given length.
            members[2] = new XmlMember(@"Manual", XmlMemberKind.Element, typeof(PrefixedIPv6Address[]), typeof(PrefixedIPv6Address), XmlValueKind.Contract, true,
                @"Manual", @"http://www.onvif.org/ver10/schema", 2, true,
                o => ((IPv6NetworkInterfaceSetConfiguration)o).Manual,
                (o, v) => ((IPv6NetworkInterfaceSetConfiguration)o).Manual = (PrefixedIPv6Address[])v,
                null, null,
                () => new PrefixedIPv6Address[0],
                () => new PrefixedIPv6Address(),
                n => new PrefixedIPv6Address[n],
                null, null, null);
            // Enum member. Both default lambdas supply Auto, and the list of values comes from
            // EnumXml.
            members[3] = new XmlMember(@"DHCP", XmlMemberKind.Element, typeof(IPv6DHCPConfiguration), typeof(IPv6DHCPConfiguration), XmlValueKind.Enum, false,
                @"DHCP", @"http://www.onvif.org/ver10/schema", 3, true,
                o => ((IPv6NetworkInterfaceSetConfiguration)o).DHCP,
                (o, v) => ((IPv6NetworkInterfaceSetConfiguration)o).DHCP = (IPv6DHCPConfiguration)v,
                o => ((IPv6NetworkInterfaceSetConfiguration)o).DHCPSpecified,
                (o, v) => ((IPv6NetworkInterfaceSetConfiguration)o).DHCPSpecified = v,
                () => IPv6DHCPConfiguration.Auto,
                () => IPv6DHCPConfiguration.Auto,
                null, () => EnumXml.ValuesOfIPv6DHCPConfiguration(), null, null);
            return members;
        }
    }
}
