/*
 * Maps an ONVIF lens offset, which consists only of attributes: optional x and y floats plus
 * extension attributes. Each coordinate has a Specified flag that decides whether it is written
 * and is set when it is read. Attributes that are not a namespace-less x or y are kept in AnyAttr
 * and written back after the coordinates. A lazily built static member table describes the same
 * three attributes.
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
    public class LensOffset : XmlContract {
        
        private float xField;
        
        /// <summary>
        /// Must be true for x to be written, and setting x leaves it unchanged. For example, x 1.5
        /// with this flag false writes no x attribute.
        /// </summary>
        private bool xFieldSpecified;
        
        private float yField;
        
        /// <summary>
        /// Follows the same rule as the x flag, independently, so an offset can carry y alone.
        /// </summary>
        private bool yFieldSpecified;

        /// <summary>
        /// Receives every attribute that ReadXmlAttribute does not bind to x or y.
        /// </summary>
        private System.Xml.XmlAttribute[] anyAttrField;

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public float x {
            get {
                return this.xField;
            }
            set {
                this.xField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool xSpecified {
            get {
                return this.xFieldSpecified;
            }
            set {
                this.xFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public float y {
            get {
                return this.yField;
            }
            set {
                this.yField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ySpecified {
            get {
                return this.yFieldSpecified;
            }
            set {
                this.yFieldSpecified = value;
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

        protected override string XmlTypeName { get { return "LensOffset"; } }
        protected override string XmlTypeNamespace { get { return "http://www.onvif.org/ver10/schema"; } }

        /// <summary>
        /// Writes only the coordinates whose flag is set, then the extension attributes. With both
        /// flags false, only AnyAttr is output.
        /// </summary>
        protected override void WriteXmlAttributes(IXmlWriter writer) {
            if (this.xFieldSpecified) {
                writer.WriteAttributeString(null, "x", writer.ToXml((float)this.xField));
            }
            if (this.yFieldSpecified) {
                writer.WriteAttributeString(null, "y", writer.ToXml((float)this.yField));
            }
            writer.WriteAnyAttributes(this.anyAttrField);
        }

        /// <summary>
        /// Only namespace-less x or y bind to fields; an x in some namespace is stored in AnyAttr.
        /// Every path returns true, so every attribute is claimed.
        /// </summary>
        protected override bool ReadXmlAttribute(IXmlReader reader) {
            switch (reader.LocalName) {
                case "x":
                    if (string.IsNullOrEmpty(reader.NamespaceUri)) {
                        // A repeated x attribute overwrites the earlier value and leaves the flag
                        // true.
                        this.xField = reader.ToSingle(reader.AttributeValue);
                        this.xFieldSpecified = true;
                        return true;
                    }
                    break;
                case "y":
                    if (string.IsNullOrEmpty(reader.NamespaceUri)) {
                        this.yField = reader.ToSingle(reader.AttributeValue);
                        this.yFieldSpecified = true;
                        return true;
                    }
                    break;
            }
            reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
            return true;
        }

        /// <summary>
        /// AnyAttr is the only array this type grows with Append, so it is the only one trimmed.
        /// </summary>
        protected override void EndXmlRead(IXmlReader reader) {
            reader.Trim(ref this.anyAttrField);
        }

        /// <summary>
        /// EnsureInitialized keeps a single table, even if concurrent first calls each run
        /// BuildXmlMembers.
        /// </summary>
        public static IReadOnlyList<XmlMember> GetXmlMembers() {
            return LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);
        }

        public override IReadOnlyList<XmlMember> XmlMembers => GetXmlMembers();

        public override XmlContract CreateXmlInstance() { return new LensOffset(); }

        /// <summary>
        /// Both coordinate entries supply getter and setter delegates for their Specified flags.
        /// AnyAttr is the only array entry and the only one with array factories.
        /// </summary>
        private static XmlMember[] BuildXmlMembers() {
            return new XmlMember[]
            {
                new XmlMember("x", XmlMemberKind.Attribute, typeof(float), null, XmlValueKind.Primitive, false, "x", null, 0, false, o => ((LensOffset)o).x, (o, v) => ((LensOffset)o).x = (float)v, o => ((LensOffset)o).xSpecified, (o, b) => ((LensOffset)o).xSpecified = b, null, () => default(float), null),
                new XmlMember("y", XmlMemberKind.Attribute, typeof(float), null, XmlValueKind.Primitive, false, "y", null, 0, false, o => ((LensOffset)o).y, (o, v) => ((LensOffset)o).y = (float)v, o => ((LensOffset)o).ySpecified, (o, b) => ((LensOffset)o).ySpecified = b, null, () => default(float), null),
                new XmlMember("AnyAttr", XmlMemberKind.AnyAttribute, typeof(System.Xml.XmlAttribute[]), null, XmlValueKind.XmlAttribute, true, "", null, 0, false, o => ((LensOffset)o).AnyAttr, (o, v) => ((LensOffset)o).AnyAttr = (System.Xml.XmlAttribute[])v, null, null, null, () => new System.Xml.XmlAttribute[0], n => new System.Xml.XmlAttribute[n]),
            };
        }
        /// <summary>
        /// Stays null until the first GetXmlMembers call.
        /// </summary>
        private static XmlMember[]? s_xmlMembers;
    }
}
