/*
 * Holds an ONVIF schema extension point that carries only arbitrary child elements. Reading
 * appends each element it is given to Any, and EndXmlRead trims the array once reading ends;
 * writing emits those elements back through WriteAny.
 */
namespace SharpOnvifCommon.Onvif
{
	[global::System.Xml.Serialization.XmlType(Namespace="http://www.onvif.org/ver10/schema")]
    public class TransformationExtension : global::SharpOnvifCommon.Xml.XmlContract
    {
		
		private global::System.Xml.XmlElement[] anyField;
		
		[global::System.Xml.Serialization.XmlAnyElementAttribute(Order=0)]
		public global::System.Xml.XmlElement[] Any
		{
			get
			{
				return this.anyField;
			}
			set
			{
				this.anyField = value;
			}
		}



        protected override string XmlTypeName
        {
            get { return "TransformationExtension"; }

        }

        protected override string XmlTypeNamespace
        {
            get { return "http://www.onvif.org/ver10/schema"; }

        }

        protected override void WriteXmlContent(global::SharpOnvifCommon.Xml.IXmlWriter writer)
        {
            writer.WriteAny(this.anyField);
        }

        protected override bool ReadXmlElement(global::SharpOnvifCommon.Xml.IXmlReader reader)
        {
            // There is no name or namespace check, so every element is taken and this method
            // returns true on every call.
            reader.Append(ref anyField, reader.ReadAnyElement());
            return true;
        }

        protected override void EndXmlRead(global::SharpOnvifCommon.Xml.IXmlReader reader)
        {
            reader.Trim(ref anyField);
        }
    }
}
