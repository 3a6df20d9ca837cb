/*
 * Models the ver10 schema behaviour element. It holds optional nested Removed, Idle and Extension
 * contracts, an optional Speed number, an optional Direction contract, and open content in Any and
 * AnyAttr. Serialization walks the members in their declared order and writes Speed only when its
 * companion flag is set. Deserialization routes each child by local name and namespace to a field,
 * builds nested contracts through ReadElementObject, and stores anything unmatched as raw XML. The
 * static member table mirrors the same seven members and carries the flag accessors alongside
 * Speed.
 */
using SharpOnvifCommon.Xml;

namespace SharpOnvifCommon.Onvif
{
	[global::System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
	public class Behaviour1 : XmlContract
	{
		private Behaviour1Removed removedField;
		private Behaviour1Idle idleField;
		private BehaviourExtension extensionField;
		/// <summary>
		/// A float cannot be null, so an absent Speed is shown by speedFieldSpecified being false,
		/// not by this value. A stored 0 alone says nothing about whether the element was present.
		/// </summary>
		private float speedField;
		/// <summary>
		/// Set to true whenever a Speed element is read. Assigning Speed through its property does
		/// not change it, so callers must also set SpeedSpecified for the value to be written.
		/// </summary>
		private bool speedFieldSpecified;
		private GeoOrientation directionField;
		private System.Xml.XmlElement[] anyField;
		private System.Xml.XmlAttribute[] anyAttrField;
		private static XmlMember[] s_xmlMembers;

		[global::System.Xml.Serialization.XmlElementAttribute(Order=0)]
		public Behaviour1Removed Removed
		{
			get
			{
				return this.removedField;
			}
			set
			{
				this.removedField = value;
			}
		}

		[global::System.Xml.Serialization.XmlElementAttribute(Order=1)]
		public Behaviour1Idle Idle
		{
			get
			{
				return this.idleField;
			}
			set
			{
				this.idleField = value;
			}
		}

		[global::System.Xml.Serialization.XmlElementAttribute(Order=2)]
		public BehaviourExtension Extension
		{
			get
			{
				return this.extensionField;
			}
			set
			{
				this.extensionField = value;
			}
		}

		[global::System.Xml.Serialization.XmlElementAttribute(Order=3)]
		public float Speed
		{
			get
			{
				return this.speedField;
			}
			set
			{
				this.speedField = value;
			}
		}

		/// <summary>
		/// Marked XmlIgnore so the flag never appears as an element. It only gates Speed in
		/// WriteXmlContent, and the member table reaches it through the Speed entry.
		/// </summary>
		[global::System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool SpeedSpecified
		{
			get
			{
				return this.speedFieldSpecified;
			}
			set
			{
				this.speedFieldSpecified = value;
			}
		}

		[global::System.Xml.Serialization.XmlElementAttribute(Order=4)]
		public GeoOrientation Direction
		{
			get
			{
				return this.directionField;
			}
			set
			{
				this.directionField = value;
			}
		}

		[global::System.Xml.Serialization.XmlAnyElementAttribute(Order=5)]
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
		/// This is the same type name as the humanbody Behaviour class; only the namespace below
		/// tells the two apart.
		/// </summary>
		protected override string XmlTypeName => "Behaviour";
		protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

		protected override void WriteXmlAttributes(IXmlWriter writer)
		{
			writer.WriteAnyAttributes(this.anyAttrField);
		}

		/// <summary>
		/// The calls run in schema element order: Removed, Idle, Extension, Speed, Direction, then
		/// Any, matching the Order values on the properties. Extension and Direction also pass a
		/// type namespace and name to WriteElement, while Removed and Idle pass null for both.
		/// </summary>
		protected override void WriteXmlContent(IXmlWriter writer)
		{
			writer.WriteElement("http://www.onvif.org/ver10/schema", "Removed", this.removedField, null, null);
			writer.WriteElement("http://www.onvif.org/ver10/schema", "Idle", this.idleField, null, null);
			writer.WriteElement("http://www.onvif.org/ver10/schema", "Extension", this.extensionField, "http://www.onvif.org/ver10/schema", "BehaviourExtension");
			// Example: Speed = 2.5 with SpeedSpecified false writes no Speed element at all. With
			// the flag true, writer.ToXml turns the float into its text form.
			if (this.speedFieldSpecified)
			{
				writer.WriteElementString("http://www.onvif.org/ver10/schema", "Speed", writer.ToXml(this.speedField));
			}
			writer.WriteElement("http://www.onvif.org/ver10/schema", "Direction", this.directionField, "http://www.onvif.org/ver10/schema", "GeoOrientation");
			writer.WriteAny(this.anyField);
		}

		protected override bool ReadXmlAttribute(IXmlReader reader)
		{
			reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
			return true;
		}

		/// <summary>
		/// Each recognized name must also carry the ver10 schema namespace. A match on name alone
		/// breaks out of the switch, and the element is kept in Any instead. Every path returns
		/// true, so no child element is left unhandled.
		/// </summary>
		protected override bool ReadXmlElement(IXmlReader reader)
		{
			switch (reader.LocalName)
			{
				case "Removed":
					if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
					{
						// ReadElementObject is given a factory for the nested contract type. Its
						// result replaces any earlier value, so a repeated Removed element keeps
						// only the last one.
						this.removedField = reader.ReadElementObject(() => new Behaviour1Removed());
						return true;
					}
					break;
				case "Idle":
					if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
					{
						this.idleField = reader.ReadElementObject(() => new Behaviour1Idle());
						return true;
					}
					break;
				case "Extension":
					if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
					{
						this.extensionField = reader.ReadElementObject(() => new BehaviourExtension());
						return true;
					}
					break;
				case "Speed":
					if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
					{
						// The text is parsed by reader.ToSingle before the flag is set. If parsing
						// throws, speedFieldSpecified keeps its earlier value.
						this.speedField = reader.ToSingle(reader.ReadElementText());
						this.speedFieldSpecified = true;
						return true;
					}
					break;
				case "Direction":
					if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
					{
						this.directionField = reader.ReadElementObject(() => new GeoOrientation());
						return true;
					}
					break;
			}
			reader.Append(ref this.anyField, reader.ReadAnyElement());
			return true;
		}

		/// <summary>
		/// Runs after all children and attributes have been read. Until then the raw arrays hold
		/// whatever Append has built so far.
		/// </summary>
		protected override void EndXmlRead(IXmlReader reader)
		{
			reader.Trim(ref this.anyField);
			reader.Trim(ref this.anyAttrField);
		}

		public static global::System.Collections.Generic.IReadOnlyList<XmlMember> GetXmlMembers()
		{
			// Once set, the array is returned without locking. On a first-call race,
			// EnsureInitialized keeps a single array even if BuildXmlMembers runs more than once.
			return s_xmlMembers ??= System.Threading.LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);
		}

		public override global::System.Collections.Generic.IReadOnlyList<XmlMember> XmlMembers => GetXmlMembers();

		public override XmlContract CreateXmlInstance()
		{
			return new Behaviour1();
		}

		/// <summary>
		/// Entries follow the property order, with Order values 0 to 5. Speed is the only entry
		/// given getter and setter delegates for its Specified flag; the others pass null in those
		/// positions. Each contract-valued entry gets factories that create a new instance of its
		/// type, while Speed's factories return 0f.
		/// </summary>
		private static XmlMember[] BuildXmlMembers()
		{
			return new XmlMember[]
				{
				new XmlMember(
					"Removed",
					XmlMemberKind.Element,
					typeof(Behaviour1Removed),
					typeof(Behaviour1Removed),
					XmlValueKind.Contract,
					false,
					"Removed",
					"http://www.onvif.org/ver10/schema",
					0,
					true,
					static o => ((Behaviour1)o).Removed,
					static (o, v) => ((Behaviour1)o).Removed = (Behaviour1Removed)v!,
					null,
					null,
					static () => new Behaviour1Removed(),
					static () => new Behaviour1Removed(),
					null,
					null,
					null,
					null),
				new XmlMember(
					"Idle",
					XmlMemberKind.Element,
					typeof(Behaviour1Idle),
					typeof(Behaviour1Idle),
					XmlValueKind.Contract,
					false,
					"Idle",
					"http://www.onvif.org/ver10/schema",
					1,
					true,
					static o => ((Behaviour1)o).Idle,
					static (o, v) => ((Behaviour1)o).Idle = (Behaviour1Idle)v!,
					null,
					null,
					static () => new Behaviour1Idle(),
					static () => new Behaviour1Idle(),
					null,
					null,
					null,
					null),
				new XmlMember(
					"Extension",
					XmlMemberKind.Element,
					typeof(BehaviourExtension),
					typeof(BehaviourExtension),
					XmlValueKind.Contract,
					false,
					"Extension",
					"http://www.onvif.org/ver10/schema",
					2,
					true,
					static o => ((Behaviour1)o).Extension,
					static (o, v) => ((Behaviour1)o).Extension = (BehaviourExtension)v!,
					null,
					null,
					static () => new BehaviourExtension(),
					static () => new BehaviourExtension(),
					null,
					null,
					null,
					null),
				new XmlMember(
					"Speed",
					XmlMemberKind.Element,
					typeof(float),
					typeof(float),
					XmlValueKind.Primitive,
					false,
					"Speed",
					"http://www.onvif.org/ver10/schema",
					3,
					true,
					static o => ((Behaviour1)o).Speed,
					static (o, v) => ((Behaviour1)o).Speed = (float)v!,
					static o => ((Behaviour1)o).SpeedSpecified,
					static (o, v) => ((Behaviour1)o).SpeedSpecified = v,
					static () => 0f,
					static () => 0f,
					null,
					null,
					null,
					null),
				new XmlMember(
					"Direction",
					XmlMemberKind.Element,
					typeof(GeoOrientation),
					typeof(GeoOrientation),
					XmlValueKind.Contract,
					false,
					"Direction",
					"http://www.onvif.org/ver10/schema",
					4,
					true,
					static o => ((Behaviour1)o).Direction,
					static (o, v) => ((Behaviour1)o).Direction = (GeoOrientation)v!,
					null,
					null,
					static () => new GeoOrientation(),
					static () => new GeoOrientation(),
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
					5,
					false,
					static o => ((Behaviour1)o).Any,
					static (o, v) => ((Behaviour1)o).Any = (System.Xml.XmlElement[])v!,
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
					static o => ((Behaviour1)o).AnyAttr,
					static (o, v) => ((Behaviour1)o).AnyAttr = (System.Xml.XmlAttribute[])v!,
					null,
					null,
					static () => new System.Xml.XmlAttribute[0],
					null,
					static n => new System.Xml.XmlAttribute[n],
					null,
					null,
					null),
				};
		}
	}
}
