/*
 * Models a link as two nested NetworkInterfaceConnectionSetting objects, AdminSettings and
 * OperSettings, plus an integer InterfaceType, and moves them between objects and XML through the
 * XmlContract overrides. Writing always emits all three in schema order and hands each nested
 * object to WriteElement along with its schema type name. Reading dispatches on local name and
 * namespace, building each nested object through ReadElementObject from a factory and parsing
 * InterfaceType as an int. None of the members has a Specified flag, so nothing is skipped on
 * write. A lazily built static table lists the same members with their accessors and default
 * factories.
 */
#pragma warning disable
namespace SharpOnvifCommon.Onvif
{
    using System.Xml.Serialization;
    using SharpOnvifCommon.Xml;
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public class NetworkInterfaceLink : SharpOnvifCommon.Xml.XmlContract
    {

        /// <summary>
        /// Null until assigned or until ReadXmlElement stores the object the reader built for an
        /// AdminSettings element.
        /// </summary>
        private NetworkInterfaceConnectionSetting adminSettingsField;

        /// <summary>
        /// Filled the same way as adminSettingsField, but from an OperSettings element.
        /// </summary>
        private NetworkInterfaceConnectionSetting operSettingsField;

        /// <summary>
        /// Has no Specified flag, so the default 0 is written like any other value.
        /// </summary>
        private int interfaceTypeField;

        /// <summary>
        /// Member table built on the first GetXmlMembers call and shared by every instance.
        /// </summary>
        private static SharpOnvifCommon.Xml.XmlMember[] s_xmlMembers;

        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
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

        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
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

        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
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

        protected override string XmlTypeName
        {
            get
            {
                return "NetworkInterfaceLink";
            }
        }

        protected override string XmlTypeNamespace
        {
            get
            {
                return "http://www.onvif.org/ver10/schema";
            }
        }

        protected override void WriteXmlContent(SharpOnvifCommon.Xml.IXmlWriter writer)
        {
            // Both settings elements pass the same schema namespace and the type name
            // NetworkInterfaceConnectionSetting alongside the value.
            writer.WriteElement("http://www.onvif.org/ver10/schema", "AdminSettings", this.adminSettingsField, "http://www.onvif.org/ver10/schema", "NetworkInterfaceConnectionSetting");
            writer.WriteElement("http://www.onvif.org/ver10/schema", "OperSettings", this.operSettingsField, "http://www.onvif.org/ver10/schema", "NetworkInterfaceConnectionSetting");
            // Written unconditionally, so a freshly created link writes InterfaceType as whatever
            // ToXml gives for 0.
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "InterfaceType", writer.ToXml(this.interfaceTypeField));
        }

        protected override bool ReadXmlElement(SharpOnvifCommon.Xml.IXmlReader reader)
        {
            // Same dispatch rule as the sibling contracts: the name is matched first, then the
            // namespace, and any mismatch returns false without reading the element.
            switch (reader.LocalName)
            {
                case "AdminSettings":
                    if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema"))
                    {
                        // The factory gives the reader a new NetworkInterfaceConnectionSetting
                        // each time, and the result is assigned, so a repeated AdminSettings
                        // element replaces the earlier object.
                        this.adminSettingsField = reader.ReadElementObject(() => new global::SharpOnvifCommon.Onvif.NetworkInterfaceConnectionSetting());
                        return true;
                    }
                    goto default;
                case "OperSettings":
                    if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema"))
                    {
                        this.operSettingsField = reader.ReadElementObject(() => new global::SharpOnvifCommon.Onvif.NetworkInterfaceConnectionSetting());
                        return true;
                    }
                    goto default;
                case "InterfaceType":
                    if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema"))
                    {
                        // A repeated element overwrites the earlier value; with no flag, an absent
                        // InterfaceType and one holding 0 look the same after reading.
                        this.interfaceTypeField = reader.ToInt32(reader.ReadElementText());
                        return true;
                    }
                    goto default;
                default:
                    return false;
            }
        }

        public static System.Collections.Generic.IReadOnlyList<SharpOnvifCommon.Xml.XmlMember> GetXmlMembers()
        {
            // Null check first, with LazyInitializer as the fallback; concurrent first calls may
            // build the table twice, but one array is kept and returned to all of them.
            return SharpOnvifCommon.Onvif.NetworkInterfaceLink.s_xmlMembers ?? System.Threading.LazyInitializer.EnsureInitialized(ref SharpOnvifCommon.Onvif.NetworkInterfaceLink.s_xmlMembers, SharpOnvifCommon.Onvif.NetworkInterfaceLink.BuildXmlMembers);
        }

        public override System.Collections.Generic.IReadOnlyList<SharpOnvifCommon.Xml.XmlMember> XmlMembers
        {
            get
            {
                return SharpOnvifCommon.Onvif.NetworkInterfaceLink.GetXmlMembers();
            }
        }

        /// <summary>
        /// Returns a new empty instance whose settings are null and InterfaceType is 0; no field
        /// values are copied.
        /// </summary>
        public override SharpOnvifCommon.Xml.XmlContract CreateXmlInstance()
        {
            return new SharpOnvifCommon.Onvif.NetworkInterfaceLink();
        }

        private static SharpOnvifCommon.Xml.XmlMember[] BuildXmlMembers()
        {
            // The contract-kind entries for the two settings pass two factories that each create a
            // new NetworkInterfaceConnectionSetting, InterfaceType passes () => 0 for both, and no
            // entry has Specified accessors.
            return new SharpOnvifCommon.Xml.XmlMember[] {
                new SharpOnvifCommon.Xml.XmlMember(nameof(NetworkInterfaceLink.AdminSettings), SharpOnvifCommon.Xml.XmlMemberKind.Element, typeof(SharpOnvifCommon.Onvif.NetworkInterfaceConnectionSetting), typeof(SharpOnvifCommon.Onvif.NetworkInterfaceConnectionSetting), SharpOnvifCommon.Xml.XmlValueKind.Contract, false, nameof(NetworkInterfaceLink.AdminSettings), "http://www.onvif.org/ver10/schema", 0, false, o => ((SharpOnvifCommon.Onvif.NetworkInterfaceLink)o).AdminSettings, (o, v) => ((SharpOnvifCommon.Onvif.NetworkInterfaceLink)o).AdminSettings = (SharpOnvifCommon.Onvif.NetworkInterfaceConnectionSetting)v, null, null, () => new global::SharpOnvifCommon.Onvif.NetworkInterfaceConnectionSetting(), () => new global::SharpOnvifCommon.Onvif.NetworkInterfaceConnectionSetting(), null, null, null, null),
                new SharpOnvifCommon.Xml.XmlMember(nameof(NetworkInterfaceLink.OperSettings), SharpOnvifCommon.Xml.XmlMemberKind.Element, typeof(SharpOnvifCommon.Onvif.NetworkInterfaceConnectionSetting), typeof(SharpOnvifCommon.Onvif.NetworkInterfaceConnectionSetting), SharpOnvifCommon.Xml.XmlValueKind.Contract, false, nameof(NetworkInterfaceLink.OperSettings), "http://www.onvif.org/ver10/schema", 1, false, o => ((SharpOnvifCommon.Onvif.NetworkInterfaceLink)o).OperSettings, (o, v) => ((SharpOnvifCommon.Onvif.NetworkInterfaceLink)o).OperSettings = (SharpOnvifCommon.Onvif.NetworkInterfaceConnectionSetting)v, null, null, () => new global::SharpOnvifCommon.Onvif.NetworkInterfaceConnectionSetting(), () => new global::SharpOnvifCommon.Onvif.NetworkInterfaceConnectionSetting(), null, null, null, null),
                new SharpOnvifCommon.Xml.XmlMember(nameof(NetworkInterfaceLink.InterfaceType), SharpOnvifCommon.Xml.XmlMemberKind.Element, typeof(int), typeof(int), SharpOnvifCommon.Xml.XmlValueKind.Primitive, false, nameof(NetworkInterfaceLink.InterfaceType), "http://www.onvif.org/ver10/schema", 2, false, o => ((SharpOnvifCommon.Onvif.NetworkInterfaceLink)o).InterfaceType, (o, v) => ((SharpOnvifCommon.Onvif.NetworkInterfaceLink)o).InterfaceType = (int)v, null, null, () => 0, () => 0, null, null, null, null)
            };
        }
    }
}
#pragma warning restore
