/*
 * Extension block for ClassDescriptor that holds repeatable OtherTypes entries plus raw extra
 * elements. ReadXmlElement takes OtherTypes only in the ver10 schema namespace and sends every
 * other child to Any; EndXmlRead trims both arrays.
 */
using SharpOnvifCommon.Xml;
using System;
using System.Xml.Serialization;

namespace SharpOnvifCommon.Onvif
{
	[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
	public class ClassDescriptorExtension : XmlContract
	{
		private System.Xml.XmlElement[] anyField;
		private OtherType[] otherTypesField;

		[System.Xml.Serialization.XmlAnyElementAttribute(Order=0)]
		public System.Xml.XmlElement[] Any {
			get {
				return this.anyField;
			}
			set {
				this.anyField = value;
			}
		}
		
		[System.Xml.Serialization.XmlElementAttribute("OtherTypes", Order=1)]
		public OtherType[] OtherTypes {
			get {
				return this.otherTypesField;
			}
			set {
				this.otherTypesField = value;
			}
		}
		
		protected override string XmlTypeName {
			get {
				return "ClassDescriptorExtension";
			}
		}
		
		protected override string XmlTypeNamespace {
			get {
				return "http://www.onvif.org/ver10/schema";
			}
		}
		
		protected override void WriteXmlContent(IXmlWriter writer) {
			// Any is written before OtherTypes, following their Order values 0 and 1, so elements
			// read in mixed order come back out with all raw elements first.
			writer.WriteAny(this.anyField);
			if ((this.otherTypesField != null)) {
				int c = 0;
				for (; (c < this.otherTypesField.Length); c = (c + 1)) {
					writer.WriteElement("http://www.onvif.org/ver10/schema", "OtherTypes", this.otherTypesField[c], "http://www.onvif.org/ver10/schema", "OtherType");
				}
			}
		}
		
		protected override bool ReadXmlElement(IXmlReader reader) {
			if ((((reader.LocalName == "OtherTypes") 
						&& (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")))) {
				// Each OtherTypes element is appended, so three of them give an array of three in
				// reading order.
				reader.Append(ref this.otherTypesField, reader.ReadElementObject(() => new OtherType()));
				return true;
			}
			reader.Append(ref this.anyField, reader.ReadAnyElement());
			return true;
		}
		
		protected override void EndXmlRead(IXmlReader reader) {
			reader.Trim(ref this.anyField);
			reader.Trim(ref this.otherTypesField);
		}
	}
}
