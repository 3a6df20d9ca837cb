/*
 * Models a rule engine configuration as a list of Config rules, an optional extension object and
 * any extra attributes, serialized through the XmlContract hooks. Writing puts out the extra
 * attributes, then one Rule element per array entry, then the Extension element, following the
 * Order values 0 and 1. Reading picks elements by local name and namespace: each Rule is appended
 * to ruleField, Extension replaces extensionField, and every attribute goes to anyAttrField.
 * EndXmlRead then passes ruleField and anyAttrField to reader.Trim.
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
	public class RuleEngineConfiguration : XmlContract 
	{
		
		private Config[] ruleField;
		
		private RuleEngineConfigurationExtension extensionField;
		
		private System.Xml.XmlAttribute[] anyAttrField;
		private static XmlMember[] s_xmlMembers;
		
		[System.Xml.Serialization.XmlElementAttribute("Rule", Order=0)]
		public Config[] Rule {
			get {
				return this.ruleField;
			}
			set {
				this.ruleField = value;
			}
		}
		
		[System.Xml.Serialization.XmlElementAttribute(Order=1)]
		public RuleEngineConfigurationExtension Extension {
			get {
				return this.extensionField;
			}
			set {
				this.extensionField = value;
			}
		}
		
		[System.Xml.Serialization.XmlAnyAttributeAttribute()]
		public System.Xml.XmlAttribute[] AnyAttr {
			get {
				return this.anyAttrField;
			}
			set {
				this.anyAttrField = value;
			}
		}

		protected override string XmlTypeName { get { return "RuleEngineConfiguration"; } }
		protected override string XmlTypeNamespace { get { return "http://www.onvif.org/ver10/schema"; } }
		
		protected override void WriteXmlAttributes(IXmlWriter writer)
		{
			writer.WriteAnyAttributes(this.anyAttrField);
		}
		
		protected override void WriteXmlContent(IXmlWriter writer)
		{
			// A null rule array writes no Rule elements. Each entry is written in array order
			// under the name Rule, with Config given as its schema type.
			if ((this.ruleField != null)) {
				for (int i = 0; (i < this.ruleField.Length); i++) {
					writer.WriteElement("http://www.onvif.org/ver10/schema", "Rule", this.ruleField[i], "http://www.onvif.org/ver10/schema", "Config");
				}
			}
			writer.WriteElement("http://www.onvif.org/ver10/schema", "Extension", this.extensionField, "http://www.onvif.org/ver10/schema", "RuleEngineConfigurationExtension");
		}
		
		protected override bool ReadXmlAttribute(IXmlReader reader)
		{
			// No named attributes are declared on this type, so every attribute read is appended
			// to anyAttrField and the method never returns false.
			reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
			return true;
		}
		
		protected override bool ReadXmlElement(IXmlReader reader)
		{
			// Rule and Extension are taken only in the ONVIF schema namespace. Either name in
			// another namespace reaches break, and any other element returns false without being
			// stored. Repeated Rule elements are appended in document order, while a second
			// Extension replaces the first.
			switch (reader.LocalName) {
				case "Rule":
					if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema")) {
						reader.Append(ref this.ruleField, reader.ReadElementObject<Config>(() => new Config()));
						return true;
					}
					break;
				case "Extension":
					if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema")) {
						this.extensionField = reader.ReadElementObject<RuleEngineConfigurationExtension>(() => new RuleEngineConfigurationExtension());
						return true;
					}
					break;
			}
			return false;
		}
		
		protected override void EndXmlRead(IXmlReader reader)
		{
			reader.Trim(ref this.ruleField);
			reader.Trim(ref this.anyAttrField);
		}
		
		public static IReadOnlyList<XmlMember> GetXmlMembers()
		{
			return s_xmlMembers ??= Interlocked.CompareExchange(ref s_xmlMembers, BuildXmlMembers(), null) ?? s_xmlMembers;
		}

		public override IReadOnlyList<XmlMember> XmlMembers => GetXmlMembers();

		public override XmlContract CreateXmlInstance() => new RuleEngineConfiguration();

		private static XmlMember[] BuildXmlMembers()
		{
			// Entries follow the element Order (Rule 0, Extension 1), then the attribute. Rule and
			// AnyAttr are arrays, so they carry empty-array and sized-array factories; Extension
			// carries only instance factories.
			return new[] {
				new XmlMember("Rule", XmlMemberKind.Element, typeof(Config[]), typeof(Config), XmlValueKind.Contract, true, "Rule", "http://www.onvif.org/ver10/schema", 0, true,
					static o => ((RuleEngineConfiguration)o).Rule,
					static (o, v) => ((RuleEngineConfiguration)o).Rule = (Config[])v,
					null, null,
					() => new Config[0],
					() => new Config(),
					static n => new Config[n],
					null, null, null),
				new XmlMember("Extension", XmlMemberKind.Element, typeof(RuleEngineConfigurationExtension), typeof(RuleEngineConfigurationExtension), XmlValueKind.Contract, false, "Extension", "http://www.onvif.org/ver10/schema", 1, true,
					static o => ((RuleEngineConfiguration)o).Extension,
					static (o, v) => ((RuleEngineConfiguration)o).Extension = (RuleEngineConfigurationExtension)v,
					null, null,
					() => new RuleEngineConfigurationExtension(),
					() => new RuleEngineConfigurationExtension(),
					null, null, null, null),
				new XmlMember("AnyAttr", XmlMemberKind.AnyAttribute, typeof(System.Xml.XmlAttribute[]), typeof(System.Xml.XmlAttribute), XmlValueKind.XmlAttribute, true, "", null, 0, true,
					static o => ((RuleEngineConfiguration)o).AnyAttr,
					static (o, v) => ((RuleEngineConfiguration)o).AnyAttr = (System.Xml.XmlAttribute[])v,
					null, null,
					() => new System.Xml.XmlAttribute[0],
					null,
					static n => new System.Xml.XmlAttribute[n],
					null, null, null),
			};
		}
	}
}
