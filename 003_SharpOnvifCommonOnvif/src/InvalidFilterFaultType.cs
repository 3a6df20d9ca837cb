/*
 * Extends BaseFaultType with a repeated list of qualified names, which map to UnknownFilter
 * elements in the b-2 namespace. When writing, the base content goes first, then one element per
 * name. When reading, each UnknownFilter element is appended to a growing array, any other element
 * is passed to the base, and EndXmlRead trims the array once input ends. The member table is the
 * base table combined with this class's one entry.
 */
namespace SharpOnvifCommon.Onvif;

using SharpOnvifCommon.Xml;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Xml;
using System.Xml.Serialization;

[XmlType(Namespace="http://docs.oasis-open.org/wsn/b-2")]
public class InvalidFilterFaultType : BaseFaultType
{
        /// <summary>
        /// Stays null until it is set or the first UnknownFilter element is read. Null and empty
        /// both produce no output.
        /// </summary>
        private XmlQualifiedName[] unknownFilterField;
    
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("UnknownFilter", Order=0)]
        public XmlQualifiedName[] UnknownFilter {
            get {
                return this.unknownFilterField;
            }
            set {
                this.unknownFilterField = value;
            }
        }

        protected override string XmlTypeName
        {
            get
            {
                return "InvalidFilterFaultType";
            }
        }

        protected override string XmlTypeNamespace
        {
            get
            {
                return "http://docs.oasis-open.org/wsn/b-2";
            }
        }

        protected override void WriteXmlContent(IXmlWriter writer)
        {
            // The base content is written first, so base members always come before any
            // UnknownFilter element.
            base.WriteXmlContent(writer);
            // Write members in order
            if (unknownFilterField != null)
            {
                // Writes one element per entry in array order. For example, three names produce
                // three UnknownFilter elements. A null array skips the loop.
                for (var i=0; i<unknownFilterField.Length; i++)
                {
                    writer.WriteElementQualifiedName("http://docs.oasis-open.org/wsn/b-2", "UnknownFilter", unknownFilterField[i]);
                }
            }
        }

        protected override bool ReadXmlElement(IXmlReader reader)
        {
            switch (reader.LocalName)
            {
                case "UnknownFilter" when reader.NamespaceUri == "http://docs.oasis-open.org/wsn/b-2":
                    // Append adds one name per element, keeping the input order, so the array
                    // grows as repeated elements arrive.
                    reader.Append(ref unknownFilterField, reader.ReadElementQualifiedName());
                    return true;
                default:
                   // Any other element goes to BaseFaultType. The method returns false only when
                   // neither this class nor the base claims the element.
                   if (base.ReadXmlElement(reader))
                   {
                       return true;
                   }
                   return false;
            }
        }

        protected override void EndXmlRead(IXmlReader reader)
        {
            // The base finishes first, then this class's array is trimmed. That trim pairs with
            // the Append calls in ReadXmlElement.
            base.EndXmlRead(reader);
            reader.Trim(ref unknownFilterField);
        }

        private static XmlMember[]? s_xmlMembers;

        /// <summary>
        /// The new keyword hides BaseFaultType.GetXmlMembers, so this type has its own cache
        /// separate from the base's.
        /// </summary>
        public new static IReadOnlyList<XmlMember> GetXmlMembers() => LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers)!;

        public override IReadOnlyList<XmlMember> XmlMembers => GetXmlMembers();

        public override XmlContract CreateXmlInstance() => new InvalidFilterFaultType();

        private static XmlMember[] BuildXmlMembers()
        {
            // Describes one array member: the collection flag is true and the item type is
            // XmlQualifiedName. CreateArray sizes arrays for metadata-driven filling, and the
            // default value is an empty array.
            XmlMember[] localMembers = [
                new XmlMember(
                    "UnknownFilter",
                    XmlMemberKind.Element,
                    typeof(XmlQualifiedName[]),
                    typeof(XmlQualifiedName),
                    XmlValueKind.Primitive,
                    true,
                    XmlName: "UnknownFilter",
                    XmlNamespace: "http://docs.oasis-open.org/wsn/b-2",
                    Order: 0,
                    IsOptional: false,
                    GetValue: o => ((InvalidFilterFaultType)o).UnknownFilter,
                    SetValue: (o,v) => ((InvalidFilterFaultType)o).UnknownFilter=(XmlQualifiedName[])v!,
                    ShouldSerialize: null,
                    ResetValue: null,
                    CreateDefaultValue: () => new XmlQualifiedName[0],
                    CreateInstance: null,
                    GetEnumValue: null,
                    SetEnumValue: null,
                    CreateArray: (n) => new XmlQualifiedName[n],
                    CreateList: null),

            ];

            // Puts the base members first and the local entry after them. The result is built once
            // and cached in s_xmlMembers.
            return XmlMember.Combine(
                BaseFaultType.GetXmlMembers(),
                localMembers);
        }
}
