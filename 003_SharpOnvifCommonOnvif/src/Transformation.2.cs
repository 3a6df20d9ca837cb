/*
 * Maps a transformation in the ONVIF schema namespace to and from XML: a Translate vector, a Scale
 * vector, an optional extension and any extra attributes. Writing emits the attributes through
 * WriteXmlAttributes, then the three child elements in the order of their Order values. Reading
 * passes attributes to ReadXmlAttribute and elements to ReadXmlElement. EndXmlRead is called last
 * and trims the collected attribute array.
 */
namespace SharpOnvifCommon.Onvif
{
	[global::System.Xml.Serialization.XmlType(Namespace="http://www.onvif.org/ver10/schema")]
    public class Transformation : global::SharpOnvifCommon.Xml.XmlContract
    {

		private Vector translateField;
		
		private Vector scaleField;
		
		private TransformationExtension extensionField;
		
		/// <summary>
		/// Holds each attribute met while reading, added one at a time by Append and trimmed in
		/// EndXmlRead; WriteXmlAttributes writes it back as held.
		/// </summary>
		private global::System.Xml.XmlAttribute[] anyAttrField;
		
		[global::System.Xml.Serialization.XmlElementAttribute(Order=0)]
		public Vector Translate
		{
			get
			{
				return this.translateField;
			}
			set
			{
				this.translateField = value;
			}
		}
		
		[global::System.Xml.Serialization.XmlElementAttribute(Order=1)]
		public Vector Scale
		{
			get
			{
				return this.scaleField;
			}
			set
			{
				this.scaleField = value;
			}
		}
		
		[global::System.Xml.Serialization.XmlElementAttribute(Order=2)]
		public TransformationExtension Extension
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
		
		[global::System.Xml.Serialization.XmlAnyAttributeAttribute()]
		public global::System.Xml.XmlAttribute[] AnyAttr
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



        protected override string XmlTypeName
        {
            get { return "Transformation"; }

        }

        protected override string XmlTypeNamespace
        {
            get { return "http://www.onvif.org/ver10/schema"; }

        }

        protected override void WriteXmlAttributes(global::SharpOnvifCommon.Xml.IXmlWriter writer)
        {
            writer.WriteAnyAttributes(anyAttrField);
        }

        protected override void WriteXmlContent(global::SharpOnvifCommon.Xml.IXmlWriter writer)
        {
            // Elements go out as Translate, Scale, Extension to match the Order values 0, 1 and 2
            // on the properties; reordering these calls changes the element sequence in the
            // output.
            writer.WriteElement("http://www.onvif.org/ver10/schema", "Translate", this.translateField, "http://www.onvif.org/ver10/schema", "Vector");
            writer.WriteElement("http://www.onvif.org/ver10/schema", "Scale", this.scaleField, "http://www.onvif.org/ver10/schema", "Vector");
            writer.WriteElement("http://www.onvif.org/ver10/schema", "Extension", this.extensionField, "http://www.onvif.org/ver10/schema", "TransformationExtension");
        }

        protected override bool ReadXmlAttribute(global::SharpOnvifCommon.Xml.IXmlReader reader)
        {
            // Every attribute is taken, so this method returns true on every call and never
            // reports an attribute as unhandled.
            reader.Append(ref anyAttrField, reader.ReadAnyAttribute());
            return true;
        }

        protected override bool ReadXmlElement(global::SharpOnvifCommon.Xml.IXmlReader reader)
        {
            // Elements are matched first by local name and then by namespace; a Translate in any
            // other namespace breaks out of the switch, reaches the false return and is not
            // stored.
            switch (reader.LocalName)
            {
                case "Translate":
                    if (reader.NamespaceUri != "http://www.onvif.org/ver10/schema") break;
                    this.translateField = reader.ReadElementObject(delegate { return new global::SharpOnvifCommon.Onvif.Vector(); });
                    return true;
                case "Scale":
                    if (reader.NamespaceUri != "http://www.onvif.org/ver10/schema") break;
                    this.scaleField = reader.ReadElementObject(delegate { return new global::SharpOnvifCommon.Onvif.Vector(); });
                    return true;
                case "Extension":
                    if (reader.NamespaceUri != "http://www.onvif.org/ver10/schema") break;
                    this.extensionField = reader.ReadElementObject(delegate { return new global::SharpOnvifCommon.Onvif.TransformationExtension(); });
                    return true;
                default:
                    break;
            }
            // Unknown elements are reported as not consumed, and this type has no Any array to
            // keep a copy of them.
            return false;
        }

        protected override void EndXmlRead(global::SharpOnvifCommon.Xml.IXmlReader reader)
        {
            reader.Trim(ref anyAttrField);
        }
    }
}
