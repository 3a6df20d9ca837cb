/*
 * Maps the SOAP 1.2 Upgrade detail to XML as a repeated SupportedEnvelope element, one
 * SupportedEnvType per entry. Reading appends one entry per matching element and trims the array
 * in EndXmlRead. Writing emits the entries in array order and writes nothing when the array is
 * null.
 */
namespace SharpOnvifCommon.Onvif
{
	[global::System.Xml.Serialization.XmlType(Namespace="http://www.w3.org/2003/05/soap-envelope")]
    public class UpgradeType : global::SharpOnvifCommon.Xml.XmlContract
    {
		
		private SupportedEnvType[] supportedEnvelopeField;
		
		[global::System.Xml.Serialization.XmlElementAttribute("SupportedEnvelope", Order=0)]
		public SupportedEnvType[] SupportedEnvelope
		{
			get
			{
				return this.supportedEnvelopeField;
			}
			set
			{
				this.supportedEnvelopeField = value;
			}
		}



        protected override string XmlTypeName
        {
            get { return "UpgradeType"; }

        }

        protected override string XmlTypeNamespace
        {
            get { return "http://www.w3.org/2003/05/soap-envelope"; }

        }

        protected override void WriteXmlContent(global::SharpOnvifCommon.Xml.IXmlWriter writer)
        {
            if (supportedEnvelopeField != null) for (int i = 0; i < supportedEnvelopeField.Length; i++) writer.WriteElement("http://www.w3.org/2003/05/soap-envelope", "SupportedEnvelope", supportedEnvelopeField[i], "http://www.w3.org/2003/05/soap-envelope", "SupportedEnvType");
        }

        protected override bool ReadXmlElement(global::SharpOnvifCommon.Xml.IXmlReader reader)
        {
            // Both the local name and the namespace must match; every other element is reported as
            // not consumed, and no catch-all array keeps it.
            if (reader.LocalName == "SupportedEnvelope" && reader.NamespaceUri == "http://www.w3.org/2003/05/soap-envelope")
            {
                // A new SupportedEnvType is built for each element, so two SupportedEnvelope
                // elements yield a two-entry array.
                reader.Append(ref this.supportedEnvelopeField, reader.ReadElementObject(delegate { return new global::SharpOnvifCommon.Onvif.SupportedEnvType(); }));
                return true;
            }

            return false;
        }

        protected override void EndXmlRead(global::SharpOnvifCommon.Xml.IXmlReader reader)
        {
            reader.Trim(ref supportedEnvelopeField);
        }
    }
}
