/*
 * Maps an umbrella description from the ONVIF human-body analytics namespace to XML: a color
 * descriptor, an optional open flag, and any further elements and attributes. Reading sends the
 * two named elements to their fields and everything else into Any, so unknown content is kept and
 * written back after Color and Open. EndXmlRead trims both catch-all arrays once reading ends.
 */
namespace SharpOnvifCommon.Onvif
{
	[global::System.Xml.Serialization.XmlType(Namespace="http://www.onvif.org/ver20/analytics/humanbody")]
    public class Umbrella : global::SharpOnvifCommon.Xml.XmlContract
    {
		
		private ColorDescriptor colorField;
		
		private bool openField;
		
		/// <summary>
		/// Marks Open as present. Open is written only when this flag is true, and reading an Open
		/// element sets it, so a missing element stays missing on a round trip; assigning Open
		/// alone does not set this flag.
		/// </summary>
		private bool openFieldSpecified;
		
		private global::System.Xml.XmlElement[] anyField;
		
		private global::System.Xml.XmlAttribute[] anyAttrField;
		
		[global::System.Xml.Serialization.XmlElementAttribute(Order=0)]
		public ColorDescriptor Color
		{
			get
			{
				return this.colorField;
			}
			set
			{
				this.colorField = value;
			}
		}
		
		[global::System.Xml.Serialization.XmlElementAttribute(Order=1)]
		public bool Open
		{
			get
			{
				return this.openField;
			}
			set
			{
				this.openField = value;
			}
		}
		
		[global::System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool OpenSpecified
		{
			get
			{
				return this.openFieldSpecified;
			}
			set
			{
				this.openFieldSpecified = value;
			}
		}
		
		[global::System.Xml.Serialization.XmlAnyElementAttribute(Order=2)]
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
            get { return "Umbrella"; }

        }

        protected override string XmlTypeNamespace
        {
            get { return "http://www.onvif.org/ver20/analytics/humanbody"; }

        }

        protected override void WriteXmlAttributes(global::SharpOnvifCommon.Xml.IXmlWriter writer)
        {
            writer.WriteAnyAttributes(anyAttrField);
        }

        protected override void WriteXmlContent(global::SharpOnvifCommon.Xml.IXmlWriter writer)
        {
            // The Color element sits in the human-body namespace while its type, ColorDescriptor,
            // is named in the ONVIF schema namespace.
            writer.WriteElement("http://www.onvif.org/ver20/analytics/humanbody", "Color", this.colorField, "http://www.onvif.org/ver10/schema", "ColorDescriptor");
            if (this.openFieldSpecified)
                writer.WriteElementString("http://www.onvif.org/ver20/analytics/humanbody", "Open", writer.ToXml(this.openField));
            writer.WriteAny(this.anyField);
        }

        protected override bool ReadXmlAttribute(global::SharpOnvifCommon.Xml.IXmlReader reader)
        {
            reader.Append(ref anyAttrField, reader.ReadAnyAttribute());
            return true;
        }

        protected override bool ReadXmlElement(global::SharpOnvifCommon.Xml.IXmlReader reader)
        {
            switch (reader.LocalName)
            {
                case "Color":
                    if (reader.NamespaceUri != "http://www.onvif.org/ver20/analytics/humanbody") break;
                    this.colorField = reader.ReadElementObject(delegate { return new global::SharpOnvifCommon.Onvif.ColorDescriptor(); });
                    return true;
                case "Open":
                    if (reader.NamespaceUri != "http://www.onvif.org/ver20/analytics/humanbody") break;
                    // The flag is set only after the value has been parsed, so if ToBoolean
                    // throws, OpenSpecified stays false.
                    this.openField = reader.ToBoolean(reader.ReadElementText());
                    openFieldSpecified = true;
                    return true;
                default:
                    break;
            }
            // This is reached for any unmatched name and also for Color or Open in another
            // namespace, because their break falls through to here; for example, a
            // foreign-namespace Open lands in Any and OpenSpecified stays false.
            reader.Append(ref anyField, reader.ReadAnyElement());
            return true;
        }

        protected override void EndXmlRead(global::SharpOnvifCommon.Xml.IXmlReader reader)
        {
            reader.Trim(ref anyField);
            reader.Trim(ref anyAttrField);
        }
    }
}
