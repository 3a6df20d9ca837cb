/*
 * Lists class candidates and typed likelihoods in the ver10 schema namespace. ClassCandidate and
 * Type are repeatable: ReadXmlElement appends each occurrence to its array through Append.
 * WriteXmlContent loops over each array in index order, writing ClassCandidate entries, then
 * Extension, then Type entries, then Any, which follows Order 0 to 3. EndXmlRead runs Trim on the
 * three arrays that reading grew.
 */
using SharpOnvifCommon.Xml;
using System;
using System.Xml.Serialization;

namespace SharpOnvifCommon.Onvif
{
	[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
	public class ClassDescriptor : XmlContract
	{
		private ClassCandidate[] classCandidateField;
		private ClassDescriptorExtension extensionField;
		private StringLikelihood[] typeField;
		private System.Xml.XmlElement[] anyField;

		[System.Xml.Serialization.XmlElementAttribute("ClassCandidate", Order=0)]
		public ClassCandidate[] ClassCandidate {
			get {
				return this.classCandidateField;
			}
			set {
				this.classCandidateField = value;
			}
		}
		
		[System.Xml.Serialization.XmlElementAttribute(Order=1)]
		public ClassDescriptorExtension Extension {
			get {
				return this.extensionField;
			}
			set {
				this.extensionField = value;
			}
		}
		
		[System.Xml.Serialization.XmlElementAttribute("Type", Order=2)]
		public StringLikelihood[] Type {
			get {
				return this.typeField;
			}
			set {
				this.typeField = value;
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
		
		protected override string XmlTypeName {
			get {
				return "ClassDescriptor";
			}
		}
		
		protected override string XmlTypeNamespace {
			get {
				return "http://www.onvif.org/ver10/schema";
			}
		}
		
		protected override void WriteXmlContent(IXmlWriter writer) {
			// A null array writes no elements; an array of length 2 writes two ClassCandidate
			// elements, index 0 first.
			if ((this.classCandidateField != null)) {
				int c = 0;
				for (; (c < this.classCandidateField.Length); c = (c + 1)) {
					writer.WriteElement("http://www.onvif.org/ver10/schema", "ClassCandidate", this.classCandidateField[c], "http://www.onvif.org/ver10/schema", "ClassCandidate");
				}
			}
			// Extension sits between the two repeated groups, so this write has to stay after the
			// ClassCandidate loop and before the Type loop to keep the schema sequence.
			writer.WriteElement("http://www.onvif.org/ver10/schema", "Extension", this.extensionField, "http://www.onvif.org/ver10/schema", "ClassDescriptorExtension");
			if ((this.typeField != null)) {
				int x = 0;
				for (; (x < this.typeField.Length); x = (x + 1)) {
					writer.WriteElement("http://www.onvif.org/ver10/schema", "Type", this.typeField[x], "http://www.onvif.org/ver10/schema", "StringLikelihood");
				}
			}
			writer.WriteAny(this.anyField);
		}
		
		protected override bool ReadXmlElement(IXmlReader reader) {
			switch (reader.LocalName) {
				case "ClassCandidate":
					if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema")) {
						reader.Append(ref this.classCandidateField, reader.ReadElementObject(() => new ClassCandidate()));
						return true;
					}
					break;
				case "Extension":
					if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema")) {
						// Extension is single-valued: a second occurrence replaces the first,
						// unlike the two appended arrays.
						this.extensionField = reader.ReadElementObject(() => new ClassDescriptorExtension());
						return true;
					}
					break;
				case "Type":
					if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema")) {
						reader.Append(ref this.typeField, reader.ReadElementObject(() => new StringLikelihood()));
						return true;
					}
					break;
			}
			// Anything not matched above, including a known name in another namespace, is kept raw
			// in anyField.
			reader.Append(ref this.anyField, reader.ReadAnyElement());
			return true;
		}
		
		protected override void EndXmlRead(IXmlReader reader) {
			reader.Trim(ref this.classCandidateField);
			reader.Trim(ref this.typeField);
			reader.Trim(ref this.anyField);
		}
	}
}
