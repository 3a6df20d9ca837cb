/*
 * Holds a SOAP 1.2 envelope Header with no fixed members. Every attribute goes into AnyAttr and
 * every child element into Any as raw XML, and both are written back unchanged, attributes first.
 * Because nothing is interpreted, header blocks of any kind pass through without this class
 * knowing them.
 */
using System;
using System.Xml;
using System.Xml.Serialization;
using SharpOnvifCommon.Xml;

namespace SharpOnvifCommon.Onvif {
	[System.Xml.Serialization.XmlType(Namespace = "http://www.w3.org/2003/05/soap-envelope")]
	public class Header : SharpOnvifCommon.Xml.XmlContract {
		
		private System.Xml.XmlElement[] anyField;

		private System.Xml.XmlAttribute[] anyAttrField;

		[System.Xml.Serialization.XmlAnyElementAttribute(Order=0)]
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

		protected override string XmlTypeName { get { return "Header"; } }

		protected override string XmlTypeNamespace { get { return "http://www.w3.org/2003/05/soap-envelope"; } }

		protected override void WriteXmlAttributes(SharpOnvifCommon.Xml.IXmlWriter writer) {
			writer.WriteAnyAttributes(this.anyAttrField);
		}

		protected override void WriteXmlContent(SharpOnvifCommon.Xml.IXmlWriter writer) {
			writer.WriteAny(this.anyField);
		}

		/// <summary>
		/// Always returns true: with no declared attributes, each attribute read is appended to
		/// AnyAttr.
		/// </summary>
		protected override bool ReadXmlAttribute(SharpOnvifCommon.Xml.IXmlReader reader) {
			reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
			return true;
		}

		/// <summary>
		/// Always returns true, so every child element, whatever its name or namespace, is appended
		/// to Any.
		/// </summary>
		protected override bool ReadXmlElement(SharpOnvifCommon.Xml.IXmlReader reader) {
			reader.Append(ref this.anyField, reader.ReadAnyElement());
			return true;
		}

		/// <summary>
		/// Trims the two arrays that the two Read methods fill through Append.
		/// </summary>
		protected override void EndXmlRead(SharpOnvifCommon.Xml.IXmlReader reader) {
			reader.Trim(ref this.anyField);
			reader.Trim(ref this.anyAttrField);
		}

		private static SharpOnvifCommon.Xml.XmlMember[] s_xmlMembers;

		public static System.Collections.Generic.IReadOnlyList<SharpOnvifCommon.Xml.XmlMember> GetXmlMembers() {
			return System.Threading.LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);
		}

		public override System.Collections.Generic.IReadOnlyList<SharpOnvifCommon.Xml.XmlMember> XmlMembers { get { return GetXmlMembers(); } }

		public override SharpOnvifCommon.Xml.XmlContract CreateXmlInstance() { return new Header(); }

		/// <summary>
		/// Lists only the two open-content members; both have an empty name and a null namespace,
		/// as neither is tied to one element or attribute name.
		/// </summary>
		private static SharpOnvifCommon.Xml.XmlMember[] BuildXmlMembers() {
			return new SharpOnvifCommon.Xml.XmlMember[] {
				new SharpOnvifCommon.Xml.XmlMember("Any", SharpOnvifCommon.Xml.XmlMemberKind.AnyElement, typeof(System.Xml.XmlElement[]), typeof(System.Xml.XmlElement), SharpOnvifCommon.Xml.XmlValueKind.XmlElement, true, "", null, order: 0, anyAttribute: false, getter: (o) => ((Header)o).Any, setter: (o, v) => ((Header)o).Any = ((System.Xml.XmlElement[])v), arrayGetter: null, arraySetter: null, arrayEmptyFactory: () => new System.Xml.XmlElement[] {}, itemFactory: null, arrayFactory: (n) => new System.Xml.XmlElement[n], itemEnums: null, enumConverter: null, rankEnumParser: null),
				new SharpOnvifCommon.Xml.XmlMember("AnyAttr", SharpOnvifCommon.Xml.XmlMemberKind.AnyAttribute, typeof(System.Xml.XmlAttribute[]), typeof(System.Xml.XmlAttribute), SharpOnvifCommon.Xml.XmlValueKind.XmlAttribute, true, "", null, order: 0, anyAttribute: true, getter: (o) => ((Header)o).AnyAttr, setter: (o, v) => ((Header)o).AnyAttr = ((System.Xml.XmlAttribute[])v), arrayGetter: null, arraySetter: null, arrayEmptyFactory: () => new System.Xml.XmlAttribute[] {}, itemFactory: null, arrayFactory: (n) => new System.Xml.XmlAttribute[n], itemEnums: null, enumConverter: null, rankEnumParser: null),
			};
		}
	}
}
