/*
 * Models an ONVIF analytics engine as a configuration entity that adds one typed
 * AnalyticsEngineConfiguration child and open slots for extra elements and attributes. Each read
 * and write method also calls ConfigurationEntity, so inherited attributes and elements are
 * handled alongside the ones declared here. On read, the typed child is matched by local name and
 * namespace. Any other element the base does not take goes into Any, and any attribute the base
 * does not claim goes into AnyAttr. The member table merges the base descriptors with the three
 * declared here.
 */
namespace SharpOnvifCommon.Onvif
{
    using System.Collections.Generic;
    using System.Threading;
    using System.Xml;
    using Xml = SharpOnvifCommon.Xml;

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public class AnalyticsEngine : ConfigurationEntity {

        /// <summary>
        /// The field type differs from the property name. On the wire the element is named
        /// AnalyticsEngineConfiguration and carries the schema type
        /// AnalyticsDeviceEngineConfiguration.
        /// </summary>
        private AnalyticsDeviceEngineConfiguration analyticsEngineConfigurationField;

        private System.Xml.XmlElement[] anyField;

        private System.Xml.XmlAttribute[] anyAttrField;

        private static Xml.XmlMember[] s_xmlMembers;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public AnalyticsDeviceEngineConfiguration AnalyticsEngineConfiguration {
            get {
                return this.analyticsEngineConfigurationField;
            }
            set {
                this.analyticsEngineConfigurationField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAnyElementAttribute(Order=1)]
        public System.Xml.XmlElement[] Any {
            get {
                return this.anyField;
            }
            set {
                this.anyField = value;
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

        protected override string XmlTypeName { get { return "AnalyticsEngine"; } }

        protected override string XmlTypeNamespace { get { return "http://www.onvif.org/ver10/schema"; } }

        /// <summary>
        /// Base attributes are written first, then the captured extra attributes.
        /// </summary>
        protected override void WriteXmlAttributes(Xml.IXmlWriter writer) {
            base.WriteXmlAttributes(writer);
            writer.WriteAnyAttributes(anyAttrField);
        }

        /// <summary>
        /// The order follows the schema sequence: inherited content, then the typed child (Order
        /// 0), then the open Any elements (Order 1). Swapping these calls would change the order of
        /// the emitted elements.
        /// </summary>
        protected override void WriteXmlContent(Xml.IXmlWriter writer) {
            base.WriteXmlContent(writer);
            writer.WriteElement("http://www.onvif.org/ver10/schema", "AnalyticsEngineConfiguration", this.analyticsEngineConfigurationField, "http://www.onvif.org/ver10/schema", "AnalyticsDeviceEngineConfiguration");
            writer.WriteAny(anyField);
        }

        /// <summary>
        /// No attribute is ever rejected, because after the base declines, the attribute is
        /// appended to anyAttrField and the method returns true.
        /// </summary>
        protected override bool ReadXmlAttribute(Xml.IXmlReader reader) {
            if (base.ReadXmlAttribute(reader)) return true;
            reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
            return true;
        }

        /// <summary>
        /// The typed child is tested before the base, so its name is matched here even if the base
        /// would also accept it. An element that neither side takes is kept in Any rather than
        /// being refused.
        /// </summary>
        protected override bool ReadXmlElement(Xml.IXmlReader reader) {
            if (reader.LocalName == "AnalyticsEngineConfiguration" && reader.NamespaceUri == "http://www.onvif.org/ver10/schema") {
                this.analyticsEngineConfigurationField = reader.ReadElementObject<AnalyticsDeviceEngineConfiguration>(() => new AnalyticsDeviceEngineConfiguration());
                return true;
            } else if (base.ReadXmlElement(reader)) return true;
            reader.Append(ref this.anyField, reader.ReadAnyElement());
            return true;
        }

        /// <summary>
        /// After the base step, only the two arrays built with Append are trimmed; the single typed
        /// child is left as read.
        /// </summary>
        protected override void EndXmlRead(Xml.IXmlReader reader) {
            base.EndXmlRead(reader);
            reader.Trim(ref this.anyField);
            reader.Trim(ref this.anyAttrField);
        }

        /// <summary>
        /// The new modifier hides ConfigurationEntity.GetXmlMembers, whose list BuildXmlMembers
        /// combines with this type's three descriptors.
        /// </summary>
        public static new IReadOnlyList<Xml.XmlMember> GetXmlMembers() =>
            LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);

        public override IReadOnlyList<Xml.XmlMember> XmlMembers => GetXmlMembers();

        public override Xml.XmlContract CreateXmlInstance() =>
            new AnalyticsEngine();

        private static Xml.XmlMember[] BuildXmlMembers() => Xml.XmlMember.Combine(ConfigurationEntity.GetXmlMembers(), [
            new("AnalyticsEngineConfiguration", Xml.XmlMemberKind.Element, typeof(AnalyticsDeviceEngineConfiguration), typeof(AnalyticsDeviceEngineConfiguration), Xml.XmlValueKind.Contract, false, "AnalyticsEngineConfiguration", "http://www.onvif.org/ver10/schema", 0, false, o => ((AnalyticsEngine)o).AnalyticsEngineConfiguration, (o, v) => ((AnalyticsEngine)o).AnalyticsEngineConfiguration = (AnalyticsDeviceEngineConfiguration)v, null, null, () => new AnalyticsDeviceEngineConfiguration(), () => new AnalyticsDeviceEngineConfiguration(), null, null, null, null),
            new("Any", Xml.XmlMemberKind.AnyElement, typeof(System.Xml.XmlElement[]), typeof(System.Xml.XmlElement), Xml.XmlValueKind.XmlElement, true, "", null, 1, false, o => ((AnalyticsEngine)o).Any, (o, v) => ((AnalyticsEngine)o).Any = (System.Xml.XmlElement[])v, null, null, () => new System.Xml.XmlElement[0], null, n => new System.Xml.XmlElement[n], null, null, null),
            new("AnyAttr", Xml.XmlMemberKind.AnyAttribute, typeof(System.Xml.XmlAttribute[]), typeof(System.Xml.XmlAttribute), Xml.XmlValueKind.XmlAttribute, true, "", null, 0, true, o => ((AnalyticsEngine)o).AnyAttr, (o, v) => ((AnalyticsEngine)o).AnyAttr = (System.Xml.XmlAttribute[])v, null, null, () => new System.Xml.XmlAttribute[0], null, n => new System.Xml.XmlAttribute[n], null, null, null),
        ]);
    }
}
