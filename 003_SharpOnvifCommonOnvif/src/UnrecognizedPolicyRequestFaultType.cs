/*
 * Extends the WS-Notification base fault with a list of policy names held as XML qualified names.
 * Writing emits the base content, then one UnrecognizedPolicy element per array entry. Reading
 * appends one entry per matching element and defers every other element to BaseFaultType.
 */
namespace SharpOnvifCommon.Onvif
{
	[global::System.Xml.Serialization.XmlType(Namespace="http://docs.oasis-open.org/wsn/b-2")]
    public class UnrecognizedPolicyRequestFaultType : global::SharpOnvifCommon.Onvif.BaseFaultType
    {

		private global::System.Xml.XmlQualifiedName[] unrecognizedPolicyField;
		
		[global::System.Xml.Serialization.XmlElementAttribute("UnrecognizedPolicy", Order=0)]
		public global::System.Xml.XmlQualifiedName[] UnrecognizedPolicy
		{
			get
			{
				return this.unrecognizedPolicyField;
			}
			set
			{
				this.unrecognizedPolicyField = value;
			}
		}



        protected override string XmlTypeName
        {
            get { return "UnrecognizedPolicyRequestFaultType"; }

        }

        protected override string XmlTypeNamespace
        {
            get { return "http://docs.oasis-open.org/wsn/b-2"; }

        }

        protected override void WriteXmlContent(global::SharpOnvifCommon.Xml.IXmlWriter writer)
        {
            base.WriteXmlContent(writer);
            // A null array writes no elements; three entries produce three sibling
            // UnrecognizedPolicy elements in array order.
            if (unrecognizedPolicyField != null) for (int i = 0; i < unrecognizedPolicyField.Length; i++) writer.WriteElementQualifiedName("http://docs.oasis-open.org/wsn/b-2", "UnrecognizedPolicy", unrecognizedPolicyField[i]);
        }

        protected override bool ReadXmlElement(global::SharpOnvifCommon.Xml.IXmlReader reader)
        {
            if (reader.LocalName == "UnrecognizedPolicy" && reader.NamespaceUri == "http://docs.oasis-open.org/wsn/b-2")
            {
                reader.Append(ref this.unrecognizedPolicyField, reader.ReadElementQualifiedName());
                return true;
            }

            if (base.ReadXmlElement(reader)) return true;
            return false;
        }

        protected override void EndXmlRead(global::SharpOnvifCommon.Xml.IXmlReader reader)
        {
            // The base finishes its read first, and then the policy array built up by Append is
            // trimmed.
            base.EndXmlRead(reader);
            reader.Trim(ref unrecognizedPolicyField);
        }
    }
}
