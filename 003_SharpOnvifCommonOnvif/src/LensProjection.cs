/*
 * Maps one ONVIF lens projection sample. It holds Angle and Radius elements that are always
 * written, an optional Transmittance element, extension elements and extension attributes. Writing
 * emits the elements in schema order. Reading matches elements by local name and namespace in any
 * order and stores the rest in Any. Every attribute goes to AnyAttr, because the type defines no
 * named attribute. A lazily built static member table describes the same five members.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;
using System.Threading;
using SharpOnvifCommon.Xml;

namespace SharpOnvifCommon.Onvif {
    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public class LensProjection : XmlContract {
        
        /// <summary>
        /// Has no Specified flag, so it is written on every serialization, as 0 when never set.
        /// </summary>
        private float angleField;
        
        /// <summary>
        /// Like Angle, Radius is always written and defaults to 0.
        /// </summary>
        private float radiusField;
        
        private float transmittanceField;
        
        /// <summary>
        /// Gates the Transmittance element, and setting Transmittance leaves it unchanged. For
        /// example, Transmittance 0.8 with this flag false is not written. Reading the element sets
        /// the flag to true.
        /// </summary>
        private bool transmittanceFieldSpecified;
        
        /// <summary>
        /// Holds elements that ReadXmlElement does not match, written back after the named
        /// elements.
        /// </summary>
        private System.Xml.XmlElement[] anyField;

        /// <summary>
        /// Receives every attribute read, since no attribute name is matched.
        /// </summary>
        private System.Xml.XmlAttribute[] anyAttrField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public float Angle {
            get {
                return this.angleField;
            }
            set {
                this.angleField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public float Radius {
            get {
                return this.radiusField;
            }
            set {
                this.radiusField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public float Transmittance {
            get {
                return this.transmittanceField;
            }
            set {
                this.transmittanceField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool TransmittanceSpecified {
            get {
                return this.transmittanceFieldSpecified;
            }
            set {
                this.transmittanceFieldSpecified = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAnyElementAttribute(Order=3)]
        public System.Xml.XmlElement[] Any {
            get {
                return this.anyField;
            }
            set {
                this.anyField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAnyAttributeAttribute()]
        public System.Xml.XmlAttribute[] AnyAttr {
            get {
                return this.anyAttrField;
            }
            set {
                this.anyAttrField = value;
            }
        }

        protected override string XmlTypeName { get { return "LensProjection"; } }
        protected override string XmlTypeNamespace { get { return "http://www.onvif.org/ver10/schema"; } }

        /// <summary>
        /// The only attributes this type writes are the extension attributes.
        /// </summary>
        protected override void WriteXmlAttributes(IXmlWriter writer) {
            writer.WriteAnyAttributes(this.anyAttrField);
        }

        /// <summary>
        /// The element order Angle, Radius, Transmittance, extensions matches Order 0 to 3 on the
        /// properties and in the member table.
        /// </summary>
        protected override void WriteXmlContent(IXmlWriter writer) {
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "Angle", writer.ToXml(this.angleField));
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "Radius", writer.ToXml(this.radiusField));
            if (this.transmittanceFieldSpecified) {
                writer.WriteElementString("http://www.onvif.org/ver10/schema", "Transmittance", writer.ToXml(this.transmittanceField));
            }
            writer.WriteAny(this.anyField);
        }

        /// <summary>
        /// Every attribute is appended to AnyAttr, whatever its name or namespace, and the method
        /// always returns true.
        /// </summary>
        protected override bool ReadXmlAttribute(IXmlReader reader) {
            reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
            return true;
        }

        /// <summary>
        /// Names are checked together with the ONVIF namespace. Position is not checked, so a
        /// Radius element before Angle is still accepted.
        /// </summary>
        protected override bool ReadXmlElement(IXmlReader reader) {
            switch (reader.LocalName) {
                case "Angle":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema") {
                        this.angleField = reader.ToSingle(reader.ReadElementText());
                        return true;
                    }
                    break;
                case "Radius":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema") {
                        this.radiusField = reader.ToSingle(reader.ReadElementText());
                        return true;
                    }
                    break;
                case "Transmittance":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema") {
                        // A repeated Transmittance element overwrites the earlier value, and the
                        // flag stays true.
                        this.transmittanceField = reader.ToSingle(reader.ReadElementText());
                        this.transmittanceFieldSpecified = true;
                        return true;
                    }
                    break;
            }
            // The fallback for unknown names and for known names in another namespace; for
            // example, an Angle element in a foreign namespace lands here, not in the Angle field.
            reader.Append(ref this.anyField, reader.ReadAnyElement());
            return true;
        }

        /// <summary>
        /// Trims the two arrays that Append grows while reading.
        /// </summary>
        protected override void EndXmlRead(IXmlReader reader) {
            reader.Trim(ref this.anyField);
            reader.Trim(ref this.anyAttrField);
        }

        /// <summary>
        /// Returns one stored table, even if concurrent first calls each run BuildXmlMembers.
        /// </summary>
        public static IReadOnlyList<XmlMember> GetXmlMembers() {
            return LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);
        }

        public override IReadOnlyList<XmlMember> XmlMembers => GetXmlMembers();

        public override XmlContract CreateXmlInstance() { return new LensProjection(); }

        /// <summary>
        /// Only Transmittance supplies Specified accessors. Any and AnyAttr are the array entries
        /// flagged true, with empty and sized array factories; element entries carry orders 0 to 3.
        /// </summary>
        private static XmlMember[] BuildXmlMembers() {
            return new XmlMember[]
            {
                new XmlMember("Angle", XmlMemberKind.Element, typeof(float), null, XmlValueKind.Primitive, false, "Angle", "http://www.onvif.org/ver10/schema", 0, false, o => ((LensProjection)o).Angle, (o, v) => ((LensProjection)o).Angle = (float)v, null, null, null, () => default(float), null),
                new XmlMember("Radius", XmlMemberKind.Element, typeof(float), null, XmlValueKind.Primitive, false, "Radius", "http://www.onvif.org/ver10/schema", 1, false, o => ((LensProjection)o).Radius, (o, v) => ((LensProjection)o).Radius = (float)v, null, null, null, () => default(float), null),
                new XmlMember("Transmittance", XmlMemberKind.Element, typeof(float), null, XmlValueKind.Primitive, false, "Transmittance", "http://www.onvif.org/ver10/schema", 2, false, o => ((LensProjection)o).Transmittance, (o, v) => ((LensProjection)o).Transmittance = (float)v, o => ((LensProjection)o).TransmittanceSpecified, (o, b) => ((LensProjection)o).TransmittanceSpecified = b, null, () => default(float), null),
                new XmlMember("Any", XmlMemberKind.AnyElement, typeof(System.Xml.XmlElement[]), null, XmlValueKind.XmlElement, true, "", null, 3, false, o => ((LensProjection)o).Any, (o, v) => ((LensProjection)o).Any = (System.Xml.XmlElement[])v, null, null, null, () => new System.Xml.XmlElement[0], n => new System.Xml.XmlElement[n]),
                new XmlMember("AnyAttr", XmlMemberKind.AnyAttribute, typeof(System.Xml.XmlAttribute[]), null, XmlValueKind.XmlAttribute, true, "", null, 0, false, o => ((LensProjection)o).AnyAttr, (o, v) => ((LensProjection)o).AnyAttr = (System.Xml.XmlAttribute[])v, null, null, null, () => new System.Xml.XmlAttribute[0], n => new System.Xml.XmlAttribute[n]),
            };
        }
        /// <summary>
        /// Stays null until the first GetXmlMembers call.
        /// </summary>
        private static XmlMember[]? s_xmlMembers;
    }
}
