/*
 * Models an IPv6 network interface as an XML contract in the ONVIF schema namespace, holding an
 * enabled flag and a nested IPv6Configuration. WriteXmlContent emits the two child elements in
 * schema order. ReadXmlElement fills the fields one child element at a time. A lazily built static
 * XmlMember table describes the same two members through getter and setter lambdas. Neither member
 * has a Specified flag, so Enabled is written on every serialization.
 */
using System.Collections.Generic;
using System.Threading;
using SharpOnvifCommon.Xml;

namespace SharpOnvifCommon.Onvif
{
    /// <summary>
    /// This type contains information about an IPv6 network interface.
    /// </summary>
    [System.Xml.Serialization.XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class IPv6NetworkInterface
        : SharpOnvifCommon.Xml.XmlContract
    {

        /// <summary>
        /// Backs Enabled, so a false value is written out as a value rather than left out.
        /// </summary>
        private bool enabledField;

        private IPv6Configuration configField;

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

        [System.Xml.Serialization.XmlElement(Order = 1)]
        public IPv6Configuration Config
        {
            get
            {
                return this.configField;
            }
            set
            {
                this.configField = value;
            }
        }


        // ---- generated contract support ------------------------
        protected override string XmlTypeName { get { return @"IPv6NetworkInterface"; } }
        protected override string XmlTypeNamespace { get { return @"http://www.onvif.org/ver10/schema"; } }

        protected override void WriteXmlContent(IXmlWriter writer)
        {
            // Enabled is written first and Config second, matching Order 0 and 1 on the properties
            // and the order indexes in the member table.
            writer.WriteElementString(@"http://www.onvif.org/ver10/schema", @"Enabled", writer.ToXml(this.enabledField));
            writer.WriteElement(@"http://www.onvif.org/ver10/schema", @"Config", this.configField, @"http://www.onvif.org/ver10/schema", @"IPv6Configuration");
        }

        protected override bool ReadXmlElement(IXmlReader reader)
        {
            // Each case matches the local name first and then checks the namespace. A known name
            // in another namespace breaks out of the switch and reaches return false.
            switch (reader.LocalName)
            {
                case @"Enabled":
                    {
                        if (reader.NamespaceUri != @"http://www.onvif.org/ver10/schema") break;
                        // A repeated Enabled element overwrites the earlier value instead of
                        // failing.
                        this.enabledField = reader.ToBoolean(reader.ReadElementText());
                        return true;
                    }

                case @"Config":
                    {
                        if (reader.NamespaceUri != @"http://www.onvif.org/ver10/schema") break;
                        // The factory supplies the instance that ReadElementObject fills from the
                        // nested element.
                        this.configField = reader.ReadElementObject<IPv6Configuration>(() => new IPv6Configuration());
                        return true;
                    }
            }

            return false;
        }

        /// <summary>
        /// Member table cached once and shared by all instances. GetXmlMembers reads it first and
        /// calls EnsureInitialized only while it is still null.
        /// </summary>
        private static XmlMember[] s_xmlMembers;

        /// <summary>The serializable members of this contract, in schema order.</summary>
        public static IReadOnlyList<XmlMember> GetXmlMembers()
            => s_xmlMembers ?? LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);

        /// <summary>See <see cref="XmlContract.XmlMembers"/>.</summary>
        public override IReadOnlyList<XmlMember> XmlMembers => GetXmlMembers();

        /// <summary>See <see cref="XmlContract.CreateXmlInstance()"/>.</summary>
        public override XmlContract CreateXmlInstance() => new IPv6NetworkInterface();

        private static XmlMember[] BuildXmlMembers()
        {
            // Two entries, indexed 0 and 1, matching the schema order that WriteXmlContent uses.
            var members = new XmlMember[2];
            // The lambdas cast the object to IPv6NetworkInterface, so this table works only with
            // instances of this class.
            members[0] = new XmlMember(@"Enabled", XmlMemberKind.Element, typeof(bool), typeof(bool), XmlValueKind.Primitive, false,
                @"Enabled", @"http://www.onvif.org/ver10/schema", 0, false,
                o => ((IPv6NetworkInterface)o).Enabled,
                (o, v) => ((IPv6NetworkInterface)o).Enabled = (bool)v,
                null, null,
                () => false,
                () => false,
                null, null, null, null);
            members[1] = new XmlMember(@"Config", XmlMemberKind.Element, typeof(IPv6Configuration), typeof(IPv6Configuration), XmlValueKind.Contract, false,
                @"Config", @"http://www.onvif.org/ver10/schema", 1, true,
                o => ((IPv6NetworkInterface)o).Config,
                (o, v) => ((IPv6NetworkInterface)o).Config = (IPv6Configuration)v,
                null, null,
                () => new IPv6Configuration(),
                () => new IPv6Configuration(),
                null, null, null, null);
            return members;
        }
    }
}
