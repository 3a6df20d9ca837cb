/*
 * Pairs a certificate ID with a boolean status in the ver10 schema namespace and reads and writes
 * that pair through XmlContract overrides. CertificateID and Status are matched by local name and
 * namespace. Any other child element goes to Any and every attribute goes to AnyAttr, so
 * ReadXmlElement and ReadXmlAttribute never return false. EndXmlRead then runs Trim on both arrays
 * that Append grew.
 */
using SharpOnvifCommon.Xml;
using System;
using System.Xml.Serialization;

namespace SharpOnvifCommon.Onvif
{
	[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
	public class CertificateStatus : XmlContract
	{
		private string certificateIDField;
		private bool statusField;
		private System.Xml.XmlElement[] anyField;
		private System.Xml.XmlAttribute[] anyAttrField;

		[System.Xml.Serialization.XmlElementAttribute(DataType="token", Order=0)]
		public string CertificateID {
			get {
				return this.certificateIDField;
			}
			set {
				this.certificateIDField = value;
			}
		}
		
		[System.Xml.Serialization.XmlElementAttribute(Order=1)]
		public bool Status {
			get {
				return this.statusField;
			}
			set {
				this.statusField = value;
			}
		}
		
		[System.Xml.Serialization.XmlAnyElementAttribute(Order=2)]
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
		
		protected override string XmlTypeName {
			get {
				return "CertificateStatus";
			}
		}
		
		protected override string XmlTypeNamespace {
			get {
				return "http://www.onvif.org/ver10/schema";
			}
		}
		
		protected override void WriteXmlAttributes(IXmlWriter writer) {
			writer.WriteAnyAttributes(this.anyAttrField);
		}
		
		protected override void WriteXmlContent(IXmlWriter writer) {
			writer.WriteElementString("http://www.onvif.org/ver10/schema", "CertificateID", this.certificateIDField);
			// Status has no presence flag, so it is always written; an instance whose Status was
			// never set emits the text writer.ToXml gives for false.
			writer.WriteElementString("http://www.onvif.org/ver10/schema", "Status", writer.ToXml(this.statusField));
			writer.WriteAny(this.anyField);
		}
		
		protected override bool ReadXmlAttribute(IXmlReader reader) {
			reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
			return true;
		}
		
		protected override bool ReadXmlElement(IXmlReader reader) {
			switch (reader.LocalName) {
				case "CertificateID":
					if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema")) {
						this.certificateIDField = reader.ReadElementText();
						return true;
					}
					break;
				// A Status element from another namespace is not rejected: it breaks out of the
				// switch and is kept in anyField.
				case "Status":
					if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema")) {
						this.statusField = reader.ToBoolean(reader.ReadElementText());
						return true;
					}
					break;
			}
			// Unknown elements land here in arrival order and are written after Status by
			// WriteXmlContent, which matches the Order 2 slot of Any.
			reader.Append(ref this.anyField, reader.ReadAnyElement());
			return true;
		}
		
		protected override void EndXmlRead(IXmlReader reader) {
			reader.Trim(ref this.anyField);
			reader.Trim(ref this.anyAttrField);
		}
	}
}
