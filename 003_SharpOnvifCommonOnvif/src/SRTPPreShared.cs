/*
 * Models SRTP pre-shared settings. These are a string SRTPPSK element, an integer ROCExtMapID
 * element and a SecureStreamingProtocolAlgorithm attribute, plus arrays that catch any other
 * elements and attributes. Writing puts the named attribute before the extra attributes, then
 * SRTPPSK, ROCExtMapID and the extra elements, following Order 0 to 2. Reading matches names and
 * namespaces exactly and sends everything else to the catch-all arrays, which EndXmlRead passes to
 * reader.Trim.
 */
using System;
using SharpOnvifCommon.Xml;
using System.Collections.Generic;
using System.Threading;
using System.Xml;

namespace SharpOnvifCommon.Onvif
{
	[System.SerializableAttribute()]
	[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
	public class SRTPPreShared : XmlContract 
	{
		
		private string sRTPPSKField;
		
		/// <summary>
		/// This is a value type, so it stays 0 when no ROCExtMapID element is read. An explicit 0
		/// and a missing element therefore look the same, and the writer always emits the element.
		/// </summary>
		private int rOCExtMapIDField;
		
		private System.Xml.XmlElement[] anyField;
		
		private string secureStreamingProtocolAlgorithmField;
		
		private System.Xml.XmlAttribute[] anyAttrField;
		private static XmlMember[] s_xmlMembers;
		
		[System.Xml.Serialization.XmlElementAttribute(Order=0)]
		public string SRTPPSK {
			get {
				return this.sRTPPSKField;
			}
			set {
				this.sRTPPSKField = value;
			}
		}
		
		[System.Xml.Serialization.XmlElementAttribute(Order=1)]
		public int ROCExtMapID {
			get {
				return this.rOCExtMapIDField;
			}
			set {
				this.rOCExtMapIDField = value;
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
		
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public string SecureStreamingProtocolAlgorithm {
			get {
				return this.secureStreamingProtocolAlgorithmField;
			}
			set {
				this.secureStreamingProtocolAlgorithmField = value;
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

		protected override string XmlTypeName { get { return "SRTPPreShared"; } }
		protected override string XmlTypeNamespace { get { return "http://www.onvif.org/ver10/schema"; } }
		
		protected override void WriteXmlAttributes(IXmlWriter writer)
		{
			// Written with a null namespace. ReadXmlAttribute takes it back only when the
			// attribute's namespace is empty.
			writer.WriteAttributeString(null, "SecureStreamingProtocolAlgorithm", this.secureStreamingProtocolAlgorithmField);
			writer.WriteAnyAttributes(this.anyAttrField);
		}
		
		protected override void WriteXmlContent(IXmlWriter writer)
		{
			writer.WriteElementString("http://www.onvif.org/ver10/schema", "SRTPPSK", this.sRTPPSKField);
			// The int is turned into text with writer.ToXml and read back with reader.ToInt32, so
			// the two conversions must stay compatible.
			writer.WriteElementString("http://www.onvif.org/ver10/schema", "ROCExtMapID", writer.ToXml(this.rOCExtMapIDField));
			writer.WriteAny(this.anyField);
		}
		
		protected override bool ReadXmlAttribute(IXmlReader reader)
		{
			// Only the unqualified attribute with this name fills the field. An attribute with the
			// same local name in any namespace joins all other attributes in anyAttrField.
			if (((reader.LocalName == "SecureStreamingProtocolAlgorithm") 
						&& string.IsNullOrEmpty(reader.NamespaceUri))) {
				this.secureStreamingProtocolAlgorithmField = reader.AttributeValue;
				return true;
			}
			reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
			return true;
		}
		
		protected override bool ReadXmlElement(IXmlReader reader)
		{
			// Unlike RuleEngineConfiguration, this method keeps elements it does not match.
			// SRTPPSK or ROCExtMapID in another namespace, and any unknown name, fall through to
			// anyField. Example: SRTPPSK and ROCExtMapID in the schema namespace plus one Foo
			// element set both fields and leave Foo in anyField.
			switch (reader.LocalName) {
				case "SRTPPSK":
					if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema")) {
						this.sRTPPSKField = reader.ReadElementText();
						return true;
					}
					break;
				case "ROCExtMapID":
					if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema")) {
						this.rOCExtMapIDField = reader.ToInt32(reader.ReadElementText());
						return true;
					}
					break;
			}
			reader.Append(ref this.anyField, reader.ReadAnyElement());
			return true;
		}
		
		protected override void EndXmlRead(IXmlReader reader)
		{
			reader.Trim(ref this.anyField);
			reader.Trim(ref this.anyAttrField);
		}
		
		public static IReadOnlyList<XmlMember> GetXmlMembers()
		{
			return s_xmlMembers ??= Interlocked.CompareExchange(ref s_xmlMembers, BuildXmlMembers(), null) ?? s_xmlMembers;
		}

		public override IReadOnlyList<XmlMember> XmlMembers => GetXmlMembers();

		public override XmlContract CreateXmlInstance() => new SRTPPreShared();

		private static XmlMember[] BuildXmlMembers()
		{
			// Elements carry Order 0 to 2 and the schema namespace, while attributes carry 0 and a
			// null namespace. ROCExtMapID supplies boxed 0 factories because an int cannot be
			// null.
			return new[] {
				new XmlMember("SRTPPSK", XmlMemberKind.Element, typeof(string), typeof(string), XmlValueKind.Primitive, false, "SRTPPSK", "http://www.onvif.org/ver10/schema", 0, false,
					static o => ((SRTPPreShared)o).SRTPPSK,
					static (o, v) => ((SRTPPreShared)o).SRTPPSK = (string)v,
					null, null, null, null, null, null, null, null),
				new XmlMember("ROCExtMapID", XmlMemberKind.Element, typeof(int), typeof(int), XmlValueKind.Primitive, false, "ROCExtMapID", "http://www.onvif.org/ver10/schema", 1, false,
					static o => (object)((SRTPPreShared)o).ROCExtMapID,
					static (o, v) => ((SRTPPreShared)o).ROCExtMapID = (int)v,
					null, null,
					() => (object)0,
					() => (object)0,
					null, null, null, null),
				new XmlMember("Any", XmlMemberKind.AnyElement, typeof(System.Xml.XmlElement[]), typeof(System.Xml.XmlElement), XmlValueKind.XmlElement, true, "", null, 2, false,
					static o => ((SRTPPreShared)o).Any,
					static (o, v) => ((SRTPPreShared)o).Any = (System.Xml.XmlElement[])v,
					null, null,
					() => new System.Xml.XmlElement[0],
					null,
					static n => new System.Xml.XmlElement[n],
					null, null, null),
				new XmlMember("SecureStreamingProtocolAlgorithm", XmlMemberKind.Attribute, typeof(string), typeof(string), XmlValueKind.Primitive, false, "SecureStreamingProtocolAlgorithm", null, 0, true,
					static o => ((SRTPPreShared)o).SecureStreamingProtocolAlgorithm,
					static (o, v) => ((SRTPPreShared)o).SecureStreamingProtocolAlgorithm = (string)v,
					null, null, null, null, null, null, null, null),
				new XmlMember("AnyAttr", XmlMemberKind.AnyAttribute, typeof(System.Xml.XmlAttribute[]), typeof(System.Xml.XmlAttribute), XmlValueKind.XmlAttribute, true, "", null, 0, true,
					static o => ((SRTPPreShared)o).AnyAttr,
					static (o, v) => ((SRTPPreShared)o).AnyAttr = (System.Xml.XmlAttribute[])v,
					null, null,
					() => new System.Xml.XmlAttribute[0],
					null,
					static n => new System.Xml.XmlAttribute[n],
					null, null, null),
			};
		}
	}
}
