/*
 * Maps the ONVIF H264Options schema type to and from XML by hand. WriteXmlContent emits the five
 * child elements in schema order, and ReadXmlElement assigns each recognised child to its backing
 * field. EndXmlRead runs once reading ends and calls Trim on the two arrays that ReadXmlElement
 * grows with Append. A static table of XmlMember descriptors, built lazily and shared by all
 * instances, describes the same five members with getters, setters and factories, so it must stay
 * in step with the read and write code. H264Options2 derives from this class and extends both
 * paths.
 */
using System;
using System.Xml;
using System.Xml.Serialization;
using SharpOnvifCommon.Xml;

namespace SharpOnvifCommon.Onvif {
	/// <summary>
	/// XmlInclude lets XmlSerializer accept an H264Options2 instance wherever this type is
	/// declared.
	/// </summary>
	[System.Xml.Serialization.XmlInclude(typeof(H264Options2))]
	[System.Xml.Serialization.XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
	public class H264Options : SharpOnvifCommon.Xml.XmlContract {
		
		/// <summary>
		/// Null until the first ResolutionsAvailable element is read; ReadXmlElement then grows it
		/// one item per element.
		/// </summary>
		private VideoResolution[] resolutionsAvailableField;

		private IntRange govLengthRangeField;

		private IntRange frameRateRangeField;

		private IntRange encodingIntervalRangeField;

		/// <summary>
		/// Kept as enum values; they become text only in WriteXmlContent through EnumXml.ToXml, and
		/// come back through EnumXml.ParseH264Profile.
		/// </summary>
		private H264Profile[] h264ProfilesSupportedField;

		/// <summary>
		/// The Order values 0 to 4 match the order WriteXmlContent writes and the order values in
		/// BuildXmlMembers, so changing one means changing the others.
		/// </summary>
		[System.Xml.Serialization.XmlElementAttribute("ResolutionsAvailable", Order = 0)]
		public VideoResolution[] ResolutionsAvailable {
			get {
				return this.resolutionsAvailableField;
			}
			set {
				this.resolutionsAvailableField = value;
			}
		}
		
		[System.Xml.Serialization.XmlElementAttribute(Order=1)]
		public IntRange GovLengthRange {
			get {
				return this.govLengthRangeField;
			}
			set {
				this.govLengthRangeField = value;
			}
		}
		
		[System.Xml.Serialization.XmlElementAttribute(Order=2)]
		public IntRange FrameRateRange {
			get {
				return this.frameRateRangeField;
			}
			set {
				this.frameRateRangeField = value;
			}
		}
		
		[System.Xml.Serialization.XmlElementAttribute(Order=3)]
		public IntRange EncodingIntervalRange {
			get {
				return this.encodingIntervalRangeField;
			}
			set {
				this.encodingIntervalRangeField = value;
			}
		}
		
		[System.Xml.Serialization.XmlElementAttribute("H264ProfilesSupported", Order = 4)]
		public H264Profile[] H264ProfilesSupported {
			get {
				return this.h264ProfilesSupportedField;
			}
			set {
				this.h264ProfilesSupportedField = value;
			}
		}

		protected override string XmlTypeName { get { return "H264Options"; } }

		protected override string XmlTypeNamespace { get { return "http://www.onvif.org/ver10/schema"; } }

		/// <summary>
		/// Each array item becomes its own repeated element with the array's name, so a three-item
		/// ResolutionsAvailable array yields three ResolutionsAvailable elements and a null array
		/// yields none. The three ranges are passed to WriteElement without a null check.
		/// </summary>
		protected override void WriteXmlContent(SharpOnvifCommon.Xml.IXmlWriter writer) {
			if ((this.resolutionsAvailableField != null)) {
				int i = 0;
				for (; (i < this.resolutionsAvailableField.Length); i = (i + 1)) {
					writer.WriteElement("http://www.onvif.org/ver10/schema", "ResolutionsAvailable", resolutionsAvailableField[i], "http://www.onvif.org/ver10/schema", "VideoResolution");
				}
			}
			writer.WriteElement("http://www.onvif.org/ver10/schema", "GovLengthRange", govLengthRangeField, "http://www.onvif.org/ver10/schema", "IntRange");
			writer.WriteElement("http://www.onvif.org/ver10/schema", "FrameRateRange", frameRateRangeField, "http://www.onvif.org/ver10/schema", "IntRange");
			writer.WriteElement("http://www.onvif.org/ver10/schema", "EncodingIntervalRange", encodingIntervalRangeField, "http://www.onvif.org/ver10/schema", "IntRange");
			if ((this.h264ProfilesSupportedField != null)) {
				int i0 = 0;
				for (; (i0 < this.h264ProfilesSupportedField.Length); i0 = (i0 + 1)) {
					// Profiles are written as plain element text converted by EnumXml.ToXml, not
					// as typed objects.
					writer.WriteElementString("http://www.onvif.org/ver10/schema", "H264ProfilesSupported", EnumXml.ToXml(h264ProfilesSupportedField[i0]));
				}
			}
		}

		/// <summary>
		/// Returns true once it has consumed the current child element into a field. A known local
		/// name in a namespace other than the ONVIF schema falls through to false, as does any
		/// unknown name. H264Options2 turns that false into capture in its Any array.
		/// </summary>
		protected override bool ReadXmlElement(SharpOnvifCommon.Xml.IXmlReader reader) {
			switch (reader.LocalName) {
				case "ResolutionsAvailable":
					if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema")) {
						// Append adds the newly read VideoResolution, so repeated elements
						// accumulate instead of replacing each other.
						reader.Append(ref this.resolutionsAvailableField, reader.ReadElementObject(() => new VideoResolution()));
						return true;
					}
					break;
				case "GovLengthRange":
					if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema")) {
						// Single-valued: a repeated GovLengthRange element overwrites the earlier
						// value.
						this.govLengthRangeField = reader.ReadElementObject(() => new IntRange());
						return true;
					}
					break;
				case "FrameRateRange":
					if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema")) {
						this.frameRateRangeField = reader.ReadElementObject(() => new IntRange());
						return true;
					}
					break;
				case "EncodingIntervalRange":
					if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema")) {
						this.encodingIntervalRangeField = reader.ReadElementObject(() => new IntRange());
						return true;
					}
					break;
				case "H264ProfilesSupported":
					if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema")) {
						// The element text is parsed into an H264Profile before it is appended.
						reader.Append(ref this.h264ProfilesSupportedField, EnumXml.ParseH264Profile(reader.ReadElementText()));
						return true;
					}
					break;
			}
			return false;
		}

		/// <summary>
		/// Runs after all child elements are read. Every array that ReadXmlElement fills through
		/// Append is passed to Trim here, so a new array member needs a matching Trim call.
		/// </summary>
		protected override void EndXmlRead(SharpOnvifCommon.Xml.IXmlReader reader) {
			reader.Trim(ref this.resolutionsAvailableField);
			reader.Trim(ref this.h264ProfilesSupportedField);
		}

		private static SharpOnvifCommon.Xml.XmlMember[] s_xmlMembers;

		/// <summary>
		/// EnsureInitialized builds the table on first use and publishes it thread-safely; under a
		/// race BuildXmlMembers may run more than once, but only one array is kept. H264Options2
		/// calls this to get the base part of its own table.
		/// </summary>
		public static System.Collections.Generic.IReadOnlyList<SharpOnvifCommon.Xml.XmlMember> GetXmlMembers() {
			return System.Threading.LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);
		}

		/// <summary>
		/// Routes the instance property to the static table, so a caller holding an XmlContract
		/// reference gets the table of the runtime type.
		/// </summary>
		public override System.Collections.Generic.IReadOnlyList<SharpOnvifCommon.Xml.XmlMember> XmlMembers { get { return GetXmlMembers(); } }

		/// <summary>
		/// Returns a blank instance of this exact type; H264Options2 overrides it to return its own
		/// type.
		/// </summary>
		public override SharpOnvifCommon.Xml.XmlContract CreateXmlInstance() { return new H264Options(); }

		/// <summary>
		/// Each descriptor repeats the element name, namespace, order and CLR types used by the
		/// read and write methods. The array members supply arrayFactory(n) to size an array and
		/// itemFactory for a default item. For profiles the default item is H264Profile.Baseline,
		/// and itemEnums lists the allowed values.
		/// </summary>
		private static SharpOnvifCommon.Xml.XmlMember[] BuildXmlMembers() {
			return new SharpOnvifCommon.Xml.XmlMember[] {
				new SharpOnvifCommon.Xml.XmlMember("ResolutionsAvailable", SharpOnvifCommon.Xml.XmlMemberKind.Element, typeof(VideoResolution[]), typeof(VideoResolution), SharpOnvifCommon.Xml.XmlValueKind.Contract, true, "ResolutionsAvailable", "http://www.onvif.org/ver10/schema", order: 0, anyAttribute: false, getter: (o) => ((H264Options)o).ResolutionsAvailable, setter: (o, v) => ((H264Options)o).ResolutionsAvailable = ((VideoResolution[])v), arrayGetter: null, arraySetter: null, arrayEmptyFactory: () => new VideoResolution[] {}, itemFactory: () => new VideoResolution(), arrayFactory: (n) => new VideoResolution[n], itemEnums: null, enumConverter: null, rankEnumParser: null),
				new SharpOnvifCommon.Xml.XmlMember("GovLengthRange", SharpOnvifCommon.Xml.XmlMemberKind.Element, typeof(IntRange), typeof(IntRange), SharpOnvifCommon.Xml.XmlValueKind.Contract, false, "GovLengthRange", "http://www.onvif.org/ver10/schema", order: 1, anyAttribute: false, getter: (o) => ((H264Options)o).GovLengthRange, setter: (o, v) => ((H264Options)o).GovLengthRange = ((IntRange)v), arrayGetter: null, arraySetter: null, arrayEmptyFactory: () => new IntRange(), itemFactory: () => new IntRange(), arrayFactory: null, itemEnums: null, enumConverter: null, rankEnumParser: null),
				new SharpOnvifCommon.Xml.XmlMember("FrameRateRange", SharpOnvifCommon.Xml.XmlMemberKind.Element, typeof(IntRange), typeof(IntRange), SharpOnvifCommon.Xml.XmlValueKind.Contract, false, "FrameRateRange", "http://www.onvif.org/ver10/schema", order: 2, anyAttribute: false, getter: (o) => ((H264Options)o).FrameRateRange, setter: (o, v) => ((H264Options)o).FrameRateRange = ((IntRange)v), arrayGetter: null, arraySetter: null, arrayEmptyFactory: () => new IntRange(), itemFactory: () => new IntRange(), arrayFactory: null, itemEnums: null, enumConverter: null, rankEnumParser: null),
				new SharpOnvifCommon.Xml.XmlMember("EncodingIntervalRange", SharpOnvifCommon.Xml.XmlMemberKind.Element, typeof(IntRange), typeof(IntRange), SharpOnvifCommon.Xml.XmlValueKind.Contract, false, "EncodingIntervalRange", "http://www.onvif.org/ver10/schema", order: 3, anyAttribute: false, getter: (o) => ((H264Options)o).EncodingIntervalRange, setter: (o, v) => ((H264Options)o).EncodingIntervalRange = ((IntRange)v), arrayGetter: null, arraySetter: null, arrayEmptyFactory: () => new IntRange(), itemFactory: () => new IntRange(), arrayFactory: null, itemEnums: null, enumConverter: null, rankEnumParser: null),
				new SharpOnvifCommon.Xml.XmlMember("H264ProfilesSupported", SharpOnvifCommon.Xml.XmlMemberKind.Element, typeof(H264Profile[]), typeof(H264Profile), SharpOnvifCommon.Xml.XmlValueKind.Enum, true, "H264ProfilesSupported", "http://www.onvif.org/ver10/schema", order: 4, anyAttribute: false, getter: (o) => ((H264Options)o).H264ProfilesSupported, setter: (o, v) => ((H264Options)o).H264ProfilesSupported = ((H264Profile[])v), arrayGetter: null, arraySetter: null, arrayEmptyFactory: () => new H264Profile[] {}, itemFactory: () => H264Profile.Baseline, arrayFactory: (n) => new H264Profile[n], itemEnums: () => EnumXml.ValuesOfH264Profile(), enumConverter: null, rankEnumParser: null),
			};
		}
	}
}
