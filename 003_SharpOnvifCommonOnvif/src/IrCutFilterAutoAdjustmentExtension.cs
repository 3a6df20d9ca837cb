/*
 * Wraps an open list of arbitrary XML elements, the extension point of IrCutFilterAutoAdjustment.
 * Every child element read is appended to Any whatever its name, and the list is written back
 * through WriteAny. EndXmlRead trims the array once input ends.
 */
namespace SharpOnvifCommon.Onvif;

using SharpOnvifCommon.Xml;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Xml;
using System.Xml.Serialization;

[XmlType(Namespace="http://www.onvif.org/ver10/schema")]
public class IrCutFilterAutoAdjustmentExtension : XmlContract
{
        /// <summary>
        /// Stays null until it is set or the first child element is read. Elements keep their input
        /// order.
        /// </summary>
        private XmlElement[] anyField;
    
        /// <remarks/>
        [System.Xml.Serialization.XmlAnyElementAttribute(Namespace="http://www.onvif.org/ver10/schema", Order=0)]
        public XmlElement[] Any {
            get {
                return this.anyField;
            }
            set {
                this.anyField = value;
            }
        }

        protected override string XmlTypeName
        {
            get
            {
                return "IrCutFilterAutoAdjustmentExtension";
            }
        }

        protected override string XmlTypeNamespace
        {
            get
            {
                return "http://www.onvif.org/ver10/schema";
            }
        }

        /// <summary>
        /// Writes the whole element array through WriteAny. The writer decides what a null array
        /// produces.
        /// </summary>
        protected override void WriteXmlContent(IXmlWriter writer)
        {
            // Write members in order
            writer.WriteAny(anyField);
        }

        protected override bool ReadXmlElement(IXmlReader reader)
        {
            // Claims every child element, whatever its name or namespace, so it always returns
            // true and nothing reaches a caller as unhandled.
            reader.Append(ref anyField, reader.ReadAnyElement());
            return true;
        }

        protected override void EndXmlRead(IXmlReader reader)
        {
            // Runs once input ends, pairing with the Append calls in ReadXmlElement.
            reader.Trim(ref anyField);
        }

        private static XmlMember[]? s_xmlMembers;

        public static IReadOnlyList<XmlMember> GetXmlMembers() => LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers)!;

        public override IReadOnlyList<XmlMember> XmlMembers => GetXmlMembers();

        public override XmlContract CreateXmlInstance() => new IrCutFilterAutoAdjustmentExtension();

        private static XmlMember[] BuildXmlMembers()
        {
            // Describes a single AnyElement collection with an empty XmlName and a null namespace.
            // Its default is an empty XmlElement array, and CreateArray sizes arrays for
            // metadata-driven filling.
            return [
                new XmlMember(
                    "Any",
                    XmlMemberKind.AnyElement,
                    typeof(XmlElement[]),
                    typeof(XmlElement),
                    XmlValueKind.XmlElement,
                    true,
                    XmlName: "",
                    XmlNamespace: null,
                    Order: 0,
                    IsOptional: false,
                    GetValue: o => ((IrCutFilterAutoAdjustmentExtension)o).Any,
                    SetValue: (o,v) => ((IrCutFilterAutoAdjustmentExtension)o).Any=(XmlElement[])v!,
                    ShouldSerialize: null,
                    ResetValue: null,
                    CreateDefaultValue: () => new XmlElement[0],
                    CreateInstance: null,
                    GetEnumValue: null,
                    SetEnumValue: null,
                    CreateArray: (n) => new XmlElement[n],
                    CreateList: null),

            ];
        }
}
