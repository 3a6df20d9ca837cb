/*
 * Describes a focus move request that can carry an absolute, a relative and a continuous part,
 * each a nested contract object. Writing emits the three parts as Absolute, Relative and
 * Continuous elements in the schema namespace, in that fixed order, matching the Order values 0 to
 * 2 on the properties. Reading dispatches on each child's local name and namespace and parses the
 * matching part with a factory for its type; other children are declined. A member table built
 * once on first use exposes the same three members with getters, setters and factories for generic
 * access.
 */
namespace SharpOnvifCommon.Onvif
{
	using System.Collections.Generic;
	using System.Threading;
	using System.Xml;
	using System.Xml.Serialization;
	using SharpOnvifCommon;
	using SharpOnvifCommon.Xml;
	

	[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
	public class FocusMove : XmlContract {
		
		private AbsoluteFocus absoluteField;
		
		private RelativeFocus relativeField;
		
		private ContinuousFocus continuousField;
		
		[System.Xml.Serialization.XmlElementAttribute(Order=0)]
		public AbsoluteFocus Absolute {
			get {
				return this.absoluteField;
			}
			set {
				this.absoluteField = value;
			}
		}
		
		[System.Xml.Serialization.XmlElementAttribute(Order=1)]
		public RelativeFocus Relative {
			get {
				return this.relativeField;
			}
			set {
				this.relativeField = value;
			}
		}
		
		[System.Xml.Serialization.XmlElementAttribute(Order=2)]
		public ContinuousFocus Continuous {
			get {
				return this.continuousField;
			}
			set {
				this.continuousField = value;
			}
		}

		protected override string XmlTypeName => "FocusMove";
		protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";
		
		/// <summary>
		/// The three calls run in this order so the output follows the schema sequence; reordering
		/// them changes the order of the written elements.
		/// </summary>
		protected override void WriteXmlContent(IXmlWriter writer) {
			writer.WriteElement("http://www.onvif.org/ver10/schema", "Absolute", this.absoluteField, "http://www.onvif.org/ver10/schema", "AbsoluteFocus");
			writer.WriteElement("http://www.onvif.org/ver10/schema", "Relative", this.relativeField, "http://www.onvif.org/ver10/schema", "RelativeFocus");
			writer.WriteElement("http://www.onvif.org/ver10/schema", "Continuous", this.continuousField, "http://www.onvif.org/ver10/schema", "ContinuousFocus");
		}
		
		/// <summary>
		/// Returns true only when the local name is one of the three parts and the namespace is the
		/// schema namespace; a matching name in another namespace breaks out of the switch and
		/// falls through to false, as does any unknown name.
		/// </summary>
		protected override bool ReadXmlElement(IXmlReader reader) {
			switch (reader.LocalName) {
			case "Absolute":
				if (reader.NamespaceUri != "http://www.onvif.org/ver10/schema") { break; }
				this.absoluteField = reader.ReadElementObject<AbsoluteFocus>(() => new AbsoluteFocus());
				return true;
			case "Relative":
				if (reader.NamespaceUri != "http://www.onvif.org/ver10/schema") { break; }
				this.relativeField = reader.ReadElementObject<RelativeFocus>(() => new RelativeFocus());
				return true;
			case "Continuous":
				if (reader.NamespaceUri != "http://www.onvif.org/ver10/schema") { break; }
				this.continuousField = reader.ReadElementObject<ContinuousFocus>(() => new ContinuousFocus());
				return true;
			}
			return false;
		}
		
		private static XmlMember[] s_xmlMembers;
		
		public static IReadOnlyList<XmlMember> GetXmlMembers()
		{
			// The null check skips LazyInitializer after the first build; if two threads race,
			// BuildXmlMembers may run twice, but only one array is stored and both callers get
			// that one.
			return s_xmlMembers ?? LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);
		}

		public override IReadOnlyList<XmlMember> XmlMembers => GetXmlMembers();

		public override XmlContract CreateXmlInstance() => new FocusMove();

		private static XmlMember[] BuildXmlMembers()
		{
			return
			[
			new XmlMember("Absolute", XmlMemberKind.Element, typeof(AbsoluteFocus), typeof(AbsoluteFocus),
				XmlValueKind.Contract, isArray: false, defaultNamespace: "Absolute", defaultNamespaceUri: "http://www.onvif.org/ver10/schema", order: 0, nameIsEmpty: true,
				getter: o => ((FocusMove)o).Absolute,
				setter: (o, v) => ((FocusMove)o).Absolute = (AbsoluteFocus)v,
				defaultValueFactory: () => new AbsoluteFocus(),
				nullValueFactory: () => new AbsoluteFocus()
			),
			new XmlMember("Relative", XmlMemberKind.Element, typeof(RelativeFocus), typeof(RelativeFocus),
				XmlValueKind.Contract, isArray: false, defaultNamespace: "Relative", defaultNamespaceUri: "http://www.onvif.org/ver10/schema", order: 1, nameIsEmpty: true,
				getter: o => ((FocusMove)o).Relative,
				setter: (o, v) => ((FocusMove)o).Relative = (RelativeFocus)v,
				defaultValueFactory: () => new RelativeFocus(),
				nullValueFactory: () => new RelativeFocus()
			),
			new XmlMember("Continuous", XmlMemberKind.Element, typeof(ContinuousFocus), typeof(ContinuousFocus),
				XmlValueKind.Contract, isArray: false, defaultNamespace: "Continuous", defaultNamespaceUri: "http://www.onvif.org/ver10/schema", order: 2, nameIsEmpty: true,
				getter: o => ((FocusMove)o).Continuous,
				setter: (o, v) => ((FocusMove)o).Continuous = (ContinuousFocus)v,
				defaultValueFactory: () => new ContinuousFocus(),
				nullValueFactory: () => new ContinuousFocus()
			)
			];
		}
	}
}
