/*
 * Models a usage value as element text plus a Critical attribute. WriteXmlAttributes and
 * ReadXmlAttribute handle the attribute, while WriteXmlContent and ReadXmlText handle the text.
 */
using SharpOnvifCommon.Xml;
using System;
using System.Xml.Serialization;

namespace SharpOnvifCommon.Onvif
{
	[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
	public class CertificateUsage : XmlContract
	{
		private string valueField;
		private bool criticalField;

		[System.Xml.Serialization.XmlTextAttribute()]
		public string Value {
			get {
				return this.valueField;
			}
			set {
				this.valueField = value;
			}
		}
		
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public bool Critical {
			get {
				return this.criticalField;
			}
			set {
				this.criticalField = value;
			}
		}
		
		protected override string XmlTypeName {
			get {
				return "CertificateUsage";
			}
		}
		
		protected override string XmlTypeNamespace {
			get {
				return "http://www.onvif.org/ver10/schema";
			}
		}
		
		protected override void WriteXmlAttributes(IXmlWriter writer) {
			// Critical is always written, with no namespace, even when it is false.
			writer.WriteAttributeString(null, "Critical", writer.ToXml(this.criticalField));
		}
		
		protected override void WriteXmlContent(IXmlWriter writer) {
			writer.WriteText(this.valueField);
		}
		
		protected override bool ReadXmlAttribute(IXmlReader reader) {
			// Only a Critical attribute with no namespace is taken. Any other attribute makes the
			// method return false, since this type keeps no AnyAttr array.
			if (((reader.LocalName == "Critical") 
						&& String.IsNullOrEmpty(reader.NamespaceUri))) {
				this.criticalField = reader.ToBoolean(reader.AttributeValue);
				return true;
			}
			return false;
		}
		
		protected override void ReadXmlText(IXmlReader reader, string text) {
			// Each call replaces valueField, so if the text arrives more than once, only the last
			// piece is kept.
			this.valueField = text;
		}
	}
}
