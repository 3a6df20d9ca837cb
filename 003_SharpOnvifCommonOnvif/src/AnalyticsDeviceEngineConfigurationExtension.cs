/*
 * Maps AnalyticsDeviceEngineConfigurationExtension, which has no named members, to and from XML.
 * Every child element read is collected into Any and written back by WriteAny. The class defines
 * no attribute handling, unlike the other classes that keep an AnyAttr array.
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
    public class AnalyticsDeviceEngineConfigurationExtension : XmlContract
    {
        private System.Xml.XmlElement[] anyField;

        [System.Xml.Serialization.XmlAnyElementAttribute(Order = 0)]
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

        protected override string XmlTypeName => "AnalyticsDeviceEngineConfigurationExtension";
        protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";
        protected override void WriteXmlContent(IXmlWriter writer)
        {
            writer.WriteAny(this.anyField);
        }
        protected override bool ReadXmlElement(IXmlReader reader)
        {
            // There are no named cases, so the method accepts every child element and always
            // returns true.
            reader.Append(ref this.anyField, reader.ReadAnyElement());
            return true;
        }
        protected override void EndXmlRead(IXmlReader reader)
        {
            // Trim takes the array by ref, so it may replace the instance that Append built.
            reader.Trim(ref this.anyField);
        }
        public static IReadOnlyList<XmlMember> GetXmlMembers()
        {
            // The table is built once and shared by all instances. Its single descriptor covers
            // Any, with factories for empty and n-sized XmlElement arrays.
            return LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);
        }
        static XmlMember[] s_xmlMembers;
        public override IReadOnlyList<XmlMember> XmlMembers => GetXmlMembers();
        public override XmlContract CreateXmlInstance() => new AnalyticsDeviceEngineConfigurationExtension();
        private static XmlMember[] BuildXmlMembers()
        {
        return new XmlMember[] {
		new XmlMember("Any", XmlMemberKind.AnyElement, typeof(System.Xml.XmlElement[]), typeof(System.Xml.XmlElement), XmlValueKind.XmlElement, true, "", null, 0, false, o => ((AnalyticsDeviceEngineConfigurationExtension)o).Any, (o, v) => ((AnalyticsDeviceEngineConfigurationExtension)o).Any = (System.Xml.XmlElement[])v, null, null, () => new System.Xml.XmlElement[0], null, n => new System.Xml.XmlElement[n], null, null, null )
        };
        }
    }
#pragma warning restore 1591
}
