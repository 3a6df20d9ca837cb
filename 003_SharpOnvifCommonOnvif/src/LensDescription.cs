/*
 * Maps an ONVIF lens description to and from XML by hand. The XML holds an optional Offset
 * element, any number of Projection elements, an XFactor element and extension elements, plus an
 * optional FocalLength attribute and extension attributes. The write hooks emit the attributes
 * first and then the child elements in schema order. The read hooks dispatch on each node's local
 * name and namespace and put anything they do not recognize into the Any or AnyAttr arrays, so
 * unknown content survives a round trip. A static member table describes the same six members, is
 * built once and is shared by every instance.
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
    public class LensDescription : XmlContract {
        
        /// <summary>
        /// Holds the nested offset. On read, a repeated Offset element replaces the earlier value,
        /// so the last one wins.
        /// </summary>
        private LensOffset offsetField;
        
        /// <summary>
        /// Each entry is written as its own sibling Projection element, and a null array writes
        /// none.
        /// </summary>
        private LensProjection[] projectionField;
        
        /// <summary>
        /// Has no Specified flag, so it is written on every serialization, as 0 when it was never
        /// set.
        /// </summary>
        private float xFactorField;

        /// <summary>
        /// Collects child elements that no case in ReadXmlElement claims, so they can be written
        /// back after XFactor.
        /// </summary>
        private System.Xml.XmlElement[] anyField;
        
        private float focalLengthField;
        
        /// <summary>
        /// Gates the FocalLength attribute, and setting FocalLength does not change it. For
        /// example, FocalLength 3.5 with this flag false writes no attribute. Reading the attribute
        /// sets the flag to true.
        /// </summary>
        private bool focalLengthFieldSpecified;

        /// <summary>
        /// Collects attributes other than a namespace-less FocalLength, so they are written back
        /// after it.
        /// </summary>
        private System.Xml.XmlAttribute[] anyAttrField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public LensOffset Offset {
            get {
                return this.offsetField;
            }
            set {
                this.offsetField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Projection", Order=1)]
        public LensProjection[] Projection {
            get {
                return this.projectionField;
            }
            set {
                this.projectionField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public float XFactor {
            get {
                return this.xFactorField;
            }
            set {
                this.xFactorField = value;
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
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public float FocalLength {
            get {
                return this.focalLengthField;
            }
            set {
                this.focalLengthField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool FocalLengthSpecified {
            get {
                return this.focalLengthFieldSpecified;
            }
            set {
                this.focalLengthFieldSpecified = value;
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

        protected override string XmlTypeName { get { return "LensDescription"; } }
        protected override string XmlTypeNamespace { get { return "http://www.onvif.org/ver10/schema"; } }

        /// <summary>
        /// Attributes go out as FocalLength, when flagged, followed by the extension attributes.
        /// </summary>
        protected override void WriteXmlAttributes(IXmlWriter writer) {
            if (this.focalLengthFieldSpecified) {
                writer.WriteAttributeString(null, "FocalLength", writer.ToXml((float)this.focalLengthField));
            }
            writer.WriteAnyAttributes(this.anyAttrField);
        }

        protected override void WriteXmlContent(IXmlWriter writer) {
            // The element order Offset, Projection, XFactor, extensions matches the Order values 0
            // to 3 on the properties and in the member table.
            writer.WriteElement("http://www.onvif.org/ver10/schema", "Offset", this.offsetField, "http://www.onvif.org/ver10/schema", "LensOffset");
            if (this.projectionField != null) {
                for (int i = 0; i < this.projectionField.Length; i++) {
                    writer.WriteElement("http://www.onvif.org/ver10/schema", "Projection", this.projectionField[i], "http://www.onvif.org/ver10/schema", "LensProjection");
                }
            }
            // Written unconditionally, unlike FocalLength, because XFactor has no flag.
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "XFactor", writer.ToXml(this.xFactorField));
            writer.WriteAny(this.anyField);
        }

        /// <summary>
        /// FocalLength binds to the field only when it carries no namespace; a FocalLength
        /// attribute in some namespace falls through to AnyAttr. Every path returns true, so no
        /// attribute is left unclaimed.
        /// </summary>
        protected override bool ReadXmlAttribute(IXmlReader reader) {
            switch (reader.LocalName) {
                case "FocalLength":
                    if (string.IsNullOrEmpty(reader.NamespaceUri)) {
                        // A repeated FocalLength attribute overwrites the earlier value.
                        this.focalLengthField = reader.ToSingle(reader.AttributeValue);
                        this.focalLengthFieldSpecified = true;
                        return true;
                    }
                    break;
            }
            reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
            return true;
        }

        /// <summary>
        /// Elements are matched by name and namespace, not by position, so they are accepted in any
        /// order. A known name in another namespace, or an unknown name, is appended to Any. Every
        /// path returns true.
        /// </summary>
        protected override bool ReadXmlElement(IXmlReader reader) {
            switch (reader.LocalName) {
                case "Offset":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema") {
                        this.offsetField = reader.ReadElementObject<LensOffset>(() => new LensOffset());
                        return true;
                    }
                    break;
                case "Projection":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema") {
                        // Append grows the array by one for each element, so two Projection
                        // elements yield a two-entry array in document order.
                        reader.Append(ref this.projectionField, reader.ReadElementObject<LensProjection>(() => new LensProjection()));
                        return true;
                    }
                    break;
                case "XFactor":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema") {
                        this.xFactorField = reader.ToSingle(reader.ReadElementText());
                        return true;
                    }
                    break;
            }
            reader.Append(ref this.anyField, reader.ReadAnyElement());
            return true;
        }

        /// <summary>
        /// Trim is applied to exactly the three arrays that Append grows while reading.
        /// </summary>
        protected override void EndXmlRead(IXmlReader reader) {
            reader.Trim(ref this.projectionField);
            reader.Trim(ref this.anyField);
            reader.Trim(ref this.anyAttrField);
        }

        /// <summary>
        /// EnsureInitialized publishes one table. If threads race, BuildXmlMembers may run more
        /// than once, but every caller gets the single stored array.
        /// </summary>
        public static IReadOnlyList<XmlMember> GetXmlMembers() {
            return LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);
        }

        /// <summary>
        /// Each instance returns the same shared static table.
        /// </summary>
        public override IReadOnlyList<XmlMember> XmlMembers => GetXmlMembers();

        public override XmlContract CreateXmlInstance() { return new LensDescription(); }

        /// <summary>
        /// The entries mirror the hand-written hooks. Element entries carry the ONVIF namespace and
        /// orders 0 to 3, and attribute entries use order 0. FocalLength is the only entry with
        /// Specified accessors. The three array members are flagged true and get both an
        /// empty-array factory and a sized-array factory.
        /// </summary>
        private static XmlMember[] BuildXmlMembers() {
            return new XmlMember[]
            {
                new XmlMember("Offset", XmlMemberKind.Element, typeof(LensOffset), null, XmlValueKind.Contract, false, "Offset", "http://www.onvif.org/ver10/schema", 0, false, o => ((LensDescription)o).Offset, (o, v) => ((LensDescription)o).Offset = (LensOffset)v, null, null, null, () => new LensOffset(), null),
                new XmlMember("Projection", XmlMemberKind.Element, typeof(LensProjection[]), null, XmlValueKind.Contract, true, "Projection", "http://www.onvif.org/ver10/schema", 1, false, o => ((LensDescription)o).Projection, (o, v) => ((LensDescription)o).Projection = (LensProjection[])v, null, null, null, () => new LensProjection[0], n => new LensProjection[n]),
                new XmlMember("XFactor", XmlMemberKind.Element, typeof(float), null, XmlValueKind.Primitive, false, "XFactor", "http://www.onvif.org/ver10/schema", 2, false, o => ((LensDescription)o).XFactor, (o, v) => ((LensDescription)o).XFactor = (float)v, null, null, null, () => default(float), null),
                new XmlMember("Any", XmlMemberKind.AnyElement, typeof(System.Xml.XmlElement[]), null, XmlValueKind.XmlElement, true, "", null, 3, false, o => ((LensDescription)o).Any, (o, v) => ((LensDescription)o).Any = (System.Xml.XmlElement[])v, null, null, null, () => new System.Xml.XmlElement[0], n => new System.Xml.XmlElement[n]),
                new XmlMember("FocalLength", XmlMemberKind.Attribute, typeof(float), null, XmlValueKind.Primitive, false, "FocalLength", null, 0, false, o => ((LensDescription)o).FocalLength, (o, v) => ((LensDescription)o).FocalLength = (float)v, o => ((LensDescription)o).FocalLengthSpecified, (o, b) => ((LensDescription)o).FocalLengthSpecified = b, null, () => default(float), null),
                new XmlMember("AnyAttr", XmlMemberKind.AnyAttribute, typeof(System.Xml.XmlAttribute[]), null, XmlValueKind.XmlAttribute, true, "", null, 0, false, o => ((LensDescription)o).AnyAttr, (o, v) => ((LensDescription)o).AnyAttr = (System.Xml.XmlAttribute[])v, null, null, null, () => new System.Xml.XmlAttribute[0], n => new System.Xml.XmlAttribute[n]),
            };
        }
        /// <summary>
        /// Stays null until the first GetXmlMembers call fills it.
        /// </summary>
        private static XmlMember[]? s_xmlMembers;
    }
}
