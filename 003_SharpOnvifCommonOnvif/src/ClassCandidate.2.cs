/*
 * Represents one class guess with its likelihood in the ver10 schema namespace, along with its XML
 * mapping. Type is converted through EnumXml in both directions, and Likelihood through the
 * writer's and reader's float converters. Any other child element is appended to Any, which
 * EndXmlRead then trims.
 */
using SharpOnvifCommon.Xml;
using System;
using System.Xml.Serialization;

namespace SharpOnvifCommon.Onvif
{
	[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
	public class ClassCandidate : XmlContract
	{
		private ClassType typeField;
		private float likelihoodField;
		private System.Xml.XmlElement[] anyField;

		[System.Xml.Serialization.XmlElementAttribute(Order=0)]
		public ClassType Type {
			get {
				return this.typeField;
			}
			set {
				this.typeField = value;
			}
		}
		
		[System.Xml.Serialization.XmlElementAttribute(Order=1)]
		public float Likelihood {
			get {
				return this.likelihoodField;
			}
			set {
				this.likelihoodField = value;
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
		
		protected override string XmlTypeName {
			get {
				return "ClassCandidate";
			}
		}
		
		protected override string XmlTypeNamespace {
			get {
				return "http://www.onvif.org/ver10/schema";
			}
		}
		
		protected override void WriteXmlContent(IXmlWriter writer) {
			// Both elements are always written because neither has a presence flag; a fresh
			// instance emits the default value of ClassType and a Likelihood of 0.
			writer.WriteElementString("http://www.onvif.org/ver10/schema", "Type", EnumXml.ToXml(this.typeField));
			writer.WriteElementString("http://www.onvif.org/ver10/schema", "Likelihood", writer.ToXml(this.likelihoodField));
			writer.WriteAny(this.anyField);
		}
		
		protected override bool ReadXmlElement(IXmlReader reader) {
			switch (reader.LocalName) {
				case "Type":
					if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema")) {
						// Parsing goes through EnumXml.ParseClassType, so the handling of an
						// unrecognized name is decided there, not here.
						this.typeField = EnumXml.ParseClassType(reader.ReadElementText());
						return true;
					}
					break;
				case "Likelihood":
					if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema")) {
						this.likelihoodField = reader.ToSingle(reader.ReadElementText());
						return true;
					}
					break;
			}
			reader.Append(ref this.anyField, reader.ReadAnyElement());
			return true;
		}
		
		protected override void EndXmlRead(IXmlReader reader) {
			reader.Trim(ref this.anyField);
		}
	}
}
