/*
 * Holds the open-ended extension point of a hostname record: every child element is kept as a raw
 * XmlElement in Any and handed back to WriteAny when writing. Reading appends each element in turn
 * and EndXmlRead finishes the array. A lazily built, single-entry XmlMember table exposes Any to
 * generic code.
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
    public class HostnameInformationExtension : XmlContract
    {
        /// <summary>
        /// Null until the first child element is appended or the property is set.
        /// </summary>
        private XmlElement[] anyField;

        [XmlAnyElement(Order = 0)]
        public XmlElement[] Any
        {
            get { return anyField; }
            set { anyField = value; }
        }

        protected override string XmlTypeName => "HostnameInformationExtension";
        protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

        protected override void WriteXmlContent(IXmlWriter writer)
        {
            writer.WriteAny(anyField);
        }

        /// <summary>
        /// There is no name or namespace check: every child element is claimed and appended, so
        /// this method always returns true.
        /// </summary>
        protected override bool ReadXmlElement(IXmlReader reader)
        {
            reader.Append(ref anyField, reader.ReadAnyElement());
            return true;
        }

        /// <summary>
        /// anyField goes by reference so Trim can replace the collected array once reading ends.
        /// </summary>
        protected override void EndXmlRead(IXmlReader reader)
        {
            reader.Trim(ref anyField);
        }

        private static XmlMember[] s_xmlMembers;

        public static IReadOnlyList<XmlMember> GetXmlMembers()
        {
            // Concurrent first calls may each run BuildXmlMembers, but all of them receive the one
            // array that EnsureInitialized stores.
            return LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);
        }

        public override IReadOnlyList<XmlMember> XmlMembers => GetXmlMembers();

        public override XmlContract CreateXmlInstance()
        {
            return new HostnameInformationExtension();
        }

        /// <summary>
        /// Any is marked not required, defaults to an empty element array, and uses createArray to
        /// make an XmlElement array of length n.
        /// </summary>
        private static XmlMember[] BuildXmlMembers()
        {
            return new[]
            {
                new XmlMember(
                    name: "Any",
                    kind: XmlMemberKind.AnyElement,
                    memberType: typeof(XmlElement[]),
                    itemType: typeof(XmlElement),
                    valueKind: XmlValueKind.XmlElement,
                    isArray: true,
                    xmlElementName: "",
                    elementNamespace: null,
                    order: 0,
                    isRequired: false,
                    getter: (XmlContract o) => ((HostnameInformationExtension)o).Any,
                    setter: (XmlContract o, object v) => ((HostnameInformationExtension)o).Any = (XmlElement[])v,
                    newItem: null,
                    itemName: null,
                    getDefault: () => new XmlElement[0],
                    defaultFactory: null,
                    createArray: (Func<int, Array>)(n => new XmlElement[n]),
                    resizeArray: null,
                    createItem: null
                )
            };
        }
    }
}
