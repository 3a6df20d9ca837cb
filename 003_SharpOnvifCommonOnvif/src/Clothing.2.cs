/*
 * Describes clothing items in the ONVIF ver20 human-body analytics namespace rather than the ver10
 * schema used by the certificate and class types. Five single-valued children, Scarf, Gloves,
 * Tops, Bottoms and Shoes, are written in that order following Order 0 to 4, then the raw Any
 * elements. ReadXmlElement matches each child by local name and this namespace, creates it through
 * ReadElementObject with its factory lambda, and sends everything else to Any. Every attribute
 * goes to AnyAttr, and EndXmlRead trims the two arrays that Append grew.
 */
using SharpOnvifCommon.Xml;
using System;
using System.Xml.Serialization;

namespace SharpOnvifCommon.Onvif
{
	[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver20/analytics/humanbody")]
	public class Clothing : XmlContract
	{
		private Scarf scarfField;
		private Gloves glovesField;
		private Tops topsField;
		private Bottoms bottomsField;
		private Shoes shoesField;
		private System.Xml.XmlElement[] anyField;
		private System.Xml.XmlAttribute[] anyAttrField;

		[System.Xml.Serialization.XmlElementAttribute(Order=0)]
		public Scarf Scarf {
			get {
				return this.scarfField;
			}
			set {
				this.scarfField = value;
			}
		}
		
		[System.Xml.Serialization.XmlElementAttribute(Order=1)]
		public Gloves Gloves {
			get {
				return this.glovesField;
			}
			set {
				this.glovesField = value;
			}
		}
		
		[System.Xml.Serialization.XmlElementAttribute(Order=2)]
		public Tops Tops {
			get {
				return this.topsField;
			}
			set {
				this.topsField = value;
			}
		}
		
		[System.Xml.Serialization.XmlElementAttribute(Order=3)]
		public Bottoms Bottoms {
			get {
				return this.bottomsField;
			}
			set {
				this.bottomsField = value;
			}
		}
		
		[System.Xml.Serialization.XmlElementAttribute(Order=4)]
		public Shoes Shoes {
			get {
				return this.shoesField;
			}
			set {
				this.shoesField = value;
			}
		}
		
		[System.Xml.Serialization.XmlAnyElementAttribute(Order=5)]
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
				return "Clothing";
			}
		}
		
		protected override string XmlTypeNamespace {
			get {
				return "http://www.onvif.org/ver20/analytics/humanbody";
			}
		}
		
		protected override void WriteXmlAttributes(IXmlWriter writer) {
			writer.WriteAnyAttributes(this.anyAttrField);
		}
		
		protected override void WriteXmlContent(IXmlWriter writer) {
			// Each child uses the humanbody namespace for both the element and its schema type
			// name. Changing a namespace string here without matching the one ReadXmlElement
			// checks would make reading place that element in Any instead of its field.
			writer.WriteElement("http://www.onvif.org/ver20/analytics/humanbody", "Scarf", this.scarfField, "http://www.onvif.org/ver20/analytics/humanbody", "Scarf");
			writer.WriteElement("http://www.onvif.org/ver20/analytics/humanbody", "Gloves", this.glovesField, "http://www.onvif.org/ver20/analytics/humanbody", "Gloves");
			writer.WriteElement("http://www.onvif.org/ver20/analytics/humanbody", "Tops", this.topsField, "http://www.onvif.org/ver20/analytics/humanbody", "Tops");
			writer.WriteElement("http://www.onvif.org/ver20/analytics/humanbody", "Bottoms", this.bottomsField, "http://www.onvif.org/ver20/analytics/humanbody", "Bottoms");
			writer.WriteElement("http://www.onvif.org/ver20/analytics/humanbody", "Shoes", this.shoesField, "http://www.onvif.org/ver20/analytics/humanbody", "Shoes");
			writer.WriteAny(this.anyField);
		}
		
		protected override bool ReadXmlAttribute(IXmlReader reader) {
			// Attributes are not matched by name; each one is appended to anyAttrField and
			// reported as handled.
			reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
			return true;
		}
		
		protected override bool ReadXmlElement(IXmlReader reader) {
			switch (reader.LocalName) {
				case "Scarf":
					// Only the humanbody namespace is accepted; a Scarf from a different namespace
					// breaks out of the switch and is stored in anyField.
					if ((reader.NamespaceUri == "http://www.onvif.org/ver20/analytics/humanbody")) {
						// A repeated Scarf replaces the earlier one, and the same applies to the
						// other four items.
						this.scarfField = reader.ReadElementObject(() => new Scarf());
						return true;
					}
					break;
				case "Gloves":
					if ((reader.NamespaceUri == "http://www.onvif.org/ver20/analytics/humanbody")) {
						this.glovesField = reader.ReadElementObject(() => new Gloves());
						return true;
					}
					break;
				case "Tops":
					if ((reader.NamespaceUri == "http://www.onvif.org/ver20/analytics/humanbody")) {
						this.topsField = reader.ReadElementObject(() => new Tops());
						return true;
					}
					break;
				case "Bottoms":
					if ((reader.NamespaceUri == "http://www.onvif.org/ver20/analytics/humanbody")) {
						this.bottomsField = reader.ReadElementObject(() => new Bottoms());
						return true;
					}
					break;
				case "Shoes":
					if ((reader.NamespaceUri == "http://www.onvif.org/ver20/analytics/humanbody")) {
						this.shoesField = reader.ReadElementObject(() => new Shoes());
						return true;
					}
					break;
			}
			reader.Append(ref this.anyField, reader.ReadAnyElement());
			return true;
		}
		
		protected override void EndXmlRead(IXmlReader reader) {
			// Trim runs only on the arrays filled through Append; the five item fields are
			// assigned directly.
			reader.Trim(ref this.anyField);
			reader.Trim(ref this.anyAttrField);
		}
	}
}
