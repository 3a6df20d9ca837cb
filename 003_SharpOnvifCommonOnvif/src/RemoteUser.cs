/*
 * Maps the ONVIF RemoteUser type (a username, a password and a derived-password flag) to and from
 * XML as schema elements followed by open-ended extension content. Reading never rejects input. A
 * Username, Password or UseDerivedPassword element in the schema namespace fills its field, and
 * every other element or attribute is appended to Any or AnyAttr. EndXmlRead then passes those
 * arrays to the reader's Trim. The boolean goes through writer.ToXml and reader.ToBoolean, while
 * both strings are written and read as plain element text. A static member table, built once and
 * shared, describes all five members for metadata-driven callers.
 */
namespace SharpOnvifCommon.Onvif
{
    using System;
    using System.CodeDom.Compiler;
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using System.Threading;
    using System.Xml;
    using System.Xml.Serialization;


    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.onvif.org/ver10/schema")]
    public class RemoteUser : SharpOnvifCommon.Xml.XmlContract
    {

        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string Username {
            get {
                return this.usernameField;
            }
            set {
                this.usernameField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string Password {
            get {
                return this.passwordField;
            }
            set {
                this.passwordField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public bool UseDerivedPassword {
            get {
                return this.useDerivedPasswordField;
            }
            set {
                this.useDerivedPasswordField = value;
            }
        }

        [System.Xml.Serialization.XmlAnyElementAttribute(Order=3)]
        public System.Xml.XmlElement[] Any {
            get {
                return this.anyField;
            }
            set {
                this.anyField = value;
            }
        }

        [System.Xml.Serialization.XmlAnyAttributeAttribute()]
        public System.Xml.XmlAttribute[] AnyAttr {
            get {
                return this.anyAttrField;
            }
            set {
                this.anyAttrField = value;
            }
        }
        private string usernameField;
        private string passwordField;
        /// <summary>
        /// Defaults to false, which is also the default the member table supplies for
        /// UseDerivedPassword.
        /// </summary>
        private bool useDerivedPasswordField;
        private System.Xml.XmlElement[] anyField;
        private System.Xml.XmlAttribute[] anyAttrField;

        protected override string XmlTypeName { get { return "RemoteUser"; } }
        protected override string XmlTypeNamespace { get { return "http://www.onvif.org/ver10/schema"; } }
        protected override void WriteXmlAttributes(Xml.IXmlWriter writer)
        {
            // There is no base attribute step here, so only the captured extension attributes are
            // emitted.
            writer.WriteAnyAttributes(anyAttrField);
        }
        protected override void WriteXmlContent(Xml.IXmlWriter writer)
        {
            // The write order is Username, Password, UseDerivedPassword, then Any, following Order
            // 0 to 3 on the properties.
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "Username", usernameField);
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "Password", passwordField);
            // The boolean is turned into its XML text by the writer's ToXml, and reading reverses
            // it with reader.ToBoolean.
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "UseDerivedPassword", writer.ToXml(useDerivedPasswordField));
            writer.WriteAny(anyField);
        }
        protected override bool ReadXmlAttribute(Xml.IXmlReader reader)
        {
            // No attribute is recognized by name, so each attribute read is appended to
            // anyAttrField and reported as handled.
            reader.Append(ref anyAttrField, reader.ReadAnyAttribute());
            return true;
        }
        protected override bool ReadXmlElement(Xml.IXmlReader reader)
        {
            switch (reader.LocalName)
            {
                // For example, an element named Username in a different namespace fails this guard
                // and ends up in anyField, leaving usernameField unchanged.
                case "Username" when reader.NamespaceUri == "http://www.onvif.org/ver10/schema": usernameField = reader.ReadElementText(); return true;
                case "Password" when reader.NamespaceUri == "http://www.onvif.org/ver10/schema": passwordField = reader.ReadElementText(); return true;
                case "UseDerivedPassword" when reader.NamespaceUri == "http://www.onvif.org/ver10/schema": useDerivedPasswordField = reader.ToBoolean(reader.ReadElementText()); return true;
                // This branch always appends and returns true, so the method never returns false,
                // unlike RelayOutputSettings and Rename.
                default:
                    reader.Append(ref anyField, reader.ReadAnyElement());
                    return true;
            }
        }
        protected override void EndXmlRead(Xml.IXmlReader reader)
        {
            // Runs after all elements and attributes are read, so Trim sees the final arrays built
            // by Append; passing them by ref lets it replace them.
            reader.Trim(ref anyField);
            reader.Trim(ref anyAttrField);
        }

        private static Xml.XmlMember[]? s_xmlMembers;
        /// <summary>
        /// The cached table is returned once built; LazyInitializer.EnsureInitialized runs
        /// BuildXmlMembers only while the field is null.
        /// </summary>
        public static IReadOnlyList<Xml.XmlMember> GetXmlMembers() => s_xmlMembers ?? LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers)!;
        public override IReadOnlyList<SharpOnvifCommon.Xml.XmlMember> XmlMembers => GetXmlMembers();
        public override SharpOnvifCommon.Xml.XmlContract CreateXmlInstance() => new RemoteUser();
        /// <summary>
        /// The element indexes 0 to 3 match their Order values. AnyAttr is an attribute and uses 0,
        /// as in RelayOutput's table.
        /// </summary>
        private static Xml.XmlMember[] BuildXmlMembers() => new Xml.XmlMember[]
        {
            new SharpOnvifCommon.Xml.XmlMember("Username", SharpOnvifCommon.Xml.XmlMemberKind.Element, typeof(string), typeof(string), SharpOnvifCommon.Xml.XmlValueKind.Primitive,
                false, "Username", "http://www.onvif.org/ver10/schema", 0, false, o => { return ((RemoteUser)o).Username; }, (o, v) => { ((RemoteUser)o).Username = (string)v; }, null, null, null, null, null, null, null, null),
            new SharpOnvifCommon.Xml.XmlMember("Password", SharpOnvifCommon.Xml.XmlMemberKind.Element, typeof(string), typeof(string), SharpOnvifCommon.Xml.XmlValueKind.Primitive,
                false, "Password", "http://www.onvif.org/ver10/schema", 1, true, o => { return ((RemoteUser)o).Password; }, (o, v) => { ((RemoteUser)o).Password = (string)v; }, null, null, null, null, null, null, null, null),
            new SharpOnvifCommon.Xml.XmlMember("UseDerivedPassword", SharpOnvifCommon.Xml.XmlMemberKind.Element, typeof(bool), typeof(bool), SharpOnvifCommon.Xml.XmlValueKind.Primitive,
                false, "UseDerivedPassword", "http://www.onvif.org/ver10/schema", 2, false, o => { return ((RemoteUser)o).UseDerivedPassword; }, (o, v) => { ((RemoteUser)o).UseDerivedPassword = (bool)v; }, null, null, () => false, () => false, null, null, null, null),
            new SharpOnvifCommon.Xml.XmlMember("Any", SharpOnvifCommon.Xml.XmlMemberKind.AnyElement, typeof(System.Xml.XmlElement[]), typeof(System.Xml.XmlElement), SharpOnvifCommon.Xml.XmlValueKind.XmlElement,
                true, "", null, 3, false, o => { return ((RemoteUser)o).Any; }, (o, v) => { ((RemoteUser)o).Any = (System.Xml.XmlElement[])v; }, null, null, () => new System.Xml.XmlElement[] { }, null, n => new System.Xml.XmlElement[n], null, null, null),
            new SharpOnvifCommon.Xml.XmlMember("AnyAttr", SharpOnvifCommon.Xml.XmlMemberKind.AnyAttribute, typeof(System.Xml.XmlAttribute[]), typeof(System.Xml.XmlAttribute), SharpOnvifCommon.Xml.XmlValueKind.XmlAttribute,
                true, "", null, 0, true, o => { return ((RemoteUser)o).AnyAttr; }, (o, v) => { ((RemoteUser)o).AnyAttr = (System.Xml.XmlAttribute[])v; }, null, null, () => new System.Xml.XmlAttribute[] { }, null, n => new System.Xml.XmlAttribute[n], null, null, null),
        };
    }
}
