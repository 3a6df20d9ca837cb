/*
 * Describes an ONVIF analytics engine configuration: a repeated list of Config modules, an
 * optional Extension child and any extra attributes. Reading matches each child by local name and
 * namespace. Modules are appended one by one, and Extension is replaced on each occurrence. Any
 * other child is refused by returning false, while every attribute is captured. Writing emits the
 * attributes, then the modules in array order, then Extension, matching the Order values on the
 * properties.
 */
namespace SharpOnvifCommon.Onvif
{
    using System.Collections.Generic;
    using System.Threading;
    using System.Xml;
    using Xml = SharpOnvifCommon.Xml;

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public class AnalyticsEngineConfiguration : Xml.XmlContract {

        /// <summary>
        /// Null until the first module is read or a value is assigned; during reading it grows
        /// through reader.Append.
        /// </summary>
        private Config[] analyticsModuleField;

        private AnalyticsEngineConfigurationExtension extensionField;

        private System.Xml.XmlAttribute[] anyAttrField;

        private static Xml.XmlMember[] s_xmlMembers;
        
        [System.Xml.Serialization.XmlElementAttribute("AnalyticsModule", Order=0)]
        public Config[] AnalyticsModule {
            get {
                return this.analyticsModuleField;
            }
            set {
                this.analyticsModuleField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public AnalyticsEngineConfigurationExtension Extension {
            get {
                return this.extensionField;
            }
            set {
                this.extensionField = value;
            }
        }

        [System.Xml.Serialization.XmlAnyAttributeAttribute]
        public System.Xml.XmlAttribute[] AnyAttr {
            get {
                return this.anyAttrField;
            }
            set {
                this.anyAttrField = value;
            }
        }

        protected override string XmlTypeName { get { return "AnalyticsEngineConfiguration"; } }

        protected override string XmlTypeNamespace { get { return "http://www.onvif.org/ver10/schema"; } }

        /// <summary>
        /// Only the captured extra attributes are written, because this type declares no named
        /// attributes.
        /// </summary>
        protected override void WriteXmlAttributes(Xml.IXmlWriter writer) {
            writer.WriteAnyAttributes(anyAttrField);
        }

        /// <summary>
        /// A null module array writes nothing. Otherwise each Config becomes its own
        /// AnalyticsModule element with schema type Config, so three modules yield three sibling
        /// elements.
        /// </summary>
        protected override void WriteXmlContent(Xml.IXmlWriter writer) {
            if (this.analyticsModuleField != null) foreach (var x in this.analyticsModuleField) writer.WriteElement("http://www.onvif.org/ver10/schema", "AnalyticsModule", x, "http://www.onvif.org/ver10/schema", "Config");
            writer.WriteElement("http://www.onvif.org/ver10/schema", "Extension", this.extensionField, "http://www.onvif.org/ver10/schema", "AnalyticsEngineConfigurationExtension");
        }

        /// <summary>
        /// Every attribute is accepted into AnyAttr, since no named attribute is checked first.
        /// </summary>
        protected override bool ReadXmlAttribute(Xml.IXmlReader reader) {
            reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
            return true;
        }

        /// <summary>
        /// A second Extension element overwrites the first, whereas each AnalyticsModule is added
        /// to the list. Returning false marks any other child as not handled by this type.
        /// </summary>
        protected override bool ReadXmlElement(Xml.IXmlReader reader) {
            if ((reader.LocalName == "AnalyticsModule" && reader.NamespaceUri == "http://www.onvif.org/ver10/schema")) {
                reader.Append(ref this.analyticsModuleField, reader.ReadElementObject(() => new Config()));
                return true;
            }
            if ((reader.LocalName == "Extension" && reader.NamespaceUri == "http://www.onvif.org/ver10/schema")) {
                this.extensionField = reader.ReadElementObject<AnalyticsEngineConfigurationExtension>(() => new AnalyticsEngineConfigurationExtension());
                return true;
            }
            return false;
        }

        /// <summary>
        /// Extension is a single reference and is not trimmed. Only the two arrays filled through
        /// Append are trimmed.
        /// </summary>
        protected override void EndXmlRead(Xml.IXmlReader reader) {
            reader.Trim(ref this.analyticsModuleField);
            reader.Trim(ref this.anyAttrField);
        }

        /// <summary>
        /// The array is cached after the first call, so every instance shares one descriptor array.
        /// </summary>
        public static IReadOnlyList<Xml.XmlMember> GetXmlMembers() =>
            LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);

        public override IReadOnlyList<Xml.XmlMember> XmlMembers => GetXmlMembers();

        public override Xml.XmlContract CreateXmlInstance() =>
            new AnalyticsEngineConfiguration();

        /// <summary>
        /// Positions 0 and 1 in these descriptors mirror the Order values of AnalyticsModule and
        /// Extension.
        /// </summary>
        private static Xml.XmlMember[] BuildXmlMembers() => [
            new("AnalyticsModule", Xml.XmlMemberKind.Element, typeof(Config[]), typeof(Config), Xml.XmlValueKind.Contract, true, "AnalyticsModule", "http://www.onvif.org/ver10/schema", 0, true, o => ((AnalyticsEngineConfiguration)o).AnalyticsModule, (o, v) => ((AnalyticsEngineConfiguration)o).AnalyticsModule = (Config[])v, null, null, () => new Config[0], () => new Config(), n => new Config[n], null, null, null),
            new("Extension", Xml.XmlMemberKind.Element, typeof(AnalyticsEngineConfigurationExtension), typeof(AnalyticsEngineConfigurationExtension), Xml.XmlValueKind.Contract, false, "Extension", "http://www.onvif.org/ver10/schema", 1, true, o => ((AnalyticsEngineConfiguration)o).Extension, (o, v) => ((AnalyticsEngineConfiguration)o).Extension = (AnalyticsEngineConfigurationExtension)v, null, null, () => new AnalyticsEngineConfigurationExtension(), () => new AnalyticsEngineConfigurationExtension(), null, null, null, null),
            new("AnyAttr", Xml.XmlMemberKind.AnyAttribute, typeof(System.Xml.XmlAttribute[]), typeof(System.Xml.XmlAttribute), Xml.XmlValueKind.XmlAttribute, true, "", null, 0, true, o => ((AnalyticsEngineConfiguration)o).AnyAttr, (o, v) => ((AnalyticsEngineConfiguration)o).AnyAttr = (System.Xml.XmlAttribute[])v, null, null, () => new System.Xml.XmlAttribute[0], null, n => new System.Xml.XmlAttribute[n], null, null, null),
        ];
    }
}
