/*
 * Carries a certificate ID together with certificate and private key payloads, both BinaryData
 * objects, in the ver10 schema namespace. WriteXmlContent emits CertificateID, Certificate,
 * PrivateKey and then the raw Any elements, in the order their Order values 0 to 3 set.
 * ReadXmlElement matches the three named children by local name and namespace and appends
 * everything else to Any. EndXmlRead runs Trim on both arrays that Append built during reading.
 */
using SharpOnvifCommon.Xml;
using System;
using System.Xml.Serialization;

namespace SharpOnvifCommon.Onvif
{
	[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
	public class CertificateWithPrivateKey : XmlContract
	{
		private string certificateIDField;
		private BinaryData certificateField;
		private BinaryData privateKeyField;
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
		public BinaryData Certificate {
			get {
				return this.certificateField;
			}
			set {
				this.certificateField = value;
			}
		}
		
		[System.Xml.Serialization.XmlElementAttribute(Order=2)]
		public BinaryData PrivateKey {
			get {
				return this.privateKeyField;
			}
			set {
				this.privateKeyField = value;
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
		
		protected override string XmlTypeName {
			get {
				return "CertificateWithPrivateKey";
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
			// Both payloads are nested objects written with their schema type name BinaryData, not
			// as element text.
			writer.WriteElement("http://www.onvif.org/ver10/schema", "Certificate", this.certificateField, "http://www.onvif.org/ver10/schema", "BinaryData");
			writer.WriteElement("http://www.onvif.org/ver10/schema", "PrivateKey", this.privateKeyField, "http://www.onvif.org/ver10/schema", "BinaryData");
			writer.WriteAny(this.anyField);
		}
		
		protected override bool ReadXmlAttribute(IXmlReader reader) {
			// Attributes are never matched by name; each one is appended to anyAttrField.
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
				case "Certificate":
					if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema")) {
						// A second Certificate or PrivateKey element replaces the first rather
						// than being kept alongside it.
						this.certificateField = reader.ReadElementObject(() => new BinaryData());
						return true;
					}
					// A named child in another namespace falls through to the Any array below
					// instead of being rejected.
					break;
				case "PrivateKey":
					if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema")) {
						this.privateKeyField = reader.ReadElementObject(() => new BinaryData());
						return true;
					}
					break;
			}
			// Returning true after this catch-all means this type never reports an element as
			// unhandled.
			reader.Append(ref this.anyField, reader.ReadAnyElement());
			return true;
		}
		
		protected override void EndXmlRead(IXmlReader reader) {
			reader.Trim(ref this.anyField);
			reader.Trim(ref this.anyAttrField);
		}
	}
}
