/*
 * Models a human-body behaviour record with three optional text children in the humanbody
 * analytics namespace, plus open content. Any other child element and every attribute are kept as
 * raw XML nodes rather than dropped. Writing follows the declared element order: Smoking,
 * UsingMobile, Activity, then the captured elements. Reading sorts each incoming child by local
 * name and namespace into either a field or the Any array. BuildXmlMembers describes the same five
 * members as metadata that is built once and returned to every instance.
 */
using SharpOnvifCommon.Xml;

namespace SharpOnvifCommon.Onvif
{
	[global::System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver20/analytics/humanbody")]
	public class Behaviour : XmlContract
	{
		private string smokingField;

		private string usingMobileField;

		private string activityField;

		private System.Xml.XmlElement[] anyField;

		private System.Xml.XmlAttribute[] anyAttrField;

		private static XmlMember[] s_xmlMembers;

		[global::System.Xml.Serialization.XmlElementAttribute(Order=0)]
		public string Smoking
		{
			get
			{
				return this.smokingField;
			}
			set
			{
				this.smokingField = value;
			}
		}

		[global::System.Xml.Serialization.XmlElementAttribute(Order=1)]
		public string UsingMobile
		{
			get
			{
				return this.usingMobileField;
			}
			set
			{
				this.usingMobileField = value;
			}
		}

		[global::System.Xml.Serialization.XmlElementAttribute(Order=2)]
		public string Activity
		{
			get
			{
				return this.activityField;
			}
			set
			{
				this.activityField = value;
			}
		}

		[global::System.Xml.Serialization.XmlAnyElementAttribute(Order=3)]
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

		[global::System.Xml.Serialization.XmlAnyAttributeAttribute()]
		public System.Xml.XmlAttribute[] AnyAttr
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

		/// <summary>
		/// The type is identified by this name together with the namespace below. Behaviour1 uses
		/// the same name "Behaviour" under a different namespace.
		/// </summary>
		protected override string XmlTypeName => "Behaviour";
		protected override string XmlTypeNamespace => "http://www.onvif.org/ver20/analytics/humanbody";

		protected override void WriteXmlAttributes(IXmlWriter writer)
		{
			writer.WriteAnyAttributes(this.anyAttrField);
		}

		protected override void WriteXmlContent(IXmlWriter writer)
		{
			writer.WriteElementString("http://www.onvif.org/ver20/analytics/humanbody", "Smoking", this.smokingField);
			writer.WriteElementString("http://www.onvif.org/ver20/analytics/humanbody", "UsingMobile", this.usingMobileField);
			writer.WriteElementString("http://www.onvif.org/ver20/analytics/humanbody", "Activity", this.activityField);
			writer.WriteAny(this.anyField);
		}

		/// <summary>
		/// Every attribute lands in AnyAttr and is always reported as handled, since this type
		/// declares no named attributes of its own.
		/// </summary>
		protected override bool ReadXmlAttribute(IXmlReader reader)
		{
			reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
			return true;
		}

		/// <summary>
		/// A known local name matches only when its namespace is the humanbody one. Otherwise the
		/// case breaks out of the switch and the element falls through to the Any capture, so a
		/// Smoking element in another namespace ends up in Any rather than in Smoking. Every path
		/// returns true, so each child element is consumed here.
		/// </summary>
		protected override bool ReadXmlElement(IXmlReader reader)
		{
			switch (reader.LocalName)
			{
				case "Smoking":
					if (reader.NamespaceUri == "http://www.onvif.org/ver20/analytics/humanbody")
					{
						this.smokingField = reader.ReadElementText();
						return true;
					}
					break;
				case "UsingMobile":
					if (reader.NamespaceUri == "http://www.onvif.org/ver20/analytics/humanbody")
					{
						this.usingMobileField = reader.ReadElementText();
						return true;
					}
					break;
				case "Activity":
					if (reader.NamespaceUri == "http://www.onvif.org/ver20/analytics/humanbody")
					{
						this.activityField = reader.ReadElementText();
						return true;
					}
					break;
			}
			reader.Append(ref this.anyField, reader.ReadAnyElement());
			return true;
		}

		/// <summary>
		/// Both raw arrays are passed to reader.Trim only after reading ends, because Append is
		/// called once per node while reading.
		/// </summary>
		protected override void EndXmlRead(IXmlReader reader)
		{
			reader.Trim(ref this.anyField);
			reader.Trim(ref this.anyAttrField);
		}

		public static global::System.Collections.Generic.IReadOnlyList<XmlMember> GetXmlMembers()
		{
			// The ??= skips the LazyInitializer call once the array is set. If several threads
			// race on the first call, EnsureInitialized publishes a single shared array, though
			// BuildXmlMembers may run more than once.
			return s_xmlMembers ??= System.Threading.LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);
		}

		public override global::System.Collections.Generic.IReadOnlyList<XmlMember> XmlMembers => GetXmlMembers();

		public override XmlContract CreateXmlInstance()
		{
			return new Behaviour();
		}

		private static XmlMember[] BuildXmlMembers()
		{
			// The integer in each element entry matches that property's XmlElement Order (0 to 3).
			// AnyAttr, being an attribute, uses 0. The two array-valued members also get one
			// factory for an empty array and one for an array of a given length.
			return
			[
				new XmlMember(
					"Smoking",
					XmlMemberKind.Element,
					typeof(string),
					typeof(string),
					XmlValueKind.Primitive,
					false,
					"Smoking",
					"http://www.onvif.org/ver20/analytics/humanbody",
					0,
					true,
					static o => ((Behaviour)o).Smoking,
					static (o, v) => ((Behaviour)o).Smoking = (string)v!,
					null,
					null,
					null,
					null,
					null,
					null,
					null,
					null),
				new XmlMember(
					"UsingMobile",
					XmlMemberKind.Element,
					typeof(string),
					typeof(string),
					XmlValueKind.Primitive,
					false,
					"UsingMobile",
					"http://www.onvif.org/ver20/analytics/humanbody",
					1,
					true,
					static o => ((Behaviour)o).UsingMobile,
					static (o, v) => ((Behaviour)o).UsingMobile = (string)v!,
					null,
					null,
					null,
					null,
					null,
					null,
					null,
					null),
				new XmlMember(
					"Activity",
					XmlMemberKind.Element,
					typeof(string),
					typeof(string),
					XmlValueKind.Primitive,
					false,
					"Activity",
					"http://www.onvif.org/ver20/analytics/humanbody",
					2,
					true,
					static o => ((Behaviour)o).Activity,
					static (o, v) => ((Behaviour)o).Activity = (string)v!,
					null,
					null,
					null,
					null,
					null,
					null,
					null,
					null),
				new XmlMember(
					"Any",
					XmlMemberKind.AnyElement,
					typeof(System.Xml.XmlElement[]),
					typeof(System.Xml.XmlElement),
					XmlValueKind.XmlElement,
					true,
					"",
					null,
					3,
					false,
					static o => ((Behaviour)o).Any,
					static (o, v) => ((Behaviour)o).Any = (System.Xml.XmlElement[])v!,
					null,
					null,
					static () => new System.Xml.XmlElement[0],
					null,
					static n => new System.Xml.XmlElement[n],
					null,
					null,
					null),
				new XmlMember(
					"AnyAttr",
					XmlMemberKind.AnyAttribute,
					typeof(System.Xml.XmlAttribute[]),
					typeof(System.Xml.XmlAttribute),
					XmlValueKind.XmlAttribute,
					true,
					"",
					null,
					0,
					true,
					static o => ((Behaviour)o).AnyAttr,
					static (o, v) => ((Behaviour)o).AnyAttr = (System.Xml.XmlAttribute[])v!,
					null,
					null,
					static () => new System.Xml.XmlAttribute[0],
					null,
					static n => new System.Xml.XmlAttribute[n],
					null,
					null,
					null),
			];
		}
	}
}
