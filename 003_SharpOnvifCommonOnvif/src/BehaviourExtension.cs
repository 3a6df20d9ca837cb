/*
 * Maps an ONVIF schema extension element and keeps all of its children as raw XmlElement nodes, so
 * unknown content can be read and written back without change. Reading collects every child into
 * anyField, EndXmlRead trims it, and writing emits it again.
 */
#pragma warning disable CS0168
using SharpOnvifCommon.Xml;

namespace SharpOnvifCommon.Onvif
{
    /// <summary>
    ///  データ型: BehaviourExtension のクラスが定義されています
    /// </summary>
    [global::System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.onvif.org/ver10/schema")]
    public class BehaviourExtension : XmlContract
    {
        
        private global::System.Xml.XmlElement[] anyField;
        
        [global::System.Xml.Serialization.XmlAnyElementAttribute(Order=0)]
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

        protected override string XmlTypeName => "BehaviourExtension";
        protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

        protected override void WriteXmlContent(IXmlWriter writer)
        {
            writer.WriteAny(anyField);
        }

        protected override bool ReadXmlElement(IXmlReader reader)
        {
            // Every child element is accepted whatever its name or namespace, so this always
            // returns true, unlike types here that return false for names they do not know.
            reader.Append(ref anyField, reader.ReadAnyElement());
            return true;
        }

        protected override void EndXmlRead(IXmlReader reader)
        {
            reader.Trim(ref anyField);
        }
    }
}
