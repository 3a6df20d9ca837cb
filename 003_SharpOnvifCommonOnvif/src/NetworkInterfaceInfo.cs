/*
 * Moves three schema elements between objects and XML through the XmlContract overrides: Name,
 * HwAddress and an optional integer MTU. WriteXmlContent emits them in schema order, always
 * writing Name and HwAddress and writing MTU only when MTUSpecified is set. ReadXmlElement claims
 * one child at a time by local name and namespace, converting MTU text to an int and raising the
 * flag, so an MTU read from XML is written again. The static member table mirrors the same three
 * members, including accessors for the MTU flag.
 */
#pragma warning disable
namespace SharpOnvifCommon.Onvif
{
    using System.Xml.Serialization;
    using SharpOnvifCommon.Xml;
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public class NetworkInterfaceInfo : SharpOnvifCommon.Xml.XmlContract
    {

        private string nameField;

        private string hwAddressField;

        private int mTUField;

        /// <summary>
        /// Gates MTU output: while this is false, MTU keeps its value but nothing is written, so
        /// setting MTU alone does not make it appear in the output. ReadXmlElement sets it to true
        /// when an MTU element is read.
        /// </summary>
        private bool mTUFieldSpecified;

        /// <summary>
        /// Member table built on the first GetXmlMembers call and shared by every instance.
        /// </summary>
        private static SharpOnvifCommon.Xml.XmlMember[] s_xmlMembers;

        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string Name
        {
            get
            {
                return this.nameField;
            }
            set
            {
                this.nameField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=1, DataType="token")]
        public string HwAddress
        {
            get
            {
                return this.hwAddressField;
            }
            set
            {
                this.hwAddressField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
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

        /// <summary>
        /// Not serialized itself; it only decides whether MTU is written.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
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

        protected override string XmlTypeName
        {
            get
            {
                return "NetworkInterfaceInfo";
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
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "Name", this.nameField);
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "HwAddress", this.hwAddressField);
            // Example: MTU = 1500 with MTUSpecified false writes only Name and HwAddress; with the
            // flag true, an MTU element follows, holding the text ToXml produces for 1500.
            if ((this.mTUFieldSpecified != false))
            {
                writer.WriteElementString("http://www.onvif.org/ver10/schema", "MTU", writer.ToXml(this.mTUField));
            }
        }

        protected override bool ReadXmlElement(SharpOnvifCommon.Xml.IXmlReader reader)
        {
            // Each case matches the local name first and then the namespace; a matching name in
            // any other namespace falls to default and returns false without reading the element.
            switch (reader.LocalName)
            {
                case "Name":
                    if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema"))
                    {
                        this.nameField = reader.ReadElementText();
                        return true;
                    }
                    goto default;
                case "HwAddress":
                    if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema"))
                    {
                        this.hwAddressField = reader.ReadElementText();
                        return true;
                    }
                    goto default;
                case "MTU":
                    if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema"))
                    {
                        // The flag is set only after the conversion, so if ToInt32 throws on bad
                        // text, MTU and MTUSpecified both keep their earlier values.
                        this.mTUField = reader.ToInt32(reader.ReadElementText());
                        this.mTUFieldSpecified = true;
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
            return SharpOnvifCommon.Onvif.NetworkInterfaceInfo.s_xmlMembers ?? System.Threading.LazyInitializer.EnsureInitialized(ref SharpOnvifCommon.Onvif.NetworkInterfaceInfo.s_xmlMembers, SharpOnvifCommon.Onvif.NetworkInterfaceInfo.BuildXmlMembers);
        }

        public override System.Collections.Generic.IReadOnlyList<SharpOnvifCommon.Xml.XmlMember> XmlMembers
        {
            get
            {
                return SharpOnvifCommon.Onvif.NetworkInterfaceInfo.GetXmlMembers();
            }
        }

        /// <summary>
        /// Returns a new empty instance; no field values are copied.
        /// </summary>
        public override SharpOnvifCommon.Xml.XmlContract CreateXmlInstance()
        {
            return new SharpOnvifCommon.Onvif.NetworkInterfaceInfo();
        }

        private static SharpOnvifCommon.Xml.XmlMember[] BuildXmlMembers()
        {
            // The order values 0 to 2 match the Order attributes above, and only the MTU entry
            // supplies getter and setter lambdas for MTUSpecified plus zero-returning factories.
            return new SharpOnvifCommon.Xml.XmlMember[] {
                new SharpOnvifCommon.Xml.XmlMember(nameof(NetworkInterfaceInfo.Name), SharpOnvifCommon.Xml.XmlMemberKind.Element, typeof(string), typeof(string), SharpOnvifCommon.Xml.XmlValueKind.Primitive, false, nameof(NetworkInterfaceInfo.Name), "http://www.onvif.org/ver10/schema", 0, true, o => ((SharpOnvifCommon.Onvif.NetworkInterfaceInfo)o).Name, (o, v) => ((SharpOnvifCommon.Onvif.NetworkInterfaceInfo)o).Name = (string)v, null, null, null, null, null, null, null, null),
                new SharpOnvifCommon.Xml.XmlMember(nameof(NetworkInterfaceInfo.HwAddress), SharpOnvifCommon.Xml.XmlMemberKind.Element, typeof(string), typeof(string), SharpOnvifCommon.Xml.XmlValueKind.Primitive, false, nameof(NetworkInterfaceInfo.HwAddress), "http://www.onvif.org/ver10/schema", 1, false, o => ((SharpOnvifCommon.Onvif.NetworkInterfaceInfo)o).HwAddress, (o, v) => ((SharpOnvifCommon.Onvif.NetworkInterfaceInfo)o).HwAddress = (string)v, null, null, null, null, null, null, null, null),
                new SharpOnvifCommon.Xml.XmlMember(nameof(NetworkInterfaceInfo.MTU), SharpOnvifCommon.Xml.XmlMemberKind.Element, typeof(int), typeof(int), SharpOnvifCommon.Xml.XmlValueKind.Primitive, false, nameof(NetworkInterfaceInfo.MTU), "http://www.onvif.org/ver10/schema", 2, true, o => ((SharpOnvifCommon.Onvif.NetworkInterfaceInfo)o).MTU, (o, v) => ((SharpOnvifCommon.Onvif.NetworkInterfaceInfo)o).MTU = (int)v, o => ((SharpOnvifCommon.Onvif.NetworkInterfaceInfo)o).MTUSpecified, (o, v) => ((SharpOnvifCommon.Onvif.NetworkInterfaceInfo)o).MTUSpecified = (bool)v, () => 0, () => 0, null, null, null, null)
            };
        }
    }
}
#pragma warning restore
