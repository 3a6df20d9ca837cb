/*
 * Carries the extension point of a rule engine configuration as a bare array of XML elements, with
 * no named members of its own. Every child element read is appended to anyField, in any namespace.
 * Writing hands the array back to writer.WriteAny, and EndXmlRead passes it to reader.Trim. Unlike
 * RotateOptionsExtension, its XmlAnyElementAttribute names no namespace.
 */
using System;
using SharpOnvifCommon.Xml;
using System.Collections.Generic;
using System.Threading;
using System.Xml;

namespace SharpOnvifCommon.Onvif
{
	[System.SerializableAttribute()]
	[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
	public class RuleEngineConfigurationExtension : XmlContract 
	{
		
		private System.Xml.XmlElement[] anyField;
		private static XmlMember[] s_xmlMembers;
		
		[System.Xml.Serialization.XmlAnyElementAttribute(Order=0)]
		public System.Xml.XmlElement[] Any {
			get {
				return this.anyField;
			}
			set {
				this.anyField = value;
			}
		}

		protected override string XmlTypeName { get { return "RuleEngineConfigurationExtension"; } }
		protected override string XmlTypeNamespace { get { return "http://www.onvif.org/ver10/schema"; } }
		
		protected override void WriteXmlContent(IXmlWriter writer)
		{
			writer.WriteAny(this.anyField);
		}
		
		protected override bool ReadXmlElement(IXmlReader reader)
		{
			// Because this returns true for every element, no child element is ever rejected here.
			reader.Append(ref this.anyField, reader.ReadAnyElement());
			return true;
		}
		
		protected override void EndXmlRead(IXmlReader reader)
		{
			reader.Trim(ref this.anyField);
		}
		
		public static IReadOnlyList<XmlMember> GetXmlMembers()
		{
			return s_xmlMembers ??= Interlocked.CompareExchange(ref s_xmlMembers, BuildXmlMembers(), null) ?? s_xmlMembers;
		}

		public override IReadOnlyList<XmlMember> XmlMembers => GetXmlMembers();

		public override XmlContract CreateXmlInstance() => new RuleEngineConfigurationExtension();

		private static XmlMember[] BuildXmlMembers()
		{
			return new[] {
				new XmlMember("Any", XmlMemberKind.AnyElement, typeof(System.Xml.XmlElement[]), typeof(System.Xml.XmlElement), XmlValueKind.XmlElement, true, "", null, 0, false,
					static o => ((RuleEngineConfigurationExtension)o).Any,
					static (o, v) => ((RuleEngineConfigurationExtension)o).Any = (System.Xml.XmlElement[])v,
					null, null,
					() => new System.Xml.XmlElement[0],
					null,
					static n => new System.Xml.XmlElement[n],
					null, null, null),
			};
		}
	}
}
