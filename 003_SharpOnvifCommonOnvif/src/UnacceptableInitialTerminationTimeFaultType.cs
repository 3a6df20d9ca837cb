/*
 * Extends the WS-Notification base fault with a required MinimumTime and an optional MaximumTime.
 * Writing emits the base fault content first and then the two times. Reading tries its own two
 * elements before handing any other element to BaseFaultType.
 */
namespace SharpOnvifCommon.Onvif
{
	[global::System.Xml.Serialization.XmlType(Namespace="http://docs.oasis-open.org/wsn/b-2")]
    public class UnacceptableInitialTerminationTimeFaultType : global::SharpOnvifCommon.Onvif.BaseFaultType
    {

		private System.DateTime minimumTimeField;
		
		private System.DateTime maximumTimeField;
		
		/// <summary>
		/// Decides whether MaximumTime is written. Reading sets it, but assigning MaximumTime by
		/// hand does not, so callers must also set MaximumTimeSpecified to get the value into the
		/// output.
		/// </summary>
		private bool maximumTimeFieldSpecified;
		
		[global::System.Xml.Serialization.XmlElementAttribute(Order=0)]
		public System.DateTime MinimumTime
		{
			get
			{
				return this.minimumTimeField;
			}
			set
			{
				this.minimumTimeField = value;
			}
		}
		
		[global::System.Xml.Serialization.XmlElementAttribute(Order=1)]
		public System.DateTime MaximumTime
		{
			get
			{
				return this.maximumTimeField;
			}
			set
			{
				this.maximumTimeField = value;
			}
		}
		
		[global::System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool MaximumTimeSpecified
		{
			get
			{
				return this.maximumTimeFieldSpecified;
			}
			set
			{
				this.maximumTimeFieldSpecified = value;
			}
		}



        protected override string XmlTypeName
        {
            get { return "UnacceptableInitialTerminationTimeFaultType"; }

        }

        protected override string XmlTypeNamespace
        {
            get { return "http://docs.oasis-open.org/wsn/b-2"; }

        }

        protected override void WriteXmlContent(global::SharpOnvifCommon.Xml.IXmlWriter writer)
        {
            // Base content comes first, so the derived elements follow the inherited ones in the
            // output sequence.
            base.WriteXmlContent(writer);
            // MinimumTime is written unconditionally, so an instance that never set it emits the
            // DateTime default value.
            writer.WriteElementString("http://docs.oasis-open.org/wsn/b-2", "MinimumTime", writer.ToXml(this.minimumTimeField));
            if (this.maximumTimeFieldSpecified)
                writer.WriteElementString("http://docs.oasis-open.org/wsn/b-2", "MaximumTime", writer.ToXml(this.maximumTimeField));
        }

        protected override bool ReadXmlElement(global::SharpOnvifCommon.Xml.IXmlReader reader)
        {
            switch (reader.LocalName)
            {
                case "MinimumTime":
                    if (reader.NamespaceUri != "http://docs.oasis-open.org/wsn/b-2") break;
                    this.minimumTimeField = reader.ToDateTime(reader.ReadElementText());
                    return true;
                case "MaximumTime":
                    if (reader.NamespaceUri != "http://docs.oasis-open.org/wsn/b-2") break;
                    this.maximumTimeField = reader.ToDateTime(reader.ReadElementText());
                    maximumTimeFieldSpecified = true;
                    return true;
                default:
                    break;
            }
            // Anything not matched above, including MinimumTime or MaximumTime in another
            // namespace, goes to the base reader, and its answer is returned unchanged.
            if (base.ReadXmlElement(reader)) return true;
            return false;
        }
    }
}
