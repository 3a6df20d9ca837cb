/*
 * Holds an ONVIF Transport, which is a protocol value plus an optional Tunnel. The Tunnel is
 * itself a Transport, so transports can nest into a chain. Writing emits Protocol and then Tunnel.
 * Reading sets them from matching elements in the ver10 schema namespace and returns false for
 * anything else. The type has no catch-all array and no attribute handling, and its member table
 * is built lazily and shared.
 */
namespace SharpOnvifCommon.Onvif
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.CompilerServices;
    using System.Threading;
    using System.Xml;
    using System.Xml.Serialization;
    using SharpOnvifCommon.Xml;

    [XmlType(Namespace="http://www.onvif.org/ver10/schema")]
    public class Transport : XmlContract
    {
        
        private TransportProtocol protocolField;
        
        /// <summary>
        /// Self-reference: each level of nesting is a separate Transport object, and a null Tunnel
        /// ends the chain.
        /// </summary>
        private Transport tunnelField;

        private static XmlMember[] s_xmlMembers;

        [XmlElement(Order=0)]
        public TransportProtocol Protocol
        {
            get
            {
                return this.protocolField;
            }
            set
            {
                this.protocolField = value;
            }
        }
        
        [XmlElement(Order=1)]
        public Transport Tunnel
        {
            get
            {
                return this.tunnelField;
            }
            set
            {
                this.tunnelField = value;
            }
        }

        protected override string XmlTypeName => "Transport"; 
        protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

        protected override void WriteXmlContent(IXmlWriter writer)
        {
            // EnumXml turns the protocol into its text form.
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "Protocol", EnumXml.ToXml(this.protocolField));
            writer.WriteElement("http://www.onvif.org/ver10/schema", "Tunnel", this.tunnelField, "http://www.onvif.org/ver10/schema", "Transport");
        }

        protected override bool ReadXmlElement(IXmlReader reader)
        {
            switch (reader.LocalName)
            {
                case "Protocol":
                    if (reader.NamespaceUri != "http://www.onvif.org/ver10/schema") break;
                    // A repeated Protocol element overwrites the earlier value.
                    this.protocolField = EnumXml.ParseTransportProtocol(reader.ReadElementText());
                    return true;
                case "Tunnel":
                    if (reader.NamespaceUri != "http://www.onvif.org/ver10/schema") break;
                    // Reading a Tunnel recurses into a new Transport, so deeply nested input grows
                    // the call stack. This call throws InsufficientExecutionStackException when
                    // too little stack remains, before the next level is read.
                    RuntimeHelpers.EnsureSufficientExecutionStack();
                    this.tunnelField = reader.ReadElementObject<Transport>(() => new Transport());

                    return true;
                default:    break;
            }

            // Unknown elements and known names from other namespaces are not kept; the false
            // result leaves them to the caller.
            return false;
        }

        public static IReadOnlyList<XmlMember> GetXmlMembers() => s_xmlMembers ??= LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);
        public override IReadOnlyList<XmlMember> XmlMembers => GetXmlMembers();
        public override XmlContract CreateXmlInstance() => new Transport();
        private static XmlMember[] BuildXmlMembers()
        {
            // Protocol defaults to TransportProtocol.UDP. The Tunnel defaultValue builds a new
            // Transport on each call, and that object's own Tunnel stays null, so the default does
            // not recurse.
            return new[]
            {
                new XmlMember("Protocol", XmlMemberKind.Element, typeof(TransportProtocol), typeof(TransportProtocol), XmlValueKind.Enum, false, "Protocol", "http://www.onvif.org/ver10/schema", 0, false,
                    getValue: o => ((Transport)o).Protocol,
                    setValue: (o, v) => ((Transport)o).Protocol = (TransportProtocol)v,
                    defaultValue: () => TransportProtocol.UDP,
                    getEnumValue: () => TransportProtocol.UDP,
                    getEnumValues: () => EnumXml.ValuesOfTransportProtocol()),
                new XmlMember("Tunnel", XmlMemberKind.Element, typeof(Transport), typeof(Transport), XmlValueKind.Contract, false, "Tunnel", "http://www.onvif.org/ver10/schema", 1, true,
                    getValue: o => ((Transport)o).Tunnel,
                    setValue: (o, v) => ((Transport)o).Tunnel = (Transport)v,
                    defaultValue: () => new Transport(),
                    getContractValue: () => new Transport()),
            };
        }
    }
}
