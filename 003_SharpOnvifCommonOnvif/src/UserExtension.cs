/*
 * Holds the ONVIF user extension: a list of role names plus arbitrary extra elements. Roles
 * travels as a single element whose text is the list joined by JoinList and split back by
 * SplitList. Every other element is kept in Any and written after Roles.
 */
namespace SharpOnvifCommon.Onvif
{
	[global::System.Xml.Serialization.XmlType(Namespace="http://www.onvif.org/ver10/schema")]
    public class UserExtension : global::SharpOnvifCommon.Xml.XmlContract
    {
		
		private string[] rolesField;
		
		private global::System.Xml.XmlElement[] anyField;
		
		[global::System.Xml.Serialization.XmlElementAttribute(Order=0)]
		public string[] Roles
		{
			get
			{
				return this.rolesField;
			}
			set
			{
				this.rolesField = value;
			}
		}
		
		[global::System.Xml.Serialization.XmlAnyElementAttribute(Order=1)]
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
            get { return "UserExtension"; }

        }

        protected override string XmlTypeNamespace
        {
            get { return "http://www.onvif.org/ver10/schema"; }

        }

        protected override void WriteXmlContent(global::SharpOnvifCommon.Xml.IXmlWriter writer)
        {
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "Roles", writer.JoinList(rolesField));
            writer.WriteAny(this.anyField);
        }

        protected override bool ReadXmlElement(global::SharpOnvifCommon.Xml.IXmlReader reader)
        {
            if (reader.LocalName == "Roles" && reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
            {
                // A second Roles element replaces the first list rather than adding to it, unlike
                // Any, which grows through Append.
                this.rolesField = reader.SplitList(reader.ReadElementText());
                return true;
            }

            // This is also reached for a Roles element in another namespace, which is then kept as
            // a raw element; the method returns true on every call.
            reader.Append(ref anyField, reader.ReadAnyElement());
            return true;
        }

        protected override void EndXmlRead(global::SharpOnvifCommon.Xml.IXmlReader reader)
        {
            reader.Trim(ref anyField);
        }
    }
}
