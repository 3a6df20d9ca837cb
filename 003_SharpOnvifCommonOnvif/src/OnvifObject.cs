/*
 * Reads and writes a schema Object on top of ObjectId's own members. It adds three typed child
 * elements, an open set of extra elements, two unqualified attributes and an open set of extra
 * attributes. Both attributes and elements are tried locally first, then by the base, and whatever
 * remains unclaimed is kept in the Any or AnyAttr arrays rather than rejected. Those arrays grow
 * through Append while reading and are passed to Trim in EndXmlRead. A lazily built static
 * XmlMember table mirrors the same layout.
 */
using SharpOnvifCommon.Xml;
using System.Collections.Generic;

namespace SharpOnvifCommon.Onvif
{
	/// <summary>
	/// XmlInclude lets XmlSerializer accept ObjectState wherever this type is expected.
	/// </summary>
	[System.Xml.Serialization.XmlInclude(typeof(ObjectState))]
	[System.Xml.Serialization.XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
	public class OnvifObject : ObjectId
	{
		private Appearance appearanceField;
		/// <summary>
		/// The field's type is Behaviour1, yet WriteXmlContent writes it with the XML type name
		/// Behaviour.
		/// </summary>
		private Behaviour1 behaviourField;
		private ObjectExtension extensionField;
		private System.Xml.XmlElement[] anyField;
		/// <summary>
		/// Declared as an XML integer but held as a string, so no numeric parsing or range check
		/// happens here on read or write.
		/// </summary>
		private string parentField;
		private string parentUUIDField;
		private System.Xml.XmlAttribute[] anyAttrField;
		private static XmlMember[] s_xmlMembers;

		[System.Xml.Serialization.XmlElement(Order = 0)]
		public Appearance Appearance { get => appearanceField; set => appearanceField = value; }

		[System.Xml.Serialization.XmlElement(Order = 1)]
		public Behaviour1 Behaviour { get => behaviourField; set => behaviourField = value; }

		[System.Xml.Serialization.XmlElement(Order = 2)]
		public ObjectExtension Extension { get => extensionField; set => extensionField = value; }

		[System.Xml.Serialization.XmlAnyElement(Order = 3)]
		public System.Xml.XmlElement[] Any { get => anyField; set => anyField = value; }

		[System.Xml.Serialization.XmlAttribute(DataType = "integer")]
		public string Parent { get => parentField; set => parentField = value; }

		[System.Xml.Serialization.XmlAttribute]
		public string ParentUUID { get => parentUUIDField; set => parentUUIDField = value; }

		[System.Xml.Serialization.XmlAnyAttribute]
		public System.Xml.XmlAttribute[] AnyAttr { get => anyAttrField; set => anyAttrField = value; }

		protected override string XmlTypeName => "Object";
		protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";
		/// <summary>
		/// Output order is base attributes, Parent, ParentUUID, then the captured extras. The two
		/// named attributes are written with a null namespace.
		/// </summary>
		protected override void WriteXmlAttributes(IXmlWriter writer)
		{
			base.WriteXmlAttributes(writer);
			writer.WriteAttributeString(null, "Parent", parentField);
			writer.WriteAttributeString(null, "ParentUUID", parentUUIDField);
			writer.WriteAnyAttributes(anyAttrField);
		}
		/// <summary>
		/// Typed elements follow the base content, and the open element array is written last,
		/// matching the Any member's Order of 3.
		/// </summary>
		protected override void WriteXmlContent(IXmlWriter writer)
		{
			base.WriteXmlContent(writer);
			writer.WriteElement("http://www.onvif.org/ver10/schema", "Appearance", appearanceField, "http://www.onvif.org/ver10/schema", "Appearance");
			writer.WriteElement("http://www.onvif.org/ver10/schema", "Behaviour", behaviourField, "http://www.onvif.org/ver10/schema", "Behaviour");
			writer.WriteElement("http://www.onvif.org/ver10/schema", "Extension", extensionField, "http://www.onvif.org/ver10/schema", "ObjectExtension");
			writer.WriteAny(anyField);
		}
		/// <summary>
		/// Parent and ParentUUID are recognized only when unqualified. A prefixed attribute with
		/// the same local name falls through to the base and, if still unclaimed, ends up in
		/// anyAttrField. The method returns true for every attribute.
		/// </summary>
		protected override bool ReadXmlAttribute(IXmlReader reader)
		{
			switch (reader.LocalName)
			{
				case "Parent":
					if (string.IsNullOrEmpty(reader.NamespaceUri))
					{
						parentField = reader.AttributeValue;
						return true;
					}
					break;
				case "ParentUUID":
					if (string.IsNullOrEmpty(reader.NamespaceUri))
					{
						parentUUIDField = reader.AttributeValue;
						return true;
					}
					break;
			}
			if (base.ReadXmlAttribute(reader)) return true;
			reader.Append(ref anyAttrField, reader.ReadAnyAttribute());
			return true;
		}
		/// <summary>
		/// Local elements are matched before the base is asked, so a base element with a clashing
		/// local name in this namespace would be taken here. Every element the base rejects is
		/// appended to anyField and true is returned, so unknown content is kept and later written
		/// back by WriteAny instead of being reported.
		/// </summary>
		protected override bool ReadXmlElement(IXmlReader reader)
		{
			switch (reader.LocalName)
			{
				case "Appearance":
					if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
					{
						appearanceField = reader.ReadElementObject(() => new Appearance());
						return true;
					}
					break;
				case "Behaviour":
					if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
					{
						behaviourField = reader.ReadElementObject(() => new Behaviour1());
						return true;
					}
					break;
				case "Extension":
					if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
					{
						extensionField = reader.ReadElementObject(() => new ObjectExtension());
						return true;
					}
					break;
			}
			if (base.ReadXmlElement(reader)) return true;
			reader.Append(ref anyField, reader.ReadAnyElement());
			return true;
		}
		/// <summary>
		/// Both open arrays are passed to Trim after the base completes its own end-of-read step.
		/// </summary>
		protected override void EndXmlRead(IXmlReader reader)
		{
			base.EndXmlRead(reader);
			reader.Trim(ref anyField);
			reader.Trim(ref anyAttrField);
		}

		public override IReadOnlyList<XmlMember> XmlMembers => GetXmlMembers();
		/// <summary>
		/// Same lazy initialization as the other contracts: the array that EnsureInitialized
		/// publishes is shared by all instances.
		/// </summary>
		public static IReadOnlyList<XmlMember> GetXmlMembers() => s_xmlMembers ?? System.Threading.LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);
		public override XmlContract CreateXmlInstance() => new OnvifObject();
		/// <summary>
		/// ObjectId's members come first. The Parent and ParentUUID entries use a null namespace,
		/// matching how those attributes are read and written.
		/// </summary>
		private static XmlMember[] BuildXmlMembers() => XmlMember.Combine(ObjectId.GetXmlMembers(), new XmlMember[]
		{
			new XmlMember(nameof(Appearance), XmlMemberKind.Element, typeof(Appearance), typeof(Appearance), XmlValueKind.Contract, false, "Appearance", "http://www.onvif.org/ver10/schema", 0, true,
				o => ((OnvifObject)o).Appearance, (o, v) => ((OnvifObject)o).Appearance = (Appearance)v,
				null, null, () => new Appearance(), () => new Appearance(), null, null, null, null),
			new XmlMember(nameof(Behaviour), XmlMemberKind.Element, typeof(Behaviour1), typeof(Behaviour1), XmlValueKind.Contract, false, "Behaviour", "http://www.onvif.org/ver10/schema", 1, true,
				o => ((OnvifObject)o).Behaviour, (o, v) => ((OnvifObject)o).Behaviour = (Behaviour1)v,
				null, null, () => new Behaviour1(), () => new Behaviour1(), null, null, null, null),
			new XmlMember(nameof(Extension), XmlMemberKind.Element, typeof(ObjectExtension), typeof(ObjectExtension), XmlValueKind.Contract, false, "Extension", "http://www.onvif.org/ver10/schema", 2, true,
				o => ((OnvifObject)o).Extension, (o, v) => ((OnvifObject)o).Extension = (ObjectExtension)v,
				null, null, () => new ObjectExtension(), () => new ObjectExtension(), null, null, null, null),
			new XmlMember(nameof(Any), XmlMemberKind.AnyElement, typeof(System.Xml.XmlElement[]), typeof(System.Xml.XmlElement), XmlValueKind.XmlElement, true, "", null, 3, false,
				o => ((OnvifObject)o).Any, (o, v) => ((OnvifObject)o).Any = (System.Xml.XmlElement[])v,
				null, null, () => new System.Xml.XmlElement[0], null, n => new System.Xml.XmlElement[n], null, null, null),
			new XmlMember(nameof(Parent), XmlMemberKind.Attribute, typeof(string), typeof(string), XmlValueKind.Primitive, false, "Parent", null, 0, true,
				o => ((OnvifObject)o).Parent, (o, v) => ((OnvifObject)o).Parent = (string)v,
				null, null, null, null, null, null, null, null),
			new XmlMember(nameof(ParentUUID), XmlMemberKind.Attribute, typeof(string), typeof(string), XmlValueKind.Primitive, false, "ParentUUID", null, 0, true,
				o => ((OnvifObject)o).ParentUUID, (o, v) => ((OnvifObject)o).ParentUUID = (string)v,
				null, null, null, null, null, null, null, null),
			new XmlMember(nameof(AnyAttr), XmlMemberKind.AnyAttribute, typeof(System.Xml.XmlAttribute[]), typeof(System.Xml.XmlAttribute), XmlValueKind.XmlAttribute, true, "", null, 0, true,
				o => ((OnvifObject)o).AnyAttr, (o, v) => ((OnvifObject)o).AnyAttr = (System.Xml.XmlAttribute[])v,
				null, null, () => new System.Xml.XmlAttribute[0], null, n => new System.Xml.XmlAttribute[n], null, null, null),
		});
	}
}
