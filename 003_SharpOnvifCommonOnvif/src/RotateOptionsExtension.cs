/*
 * Holds the open-ended extension content of rotate options as an array of raw XML elements, and
 * moves it to and from XML through the XmlContract hooks. Writing passes the whole array to
 * writer.WriteAny. Reading appends each child element to the same array, whatever its name or
 * namespace, and EndXmlRead passes the array to reader.Trim. A static member table is built on
 * demand, shared by all instances, and describes the single Any member for code that works from
 * metadata.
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
	public class RotateOptionsExtension : XmlContract 
	{
		
		private System.Xml.XmlElement[] anyField;
		private static XmlMember[] s_xmlMembers;
		
		[System.Xml.Serialization.XmlAnyElementAttribute(Namespace="http://www.onvif.org/ver10/schema", Order=0)]
		public System.Xml.XmlElement[] Any {
			get {
				return this.anyField;
			}
			set {
				this.anyField = value;
			}
		}

		protected override string XmlTypeName { get { return "RotateOptionsExtension"; } }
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
		
		public static IReadOnlyList<XmlMember> GetXmlMembers()
		{
			// CompareExchange stores the new table only while the field is still null and returns
			// the earlier value, so a null result means this thread stored it and ?? falls back to
			// that array. Several threads calling at the same time may each run BuildXmlMembers,
			// but every caller gets the one array that was stored.
			return s_xmlMembers ??= Interlocked.CompareExchange(ref s_xmlMembers, BuildXmlMembers(), null) ?? s_xmlMembers;
		}

		public override IReadOnlyList<XmlMember> XmlMembers => GetXmlMembers();

		public override XmlContract CreateXmlInstance() => new RotateOptionsExtension();

		private static XmlMember[] BuildXmlMembers()
		{
			return new[] {
				new XmlMember("Any", XmlMemberKind.AnyElement, typeof(System.Xml.XmlElement[]), typeof(System.Xml.XmlElement), XmlValueKind.XmlElement, true, "", null, 0, false,
					static o => ((RotateOptionsExtension)o).Any,
					static (o, v) => ((RotateOptionsExtension)o).Any = (System.Xml.XmlElement[])v,
					null, null,
					() => new System.Xml.XmlElement[0],
					null,
					static n => new System.Xml.XmlElement[n],
					null, null, null),
			};
		}
	}
}
