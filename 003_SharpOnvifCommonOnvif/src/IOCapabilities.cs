/*
 * Models the ONVIF schema IOCapabilities element as an XmlContract with two optional integer
 * counts, an optional IOCapabilitiesExtension child and any foreign attributes. Writing runs
 * WriteXmlAttributes and then WriteXmlContent. Reading calls ReadXmlAttribute for each attribute,
 * ReadXmlElement for each child, and finally EndXmlRead. Each int is paired with a Specified flag:
 * the flag decides whether the value is written, and reading sets it. A lazily built, shared
 * XmlMember table exposes the same members as accessor delegates.
 */
using System.Collections.Generic;
using System.Threading;
using System.Xml;
using System.Xml.Serialization;
using SharpOnvifCommon.Xml;

namespace SharpOnvifCommon.Onvif
{

	[XmlType(Namespace="http://www.onvif.org/ver10/schema")]
	public class IOCapabilities : XmlContract
	{

		private int inputConnectorsField;

		/// <summary>
		/// Controls whether InputConnectors is written: with this false, a value of 4 produces no
		/// element at all. ReadXmlElement sets it to true whenever the element is present.
		/// </summary>
		private bool inputConnectorsFieldSpecified;

		private int relayOutputsField;

		private bool relayOutputsFieldSpecified;

		private IOCapabilitiesExtension extensionField;

		/// <summary>
		/// Collects attributes this type does not name; ReadXmlAttribute appends every attribute
		/// here and never rejects one.
		/// </summary>
		private XmlAttribute[] anyAttrField;

		[XmlElement(Order=0)]
		public int InputConnectors {
			get {
				return this.inputConnectorsField;
			}
			set {
				this.inputConnectorsField = value;
			}
		}

		[XmlIgnore]
		public bool InputConnectorsSpecified {
			get {
				return this.inputConnectorsFieldSpecified;
			}
			set {
				this.inputConnectorsFieldSpecified = value;
			}
		}

		[XmlElement(Order=1)]
		public int RelayOutputs {
			get {
				return this.relayOutputsField;
			}
			set {
				this.relayOutputsField = value;
			}
		}

		[XmlIgnore]
		public bool RelayOutputsSpecified {
			get {
				return this.relayOutputsFieldSpecified;
			}
			set {
				this.relayOutputsFieldSpecified = value;
			}
		}

		[XmlElement(Order=2)]
		public IOCapabilitiesExtension Extension {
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

		protected override string XmlTypeName => "IOCapabilities";

		protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

		protected override void WriteXmlAttributes(IXmlWriter writer) {
			writer.WriteAnyAttributes(this.anyAttrField);
		}

		/// <summary>
		/// Elements go out in the same order as the Order values 0, 1, 2. Each int is converted
		/// through writer.ToXml only when its Specified flag is true, while Extension is passed to
		/// WriteElement unconditionally together with its schema type name.
		/// </summary>
		protected override void WriteXmlContent(IXmlWriter writer) {
			if (this.inputConnectorsFieldSpecified) {
				writer.WriteElementString("http://www.onvif.org/ver10/schema", "InputConnectors", writer.ToXml(this.inputConnectorsField));
			}
			if (this.relayOutputsFieldSpecified) {
				writer.WriteElementString("http://www.onvif.org/ver10/schema", "RelayOutputs", writer.ToXml(this.relayOutputsField));
			}
			writer.WriteElement("http://www.onvif.org/ver10/schema", "Extension", this.extensionField, "http://www.onvif.org/ver10/schema", "IOCapabilitiesExtension");
		}

		protected override bool ReadXmlAttribute(IXmlReader reader) {
			reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
			return true;
		}

		/// <summary>
		/// Matches children by both local name and schema namespace. A repeated InputConnectors or
		/// RelayOutputs overwrites the earlier value, and an unmatched child makes this return
		/// false, reporting it as not consumed.
		/// </summary>
		protected override bool ReadXmlElement(IXmlReader reader) {
			if ((reader.LocalName == "InputConnectors")
						&& (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")) {
				this.inputConnectorsField = reader.ToInt32(reader.ReadElementText());
				this.inputConnectorsFieldSpecified = true;
				return true;
			}
			if ((reader.LocalName == "RelayOutputs")
						&& (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")) {
				this.relayOutputsField = reader.ToInt32(reader.ReadElementText());
				this.relayOutputsFieldSpecified = true;
				return true;
			}
			if ((reader.LocalName == "Extension")
						&& (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")) {
				// The factory supplies the fresh IOCapabilitiesExtension that the reader fills
				// from the child element; a second Extension element replaces the first.
				this.extensionField = reader.ReadElementObject(() => new IOCapabilitiesExtension());
				return true;
			}
			return false;
		}

		/// <summary>
		/// Runs once after all attributes and children are read, handing the array built by
		/// repeated Append calls to Trim.
		/// </summary>
		protected override void EndXmlRead(IXmlReader reader) {
			reader.Trim(ref this.anyAttrField);
		}

		private static XmlMember[] s_xmlMembers;

		/// <summary>
		/// LazyInitializer.EnsureInitialized may run BuildXmlMembers more than once under
		/// concurrent first calls, but only one array is stored and every caller gets that one.
		/// </summary>
		public static IReadOnlyList<XmlMember> GetXmlMembers() {
			return LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);
		}

		public override IReadOnlyList<XmlMember> XmlMembers => GetXmlMembers();

		public override XmlContract CreateXmlInstance() {
			return new IOCapabilities();
		}

		/// <summary>
		/// Lists InputConnectors, RelayOutputs, Extension and AnyAttr with order indexes 0, 1, 2
		/// and 0, matching the XmlElement attributes. Only the two int members get Specified getter
		/// and setter delegates, and AnyAttr adds an array factory that takes a length.
		/// </summary>
		private static XmlMember[] BuildXmlMembers() {
			return new XmlMember[]{new XmlMember("InputConnectors", XmlMemberKind.Element, typeof(int), typeof(int), XmlValueKind.Primitive, false, "InputConnectors", "http://www.onvif.org/ver10/schema", 0, true, (XmlContract o) => ((IOCapabilities)o).InputConnectors, (XmlContract o, object v) => ((IOCapabilities)o).InputConnectors = (int)v, (XmlContract o) => ((IOCapabilities)o).InputConnectorsSpecified, (XmlContract o, bool v) => ((IOCapabilities)o).InputConnectorsSpecified = v, () => default(int), () => default(int), default, default, default, default),new XmlMember("RelayOutputs", XmlMemberKind.Element, typeof(int), typeof(int), XmlValueKind.Primitive, false, "RelayOutputs", "http://www.onvif.org/ver10/schema", 1, true, (XmlContract o) => ((IOCapabilities)o).RelayOutputs, (XmlContract o, object v) => ((IOCapabilities)o).RelayOutputs = (int)v, (XmlContract o) => ((IOCapabilities)o).RelayOutputsSpecified, (XmlContract o, bool v) => ((IOCapabilities)o).RelayOutputsSpecified = v, () => default(int), () => default(int), default, default, default, default),new XmlMember("Extension", XmlMemberKind.Element, typeof(IOCapabilitiesExtension), typeof(IOCapabilitiesExtension), XmlValueKind.Contract, false, "Extension", "http://www.onvif.org/ver10/schema", 2, true, (XmlContract o) => ((IOCapabilities)o).Extension, (XmlContract o, object v) => ((IOCapabilities)o).Extension = (IOCapabilitiesExtension)v, default, default, () => new IOCapabilitiesExtension(), () => new IOCapabilitiesExtension(), default, default, default, default),new XmlMember("AnyAttr", XmlMemberKind.AnyAttribute, typeof(XmlAttribute[]), typeof(XmlAttribute), XmlValueKind.XmlAttribute, true, "", null, 0, true, (XmlContract o) => ((IOCapabilities)o).AnyAttr, (XmlContract o, object v) => ((IOCapabilities)o).AnyAttr = (XmlAttribute[])v, default, default, () => new XmlAttribute[0], default, (int n) => new XmlAttribute[n], default, default, default)};
		}
	}
}
