/*
 * Wraps a list of arbitrary child elements under the schema type
 * NetworkInterfaceSetConfigurationExtension2 and reads and writes them through XmlContract's hooks
 * without interpreting any of them.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Xml;
using System.Xml.Serialization;
using SharpOnvifCommon.Xml;

namespace SharpOnvifCommon.Onvif
{
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class NetworkInterfaceSetConfigurationExtension2 : XmlContract
    {
        /// <summary>
        /// Holds every child element read, in document order, and it is the only content written.
        /// </summary>
        private XmlElement[] anyField;

        /// <summary>
        /// Caches the member table for all instances, set on the first GetXmlMembers call.
        /// </summary>
        private static XmlMember[] s_xmlMembers;

        [XmlAnyElement(Namespace = "http://www.onvif.org/ver10/schema", Order=0)]
        public XmlElement[] Any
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

        protected override string XmlTypeName => "NetworkInterfaceSetConfigurationExtension2";

        protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

        protected override void WriteXmlContent(IXmlWriter writer)
        {
            writer.WriteAny(this.anyField);
        }

        protected override bool ReadXmlElement(IXmlReader reader)
        {
            // Every child element is appended to anyField whatever its name or namespace, and
            // returning true reports each one as handled.
            reader.Append(ref this.anyField, reader.ReadAnyElement());
            return true;
        }

        protected override void EndXmlRead(IXmlReader reader)
        {
            // Runs Trim on the array that Append grew while reading.
            reader.Trim(ref this.anyField);
        }

        public static IReadOnlyList<XmlMember> GetXmlMembers()
        {
            // The ?? returns the cached array without calling LazyInitializer after the first
            // build.
            return s_xmlMembers ?? LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);
        }

        public override IReadOnlyList<XmlMember> XmlMembers => GetXmlMembers();

        public override XmlContract CreateXmlInstance()
        {
            return new NetworkInterfaceSetConfigurationExtension2();
        }

        private static XmlMember[] BuildXmlMembers()
        {
            // The single entry describes Any as an array of XmlElement, with an empty-array
            // factory and an n => new XmlElement[n] factory.
            return [
                new XmlMember("Any", XmlMemberKind.AnyElement, typeof(XmlElement[]), typeof(XmlElement), XmlValueKind.XmlElement, true, "", null, 0, false, o => ((NetworkInterfaceSetConfigurationExtension2)o).Any, (o, v) => ((NetworkInterfaceSetConfigurationExtension2)o).Any = (XmlElement[])v, null, null, () => new XmlElement[0], null, n => new XmlElement[n], null, null, null)];
        }
    }
}
