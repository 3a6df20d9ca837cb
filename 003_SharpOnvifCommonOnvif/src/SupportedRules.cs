/*
 * Maps the ONVIF schema type SupportedRules to and from XML through the XmlContract hooks. It
 * holds a repeated list of rule content schema locations, a repeated list of ConfigDescription
 * entries, an optional Extension, an optional integer Limit attribute and any foreign attributes.
 * Writing emits the attributes first and then the child groups in order 0, 1, 2, matching the
 * XmlElement declarations. Reading collects repeated items through reader.Append, and EndXmlRead
 * passes each collected array to reader.Trim. A lazily built static XmlMember table mirrors the
 * same members for metadata-driven code.
 */
namespace SharpOnvifCommon.Onvif
{
    using System;
    using System.Collections.Generic;
    using System.Threading;
    using System.Xml;
    using System.Xml.Serialization;
    using SharpOnvifCommon.Xml;

    [XmlType(Namespace="http://www.onvif.org/ver10/schema")]
    public class SupportedRules : XmlContract
    {
        /// <summary>
        /// Holds one string per RuleContentSchemaLocation element and starts out null; each entry
        /// is written as its own element.
        /// </summary>
        private string[] ruleContentSchemaLocationField;

        /// <summary>
        /// Each entry becomes a RuleDescription element that is typed as ConfigDescription.
        /// </summary>
        private ConfigDescription[] ruleDescriptionField;

        private SupportedRulesExtension extensionField;

        /// <summary>
        /// The value only reaches the XML while limitFieldSpecified is true, so setting Limit alone
        /// is not enough to emit it.
        /// </summary>
        private int limitField;

        /// <summary>
        /// ReadXmlAttribute sets this flag when it reads Limit, and code can also set it through
        /// LimitSpecified, which XmlIgnore keeps out of the XML.
        /// </summary>
        private bool limitFieldSpecified;

        /// <summary>
        /// Receives every attribute other than an unqualified Limit, a namespaced Limit included.
        /// </summary>
        private XmlAttribute[] anyAttrField;

        [XmlElement("RuleContentSchemaLocation", Order=0, DataType="anyURI")]
        public string[] RuleContentSchemaLocation
        {
            get
            {
                return this.ruleContentSchemaLocationField;
            }
            set
            {
                this.ruleContentSchemaLocationField = value;
            }
        }

        [XmlElement("RuleDescription", Order=1)]
        public ConfigDescription[] RuleDescription
        {
            get
            {
                return this.ruleDescriptionField;
            }
            set
            {
                this.ruleDescriptionField = value;
            }
        }

        [XmlElement(Order=2)]
        public SupportedRulesExtension Extension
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

        [XmlAttribute()]
        public int Limit
        {
            get
            {
                return this.limitField;
            }
            set
            {
                this.limitField = value;
            }
        }

        [XmlIgnore()]
        public bool LimitSpecified
        {
            get
            {
                return this.limitFieldSpecified;
            }
            set
            {
                this.limitFieldSpecified = value;
            }
        }

        [XmlAnyAttribute()]
        public XmlAttribute[] AnyAttr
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


        protected override string XmlTypeName => "SupportedRules";

        protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

        /// <summary>
        /// Example: with Limit = 10 and LimitSpecified = false, nothing is written for Limit. Once
        /// the flag is true, the text from writer.ToXml(10) is written. Foreign attributes follow
        /// in either case.
        /// </summary>
        protected override void WriteXmlAttributes(IXmlWriter writer)
        {
            if (limitFieldSpecified)
            {
                writer.WriteAttributeString(null, "Limit", writer.ToXml(limitField));
            }
            writer.WriteAnyAttributes(anyAttrField);
        }

        /// <summary>
        /// Null and empty arrays both produce no elements, and otherwise there is one element per
        /// item, in array order.
        /// </summary>
        protected override void WriteXmlContent(IXmlWriter writer)
        {
            if (ruleContentSchemaLocationField != null)
            {
                for (int _i = 0; _i < ruleContentSchemaLocationField.Length; _i++)
                {
                    writer.WriteElementString("http://www.onvif.org/ver10/schema", "RuleContentSchemaLocation", ruleContentSchemaLocationField[_i]);
                }
            }
            if (ruleDescriptionField != null)
            {
                for (int _i2 = 0; _i2 < ruleDescriptionField.Length; _i2++)
                {
                    writer.WriteElement("http://www.onvif.org/ver10/schema", "RuleDescription", ruleDescriptionField[_i2], "http://www.onvif.org/ver10/schema", "ConfigDescription");
                }
            }
            // Written without a null check, so handling of a null Extension rests with
            // writer.WriteElement.
            writer.WriteElement("http://www.onvif.org/ver10/schema", "Extension", extensionField, "http://www.onvif.org/ver10/schema", "SupportedRulesExtension");
        }

        /// <summary>
        /// Always returns true: an unqualified Limit fills limitField and its flag, and every other
        /// attribute is appended to anyAttrField.
        /// </summary>
        protected override bool ReadXmlAttribute(IXmlReader reader)
        {
            if (reader.LocalName == "Limit" && string.IsNullOrEmpty(reader.NamespaceUri))
            {
                limitField = reader.ToInt32(reader.AttributeValue);
                // Set only after reader.ToInt32 returns, so the flag becomes true only when the
                // conversion has produced a value.
                limitFieldSpecified = true;
                return true;
            }
            reader.Append(ref anyAttrField, reader.ReadAnyAttribute());
            return true;
        }

        /// <summary>
        /// A known local name in a different namespace breaks out of the switch and returns false,
        /// just as an unrecognised element does.
        /// </summary>
        protected override bool ReadXmlElement(IXmlReader reader)
        {
            switch (reader.LocalName)
            {
                case "RuleContentSchemaLocation":
                    if (reader.NamespaceUri != "http://www.onvif.org/ver10/schema")
                    {
                        break;
                    }
                    // Repeated RuleContentSchemaLocation elements accumulate through Append
                    // instead of replacing one another.
                    reader.Append(ref ruleContentSchemaLocationField, reader.ReadElementText());
                    return true;
                case "RuleDescription":
                    if (reader.NamespaceUri != "http://www.onvif.org/ver10/schema")
                    {
                        break;
                    }
                    reader.Append(ref ruleDescriptionField, reader.ReadElementObject(() => new ConfigDescription()));
                    return true;
                case "Extension":
                    if (reader.NamespaceUri != "http://www.onvif.org/ver10/schema")
                    {
                        break;
                    }
                    // Single-valued: a later Extension element overwrites an earlier one.
                    extensionField = reader.ReadElementObject(() => new SupportedRulesExtension());
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Only the array fields are trimmed; the single-valued Extension and Limit need no such
        /// step.
        /// </summary>
        protected override void EndXmlRead(IXmlReader reader)
        {
            reader.Trim(ref ruleContentSchemaLocationField);
            reader.Trim(ref ruleDescriptionField);
            reader.Trim(ref anyAttrField);
        }

        /// <summary>
        /// Shared by all instances; under a race BuildXmlMembers may run more than once, but only
        /// one array is kept.
        /// </summary>
        private static XmlMember[] s_xmlMembers;
        public static IReadOnlyList<XmlMember> GetXmlMembers() => LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);
        public override IReadOnlyList<XmlMember> XmlMembers => GetXmlMembers();
        /// <summary>
        /// Returns a new empty SupportedRules, letting generic code create an instance of the same
        /// type.
        /// </summary>
        public override XmlContract CreateXmlInstance() => new SupportedRules();
        /// <summary>
        /// Lists the five members to match the hooks: the two arrays and Extension use orders 0 to
        /// 2 in the schema namespace, while Limit and AnyAttr are attributes. Only Limit has
        /// hasValue and setHasValue, and these are bound to LimitSpecified. When a member changes,
        /// this table must be edited along with the properties and hooks.
        /// </summary>
        private static XmlMember[] BuildXmlMembers() => new XmlMember[]
        {
            new XmlMember(
                nameof(RuleContentSchemaLocation),
                XmlMemberKind.Element,
                typeof(string[]),
                typeof(string),
                XmlValueKind.Primitive,
                isArray: true,
                xmlName: nameof(RuleContentSchemaLocation),
                xmlNamespace: "http://www.onvif.org/ver10/schema",
                order: 0,
                emptyArrayWhenNull: true,
                getter: o => ((SupportedRules)o).RuleContentSchemaLocation,
                setter: (o, v) => ((SupportedRules)o).RuleContentSchemaLocation = (string[])v,
                emptyArrayFactory: () => new string[0],
                listFactory: n => new string[n]),

            new XmlMember(
                nameof(RuleDescription),
                XmlMemberKind.Element,
                typeof(ConfigDescription[]),
                typeof(ConfigDescription),
                XmlValueKind.Contract,
                isArray: true,
                xmlName: nameof(RuleDescription),
                xmlNamespace: "http://www.onvif.org/ver10/schema",
                order: 1,
                emptyArrayWhenNull: true,
                getter: o => ((SupportedRules)o).RuleDescription,
                setter: (o, v) => ((SupportedRules)o).RuleDescription = (ConfigDescription[])v,
                emptyArrayFactory: () => new ConfigDescription[0],
                elementFactory: () => new ConfigDescription(),
                listFactory: n => new ConfigDescription[n]),

            new XmlMember(
                nameof(Extension),
                XmlMemberKind.Element,
                typeof(SupportedRulesExtension),
                typeof(SupportedRulesExtension),
                XmlValueKind.Contract,
                isArray: false,
                xmlName: nameof(Extension),
                xmlNamespace: "http://www.onvif.org/ver10/schema",
                order: 2,
                emptyArrayWhenNull: true,
                getter: o => ((SupportedRules)o).Extension,
                setter: (o, v) => ((SupportedRules)o).Extension = (SupportedRulesExtension)v,
                emptyArrayFactory: () => new SupportedRulesExtension(),
                elementFactory: () => new SupportedRulesExtension()),

            new XmlMember(
                nameof(Limit),
                XmlMemberKind.Attribute,
                typeof(int),
                typeof(int),
                XmlValueKind.Primitive,
                isArray: false,
                xmlName: nameof(Limit),
                emptyArrayWhenNull: true,
                getter: o => ((SupportedRules)o).Limit,
                setter: (o, v) => ((SupportedRules)o).Limit = (int)v,
                hasValue: o => ((SupportedRules)o).LimitSpecified,
                setHasValue: (o, v) => ((SupportedRules)o).LimitSpecified = v,
                emptyArrayFactory: () => 0,
                elementFactory: () => 0),

            new XmlMember(
                nameof(AnyAttr),
                XmlMemberKind.AnyAttribute,
                typeof(XmlAttribute[]),
                typeof(XmlAttribute),
                XmlValueKind.XmlAttribute,
                isArray: true,
                xmlName: "",
                emptyArrayWhenNull: true,
                getter: o => ((SupportedRules)o).AnyAttr,
                setter: (o, v) => ((SupportedRules)o).AnyAttr = (XmlAttribute[])v,
                emptyArrayFactory: () => new XmlAttribute[0],
                listFactory: n => new XmlAttribute[n])
        };

    }
}
