/*
 * Holds a list of AFModes strings plus any unrecognized child elements, and converts both to and
 * from XML through the XmlContract hooks it overrides. Writing emits captured extra elements first
 * and then AFModes, matching the Order values on the properties and in the member table. Reading
 * sends an AFModes element from the ONVIF schema namespace into the string array and appends every
 * other child to Any. EndXmlRead then passes the captured array to Trim once the element is
 * finished.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;
using SharpOnvifCommon.Xml;
#pragma warning disable CS1591

namespace SharpOnvifCommon.Onvif {
    [XmlType(Namespace="http://www.onvif.org/ver10/schema")]
    public class FocusOptions20Extension : XmlContract {
        
        private XmlElement[] anyField;
        
        private string[] aFModesField;
        
        /// <remarks/>
        [XmlAnyElement(Order=0)]
        public XmlElement[] Any {
            get {
                return this.anyField;
            }
            set {
                this.anyField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string[] AFModes {
            get {
                return this.aFModesField;
            }
            set {
                this.aFModesField = value;
            }
        }

        protected override string XmlTypeName => "FocusOptions20Extension";
        protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

        /// <summary>
        /// Any comes before AFModes because the member table gives Any order 0 and AFModes order 1.
        /// The whole AFModes array goes out as a single element whose text is built by JoinList and
        /// split back by SplitList on read.
        /// </summary>
        protected override void WriteXmlContent(IXmlWriter writer) {
            writer.WriteAny(anyField);
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "AFModes", writer.JoinList(aFModesField));
        }
        /// <summary>
        /// Every child is consumed, so this always returns true. AFModes is accepted only in the
        /// ONVIF schema namespace; anything else lands in Any, including an AFModes element from
        /// another namespace.
        /// </summary>
        protected override bool ReadXmlElement(IXmlReader reader) {
            if ((reader.LocalName == "AFModes") && (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")) {
                aFModesField = reader.SplitList(reader.ReadElementText());
                return true;
            }
            // Append receives the field by ref, so the array instance itself may be replaced
            // rather than edited in place.
            reader.Append(ref anyField, reader.ReadAnyElement());
            return true;
        }
        protected override void EndXmlRead(IXmlReader reader) {
            reader.Trim(ref anyField);
        }

        /// <summary>
        /// The member table is cached on first use through ??=, and GetXmlMembers and XmlMembers
        /// then return that same array.
        /// </summary>
        private static XmlMember[]? s_xmlMembers;
        public static IReadOnlyList<XmlMember> GetXmlMembers() => s_xmlMembers ??= BuildXmlMembers();
        public override IReadOnlyList<XmlMember> XmlMembers => GetXmlMembers();
        public override XmlContract CreateXmlInstance() => new FocusOptions20Extension();

        private static XmlMember[] BuildXmlMembers() => new[] {
            new XmlMember("Any", XmlMemberKind.AnyElement, typeof(XmlElement[]), typeof(XmlElement), XmlValueKind.XmlElement, true, "", null, 0, false,
                          o => ((FocusOptions20Extension)o).Any,
                          (o, v) => ((FocusOptions20Extension)o).Any = (XmlElement[])v,
                          null, null, () => new XmlElement[0], null,
                          n => new XmlElement[n], null, null, null),
            new XmlMember("AFModes", XmlMemberKind.Element, typeof(string[]), typeof(string[]), XmlValueKind.Primitive, false, "AFModes", "http://www.onvif.org/ver10/schema", 1, true,
                          o => ((FocusOptions20Extension)o).AFModes,
                          (o, v) => ((FocusOptions20Extension)o).AFModes = (string[]?)v,
                          null, null, null, null, null, null, null, null),
        };
    }
}
