/*
 * Maps a scope entry, an enumerated definition plus a URI item, to and from XML. It has no base
 * members, no attributes and no extension content. Both values travel as element text, with
 * ScopeDef passing through EnumXml in each direction. The static member table is built lazily once
 * and then shared.
 */
using SharpOnvifCommon.Xml;
using System.Collections.Generic;

namespace SharpOnvifCommon.Onvif
{
	[System.Xml.Serialization.XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
	public class OnvifScope : XmlContract
	{
		private ScopeDefinition scopeDefField;
		private string scopeItemField;
		private static XmlMember[] s_xmlMembers;

		[System.Xml.Serialization.XmlElement(Order = 0)]
		public ScopeDefinition ScopeDef { get => scopeDefField; set => scopeDefField = value; }

		[System.Xml.Serialization.XmlElement(Order = 1, DataType = "anyURI")]
		public string ScopeItem { get => scopeItemField; set => scopeItemField = value; }

		protected override string XmlTypeName => "Scope";
		protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";
		/// <summary>
		/// ScopeDef is always written from the field, so an unset instance emits the enum's zero
		/// value rather than leaving the element out.
		/// </summary>
		protected override void WriteXmlContent(IXmlWriter writer)
		{
			writer.WriteElementString("http://www.onvif.org/ver10/schema", "ScopeDef", EnumXml.ToXml(scopeDefField));
			writer.WriteElementString("http://www.onvif.org/ver10/schema", "ScopeItem", scopeItemField);
		}
		/// <summary>
		/// Only the two schema-namespace elements are taken. Anything else returns false to the
		/// caller, since this type keeps no open element array and has no base to defer to.
		/// </summary>
		protected override bool ReadXmlElement(IXmlReader reader)
		{
			switch (reader.LocalName)
			{
				case "ScopeDef":
					if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
					{
						scopeDefField = EnumXml.ParseScopeDefinition(reader.ReadElementText());
						return true;
					}
					break;
				case "ScopeItem":
					if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
					{
						scopeItemField = reader.ReadElementText();
						return true;
					}
					break;
			}
			return false;
		}

		public override IReadOnlyList<XmlMember> XmlMembers => GetXmlMembers();
		public static IReadOnlyList<XmlMember> GetXmlMembers() => s_xmlMembers ?? System.Threading.LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);
		public override XmlContract CreateXmlInstance() => new OnvifScope();
		/// <summary>
		/// With no base class there is nothing to Combine. The ScopeDef entry supplies lambdas
		/// returning ScopeDefinition.Fixed and one returning EnumXml's list of ScopeDefinition
		/// values.
		/// </summary>
		private static XmlMember[] BuildXmlMembers() => new XmlMember[]
		{
			new XmlMember(nameof(ScopeDef), XmlMemberKind.Element, typeof(ScopeDefinition), typeof(ScopeDefinition), XmlValueKind.Enum, false, "ScopeDef", "http://www.onvif.org/ver10/schema", 0, false,
				o => ((OnvifScope)o).ScopeDef, (o, v) => ((OnvifScope)o).ScopeDef = (ScopeDefinition)v,
				null, null, () => ScopeDefinition.Fixed, () => ScopeDefinition.Fixed, null, () => EnumXml.ValuesOfScopeDefinition(), null, null),
			new XmlMember(nameof(ScopeItem), XmlMemberKind.Element, typeof(string), typeof(string), XmlValueKind.Primitive, false, "ScopeItem", "http://www.onvif.org/ver10/schema", 1, false,
				o => ((OnvifScope)o).ScopeItem, (o, v) => ((OnvifScope)o).ScopeItem = (string)v,
				null, null, null, null, null, null, null, null),
		};
	}
}
