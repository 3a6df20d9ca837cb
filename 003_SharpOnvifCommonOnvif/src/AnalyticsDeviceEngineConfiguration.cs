/*
 * Maps the ONVIF schema type AnalyticsDeviceEngineConfiguration to and from XML. The type holds a
 * repeated EngineConfiguration element plus an optional Extension child, and keeps arbitrary
 * attributes in AnyAttr. The repeated element is held as an array. Writing loops over the array
 * and emits one EngineConfiguration element per entry. Reading passes the array by ref to
 * reader.Append once for each element met, and EndXmlRead trims it. GetXmlMembers exposes a
 * member-descriptor table that is built lazily and shared.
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
    public class AnalyticsDeviceEngineConfiguration : XmlContract
    {
        /// <summary>
        /// Starts as null. Both null and an empty array write no EngineConfiguration elements.
        /// </summary>
        private EngineConfiguration[] engineConfigurationField;

        private AnalyticsDeviceEngineConfigurationExtension extensionField;

        private System.Xml.XmlAttribute[] anyAttrField;

        /// <summary>
        /// Naming the element on an array property makes each entry its own EngineConfiguration
        /// element, with no wrapping array element.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("EngineConfiguration", Order = 0)]
        public EngineConfiguration[] EngineConfiguration
        {
            get
            {
                return this.engineConfigurationField;
            }
            set
            {
                this.engineConfigurationField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 1)]
        public AnalyticsDeviceEngineConfigurationExtension Extension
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

        protected override string XmlTypeName => "AnalyticsDeviceEngineConfiguration";
        protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";
        protected override void WriteXmlAttributes(IXmlWriter writer)
        {
            writer.WriteAnyAttributes(this.anyAttrField);
        }
        protected override void WriteXmlContent(IXmlWriter writer)
        {
            // The null check lets an array that was never set write nothing instead of throwing on
            // Length. For example, an array of three entries writes three sibling
            // EngineConfiguration elements, in index order, before Extension.
            if(this.engineConfigurationField != null) {
                for(int cni0 = 0; cni0 < this.engineConfigurationField.Length; cni0 ++) {
                    writer.WriteElement("http://www.onvif.org/ver10/schema", "EngineConfiguration", this.engineConfigurationField[cni0], "http://www.onvif.org/ver10/schema", "EngineConfiguration");
                }
            }
            // Extension follows the list, which matches Order = 1. A null Extension is passed to
            // WriteElement as is.
            writer.WriteElement("http://www.onvif.org/ver10/schema", "Extension", this.extensionField, "http://www.onvif.org/ver10/schema", "AnalyticsDeviceEngineConfigurationExtension");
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
                case "EngineConfiguration" when reader.NamespaceUri == "http://www.onvif.org/ver10/schema":
                    // Each EngineConfiguration element read goes through Append, so repeated
                    // elements add to the array instead of replacing it the way Extension does
                    // below.
                    reader.Append(ref this.engineConfigurationField, reader.ReadElementObject(() => new EngineConfiguration()));
                    return true;
                case "Extension" when reader.NamespaceUri == "http://www.onvif.org/ver10/schema":
                    // A second Extension element overwrites the first.
                    this.extensionField = reader.ReadElementObject(() => new AnalyticsDeviceEngineConfigurationExtension());
                    return true;
            }
            // Unknown elements, or known names in another namespace, return false and are not
            // stored.
            return false;
        }
        protected override void EndXmlRead(IXmlReader reader)
        {
            // The engine array is trimmed along with AnyAttr, because both are grown by Append
            // while reading.
            reader.Trim(ref this.engineConfigurationField);
            reader.Trim(ref this.anyAttrField);
        }
        public static IReadOnlyList<XmlMember> GetXmlMembers()
        {
            // The table is built once through LazyInitializer and then shared by every instance.
            return LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);
        }
        static XmlMember[] s_xmlMembers;
        public override IReadOnlyList<XmlMember> XmlMembers => GetXmlMembers();
        public override XmlContract CreateXmlInstance() => new AnalyticsDeviceEngineConfiguration();
        private static XmlMember[] BuildXmlMembers()
        {
        // The EngineConfiguration entry is a contract array with factories for an empty array, a
        // single new EngineConfiguration and an n-sized array. Every getter and setter casts o to
        // this class.
        return new XmlMember[] {
		new XmlMember("EngineConfiguration", XmlMemberKind.Element, typeof(EngineConfiguration[]), typeof(EngineConfiguration), XmlValueKind.Contract, true, "EngineConfiguration", "http://www.onvif.org/ver10/schema", 0, false, o => ((AnalyticsDeviceEngineConfiguration)o).EngineConfiguration, (o, v) => ((AnalyticsDeviceEngineConfiguration)o).EngineConfiguration = (EngineConfiguration[])v, null, null, () => new EngineConfiguration[0], () => new EngineConfiguration(), n => new EngineConfiguration[n], null, null, null ),
		new XmlMember("Extension", XmlMemberKind.Element, typeof(AnalyticsDeviceEngineConfigurationExtension), typeof(AnalyticsDeviceEngineConfigurationExtension), XmlValueKind.Contract, false, "Extension", "http://www.onvif.org/ver10/schema", 1, true, o => ((AnalyticsDeviceEngineConfiguration)o).Extension, (o, v) => ((AnalyticsDeviceEngineConfiguration)o).Extension = (AnalyticsDeviceEngineConfigurationExtension)v, null, null, () => new AnalyticsDeviceEngineConfigurationExtension(), () => new AnalyticsDeviceEngineConfigurationExtension(), null, null, null, null ),
		new XmlMember("AnyAttr", XmlMemberKind.AnyAttribute, typeof(System.Xml.XmlAttribute[]), typeof(System.Xml.XmlAttribute), XmlValueKind.XmlAttribute, true, "", null, 0, true, o => ((AnalyticsDeviceEngineConfiguration)o).AnyAttr, (o, v) => ((AnalyticsDeviceEngineConfiguration)o).AnyAttr = (System.Xml.XmlAttribute[])v, null, null, () => new System.Xml.XmlAttribute[0], null, n => new System.Xml.XmlAttribute[n], null, null, null )
        };
        }
    }
#pragma warning restore 1591
}
