/*
 * Maps one Description entry of a base fault: its text content becomes Value, and the xml:lang
 * attribute in the reserved XML namespace becomes lang. Writing emits the lang attribute and then
 * the text. Reading takes lang from the matching attribute and the text through ReadXmlText. A
 * lazily built XmlMember table describes the same two members.
 */
namespace SharpOnvifCommon.Onvif
{
    using System;
    using System.Xml;
    using System.Xml.Schema;
    using System.Xml.Serialization;
    using System.Threading;
    using SharpOnvifCommon.Xml;
    using System.Collections.Generic;

    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1506")]
    public class BaseFaultTypeDescription : XmlContract {
        
        private string valueField;
        
        /// <summary>
        /// Only an attribute named lang in the XML namespace reaches this field.
        /// </summary>
        private string langField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlTextAttribute()]
        public string Value {
            get {
                return this.valueField;
            }
            set {
                this.valueField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute(Form=System.Xml.Schema.XmlSchemaForm.Qualified, Namespace="http://www.w3.org/XML/1998/namespace")]
        public string lang {
            get {
                return this.langField;
            }
            set {
                this.langField = value;
            }
        }

        protected override void WriteXmlAttributes(IXmlWriter writer)
        {
            // The attribute is qualified by the reserved XML namespace, matching the
            // Form=Qualified declaration on lang.
            writer.WriteAttributeString("http://www.w3.org/XML/1998/namespace", "lang", this.langField);
        }

        protected override void WriteXmlContent(IXmlWriter writer)
        {
            writer.WriteText(this.valueField);
        }

        protected override bool ReadXmlAttribute(IXmlReader reader)
        {
            switch (reader.LocalName) {
                case "lang":
                    if ((reader.NamespaceUri == "http://www.w3.org/XML/1998/namespace")) {
                        this.langField = reader.AttributeValue;
                        return true;
                    }
                    break;
                }
            // Any other attribute, including a lang in another namespace, is reported unhandled
            // with false, since this class keeps no extra attributes.
            return false;
        }

        protected override void ReadXmlText(IXmlReader reader, string text)
        {
            // The text replaces any earlier value rather than adding to it.
            this.valueField = text;
        }

        static XmlMember[] s_xmlMembers;

        public static IReadOnlyList<XmlMember> GetXmlMembers()
            => LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);

        public override IReadOnlyList<XmlMember> XmlMembers => GetXmlMembers();

        public override XmlContract CreateXmlInstance() => new BaseFaultTypeDescription();

        /// <summary>
        /// Value is a Text member with no XML name, while lang is an Attribute member named in the
        /// XML namespace.
        /// </summary>
        static XmlMember[] BuildXmlMembers() => new XmlMember[] {
                new XmlMember("Value", XmlMemberKind.Text, typeof(string), typeof(string), XmlValueKind.Primitive, false, "", null, 0, false, o => ((BaseFaultTypeDescription)o).Value, (o, v) => ((BaseFaultTypeDescription)o).Value = (string)v, null, null, null, null, null),
                new XmlMember("lang", XmlMemberKind.Attribute, typeof(string), typeof(string), XmlValueKind.Primitive, false, "lang", "http://www.w3.org/XML/1998/namespace", 0, true, o => ((BaseFaultTypeDescription)o).lang, (o, v) => ((BaseFaultTypeDescription)o).lang = (string)v, null, null, null, null, null)
        };
    }
}
