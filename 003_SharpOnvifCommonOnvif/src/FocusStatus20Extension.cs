/*
 * Holds an open list of arbitrary XML elements for the Extension member of FocusStatus20 and
 * nothing else. Every child element read is appended to Any, and ReadXmlElement always returns
 * true, so no content is rejected. Writing outputs the captured elements back through WriteAny,
 * and EndXmlRead passes the array to Trim after reading.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;
using SharpOnvifCommon.Xml;
#pragma warning disable CS1591

namespace SharpOnvifCommon.Onvif {
    [XmlType(Namespace="http://www.onvif.org/ver10/schema")]
    public class FocusStatus20Extension : XmlContract {
        
        private XmlElement[] anyField;
        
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

        protected override string XmlTypeName => "FocusStatus20Extension";
        protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

        protected override void WriteXmlContent(IXmlWriter writer) {
            writer.WriteAny(anyField);
        }
        /// <summary>
        /// There is no name or namespace check here: every child goes into Any, whatever its name.
        /// </summary>
        protected override bool ReadXmlElement(IXmlReader reader) {
            reader.Append(ref anyField, reader.ReadAnyElement());
            return true;
        }
        protected override void EndXmlRead(IXmlReader reader) {
            reader.Trim(ref anyField);
        }

        private static XmlMember[]? s_xmlMembers;
        public static IReadOnlyList<XmlMember> GetXmlMembers() => s_xmlMembers ??= BuildXmlMembers();
        public override IReadOnlyList<XmlMember> XmlMembers => GetXmlMembers();
        public override XmlContract CreateXmlInstance() => new FocusStatus20Extension();

        /// <summary>
        /// The table has a single AnyElement entry with order 0. Its factories create either an
        /// empty array or an array of length n.
        /// </summary>
        private static XmlMember[] BuildXmlMembers() => new[] {
            new XmlMember("Any", XmlMemberKind.AnyElement, typeof(XmlElement[]), typeof(XmlElement), XmlValueKind.XmlElement, true, "", null, 0, false,
                          o => ((FocusStatus20Extension)o).Any,
                          (o, v) => ((FocusStatus20Extension)o).Any = (XmlElement[])v,
                          null, null, () => new XmlElement[0], null,
                          n => new XmlElement[n], null, null, null),
        };
    }
}
