/*
 * Maps VideoOutputConfiguration, a ConfigurationEntity subclass that holds an output token plus
 * open content. Writing emits the base content, then OutputToken, then any captured extra
 * elements. Reading tries OutputToken, then the base, and stores everything left over in Any, so
 * ReadXmlElement never returns false.
 */
namespace SharpOnvifCommon.Onvif
{
    using System;
    using System.Xml;
    using System.Xml.Serialization;
    using SharpOnvifCommon.Xml;

    [XmlType(Namespace="http://www.onvif.org/ver10/schema")]
    public class VideoOutputConfiguration : ConfigurationEntity
    {

        private string outputTokenField;

        /// <summary>
        /// Child elements that neither this class nor its base recognises, kept in the order they
        /// were read and written back after OutputToken.
        /// </summary>
        private XmlElement[] anyField;

        private XmlAttribute[] anyAttrField;

        [XmlElement(Order=0)]
        public string OutputToken {
            get {
                return this.outputTokenField;
            }
            set {
                this.outputTokenField = value;
            }
        }

        [XmlAnyElement(Order=1)]
        public XmlElement[] Any {
            get {
                return this.anyField;
            }
            set {
                this.anyField = value;
            }
        }

        [XmlAnyAttribute()]
        public XmlAttribute[] AnyAttr {
            get {
                return this.anyAttrField;
            }
            set {
                this.anyAttrField = value;
            }
        }

        protected override string XmlTypeName => "VideoOutputConfiguration";

        protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

        protected override void WriteXmlAttributes(IXmlWriter writer) {
            base.WriteXmlAttributes(writer);
            writer.WriteAnyAttributes(this.anyAttrField);
        }

        protected override void WriteXmlContent(IXmlWriter writer) {
            base.WriteXmlContent(writer);
            // No presence check guards OutputToken; the field is passed to WriteElementString as
            // it stands.
            writer.WriteElementString(@"http://www.onvif.org/ver10/schema", @"OutputToken", this.outputTokenField);
            writer.WriteAny(this.anyField);
        }

        protected override bool ReadXmlAttribute(IXmlReader reader)
        {
            if (base.ReadXmlAttribute(reader))
                return true;
            reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
            return true;
        }

        protected override bool ReadXmlElement(IXmlReader reader)
        {
            // An OutputToken in a foreign namespace is not taken here. It falls through to the
            // base and, if the base declines it, ends up in Any.
            switch (reader.LocalName) {
                case "OutputToken":
                    if ((reader.NamespaceUri == @"http://www.onvif.org/ver10/schema")) {
                        this.outputTokenField = reader.ReadElementText();
                        return true;
                    }
                    break;
                default:
                    break;
            }
            if (base.ReadXmlElement(reader))
                return true;
            // Catch-all step: any element still unclaimed is appended to Any and reported as
            // handled.
            reader.Append(ref this.anyField, reader.ReadAnyElement());
            return true;
        }

        protected override void EndXmlRead(IXmlReader reader)
        {
            base.EndXmlRead(reader);
            // Both catch-all arrays are passed to Trim by ref after the base finishes.
            reader.Trim(ref this.anyField);
            reader.Trim(ref this.anyAttrField);
        }
    }
}
