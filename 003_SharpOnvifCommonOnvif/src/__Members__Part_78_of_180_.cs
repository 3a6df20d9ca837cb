/*
 * Defines four XML contract types in the ONVIF schema namespace, each mapping its fields to XML
 * attributes or child elements. Writing goes through the WriteXmlAttributes and WriteXmlContent
 * overrides on an IXmlWriter. Reading runs in the other direction: the reader calls
 * ReadXmlAttribute or ReadXmlElement once per node, and each call stores a field and reports
 * whether it consumed that node. Each type also keeps one static, lazily built table of XmlMember
 * descriptors, with getter and setter delegates and factories, shared by all its instances.
 * MotionInCells keeps unknown attributes and child elements in arrays that grow during reading and
 * are passed to reader.Trim at the end.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Xml;
using System.Xml.Serialization;
using SharpOnvifCommon.Xml;

namespace SharpOnvifCommon.Onvif;

/// <summary>
/// Columns and Rows are declared with the schema integer datatype but stored as strings, so no
/// numeric parsing or range check happens in this class. Cells goes through a byte conversion pair.
/// </summary>
[XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
public class MotionInCells : XmlContract
{
	/// <summary>
	/// Collects every child element, because ReadXmlElement accepts all elements and this class
	/// models none by name.
	/// </summary>
	private XmlElement[] anyField;

	private string columnsField;

	private string rowsField;

	private byte[] cellsField;

	private XmlAttribute[] anyAttrField;

	/// <summary>
	/// Shared by all MotionInCells instances. It stays null until the first GetXmlMembers call.
	/// </summary>
	private static XmlMember[] s_xmlMembers;

	[XmlAnyElement(Order = 0)]
	public XmlElement[] Any
	{
		get
		{
			return anyField;
		}
		set
		{
			anyField = value;
		}
	}

	/// <summary>
	/// The text is passed through unchanged on both write and read, so a value of "22" is written
	/// and read back as "22".
	/// </summary>
	[XmlAttribute(DataType = "integer")]
	public string Columns
	{
		get
		{
			return columnsField;
		}
		set
		{
			columnsField = value;
		}
	}

	[XmlAttribute(DataType = "integer")]
	public string Rows
	{
		get
		{
			return rowsField;
		}
		set
		{
			rowsField = value;
		}
	}

	/// <summary>
	/// The XML text form is decided by writer.ToXml on output and reader.ToByteArray on input. A
	/// change to one of them must be matched by the other, or the bytes won't round-trip.
	/// </summary>
	[XmlAttribute]
	public byte[] Cells
	{
		get
		{
			return cellsField;
		}
		set
		{
			cellsField = value;
		}
	}

	[XmlAnyAttribute]
	public XmlAttribute[] AnyAttr
	{
		get
		{
			return anyAttrField;
		}
		set
		{
			anyAttrField = value;
		}
	}

	protected override string XmlTypeName => "MotionInCells";

	protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

	/// <summary>
	/// Attributes are written in a fixed order: Columns, Rows, Cells, then any extra attributes
	/// collected during reading.
	/// </summary>
	protected override void WriteXmlAttributes(IXmlWriter writer)
	{
		writer.WriteAttributeString(null, "Columns", columnsField);
		writer.WriteAttributeString(null, "Rows", rowsField);
		writer.WriteAttributeString(null, "Cells", writer.ToXml(cellsField));
		writer.WriteAnyAttributes(anyAttrField);
	}

	protected override void WriteXmlContent(IXmlWriter writer)
	{
		writer.WriteAny(anyField);
	}

	/// <summary>
	/// A known name is claimed only when the attribute is unqualified, meaning its namespace is
	/// null or empty. For example, a Rows attribute in some other namespace falls through to the
	/// extra-attribute array. Every path returns true, so no attribute is ever reported as
	/// unconsumed.
	/// </summary>
	protected override bool ReadXmlAttribute(IXmlReader reader)
	{
		switch (reader.LocalName)
		{
		case "Columns":
			if (string.IsNullOrEmpty(reader.NamespaceUri))
			{
				columnsField = reader.AttributeValue;
				return true;
			}
			break;
		case "Rows":
			if (string.IsNullOrEmpty(reader.NamespaceUri))
			{
				rowsField = reader.AttributeValue;
				return true;
			}
			break;
		case "Cells":
			if (string.IsNullOrEmpty(reader.NamespaceUri))
			{
				cellsField = reader.ToByteArray(reader.AttributeValue);
				return true;
			}
			break;
		}
		// Append takes the array by ref, so it can replace anyAttrField with a longer array that
		// includes the new attribute.
		reader.Append(ref anyAttrField, reader.ReadAnyAttribute());
		return true;
	}

	protected override bool ReadXmlElement(IXmlReader reader)
	{
		// Returns true for every element, so all children of this type land in anyField in
		// document order.
		reader.Append(ref anyField, reader.ReadAnyElement());
		return true;
	}

	/// <summary>
	/// Runs after all Append calls for this object. Both arrays are passed by ref, so Trim can
	/// replace them before the object is used.
	/// </summary>
	protected override void EndXmlRead(IXmlReader reader)
	{
		reader.Trim(ref anyField);
		reader.Trim(ref anyAttrField);
	}

	/// <summary>
	/// The ?? check skips the initializer once the table exists. EnsureInitialized may run
	/// BuildXmlMembers on more than one thread during a race, but only one resulting array is
	/// stored and returned to all callers.
	/// </summary>
	public static IReadOnlyList<XmlMember> GetXmlMembers()
	{
		return s_xmlMembers ?? LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);
	}

	/// <summary>
	/// Each instance returns the same shared static list, not a per-object copy.
	/// </summary>
	public override IReadOnlyList<XmlMember> XmlMembers => GetXmlMembers();

	/// <summary>
	/// Returns a new, empty instance, which lets code holding only an XmlContract create another
	/// object of this exact type.
	/// </summary>
	public override XmlContract CreateXmlInstance()
	{
		return new MotionInCells();
	}

	/// <summary>
	/// Builds five descriptors in this order: Any, Columns, Rows, Cells, AnyAttr. The two array
	/// members supply an empty-array factory and a sized-array factory, so n = 3 yields a
	/// three-slot array. The scalar string and byte members leave their factory slots null.
	/// </summary>
	private static XmlMember[] BuildXmlMembers()
	{
		return new XmlMember[5]
		{
			new XmlMember("Any", XmlMemberKind.AnyElement, typeof(XmlElement[]), typeof(XmlElement), XmlValueKind.XmlElement, isArray: true, "", null, 0, isAnyAttribute: false, (XmlContract o) => ((MotionInCells)o).Any, delegate(XmlContract o, object v)
			{
				((MotionInCells)o).Any = (XmlElement[])v;
			}, null, null, () => new XmlElement[0], null, (int n) => new XmlElement[n], null, null, null),
			new XmlMember("Columns", XmlMemberKind.Attribute, typeof(string), typeof(string), XmlValueKind.Primitive, isArray: false, "Columns", null, 0, isAnyAttribute: false, (XmlContract o) => ((MotionInCells)o).Columns, delegate(XmlContract o, object v)
			{
				((MotionInCells)o).Columns = (string)v;
			}, null, null, null, null, null, null, null, null),
			new XmlMember("Rows", XmlMemberKind.Attribute, typeof(string), typeof(string), XmlValueKind.Primitive, isArray: false, "Rows", null, 0, isAnyAttribute: false, (XmlContract o) => ((MotionInCells)o).Rows, delegate(XmlContract o, object v)
			{
				((MotionInCells)o).Rows = (string)v;
			}, null, null, null, null, null, null, null, null),
			new XmlMember("Cells", XmlMemberKind.Attribute, typeof(byte[]), typeof(byte[]), XmlValueKind.Primitive, isArray: false, "Cells", null, 0, isAnyAttribute: false, (XmlContract o) => ((MotionInCells)o).Cells, delegate(XmlContract o, object v)
			{
				((MotionInCells)o).Cells = (byte[])v;
			}, null, null, null, null, null, null, null, null),
			new XmlMember("AnyAttr", XmlMemberKind.AnyAttribute, typeof(XmlAttribute[]), typeof(XmlAttribute), XmlValueKind.XmlAttribute, isArray: true, "", null, 0, isAnyAttribute: true, (XmlContract o) => ((MotionInCells)o).AnyAttr, delegate(XmlContract o, object v)
			{
				((MotionInCells)o).AnyAttr = (XmlAttribute[])v;
			}, null, null, () => new XmlAttribute[0], null, (int n) => new XmlAttribute[n], null, null, null)
		};
	}
}
/// <summary>
/// Holds up to three child elements, each a separate focus-options contract. Any of them may be
/// null when absent.
/// </summary>
[XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
public class MoveOptions : XmlContract
{
	private AbsoluteFocusOptions absoluteField;

	private RelativeFocusOptions relativeField;

	private ContinuousFocusOptions continuousField;

	private static XmlMember[] s_xmlMembers;

	[XmlElement(Order = 0)]
	public AbsoluteFocusOptions Absolute
	{
		get
		{
			return absoluteField;
		}
		set
		{
			absoluteField = value;
		}
	}

	[XmlElement(Order = 1)]
	public RelativeFocusOptions Relative
	{
		get
		{
			return relativeField;
		}
		set
		{
			relativeField = value;
		}
	}

	[XmlElement(Order = 2)]
	public ContinuousFocusOptions Continuous
	{
		get
		{
			return continuousField;
		}
		set
		{
			continuousField = value;
		}
	}

	protected override string XmlTypeName => "MoveOptions";

	protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

	/// <summary>
	/// Children are written in the order Absolute, Relative, Continuous, matching Order 0, 1 and 2.
	/// Each call also passes the schema type name of the child.
	/// </summary>
	protected override void WriteXmlContent(IXmlWriter writer)
	{
		writer.WriteElement("http://www.onvif.org/ver10/schema", "Absolute", absoluteField, "http://www.onvif.org/ver10/schema", "AbsoluteFocusOptions");
		writer.WriteElement("http://www.onvif.org/ver10/schema", "Relative", relativeField, "http://www.onvif.org/ver10/schema", "RelativeFocusOptions");
		writer.WriteElement("http://www.onvif.org/ver10/schema", "Continuous", continuousField, "http://www.onvif.org/ver10/schema", "ContinuousFocusOptions");
	}

	/// <summary>
	/// An element is claimed only when both its local name and the ONVIF schema namespace match.
	/// Any other element returns false, which tells the caller it was not consumed. A repeated
	/// element of the same name replaces the earlier value.
	/// </summary>
	protected override bool ReadXmlElement(IXmlReader reader)
	{
		switch (reader.LocalName)
		{
		case "Absolute":
			if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
			{
				absoluteField = reader.ReadElementObject(() => new AbsoluteFocusOptions());
				return true;
			}
			break;
		case "Relative":
			if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
			{
				relativeField = reader.ReadElementObject(() => new RelativeFocusOptions());
				return true;
			}
			break;
		case "Continuous":
			if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
			{
				continuousField = reader.ReadElementObject(() => new ContinuousFocusOptions());
				return true;
			}
			break;
		}
		return false;
	}

	public static IReadOnlyList<XmlMember> GetXmlMembers()
	{
		return s_xmlMembers ?? LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);
	}

	public override IReadOnlyList<XmlMember> XmlMembers => GetXmlMembers();

	public override XmlContract CreateXmlInstance()
	{
		return new MoveOptions();
	}

	/// <summary>
	/// Each descriptor's order index matches its XmlElement Order. Both factory slots create a
	/// fresh options object of the member's type.
	/// </summary>
	private static XmlMember[] BuildXmlMembers()
	{
		return new XmlMember[3]
		{
			new XmlMember("Absolute", XmlMemberKind.Element, typeof(AbsoluteFocusOptions), typeof(AbsoluteFocusOptions), XmlValueKind.Contract, isArray: false, "Absolute", "http://www.onvif.org/ver10/schema", 0, isAnyAttribute: true, (XmlContract o) => ((MoveOptions)o).Absolute, delegate(XmlContract o, object v)
			{
				((MoveOptions)o).Absolute = (AbsoluteFocusOptions)v;
			}, null, null, () => new AbsoluteFocusOptions(), () => new AbsoluteFocusOptions(), null, null, null, null),
			new XmlMember("Relative", XmlMemberKind.Element, typeof(RelativeFocusOptions), typeof(RelativeFocusOptions), XmlValueKind.Contract, isArray: false, "Relative", "http://www.onvif.org/ver10/schema", 1, isAnyAttribute: true, (XmlContract o) => ((MoveOptions)o).Relative, delegate(XmlContract o, object v)
			{
				((MoveOptions)o).Relative = (RelativeFocusOptions)v;
			}, null, null, () => new RelativeFocusOptions(), () => new RelativeFocusOptions(), null, null, null, null),
			new XmlMember("Continuous", XmlMemberKind.Element, typeof(ContinuousFocusOptions), typeof(ContinuousFocusOptions), XmlValueKind.Contract, isArray: false, "Continuous", "http://www.onvif.org/ver10/schema", 2, isAnyAttribute: true, (XmlContract o) => ((MoveOptions)o).Continuous, delegate(XmlContract o, object v)
			{
				((MoveOptions)o).Continuous = (ContinuousFocusOptions)v;
			}, null, null, () => new ContinuousFocusOptions(), () => new ContinuousFocusOptions(), null, null, null, null)
		};
	}
}
/// <summary>
/// Same shape as MoveOptions, except that Relative is typed RelativeFocusOptions20 and the XML type
/// name is MoveOptions20.
/// </summary>
[XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
public class MoveOptions20 : XmlContract
{
	private AbsoluteFocusOptions absoluteField;

	private RelativeFocusOptions20 relativeField;

	private ContinuousFocusOptions continuousField;

	private static XmlMember[] s_xmlMembers;

	[XmlElement(Order = 0)]
	public AbsoluteFocusOptions Absolute
	{
		get
		{
			return absoluteField;
		}
		set
		{
			absoluteField = value;
		}
	}

	[XmlElement(Order = 1)]
	public RelativeFocusOptions20 Relative
	{
		get
		{
			return relativeField;
		}
		set
		{
			relativeField = value;
		}
	}

	[XmlElement(Order = 2)]
	public ContinuousFocusOptions Continuous
	{
		get
		{
			return continuousField;
		}
		set
		{
			continuousField = value;
		}
	}

	protected override string XmlTypeName => "MoveOptions20";

	protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

	protected override void WriteXmlContent(IXmlWriter writer)
	{
		writer.WriteElement("http://www.onvif.org/ver10/schema", "Absolute", absoluteField, "http://www.onvif.org/ver10/schema", "AbsoluteFocusOptions");
		// The type name passed here, the factory at the Relative read case and the Relative
		// descriptor all use RelativeFocusOptions20. Keep them in agreement when editing.
		writer.WriteElement("http://www.onvif.org/ver10/schema", "Relative", relativeField, "http://www.onvif.org/ver10/schema", "RelativeFocusOptions20");
		writer.WriteElement("http://www.onvif.org/ver10/schema", "Continuous", continuousField, "http://www.onvif.org/ver10/schema", "ContinuousFocusOptions");
	}

	protected override bool ReadXmlElement(IXmlReader reader)
	{
		switch (reader.LocalName)
		{
		case "Absolute":
			if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
			{
				absoluteField = reader.ReadElementObject(() => new AbsoluteFocusOptions());
				return true;
			}
			break;
		case "Relative":
			if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
			{
				// Builds a RelativeFocusOptions20 rather than RelativeFocusOptions, which is the
				// point where this type differs from MoveOptions on input.
				relativeField = reader.ReadElementObject(() => new RelativeFocusOptions20());
				return true;
			}
			break;
		case "Continuous":
			if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
			{
				continuousField = reader.ReadElementObject(() => new ContinuousFocusOptions());
				return true;
			}
			break;
		}
		return false;
	}

	public static IReadOnlyList<XmlMember> GetXmlMembers()
	{
		return s_xmlMembers ?? LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);
	}

	public override IReadOnlyList<XmlMember> XmlMembers => GetXmlMembers();

	public override XmlContract CreateXmlInstance()
	{
		return new MoveOptions20();
	}

	private static XmlMember[] BuildXmlMembers()
	{
		return new XmlMember[3]
		{
			new XmlMember("Absolute", XmlMemberKind.Element, typeof(AbsoluteFocusOptions), typeof(AbsoluteFocusOptions), XmlValueKind.Contract, isArray: false, "Absolute", "http://www.onvif.org/ver10/schema", 0, isAnyAttribute: true, (XmlContract o) => ((MoveOptions20)o).Absolute, delegate(XmlContract o, object v)
			{
				((MoveOptions20)o).Absolute = (AbsoluteFocusOptions)v;
			}, null, null, () => new AbsoluteFocusOptions(), () => new AbsoluteFocusOptions(), null, null, null, null),
			new XmlMember("Relative", XmlMemberKind.Element, typeof(RelativeFocusOptions20), typeof(RelativeFocusOptions20), XmlValueKind.Contract, isArray: false, "Relative", "http://www.onvif.org/ver10/schema", 1, isAnyAttribute: true, (XmlContract o) => ((MoveOptions20)o).Relative, delegate(XmlContract o, object v)
			{
				((MoveOptions20)o).Relative = (RelativeFocusOptions20)v;
			}, null, null, () => new RelativeFocusOptions20(), () => new RelativeFocusOptions20(), null, null, null, null),
			new XmlMember("Continuous", XmlMemberKind.Element, typeof(ContinuousFocusOptions), typeof(ContinuousFocusOptions), XmlValueKind.Contract, isArray: false, "Continuous", "http://www.onvif.org/ver10/schema", 2, isAnyAttribute: true, (XmlContract o) => ((MoveOptions20)o).Continuous, delegate(XmlContract o, object v)
			{
				((MoveOptions20)o).Continuous = (ContinuousFocusOptions)v;
			}, null, null, () => new ContinuousFocusOptions(), () => new ContinuousFocusOptions(), null, null, null, null)
		};
	}
}
/// <summary>
/// Both members are value types, so they can't be null and are written on every serialization.
/// </summary>
[XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
public class Mpeg4Configuration : XmlContract
{
	/// <summary>
	/// Stays 0 until it is set or read from XML.
	/// </summary>
	private int govLengthField;

	private Mpeg4Profile mpeg4ProfileField;

	private static XmlMember[] s_xmlMembers;

	[XmlElement(Order = 0)]
	public int GovLength
	{
		get
		{
			return govLengthField;
		}
		set
		{
			govLengthField = value;
		}
	}

	[XmlElement(Order = 1)]
	public Mpeg4Profile Mpeg4Profile
	{
		get
		{
			return mpeg4ProfileField;
		}
		set
		{
			mpeg4ProfileField = value;
		}
	}

	protected override string XmlTypeName => "Mpeg4Configuration";

	protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

	protected override void WriteXmlContent(IXmlWriter writer)
	{
		// Written even when unset. A new instance therefore emits GovLength with writer.ToXml(0)
		// as its text.
		writer.WriteElementString("http://www.onvif.org/ver10/schema", "GovLength", writer.ToXml(govLengthField));
		// EnumXml.ToXml produces the text here, and EnumXml.ParseMpeg4Profile turns it back into
		// the enum on read. The two must agree for a value to round-trip.
		writer.WriteElementString("http://www.onvif.org/ver10/schema", "Mpeg4Profile", EnumXml.ToXml(mpeg4ProfileField));
	}

	protected override bool ReadXmlElement(IXmlReader reader)
	{
		switch (reader.LocalName)
		{
		case "GovLength":
			if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
			{
				// The element text is converted by reader.ToInt32, so how malformed or overflowing
				// numbers are handled depends on that method.
				govLengthField = reader.ToInt32(reader.ReadElementText());
				return true;
			}
			break;
		case "Mpeg4Profile":
			if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
			{
				// The element text is mapped back to the enum by EnumXml.ParseMpeg4Profile, the
				// counterpart of the write path.
				mpeg4ProfileField = EnumXml.ParseMpeg4Profile(reader.ReadElementText());
				return true;
			}
			break;
		}
		return false;
	}

	public static IReadOnlyList<XmlMember> GetXmlMembers()
	{
		return s_xmlMembers ?? LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);
	}

	public override IReadOnlyList<XmlMember> XmlMembers => GetXmlMembers();

	public override XmlContract CreateXmlInstance()
	{
		return new Mpeg4Configuration();
	}

	/// <summary>
	/// The GovLength factories return 0, and the Mpeg4Profile factories return Mpeg4Profile.SP.
	/// Only the enum member fills the delegate slot that returns EnumXml.ValuesOfMpeg4Profile().
	/// </summary>
	private static XmlMember[] BuildXmlMembers()
	{
		return new XmlMember[2]
		{
			new XmlMember("GovLength", XmlMemberKind.Element, typeof(int), typeof(int), XmlValueKind.Primitive, isArray: false, "GovLength", "http://www.onvif.org/ver10/schema", 0, isAnyAttribute: false, (XmlContract o) => ((Mpeg4Configuration)o).GovLength, delegate(XmlContract o, object v)
			{
				((Mpeg4Configuration)o).GovLength = (int)v;
			}, null, null, () => 0, () => 0, null, null, null, null),
			new XmlMember("Mpeg4Profile", XmlMemberKind.Element, typeof(Mpeg4Profile), typeof(Mpeg4Profile), XmlValueKind.Enum, isArray: false, "Mpeg4Profile", "http://www.onvif.org/ver10/schema", 1, isAnyAttribute: false, (XmlContract o) => ((Mpeg4Configuration)o).Mpeg4Profile, delegate(XmlContract o, object v)
			{
				((Mpeg4Configuration)o).Mpeg4Profile = (Mpeg4Profile)v;
			}, null, null, () => Mpeg4Profile.SP, () => Mpeg4Profile.SP, null, () => EnumXml.ValuesOfMpeg4Profile(), null, null)
		};
	}
}
