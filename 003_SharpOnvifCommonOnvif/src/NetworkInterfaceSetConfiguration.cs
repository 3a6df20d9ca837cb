/*
 * Carries one network interface configuration: an enabled flag, link settings, an MTU, IPv4 and
 * IPv6 blocks and an extension. It reads and writes its own XML through the IXmlWriter and
 * IXmlReader hooks it overrides from XmlContract. WriteXmlContent emits the child elements in the
 * same order as the Order values and the member table, and ReadXmlElement fills the matching field
 * for each element it recognizes. Enabled and MTU are value types, so each is paired with a
 * Specified flag that decides whether it is written and that reading sets. Unmapped attributes
 * collect in anyAttrField, and a static member table, built once, describes the same members for
 * code that works with any XmlContract.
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
    public class NetworkInterfaceSetConfiguration : XmlContract
    {
        private bool enabledField;

        /// <summary>
        /// True only when Enabled should appear in the XML. Setting Enabled does not change this
        /// flag, so a caller must also set EnabledSpecified or the value is left out on write.
        /// </summary>
        private bool enabledFieldSpecified;

        private NetworkInterfaceConnectionSetting linkField;

        private int mTUField;

        /// <summary>
        /// Same role as enabledFieldSpecified, for MTU. For example, with MTU = 1500 and
        /// MTUSpecified false, WriteXmlContent writes no MTU element at all.
        /// </summary>
        private bool mTUFieldSpecified;

        private IPv4NetworkInterfaceSetConfiguration iPv4Field;

        private IPv6NetworkInterfaceSetConfiguration iPv6Field;

        private NetworkInterfaceSetConfigurationExtension extensionField;

        /// <summary>
        /// Holds attributes that no property maps. ReadXmlAttribute fills it one attribute at a
        /// time and WriteXmlAttributes writes it back.
        /// </summary>
        private XmlAttribute[] anyAttrField;

        /// <summary>
        /// Caches the result of BuildXmlMembers for all instances. It stays null until
        /// GetXmlMembers first runs.
        /// </summary>
        private static XmlMember[] s_xmlMembers;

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

        [XmlIgnore]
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

        [XmlIgnore]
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

        [XmlAnyAttribute]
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

        protected override string XmlTypeName => "NetworkInterfaceSetConfiguration";

        protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

        protected override void WriteXmlAttributes(IXmlWriter writer)
        {
            writer.WriteAnyAttributes(this.anyAttrField);
        }

        protected override void WriteXmlContent(IXmlWriter writer)
        {
            // Without this check a default false would always be sent, and an unset flag could not
            // be told apart from an explicit false.
            if (this.enabledFieldSpecified)
            {
                writer.WriteElementString("http://www.onvif.org/ver10/schema", "Enabled", writer.ToXml(this.enabledField));
            }
            // Link, IPv4, IPv6 and Extension have no Specified flag. WriteElement receives
            // whatever each field holds, including null.
            writer.WriteElement("http://www.onvif.org/ver10/schema", "Link", this.linkField, "http://www.onvif.org/ver10/schema", "NetworkInterfaceConnectionSetting");
            if (this.mTUFieldSpecified)
            {
                writer.WriteElementString("http://www.onvif.org/ver10/schema", "MTU", writer.ToXml(this.mTUField));
            }
            writer.WriteElement("http://www.onvif.org/ver10/schema", "IPv4", this.iPv4Field, "http://www.onvif.org/ver10/schema", "IPv4NetworkInterfaceSetConfiguration");
            writer.WriteElement("http://www.onvif.org/ver10/schema", "IPv6", this.iPv6Field, "http://www.onvif.org/ver10/schema", "IPv6NetworkInterfaceSetConfiguration");
            writer.WriteElement("http://www.onvif.org/ver10/schema", "Extension", this.extensionField, "http://www.onvif.org/ver10/schema", "NetworkInterfaceSetConfigurationExtension");
        }

        protected override bool ReadXmlAttribute(IXmlReader reader)
        {
            // No attribute is mapped to a property, so every attribute that reaches this hook is
            // appended to anyAttrField and reported as handled.
            reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
            return true;
        }

        protected override bool ReadXmlElement(IXmlReader reader)
        {
            // A case matches only when both the local name and the ONVIF schema namespace agree.
            // For example, an Enabled element in another namespace falls to default, which returns
            // false to report it unhandled.
            switch (reader.LocalName)
            {
                case "Enabled" when reader.NamespaceUri == "http://www.onvif.org/ver10/schema":
                    // Reading sets the Specified flag, so a value that came from XML is written
                    // again by the next WriteXmlContent.
                    this.enabledField = reader.ToBoolean(reader.ReadElementText());
                    this.enabledFieldSpecified = true;
                    return true;
                case "Link" when reader.NamespaceUri == "http://www.onvif.org/ver10/schema":
                    // A repeated Link element replaces the earlier object instead of adding to it.
                    // The same holds for IPv4, IPv6 and Extension.
                    this.linkField = (NetworkInterfaceConnectionSetting)reader.ReadElementObject(() => new NetworkInterfaceConnectionSetting());
                    return true;
                case "MTU" when reader.NamespaceUri == "http://www.onvif.org/ver10/schema":
                    // For example, <MTU>1500</MTU> sets MTU to 1500 and MTUSpecified to true.
                    this.mTUField = reader.ToInt32(reader.ReadElementText());
                    this.mTUFieldSpecified = true;
                    return true;
                case "IPv4" when reader.NamespaceUri == "http://www.onvif.org/ver10/schema":
                    this.iPv4Field = (IPv4NetworkInterfaceSetConfiguration)reader.ReadElementObject(() => new IPv4NetworkInterfaceSetConfiguration());
                    return true;
                case "IPv6" when reader.NamespaceUri == "http://www.onvif.org/ver10/schema":
                    this.iPv6Field = (IPv6NetworkInterfaceSetConfiguration)reader.ReadElementObject(() => new IPv6NetworkInterfaceSetConfiguration());
                    return true;
                case "Extension" when reader.NamespaceUri == "http://www.onvif.org/ver10/schema":
                    this.extensionField = (NetworkInterfaceSetConfigurationExtension)reader.ReadElementObject(() => new NetworkInterfaceSetConfigurationExtension());
                    return true;
                default:
                    return false;
            }
        }

        protected override void EndXmlRead(IXmlReader reader)
        {
            // Runs Trim on the attribute array that ReadXmlAttribute grew with Append.
            reader.Trim(ref this.anyAttrField);
        }

        public static IReadOnlyList<XmlMember> GetXmlMembers()
        {
            // After the cache is set, the ?? returns it without calling LazyInitializer. If
            // several threads make the first call at once, BuildXmlMembers may run more than once,
            // but only one array is stored and returned to all of them.
            return s_xmlMembers ?? LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);
        }

        /// <summary>
        /// Returns the same shared static table for every instance.
        /// </summary>
        public override IReadOnlyList<XmlMember> XmlMembers => GetXmlMembers();

        public override XmlContract CreateXmlInstance()
        {
            return new NetworkInterfaceSetConfiguration();
        }

        /// <summary>
        /// Builds one XmlMember per serialized property, with order numbers 0 to 5 that match the
        /// XmlElement Order values and the write order. Only Enabled and MTU pass accessors for
        /// their Specified flags. Only AnyAttr, the single array member, has true in the flag after
        /// the value kind and supplies the array factory n =&gt; new XmlAttribute[n].
        /// </summary>
        private static XmlMember[] BuildXmlMembers()
        {
            return [
                new XmlMember("Enabled", XmlMemberKind.Element, typeof(bool), typeof(bool), XmlValueKind.Primitive, false, "Enabled", "http://www.onvif.org/ver10/schema", 0, true, o => ((NetworkInterfaceSetConfiguration)o).Enabled, (o, v) => ((NetworkInterfaceSetConfiguration)o).Enabled = (bool)v, o => ((NetworkInterfaceSetConfiguration)o).EnabledSpecified, (o, v) => ((NetworkInterfaceSetConfiguration)o).EnabledSpecified = v, () => false, () => false, null, null, null, null),
                new XmlMember("Link", XmlMemberKind.Element, typeof(NetworkInterfaceConnectionSetting), typeof(NetworkInterfaceConnectionSetting), XmlValueKind.Contract, false, "Link", "http://www.onvif.org/ver10/schema", 1, true, o => ((NetworkInterfaceSetConfiguration)o).Link, (o, v) => ((NetworkInterfaceSetConfiguration)o).Link = (NetworkInterfaceConnectionSetting)v, null, null, () => new NetworkInterfaceConnectionSetting(), () => new NetworkInterfaceConnectionSetting(), null, null, null, null),
                new XmlMember("MTU", XmlMemberKind.Element, typeof(int), typeof(int), XmlValueKind.Primitive, false, "MTU", "http://www.onvif.org/ver10/schema", 2, true, o => ((NetworkInterfaceSetConfiguration)o).MTU, (o, v) => ((NetworkInterfaceSetConfiguration)o).MTU = (int)v, o => ((NetworkInterfaceSetConfiguration)o).MTUSpecified, (o, v) => ((NetworkInterfaceSetConfiguration)o).MTUSpecified = v, () => 0, () => 0, null, null, null, null),
                new XmlMember("IPv4", XmlMemberKind.Element, typeof(IPv4NetworkInterfaceSetConfiguration), typeof(IPv4NetworkInterfaceSetConfiguration), XmlValueKind.Contract, false, "IPv4", "http://www.onvif.org/ver10/schema", 3, true, o => ((NetworkInterfaceSetConfiguration)o).IPv4, (o, v) => ((NetworkInterfaceSetConfiguration)o).IPv4 = (IPv4NetworkInterfaceSetConfiguration)v, null, null, () => new IPv4NetworkInterfaceSetConfiguration(), () => new IPv4NetworkInterfaceSetConfiguration(), null, null, null, null),
                new XmlMember("IPv6", XmlMemberKind.Element, typeof(IPv6NetworkInterfaceSetConfiguration), typeof(IPv6NetworkInterfaceSetConfiguration), XmlValueKind.Contract, false, "IPv6", "http://www.onvif.org/ver10/schema", 4, true, o => ((NetworkInterfaceSetConfiguration)o).IPv6, (o, v) => ((NetworkInterfaceSetConfiguration)o).IPv6 = (IPv6NetworkInterfaceSetConfiguration)v, null, null, () => new IPv6NetworkInterfaceSetConfiguration(), () => new IPv6NetworkInterfaceSetConfiguration(), null, null, null, null),
                new XmlMember("Extension", XmlMemberKind.Element, typeof(NetworkInterfaceSetConfigurationExtension), typeof(NetworkInterfaceSetConfigurationExtension), XmlValueKind.Contract, false, "Extension", "http://www.onvif.org/ver10/schema", 5, true, o => ((NetworkInterfaceSetConfiguration)o).Extension, (o, v) => ((NetworkInterfaceSetConfiguration)o).Extension = (NetworkInterfaceSetConfigurationExtension)v, null, null, () => new NetworkInterfaceSetConfigurationExtension(), () => new NetworkInterfaceSetConfigurationExtension(), null, null, null, null),
                new XmlMember("AnyAttr", XmlMemberKind.AnyAttribute, typeof(XmlAttribute[]), typeof(XmlAttribute), XmlValueKind.XmlAttribute, true, "", null, 0, true, o => ((NetworkInterfaceSetConfiguration)o).AnyAttr, (o, v) => ((NetworkInterfaceSetConfiguration)o).AnyAttr = (XmlAttribute[])v, null, null, () => new XmlAttribute[0], null, n => new XmlAttribute[n], null, null, null)];
        }
    }
}
