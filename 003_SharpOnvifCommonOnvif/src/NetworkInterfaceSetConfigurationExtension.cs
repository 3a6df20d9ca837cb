/*
 * Holds repeated Dot3 and Dot11 configurations, a nested second-level extension and any other
 * child elements, with hand-written XML reading and writing through XmlContract's hooks. Reading
 * is lenient: recognized ONVIF-namespace elements go to their fields, and every other element is
 * kept in anyField, so ReadXmlElement never reports an element as unhandled. The arrays grow
 * through reader.Append as elements arrive and are passed to Trim in EndXmlRead. A lazily built
 * static member table mirrors the four properties.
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
    public class NetworkInterfaceSetConfigurationExtension : XmlContract
    {
        /// <summary>
        /// Collects every child element that no case in ReadXmlElement matches, including Dot3,
        /// Dot11 or Extension elements in another namespace.
        /// </summary>
        private XmlElement[] anyField;

        private Dot3Configuration[] dot3Field;

        private Dot11Configuration[] dot11Field;

        private NetworkInterfaceSetConfigurationExtension2 extensionField;

        /// <summary>
        /// Shared cache for BuildXmlMembers, filled on the first GetXmlMembers call.
        /// </summary>
        private static XmlMember[] s_xmlMembers;

        [XmlAnyElement(Order=0)]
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

        [XmlElement("Dot3", Order=1)]
        public Dot3Configuration[] Dot3
        {
            get
            {
                return this.dot3Field;
            }
            set
            {
                this.dot3Field = value;
            }
        }

        [XmlElement("Dot11", Order=2)]
        public Dot11Configuration[] Dot11
        {
            get
            {
                return this.dot11Field;
            }
            set
            {
                this.dot11Field = value;
            }
        }

        [XmlElement(Order=3)]
        public NetworkInterfaceSetConfigurationExtension2 Extension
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

        protected override string XmlTypeName => "NetworkInterfaceSetConfigurationExtension";

        protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

        protected override void WriteXmlContent(IXmlWriter writer)
        {
            // Unknown elements are always written first, wherever they stood when read. For
            // example, after reading <Dot3/><Foo/>, the output is <Foo/><Dot3/>.
            writer.WriteAny(this.anyField);
            // A null array writes nothing. Otherwise each item becomes its own sibling element, so
            // three Dot3 items give three Dot3 elements.
            if (this.dot3Field != null)
            {
                for (int i = 0; i < this.dot3Field.Length; i++)
                {
                    writer.WriteElement("http://www.onvif.org/ver10/schema", "Dot3", this.dot3Field[i], "http://www.onvif.org/ver10/schema", "Dot3Configuration");
                }
            }
            if (this.dot11Field != null)
            {
                for (int j = 0; j < this.dot11Field.Length; j++)
                {
                    writer.WriteElement("http://www.onvif.org/ver10/schema", "Dot11", this.dot11Field[j], "http://www.onvif.org/ver10/schema", "Dot11Configuration");
                }
            }
            writer.WriteElement("http://www.onvif.org/ver10/schema", "Extension", this.extensionField, "http://www.onvif.org/ver10/schema", "NetworkInterfaceSetConfigurationExtension2");
        }

        protected override bool ReadXmlElement(IXmlReader reader)
        {
            switch (reader.LocalName)
            {
                case "Dot3" when reader.NamespaceUri == "http://www.onvif.org/ver10/schema":
                    // Each Dot3 element adds one item at the end, so the array keeps document
                    // order.
                    reader.Append(ref this.dot3Field, (Dot3Configuration)reader.ReadElementObject(() => new Dot3Configuration()));
                    return true;
                case "Dot11" when reader.NamespaceUri == "http://www.onvif.org/ver10/schema":
                    reader.Append(ref this.dot11Field, (Dot11Configuration)reader.ReadElementObject(() => new Dot11Configuration()));
                    return true;
                case "Extension" when reader.NamespaceUri == "http://www.onvif.org/ver10/schema":
                    // A second Extension element replaces the first rather than being kept.
                    this.extensionField = (NetworkInterfaceSetConfigurationExtension2)reader.ReadElementObject(() => new NetworkInterfaceSetConfigurationExtension2());
                    return true;
                default:
                    // This default consumes the element into anyField and returns true, unlike
                    // NetworkInterfaceSetConfiguration, whose default returns false.
                    reader.Append(ref this.anyField, reader.ReadAnyElement());
                    return true;
            }
        }

        protected override void EndXmlRead(IXmlReader reader)
        {
            // Trim runs on all three arrays that Append may have grown. extensionField is a single
            // object and is not trimmed.
            reader.Trim(ref this.anyField);
            reader.Trim(ref this.dot3Field);
            reader.Trim(ref this.dot11Field);
        }

        public static IReadOnlyList<XmlMember> GetXmlMembers()
        {
            // The ?? skips LazyInitializer once the cache is set, and concurrent first calls still
            // share one stored array.
            return s_xmlMembers ?? LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);
        }

        public override IReadOnlyList<XmlMember> XmlMembers => GetXmlMembers();

        public override XmlContract CreateXmlInstance()
        {
            return new NetworkInterfaceSetConfigurationExtension();
        }

        /// <summary>
        /// Dot3 and Dot11 are array members, so each passes an item factory and an n =&gt; new T[n]
        /// array factory. Any has order 0, no namespace, and false where the named elements have
        /// true.
        /// </summary>
        private static XmlMember[] BuildXmlMembers()
        {
            return [
                new XmlMember("Any", XmlMemberKind.AnyElement, typeof(XmlElement[]), typeof(XmlElement), XmlValueKind.XmlElement, true, "", null, 0, false, o => ((NetworkInterfaceSetConfigurationExtension)o).Any, (o, v) => ((NetworkInterfaceSetConfigurationExtension)o).Any = (XmlElement[])v, null, null, () => new XmlElement[0], null, n => new XmlElement[n], null, null, null),
                new XmlMember("Dot3", XmlMemberKind.Element, typeof(Dot3Configuration[]), typeof(Dot3Configuration), XmlValueKind.Contract, true, "Dot3", "http://www.onvif.org/ver10/schema", 1, true, o => ((NetworkInterfaceSetConfigurationExtension)o).Dot3, (o, v) => ((NetworkInterfaceSetConfigurationExtension)o).Dot3 = (Dot3Configuration[])v, null, null, () => new Dot3Configuration[0], () => new Dot3Configuration(), n => new Dot3Configuration[n], null, null, null),
                new XmlMember("Dot11", XmlMemberKind.Element, typeof(Dot11Configuration[]), typeof(Dot11Configuration), XmlValueKind.Contract, true, "Dot11", "http://www.onvif.org/ver10/schema", 2, true, o => ((NetworkInterfaceSetConfigurationExtension)o).Dot11, (o, v) => ((NetworkInterfaceSetConfigurationExtension)o).Dot11 = (Dot11Configuration[])v, null, null, () => new Dot11Configuration[0], () => new Dot11Configuration(), n => new Dot11Configuration[n], null, null, null),
                new XmlMember("Extension", XmlMemberKind.Element, typeof(NetworkInterfaceSetConfigurationExtension2), typeof(NetworkInterfaceSetConfigurationExtension2), XmlValueKind.Contract, false, "Extension", "http://www.onvif.org/ver10/schema", 3, true, o => ((NetworkInterfaceSetConfigurationExtension)o).Extension, (o, v) => ((NetworkInterfaceSetConfigurationExtension)o).Extension = (NetworkInterfaceSetConfigurationExtension2)v, null, null, () => new NetworkInterfaceSetConfigurationExtension2(), () => new NetworkInterfaceSetConfigurationExtension2(), null, null, null, null)];
        }
    }
}
