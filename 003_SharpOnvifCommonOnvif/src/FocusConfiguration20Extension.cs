/*
 * Holds the open-ended extension content of a focus configuration as a raw array of XML elements,
 * so any child element is kept without being interpreted. Reading appends each child element to
 * the array, and a trim runs when reading ends; writing emits the stored elements again, and a
 * member table built on first use describes the single array member.
 */
namespace SharpOnvifCommon.Onvif
{
	using System;
	using System.Collections.Generic;
	using System.Threading;
	using System.Xml;
	using System.Xml.Serialization;
	using SharpOnvifCommon;
	using SharpOnvifCommon.Xml;
	

	[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
	public class FocusConfiguration20Extension : XmlContract {
		
		/// <summary>
		/// Stays null until a child element is read or the property is set; the member table
		/// supplies an empty array as its default value.
		/// </summary>
		private System.Xml.XmlElement[] anyField;
		
		[System.Xml.Serialization.XmlAnyElementAttribute(Order=0)]
		public System.Xml.XmlElement[] Any {
			get {
				return this.anyField;
			}
			set {
				this.anyField = value;
			}
		}

		protected override string XmlTypeName => "FocusConfiguration20Extension";
		protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";
		
		protected override void WriteXmlContent(IXmlWriter writer) {
			writer.WriteAny(this.anyField);
		}
		
		protected override bool ReadXmlElement(IXmlReader reader) {
			// Takes every child element whatever its name or namespace, so this method always
			// reports the element as consumed.
			reader.Append(ref this.anyField, reader.ReadAnyElement());
			return true;
		}
		
		protected override void EndXmlRead(IXmlReader reader) {
			reader.Trim(ref this.anyField);
		}
		
		private static XmlMember[] s_xmlMembers;
		
		public static IReadOnlyList<XmlMember> GetXmlMembers()
		{
			return s_xmlMembers ?? LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);
		}

		public override IReadOnlyList<XmlMember> XmlMembers => GetXmlMembers();

		public override XmlContract CreateXmlInstance() => new FocusConfiguration20Extension();

		private static XmlMember[] BuildXmlMembers()
		{
			return
			[
			new XmlMember("Any", XmlMemberKind.AnyElement, typeof(System.Xml.XmlElement[]), typeof(System.Xml.XmlElement),
				XmlValueKind.XmlElement, isArray: true, defaultNamespace: "", order: 0, nameIsEmpty: false,
				getter: o => ((FocusConfiguration20Extension)o).Any,
				setter: (o, v) => ((FocusConfiguration20Extension)o).Any = (System.Xml.XmlElement[])v,
				defaultValueFactory: () => new System.Xml.XmlElement[0],
				arrayFactory: n => new System.Xml.XmlElement[n]
			)
			];
		}
	}
}
