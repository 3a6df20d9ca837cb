/*
 * Maps the ONVIF schema type SupportedAnalyticsModules to and from XML through the XmlContract
 * hooks. It holds a repeated list of content schema locations, a repeated list of
 * ConfigDescription entries, an optional Extension, an optional integer Limit attribute and any
 * foreign attributes. Writing calls the attribute hook and then the content hook, and the content
 * hook emits the three child groups in the same 0, 1, 2 order that the XmlElement attributes
 * declare. Reading runs once per attribute and once per child element, collects repeated items
 * through reader.Append, and EndXmlRead then passes each collected array to reader.Trim. A static
 * XmlMember table describes the same members for metadata-driven code.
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
    public class SupportedAnalyticsModules : XmlContract
    {
        /// <summary>
        /// Holds one string per AnalyticsModuleContentSchemaLocation element and starts out null;
        /// WriteXmlContent emits one element for each entry.
        /// </summary>
        private string[] analyticsModuleContentSchemaLocationField;

        /// <summary>
        /// Each entry is written as its own AnalyticsModuleDescription element that is typed as
        /// ConfigDescription.
        /// </summary>
        private ConfigDescription[] analyticsModuleDescriptionField;

        private SupportedAnalyticsModulesExtension extensionField;

        /// <summary>
        /// Limit travels with limitFieldSpecified: the value is emitted only while the flag is
        /// true, so a nonzero limitField with the flag false still produces no attribute.
        /// </summary>
        private int limitField;

        /// <summary>
        /// ReadXmlAttribute sets this flag when it reads Limit, and code can also set it through
        /// LimitSpecified, whose XmlIgnore keeps the flag itself out of the XML.
        /// </summary>
        private bool limitFieldSpecified;

        /// <summary>
        /// Collects every attribute that has no named member here, including a Limit attribute that
        /// carries a namespace.
        /// </summary>
        private XmlAttribute[] anyAttrField;

        [XmlElement("AnalyticsModuleContentSchemaLocation", Order=0, DataType="anyURI")]
        public string[] AnalyticsModuleContentSchemaLocation
        {
            get
            {
                return this.analyticsModuleContentSchemaLocationField;
            }
            set
            {
                this.analyticsModuleContentSchemaLocationField = value;
            }
        }

        [XmlElement("AnalyticsModuleDescription", Order=1)]
        public ConfigDescription[] AnalyticsModuleDescription
        {
            get
            {
                return this.analyticsModuleDescriptionField;
            }
            set
            {
                this.analyticsModuleDescriptionField = value;
            }
        }

        [XmlElement(Order=2)]
        public SupportedAnalyticsModulesExtension Extension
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


        protected override string XmlTypeName => "SupportedAnalyticsModules";

        protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

        /// <summary>
        /// Example: with Limit = 3 and LimitSpecified = false, no Limit attribute is written.
        /// Setting LimitSpecified = true writes Limit with the text that writer.ToXml(3) returns.
        /// Foreign attributes are written after it in either case.
        /// </summary>
        protected override void WriteXmlAttributes(IXmlWriter writer)
        {
            if (limitFieldSpecified)
            {
                // Pairs with ReadXmlAttribute, which accepts Limit only when its namespace is
                // empty.
                writer.WriteAttributeString(null, "Limit", writer.ToXml(limitField));
            }
            writer.WriteAnyAttributes(anyAttrField);
        }

        /// <summary>
        /// A null array and an empty array both write nothing for their group, and each array item
        /// becomes one element, so the element count equals the array length.
        /// </summary>
        protected override void WriteXmlContent(IXmlWriter writer)
        {
            if (analyticsModuleContentSchemaLocationField != null)
            {
                for (int _i = 0; _i < analyticsModuleContentSchemaLocationField.Length; _i++)
                {
                    writer.WriteElementString("http://www.onvif.org/ver10/schema", "AnalyticsModuleContentSchemaLocation", analyticsModuleContentSchemaLocationField[_i]);
                }
            }
            if (analyticsModuleDescriptionField != null)
            {
                for (int _i2 = 0; _i2 < analyticsModuleDescriptionField.Length; _i2++)
                {
                    writer.WriteElement("http://www.onvif.org/ver10/schema", "AnalyticsModuleDescription", analyticsModuleDescriptionField[_i2], "http://www.onvif.org/ver10/schema", "ConfigDescription");
                }
            }
            // Extension is passed without the null check that the arrays get, so handling of a
            // null Extension is left to writer.WriteElement.
            writer.WriteElement("http://www.onvif.org/ver10/schema", "Extension", extensionField, "http://www.onvif.org/ver10/schema", "SupportedAnalyticsModulesExtension");
        }

        /// <summary>
        /// Returns true for every attribute. An unqualified Limit is parsed into limitField, and
        /// anything else, including a namespaced Limit, is appended to anyAttrField, so no
        /// attribute is reported as unhandled.
        /// </summary>
        protected override bool ReadXmlAttribute(IXmlReader reader)
        {
            if (reader.LocalName == "Limit" && string.IsNullOrEmpty(reader.NamespaceUri))
            {
                limitField = reader.ToInt32(reader.AttributeValue);
                // The flag is set after the conversion, so it only becomes true once
                // reader.ToInt32 has returned a value.
                limitFieldSpecified = true;
                return true;
            }
            reader.Append(ref anyAttrField, reader.ReadAnyAttribute());
            return true;
        }

        /// <summary>
        /// Matches on local name first and then on namespace. A known name in another namespace
        /// hits break and falls to return false, which gives the same result as an unknown element.
        /// </summary>
        protected override bool ReadXmlElement(IXmlReader reader)
        {
            switch (reader.LocalName)
            {
                case "AnalyticsModuleContentSchemaLocation":
                    if (reader.NamespaceUri != "http://www.onvif.org/ver10/schema")
                    {
                        break;
                    }
                    // Each occurrence is handed to reader.Append with the array passed by ref, so
                    // repeated elements accumulate instead of overwriting one another.
                    reader.Append(ref analyticsModuleContentSchemaLocationField, reader.ReadElementText());
                    return true;
                case "AnalyticsModuleDescription":
                    if (reader.NamespaceUri != "http://www.onvif.org/ver10/schema")
                    {
                        break;
                    }
                    reader.Append(ref analyticsModuleDescriptionField, reader.ReadElementObject(() => new ConfigDescription()));
                    return true;
                case "Extension":
                    if (reader.NamespaceUri != "http://www.onvif.org/ver10/schema")
                    {
                        break;
                    }
                    // Extension is single-valued, so a second Extension element replaces the first
                    // one instead of accumulating.
                    extensionField = reader.ReadElementObject(() => new SupportedAnalyticsModulesExtension());
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Only the three array fields are passed to Trim; Extension and Limit are single values
        /// and are left alone.
        /// </summary>
        protected override void EndXmlRead(IXmlReader reader)
        {
            reader.Trim(ref analyticsModuleContentSchemaLocationField);
            reader.Trim(ref analyticsModuleDescriptionField);
            reader.Trim(ref anyAttrField);
        }

        /// <summary>
        /// One member table is shared by all instances. EnsureInitialized builds it on first use,
        /// and under a race BuildXmlMembers may run more than once, but only one array is stored
        /// and returned after that.
        /// </summary>
        private static XmlMember[] s_xmlMembers;
        public static IReadOnlyList<XmlMember> GetXmlMembers() => LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);
        /// <summary>
        /// The instance property returns the same static table, so per-object code and the static
        /// GetXmlMembers see identical metadata.
        /// </summary>
        public override IReadOnlyList<XmlMember> XmlMembers => GetXmlMembers();
        /// <summary>
        /// Creates an empty object of this exact type, which lets generic code make a fresh
        /// instance from an existing one.
        /// </summary>
        public override XmlContract CreateXmlInstance() => new SupportedAnalyticsModules();
        /// <summary>
        /// Describes the five members in the same shape as the hand-written hooks. The two arrays
        /// and Extension carry the schema namespace and orders 0 to 2, while Limit and AnyAttr are
        /// attributes with no order. Only Limit gets hasValue and setHasValue, wired to
        /// LimitSpecified, so metadata-driven code can tell whether the attribute is present. When
        /// a member changes, this table must change with the properties and hooks.
        /// </summary>
        private static XmlMember[] BuildXmlMembers() => new XmlMember[]
        {
            new XmlMember(
                nameof(AnalyticsModuleContentSchemaLocation),
                XmlMemberKind.Element,
                typeof(string[]),
                typeof(string),
                XmlValueKind.Primitive,
                isArray: true,
                xmlName: nameof(AnalyticsModuleContentSchemaLocation),
                xmlNamespace: "http://www.onvif.org/ver10/schema",
                order: 0,
                emptyArrayWhenNull: true,
                getter: o => ((SupportedAnalyticsModules)o).AnalyticsModuleContentSchemaLocation,
                setter: (o, v) => ((SupportedAnalyticsModules)o).AnalyticsModuleContentSchemaLocation = (string[])v,
                emptyArrayFactory: () => new string[0],
                listFactory: n => new string[n]),

            new XmlMember(
                nameof(AnalyticsModuleDescription),
                XmlMemberKind.Element,
                typeof(ConfigDescription[]),
                typeof(ConfigDescription),
                XmlValueKind.Contract,
                isArray: true,
                xmlName: nameof(AnalyticsModuleDescription),
                xmlNamespace: "http://www.onvif.org/ver10/schema",
                order: 1,
                emptyArrayWhenNull: true,
                getter: o => ((SupportedAnalyticsModules)o).AnalyticsModuleDescription,
                setter: (o, v) => ((SupportedAnalyticsModules)o).AnalyticsModuleDescription = (ConfigDescription[])v,
                emptyArrayFactory: () => new ConfigDescription[0],
                elementFactory: () => new ConfigDescription(),
                listFactory: n => new ConfigDescription[n]),

            new XmlMember(
                nameof(Extension),
                XmlMemberKind.Element,
                typeof(SupportedAnalyticsModulesExtension),
                typeof(SupportedAnalyticsModulesExtension),
                XmlValueKind.Contract,
                isArray: false,
                xmlName: nameof(Extension),
                xmlNamespace: "http://www.onvif.org/ver10/schema",
                order: 2,
                emptyArrayWhenNull: true,
                getter: o => ((SupportedAnalyticsModules)o).Extension,
                setter: (o, v) => ((SupportedAnalyticsModules)o).Extension = (SupportedAnalyticsModulesExtension)v,
                emptyArrayFactory: () => new SupportedAnalyticsModulesExtension(),
                elementFactory: () => new SupportedAnalyticsModulesExtension()),

            new XmlMember(
                nameof(Limit),
                XmlMemberKind.Attribute,
                typeof(int),
                typeof(int),
                XmlValueKind.Primitive,
                isArray: false,
                xmlName: nameof(Limit),
                emptyArrayWhenNull: true,
                getter: o => ((SupportedAnalyticsModules)o).Limit,
                setter: (o, v) => ((SupportedAnalyticsModules)o).Limit = (int)v,
                hasValue: o => ((SupportedAnalyticsModules)o).LimitSpecified,
                setHasValue: (o, v) => ((SupportedAnalyticsModules)o).LimitSpecified = v,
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
                getter: o => ((SupportedAnalyticsModules)o).AnyAttr,
                setter: (o, v) => ((SupportedAnalyticsModules)o).AnyAttr = (XmlAttribute[])v,
                emptyArrayFactory: () => new XmlAttribute[0],
                listFactory: n => new XmlAttribute[n])
        };

    }
}
