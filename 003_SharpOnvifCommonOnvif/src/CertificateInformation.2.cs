/*
 * Holds the descriptive fields of one certificate in the ONVIF ver10 schema namespace and converts
 * them to and from XML through XmlContract overrides. WriteXmlAttributes emits the collected extra
 * attributes. WriteXmlContent writes the eleven child elements in the same sequence as their Order
 * values 0 to 10. ReadXmlElement maps each incoming child back to its field by local name and
 * namespace. KeyLength is the only int-typed optional element, so a paired flag decides whether it
 * is written, and reading it sets that flag. EndXmlRead calls Trim on the attribute array that
 * ReadXmlAttribute grew through Append.
 */
using SharpOnvifCommon.Xml;
using System;
using System.Xml.Serialization;

namespace SharpOnvifCommon.Onvif
{
	[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
	public class CertificateInformation : XmlContract
	{
		private string certificateIDField;
		private string issuerDNField;
		private string subjectDNField;
		private CertificateUsage keyUsageField;
		private CertificateUsage extendedKeyUsageField;
		private int keyLengthField;
		/// <summary>
		/// Presence flag for keyLengthField. Because an int cannot be null, this flag is what tells
		/// an absent KeyLength apart from a real 0.
		/// </summary>
		private bool keyLengthFieldSpecified;
		private string versionField;
		private string serialNumField;
		private string signatureAlgorithmField;
		private DateTimeRange validityField;
		private CertificateInformationExtension extensionField;
		private System.Xml.XmlAttribute[] anyAttrField;

		/// <summary>
		/// DataType token marks the ID as an XML Schema token for the attribute-driven serializer;
		/// WriteXmlContent and ReadXmlElement below handle it as a plain string.
		/// </summary>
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
		public string IssuerDN {
			get {
				return this.issuerDNField;
			}
			set {
				this.issuerDNField = value;
			}
		}
		
		[System.Xml.Serialization.XmlElementAttribute(Order=2)]
		public string SubjectDN {
			get {
				return this.subjectDNField;
			}
			set {
				this.subjectDNField = value;
			}
		}
		
		[System.Xml.Serialization.XmlElementAttribute(Order=3)]
		public CertificateUsage KeyUsage {
			get {
				return this.keyUsageField;
			}
			set {
				this.keyUsageField = value;
			}
		}
		
		[System.Xml.Serialization.XmlElementAttribute(Order=4)]
		public CertificateUsage ExtendedKeyUsage {
			get {
				return this.extendedKeyUsageField;
			}
			set {
				this.extendedKeyUsageField = value;
			}
		}
		
		/// <summary>
		/// Setting KeyLength alone does not put it in the output, because WriteXmlContent checks
		/// KeyLengthSpecified first; callers must also set that flag to true.
		/// </summary>
		[System.Xml.Serialization.XmlElementAttribute(Order=5)]
		public int KeyLength {
			get {
				return this.keyLengthField;
			}
			set {
				this.keyLengthField = value;
			}
		}
		
		/// <summary>
		/// XmlIgnore keeps the flag itself from becoming an element. WriteXmlContent reads it, and
		/// ReadXmlElement sets it when a KeyLength element arrives.
		/// </summary>
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool KeyLengthSpecified {
			get {
				return this.keyLengthFieldSpecified;
			}
			set {
				this.keyLengthFieldSpecified = value;
			}
		}
		
		[System.Xml.Serialization.XmlElementAttribute(Order=6)]
		public string Version {
			get {
				return this.versionField;
			}
			set {
				this.versionField = value;
			}
		}
		
		[System.Xml.Serialization.XmlElementAttribute(Order=7)]
		public string SerialNum {
			get {
				return this.serialNumField;
			}
			set {
				this.serialNumField = value;
			}
		}
		
		[System.Xml.Serialization.XmlElementAttribute(Order=8)]
		public string SignatureAlgorithm {
			get {
				return this.signatureAlgorithmField;
			}
			set {
				this.signatureAlgorithmField = value;
			}
		}
		
		[System.Xml.Serialization.XmlElementAttribute(Order=9)]
		public DateTimeRange Validity {
			get {
				return this.validityField;
			}
			set {
				this.validityField = value;
			}
		}
		
		[System.Xml.Serialization.XmlElementAttribute(Order=10)]
		public CertificateInformationExtension Extension {
			get {
				return this.extensionField;
			}
			set {
				this.extensionField = value;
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
		
		/// <summary>
		/// Name and namespace this type reports to its XmlContract base; they repeat the namespace
		/// given in the XmlType attribute above the class.
		/// </summary>
		protected override string XmlTypeName {
			get {
				return "CertificateInformation";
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
			// Elements are written in the same sequence as the Order values on the properties, so
			// a new element belongs at the position its Order gives to keep the schema sequence.
			writer.WriteElementString("http://www.onvif.org/ver10/schema", "CertificateID", this.certificateIDField);
			writer.WriteElementString("http://www.onvif.org/ver10/schema", "IssuerDN", this.issuerDNField);
			writer.WriteElementString("http://www.onvif.org/ver10/schema", "SubjectDN", this.subjectDNField);
			// Usage objects go through WriteElement with the schema type name CertificateUsage, so
			// the nested object is written rather than a text value.
			writer.WriteElement("http://www.onvif.org/ver10/schema", "KeyUsage", this.keyUsageField, "http://www.onvif.org/ver10/schema", "CertificateUsage");
			writer.WriteElement("http://www.onvif.org/ver10/schema", "ExtendedKeyUsage", this.extendedKeyUsageField, "http://www.onvif.org/ver10/schema", "CertificateUsage");
			// Example: KeyLength 2048 with the flag false produces no KeyLength element; with the
			// flag true it is written as the text that writer.ToXml gives for 2048.
			if (this.keyLengthFieldSpecified) {
				writer.WriteElementString("http://www.onvif.org/ver10/schema", "KeyLength", writer.ToXml(this.keyLengthField));
			}
			writer.WriteElementString("http://www.onvif.org/ver10/schema", "Version", this.versionField);
			writer.WriteElementString("http://www.onvif.org/ver10/schema", "SerialNum", this.serialNumField);
			writer.WriteElementString("http://www.onvif.org/ver10/schema", "SignatureAlgorithm", this.signatureAlgorithmField);
			writer.WriteElement("http://www.onvif.org/ver10/schema", "Validity", this.validityField, "http://www.onvif.org/ver10/schema", "DateTimeRange");
			writer.WriteElement("http://www.onvif.org/ver10/schema", "Extension", this.extensionField, "http://www.onvif.org/ver10/schema", "CertificateInformationExtension");
		}
		
		protected override bool ReadXmlAttribute(IXmlReader reader) {
			// Every attribute, whatever its name or namespace, is appended to anyAttrField and
			// reported as handled.
			reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
			return true;
		}
		
		protected override bool ReadXmlElement(IXmlReader reader) {
			// Each case accepts the element only in the ver10 schema namespace. A matching local
			// name in another namespace breaks out of the switch and, like any unknown element,
			// makes the method return false, since this type has no Any array to hold it.
			switch (reader.LocalName) {
				case "CertificateID":
					if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema")) {
						this.certificateIDField = reader.ReadElementText();
						return true;
					}
					break;
				case "IssuerDN":
					if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema")) {
						this.issuerDNField = reader.ReadElementText();
						return true;
					}
					break;
				case "SubjectDN":
					if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema")) {
						this.subjectDNField = reader.ReadElementText();
						return true;
					}
					break;
				case "KeyUsage":
					if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema")) {
						// A repeated KeyUsage element replaces the earlier object instead of
						// accumulating, and the same holds for every case in this switch.
						this.keyUsageField = reader.ReadElementObject(() => new CertificateUsage());
						return true;
					}
					break;
				case "ExtendedKeyUsage":
					if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema")) {
						this.extendedKeyUsageField = reader.ReadElementObject(() => new CertificateUsage());
						return true;
					}
					break;
				case "KeyLength":
					if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema")) {
						// The text is converted by reader.ToInt32 and the flag is set in the same
						// step, so a KeyLength read from XML is written back on the next
						// serialization.
						this.keyLengthField = reader.ToInt32(reader.ReadElementText());
						this.keyLengthFieldSpecified = true;
						return true;
					}
					break;
				case "Version":
					if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema")) {
						this.versionField = reader.ReadElementText();
						return true;
					}
					break;
				case "SerialNum":
					if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema")) {
						this.serialNumField = reader.ReadElementText();
						return true;
					}
					break;
				case "SignatureAlgorithm":
					if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema")) {
						this.signatureAlgorithmField = reader.ReadElementText();
						return true;
					}
					break;
				case "Validity":
					if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema")) {
						this.validityField = reader.ReadElementObject(() => new DateTimeRange());
						return true;
					}
					break;
				case "Extension":
					if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema")) {
						this.extensionField = reader.ReadElementObject(() => new CertificateInformationExtension());
						return true;
					}
					break;
			}
			return false;
		}
		
		protected override void EndXmlRead(IXmlReader reader) {
			// Runs Trim on the array built by Append during ReadXmlAttribute; the element fields
			// need no such step because none of them is appended to.
			reader.Trim(ref this.anyAttrField);
		}
	}
}
