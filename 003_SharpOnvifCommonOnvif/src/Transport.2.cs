/*
 * Maps an ONVIF transport description to XML: a protocol enumeration and an optional Tunnel that
 * is itself a Transport, so transports can nest. Writing emits Protocol and then Tunnel. Reading
 * dispatches on element name, converts the Protocol text through EnumXml and builds each Tunnel
 * with a fresh Transport.
 */
namespace SharpOnvifCommon.Onvif
{
	[global::System.Xml.Serialization.XmlType(Namespace="http://www.onvif.org/ver10/schema")]
    public class Transport : global::SharpOnvifCommon.Xml.XmlContract
    {

		private TransportProtocol protocolField;
		
		/// <summary>
		/// Self-referential link; a chain of Transport, Tunnel, Tunnel is read by three nested
		/// Transport instances, one per level.
		/// </summary>
		private Transport tunnelField;
		
		[global::System.Xml.Serialization.XmlElementAttribute(Order=0)]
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
		
		[global::System.Xml.Serialization.XmlElementAttribute(Order=1)]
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



        protected override string XmlTypeName
        {
            get { return "Transport"; }

        }

        protected override string XmlTypeNamespace
        {
            get { return "http://www.onvif.org/ver10/schema"; }

        }

        protected override void WriteXmlContent(global::SharpOnvifCommon.Xml.IXmlWriter writer)
        {
            // Protocol has no Specified flag, so it is written on every call, carrying the enum's
            // default value when it was never set.
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "Protocol", global::SharpOnvifCommon.Onvif.EnumXml.ToXml(this.protocolField));
            writer.WriteElement("http://www.onvif.org/ver10/schema", "Tunnel", this.tunnelField, "http://www.onvif.org/ver10/schema", "Transport");
        }

        protected override bool ReadXmlElement(global::SharpOnvifCommon.Xml.IXmlReader reader)
        {
            switch (reader.LocalName)
            {
                case "Protocol":
                    if (reader.NamespaceUri != "http://www.onvif.org/ver10/schema") break;
                    this.protocolField = global::SharpOnvifCommon.Onvif.EnumXml.ParseTransportProtocol(reader.ReadElementText());
                    return true;
                case "Tunnel":
                    if (reader.NamespaceUri != "http://www.onvif.org/ver10/schema") break;
                    // Each nested Tunnel is parsed by a fresh Transport, so the recursion follows
                    // the depth of the incoming XML; too deep a nesting throws before the stack runs out.
                    global::System.Runtime.CompilerServices.RuntimeHelpers.EnsureSufficientExecutionStack();
                    this.tunnelField = reader.ReadElementObject(delegate { return new global::SharpOnvifCommon.Onvif.Transport(); });
                    return true;
                default:
                    break;
            }
            // Elements with any other name, and a Protocol or Tunnel in a foreign namespace, are
            // reported as not consumed and are not kept.
            return false;
        }
    }
}
