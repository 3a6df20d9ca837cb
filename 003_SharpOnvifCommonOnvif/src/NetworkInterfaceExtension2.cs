/*
 * Carries an open-ended list of XML elements in the ONVIF schema namespace through the shared
 * XmlContract read and write path without interpreting them. While reading, each child element is
 * appended to one array, and that array is handed to Trim at the end. While writing, the array is
 * passed as a whole to WriteAny. GetXmlMembers lazily builds one static member table that
 * describes the same array through accessors and factories.
 */
#pragma warning disable
namespace SharpOnvifCommon.Onvif
{
    using System;
    using System.Xml.Serialization;
    using SharpOnvifCommon.Xml;
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public class NetworkInterfaceExtension2 : SharpOnvifCommon.Xml.XmlContract
    {

        /// <summary>
        /// Grown one element at a time by ReadXmlElement and passed to Trim by EndXmlRead; the Any
        /// property reads and replaces this same array.
        /// </summary>
        private System.Xml.XmlElement[] anyField;
        /// <summary>
        /// Built on the first GetXmlMembers call and then shared by every instance.
        /// </summary>
        private static SharpOnvifCommon.Xml.XmlMember[] s_xmlMembers;

        [System.Xml.Serialization.XmlAnyElementAttribute(Namespace="http://www.onvif.org/ver10/schema", Order=0)]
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

        protected override string XmlTypeName
        {
            get
            {
                return "NetworkInterfaceExtension2";
            }
        }

        protected override string XmlTypeNamespace
        {
            get
            {
                return "http://www.onvif.org/ver10/schema";
            }
        }

        protected override void WriteXmlContent(SharpOnvifCommon.Xml.IXmlWriter writer)
        {
            writer.WriteAny(this.anyField);
        }

        /// <summary>
        /// Claims every child regardless of its name or namespace, so it always returns true and
        /// each element read is appended.
        /// </summary>
        protected override bool ReadXmlElement(SharpOnvifCommon.Xml.IXmlReader reader)
        {
            reader.Append(ref this.anyField, reader.ReadAnyElement());
            return true;
        }

        protected override void EndXmlRead(SharpOnvifCommon.Xml.IXmlReader reader)
        {
            // Passed by reference so Trim can replace the array that the Append calls built.
            reader.Trim(ref this.anyField);
        }

        public static System.Collections.Generic.IReadOnlyList<SharpOnvifCommon.Xml.XmlMember> GetXmlMembers()
        {
            // The null check skips LazyInitializer once the table exists; if two threads race,
            // BuildXmlMembers may run twice, but only one array is stored and both get it.
            return SharpOnvifCommon.Onvif.NetworkInterfaceExtension2.s_xmlMembers ?? System.Threading.LazyInitializer.EnsureInitialized(ref SharpOnvifCommon.Onvif.NetworkInterfaceExtension2.s_xmlMembers, SharpOnvifCommon.Onvif.NetworkInterfaceExtension2.BuildXmlMembers);
        }

        public override System.Collections.Generic.IReadOnlyList<SharpOnvifCommon.Xml.XmlMember> XmlMembers
        {
            get
            {
                return SharpOnvifCommon.Onvif.NetworkInterfaceExtension2.GetXmlMembers();
            }
        }

        public override SharpOnvifCommon.Xml.XmlContract CreateXmlInstance()
        {
            return new SharpOnvifCommon.Onvif.NetworkInterfaceExtension2();
        }

        private static SharpOnvifCommon.Xml.XmlMember[] BuildXmlMembers()
        {
            // Describes Any as an any-element member of XmlElement items, with one factory for an
            // empty array and one for an array of a given length n.
            return new SharpOnvifCommon.Xml.XmlMember[] {
                new SharpOnvifCommon.Xml.XmlMember(nameof(NetworkInterfaceExtension2.Any), SharpOnvifCommon.Xml.XmlMemberKind.AnyElement, typeof(System.Xml.XmlElement[]), typeof(System.Xml.XmlElement), SharpOnvifCommon.Xml.XmlValueKind.XmlElement, true, "", null, 0, false, o => ((SharpOnvifCommon.Onvif.NetworkInterfaceExtension2)o).Any, (o, v) => ((SharpOnvifCommon.Onvif.NetworkInterfaceExtension2)o).Any = (System.Xml.XmlElement[])v, null, null, () => Array.Empty<System.Xml.XmlElement>(), null, n => new System.Xml.XmlElement[n], null, null, null)
            };
        }
    }
}
#pragma warning restore
