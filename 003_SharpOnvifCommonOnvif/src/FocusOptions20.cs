/*
 * Lists focus capabilities as supported automatic focus modes, ranges for default speed, near
 * limit and far limit, and an extension object for further content. Writing emits one
 * AutoFocusModes element per mode, then the three FloatRange elements and the Extension element,
 * following Order values 0 to 4. Reading dispatches on each child's local name and the schema
 * namespace, appending modes one by one and parsing the other four as nested contracts, and
 * EndXmlRead trims the mode array after the last child. Member metadata for all five properties is
 * built once and shared by every instance.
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
	public class FocusOptions20 : XmlContract {
		
		/// <summary>
		/// Null until the first mode is read or assigned; each AutoFocusModes element read adds one
		/// entry.
		/// </summary>
		private AutoFocusMode[] autoFocusModesField;
		
		private FloatRange defaultSpeedField;
		
		private FloatRange nearLimitField;
		
		private FloatRange farLimitField;
		
		/// <summary>
		/// Holds the nested extension contract, which is read and written as a single Extension
		/// element after FarLimit.
		/// </summary>
		private FocusOptions20Extension extensionField;
		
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
		
		[System.Xml.Serialization.XmlElementAttribute(Order=4)]
		public FocusOptions20Extension Extension {
			get {
				return this.extensionField;
			}
			set {
				this.extensionField = value;
			}
		}

		protected override string XmlTypeName => "FocusOptions20";
		protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";
		
		protected override void WriteXmlContent(IXmlWriter writer) {
			// Both null and empty arrays produce no mode elements; with three modes the loop runs
			// for i equal to 0, 1 and 2 and writes three sibling elements.
			if ((this.autoFocusModesField != null)) {
				for (int i = 0; (i < this.autoFocusModesField.Length); i = (i + 1)) {
					writer.WriteElementString("http://www.onvif.org/ver10/schema", "AutoFocusModes", EnumXml.ToXml(this.autoFocusModesField[i]));
				}
			}
			writer.WriteElement("http://www.onvif.org/ver10/schema", "DefaultSpeed", this.defaultSpeedField, "http://www.onvif.org/ver10/schema", "FloatRange");
			writer.WriteElement("http://www.onvif.org/ver10/schema", "NearLimit", this.nearLimitField, "http://www.onvif.org/ver10/schema", "FloatRange");
			writer.WriteElement("http://www.onvif.org/ver10/schema", "FarLimit", this.farLimitField, "http://www.onvif.org/ver10/schema", "FloatRange");
			// Extension is written last, after the ranges, matching its Order value of 4.
			writer.WriteElement("http://www.onvif.org/ver10/schema", "Extension", this.extensionField, "http://www.onvif.org/ver10/schema", "FocusOptions20Extension");
		}
		
		protected override bool ReadXmlElement(IXmlReader reader) {
			switch (reader.LocalName) {
			case "AutoFocusModes":
				if (reader.NamespaceUri != "http://www.onvif.org/ver10/schema") { break; }
				// ReadElementText consumes the element's text, which EnumXml.ParseAutoFocusMode
				// turns into one value appended to the array; an array of n modes therefore needs
				// n separate elements.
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
			// As in the other cases, a matching name in another namespace breaks out of the switch
			// and leads to the false return below.
			case "Extension":
				if (reader.NamespaceUri != "http://www.onvif.org/ver10/schema") { break; }
				this.extensionField = reader.ReadElementObject<FocusOptions20Extension>(() => new FocusOptions20Extension());
				return true;
			}
			return false;
		}
		
		protected override void EndXmlRead(IXmlReader reader) {
			// Only the mode array is filled through Append, so it is the only field trimmed once
			// all children have been read.
			reader.Trim(ref this.autoFocusModesField);
		}
		
		private static XmlMember[] s_xmlMembers;
		
		public static IReadOnlyList<XmlMember> GetXmlMembers()
		{
			// Once the table exists, the null-coalescing check returns it directly; on the first
			// call LazyInitializer stores a single array even if concurrent callers each run
			// BuildXmlMembers.
			return s_xmlMembers ?? LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);
		}

		public override IReadOnlyList<XmlMember> XmlMembers => GetXmlMembers();

		public override XmlContract CreateXmlInstance() => new FocusOptions20();

		private static XmlMember[] BuildXmlMembers()
		{
			// The mode member's element type is AutoFocusMode while its member type is the array,
			// with arrayFactory creating an array of length n and AUTO as the enum default; all
			// five members here set nameIsEmpty true.
			return
			[
			new XmlMember("AutoFocusModes", XmlMemberKind.Element, typeof(AutoFocusMode[]), typeof(AutoFocusMode),
				XmlValueKind.Enum, isArray: true, defaultNamespace: "AutoFocusModes", defaultNamespaceUri: "http://www.onvif.org/ver10/schema", order: 0, nameIsEmpty: true,
				getter: o => ((FocusOptions20)o).AutoFocusModes,
				setter: (o, v) => ((FocusOptions20)o).AutoFocusModes = (AutoFocusMode[])v,
				defaultValueFactory: () => new AutoFocusMode[0],
				enumDefaultFactory: () => AutoFocusMode.AUTO,
				arrayFactory: n => new AutoFocusMode[n],
				enumValuesFactory: () => EnumXml.ValuesOfAutoFocusMode()
			),
			new XmlMember("DefaultSpeed", XmlMemberKind.Element, typeof(FloatRange), typeof(FloatRange),
				XmlValueKind.Contract, isArray: false, defaultNamespace: "DefaultSpeed", defaultNamespaceUri: "http://www.onvif.org/ver10/schema", order: 1, nameIsEmpty: true,
				getter: o => ((FocusOptions20)o).DefaultSpeed,
				setter: (o, v) => ((FocusOptions20)o).DefaultSpeed = (FloatRange)v,
				defaultValueFactory: () => new FloatRange(),
				nullValueFactory: () => new FloatRange()
			),
			new XmlMember("NearLimit", XmlMemberKind.Element, typeof(FloatRange), typeof(FloatRange),
				XmlValueKind.Contract, isArray: false, defaultNamespace: "NearLimit", defaultNamespaceUri: "http://www.onvif.org/ver10/schema", order: 2, nameIsEmpty: true,
				getter: o => ((FocusOptions20)o).NearLimit,
				setter: (o, v) => ((FocusOptions20)o).NearLimit = (FloatRange)v,
				defaultValueFactory: () => new FloatRange(),
				nullValueFactory: () => new FloatRange()
			),
			new XmlMember("FarLimit", XmlMemberKind.Element, typeof(FloatRange), typeof(FloatRange),
				XmlValueKind.Contract, isArray: false, defaultNamespace: "FarLimit", defaultNamespaceUri: "http://www.onvif.org/ver10/schema", order: 3, nameIsEmpty: true,
				getter: o => ((FocusOptions20)o).FarLimit,
				setter: (o, v) => ((FocusOptions20)o).FarLimit = (FloatRange)v,
				defaultValueFactory: () => new FloatRange(),
				nullValueFactory: () => new FloatRange()
			),
			new XmlMember("Extension", XmlMemberKind.Element, typeof(FocusOptions20Extension), typeof(FocusOptions20Extension),
				XmlValueKind.Contract, isArray: false, defaultNamespace: "Extension", defaultNamespaceUri: "http://www.onvif.org/ver10/schema", order: 4, nameIsEmpty: true,
				getter: o => ((FocusOptions20)o).Extension,
				setter: (o, v) => ((FocusOptions20)o).Extension = (FocusOptions20Extension)v,
				defaultValueFactory: () => new FocusOptions20Extension(),
				nullValueFactory: () => new FocusOptions20Extension()
			)
			];
		}
	}
}
