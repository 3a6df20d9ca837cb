/*
 * Defines XML contracts for four ONVIF schema types (a metadata filter, a metadata input, its
 * extension and a metadata stream) that read and write their own XML without reflection. Writing
 * emits any extra attributes first, then child elements in schema order. Reading passes each
 * attribute or child element to a hook that returns whether it consumed it. Values are collected
 * with reader.Append, and EndXmlRead then calls reader.Trim on the collected arrays. Each type
 * also exposes a lazily built static table of XmlMember descriptors with typed getter and setter
 * lambdas and array factories, shared by all instances through XmlMembers.
 */
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Threading;
using System.Xml;
using System.Xml.Serialization;
using SharpOnvifCommon.Xml;

namespace SharpOnvifCommon.Onvif
{
	/// <summary>
	/// Holds one optional MetadataStreamFilter string plus any unrecognised child elements and
	/// attributes, so unknown content read from a document is written back out.
	/// </summary>
	[XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
	public class MetadataFilter : XmlContract
	{
		private string metadataStreamFilterField;
		/// <summary>
		/// Filled during reading with every child element that is not MetadataStreamFilter in the
		/// schema namespace; null until one is appended.
		/// </summary>
		private XmlElement[] anyField;
		/// <summary>
		/// Collects every attribute read on this element, because ReadXmlAttribute accepts all of
		/// them.
		/// </summary>
		private XmlAttribute[] anyAttrField;
		/// <summary>
		/// Descriptor table shared by all instances; built on first use by GetXmlMembers.
		/// </summary>
		private static XmlMember[] s_xmlMembers;

		[XmlElement(Order = 0)]
		public string MetadataStreamFilter
		{
			get { return metadataStreamFilterField; }
			set { metadataStreamFilterField = value; }
		}
		[XmlAnyElement(Order = 1)]
		public XmlElement[] Any
		{
			get { return anyField; }
			set { anyField = value; }
		}
		[XmlAnyAttribute]
		public XmlAttribute[] AnyAttr
		{
			get { return anyAttrField; }
			set { anyAttrField = value; }
		}

		protected override string XmlTypeName { get { return "MetadataFilter"; } }
		protected override string XmlTypeNamespace { get { return "http://www.onvif.org/ver10/schema"; } }

		/// <summary>
		/// Extra attributes must be written before any child content, so they go in this hook
		/// rather than in WriteXmlContent.
		/// </summary>
		protected override void WriteXmlAttributes(IXmlWriter writer)
		{
			writer.WriteAnyAttributes(anyAttrField);
		}

		/// <summary>
		/// Writes the known element first and the captured unknown elements after it, matching
		/// Order 0 and Order 1 on the properties.
		/// </summary>
		protected override void WriteXmlContent(IXmlWriter writer)
		{
			writer.WriteElementString("http://www.onvif.org/ver10/schema", "MetadataStreamFilter", metadataStreamFilterField);
			writer.WriteAny(anyField);
		}

		/// <summary>
		/// Returns true for every attribute, so each one is stored in AnyAttr whatever its name or
		/// namespace.
		/// </summary>
		protected override bool ReadXmlAttribute(IXmlReader reader)
		{
			reader.Append(ref anyAttrField, reader.ReadAnyAttribute());
			return true;
		}

		/// <summary>
		/// Never returns false: an element is either the known filter or is kept verbatim in Any.
		/// </summary>
		protected override bool ReadXmlElement(IXmlReader reader)
		{
			// The name and the namespace must both match; a MetadataStreamFilter element in
			// another namespace falls through and lands in Any.
			if (reader.LocalName == "MetadataStreamFilter"
				&& reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
			{
				// A repeated MetadataStreamFilter element overwrites the earlier value, so the
				// last one read wins.
				metadataStreamFilterField = reader.ReadElementText();
				return true;
			}

			reader.Append(ref anyField, reader.ReadAnyElement());
			return true;
		}

		/// <summary>
		/// Runs after the last child is read so the arrays built by Append are passed to
		/// reader.Trim before use; arrays that never received an item stay null.
		/// </summary>
		protected override void EndXmlRead(IXmlReader reader)
		{
			reader.Trim(ref anyField);
			reader.Trim(ref anyAttrField);
		}

		public static IReadOnlyList<XmlMember> GetXmlMembers()
		{
			// The null check skips the LazyInitializer call once the table exists. Under a race
			// BuildXmlMembers may run more than once, but only one result is stored and returned
			// to every caller.
			return s_xmlMembers ?? LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);
		}

		public override IReadOnlyList<XmlMember> XmlMembers { get { return GetXmlMembers(); } }

		public override XmlContract CreateXmlInstance() { return new MetadataFilter(); }

		/// <summary>
		/// Entries list members in schema order (0 then 1), with the attribute member last; the
		/// lambdas cast the object argument to this type, so they only work on MetadataFilter
		/// instances.
		/// </summary>
		private static XmlMember[] BuildXmlMembers()
		{
			return new[]
			{
				new XmlMember("MetadataStreamFilter", XmlMemberKind.Element, typeof(string), typeof(string), XmlValueKind.Primitive, false, "MetadataStreamFilter", "http://www.onvif.org/ver10/schema", 0, false,
					o => ((MetadataFilter)o).MetadataStreamFilter,
					(o, v) => ((MetadataFilter)o).MetadataStreamFilter = (string)v,
					null, null, null, null, null, null, null, null),
				new XmlMember("Any", XmlMemberKind.AnyElement, typeof(XmlElement[]), typeof(XmlElement), XmlValueKind.XmlElement, true, "", null, 1, false,
					o => ((MetadataFilter)o).Any,
					(o, v) => ((MetadataFilter)o).Any = (XmlElement[])v,
					null, null, () => new XmlElement[0], null, n => new XmlElement[n], null, null, null),
				new XmlMember("AnyAttr", XmlMemberKind.AnyAttribute, typeof(XmlAttribute[]), typeof(XmlAttribute), XmlValueKind.XmlAttribute, true, "", null, 0, true,
					o => ((MetadataFilter)o).AnyAttr,
					(o, v) => ((MetadataFilter)o).AnyAttr = (XmlAttribute[])v,
					null, null, () => new XmlAttribute[0], null, n => new XmlAttribute[n], null, null, null),
			};
		}
	}

	/// <summary>
	/// Holds a repeated MetadataConfig list of Config objects and an optional extension; unlike
	/// MetadataFilter it keeps no unknown child elements, only unknown attributes.
	/// </summary>
	[XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
	public class MetadataInput : XmlContract
	{
		/// <summary>
		/// Repeated element: each MetadataConfig child read adds one Config in document order.
		/// </summary>
		private Config[] metadataConfigField;
		private MetadataInputExtension extensionField;
		private XmlAttribute[] anyAttrField;
		private static XmlMember[] s_xmlMembers;

		[XmlElement("MetadataConfig", Order = 0)]
		public Config[] MetadataConfig
		{
			get { return metadataConfigField; }
			set { metadataConfigField = value; }
		}
		[XmlElement(Order = 1)]
		public MetadataInputExtension Extension
		{
			get { return extensionField; }
			set { extensionField = value; }
		}
		[XmlAnyAttribute]
		public XmlAttribute[] AnyAttr
		{
			get { return anyAttrField; }
			set { anyAttrField = value; }
		}

		protected override string XmlTypeName { get { return "MetadataInput"; } }
		protected override string XmlTypeNamespace { get { return "http://www.onvif.org/ver10/schema"; } }

		protected override void WriteXmlAttributes(IXmlWriter writer)
		{
			writer.WriteAnyAttributes(anyAttrField);
		}

		protected override void WriteXmlContent(IXmlWriter writer)
		{
			// A null array writes no MetadataConfig elements; an empty array also writes none.
			if (metadataConfigField != null)
			{
				for (int i = 0; i < metadataConfigField.Length; i++)
				{
					// Each item is written under the element name MetadataConfig while also
					// passing the schema type name Config to the writer.
					writer.WriteElement("http://www.onvif.org/ver10/schema", "MetadataConfig", metadataConfigField[i], "http://www.onvif.org/ver10/schema", "Config");
				}
			}
			// Called even when extensionField is null; what is written in that case is left to the
			// writer.
			writer.WriteElement("http://www.onvif.org/ver10/schema", "Extension", extensionField, "http://www.onvif.org/ver10/schema", "MetadataInputExtension");
		}

		protected override bool ReadXmlAttribute(IXmlReader reader)
		{
			reader.Append(ref anyAttrField, reader.ReadAnyAttribute());
			return true;
		}

		/// <summary>
		/// Returns true only for MetadataConfig or Extension in the schema namespace; any other
		/// element, including those names in a foreign namespace, returns false and is not stored
		/// here.
		/// </summary>
		protected override bool ReadXmlElement(IXmlReader reader)
		{
			switch (reader.LocalName)
			{
				case "MetadataConfig":
					if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
					{
						// Appending keeps every MetadataConfig, so two such children yield a
						// two-item array in the order they appeared.
						reader.Append(ref metadataConfigField, reader.ReadElementObject<Config>(() => new Config()));
						return true;
					}
					break;
				case "Extension":
					if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
					{
						// Only one extension is kept; a second Extension element replaces the
						// first.
						extensionField = reader.ReadElementObject<MetadataInputExtension>(() => new MetadataInputExtension());
						return true;
					}
					break;
			}
			return false;
		}

		protected override void EndXmlRead(IXmlReader reader)
		{
			// Only the arrays built with Append are trimmed; extensionField is a single object and
			// needs no trimming.
			reader.Trim(ref metadataConfigField);
			reader.Trim(ref anyAttrField);
		}

		public static IReadOnlyList<XmlMember> GetXmlMembers()
		{
			return s_xmlMembers ?? LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);
		}

		public override IReadOnlyList<XmlMember> XmlMembers { get { return GetXmlMembers(); } }

		public override XmlContract CreateXmlInstance() { return new MetadataInput(); }

		/// <summary>
		/// MetadataConfig carries factories for an empty array, a single Config and an array of
		/// size n; Extension carries single-object factories and no array factory because it is not
		/// repeated.
		/// </summary>
		private static XmlMember[] BuildXmlMembers()
		{
			return new[]
			{
				new XmlMember("MetadataConfig", XmlMemberKind.Element, typeof(Config[]), typeof(Config), XmlValueKind.Contract, true, "MetadataConfig", "http://www.onvif.org/ver10/schema", 0, true,
					o => ((MetadataInput)o).MetadataConfig,
					(o, v) => ((MetadataInput)o).MetadataConfig = (Config[])v,
					null, null, () => new Config[0], () => new Config(), n => new Config[n], null, null, null),
				new XmlMember("Extension", XmlMemberKind.Element, typeof(MetadataInputExtension), typeof(MetadataInputExtension), XmlValueKind.Contract, false, "Extension", "http://www.onvif.org/ver10/schema", 1, true,
					o => ((MetadataInput)o).Extension,
					(o, v) => ((MetadataInput)o).Extension = (MetadataInputExtension)v,
					null, null, () => new MetadataInputExtension(), () => new MetadataInputExtension(), null, null, null, null),
				new XmlMember("AnyAttr", XmlMemberKind.AnyAttribute, typeof(XmlAttribute[]), typeof(XmlAttribute), XmlValueKind.XmlAttribute, true, "", null, 0, true,
					o => ((MetadataInput)o).AnyAttr,
					(o, v) => ((MetadataInput)o).AnyAttr = (XmlAttribute[])v,
					null, null, () => new XmlAttribute[0], null, n => new XmlAttribute[n], null, null, null),
			};
		}
	}

	/// <summary>
	/// Wrapper whose whole content is kept as raw elements, so any extension children survive a
	/// read and write round trip unchanged.
	/// </summary>
	[XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
	public class MetadataInputExtension : XmlContract
	{
		private XmlElement[] anyField;
		private static XmlMember[] s_xmlMembers;

		[XmlAnyElement(Order = 0)]
		public XmlElement[] Any
		{
			get { return anyField; }
			set { anyField = value; }
		}

		protected override string XmlTypeName { get { return "MetadataInputExtension"; } }
		protected override string XmlTypeNamespace { get { return "http://www.onvif.org/ver10/schema"; } }

		protected override void WriteXmlContent(IXmlWriter writer)
		{
			writer.WriteAny(anyField);
		}

		/// <summary>
		/// Accepts every child element without checking its name or namespace, so reading never
		/// returns false here.
		/// </summary>
		protected override bool ReadXmlElement(IXmlReader reader)
		{
			reader.Append(ref anyField, reader.ReadAnyElement());
			return true;
		}

		protected override void EndXmlRead(IXmlReader reader)
		{
			reader.Trim(ref anyField);
		}

		public static IReadOnlyList<XmlMember> GetXmlMembers()
		{
			return s_xmlMembers ?? LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);
		}

		public override IReadOnlyList<XmlMember> XmlMembers { get { return GetXmlMembers(); } }

		public override XmlContract CreateXmlInstance() { return new MetadataInputExtension(); }

		/// <summary>
		/// The single descriptor has no element name or namespace because it matches any element.
		/// </summary>
		private static XmlMember[] BuildXmlMembers()
		{
			return new[]
			{
				new XmlMember("Any", XmlMemberKind.AnyElement, typeof(XmlElement[]), typeof(XmlElement), XmlValueKind.XmlElement, true, "", null, 0, false,
					o => ((MetadataInputExtension)o).Any,
					(o, v) => ((MetadataInputExtension)o).Any = (XmlElement[])v,
					null, null, () => new XmlElement[0], null, n => new XmlElement[n], null, null, null),
			};
		}
	}

	/// <summary>
	/// Holds an ordered mix of VideoAnalytics, PTZ, Event, Extension and SensorData children plus
	/// unknown elements, keeping their interleaved document order in one Items array.
	/// </summary>
	[XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
	public class MetadataStream : XmlContract
	{
		/// <summary>
		/// Each slot holds one of the five stream types or a raw XmlElement for unrecognised
		/// content.
		/// </summary>
		private object[] itemsField;
		/// <summary>
		/// Parallel to itemsField: entry i names the choice that produced Items[i], so every read
		/// branch appends to both arrays together to keep the indexes aligned.
		/// </summary>
		private ItemsChoiceType[] itemsElementNameField;
		private XmlAttribute[] anyAttrField;
		private static XmlMember[] s_xmlMembers;

		[XmlAnyElement(Order = 0)]
		[XmlElement("Event", typeof(EventStream), Order = 0)]
		[XmlElement("Extension", typeof(MetadataStreamExtension), Order = 0)]
		[XmlElement("PTZ", typeof(PTZStream), Order = 0)]
		[XmlElement("SensorData", typeof(SensorData), Order = 0)]
		[XmlElement("VideoAnalytics", typeof(VideoAnalyticsStream), Order = 0)]
		[XmlChoiceIdentifier("ItemsElementName")]
		public object[] Items
		{
			get { return itemsField; }
			set { itemsField = value; }
		}
		/// <summary>
		/// Marked XmlIgnore, so it is kept in memory only and never written as its own element.
		/// </summary>
		[XmlElement("ItemsElementName", Order = 1)]
		[XmlIgnore]
		public ItemsChoiceType[] ItemsElementName
		{
			get { return itemsElementNameField; }
			set { itemsElementNameField = value; }
		}
		[XmlAnyAttribute]
		public XmlAttribute[] AnyAttr
		{
			get { return anyAttrField; }
			set { anyAttrField = value; }
		}

		protected override string XmlTypeName { get { return "MetadataStream"; } }
		protected override string XmlTypeNamespace { get { return "http://www.onvif.org/ver10/schema"; } }

		protected override void WriteXmlAttributes(IXmlWriter writer)
		{
			writer.WriteAnyAttributes(anyAttrField);
		}

		/// <summary>
		/// The element name is picked from each item's runtime type, not from ItemsElementName, so
		/// the parallel array does not affect output. An item of any other type, or a null slot,
		/// writes nothing.
		/// </summary>
		protected override void WriteXmlContent(IXmlWriter writer)
		{
			if (itemsField != null)
			{
				for (int i = 0; i < itemsField.Length; i++)
				{
					// The order of these type checks decides the element name if an item matches
					// more than one of the listed types.
					if (itemsField[i] is VideoAnalyticsStream)
					{
						writer.WriteElement("http://www.onvif.org/ver10/schema", "VideoAnalytics", (VideoAnalyticsStream)itemsField[i], "http://www.onvif.org/ver10/schema", "VideoAnalyticsStream");
					}
					else if (itemsField[i] is PTZStream)
					{
						writer.WriteElement("http://www.onvif.org/ver10/schema", "PTZ", (PTZStream)itemsField[i], "http://www.onvif.org/ver10/schema", "PTZStream");
					}
					else if (itemsField[i] is EventStream)
					{
						writer.WriteElement("http://www.onvif.org/ver10/schema", "Event", (EventStream)itemsField[i], "http://www.onvif.org/ver10/schema", "EventStream");
					}
					else if (itemsField[i] is MetadataStreamExtension)
					{
						writer.WriteElement("http://www.onvif.org/ver10/schema", "Extension", (MetadataStreamExtension)itemsField[i], "http://www.onvif.org/ver10/schema", "MetadataStreamExtension");
					}
					else if (itemsField[i] is SensorData)
					{
						writer.WriteElement("http://www.onvif.org/ver10/schema", "SensorData", (SensorData)itemsField[i], "http://www.onvif.org/ver10/schema", "SensorData");
					}
					else if (itemsField[i] is XmlElement)
					{
						((XmlElement)itemsField[i]).WriteTo(writer.Xml);
					}
				}
			}
		}

		/// <summary>
		/// Every attribute is accepted and stored in AnyAttr.
		/// </summary>
		protected override bool ReadXmlAttribute(IXmlReader reader)
		{
			reader.Append(ref anyAttrField, reader.ReadAnyAttribute());
			return true;
		}

		/// <summary>
		/// Known names in the schema namespace become typed objects. Everything else, including a
		/// known name in a foreign namespace, is kept as a raw element tagged ItemsChoiceType.Item.
		/// For example, a PTZ child followed by an unknown child gives Items [PTZStream,
		/// XmlElement] and ItemsElementName [PTZ, Item].
		/// </summary>
		protected override bool ReadXmlElement(IXmlReader reader)
		{
			switch (reader.LocalName)
			{
				case "VideoAnalytics":
					if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
					{
						reader.Append(ref itemsField, reader.ReadElementObject<VideoAnalyticsStream>(() => new VideoAnalyticsStream()));
						reader.Append(ref itemsElementNameField, ItemsChoiceType.VideoAnalytics);
						return true;
					}
					// break, rather than return, sends a namespace mismatch to the catch-all
					// append below the switch.
					break;
				case "PTZ":
					if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
					{
						reader.Append(ref itemsField, reader.ReadElementObject<PTZStream>(() => new PTZStream()));
						reader.Append(ref itemsElementNameField, ItemsChoiceType.PTZ);
						return true;
					}
					break;
				case "Event":
					if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
					{
						reader.Append(ref itemsField, reader.ReadElementObject<EventStream>(() => new EventStream()));
						reader.Append(ref itemsElementNameField, ItemsChoiceType.Event);
						return true;
					}
					break;
				case "Extension":
					if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
					{
						reader.Append(ref itemsField, reader.ReadElementObject<MetadataStreamExtension>(() => new MetadataStreamExtension()));
						reader.Append(ref itemsElementNameField, ItemsChoiceType.Extension);
						return true;
					}
					break;
				case "SensorData":
					if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
					{
						reader.Append(ref itemsField, reader.ReadElementObject<SensorData>(() => new SensorData()));
						reader.Append(ref itemsElementNameField, ItemsChoiceType.SensorData);
						return true;
					}
					break;
			}
			// Catch-all branch, so this method always consumes the element and returns true.
			reader.Append(ref itemsField, reader.ReadAnyElement());
			reader.Append(ref itemsElementNameField, ItemsChoiceType.Item);
			return true;
		}

		/// <summary>
		/// Both parallel arrays are trimmed together so they stay the same length after reading.
		/// </summary>
		protected override void EndXmlRead(IXmlReader reader)
		{
			reader.Trim(ref itemsField);
			reader.Trim(ref itemsElementNameField);
			reader.Trim(ref anyAttrField);
		}

		public static IReadOnlyList<XmlMember> GetXmlMembers()
		{
			return s_xmlMembers ?? LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);
		}

		public override IReadOnlyList<XmlMember> XmlMembers { get { return GetXmlMembers(); } }

		public override XmlContract CreateXmlInstance() { return new MetadataStream(); }

		/// <summary>
		/// Items is described as a choice whose options list the five typed elements plus an
		/// any-element entry and points to ItemsElementName as its identifier. The identifier
		/// member's values come from EnumXml.ValuesOfItemsChoiceType.
		/// </summary>
		private static XmlMember[] BuildXmlMembers()
		{
			return new[]
			{
				new XmlMember("Items", XmlMemberKind.Choice, typeof(object[]), typeof(object), XmlValueKind.Object, true, "", null, 0, false,
					o => ((MetadataStream)o).Items,
					(o, v) => ((MetadataStream)o).Items = (object[])v,
					null, null, () => new object[0], null, n => new object[n], null,
					() => new XmlChoiceOption[] { new XmlChoiceOption("VideoAnalytics", "http://www.onvif.org/ver10/schema", typeof(VideoAnalyticsStream), () => new VideoAnalyticsStream()), new XmlChoiceOption("PTZ", "http://www.onvif.org/ver10/schema", typeof(PTZStream), () => new PTZStream()), new XmlChoiceOption("Event", "http://www.onvif.org/ver10/schema", typeof(EventStream), () => new EventStream()), new XmlChoiceOption("Extension", "http://www.onvif.org/ver10/schema", typeof(MetadataStreamExtension), () => new MetadataStreamExtension()), new XmlChoiceOption("SensorData", "http://www.onvif.org/ver10/schema", typeof(SensorData), () => new SensorData()), new XmlChoiceOption("##any:", "##any", null, null),
				 }, "ItemsElementName"),
				new XmlMember("ItemsElementName", XmlMemberKind.ChoiceIdentifier, typeof(ItemsChoiceType[]), typeof(ItemsChoiceType), XmlValueKind.Enum, true, "", null, 1, false,
					o => ((MetadataStream)o).ItemsElementName,
					(o, v) => ((MetadataStream)o).ItemsElementName = (ItemsChoiceType[])v,
					null, null, () => new ItemsChoiceType[0], () => ItemsChoiceType.VideoAnalytics, n => new ItemsChoiceType[n], () => EnumXml.ValuesOfItemsChoiceType(), null, null),
				new XmlMember("AnyAttr", XmlMemberKind.AnyAttribute, typeof(XmlAttribute[]), typeof(XmlAttribute), XmlValueKind.XmlAttribute, true, "", null, 0, true,
					o => ((MetadataStream)o).AnyAttr,
					(o, v) => ((MetadataStream)o).AnyAttr = (XmlAttribute[])v,
					null, null, () => new XmlAttribute[0], null, n => new XmlAttribute[n], null, null, null),
			};
		}
	}

}
