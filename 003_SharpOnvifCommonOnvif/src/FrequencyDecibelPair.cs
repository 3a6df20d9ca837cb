/*
 * Holds one frequency and decibel pair in the ONVIF schema namespace and maps it to and from XML
 * through the XmlContract hooks overridden here. WriteXmlContent writes CenterFrequency, then
 * Decibel, then any extra elements. That is the same order as the Order values on the properties
 * and the positions in the member table. ReadXmlElement picks out the two known children by local
 * name and namespace and sends every other child to anyField, which EndXmlRead later hands to
 * reader.Trim. The member table is built once and shared by all instances.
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
	public class FrequencyDecibelPair : XmlContract
    {
		private int centerFrequencyField;

		private float decibelField;

		/// <summary>
		/// Stays null until an unknown child element is read or Any is set, and WriteAny receives
		/// it as it is, null included.
		/// </summary>
		private XmlElement[] anyField;

		[XmlElement(Order = 0)]
		public int CenterFrequency
        {
			get
            {
				return centerFrequencyField;
			}
			set
            {
				centerFrequencyField = value;
			}
		}

		[XmlElement(Order = 1)]
		public float Decibel
        {
			get
            {
				return decibelField;
			}
			set
            {
				decibelField = value;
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
		protected override string XmlTypeName => "FrequencyDecibelPair";
		protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";
		protected override void WriteXmlContent(IXmlWriter writer)
		{
			// Both numbers are value types, so they are written every time, even when they are
			// still 0 from construction.
			writer.WriteElementString("http://www.onvif.org/ver10/schema", "CenterFrequency", writer.ToXml(centerFrequencyField));
			writer.WriteElementString("http://www.onvif.org/ver10/schema", "Decibel", writer.ToXml(decibelField));
			writer.WriteAny(anyField);
		}
		protected override bool ReadXmlElement(IXmlReader reader)
		{
			switch (reader.LocalName)
			{
				case "CenterFrequency":
					// A CenterFrequency element in another namespace breaks out of the switch and
					// ends up in anyField instead of this field.
					if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
					{
						centerFrequencyField = reader.ToInt32(reader.ReadElementText());
						return true;
					}
					break;
				case "Decibel":
					if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
					{
						decibelField = reader.ToSingle(reader.ReadElementText());
						return true;
					}
					break;
			}
			// Every path of this method returns true, so no child element is left for the caller
			// to handle.
			reader.Append(ref anyField, reader.ReadAnyElement());
			return true;
		}
		protected override void EndXmlRead(IXmlReader reader)
		{
			reader.Trim(ref anyField);
		}
		public static IReadOnlyList<XmlMember> GetXmlMembers()
		{
			// Once the table exists, the ?? skips the LazyInitializer call. Under a race
			// BuildXmlMembers may run more than once, but only one array is published to
			// s_xmlMembers.
			return s_xmlMembers ?? LazyInitializer.EnsureInitialized(ref s_xmlMembers,
BuildXmlMembers);
		}
		/// <summary>
		/// The getter and setter lambdas cast the object to FrequencyDecibelPair, so calling them
		/// on another type throws InvalidCastException.
		/// </summary>
		private static XmlMember[] BuildXmlMembers() => new XmlMember[]
		{
			new XmlMember("CenterFrequency", XmlMemberKind.Element, typeof(int), typeof(int), XmlValueKind.Primitive, false, "CenterFrequency", "http://www.onvif.org/ver10/schema", 0, false,
				o => ((FrequencyDecibelPair)o).CenterFrequency,
				(o, v) => ((FrequencyDecibelPair)o).CenterFrequency = (int)v,
				null, null,
				() => default(int),
				() => default(int), null, null, null, null),
			new XmlMember("Decibel", XmlMemberKind.Element, typeof(float), typeof(float), XmlValueKind.Primitive, false, "Decibel", "http://www.onvif.org/ver10/schema", 1, false,
				o => ((FrequencyDecibelPair)o).Decibel,
				(o, v) => ((FrequencyDecibelPair)o).Decibel = (float)v,
				null, null,
				() => default(float),
				() => default(float), null, null, null, null),
			new XmlMember("Any", XmlMemberKind.AnyElement, typeof(XmlElement[]), typeof(XmlElement), XmlValueKind.XmlElement, true, "", null, 2, false,
				o => ((FrequencyDecibelPair)o).Any,
				(o, v) => ((FrequencyDecibelPair)o).Any = (XmlElement[])v,
				null, null,
				() => new XmlElement[0],
				null, n => new XmlElement[n], null, null, null)
		};
		private static XmlMember[] s_xmlMembers;

		public override IReadOnlyList<XmlMember> XmlMembers => GetXmlMembers();

		public override XmlContract CreateXmlInstance()
		{
			return new FrequencyDecibelPair();
		}
	}
}
