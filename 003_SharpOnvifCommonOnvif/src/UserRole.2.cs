/*
 * Maps an ONVIF user role to XML: a name, a list of function names and any extra attributes.
 * Functions is carried as one element whose text is the joined list, and SplitList turns it back
 * into an array on read. Attributes are gathered one by one and trimmed in EndXmlRead.
 */
namespace SharpOnvifCommon.Onvif
{
	[global::System.Xml.Serialization.XmlType(Namespace="http://www.onvif.org/ver10/schema")]
    public class UserRole : global::SharpOnvifCommon.Xml.XmlContract
    {
		
		private string nameField;
		
		/// <summary>
		/// Held as an array but written as a single Functions element, not as one element per entry
		/// the way UpgradeType writes its list.
		/// </summary>
		private string[] functionsField;
		
		private global::System.Xml.XmlAttribute[] anyAttrField;
		
		[global::System.Xml.Serialization.XmlElementAttribute(Order=0)]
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
		
		[global::System.Xml.Serialization.XmlElementAttribute(Order=1)]
		public string[] Functions
		{
			get
			{
				return this.functionsField;
			}
			set
			{
				this.functionsField = value;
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
            get { return "UserRole"; }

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
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "Name", this.nameField);
            // Name and Functions are written on every call, as Order 0 and then 1; JoinList turns
            // the array into the element's text.
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "Functions", writer.JoinList(functionsField));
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
                case "Name":
                    if (reader.NamespaceUri != "http://www.onvif.org/ver10/schema") break;
                    this.nameField = reader.ReadElementText();
                    return true;
                case "Functions":
                    if (reader.NamespaceUri != "http://www.onvif.org/ver10/schema") break;
                    // A later Functions element replaces the whole array from an earlier one.
                    this.functionsField = reader.SplitList(reader.ReadElementText());
                    return true;
                default:
                    break;
            }
            // Any other element, or a Name or Functions in a foreign namespace, is reported as not
            // consumed, and this type has no Any array to keep it.
            return false;
        }

        protected override void EndXmlRead(global::SharpOnvifCommon.Xml.IXmlReader reader)
        {
            reader.Trim(ref anyAttrField);
        }
    }
}
