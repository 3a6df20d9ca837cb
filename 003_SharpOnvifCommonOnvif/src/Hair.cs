/*
 * Reads and writes the humanface Hair type, which has two strings, a nested ColorDescriptor and an
 * optional boolean. Bangs is optional through the BangsSpecified flag. WriteXmlContent emits Bangs
 * only when the flag is set, and ReadXmlElement sets the flag whenever Bangs is read, so false and
 * absent stay distinct across a round trip. The member table exposes the same flag through
 * hasValueGetter and hasValueSetter.
 */
using System.Xml;
using System.Xml.Serialization;
using SharpOnvifCommon.Xml;

namespace SharpOnvifCommon.Onvif {
	[System.Xml.Serialization.XmlType(Namespace = "http://www.onvif.org/ver20/analytics/humanface")]
	public class Hair : SharpOnvifCommon.Xml.XmlContract {
		
		private string lengthField;

		private string styleField;

		private ColorDescriptor colorField;

		private bool bangsField;

		/// <summary>
		/// Set by reading a Bangs element, not by the Bangs setter. Code that assigns Bangs must
		/// also set BangsSpecified, or the value is not written.
		/// </summary>
		private bool bangsFieldSpecified;

		[System.Xml.Serialization.XmlElementAttribute(Order=0)]
		public string Length {
			get {
				return this.lengthField;
			}
			set {
				this.lengthField = value;
			}
		}
		
		[System.Xml.Serialization.XmlElementAttribute(Order=1)]
		public string Style {
			get {
				return this.styleField;
			}
			set {
				this.styleField = value;
			}
		}
		
		[System.Xml.Serialization.XmlElementAttribute(Order=2)]
		public ColorDescriptor Color {
			get {
				return this.colorField;
			}
			set {
				this.colorField = value;
			}
		}
		
		[System.Xml.Serialization.XmlElementAttribute(Order=3)]
		public bool Bangs {
			get {
				return this.bangsField;
			}
			set {
				this.bangsField = value;
			}
		}

		/// <summary>
		/// XmlIgnore keeps XmlSerializer from treating the flag as data. Under the XxxSpecified
		/// naming pattern, XmlSerializer uses it to decide whether to write Bangs.
		/// </summary>
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool BangsSpecified {
			get {
				return this.bangsFieldSpecified;
			}
			set {
				this.bangsFieldSpecified = value;
			}
		}

		protected override string XmlTypeName { get { return "Hair"; } }

		protected override string XmlTypeNamespace { get { return "http://www.onvif.org/ver20/analytics/humanface"; } }

		/// <summary>
		/// Length, Style and Color are written with no null check here; only Bangs is conditional.
		/// </summary>
		protected override void WriteXmlContent(SharpOnvifCommon.Xml.IXmlWriter writer) {
			writer.WriteElementString("http://www.onvif.org/ver20/analytics/humanface", "Length", lengthField);
			writer.WriteElementString("http://www.onvif.org/ver20/analytics/humanface", "Style", styleField);
			// The element belongs to the humanface namespace, but its type ColorDescriptor comes
			// from the ver10 schema namespace, so both are passed.
			writer.WriteElement("http://www.onvif.org/ver20/analytics/humanface", "Color", colorField, "http://www.onvif.org/ver10/schema", "ColorDescriptor");
			if (bangsFieldSpecified) {
				// writer.ToXml turns the bool into its XML text form before writing.
				writer.WriteElementString("http://www.onvif.org/ver20/analytics/humanface", "Bangs", writer.ToXml(this.bangsField));
			}
		}

		/// <summary>
		/// Returns true for each of the four names when they are in the humanface namespace. Any
		/// other name or namespace returns false, leaving the element unclaimed.
		/// </summary>
		protected override bool ReadXmlElement(SharpOnvifCommon.Xml.IXmlReader reader) {
			switch (reader.LocalName) {
				case "Length":
					if ((reader.NamespaceUri == "http://www.onvif.org/ver20/analytics/humanface")) {
						this.lengthField = reader.ReadElementText();
						return true;
					}
					break;
				case "Style":
					if ((reader.NamespaceUri == "http://www.onvif.org/ver20/analytics/humanface")) {
						this.styleField = reader.ReadElementText();
						return true;
					}
					break;
				case "Color":
					if ((reader.NamespaceUri == "http://www.onvif.org/ver20/analytics/humanface")) {
						this.colorField = reader.ReadElementObject(() => new ColorDescriptor());
						return true;
					}
					break;
				case "Bangs":
					if ((reader.NamespaceUri == "http://www.onvif.org/ver20/analytics/humanface")) {
						// The flag is set right after the conversion, so a Bangs element holding
						// false is written again.
						this.bangsField = reader.ToBoolean(reader.ReadElementText());
						this.bangsFieldSpecified = true;
						return true;
					}
					break;
			}
			return false;
		}

		private static SharpOnvifCommon.Xml.XmlMember[] s_xmlMembers;

		public static System.Collections.Generic.IReadOnlyList<SharpOnvifCommon.Xml.XmlMember> GetXmlMembers() {
			return System.Threading.LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);
		}

		public override System.Collections.Generic.IReadOnlyList<SharpOnvifCommon.Xml.XmlMember> XmlMembers { get { return GetXmlMembers(); } }

		public override SharpOnvifCommon.Xml.XmlContract CreateXmlInstance() { return new Hair(); }

		/// <summary>
		/// Length, Style and Color pass null arrayGetter and arraySetter. Bangs instead passes
		/// hasValueGetter and hasValueSetter bound to BangsSpecified, which lets table-driven code
		/// tell an unset Bangs from false.
		/// </summary>
		private static SharpOnvifCommon.Xml.XmlMember[] BuildXmlMembers() {
			return new SharpOnvifCommon.Xml.XmlMember[] {
				new SharpOnvifCommon.Xml.XmlMember("Length", SharpOnvifCommon.Xml.XmlMemberKind.Element, typeof(string), typeof(string), SharpOnvifCommon.Xml.XmlValueKind.Primitive, false, "Length", "http://www.onvif.org/ver20/analytics/humanface", order: 0, anyAttribute: true, getter: (o) => ((Hair)o).Length, setter: (o, v) => ((Hair)o).Length = ((string)v), arrayGetter: null, arraySetter: null, arrayEmptyFactory: null, itemFactory: null, arrayFactory: null, itemEnums: null, enumConverter: null, rankEnumParser: null),
				new SharpOnvifCommon.Xml.XmlMember("Style", SharpOnvifCommon.Xml.XmlMemberKind.Element, typeof(string), typeof(string), SharpOnvifCommon.Xml.XmlValueKind.Primitive, false, "Style", "http://www.onvif.org/ver20/analytics/humanface", order: 1, anyAttribute: true, getter: (o) => ((Hair)o).Style, setter: (o, v) => ((Hair)o).Style = ((string)v), arrayGetter: null, arraySetter: null, arrayEmptyFactory: null, itemFactory: null, arrayFactory: null, itemEnums: null, enumConverter: null, rankEnumParser: null),
				new SharpOnvifCommon.Xml.XmlMember("Color", SharpOnvifCommon.Xml.XmlMemberKind.Element, typeof(ColorDescriptor), typeof(ColorDescriptor), SharpOnvifCommon.Xml.XmlValueKind.Contract, false, "Color", "http://www.onvif.org/ver20/analytics/humanface", order: 2, anyAttribute: true, getter: (o) => ((Hair)o).Color, setter: (o, v) => ((Hair)o).Color = ((ColorDescriptor)v), arrayGetter: null, arraySetter: null, arrayEmptyFactory: () => new ColorDescriptor(), itemFactory: () => new ColorDescriptor(), arrayFactory: null, itemEnums: null, enumConverter: null, rankEnumParser: null),
				new SharpOnvifCommon.Xml.XmlMember("Bangs", SharpOnvifCommon.Xml.XmlMemberKind.Element, typeof(bool), typeof(bool), SharpOnvifCommon.Xml.XmlValueKind.Primitive, false, "Bangs", "http://www.onvif.org/ver20/analytics/humanface", order: 3, anyAttribute: true, getter: (o) => ((Hair)o).Bangs, setter: (o, v) => ((Hair)o).Bangs = ((bool)v), hasValueGetter: (o) => ((Hair)o).BangsSpecified, hasValueSetter: (o, v) => ((Hair)o).BangsSpecified = v, arrayEmptyFactory: () => false, itemFactory: () => false, arrayFactory: null, itemEnums: null, enumConverter: null, rankEnumParser: null),
			};
		}
	}
}
