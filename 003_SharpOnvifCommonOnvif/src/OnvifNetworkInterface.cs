/*
 * Serializes a network interface record to and from XML in the ONVIF schema namespace. It adds six
 * ordered elements and an open attribute bag on top of what DeviceEntity already reads and writes.
 * Writing always runs the base first, while reading tries local names first and then falls back to
 * the base. Attributes that neither level claims are collected into AnyAttr by Append while
 * reading, and EndXmlRead passes that array to Trim after the base has finished. A static
 * XmlMember table, built lazily and shared, describes the same members for code that works from
 * metadata.
 */
using SharpOnvifCommon.Xml;
using System.Collections.Generic;

namespace SharpOnvifCommon.Onvif
{
	/// <summary>
	/// The XML type name written is NetworkInterface, not the C# class name; XmlTypeName below is
	/// what maps this class to that name for the custom writer.
	/// </summary>
	[System.Xml.Serialization.XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
	public class OnvifNetworkInterface : DeviceEntity
	{
		private bool enabledField;
		private NetworkInterfaceInfo infoField;
		private NetworkInterfaceLink linkField;
		private IPv4NetworkInterface iPv4Field;
		private IPv6NetworkInterface iPv6Field;
		private NetworkInterfaceExtension extensionField;
		private System.Xml.XmlAttribute[] anyAttrField;
		/// <summary>
		/// Shared member table, filled on first request by GetXmlMembers and reused by every
		/// instance afterwards.
		/// </summary>
		private static XmlMember[] s_xmlMembers;

		[System.Xml.Serialization.XmlElement(Order = 0)]
		public bool Enabled { get => enabledField; set => enabledField = value; }

		[System.Xml.Serialization.XmlElement(Order = 1)]
		public NetworkInterfaceInfo Info { get => infoField; set => infoField = value; }

		[System.Xml.Serialization.XmlElement(Order = 2)]
		public NetworkInterfaceLink Link { get => linkField; set => linkField = value; }

		[System.Xml.Serialization.XmlElement(Order = 3)]
		public IPv4NetworkInterface IPv4 { get => iPv4Field; set => iPv4Field = value; }

		[System.Xml.Serialization.XmlElement(Order = 4)]
		public IPv6NetworkInterface IPv6 { get => iPv6Field; set => iPv6Field = value; }

		[System.Xml.Serialization.XmlElement(Order = 5)]
		public NetworkInterfaceExtension Extension { get => extensionField; set => extensionField = value; }

		[System.Xml.Serialization.XmlAnyAttribute]
		public System.Xml.XmlAttribute[] AnyAttr { get => anyAttrField; set => anyAttrField = value; }

		protected override string XmlTypeName => "NetworkInterface";
		protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";
		/// <summary>
		/// Base attributes are written before the captured extras, so inherited attributes always
		/// come first in the output.
		/// </summary>
		protected override void WriteXmlAttributes(IXmlWriter writer)
		{
			base.WriteXmlAttributes(writer);
			writer.WriteAnyAttributes(anyAttrField);
		}
		/// <summary>
		/// Emits base content, then the six local elements in the same sequence as their Order
		/// values 0 to 5, which a schema sequence depends on. Enabled is written unconditionally
		/// from its bool field, so even a default instance produces an Enabled element.
		/// </summary>
		protected override void WriteXmlContent(IXmlWriter writer)
		{
			base.WriteXmlContent(writer);
			writer.WriteElementString("http://www.onvif.org/ver10/schema", "Enabled", writer.ToXml(enabledField));
			writer.WriteElement("http://www.onvif.org/ver10/schema", "Info", infoField, "http://www.onvif.org/ver10/schema", "NetworkInterfaceInfo");
			writer.WriteElement("http://www.onvif.org/ver10/schema", "Link", linkField, "http://www.onvif.org/ver10/schema", "NetworkInterfaceLink");
			writer.WriteElement("http://www.onvif.org/ver10/schema", "IPv4", iPv4Field, "http://www.onvif.org/ver10/schema", "IPv4NetworkInterface");
			writer.WriteElement("http://www.onvif.org/ver10/schema", "IPv6", iPv6Field, "http://www.onvif.org/ver10/schema", "IPv6NetworkInterface");
			writer.WriteElement("http://www.onvif.org/ver10/schema", "Extension", extensionField, "http://www.onvif.org/ver10/schema", "NetworkInterfaceExtension");
		}
		/// <summary>
		/// The class defines no named attributes of its own, so anything the base does not claim is
		/// appended to anyAttrField. Returning true in every case means no attribute is ever
		/// reported as unhandled from here.
		/// </summary>
		protected override bool ReadXmlAttribute(IXmlReader reader)
		{
			if (base.ReadXmlAttribute(reader)) return true;
			reader.Append(ref anyAttrField, reader.ReadAnyAttribute());
			return true;
		}
		/// <summary>
		/// Each local element is accepted only when both its local name and the schema namespace
		/// match. A same-named element in another namespace breaks out of the switch and is offered
		/// to the base. Unlike attributes, elements that neither level claims are not captured: the
		/// method returns false and leaves the caller to deal with them.
		/// </summary>
		protected override bool ReadXmlElement(IXmlReader reader)
		{
			switch (reader.LocalName)
			{
				case "Enabled":
					if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
					{
						enabledField = reader.ToBoolean(reader.ReadElementText());
						return true;
					}
					break;
				case "Info":
					if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
					{
						// The factory lets the reader construct the child object itself. If Info
						// occurs twice, the later result overwrites the field.
						infoField = reader.ReadElementObject(() => new NetworkInterfaceInfo());
						return true;
					}
					break;
				case "Link":
					if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
					{
						linkField = reader.ReadElementObject(() => new NetworkInterfaceLink());
						return true;
					}
					break;
				case "IPv4":
					if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
					{
						iPv4Field = reader.ReadElementObject(() => new IPv4NetworkInterface());
						return true;
					}
					break;
				case "IPv6":
					if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
					{
						iPv6Field = reader.ReadElementObject(() => new IPv6NetworkInterface());
						return true;
					}
					break;
				case "Extension":
					if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
					{
						extensionField = reader.ReadElementObject(() => new NetworkInterfaceExtension());
						return true;
					}
					break;
			}
			if (base.ReadXmlElement(reader)) return true;
			return false;
		}
		/// <summary>
		/// Runs at the end of reading: the base finishes its own step first, then the attribute
		/// array accumulated by Append is passed to Trim.
		/// </summary>
		protected override void EndXmlRead(IXmlReader reader)
		{
			base.EndXmlRead(reader);
			reader.Trim(ref anyAttrField);
		}

		public override IReadOnlyList<XmlMember> XmlMembers => GetXmlMembers();
		/// <summary>
		/// The null check skips EnsureInitialized once the table exists. If two threads race,
		/// EnsureInitialized publishes a single array, though BuildXmlMembers may run more than
		/// once.
		/// </summary>
		public static IReadOnlyList<XmlMember> GetXmlMembers() => s_xmlMembers ?? System.Threading.LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);
		public override XmlContract CreateXmlInstance() => new OnvifNetworkInterface();
		/// <summary>
		/// Combine receives DeviceEntity's members first, then the local ones in element order 0 to
		/// 5, followed by AnyAttr. Each entry's getter and setter cast the object to
		/// OnvifNetworkInterface, so the table works only with instances of this class.
		/// </summary>
		private static XmlMember[] BuildXmlMembers() => XmlMember.Combine(DeviceEntity.GetXmlMembers(), new XmlMember[]
		{
			new XmlMember(nameof(Enabled), XmlMemberKind.Element, typeof(bool), typeof(bool), XmlValueKind.Primitive, false, "Enabled", "http://www.onvif.org/ver10/schema", 0, false,
				o => ((OnvifNetworkInterface)o).Enabled, (o, v) => ((OnvifNetworkInterface)o).Enabled = (bool)v,
				null, null, () => false, () => false, null, null, null, null),
			new XmlMember(nameof(Info), XmlMemberKind.Element, typeof(NetworkInterfaceInfo), typeof(NetworkInterfaceInfo), XmlValueKind.Contract, false, "Info", "http://www.onvif.org/ver10/schema", 1, true,
				o => ((OnvifNetworkInterface)o).Info, (o, v) => ((OnvifNetworkInterface)o).Info = (NetworkInterfaceInfo)v,
				null, null, () => new NetworkInterfaceInfo(), () => new NetworkInterfaceInfo(), null, null, null, null),
			new XmlMember(nameof(Link), XmlMemberKind.Element, typeof(NetworkInterfaceLink), typeof(NetworkInterfaceLink), XmlValueKind.Contract, false, "Link", "http://www.onvif.org/ver10/schema", 2, true,
				o => ((OnvifNetworkInterface)o).Link, (o, v) => ((OnvifNetworkInterface)o).Link = (NetworkInterfaceLink)v,
				null, null, () => new NetworkInterfaceLink(), () => new NetworkInterfaceLink(), null, null, null, null),
			new XmlMember(nameof(IPv4), XmlMemberKind.Element, typeof(IPv4NetworkInterface), typeof(IPv4NetworkInterface), XmlValueKind.Contract, false, "IPv4", "http://www.onvif.org/ver10/schema", 3, true,
				o => ((OnvifNetworkInterface)o).IPv4, (o, v) => ((OnvifNetworkInterface)o).IPv4 = (IPv4NetworkInterface)v,
				null, null, () => new IPv4NetworkInterface(), () => new IPv4NetworkInterface(), null, null, null, null),
			new XmlMember(nameof(IPv6), XmlMemberKind.Element, typeof(IPv6NetworkInterface), typeof(IPv6NetworkInterface), XmlValueKind.Contract, false, "IPv6", "http://www.onvif.org/ver10/schema", 4, true,
				o => ((OnvifNetworkInterface)o).IPv6, (o, v) => ((OnvifNetworkInterface)o).IPv6 = (IPv6NetworkInterface)v,
				null, null, () => new IPv6NetworkInterface(), () => new IPv6NetworkInterface(), null, null, null, null),
			new XmlMember(nameof(Extension), XmlMemberKind.Element, typeof(NetworkInterfaceExtension), typeof(NetworkInterfaceExtension), XmlValueKind.Contract, false, "Extension", "http://www.onvif.org/ver10/schema", 5, true,
				o => ((OnvifNetworkInterface)o).Extension, (o, v) => ((OnvifNetworkInterface)o).Extension = (NetworkInterfaceExtension)v,
				null, null, () => new NetworkInterfaceExtension(), () => new NetworkInterfaceExtension(), null, null, null, null),
			new XmlMember(nameof(AnyAttr), XmlMemberKind.AnyAttribute, typeof(System.Xml.XmlAttribute[]), typeof(System.Xml.XmlAttribute), XmlValueKind.XmlAttribute, true, "", null, 0, true,
				o => ((OnvifNetworkInterface)o).AnyAttr, (o, v) => ((OnvifNetworkInterface)o).AnyAttr = (System.Xml.XmlAttribute[])v,
				null, null, () => new System.Xml.XmlAttribute[0], null, n => new System.Xml.XmlAttribute[n], null, null, null),
		});
	}
}
