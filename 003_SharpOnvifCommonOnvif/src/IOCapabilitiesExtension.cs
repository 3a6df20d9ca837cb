/*
 * Models the ONVIF IOCapabilitiesExtension element: an optional Auxiliary flag, a repeated
 * AuxiliaryCommands string list, an optional IOCapabilitiesExtension2 child, and open slots for
 * unknown child elements and attributes. Writing emits the attributes, then the unknown elements,
 * Auxiliary, each command, and Extension. Reading routes each child through ReadXmlElement, which
 * never refuses one, and EndXmlRead then finishes the collected arrays. The static XmlMember table
 * mirrors the same five members.
 */
using System.Collections.Generic;
using System.Threading;
using System.Xml;
using System.Xml.Serialization;
using SharpOnvifCommon.Xml;

namespace SharpOnvifCommon.Onvif
{

	[XmlType(Namespace="http://www.onvif.org/ver10/schema")]
	public class IOCapabilitiesExtension : XmlContract
	{

		/// <summary>
		/// Receives every child element whose name and namespace match none of Auxiliary,
		/// AuxiliaryCommands or Extension.
		/// </summary>
		private XmlElement[] anyField;

		private bool auxiliaryField;

		/// <summary>
		/// Auxiliary is written only while this is true, so an untouched instance produces no
		/// Auxiliary element; reading the element sets it.
		/// </summary>
		private bool auxiliaryFieldSpecified;

		private string[] auxiliaryCommandsField;

		private IOCapabilitiesExtension2 extensionField;

		private XmlAttribute[] anyAttrField;

		[XmlAnyElement(Order=0)]
		public XmlElement[] Any {
			get {
				return this.anyField;
			}
			set {
				this.anyField = value;
			}
		}

		[XmlElement(Order=1)]
		public bool Auxiliary {
			get {
				return this.auxiliaryField;
			}
			set {
				this.auxiliaryField = value;
			}
		}

		[XmlIgnore]
		public bool AuxiliarySpecified {
			get {
				return this.auxiliaryFieldSpecified;
			}
			set {
				this.auxiliaryFieldSpecified = value;
			}
		}

		[XmlElement("AuxiliaryCommands", Order=2)]
		public string[] AuxiliaryCommands {
			get {
				return this.auxiliaryCommandsField;
			}
			set {
				this.auxiliaryCommandsField = value;
			}
		}

		[XmlElement(Order=3)]
		public IOCapabilitiesExtension2 Extension {
			get {
				return this.extensionField;
			}
			set {
				this.extensionField = value;
			}
		}

		[XmlAnyAttribute()]
		public XmlAttribute[] AnyAttr {
			get {
				return this.anyAttrField;
			}
			set {
				this.anyAttrField = value;
			}
		}

		protected override string XmlTypeName => "IOCapabilitiesExtension";

		protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

		protected override void WriteXmlAttributes(IXmlWriter writer) {
			writer.WriteAnyAttributes(this.anyAttrField);
		}

		/// <summary>
		/// Unknown elements are written first, so after a read and a rewrite they come out ahead of
		/// Auxiliary wherever they appeared in the input.
		/// </summary>
		protected override void WriteXmlContent(IXmlWriter writer) {
			writer.WriteAny(this.anyField);
			if (this.auxiliaryFieldSpecified) {
				writer.WriteElementString("http://www.onvif.org/ver10/schema", "Auxiliary", writer.ToXml(this.auxiliaryField));
			}
			// A null array writes nothing, and so does an empty one; an array of "a" and "b"
			// writes two separate AuxiliaryCommands elements in array order.
			if (this.auxiliaryCommandsField != null) {
				for (int c = 0; c < this.auxiliaryCommandsField.Length; c = c + 1) {
					writer.WriteElementString("http://www.onvif.org/ver10/schema", "AuxiliaryCommands", this.auxiliaryCommandsField[c]);
				}
			}
			writer.WriteElement("http://www.onvif.org/ver10/schema", "Extension", this.extensionField, "http://www.onvif.org/ver10/schema", "IOCapabilitiesExtension2");
		}

		/// <summary>
		/// Accepts every attribute into AnyAttr and always reports it as consumed.
		/// </summary>
		protected override bool ReadXmlAttribute(IXmlReader reader) {
			reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
			return true;
		}

		/// <summary>
		/// Each AuxiliaryCommands occurrence is appended as raw element text with no conversion,
		/// whereas Auxiliary goes through reader.ToBoolean. A later Auxiliary or Extension replaces
		/// an earlier one.
		/// </summary>
		protected override bool ReadXmlElement(IXmlReader reader) {
			if ((reader.LocalName == "Auxiliary")
						&& (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")) {
				this.auxiliaryField = reader.ToBoolean(reader.ReadElementText());
				this.auxiliaryFieldSpecified = true;
				return true;
			}
			if ((reader.LocalName == "AuxiliaryCommands")
						&& (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")) {
				reader.Append(ref this.auxiliaryCommandsField, reader.ReadElementText());
				return true;
			}
			if ((reader.LocalName == "Extension")
						&& (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")) {
				this.extensionField = reader.ReadElementObject(() => new IOCapabilitiesExtension2());
				return true;
			}
			// Fallback for every other child, so this method returns true in every case and no
			// child is reported as unconsumed.
			reader.Append(ref this.anyField, reader.ReadAnyElement());
			return true;
		}

		/// <summary>
		/// Runs after all content is read, passing each of the three arrays filled by Append to
		/// Trim.
		/// </summary>
		protected override void EndXmlRead(IXmlReader reader) {
			reader.Trim(ref this.anyField);
			reader.Trim(ref this.auxiliaryCommandsField);
			reader.Trim(ref this.anyAttrField);
		}

		private static XmlMember[] s_xmlMembers;

		/// <summary>
		/// EnsureInitialized stores only one table even if concurrent first calls each build one.
		/// </summary>
		public static IReadOnlyList<XmlMember> GetXmlMembers() {
			return LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);
		}

		public override IReadOnlyList<XmlMember> XmlMembers => GetXmlMembers();

		public override XmlContract CreateXmlInstance() {
			return new IOCapabilitiesExtension();
		}

		/// <summary>
		/// The five entries follow the write order Any, Auxiliary, AuxiliaryCommands, Extension,
		/// AnyAttr, with order indexes 0 to 3 and then 0. Only Auxiliary has Specified delegates,
		/// and the three array members supply zero-length and length-n array factories.
		/// </summary>
		private static XmlMember[] BuildXmlMembers() {
			return new XmlMember[]{new XmlMember("Any", XmlMemberKind.AnyElement, typeof(XmlElement[]), typeof(XmlElement), XmlValueKind.XmlElement, true, "", null, 0, false, (XmlContract o) => ((IOCapabilitiesExtension)o).Any, (XmlContract o, object v) => ((IOCapabilitiesExtension)o).Any = (XmlElement[])v, default, default, () => new XmlElement[0], default, (int n) => new XmlElement[n], default, default, default),new XmlMember("Auxiliary", XmlMemberKind.Element, typeof(bool), typeof(bool), XmlValueKind.Primitive, false, "Auxiliary", "http://www.onvif.org/ver10/schema", 1, true, (XmlContract o) => ((IOCapabilitiesExtension)o).Auxiliary, (XmlContract o, object v) => ((IOCapabilitiesExtension)o).Auxiliary = (bool)v, (XmlContract o) => ((IOCapabilitiesExtension)o).AuxiliarySpecified, (XmlContract o, bool v) => ((IOCapabilitiesExtension)o).AuxiliarySpecified = v, () => default(bool), () => default(bool), default, default, default, default),new XmlMember("AuxiliaryCommands", XmlMemberKind.Element, typeof(string[]), typeof(string), XmlValueKind.Primitive, true, "AuxiliaryCommands", "http://www.onvif.org/ver10/schema", 2, true, (XmlContract o) => ((IOCapabilitiesExtension)o).AuxiliaryCommands, (XmlContract o, object v) => ((IOCapabilitiesExtension)o).AuxiliaryCommands = (string[])v, default, default, () => new string[0], default, (int n) => new string[n], default, default, default),new XmlMember("Extension", XmlMemberKind.Element, typeof(IOCapabilitiesExtension2), typeof(IOCapabilitiesExtension2), XmlValueKind.Contract, false, "Extension", "http://www.onvif.org/ver10/schema", 3, false, (XmlContract o) => ((IOCapabilitiesExtension)o).Extension, (XmlContract o, object v) => ((IOCapabilitiesExtension)o).Extension = (IOCapabilitiesExtension2)v, default, default, () => new IOCapabilitiesExtension2(), () => new IOCapabilitiesExtension2(), default, default, default, default),new XmlMember("AnyAttr", XmlMemberKind.AnyAttribute, typeof(XmlAttribute[]), typeof(XmlAttribute), XmlValueKind.XmlAttribute, true, "", null, 0, true, (XmlContract o) => ((IOCapabilitiesExtension)o).AnyAttr, (XmlContract o, object v) => ((IOCapabilitiesExtension)o).AnyAttr = (XmlAttribute[])v, default, default, () => new XmlAttribute[0], default, (int n) => new XmlAttribute[n], default, default, default)};
		}
	}
}
