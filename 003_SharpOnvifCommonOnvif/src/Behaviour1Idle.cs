/*
 * Holds an element whose entire content is open. Every child element is captured as a raw
 * XmlElement and written back through WriteAny. The type has no named members and no attribute
 * handling of its own.
 */
using SharpOnvifCommon.Xml;

namespace SharpOnvifCommon.Onvif
{
	public class Behaviour1Idle : XmlContract
	{
		private System.Xml.XmlElement[] anyField;

		private static XmlMember[] s_xmlMembers;

		[global::System.Xml.Serialization.XmlAnyElementAttribute(Order=0)]
		public System.Xml.XmlElement[] Any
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

		protected override void WriteXmlContent(IXmlWriter writer)
		{
			writer.WriteAny(this.anyField);
		}

		/// <summary>
		/// No name or namespace is checked, so every child is appended to Any and reported as
		/// handled.
		/// </summary>
		protected override bool ReadXmlElement(IXmlReader reader)
		{
			reader.Append(ref this.anyField, reader.ReadAnyElement());
			return true;
		}

		/// <summary>
		/// The Any array is passed to reader.Trim only once all children have been appended.
		/// </summary>
		protected override void EndXmlRead(IXmlReader reader)
		{
			reader.Trim(ref this.anyField);
		}

		public static global::System.Collections.Generic.IReadOnlyList<XmlMember> GetXmlMembers()
		{
			return s_xmlMembers ??= System.Threading.LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);
		}

		public override global::System.Collections.Generic.IReadOnlyList<XmlMember> XmlMembers => GetXmlMembers();

		public override XmlContract CreateXmlInstance()
		{
			return new Behaviour1Idle();
		}

		private static XmlMember[] BuildXmlMembers()
		{
			return
			[
				new XmlMember(
					"Any",
					XmlMemberKind.AnyElement,
					typeof(System.Xml.XmlElement[]),
					typeof(System.Xml.XmlElement),
					XmlValueKind.XmlElement,
					true,
					"",
					null,
					0,
					false,
					static o => ((Behaviour1Idle)o).Any,
					static (o, v) => ((Behaviour1Idle)o).Any = (System.Xml.XmlElement[])v!,
					null,
					null,
					static () => new System.Xml.XmlElement[0],
					null,
					static n => new System.Xml.XmlElement[n],
					null,
					null,
					null),
			];
		}
	}
}
