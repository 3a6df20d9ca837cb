/*
 * Maps the ONVIF schema type AnalyticsDeviceCapabilities to and from XML. The type holds an XAddr
 * string, an optional RuleSupport flag and an optional AnalyticsDeviceExtension child, and keeps
 * arbitrary attributes in AnyAttr. RuleSupport is paired with RuleSupportSpecified: writing emits
 * the flag only when RuleSupportSpecified is set, and reading the element sets it, so an absent
 * element and an explicit false stay distinct. Unknown child elements are not kept, because
 * ReadXmlElement returns false for them. GetXmlMembers exposes a member-descriptor table that is
 * built lazily and shared.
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
    public class AnalyticsDeviceCapabilities : XmlContract
    {
        private string xAddrField;

        private bool ruleSupportField;

        /// <summary>
        /// Must be true for RuleSupport to be written. For example, RuleSupport = true with this
        /// flag false writes no RuleSupport element at all.
        /// </summary>
        private bool ruleSupportFieldSpecified;

        private AnalyticsDeviceExtension extensionField;

        private System.Xml.XmlAttribute[] anyAttrField;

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
        /// <summary>
        /// Marked XmlIgnore so that XmlSerializer does not emit it as an element. Setting
        /// RuleSupport does not set this flag, so callers must set both.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool RuleSupportSpecified
        {
            get
            {
                return this.ruleSupportFieldSpecified;
            }
            set
            {
                this.ruleSupportFieldSpecified = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 2)]
        public AnalyticsDeviceExtension Extension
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

        protected override string XmlTypeName => "AnalyticsDeviceCapabilities";
        protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";
        protected override void WriteXmlAttributes(IXmlWriter writer)
        {
            writer.WriteAnyAttributes(this.anyAttrField);
        }
        protected override void WriteXmlContent(IXmlWriter writer)
        {
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "XAddr", this.xAddrField);
            // Skipped when the flag is false. A default false left over from a missing element is
            // therefore not written back as an explicit false.
            if (this.ruleSupportFieldSpecified)
                writer.WriteElementString("http://www.onvif.org/ver10/schema", "RuleSupport", writer.ToXml(this.ruleSupportField));
            // Extension is passed as is, including when it is null, along with its schema type
            // name. The null case is handled inside WriteElement.
            writer.WriteElement("http://www.onvif.org/ver10/schema", "Extension", this.extensionField, "http://www.onvif.org/ver10/schema", "AnalyticsDeviceExtension");
        }
        protected override bool ReadXmlAttribute(IXmlReader reader)
        {
            reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
            return true;
        }
        protected override bool ReadXmlElement(IXmlReader reader)
        {
            switch (reader.LocalName)
            {
                case "XAddr" when reader.NamespaceUri == "http://www.onvif.org/ver10/schema":
                    this.xAddrField = reader.ReadElementText();
                    return true;
                case "RuleSupport" when reader.NamespaceUri == "http://www.onvif.org/ver10/schema":
                    this.ruleSupportField = reader.ToBoolean(reader.ReadElementText());
                    // Setting the flag here lets a read followed by a write reproduce the
                    // RuleSupport element.
                    this.ruleSupportFieldSpecified = true;
                    return true;
                case "Extension" when reader.NamespaceUri == "http://www.onvif.org/ver10/schema":
                    // The lambda supplies a new AnalyticsDeviceExtension to ReadElementObject. A
                    // second Extension element would overwrite the first.
                    this.extensionField = reader.ReadElementObject(() => new AnalyticsDeviceExtension());
                    return true;
            }
            // Any other element, or a known name in a different namespace, returns false. This
            // type has no Any array, so such elements are not stored on the object.
            return false;
        }
        protected override void EndXmlRead(IXmlReader reader)
        {
            // Only AnyAttr is trimmed, because it is the sole array field.
            reader.Trim(ref this.anyAttrField);
        }
        public static IReadOnlyList<XmlMember> GetXmlMembers()
        {
            // The table is built once through LazyInitializer and cached in s_xmlMembers for all
            // instances.
            return LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);
        }
        static XmlMember[] s_xmlMembers;
        public override IReadOnlyList<XmlMember> XmlMembers => GetXmlMembers();
        public override XmlContract CreateXmlInstance() => new AnalyticsDeviceCapabilities();
        private static XmlMember[] BuildXmlMembers()
        {
        // Only the RuleSupport entry also passes getter and setter lambdas for
        // RuleSupportSpecified. The Extension entry supplies factories that create a new
        // AnalyticsDeviceExtension. Every lambda casts o to this class.
        return new XmlMember[] {
		new XmlMember("XAddr", XmlMemberKind.Element, typeof(string), typeof(string), XmlValueKind.Primitive, false, "XAddr", "http://www.onvif.org/ver10/schema", 0, false, o => ((AnalyticsDeviceCapabilities)o).XAddr, (o, v) => ((AnalyticsDeviceCapabilities)o).XAddr = (string)v ),
		new XmlMember("RuleSupport", XmlMemberKind.Element, typeof(bool), typeof(bool), XmlValueKind.Primitive, false, "RuleSupport", "http://www.onvif.org/ver10/schema", 1, true, o => ((AnalyticsDeviceCapabilities)o).RuleSupport, (o, v) => ((AnalyticsDeviceCapabilities)o).RuleSupport = (bool)v, o => ((AnalyticsDeviceCapabilities)o).RuleSupportSpecified, (o, v) => ((AnalyticsDeviceCapabilities)o).RuleSupportSpecified = v, () => false, () => false, null, null, null, null ),
		new XmlMember("Extension", XmlMemberKind.Element, typeof(AnalyticsDeviceExtension), typeof(AnalyticsDeviceExtension), XmlValueKind.Contract, false, "Extension", "http://www.onvif.org/ver10/schema", 2, true, o => ((AnalyticsDeviceCapabilities)o).Extension, (o, v) => ((AnalyticsDeviceCapabilities)o).Extension = (AnalyticsDeviceExtension)v, null, null, () => new AnalyticsDeviceExtension(), () => new AnalyticsDeviceExtension(), null, null, null, null ),
		new XmlMember("AnyAttr", XmlMemberKind.AnyAttribute, typeof(System.Xml.XmlAttribute[]), typeof(System.Xml.XmlAttribute), XmlValueKind.XmlAttribute, true, "", null, 0, true, o => ((AnalyticsDeviceCapabilities)o).AnyAttr, (o, v) => ((AnalyticsDeviceCapabilities)o).AnyAttr = (System.Xml.XmlAttribute[])v, null, null, () => new System.Xml.XmlAttribute[0], null, n => new System.Xml.XmlAttribute[n], null, null, null )
        };
        }
    }
#pragma warning restore 1591
}
