/*
 * Acts as an extension container in the ONVIF schema namespace whose only content is arbitrary
 * child elements. ReadXmlElement sends every child, whatever its name, into anyField. EndXmlRead
 * passes that array to reader.Trim, and WriteXmlContent writes it back through WriteAny. The class
 * overrides no attribute hooks.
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
	public class GenericEapPwdConfigurationExtension : XmlContract
    {
		private XmlElement[] anyField;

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
		protected override string XmlTypeName => "GenericEapPwdConfigurationExtension";
		protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";
		protected override void WriteXmlContent(IXmlWriter writer)
		{
			writer.WriteAny(anyField);
		}
		protected override bool ReadXmlElement(IXmlReader reader)
		{
			// With no name or namespace check, each child element lands in anyField and the method
			// always returns true.
			reader.Append(ref anyField, reader.ReadAnyElement());
			return true;
		}
		protected override void EndXmlRead(IXmlReader reader)
		{
			reader.Trim(ref anyField);
		}
		public static IReadOnlyList<XmlMember> GetXmlMembers()
		{
			// Returns the cached table once built. Under a race BuildXmlMembers may run more than
			// once, but only one array is kept.
			return s_xmlMembers ?? LazyInitializer.EnsureInitialized(ref s_xmlMembers,
BuildXmlMembers);
		}
		private static XmlMember[] BuildXmlMembers() => new XmlMember[]
		{
			new XmlMember("Any", XmlMemberKind.AnyElement, typeof(XmlElement[]), typeof(XmlElement), XmlValueKind.XmlElement, true, "", null, 0, false,
				o => ((GenericEapPwdConfigurationExtension)o).Any,
				(o, v) => ((GenericEapPwdConfigurationExtension)o).Any = (XmlElement[])v,
				null, null,
				() => new XmlElement[0],
				null, n => new XmlElement[n], null, null, null)
		};
		private static XmlMember[] s_xmlMembers;

		public override IReadOnlyList<XmlMember> XmlMembers => GetXmlMembers();

		public override XmlContract CreateXmlInstance()
		{
			// Returns a fresh instance with anyField null, ready to be filled by a read.
			return new GenericEapPwdConfigurationExtension();
		}
	}
}
