/*
 * Serialises a base type from the OASIS topics namespace that carries an optional documentation
 * child plus any number of open attributes. ReadXmlAttribute captures the attributes in full and
 * WriteXmlAttributes writes them back out. The single documentation element is read and written as
 * a Documentation object, and EndXmlRead trims the attribute array after reading.
 */
namespace SharpOnvifCommon.Onvif
{
    using SharpOnvifCommon.Xml;
    using System;
    using System.Xml.Serialization;

    /// <summary>
    /// XmlInclude registers these three types with XmlSerializer so they are recognised where this
    /// type is expected.
    /// </summary>
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(TopicNamespaceType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(TopicSetType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(TopicType))]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://docs.oasis-open.org/wsn/t-1")]
    public class ExtensibleDocumented : Xml.XmlContract {

        private Documentation documentationField;

        private System.Xml.XmlAttribute[] anyAttrField;

        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public Documentation documentation {
            get {
                return this.documentationField;
            }
            set {
                this.documentationField = value;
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

        protected override string XmlTypeName {
            get {
                return "ExtensibleDocumented";
            }
        }

        protected override string XmlTypeNamespace {
            get {
                return "http://docs.oasis-open.org/wsn/t-1";
            }
        }

        protected override void WriteXmlAttributes(IXmlWriter writer) {
            writer.WriteAnyAttributes(this.anyAttrField);
        }

        protected override void WriteXmlContent(IXmlWriter writer) {
            writer.WriteElement(@"http://docs.oasis-open.org/wsn/t-1", @"documentation", this.documentationField, @"http://docs.oasis-open.org/wsn/t-1", @"Documentation");
        }

        /// <summary>
        /// Accepts every attribute without checking its name or namespace, so each attribute read
        /// ends up in AnyAttr and the method always returns true.
        /// </summary>
        protected override bool ReadXmlAttribute(IXmlReader reader) {
            reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
            return true;
        }

        protected override bool ReadXmlElement(IXmlReader reader) {
            switch (reader.LocalName) {
                // The local name is lowercase "documentation"; any other name, or this name in
                // another namespace, returns false.
                case "documentation":
                    if ((reader.NamespaceUri != "http://docs.oasis-open.org/wsn/t-1")) {
                        return false;
                    }
                    this.documentationField = reader.ReadElementObject(() => new Documentation());
                    return true;
                default:
                    return false;
            }
        }

        protected override void EndXmlRead(IXmlReader reader) {
            reader.Trim(ref this.anyAttrField);
        }
    }
}
