/*
 * Maps an ONVIF schema DateTimeRange to and from XML through the XmlContract overrides: a pair of
 * From and Until timestamps plus open extension content. Writing emits the AnyAttr attributes,
 * then From, Until and the Any elements, in that order. Reading sends each attribute and child
 * element to the Read overrides, and EndXmlRead then runs Trim on both arrays those overrides
 * appended to. A static XmlMember table describes the same four members with getters and setters
 * for code that works from metadata instead of these overrides; it is built once and shared by all
 * instances.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Xml;
using SharpOnvifCommon.Xml;
using Re = System.Xml.Serialization;

namespace SharpOnvifCommon.Onvif
{
    /// <summary>
    ///A Date Time range using ISO 8601 date and time notation
    ///
    /// </summary>
    [Re.XmlType(Namespace="http://www.onvif.org/ver10/schema")]
    public class DateTimeRange : XmlContract {
        
        /// <summary>
        /// From and Until are value types with no Specified flag, so a range that was never set
        /// still holds default(DateTime) and is written out with that value.
        /// </summary>
        private System.DateTime fromField;
        
        private System.DateTime untilField;

        /// <summary>
        /// Holds child elements not recognised as From or Until. ReadXmlElement grows it through
        /// reader.Append, and EndXmlRead passes it to Trim when reading ends.
        /// </summary>
        private System.Xml.XmlElement[] anyField;

        private System.Xml.XmlAttribute[] anyAttrField;

        [Re.XmlElementAttribute(Order=0)]
        public System.DateTime From {
            get {
                return this.fromField;
            }
            set {
                this.fromField = value;
            }
        }
        
        [Re.XmlElementAttribute(Order=1)]
        public System.DateTime Until {
            get {
                return this.untilField;
            }
            set {
                this.untilField = value;
            }
        }

        [Re.XmlAnyElementAttribute(Order=2)]
        public System.Xml.XmlElement[] Any {
            get {
                return this.anyField;
            }
            set {
                this.anyField = value;
            }
        }

        [Re.XmlAnyAttributeAttribute()]
        public System.Xml.XmlAttribute[] AnyAttr {
            get {
                return this.anyAttrField;
            }
            set {
                this.anyAttrField = value;
            }
        }

        #region XmlContract

        protected override string XmlTypeName => "DateTimeRange";
        protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

        protected override void WriteXmlAttributes(IXmlWriter writer)
        {
            writer.WriteAnyAttributes(this.anyAttrField);
        }

        protected override void WriteXmlContent(IXmlWriter writer)
        {
            // Both timestamps are written unconditionally and before Any, keeping the Order 0, 1,
            // 2 sequence declared on the properties.
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "From", writer.ToXml(this.fromField));
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "Until", writer.ToXml(this.untilField));
            writer.WriteAny(this.anyField);
        }

        protected override bool ReadXmlAttribute(IXmlReader reader)
        {
            reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
            return true;
        }

        protected override bool ReadXmlElement(IXmlReader reader)
        {
            // A match needs both the local name and the ONVIF schema namespace. A From element in
            // another namespace fails the guard, falls to default and is kept in Any without
            // touching fromField. Elements are accepted in any order, and a repeated From
            // overwrites the earlier value.
            switch (reader.LocalName) {
            case "From" when reader.NamespaceUri == "http://www.onvif.org/ver10/schema":
                this.fromField = reader.ToDateTime(reader.ReadElementText());
                return true;
            case "Until" when reader.NamespaceUri == "http://www.onvif.org/ver10/schema":
                this.untilField = reader.ToDateTime(reader.ReadElementText());
                return true;
            default:
                // Every unmatched element is consumed and true is returned, so this type never
                // reports an element as unhandled.
                reader.Append(ref this.anyField, reader.ReadAnyElement());
                return true;
            }
        }

        protected override void EndXmlRead(IXmlReader reader)
        {
            // Runs once after all attributes and elements are read, on each array that Append
            // filled during reading.
            reader.Trim(ref this.anyField);
            reader.Trim(ref this.anyAttrField);
        }
        #endregion

        #region XML metadata

        private static XmlMember[] s_xmlMembers;

        public static IReadOnlyList<XmlMember> GetXmlMembers()
        {
            // After the first build, the ?? returns the cached array directly. EnsureInitialized
            // stores only one array even if two threads race to build it.
            return s_xmlMembers ?? LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);
        }

        public override IReadOnlyList<XmlMember> XmlMembers => GetXmlMembers();

        /// <summary>
        /// Returns a fresh, empty DateTimeRange, the type that the metadata accessors cast their
        /// object argument to.
        /// </summary>
        public override XmlContract CreateXmlInstance()
        {
            return new DateTimeRange();
        }

        private static XmlMember[] BuildXmlMembers()
        {
            // The order numbers 0, 1 and 2 match the Order values on the From, Until and Any
            // properties. The trailing factories give empty arrays for the two any-members and
            // default(DateTime) for the timestamps.
            return
        [
            new XmlMember("From", XmlMemberKind.Element, typeof(DateTime), typeof(DateTime), XmlValueKind.Primitive, false, "From", "http://www.onvif.org/ver10/schema", 0, false, o => ((DateTimeRange)o).From, (o, v) => ((DateTimeRange)o).From = (DateTime)v, null, null, () => default(DateTime), () => default(DateTime)),
            new XmlMember("Until", XmlMemberKind.Element, typeof(DateTime), typeof(DateTime), XmlValueKind.Primitive, false, "Until", "http://www.onvif.org/ver10/schema", 1, false, o => ((DateTimeRange)o).Until, (o, v) => ((DateTimeRange)o).Until = (DateTime)v, null, null, () => default(DateTime), () => default(DateTime)),
            new XmlMember("Any", XmlMemberKind.AnyElement, typeof(System.Xml.XmlElement[]), typeof(System.Xml.XmlElement), XmlValueKind.XmlElement, true, "", null, 2, false, o => ((DateTimeRange)o).Any, (o, v) => ((DateTimeRange)o).Any = (System.Xml.XmlElement[])v, null, null, () => new System.Xml.XmlElement[0], null, n => new System.Xml.XmlElement[n]),
            new XmlMember("AnyAttr", XmlMemberKind.AnyAttribute, typeof(System.Xml.XmlAttribute[]), typeof(System.Xml.XmlAttribute), XmlValueKind.XmlAttribute, true, "", null, 0, true, o => ((DateTimeRange)o).AnyAttr, (o, v) => ((DateTimeRange)o).AnyAttr = (System.Xml.XmlAttribute[])v, null, null, () => new System.Xml.XmlAttribute[0], null, n => new System.Xml.XmlAttribute[n])
        ];
        }
        #endregion
    }
}
