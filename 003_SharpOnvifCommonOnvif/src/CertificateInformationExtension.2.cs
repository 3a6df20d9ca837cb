/*
 * Extension container for CertificateInformation that keeps every child element as a raw
 * XmlElement. ReadXmlElement appends each one to Any regardless of name or namespace,
 * WriteXmlContent writes them back, and EndXmlRead runs Trim on the array that Append built.
 */
using SharpOnvifCommon.Xml;
using System;
using System.Xml.Serialization;

namespace SharpOnvifCommon.Onvif
{
	[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
	public class CertificateInformationExtension : XmlContract
	{
		private System.Xml.XmlElement[] anyField;

		[System.Xml.Serialization.XmlAnyElementAttribute(Order=0)]
		public System.Xml.XmlElement[] Any {
			get {
				return this.anyField;
			}
			set {
				this.anyField = value;
			}
		}
		
		protected override string XmlTypeName {
			get {
				return "CertificateInformationExtension";
			}
		}
		
		protected override string XmlTypeNamespace {
			get {
				return "http://www.onvif.org/ver10/schema";
			}
		}
		
		protected override void WriteXmlContent(IXmlWriter writer) {
			writer.WriteAny(this.anyField);
		}
		
		protected override bool ReadXmlElement(IXmlReader reader) {
			// Returns true for every element, so no child is ever left unhandled.
			reader.Append(ref this.anyField, reader.ReadAnyElement());
			return true;
		}
		
		protected override void EndXmlRead(IXmlReader reader) {
			reader.Trim(ref this.anyField);
		}
	}
}
