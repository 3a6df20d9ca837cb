/*
 * Maps four text elements of the human-face analytics namespace (Length, NoseBridge, NoseWing,
 * NoseEnd), plus any extra elements and attributes, to and from XML. WriteXmlContent always emits
 * the four strings in fixed order, then the extra elements. ReadXmlElement switches on the local
 * name and accepts a match only when its namespace is the human-face one; everything else is
 * appended to Any. Extra attributes are collected by ReadXmlAttribute and written back by
 * WriteXmlAttributes. EndXmlRead passes both extension arrays to reader.Trim once parsing ends. A
 * lazily built static member table describes the same six members for table-driven code.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Xml;
using System.Xml.Serialization;
using SharpOnvifCommon.Xml;

namespace SharpOnvifCommon.Onvif
{
    [System.Xml.Serialization.XmlType(Namespace="http://www.onvif.org/ver20/analytics/humanface")]
    public partial class Nose : XmlContract {
        #region fields
    
        /// <summary>
        /// Each of the four string fields stays null until its element is read or the setter
        /// assigns it. The values are stored as read, with no parsing or checking.
        /// </summary>
        private string lengthField;
    
        private string noseBridgeField;
    
        private string noseWingField;
    
        private string noseEndField;
    
        /// <summary>
        /// Receives unknown child elements, and also known names that arrive in a different
        /// namespace.
        /// </summary>
        private System.Xml.XmlElement[] anyField;
    
        /// <summary>
        /// Receives every attribute on the element, since ReadXmlAttribute does not match any by
        /// name.
        /// </summary>
        private System.Xml.XmlAttribute[] anyAttrField;
        #endregion
    
        /// <summary>
        /// Orders 0 to 3 for the strings and 4 for Any mirror the sequence that WriteXmlContent
        /// writes.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string Length {
            get {
                return this.lengthField;
            }
            set {
                this.lengthField = value;
            }
        }
    
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string NoseBridge {
            get {
                return this.noseBridgeField;
            }
            set {
                this.noseBridgeField = value;
            }
        }
    
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string NoseWing {
            get {
                return this.noseWingField;
            }
            set {
                this.noseWingField = value;
            }
        }
    
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public string NoseEnd {
            get {
                return this.noseEndField;
            }
            set {
                this.noseEndField = value;
            }
        }
    
        [System.Xml.Serialization.XmlAnyElementAttribute(Order=4)]
        public System.Xml.XmlElement[] Any {
            get {
                return this.anyField;
            }
            set {
                this.anyField = value;
            }
        }
    
        [System.Xml.Serialization.XmlAnyAttributeAttribute()]
        public System.Xml.XmlAttribute[] AnyAttr {
            get {
                return this.anyAttrField;
            }
            set {
                this.anyAttrField = value;
            }
        }
        #region custom code

        protected override string XmlTypeName => "Nose";

        protected override string XmlTypeNamespace => "http://www.onvif.org/ver20/analytics/humanface";

        /// <summary>
        /// Extra attributes are written before any element content, as attributes must be.
        /// </summary>
        protected override void WriteXmlAttributes(IXmlWriter writer) {
            writer.WriteAnyAttributes(this.anyAttrField);
        }

        /// <summary>
        /// Output order is fixed and does not follow input order. For example, input with NoseEnd
        /// before Length is written back with Length first, then NoseBridge, NoseWing, NoseEnd, and
        /// finally the Any elements.
        /// </summary>
        protected override void WriteXmlContent(IXmlWriter writer) {
            writer.WriteElementString("http://www.onvif.org/ver20/analytics/humanface", "Length", this.lengthField);
            writer.WriteElementString("http://www.onvif.org/ver20/analytics/humanface", "NoseBridge", this.noseBridgeField);
            writer.WriteElementString("http://www.onvif.org/ver20/analytics/humanface", "NoseWing", this.noseWingField);
            writer.WriteElementString("http://www.onvif.org/ver20/analytics/humanface", "NoseEnd", this.noseEndField);
            writer.WriteAny(this.anyField);
        }

        /// <summary>
        /// Every attribute is kept, so this always returns true.
        /// </summary>
        protected override bool ReadXmlAttribute(IXmlReader reader) {
            reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
            return true;
        }

        /// <summary>
        /// Switching on LocalName first means the namespace is compared only when one of the four
        /// names matches.
        /// </summary>
        protected override bool ReadXmlElement(IXmlReader reader) {
            switch (reader.LocalName) {
                case "Length":
                    // The negated inequality means the namespace must equal the human-face
                    // namespace.
                    if (!(reader.NamespaceUri != "http://www.onvif.org/ver20/analytics/humanface")) {
                        // If the same element appears twice, the later text replaces the earlier
                        // one.
                        this.lengthField = reader.ReadElementText();
                        return true;
                    }
                    // On a namespace mismatch, break leaves the switch and reaches Append. For
                    // example, a Length element in another namespace is kept in Any instead of
                    // being dropped.
                    break;
                case "NoseBridge":
                    if (!(reader.NamespaceUri != "http://www.onvif.org/ver20/analytics/humanface")) {
                        this.noseBridgeField = reader.ReadElementText();
                        return true;
                    }
                    break;
                case "NoseWing":
                    if (!(reader.NamespaceUri != "http://www.onvif.org/ver20/analytics/humanface")) {
                        this.noseWingField = reader.ReadElementText();
                        return true;
                    }
                    break;
                case "NoseEnd":
                    if (!(reader.NamespaceUri != "http://www.onvif.org/ver20/analytics/humanface")) {
                        this.noseEndField = reader.ReadElementText();
                        return true;
                    }
                    break;
            }
            // Reached for unknown names and for known names in a foreign namespace, so the method
            // never returns false.
            reader.Append(ref this.anyField, reader.ReadAnyElement());
            return true;
        }

        /// <summary>
        /// Runs after all children and attributes are read, so Trim sees the finished arrays.
        /// </summary>
        protected override void EndXmlRead(IXmlReader reader) {
            reader.Trim(ref this.anyField);
            reader.Trim(ref this.anyAttrField);
        }

        static volatile XmlMember[] s_xmlMembers;
        /// <summary>
        /// The ?? skips LazyInitializer once the table is set. Concurrent first callers may each
        /// run BuildXmlMembers, but only one result is stored and returned to all of them.
        /// </summary>
        public static System.Collections.Generic.IReadOnlyList<XmlMember> GetXmlMembers()
            => s_xmlMembers ?? LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);
        public override System.Collections.Generic.IReadOnlyList<XmlMember> XmlMembers
            => GetXmlMembers();
        /// <summary>
        /// Gives table-driven code a fresh, empty Nose without knowing the concrete type.
        /// </summary>
        public override XmlContract CreateXmlInstance() => new Nose();
        /// <summary>
        /// The index values 0 to 4 match the Order on the properties, and AnyAttr uses 0. The four
        /// string entries pass null where Any and AnyAttr pass an empty-array factory and an
        /// n-length array factory. Each setter casts v to string or to an array, so a value of
        /// another type throws InvalidCastException.
        /// </summary>
        static XmlMember[] BuildXmlMembers() => new XmlMember[] {
            new XmlMember(
                "Length",
                XmlMemberKind.Element,
                typeof(string),
                typeof(string),
                XmlValueKind.Primitive,
                false,
                "Length",
                "http://www.onvif.org/ver20/analytics/humanface",
                0,
                true,
                o => ((Nose)o).Length,
                (o, v) => ((Nose)o).Length = (string)v,
                null,
                null,
                null,
                null,
                null,
                null,
                null,
                null),
            new XmlMember(
                "NoseBridge",
                XmlMemberKind.Element,
                typeof(string),
                typeof(string),
                XmlValueKind.Primitive,
                false,
                "NoseBridge",
                "http://www.onvif.org/ver20/analytics/humanface",
                1,
                true,
                o => ((Nose)o).NoseBridge,
                (o, v) => ((Nose)o).NoseBridge = (string)v,
                null,
                null,
                null,
                null,
                null,
                null,
                null,
                null),
            new XmlMember(
                "NoseWing",
                XmlMemberKind.Element,
                typeof(string),
                typeof(string),
                XmlValueKind.Primitive,
                false,
                "NoseWing",
                "http://www.onvif.org/ver20/analytics/humanface",
                2,
                true,
                o => ((Nose)o).NoseWing,
                (o, v) => ((Nose)o).NoseWing = (string)v,
                null,
                null,
                null,
                null,
                null,
                null,
                null,
                null),
            new XmlMember(
                "NoseEnd",
                XmlMemberKind.Element,
                typeof(string),
                typeof(string),
                XmlValueKind.Primitive,
                false,
                "NoseEnd",
                "http://www.onvif.org/ver20/analytics/humanface",
                3,
                true,
                o => ((Nose)o).NoseEnd,
                (o, v) => ((Nose)o).NoseEnd = (string)v,
                null,
                null,
                null,
                null,
                null,
                null,
                null,
                null),
            new XmlMember(
                "Any",
                XmlMemberKind.AnyElement,
                typeof(XmlElement[]),
                typeof(XmlElement),
                XmlValueKind.XmlElement,
                true,
                "",
                null,
                4,
                false,
                o => ((Nose)o).Any,
                (o, v) => ((Nose)o).Any = (XmlElement[])v,
                null,
                null,
                () => new XmlElement[0],
                null,
                n => new XmlElement[n],
                null,
                null,
                null),
            new XmlMember(
                "AnyAttr",
                XmlMemberKind.AnyAttribute,
                typeof(XmlAttribute[]),
                typeof(XmlAttribute),
                XmlValueKind.XmlAttribute,
                true,
                "",
                null,
                0,
                true,
                o => ((Nose)o).AnyAttr,
                (o, v) => ((Nose)o).AnyAttr = (XmlAttribute[])v,
                null,
                null,
                () => new XmlAttribute[0],
                null,
                n => new XmlAttribute[n],
                null,
                null,
                null),
        };
        #endregion
    }
}
