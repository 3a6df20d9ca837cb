/*
 * Maps the ONVIF schema type AnalyticsCapabilities to and from XML. The type holds an XAddr string
 * and two boolean flags, and keeps unrecognized child elements and attributes in the Any and
 * AnyAttr arrays so that WriteAny and WriteAnyAttributes can emit them again. WriteXmlContent
 * writes the elements in the same order as the Order values on the properties. ReadXmlAttribute
 * and ReadXmlElement each handle one attribute or child element and grow the arrays by ref, and
 * EndXmlRead trims those arrays. GetXmlMembers exposes a shared member-descriptor table that is
 * built lazily and holds getter and setter lambdas.
 */
namespace SharpOnvifCommon.Onvif
{
#pragma warning disable 1591

    using System;
    using System.Collections.Generic;
    using System.Threading;
    using System.Xml;
    using System.Xml.Serialization;
    using SharpOnvifCommon.Xml;
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.onvif.org/ver10/schema")]
    public class AnalyticsCapabilities : XmlContract
    {
        private string xAddrField;

        private bool ruleSupportField;

        private bool analyticsModuleSupportField;

        private System.Xml.XmlElement[] anyField;

        private System.Xml.XmlAttribute[] anyAttrField;

        /// <summary>
        /// XAddr is declared as an XML Schema anyURI but is held as a plain string, and this class
        /// does no format check on it.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Order = 0, DataType = "anyURI")]
        public string XAddr
        {
            get
            {
                return this.xAddrField;
            }
            set
            {
                this.xAddrField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 1)]
        public bool RuleSupport
        {
            get
            {
                return this.ruleSupportField;
            }
            set
            {
                this.ruleSupportField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 2)]
        public bool AnalyticsModuleSupport
        {
            get
            {
                return this.analyticsModuleSupportField;
            }
            set
            {
                this.analyticsModuleSupportField = value;
            }
        }

        /// <summary>
        /// Holds every child element that ReadXmlElement does not match by name and namespace. It
        /// starts as null.
        /// </summary>
        [System.Xml.Serialization.XmlAnyElementAttribute(Order = 3)]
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

        /// <summary>
        /// Collects every attribute on the element, because ReadXmlAttribute has no named cases.
        /// </summary>
        [System.Xml.Serialization.XmlAnyAttributeAttribute()]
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

        protected override string XmlTypeName => "AnalyticsCapabilities";
        protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";
        protected override void WriteXmlAttributes(IXmlWriter writer)
        {
            writer.WriteAnyAttributes(this.anyAttrField);
        }
        protected override void WriteXmlContent(IXmlWriter writer)
        {
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "XAddr", this.xAddrField);
            // The booleans go through writer.ToXml and are written on every call, even when false,
            // because this type has no Specified flag (compare RuleSupport in
            // AnalyticsDeviceCapabilities).
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "RuleSupport", writer.ToXml(this.ruleSupportField));
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "AnalyticsModuleSupport", writer.ToXml(this.analyticsModuleSupportField));
            // Extension elements come last, after the three known elements, which matches Order =
            // 3.
            writer.WriteAny(this.anyField);
        }
        protected override bool ReadXmlAttribute(IXmlReader reader)
        {
            // Every attribute, whatever its name, is added to AnyAttr, and the method always
            // returns true.
            reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
            return true;
        }
        protected override bool ReadXmlElement(IXmlReader reader)
        {
            switch (reader.LocalName)
            {
                // The when guards also require the schema namespace. An XAddr element in another
                // namespace misses all three cases and is stored in Any below.
                case "XAddr" when reader.NamespaceUri == "http://www.onvif.org/ver10/schema":
                    this.xAddrField = reader.ReadElementText();
                    return true;
                case "RuleSupport" when reader.NamespaceUri == "http://www.onvif.org/ver10/schema":
                    this.ruleSupportField = reader.ToBoolean(reader.ReadElementText());
                    return true;
                case "AnalyticsModuleSupport" when reader.NamespaceUri == "http://www.onvif.org/ver10/schema":
                    this.analyticsModuleSupportField = reader.ToBoolean(reader.ReadElementText());
                    return true;
            }
            // Unlike AnalyticsDeviceCapabilities, this fallback takes any other element, so the
            // method returns true for every element.
            reader.Append(ref this.anyField, reader.ReadAnyElement());
            return true;
        }
        protected override void EndXmlRead(IXmlReader reader)
        {
            // Both arrays are passed by ref, so Trim may replace either array instance once
            // reading is done.
            reader.Trim(ref this.anyField);
            reader.Trim(ref this.anyAttrField);
        }
        public static IReadOnlyList<XmlMember> GetXmlMembers()
        {
            // EnsureInitialized builds the table on first use and caches it in s_xmlMembers. If
            // threads race, BuildXmlMembers may run more than once, but only one array is stored
            // and returned to all callers.
            return LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);
        }
        static XmlMember[] s_xmlMembers;
        public override IReadOnlyList<XmlMember> XmlMembers => GetXmlMembers();
        public override XmlContract CreateXmlInstance() => new AnalyticsCapabilities();
        /// <summary>
        /// Each getter and setter casts o to AnalyticsCapabilities, so passing any other type
        /// throws InvalidCastException. The bool setters unbox v, so a null v throws
        /// NullReferenceException. The integers 0 to 3 on the element entries match the Order
        /// values on the properties. The Any and AnyAttr entries supply factories for empty and
        /// n-sized arrays.
        /// </summary>
        private static XmlMember[] BuildXmlMembers()
        {
        return new XmlMember[] {
		new XmlMember("XAddr", XmlMemberKind.Element, typeof(string), typeof(string), XmlValueKind.Primitive, false, "XAddr", "http://www.onvif.org/ver10/schema", 0, false, o => ((AnalyticsCapabilities)o).XAddr, (o, v) => ((AnalyticsCapabilities)o).XAddr = (string)v ),
		new XmlMember("RuleSupport", XmlMemberKind.Element, typeof(bool), typeof(bool), XmlValueKind.Primitive, false, "RuleSupport", "http://www.onvif.org/ver10/schema", 1, false, o => ((AnalyticsCapabilities)o).RuleSupport, (o, v) => ((AnalyticsCapabilities)o).RuleSupport = (bool)v, null, null, () => false, () => false, null, null, null, null ),
		new XmlMember("AnalyticsModuleSupport", XmlMemberKind.Element, typeof(bool), typeof(bool), XmlValueKind.Primitive, false, "AnalyticsModuleSupport", "http://www.onvif.org/ver10/schema", 2, false, o => ((AnalyticsCapabilities)o).AnalyticsModuleSupport, (o, v) => ((AnalyticsCapabilities)o).AnalyticsModuleSupport = (bool)v, null, null, () => false, () => false, null, null, null, null ),
		new XmlMember("Any", XmlMemberKind.AnyElement, typeof(System.Xml.XmlElement[]), typeof(System.Xml.XmlElement), XmlValueKind.XmlElement, true, "", null, 3, false, o => ((AnalyticsCapabilities)o).Any, (o, v) => ((AnalyticsCapabilities)o).Any = (System.Xml.XmlElement[])v, null, null, () => new System.Xml.XmlElement[0], null, n => new System.Xml.XmlElement[n], null, null, null ),
		new XmlMember("AnyAttr", XmlMemberKind.AnyAttribute, typeof(System.Xml.XmlAttribute[]), typeof(System.Xml.XmlAttribute), XmlValueKind.XmlAttribute, true, "", null, 0, true, o => ((AnalyticsCapabilities)o).AnyAttr, (o, v) => ((AnalyticsCapabilities)o).AnyAttr = (System.Xml.XmlAttribute[])v, null, null, () => new System.Xml.XmlAttribute[0], null, n => new System.Xml.XmlAttribute[n], null, null, null )
        };
        }
    }
#pragma warning restore 1591
}
