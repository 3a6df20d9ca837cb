/*
 * Maps several ONVIF schema types and WS-Notification fault types to and from XML by overriding
 * the hooks of their XmlContract or BaseFaultType base. On write, WriteXmlAttributes emits
 * attributes and WriteXmlContent emits child elements in the order given by each property's
 * XmlElement Order. On read, ReadXmlAttribute and ReadXmlElement are offered one node at a time
 * and return true only when they consumed it. Repeated elements are gathered with reader.Append,
 * and every array filled that way is passed to reader.Trim in EndXmlRead once reading ends. Nested
 * objects are built through factory lambdas given to ReadElementObject.
 */
using System;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;
using SharpOnvifCommon.Xml;

namespace SharpOnvifCommon.Onvif
{
	/// <summary>
	/// Holds a repeated list of integers, each written as its own Items element in the ONVIF schema
	/// namespace.
	/// </summary>
	[XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
	public class IntItems : XmlContract
	{
		/// <summary>
		/// A null array and an empty array both write no Items element; after reading, it holds one
		/// entry per matched Items element, gathered by Append.
		/// </summary>
		private System.Int32[] itemsField;

		[XmlElement("Items", Order = 0)]
		public System.Int32[] Items
		{
			get
			{
				return this.itemsField;
			}
			set
			{
				this.itemsField = value;
			}
		}

		/// <summary>
		/// The schema type name and namespace the base class works with, kept equal to the class
		/// name and the XmlType namespace above.
		/// </summary>
		protected override string XmlTypeName { get { return "IntItems"; } }
		protected override string XmlTypeNamespace { get { return "http://www.onvif.org/ver10/schema"; } }

		/// <summary>
		/// For Items = {1, 2, 3} this writes three sibling Items elements in array order; a null or
		/// empty array writes nothing.
		/// </summary>
		protected override void WriteXmlContent(IXmlWriter writer)
		{
			if (this.itemsField != null)
			{
				for (int i = 0; i < this.itemsField.Length; i++)
				{
					writer.WriteElementString("http://www.onvif.org/ver10/schema", "Items", writer.ToXml(this.itemsField[i]));
				}
			}
		}

		protected override bool ReadXmlElement(IXmlReader reader)
		{
			// The double negation is a plain namespace match, so an Items element from another
			// namespace falls through to false and is left to the caller. Each match converts the
			// text with ToInt32 and appends it, so three Items elements mean three Append calls
			// before EndXmlRead.
			if (reader.LocalName == "Items"  && !(reader.NamespaceUri != "http://www.onvif.org/ver10/schema"))
			{
				reader.Append(ref this.itemsField, reader.ToInt32(reader.ReadElementText()));
				return true;
			}
			return false;
		}

		/// <summary>
		/// Runs once reading ends and trims the array Append filled; any new repeated field needs
		/// its own Trim call here.
		/// </summary>
		protected override void EndXmlRead(IXmlReader reader)
		{
			reader.Trim(ref this.itemsField);
		}
	}

	/// <summary>
	/// Integer bounds with Min written before Max; values are stored as read, without comparing Min
	/// to Max.
	/// </summary>
	[XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
	public class IntRange : XmlContract
	{
		private int minField;

		private int maxField;

		[XmlElement(Order = 0)]
		public int Min
		{
			get
			{
				return this.minField;
			}
			set
			{
				this.minField = value;
			}
		}

		[XmlElement(Order = 1)]
		public int Max
		{
			get
			{
				return this.maxField;
			}
			set
			{
				this.maxField = value;
			}
		}

		protected override string XmlTypeName { get { return "IntRange"; } }
		protected override string XmlTypeNamespace { get { return "http://www.onvif.org/ver10/schema"; } }

		/// <summary>
		/// Both elements are written unconditionally because these ints have no Specified flag, so
		/// a new IntRange writes Min 0 and Max 0.
		/// </summary>
		protected override void WriteXmlContent(IXmlWriter writer)
		{
			writer.WriteElementString("http://www.onvif.org/ver10/schema", "Min", writer.ToXml(this.minField));
			writer.WriteElementString("http://www.onvif.org/ver10/schema", "Max", writer.ToXml(this.maxField));
		}

		/// <summary>
		/// Min and Max are matched by local name, then by namespace; a repeated Min overwrites the
		/// earlier value instead of accumulating.
		/// </summary>
		protected override bool ReadXmlElement(IXmlReader reader)
		{
			switch (reader.LocalName)
			{
				case "Min":
				{
					if (!(reader.NamespaceUri != "http://www.onvif.org/ver10/schema"))
					{
						this.minField = reader.ToInt32(reader.ReadElementText());
						return true;
					}
					break;
				}
				case "Max":
				{
					if (!(reader.NamespaceUri != "http://www.onvif.org/ver10/schema"))
					{
						this.maxField = reader.ToInt32(reader.ReadElementText());
						return true;
					}
					break;
				}
			}
			return false;
		}
	}

	/// <summary>
	/// Rectangle carried entirely in four unqualified XML attributes rather than child elements, so
	/// only the attribute hooks are overridden.
	/// </summary>
	[XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
	public class IntRectangle : XmlContract
	{
		private System.Int32 xField;

		private System.Int32 yField;

		private System.Int32 widthField;

		private System.Int32 heightField;

		[XmlAttribute]
		public System.Int32 x
		{
			get
			{
				return this.xField;
			}
			set
			{
				this.xField = value;
			}
		}

		[XmlAttribute]
		public System.Int32 y
		{
			get
			{
				return this.yField;
			}
			set
			{
				this.yField = value;
			}
		}

		[XmlAttribute]
		public System.Int32 width
		{
			get
			{
				return this.widthField;
			}
			set
			{
				this.widthField = value;
			}
		}

		[XmlAttribute]
		public System.Int32 height
		{
			get
			{
				return this.heightField;
			}
			set
			{
				this.heightField = value;
			}
		}

		protected override string XmlTypeName { get { return "IntRectangle"; } }
		protected override string XmlTypeNamespace { get { return "http://www.onvif.org/ver10/schema"; } }

		/// <summary>
		/// Writes x, y, width and height in that order with a null namespace, so they stay
		/// unprefixed; each is written even when zero.
		/// </summary>
		protected override void WriteXmlAttributes(IXmlWriter writer)
		{
			writer.WriteAttributeString(null, "x", writer.ToXml(this.xField));
			writer.WriteAttributeString(null, "y", writer.ToXml(this.yField));
			writer.WriteAttributeString(null, "width", writer.ToXml(this.widthField));
			writer.WriteAttributeString(null, "height", writer.ToXml(this.heightField));
		}

		/// <summary>
		/// An attribute is accepted only when its namespace is null or empty, matching how they are
		/// written; a namespaced x, or any other attribute name, returns false and is left to the
		/// caller.
		/// </summary>
		protected override bool ReadXmlAttribute(IXmlReader reader)
		{
			switch (reader.LocalName)
			{
				case "x":
				{
					if (string.IsNullOrEmpty(reader.NamespaceUri))
					{
						this.xField = reader.ToInt32(reader.AttributeValue);
						return true;
					}
					break;
				}
				case "y":
				{
					if (string.IsNullOrEmpty(reader.NamespaceUri))
					{
						this.yField = reader.ToInt32(reader.AttributeValue);
						return true;
					}
					break;
				}
				case "width":
				{
					if (string.IsNullOrEmpty(reader.NamespaceUri))
					{
						this.widthField = reader.ToInt32(reader.AttributeValue);
						return true;
					}
					break;
				}
				case "height":
				{
					if (string.IsNullOrEmpty(reader.NamespaceUri))
					{
						this.heightField = reader.ToInt32(reader.AttributeValue);
						return true;
					}
					break;
				}
			}
			return false;
		}
	}

	/// <summary>
	/// Four IntRange children giving ranges for a rectangle's x, y, width and height, written in
	/// the order XRange, YRange, WidthRange, HeightRange.
	/// </summary>
	[XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
	public class IntRectangleRange : XmlContract
	{
		private IntRange xRangeField;

		private IntRange yRangeField;

		private IntRange widthRangeField;

		private IntRange heightRangeField;

		[XmlElement(Order = 0)]
		public IntRange XRange
		{
			get
			{
				return this.xRangeField;
			}
			set
			{
				this.xRangeField = value;
			}
		}

		[XmlElement(Order = 1)]
		public IntRange YRange
		{
			get
			{
				return this.yRangeField;
			}
			set
			{
				this.yRangeField = value;
			}
		}

		[XmlElement(Order = 2)]
		public IntRange WidthRange
		{
			get
			{
				return this.widthRangeField;
			}
			set
			{
				this.widthRangeField = value;
			}
		}

		[XmlElement(Order = 3)]
		public IntRange HeightRange
		{
			get
			{
				return this.heightRangeField;
			}
			set
			{
				this.heightRangeField = value;
			}
		}

		protected override string XmlTypeName { get { return "IntRectangleRange"; } }
		protected override string XmlTypeNamespace { get { return "http://www.onvif.org/ver10/schema"; } }

		/// <summary>
		/// Each child goes to WriteElement with the IntRange type namespace and name as its last
		/// two arguments; how a null range is handled is decided inside WriteElement.
		/// </summary>
		protected override void WriteXmlContent(IXmlWriter writer)
		{
			writer.WriteElement("http://www.onvif.org/ver10/schema", "XRange", this.xRangeField, "http://www.onvif.org/ver10/schema", "IntRange");
			writer.WriteElement("http://www.onvif.org/ver10/schema", "YRange", this.yRangeField, "http://www.onvif.org/ver10/schema", "IntRange");
			writer.WriteElement("http://www.onvif.org/ver10/schema", "WidthRange", this.widthRangeField, "http://www.onvif.org/ver10/schema", "IntRange");
			writer.WriteElement("http://www.onvif.org/ver10/schema", "HeightRange", this.heightRangeField, "http://www.onvif.org/ver10/schema", "IntRange");
		}

		/// <summary>
		/// The first three cases break out on a namespace mismatch while HeightRange uses the
		/// inverted test; both forms reach return false for a foreign namespace. Matching elements
		/// are parsed by ReadElementObject with a factory that creates a fresh IntRange for each
		/// one.
		/// </summary>
		protected override bool ReadXmlElement(IXmlReader reader)
		{
			switch (reader.LocalName)
			{
				case "XRange":
				{
					if (reader.NamespaceUri != "http://www.onvif.org/ver10/schema")
					{
						break;
					}
					this.xRangeField = reader.ReadElementObject(() => new IntRange());
					return true;
				}
				case "YRange":
				{
					if (reader.NamespaceUri != "http://www.onvif.org/ver10/schema")
					{
						break;
					}
					this.yRangeField = reader.ReadElementObject(() => new IntRange());
					return true;
				}
				case "WidthRange":
				{
					if (reader.NamespaceUri != "http://www.onvif.org/ver10/schema")
					{
						break;
					}
					this.widthRangeField = reader.ReadElementObject(() => new IntRange());
					return true;
				}
				case "HeightRange":
				{
					if (!(reader.NamespaceUri != "http://www.onvif.org/ver10/schema"))
					{
						this.heightRangeField = reader.ReadElementObject(() => new IntRange());
						return true;
					}
					break;
				}
			}
			return false;
		}
	}

	/// <summary>
	/// WS-Notification fault that adds a list of qualified names, written as UnknownFilter
	/// elements, to BaseFaultType.
	/// </summary>
	[XmlType(Namespace = "http://docs.oasis-open.org/wsn/b-2")]
	public class InvalidFilterFaultType : BaseFaultType
	{
		private System.Xml.XmlQualifiedName[] unknownFilterField;

		[XmlElement("UnknownFilter", Order = 0)]
		public XmlQualifiedName[] UnknownFilter
		{
			get
			{
				return this.unknownFilterField;
			}
			set
			{
				this.unknownFilterField = value;
			}
		}

		protected override string XmlTypeName { get { return "InvalidFilterFaultType"; } }
		protected override string XmlTypeNamespace { get { return "http://docs.oasis-open.org/wsn/b-2"; } }
		/// <summary>
		/// Base fault content is written first, so UnknownFilter elements always follow the base
		/// elements; each qualified name goes through WriteElementQualifiedName.
		/// </summary>
		protected override void WriteXmlContent(IXmlWriter writer)
		{
			base.WriteXmlContent(writer);
			if (this.unknownFilterField != null)
			{
				for (int i = 0; i < this.unknownFilterField.Length; i++)
				{
					writer.WriteElementQualifiedName("http://docs.oasis-open.org/wsn/b-2", "UnknownFilter", this.unknownFilterField[i]);
				}
			}
		}

		/// <summary>
		/// UnknownFilter is checked before delegating, so the base never sees it; any other element
		/// is offered to base.ReadXmlElement, and its result decides the return value.
		/// </summary>
		protected override bool ReadXmlElement(IXmlReader reader)
		{
			if (reader.LocalName == "UnknownFilter" && !(reader.NamespaceUri != "http://docs.oasis-open.org/wsn/b-2"))
			{
				reader.Append(ref this.unknownFilterField, reader.ReadElementQualifiedName());
				return true;
			}
			if (base.ReadXmlElement(reader)) return true;
			return false;
		}

		/// <summary>
		/// Base cleanup runs before this class trims its own Append-filled array.
		/// </summary>
		protected override void EndXmlRead(IXmlReader reader)
		{
			base.EndXmlRead(reader);
			reader.Trim(ref this.unknownFilterField);
		}
	}

	/// <summary>
	/// Adds no fields and differs from BaseFaultType only in its schema type name, as do the two
	/// fault classes that follow.
	/// </summary>
	[XmlType(Namespace = "http://docs.oasis-open.org/wsn/b-2")]
	public class InvalidMessageContentExpressionFaultType : BaseFaultType
	{
		protected override string XmlTypeName { get { return "InvalidMessageContentExpressionFaultType"; } }
		protected override string XmlTypeNamespace { get { return "http://docs.oasis-open.org/wsn/b-2"; } }
	}

	[XmlType(Namespace = "http://docs.oasis-open.org/wsn/b-2")]
	public class InvalidProducerPropertiesExpressionFaultType : BaseFaultType
	{
		protected override string XmlTypeName { get { return "InvalidProducerPropertiesExpressionFaultType"; } }
		protected override string XmlTypeNamespace { get { return "http://docs.oasis-open.org/wsn/b-2"; } }
	}

	[XmlType(Namespace = "http://docs.oasis-open.org/wsn/b-2")]
	public class InvalidTopicExpressionFaultType : BaseFaultType
	{
		protected override string XmlTypeName { get { return "InvalidTopicExpressionFaultType"; } }
		protected override string XmlTypeNamespace { get { return "http://docs.oasis-open.org/wsn/b-2"; } }
	}

	/// <summary>
	/// Automatic IR cut filter settings: a boundary type string, an optional float offset, a
	/// response time kept as text, an extension object, and arbitrary attributes.
	/// </summary>
	[XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
	public class IrCutFilterAutoAdjustment : XmlContract
	{
		private string boundaryTypeField;

		private float boundaryOffsetField;

		/// <summary>
		/// Set to true when BoundaryOffset is read; writing emits BoundaryOffset only while this is
		/// true, so assigning BoundaryOffset without setting the flag leaves it out of the XML.
		/// </summary>
		private bool boundaryOffsetFieldSpecified;

		private string responseTimeField;

		private IrCutFilterAutoAdjustmentExtension extensionField;

		private System.Xml.XmlAttribute[] anyAttrField;

		[XmlElement(Order = 0)]
		public string BoundaryType
		{
			get
			{
				return this.boundaryTypeField;
			}
			set
			{
				this.boundaryTypeField = value;
			}
		}

		[XmlElement(Order = 1)]
		public float BoundaryOffset
		{
			get
			{
				return this.boundaryOffsetField;
			}
			set
			{
				this.boundaryOffsetField = value;
			}
		}

		[XmlIgnore]
		public bool BoundaryOffsetSpecified
		{
			get
			{
				return this.boundaryOffsetFieldSpecified;
			}
			set
			{
				this.boundaryOffsetFieldSpecified = value;
			}
		}

		/// <summary>
		/// Declared as a schema duration but stored and copied as raw text; ReadXmlElement does not
		/// parse or check its format.
		/// </summary>
		[XmlElement(Order = 2, DataType = "duration")]
		public string ResponseTime
		{
			get
			{
				return this.responseTimeField;
			}
			set
			{
				this.responseTimeField = value;
			}
		}

		[XmlElement(Order = 3)]
		public IrCutFilterAutoAdjustmentExtension Extension
		{
			get
			{
				return this.extensionField;
			}
			set
			{
				this.extensionField = value;
			}
		}

		[XmlAnyAttribute]
		public XmlAttribute[] AnyAttr
		{
			get
			{
				return this.anyAttrField;
			}
			set
			{
				this.anyAttrField = value;
			}
		}

		protected override string XmlTypeName { get { return "IrCutFilterAutoAdjustment"; } }
		protected override string XmlTypeNamespace { get { return "http://www.onvif.org/ver10/schema"; } }

		/// <summary>
		/// Every attribute on the element ends up in AnyAttr, since ReadXmlAttribute accepts all of
		/// them.
		/// </summary>
		protected override void WriteXmlAttributes(IXmlWriter writer)
		{
			writer.WriteAnyAttributes(this.anyAttrField);
		}

		/// <summary>
		/// Element order follows the XmlElement Order values. BoundaryType and ResponseTime are
		/// passed to WriteElementString without a null check, so how a null string is written is up
		/// to the writer.
		/// </summary>
		protected override void WriteXmlContent(IXmlWriter writer)
		{
			writer.WriteElementString("http://www.onvif.org/ver10/schema", "BoundaryType", this.boundaryTypeField);
			if (this.boundaryOffsetFieldSpecified)
			{
				writer.WriteElementString("http://www.onvif.org/ver10/schema", "BoundaryOffset", writer.ToXml(this.boundaryOffsetField));
			}
			writer.WriteElementString("http://www.onvif.org/ver10/schema", "ResponseTime", this.responseTimeField);
			writer.WriteElement("http://www.onvif.org/ver10/schema", "Extension", this.extensionField, "http://www.onvif.org/ver10/schema", "IrCutFilterAutoAdjustmentExtension");
		}

		/// <summary>
		/// Returns true for every attribute, so none is ever left to the caller; each is appended
		/// here and trimmed in EndXmlRead.
		/// </summary>
		protected override bool ReadXmlAttribute(IXmlReader reader)
		{
			reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
			return true;
		}

		protected override bool ReadXmlElement(IXmlReader reader)
		{
			switch (reader.LocalName)
			{
				case "BoundaryType":
				{
					if (reader.NamespaceUri != "http://www.onvif.org/ver10/schema")
					{
						break;
					}
					this.boundaryTypeField = reader.ReadElementText();
					return true;
				}
				// Parsing the float and setting the Specified flag happen together, so an offset
				// of 0 that was read is still written back.
				case "BoundaryOffset":
				{
					if (reader.NamespaceUri != "http://www.onvif.org/ver10/schema")
					{
						break;
					}
					this.boundaryOffsetField = reader.ToSingle(reader.ReadElementText());
					this.boundaryOffsetFieldSpecified = true;
					return true;
				}
				case "ResponseTime":
				{
					if (reader.NamespaceUri != "http://www.onvif.org/ver10/schema")
					{
						break;
					}
					this.responseTimeField = reader.ReadElementText();
					return true;
				}
				case "Extension":
				{
					if (!(reader.NamespaceUri != "http://www.onvif.org/ver10/schema"))
					{
						this.extensionField = reader.ReadElementObject(() => new IrCutFilterAutoAdjustmentExtension());
						return true;
					}
					break;
				}
			}
			return false;
		}

		/// <summary>
		/// AnyAttr is the only Append-filled array in this class, so it is the only field trimmed.
		/// </summary>
		protected override void EndXmlRead(IXmlReader reader)
		{
			reader.Trim(ref this.anyAttrField);
		}
	}

	/// <summary>
	/// Open extension point holding child elements of any kind as raw XmlElement values.
	/// </summary>
	[XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
	public class IrCutFilterAutoAdjustmentExtension : XmlContract
	{
		private System.Xml.XmlElement[] anyField;

		[XmlAnyElement(Namespace = "http://www.onvif.org/ver10/schema", Order = 0)]
		public XmlElement[] Any
		{
			get
			{
				return this.anyField;
			}
			set
			{
				this.anyField = value;
			}
		}

		protected override string XmlTypeName { get { return "IrCutFilterAutoAdjustmentExtension"; } }
		protected override string XmlTypeNamespace { get { return "http://www.onvif.org/ver10/schema"; } }

		protected override void WriteXmlContent(IXmlWriter writer)
		{
			writer.WriteAny(this.anyField);
		}

		/// <summary>
		/// Consumes every child element whatever its name or namespace, so nothing inside the
		/// extension is rejected or left to the caller.
		/// </summary>
		protected override bool ReadXmlElement(IXmlReader reader)
		{
			reader.Append(ref this.anyField, reader.ReadAnyElement());
			return true;
		}

		protected override void EndXmlRead(IXmlReader reader)
		{
			reader.Trim(ref this.anyField);
		}
	}

	/// <summary>
	/// Options for the IR cut filter adjustment: supported boundary types as a list, whether an
	/// offset is supported, a DurationRange for response time, an extension and arbitrary
	/// attributes.
	/// </summary>
	[XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
	public class IrCutFilterAutoAdjustmentOptions : XmlContract
	{
		private System.String[] boundaryTypeField;

		/// <summary>
		/// A bool here, unlike the float offset of IrCutFilterAutoAdjustment, with its own
		/// Specified flag that controls writing in the same way.
		/// </summary>
		private bool boundaryOffsetField;

		private bool boundaryOffsetFieldSpecified;

		private DurationRange responseTimeRangeField;

		private IrCutFilterAutoAdjustmentOptionsExtension extensionField;

		private System.Xml.XmlAttribute[] anyAttrField;

		[XmlElement("BoundaryType", Order = 0)]
		public System.String[] BoundaryType
		{
			get
			{
				return this.boundaryTypeField;
			}
			set
			{
				this.boundaryTypeField = value;
			}
		}

		[XmlElement(Order = 1)]
		public bool BoundaryOffset
		{
			get
			{
				return this.boundaryOffsetField;
			}
			set
			{
				this.boundaryOffsetField = value;
			}
		}

		[XmlIgnore]
		public bool BoundaryOffsetSpecified
		{
			get
			{
				return this.boundaryOffsetFieldSpecified;
			}
			set
			{
				this.boundaryOffsetFieldSpecified = value;
			}
		}

		[XmlElement(Order = 2)]
		public DurationRange ResponseTimeRange
		{
			get
			{
				return this.responseTimeRangeField;
			}
			set
			{
				this.responseTimeRangeField = value;
			}
		}

		[XmlElement(Order = 3)]
		public IrCutFilterAutoAdjustmentOptionsExtension Extension
		{
			get
			{
				return this.extensionField;
			}
			set
			{
				this.extensionField = value;
			}
		}

		[XmlAnyAttribute]
		public XmlAttribute[] AnyAttr
		{
			get
			{
				return this.anyAttrField;
			}
			set
			{
				this.anyAttrField = value;
			}
		}

		protected override string XmlTypeName { get { return "IrCutFilterAutoAdjustmentOptions"; } }
		protected override string XmlTypeNamespace { get { return "http://www.onvif.org/ver10/schema"; } }

		protected override void WriteXmlAttributes(IXmlWriter writer)
		{
			writer.WriteAnyAttributes(this.anyAttrField);
		}

		/// <summary>
		/// Each BoundaryType string becomes its own element, and a null array writes none.
		/// BoundaryOffset is written only when its Specified flag is set, so a false value that was
		/// read is still written back.
		/// </summary>
		protected override void WriteXmlContent(IXmlWriter writer)
		{
			if (this.boundaryTypeField != null)
			{
				for (int i = 0; i < this.boundaryTypeField.Length; i++)
				{
					writer.WriteElementString("http://www.onvif.org/ver10/schema", "BoundaryType", this.boundaryTypeField[i]);
				}
			}
			if (this.boundaryOffsetFieldSpecified)
			{
				writer.WriteElementString("http://www.onvif.org/ver10/schema", "BoundaryOffset", writer.ToXml(this.boundaryOffsetField));
			}
			writer.WriteElement("http://www.onvif.org/ver10/schema", "ResponseTimeRange", this.responseTimeRangeField, "http://www.onvif.org/ver10/schema", "DurationRange");
			writer.WriteElement("http://www.onvif.org/ver10/schema", "Extension", this.extensionField, "http://www.onvif.org/ver10/schema", "IrCutFilterAutoAdjustmentOptionsExtension");
		}

		protected override bool ReadXmlAttribute(IXmlReader reader)
		{
			reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
			return true;
		}

		/// <summary>
		/// BoundaryType values accumulate through Append, one per element, while the single-valued
		/// fields are overwritten if their element repeats.
		/// </summary>
		protected override bool ReadXmlElement(IXmlReader reader)
		{
			switch (reader.LocalName)
			{
				case "BoundaryType":
				{
					if (reader.NamespaceUri != "http://www.onvif.org/ver10/schema")
					{
						break;
					}
					reader.Append(ref this.boundaryTypeField, reader.ReadElementText());
					return true;
				}
				case "BoundaryOffset":
				{
					if (reader.NamespaceUri != "http://www.onvif.org/ver10/schema")
					{
						break;
					}
					this.boundaryOffsetField = reader.ToBoolean(reader.ReadElementText());
					this.boundaryOffsetFieldSpecified = true;
					return true;
				}
				case "ResponseTimeRange":
				{
					if (reader.NamespaceUri != "http://www.onvif.org/ver10/schema")
					{
						break;
					}
					this.responseTimeRangeField = reader.ReadElementObject(() => new DurationRange());
					return true;
				}
				case "Extension":
				{
					if (!(reader.NamespaceUri != "http://www.onvif.org/ver10/schema"))
					{
						this.extensionField = reader.ReadElementObject(() => new IrCutFilterAutoAdjustmentOptionsExtension());
						return true;
					}
					break;
				}
			}
			return false;
		}

		/// <summary>
		/// Both Append-filled arrays are trimmed; the DurationRange and the extension are single
		/// objects and need no trimming.
		/// </summary>
		protected override void EndXmlRead(IXmlReader reader)
		{
			reader.Trim(ref this.boundaryTypeField);
			reader.Trim(ref this.anyAttrField);
		}
	}

	/// <summary>
	/// Raw-element holder for the options type, reading and writing its children the same way as
	/// IrCutFilterAutoAdjustmentExtension.
	/// </summary>
	[XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
	public class IrCutFilterAutoAdjustmentOptionsExtension : XmlContract
	{
		private System.Xml.XmlElement[] anyField;

		[XmlAnyElement(Namespace = "http://www.onvif.org/ver10/schema", Order = 0)]
		public XmlElement[] Any
		{
			get
			{
				return this.anyField;
			}
			set
			{
				this.anyField = value;
			}
		}

		protected override string XmlTypeName { get { return "IrCutFilterAutoAdjustmentOptionsExtension"; } }
		protected override string XmlTypeNamespace { get { return "http://www.onvif.org/ver10/schema"; } }

		protected override void WriteXmlContent(IXmlWriter writer)
		{
			writer.WriteAny(this.anyField);
		}

		protected override bool ReadXmlElement(IXmlReader reader)
		{
			reader.Append(ref this.anyField, reader.ReadAnyElement());
			return true;
		}

		protected override void EndXmlRead(IXmlReader reader)
		{
			reader.Trim(ref this.anyField);
		}
	}

	/// <summary>
	/// Item list split into SimpleItem and ElementItem arrays, plus an extension and arbitrary
	/// attributes.
	/// </summary>
	[XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
	public class ItemList : XmlContract
	{
		private ItemListSimpleItem[] simpleItemField;

		private ItemListElementItem[] elementItemField;

		private ItemListExtension extensionField;

		private System.Xml.XmlAttribute[] anyAttrField;

		[XmlElement("SimpleItem", Order = 0)]
		public ItemListSimpleItem[] SimpleItem
		{
			get
			{
				return this.simpleItemField;
			}
			set
			{
				this.simpleItemField = value;
			}
		}

		[XmlElement("ElementItem", Order = 1)]
		public ItemListElementItem[] ElementItem
		{
			get
			{
				return this.elementItemField;
			}
			set
			{
				this.elementItemField = value;
			}
		}

		[XmlElement(Order = 2)]
		public ItemListExtension Extension
		{
			get
			{
				return this.extensionField;
			}
			set
			{
				this.extensionField = value;
			}
		}

		[XmlAnyAttribute]
		public XmlAttribute[] AnyAttr
		{
			get
			{
				return this.anyAttrField;
			}
			set
			{
				this.anyAttrField = value;
			}
		}

		protected override string XmlTypeName { get { return "ItemList"; } }
		protected override string XmlTypeNamespace { get { return "http://www.onvif.org/ver10/schema"; } }

		protected override void WriteXmlAttributes(IXmlWriter writer)
		{
			writer.WriteAnyAttributes(this.anyAttrField);
		}

		/// <summary>
		/// All SimpleItem elements are written before any ElementItem, so an input that interleaves
		/// the two comes back grouped after a round trip. These items pass null for the type
		/// namespace and name, unlike Extension.
		/// </summary>
		protected override void WriteXmlContent(IXmlWriter writer)
		{
			if (this.simpleItemField != null)
			{
				for (int i = 0; i < this.simpleItemField.Length; i++)
				{
					writer.WriteElement("http://www.onvif.org/ver10/schema", "SimpleItem", this.simpleItemField[i], null, null);
				}
			}
			if (this.elementItemField != null)
			{
				for (int i = 0; i < this.elementItemField.Length; i++)
				{
					writer.WriteElement("http://www.onvif.org/ver10/schema", "ElementItem", this.elementItemField[i], null, null);
				}
			}
			writer.WriteElement("http://www.onvif.org/ver10/schema", "Extension", this.extensionField, "http://www.onvif.org/ver10/schema", "ItemListExtension");
		}

		protected override bool ReadXmlAttribute(IXmlReader reader)
		{
			reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
			return true;
		}

		/// <summary>
		/// Each SimpleItem or ElementItem builds a new object through its factory and appends it to
		/// its own array; reading SimpleItem, ElementItem, SimpleItem leaves two simple items and
		/// one element item.
		/// </summary>
		protected override bool ReadXmlElement(IXmlReader reader)
		{
			switch (reader.LocalName)
			{
				case "SimpleItem":
				{
					if (reader.NamespaceUri != "http://www.onvif.org/ver10/schema")
					{
						break;
					}
					reader.Append(ref this.simpleItemField, reader.ReadElementObject(() => new ItemListSimpleItem()));
					return true;
				}
				case "ElementItem":
				{
					if (reader.NamespaceUri != "http://www.onvif.org/ver10/schema")
					{
						break;
					}
					reader.Append(ref this.elementItemField, reader.ReadElementObject(() => new ItemListElementItem()));
					return true;
				}
				case "Extension":
				{
					if (!(reader.NamespaceUri != "http://www.onvif.org/ver10/schema"))
					{
						this.extensionField = reader.ReadElementObject(() => new ItemListExtension());
						return true;
					}
					break;
				}
			}
			return false;
		}

		/// <summary>
		/// All three Append-filled arrays are trimmed, and a new repeated field here needs the same
		/// step.
		/// </summary>
		protected override void EndXmlRead(IXmlReader reader)
		{
			reader.Trim(ref this.simpleItemField);
			reader.Trim(ref this.elementItemField);
			reader.Trim(ref this.anyAttrField);
		}
	}
}
