/*
 * Defines the ONVIF User contract and its UserExtension, mapping user account data to and from XML
 * by hand. User writes its captured attributes through WriteXmlAttributes and its four child
 * elements, in fixed order, through WriteXmlContent. It converts the UserLevel enum with EnumXml
 * in both directions. When reading, User keeps every attribute it is given in AnyAttr, and
 * UserExtension keeps every child other than a schema-namespace Roles in Any. Roles travels as a
 * single element whose text is a joined list, and it is split back into an array on read. Each
 * class caches a static XmlMember table describing these fields.
 */
namespace SharpOnvifCommon.Onvif
{
    using System;
    using System.Collections.Generic;
    using System.Xml;
    using System.Xml.Serialization;

    using SharpOnvifCommon.Xml;


    [XmlType(Namespace="http://www.onvif.org/ver10/schema")]
    public class User : XmlContract
    {
        private string usernameField;

        private string passwordField;

        /// <summary>
        /// Enum value, written as text through EnumXml.ToXml and read back through
        /// EnumXml.ParseUserLevel.
        /// </summary>
        private UserLevel userLevelField;

        /// <summary>
        /// Nested contract, read by ReadElementObject into a fresh UserExtension.
        /// </summary>
        private UserExtension extensionField;

        /// <summary>
        /// Collects the attributes of the User element itself, whatever their name or namespace.
        /// </summary>
        private XmlAttribute[] anyAttrField;

        private static XmlMember[] s_xmlMembers;

        [XmlElement(Order=0)]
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

        [XmlElement(Order=1)]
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

        [XmlElement(Order=2)]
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

        [XmlElement(Order=3)]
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

        [XmlAnyAttribute()]
        public XmlAttribute[] AnyAttr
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

        protected override string XmlTypeName => "User";

        protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

        protected override void WriteXmlAttributes(IXmlWriter writer)
        {
            // Writes back every captured attribute; this class names none of them itself.
            writer.WriteAnyAttributes(this.anyAttrField);
        }

        protected override void WriteXmlContent(IXmlWriter writer)
        {
            // Elements are written in the declared Order 0 to 3 sequence: Username, Password,
            // UserLevel, Extension.
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "Username", this.usernameField);
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "Password", this.passwordField);
            // The enum is converted to its EnumXml text form before it is written.
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "UserLevel", EnumXml.ToXml(this.userLevelField));
            // Writes Extension together with its schema type name, UserExtension.
            writer.WriteElement("http://www.onvif.org/ver10/schema", "Extension", this.extensionField, "http://www.onvif.org/ver10/schema", "UserExtension");
        }

        protected override bool ReadXmlAttribute(IXmlReader reader)
        {
            // Accepts and appends every attribute, so this method never returns false.
            reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
            return true;
        }

        protected override bool ReadXmlElement(IXmlReader reader)
        {
            // Switches on the local name first and checks the namespace second; a known name in
            // another namespace breaks out and ends at return false.
            switch (((string)(reader.LocalName))) {
                case "Username":
                    if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema")) {
                        // A repeated Username overwrites the earlier one, so the last element
                        // wins; the same holds for Password and UserLevel.
                        this.usernameField = reader.ReadElementText();
                        return true;
                    }
                    break;
                case "Password":
                    if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema")) {
                        this.passwordField = reader.ReadElementText();
                        return true;
                    }
                    break;
                case "UserLevel":
                    if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema")) {
                        // Parses the element text back into the enum through EnumXml.
                        this.userLevelField = EnumXml.ParseUserLevel(reader.ReadElementText());
                        return true;
                    }
                    break;
                case "Extension":
                    if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema")) {
                        // The factory gives ReadElementObject a fresh UserExtension to fill; with
                        // two Extension elements, the second replaces the first.
                        this.extensionField = reader.ReadElementObject(() => new UserExtension());
                        return true;
                    }
                    break;
            }
            // Unrecognized child elements return false and are not stored, unlike attributes.
            return false;
        }

        protected override void EndXmlRead(IXmlReader reader)
        {
            // Only the attribute array is trimmed, since the other fields hold single values.
            reader.Trim(ref this.anyAttrField);
        }

        public static IReadOnlyList<XmlMember> GetXmlMembers()
        {
            // Built lazily on the first call and then reused by XmlMembers on every User instance.
            return (s_xmlMembers ??= BuildXmlMembers());
        }

        public override IReadOnlyList<XmlMember> XmlMembers => (GetXmlMembers());

        public override XmlContract CreateXmlInstance()
        {
            return new User();
        }

        private static XmlMember[] BuildXmlMembers()
        {
            // Lists five members, with element orders 0 to 3 and AnyAttr as an AnyAttribute array
            // with an empty name. Both factory slots for UserLevel return UserLevel.Administrator,
            // and its value list comes from EnumXml.ValuesOfUserLevel.
            XmlMember[] localMembers = new XmlMember[] {
                    new XmlMember("Username", XmlMemberKind.Element, typeof(string), typeof(string), XmlValueKind.Primitive, false, "Username", "http://www.onvif.org/ver10/schema", 0, false, (XmlContract o) => ((User)o).Username, (XmlContract o, object v) => ((User)o).Username = (string)v, null, null, null, null, null, null, null, null),
                    new XmlMember("Password", XmlMemberKind.Element, typeof(string), typeof(string), XmlValueKind.Primitive, false, "Password", "http://www.onvif.org/ver10/schema", 1, true, (XmlContract o) => ((User)o).Password, (XmlContract o, object v) => ((User)o).Password = (string)v, null, null, null, null, null, null, null, null),
                    new XmlMember("UserLevel", XmlMemberKind.Element, typeof(UserLevel), typeof(UserLevel), XmlValueKind.Enum, false, "UserLevel", "http://www.onvif.org/ver10/schema", 2, false, (XmlContract o) => ((User)o).UserLevel, (XmlContract o, object v) => ((User)o).UserLevel = (UserLevel)(object)v, null, null, () => UserLevel.Administrator, () => UserLevel.Administrator, null, () => EnumXml.ValuesOfUserLevel(), null, null),
                    new XmlMember("Extension", XmlMemberKind.Element, typeof(UserExtension), typeof(UserExtension), XmlValueKind.Contract, false, "Extension", "http://www.onvif.org/ver10/schema", 3, true, (XmlContract o) => ((User)o).Extension, (XmlContract o, object v) => ((User)o).Extension = (UserExtension)v, null, null, () => new UserExtension(), () => new UserExtension(), null, null, null, null),
                    new XmlMember("AnyAttr", XmlMemberKind.AnyAttribute, typeof(XmlAttribute[]), typeof(XmlAttribute), XmlValueKind.XmlAttribute, true, "", null, 0, true, (XmlContract o) => ((User)o).AnyAttr, (XmlContract o, object v) => ((User)o).AnyAttr = (XmlAttribute[])v, null, null, () => new XmlAttribute[0], null, (int n) => new XmlAttribute[n], null, null, null)};
            // Returned as is, with no base table merged in.
            return localMembers;
        }
    }
    
    [XmlType(Namespace="http://www.onvif.org/ver10/schema")]
    public class UserExtension : XmlContract
    {
        /// <summary>
        /// Roles as an array, carried in XML as one Roles element holding a joined list rather than
        /// one element per role.
        /// </summary>
        private string[] rolesField;

        /// <summary>
        /// Keeps any child element other than a schema-namespace Roles as a raw XmlElement node, in
        /// arrival order.
        /// </summary>
        private XmlElement[] anyField;

        private static XmlMember[] s_xmlMembers;

        [XmlElement(Order=0)]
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

        [XmlAnyElement(Order=1)]
        public XmlElement[] Any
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

        protected override string XmlTypeName => "UserExtension";

        protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

        protected override void WriteXmlContent(IXmlWriter writer)
        {
            // JoinList turns the array into one text value, so the roles "a" and "b" are written
            // as a single Roles element whose text holds both.
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "Roles", writer.JoinList(this.rolesField));
            // Captured extra elements are written after Roles, matching Any's Order 1.
            writer.WriteAny(this.anyField);
        }

        protected override bool ReadXmlElement(IXmlReader reader)
        {
            if (((reader.LocalName == "Roles")
                        && (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")))
            {
                // SplitList turns the text back into an array; a later Roles element replaces the
                // earlier roles rather than adding to them.
                this.rolesField = reader.SplitList(reader.ReadElementText());
                return true;
            }
            // Everything else, including a Roles element in another namespace, is captured as a
            // raw element, so this method always returns true.
            reader.Append(ref this.anyField, reader.ReadAnyElement());
            return true;
        }

        protected override void EndXmlRead(IXmlReader reader)
        {
            // Trims only the Any array; rolesField is assigned whole by SplitList.
            reader.Trim(ref this.anyField);
        }

        public static IReadOnlyList<XmlMember> GetXmlMembers()
        {
            return (s_xmlMembers ??= BuildXmlMembers());
        }

        public override IReadOnlyList<XmlMember> XmlMembers => (GetXmlMembers());

        public override XmlContract CreateXmlInstance()
        {
            return new UserExtension();
        }

        private static XmlMember[] BuildXmlMembers()
        {
            // Roles is described with element type string[] and has no array factories, because it
            // is one list-valued element. Any has the AnyElement kind, an empty name, order 1 and
            // array factories.
            XmlMember[] localMembers = new XmlMember[] {
                    new XmlMember("Roles", XmlMemberKind.Element, typeof(string[]), typeof(string[]), XmlValueKind.Primitive, false, "Roles", "http://www.onvif.org/ver10/schema", 0, false, (XmlContract o) => ((UserExtension)o).Roles, (XmlContract o, object v) => ((UserExtension)o).Roles = (string[])v, null, null, null, null, null, null, null, null),
                    new XmlMember("Any", XmlMemberKind.AnyElement, typeof(XmlElement[]), typeof(XmlElement), XmlValueKind.XmlElement, true, "", null, 1, false, (XmlContract o) => ((UserExtension)o).Any, (XmlContract o, object v) => ((UserExtension)o).Any = (XmlElement[])v, null, null, () => new XmlElement[0], null, (int n) => new XmlElement[n], null, null, null) };
            // Returned as is, with no base table merged in.
            return localMembers;
        }
    }
}
