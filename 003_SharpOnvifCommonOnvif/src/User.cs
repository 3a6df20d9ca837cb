/*
 * Maps an ONVIF user account to XML: username, password, user level, an optional extension and any
 * extra attributes. Writing emits the attributes, then the four elements in their declared order,
 * converting UserLevel through EnumXml. Reading fills each field from its element, collects every
 * attribute, and trims the attribute array in EndXmlRead.
 */
namespace SharpOnvifCommon.Onvif
{
	[global::System.Xml.Serialization.XmlType(Namespace="http://www.onvif.org/ver10/schema")]
    public class User : global::SharpOnvifCommon.Xml.XmlContract
    {
		
		private string usernameField;
		
		private string passwordField;
		
		/// <summary>
		/// An enum value with no Specified flag, so it is written on every call; reading replaces
		/// it with whatever ParseUserLevel returns for the element text.
		/// </summary>
		private UserLevel userLevelField;
		
		private UserExtension extensionField;
		
		/// <summary>
		/// Every attribute found while reading, in the order Append received it; WriteXmlAttributes
		/// writes it back as held.
		/// </summary>
		private global::System.Xml.XmlAttribute[] anyAttrField;
		
		[global::System.Xml.Serialization.XmlElementAttribute(Order=0)]
		public string Username
		{
			get
			{
				return this.usernameField;
			}
			set
			{
				this.usernameField = value;
			}
		}
		
		[global::System.Xml.Serialization.XmlElementAttribute(Order=1)]
		public string Password
		{
			get
			{
				return this.passwordField;
			}
			set
			{
				this.passwordField = value;
			}
		}
		
		[global::System.Xml.Serialization.XmlElementAttribute(Order=2)]
		public UserLevel UserLevel
		{
			get
			{
				return this.userLevelField;
			}
			set
			{
				this.userLevelField = value;
			}
		}
		
		[global::System.Xml.Serialization.XmlElementAttribute(Order=3)]
		public UserExtension Extension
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
            get { return "User"; }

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
            // Username, Password and UserLevel are written on every call as Order 0 to 2, and
            // Extension follows as Order 3. Password goes out as the same string the object holds.
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "Username", this.usernameField);
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "Password", this.passwordField);
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "UserLevel", global::SharpOnvifCommon.Onvif.EnumXml.ToXml(this.userLevelField));
            writer.WriteElement("http://www.onvif.org/ver10/schema", "Extension", this.extensionField, "http://www.onvif.org/ver10/schema", "UserExtension");
        }

        protected override bool ReadXmlAttribute(global::SharpOnvifCommon.Xml.IXmlReader reader)
        {
            // All attributes are taken, so this method returns true on every call.
            reader.Append(ref anyAttrField, reader.ReadAnyAttribute());
            return true;
        }

        protected override bool ReadXmlElement(global::SharpOnvifCommon.Xml.IXmlReader reader)
        {
            switch (reader.LocalName)
            {
                case "Username":
                    if (reader.NamespaceUri != "http://www.onvif.org/ver10/schema") break;
                    // A repeated Username element overwrites the earlier value, so the last one
                    // read wins; the same holds for Password, UserLevel and Extension.
                    this.usernameField = reader.ReadElementText();
                    return true;
                case "Password":
                    if (reader.NamespaceUri != "http://www.onvif.org/ver10/schema") break;
                    this.passwordField = reader.ReadElementText();
                    return true;
                case "UserLevel":
                    if (reader.NamespaceUri != "http://www.onvif.org/ver10/schema") break;
                    this.userLevelField = global::SharpOnvifCommon.Onvif.EnumXml.ParseUserLevel(reader.ReadElementText());
                    return true;
                case "Extension":
                    if (reader.NamespaceUri != "http://www.onvif.org/ver10/schema") break;
                    this.extensionField = reader.ReadElementObject(delegate { return new global::SharpOnvifCommon.Onvif.UserExtension(); });
                    return true;
                default:
                    break;
            }
            // Unlike UserExtension, this type has no Any array, so an unmatched element, or a
            // known name in another namespace, is reported as not consumed and is not stored on
            // this object.
            return false;
        }

        protected override void EndXmlRead(global::SharpOnvifCommon.Xml.IXmlReader reader)
        {
            reader.Trim(ref anyAttrField);
        }
    }
}
