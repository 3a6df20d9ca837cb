/*
 * Extends H264Options with a BitrateRange element and with open content: any child element or
 * attribute that neither this class nor the base claims is kept as a raw XmlElement or
 * XmlAttribute. Each read, write and finish step calls the base first or falls back to it. As a
 * result, base members come before BitrateRange, which comes before the captured extras. The
 * member table is the base table combined with three local descriptors.
 */
using System;
using System.Xml;
using System.Xml.Serialization;
using SharpOnvifCommon.Xml;

namespace SharpOnvifCommon.Onvif {
	[System.Xml.Serialization.XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
	public class H264Options2 : H264Options {
		
		private IntRange bitrateRangeField;

		/// <summary>
		/// Receives unrecognised child elements during reading and is written back verbatim after
		/// BitrateRange.
		/// </summary>
		private System.Xml.XmlElement[] anyField;

		private System.Xml.XmlAttribute[] anyAttrField;

		[System.Xml.Serialization.XmlElementAttribute(Order=0)]
		public IntRange BitrateRange {
			get {
				return this.bitrateRangeField;
			}
			set {
				this.bitrateRangeField = value;
			}
		}
		
		[System.Xml.Serialization.XmlAnyElementAttribute(Order=1)]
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

		protected override string XmlTypeName { get { return "H264Options2"; } }

		protected override string XmlTypeNamespace { get { return "http://www.onvif.org/ver10/schema"; } }

		protected override void WriteXmlAttributes(SharpOnvifCommon.Xml.IXmlWriter writer) {
			base.WriteXmlAttributes(writer);
			writer.WriteAnyAttributes(this.anyAttrField);
		}

		/// <summary>
		/// Base content goes first, so the output lists the five H264Options elements, then
		/// BitrateRange, then the raw extras.
		/// </summary>
		protected override void WriteXmlContent(SharpOnvifCommon.Xml.IXmlWriter writer) {
			base.WriteXmlContent(writer);
			writer.WriteElement("http://www.onvif.org/ver10/schema", "BitrateRange", bitrateRangeField, "http://www.onvif.org/ver10/schema", "IntRange");
			writer.WriteAny(this.anyField);
		}

		/// <summary>
		/// Gives the base the first chance at each attribute, and whatever it does not claim is
		/// kept in AnyAttr. Always returns true.
		/// </summary>
		protected override bool ReadXmlAttribute(SharpOnvifCommon.Xml.IXmlReader reader) {
			if (base.ReadXmlAttribute(reader)) {
				return true;
			}
			reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
			return true;
		}

		/// <summary>
		/// Checks for BitrateRange, then for the base elements, and only then captures the element
		/// raw. A BitrateRange in a foreign namespace fails the namespace test, is not claimed by
		/// the base, and so ends up in Any. Returns true for every element.
		/// </summary>
		protected override bool ReadXmlElement(SharpOnvifCommon.Xml.IXmlReader reader) {
			switch (reader.LocalName) {
				case "BitrateRange":
					if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema")) {
						this.bitrateRangeField = reader.ReadElementObject(() => new IntRange());
						return true;
					}
					break;
			}
			if (base.ReadXmlElement(reader)) {
				return true;
			}
			reader.Append(ref this.anyField, reader.ReadAnyElement());
			return true;
		}

		/// <summary>
		/// Calls the base first so ResolutionsAvailable and H264ProfilesSupported are trimmed as
		/// well, then trims the two arrays this class fills.
		/// </summary>
		protected override void EndXmlRead(SharpOnvifCommon.Xml.IXmlReader reader) {
			base.EndXmlRead(reader);
			reader.Trim(ref this.anyField);
			reader.Trim(ref this.anyAttrField);
		}

		private static SharpOnvifCommon.Xml.XmlMember[] s_xmlMembers;

		/// <summary>
		/// new hides H264Options.GetXmlMembers; each class has its own s_xmlMembers cache, so the
		/// two tables are stored separately.
		/// </summary>
		public static new System.Collections.Generic.IReadOnlyList<SharpOnvifCommon.Xml.XmlMember> GetXmlMembers() {
			return System.Threading.LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);
		}

		public override System.Collections.Generic.IReadOnlyList<SharpOnvifCommon.Xml.XmlMember> XmlMembers { get { return GetXmlMembers(); } }

		public override SharpOnvifCommon.Xml.XmlContract CreateXmlInstance() { return new H264Options2(); }

		private static SharpOnvifCommon.Xml.XmlMember[] BuildXmlMembers() {
			var local = new SharpOnvifCommon.Xml.XmlMember[] {
				new SharpOnvifCommon.Xml.XmlMember("BitrateRange", SharpOnvifCommon.Xml.XmlMemberKind.Element, typeof(IntRange), typeof(IntRange), SharpOnvifCommon.Xml.XmlValueKind.Contract, false, "BitrateRange", "http://www.onvif.org/ver10/schema", order: 0, anyAttribute: false, getter: (o) => ((H264Options2)o).BitrateRange, setter: (o, v) => ((H264Options2)o).BitrateRange = ((IntRange)v), arrayGetter: null, arraySetter: null, arrayEmptyFactory: () => new IntRange(), itemFactory: () => new IntRange(), arrayFactory: null, itemEnums: null, enumConverter: null, rankEnumParser: null),
				new SharpOnvifCommon.Xml.XmlMember("Any", SharpOnvifCommon.Xml.XmlMemberKind.AnyElement, typeof(System.Xml.XmlElement[]), typeof(System.Xml.XmlElement), SharpOnvifCommon.Xml.XmlValueKind.XmlElement, true, "", null, order: 1, anyAttribute: false, getter: (o) => ((H264Options2)o).Any, setter: (o, v) => ((H264Options2)o).Any = ((System.Xml.XmlElement[])v), arrayGetter: null, arraySetter: null, arrayEmptyFactory: () => new System.Xml.XmlElement[] {}, itemFactory: null, arrayFactory: (n) => new System.Xml.XmlElement[n], itemEnums: null, enumConverter: null, rankEnumParser: null),
				new SharpOnvifCommon.Xml.XmlMember("AnyAttr", SharpOnvifCommon.Xml.XmlMemberKind.AnyAttribute, typeof(System.Xml.XmlAttribute[]), typeof(System.Xml.XmlAttribute), SharpOnvifCommon.Xml.XmlValueKind.XmlAttribute, true, "", null, order: 0, anyAttribute: true, getter: (o) => ((H264Options2)o).AnyAttr, setter: (o, v) => ((H264Options2)o).AnyAttr = ((System.Xml.XmlAttribute[])v), arrayGetter: null, arraySetter: null, arrayEmptyFactory: () => new System.Xml.XmlAttribute[] {}, itemFactory: null, arrayFactory: (n) => new System.Xml.XmlAttribute[n], itemEnums: null, enumConverter: null, rankEnumParser: null),
			};
			// The base table is passed first, which builds and caches it if needed; the local
			// descriptors follow it.
			return SharpOnvifCommon.Xml.XmlMember.Combine(H264Options.GetXmlMembers(), local);
		}
	}
}
