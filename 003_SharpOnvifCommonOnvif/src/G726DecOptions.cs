/*
 * Carries G.726 decoder options as two integer lists, Bitrate and SampleRateRange, with open-ended
 * extra elements and attributes, all in the ONVIF schema namespace. Writing emits attributes from
 * AnyAttr, then a wrapper element per non-null list with one Items child per value, then anyField.
 * Reading routes attributes into anyAttrField and known wrapped lists through ReadWrappedArray
 * into their fields via reader.Append. Anything else goes to anyField. EndXmlRead then hands all
 * four arrays to reader.Trim, and the static member table is created once and shared.
 */
using System.Xml;
using System.Xml.Serialization;
using System;
using System.Collections.Generic;
using System.Threading;
using SharpOnvifCommon.Xml;

namespace SharpOnvifCommon.Onvif
{
	[XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
	public class G726DecOptions : XmlContract
    {
		/// <summary>
		/// Null leaves out the Bitrate element on write, but a zero-length array still produces an
		/// empty Bitrate wrapper.
		/// </summary>
		private int[] bitrateField;

		private int[] sampleRateRangeField;

		private XmlElement[] anyField;

		private XmlAttribute[] anyAttrField;

		[XmlArray(Order = 0)]
		[XmlArrayItem("Items", IsNullable = false)]
		public int[] Bitrate
        {
			get
            {
				return bitrateField;
			}
			set
            {
				bitrateField = value;
			}
		}

		[XmlArray(Order = 1)]
		[XmlArrayItem("Items", IsNullable = false)]
		public int[] SampleRateRange
        {
			get
            {
				return sampleRateRangeField;
			}
			set
            {
				sampleRateRangeField = value;
			}
		}

		[XmlAnyElement(Order = 2)]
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
		protected override string XmlTypeName => "G726DecOptions";
		protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";
		protected override void WriteXmlAttributes(IXmlWriter writer)
		{
			writer.WriteAnyAttributes(anyAttrField);
		}
		protected override void WriteXmlContent(IXmlWriter writer)
		{
			if (bitrateField != null)
			{
				writer.WriteStartElement("http://www.onvif.org/ver10/schema", "Bitrate");
				for (int i = 0; i < bitrateField.Length; i++)
				{
					writer.WriteElementString("http://www.onvif.org/ver10/schema", "Items", writer.ToXml(bitrateField[i]));
				}
				writer.WriteEndElement();
			}
			if (sampleRateRangeField != null)
			{
				// Example: SampleRateRange = {8, 16} writes a SampleRateRange element holding
				// Items 8 then Items 16.
				writer.WriteStartElement("http://www.onvif.org/ver10/schema", "SampleRateRange");
				for (int j = 0; j < sampleRateRangeField.Length; j++)
				{
					writer.WriteElementString("http://www.onvif.org/ver10/schema", "Items", writer.ToXml(sampleRateRangeField[j]));
				}
				writer.WriteEndElement();
			}
			writer.WriteAny(anyField);
		}
		protected override bool ReadXmlAttribute(IXmlReader reader)
		{
			// No attribute is matched by name, so every incoming attribute is appended to
			// anyAttrField and the method reports it handled.
			reader.Append(ref anyAttrField, reader.ReadAnyAttribute());
			return true;
		}
		protected override bool ReadXmlElement(IXmlReader reader)
		{
			switch (reader.LocalName)
			{
				case "Bitrate":
					if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
					{
						reader.ReadWrappedArray("http://www.onvif.org/ver10/schema", "Items", () => reader.Append(ref bitrateField, reader.ToInt32(reader.ReadElementText())));
						return true;
					}
					break;
				case "SampleRateRange":
					if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
					{
						// The callback converts one Items element's text with reader.ToInt32 and
						// appends the result to this object's sampleRateRangeField through
						// reader.Append.
						reader.ReadWrappedArray("http://www.onvif.org/ver10/schema", "Items", () => reader.Append(ref sampleRateRangeField, reader.ToInt32(reader.ReadElementText())));
						return true;
					}
					break;
			}
			// Unknown local names and known names in another namespace both fall through to here,
			// so they are kept in anyField.
			reader.Append(ref anyField, reader.ReadAnyElement());
			return true;
		}
		protected override void EndXmlRead(IXmlReader reader)
		{
			// The fields go by ref so that reader.Trim can swap in a new array for each list
			// filled during reading.
			reader.Trim(ref bitrateField);
			reader.Trim(ref sampleRateRangeField);
			reader.Trim(ref anyField);
			reader.Trim(ref anyAttrField);
		}
		public static IReadOnlyList<XmlMember> GetXmlMembers()
		{
			// After the first call, the null-coalescing check returns the cached table directly.
			// If calls race, BuildXmlMembers may run more than once, but a single array wins.
			return s_xmlMembers ?? LazyInitializer.EnsureInitialized(ref s_xmlMembers,
BuildXmlMembers);
		}
		/// <summary>
		/// The getters and setters cast the object to G726DecOptions, so passing any other type
		/// throws InvalidCastException.
		/// </summary>
		private static XmlMember[] BuildXmlMembers() => new XmlMember[]
		{
			new XmlMember("Bitrate", XmlMemberKind.Element, typeof(int[]), typeof(int), XmlValueKind.Primitive, true, "Bitrate", "http://www.onvif.org/ver10/schema", 0, false,
				o => ((G726DecOptions)o).Bitrate,
				(o, v) => ((G726DecOptions)o).Bitrate = (int[])v,
				null, null,
				() => new int[0],
				() => default(int), n => new int[n], null, null, null),
			new XmlMember("SampleRateRange", XmlMemberKind.Element, typeof(int[]), typeof(int), XmlValueKind.Primitive, true, "SampleRateRange", "http://www.onvif.org/ver10/schema", 1, false,
				o => ((G726DecOptions)o).SampleRateRange,
				(o, v) => ((G726DecOptions)o).SampleRateRange = (int[])v,
				null, null,
				() => new int[0],
				() => default(int), n => new int[n], null, null, null),
			new XmlMember("Any", XmlMemberKind.AnyElement, typeof(XmlElement[]), typeof(XmlElement), XmlValueKind.XmlElement, true, "", null, 2, false,
				o => ((G726DecOptions)o).Any,
				(o, v) => ((G726DecOptions)o).Any = (XmlElement[])v,
				null, null,
				() => new XmlElement[0],
				null, n => new XmlElement[n], null, null, null),
			new XmlMember("AnyAttr", XmlMemberKind.AnyAttribute, typeof(XmlAttribute[]), typeof(XmlAttribute), XmlValueKind.XmlAttribute, true, "", null, 0, true,
				o => ((G726DecOptions)o).AnyAttr,
				(o, v) => ((G726DecOptions)o).AnyAttr = (XmlAttribute[])v,
				null, null,
				() => new XmlAttribute[0],
				null, n => new XmlAttribute[n], null, null, null)
		};
		private static XmlMember[] s_xmlMembers;

		public override IReadOnlyList<XmlMember> XmlMembers => GetXmlMembers();

		public override XmlContract CreateXmlInstance()
		{
			return new G726DecOptions();
		}
	}
}
