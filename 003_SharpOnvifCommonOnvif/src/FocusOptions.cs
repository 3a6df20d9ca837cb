/*
 * Lists the focus capabilities a device reports: the supported automatic focus modes plus ranges
 * for default speed, near limit and far limit. Writing emits each mode as its own AutoFocusModes
 * element, then the three FloatRange elements, in the order set by the Order values 0 to 3.
 * Reading matches child elements by local name and schema namespace, appends each mode to the
 * array and parses each range as a nested contract, then EndXmlRead trims the mode array once all
 * children are read. A lazily built member table gives the same four members generic access.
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
	public class FocusOptions : XmlContract {
		
		/// <summary>
		/// Null until a mode is read or assigned; repeated AutoFocusModes elements each add one
		/// entry.
		/// </summary>
		private AutoFocusMode[] autoFocusModesField;
		
		private FloatRange defaultSpeedField;
		
		private FloatRange nearLimitField;
		
		private FloatRange farLimitField;
		
		[System.Xml.Serialization.XmlElementAttribute("AutoFocusModes", Order=0)]
		public AutoFocusMode[] AutoFocusModes {
			get {
				return this.autoFocusModesField;
			}
			set {
				this.autoFocusModesField = value;
			}
		}
		
		[System.Xml.Serialization.XmlElementAttribute(Order=1)]
		public FloatRange DefaultSpeed {
			get {
				return this.defaultSpeedField;
			}
			set {
				this.defaultSpeedField = value;
			}
		}
		
		[System.Xml.Serialization.XmlElementAttribute(Order=2)]
		public FloatRange NearLimit {
			get {
				return this.nearLimitField;
			}
			set {
				this.nearLimitField = value;
			}
		}
		
		[System.Xml.Serialization.XmlElementAttribute(Order=3)]
		public FloatRange FarLimit {
			get {
				return this.farLimitField;
			}
			set {
				this.farLimitField = value;
			}
		}

		protected override string XmlTypeName => "FocusOptions";
		protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";
		
		protected override void WriteXmlContent(IXmlWriter writer) {
			// A null array writes no mode elements, and so does an empty one; an array of two
			// modes becomes two sibling AutoFocusModes elements, each holding the text
			// EnumXml.ToXml produces for that value.
			if ((this.autoFocusModesField != null)) {
				for (int i = 0; (i < this.autoFocusModesField.Length); i = (i + 1)) {
					writer.WriteElementString("http://www.onvif.org/ver10/schema", "AutoFocusModes", EnumXml.ToXml(this.autoFocusModesField[i]));
				}
			}
			writer.WriteElement("http://www.onvif.org/ver10/schema", "DefaultSpeed", this.defaultSpeedField, "http://www.onvif.org/ver10/schema", "FloatRange");
			writer.WriteElement("http://www.onvif.org/ver10/schema", "NearLimit", this.nearLimitField, "http://www.onvif.org/ver10/schema", "FloatRange");
			writer.WriteElement("http://www.onvif.org/ver10/schema", "FarLimit", this.farLimitField, "http://www.onvif.org/ver10/schema", "FloatRange");
		}
		
		protected override bool ReadXmlElement(IXmlReader reader) {
			switch (reader.LocalName) {
			case "AutoFocusModes":
				if (reader.NamespaceUri != "http://www.onvif.org/ver10/schema") { break; }
				// Modes are not packed into one element: each AutoFocusModes element carries one
				// value, parsed from its text by EnumXml.ParseAutoFocusMode, so the array grows by
				// one per element read.
				reader.Append(ref this.autoFocusModesField, EnumXml.ParseAutoFocusMode(reader.ReadElementText()));
				return true;
			case "DefaultSpeed":
				if (reader.NamespaceUri != "http://www.onvif.org/ver10/schema") { break; }
				this.defaultSpeedField = reader.ReadElementObject<FloatRange>(() => new FloatRange());
				return true;
			case "NearLimit":
				if (reader.NamespaceUri != "http://www.onvif.org/ver10/schema") { break; }
				this.nearLimitField = reader.ReadElementObject<FloatRange>(() => new FloatRange());
				return true;
			case "FarLimit":
				if (reader.NamespaceUri != "http://www.onvif.org/ver10/schema") { break; }
				this.farLimitField = reader.ReadElementObject<FloatRange>(() => new FloatRange());
				return true;
			}
			// Reached for an unknown local name or for a known name outside the schema namespace,
			// telling the caller that this type did not consume the element.
			return false;
		}
		
		protected override void EndXmlRead(IXmlReader reader) {
			// Runs after all child elements and pairs with the Append calls above; it touches only
			// the mode array, since the three ranges are single values.
			reader.Trim(ref this.autoFocusModesField);
		}
		
		private static XmlMember[] s_xmlMembers;
		
		public static IReadOnlyList<XmlMember> GetXmlMembers()
		{
			return s_xmlMembers ?? LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);
		}

		public override IReadOnlyList<XmlMember> XmlMembers => GetXmlMembers();

		public override XmlContract CreateXmlInstance() => new FocusOptions();

		private static XmlMember[] BuildXmlMembers()
		{
			// The mode member uses an empty array as its default, AUTO as the enum default and
			// EnumXml.ValuesOfAutoFocusMode for its value list; the three FloatRange members carry
			// nameIsEmpty false, unlike the mode member.
			return
			[
			new XmlMember("AutoFocusModes", XmlMemberKind.Element, typeof(AutoFocusMode[]), typeof(AutoFocusMode),
				XmlValueKind.Enum, isArray: true, defaultNamespace: "AutoFocusModes", defaultNamespaceUri: "http://www.onvif.org/ver10/schema", order: 0, nameIsEmpty: true,
				getter: o => ((FocusOptions)o).AutoFocusModes,
				setter: (o, v) => ((FocusOptions)o).AutoFocusModes = (AutoFocusMode[])v,
				defaultValueFactory: () => new AutoFocusMode[0],
				enumDefaultFactory: () => AutoFocusMode.AUTO,
				arrayFactory: n => new AutoFocusMode[n],
				enumValuesFactory: () => EnumXml.ValuesOfAutoFocusMode()
			),
			new XmlMember("DefaultSpeed", XmlMemberKind.Element, typeof(FloatRange), typeof(FloatRange),
				XmlValueKind.Contract, isArray: false, defaultNamespace: "DefaultSpeed", defaultNamespaceUri: "http://www.onvif.org/ver10/schema", order: 1, nameIsEmpty: false,
				getter: o => ((FocusOptions)o).DefaultSpeed,
				setter: (o, v) => ((FocusOptions)o).DefaultSpeed = (FloatRange)v,
				defaultValueFactory: () => new FloatRange(),
				nullValueFactory: () => new FloatRange()
			),
			new XmlMember("NearLimit", XmlMemberKind.Element, typeof(FloatRange), typeof(FloatRange),
				XmlValueKind.Contract, isArray: false, defaultNamespace: "NearLimit", defaultNamespaceUri: "http://www.onvif.org/ver10/schema", order: 2, nameIsEmpty: false,
				getter: o => ((FocusOptions)o).NearLimit,
				setter: (o, v) => ((FocusOptions)o).NearLimit = (FloatRange)v,
				defaultValueFactory: () => new FloatRange(),
				nullValueFactory: () => new FloatRange()
			),
			new XmlMember("FarLimit", XmlMemberKind.Element, typeof(FloatRange), typeof(FloatRange),
				XmlValueKind.Contract, isArray: false, defaultNamespace: "FarLimit", defaultNamespaceUri: "http://www.onvif.org/ver10/schema", order: 3, nameIsEmpty: false,
				getter: o => ((FocusOptions)o).FarLimit,
				setter: (o, v) => ((FocusOptions)o).FarLimit = (FloatRange)v,
				defaultValueFactory: () => new FloatRange(),
				nullValueFactory: () => new FloatRange()
			)
			];
		}
	}
}
