/*
 * Maps a barcode result element in the ONVIF schema namespace to an object and back. It holds two
 * StringLikelihood children, Data and Type, an optional float PPM, and any extra elements and
 * attributes. The write hooks emit the extra attributes, then the children in their declared
 * Order. The read hooks each handle one attribute or one child element, and EndXmlRead finishes
 * the collected arrays once reading is done. Content that is not a known child in the schema
 * namespace is kept in Any or AnyAttr, so it is written out again. A lazily built, shared
 * XmlMember table describes the same members for table-driven access.
 */
namespace SharpOnvifCommon.Onvif
{
    using System;
    using System.Xml;
    using System.Xml.Schema;
    using System.Xml.Serialization;
    using System.Threading;
    using SharpOnvifCommon.Xml;
    using System.Collections.Generic;

    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1506")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public class BarcodeInfo : XmlContract {
        
        private StringLikelihood dataField;
        
        private StringLikelihood typeField;
        
        private float pPMField;
        
        /// <summary>
        /// Presence flag for PPM, since a float has no null: false means the PPM element is absent.
        /// ReadXmlElement sets it when PPM is read, but the PPM setter does not, so code that
        /// assigns PPM must also set PPMSpecified or the value is not written.
        /// </summary>
        private bool pPMFieldSpecified;
        
        private System.Xml.XmlElement[] anyField;
        
        private System.Xml.XmlAttribute[] anyAttrField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public StringLikelihood Data {
            get {
                return this.dataField;
            }
            set {
                this.dataField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public StringLikelihood Type {
            get {
                return this.typeField;
            }
            set {
                this.typeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public float PPM {
            get {
                return this.pPMField;
            }
            set {
                this.pPMField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool PPMSpecified {
            get {
                return this.pPMFieldSpecified;
            }
            set {
                this.pPMFieldSpecified = value;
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

        protected override string XmlTypeName { get; } = "BarcodeInfo";

        protected override string XmlTypeNamespace { get; } = "http://www.onvif.org/ver10/schema";

        protected override void WriteXmlAttributes(IXmlWriter writer)
        {
            // Writes back every extra attribute gathered while reading; the class has no named
            // attributes of its own.
            writer.WriteAnyAttributes(this.anyAttrField);
        }

        protected override void WriteXmlContent(IXmlWriter writer)
        {
            writer.WriteElement("http://www.onvif.org/ver10/schema", "Data", this.dataField, "http://www.onvif.org/ver10/schema", "StringLikelihood");
            writer.WriteElement("http://www.onvif.org/ver10/schema", "Type", this.typeField, "http://www.onvif.org/ver10/schema", "StringLikelihood");
            // For example, PPM = 2.5 with PPMSpecified false writes no PPM element at all.
            if ((this.pPMFieldSpecified)) {
                writer.WriteElementString("http://www.onvif.org/ver10/schema", "PPM", writer.ToXml(this.pPMField));
            }
            // Extra elements always come last, matching Order=3, wherever they appeared in the
            // input.
            writer.WriteAny(this.anyField);
        }

        protected override bool ReadXmlAttribute(IXmlReader reader)
        {
            // Every attribute is taken as an extra one, and the method always reports it handled.
            reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
            return true;
        }

        protected override bool ReadXmlElement(IXmlReader reader)
        {
            switch (reader.LocalName) {
                case "Data":
                    // A Data element outside the schema namespace fails this test, breaks out of
                    // the switch and is stored in Any instead.
                    if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema")) {
                        this.dataField = reader.ReadElementObject<StringLikelihood>(() => new StringLikelihood());
                        return true;
                    }
                    break;
                case "Type":
                    if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema")) {
                        this.typeField = reader.ReadElementObject<StringLikelihood>(() => new StringLikelihood());
                        return true;
                    }
                    break;
                case "PPM":
                    if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema")) {
                        // The text is converted before PPMSpecified is set, so a failing
                        // conversion leaves the flag unchanged.
                        this.pPMField = reader.ToSingle(reader.ReadElementText());
                        this.pPMFieldSpecified = true;
                        return true;
                    }
                    break;
                }
            // Any child not claimed above, including a known name in another namespace, is
            // appended to Any, so this method never returns false.
            reader.Append(ref this.anyField, reader.ReadAnyElement());
            return true;
        }

        protected override void EndXmlRead(IXmlReader reader)
        {
            // Runs after every Append call, once reading ends, on both extra-content arrays.
            reader.Trim(ref this.anyField);
            reader.Trim(ref this.anyAttrField);
        }

        static XmlMember[] s_xmlMembers;

        /// <summary>
        /// EnsureInitialized builds the table on the first call and reuses it afterwards. Under a
        /// race, BuildXmlMembers may run more than once, but only one array is kept.
        /// </summary>
        public static IReadOnlyList<XmlMember> GetXmlMembers()
            => LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);

        public override IReadOnlyList<XmlMember> XmlMembers => GetXmlMembers();

        public override XmlContract CreateXmlInstance() => new BarcodeInfo();

        /// <summary>
        /// Each entry gives a name, a kind, the CLR type and item type, a value kind, the XML name
        /// and namespace, an order, getter and setter lambdas, and factories. Only PPM supplies
        /// accessors for a Specified flag, and only Any and AnyAttr supply an n =&gt; new T[n]
        /// array factory.
        /// </summary>
        static XmlMember[] BuildXmlMembers() => new XmlMember[] {
                new XmlMember("Data", XmlMemberKind.Element, typeof(StringLikelihood), typeof(StringLikelihood), XmlValueKind.Contract, false, "Data", "http://www.onvif.org/ver10/schema", 0, false, o => ((BarcodeInfo)o).Data, (o, v) => ((BarcodeInfo)o).Data = (StringLikelihood)v, null, null, () => new StringLikelihood(), () => new StringLikelihood(), null),
                new XmlMember("Type", XmlMemberKind.Element, typeof(StringLikelihood), typeof(StringLikelihood), XmlValueKind.Contract, false, "Type", "http://www.onvif.org/ver10/schema", 1, true, o => ((BarcodeInfo)o).Type, (o, v) => ((BarcodeInfo)o).Type = (StringLikelihood)v, null, null, () => new StringLikelihood(), () => new StringLikelihood(), null),
                new XmlMember("PPM", XmlMemberKind.Element, typeof(float), typeof(float), XmlValueKind.Primitive, false, "PPM", "http://www.onvif.org/ver10/schema", 2, true, o => ((BarcodeInfo)o).PPM, (o, v) => ((BarcodeInfo)o).PPM = (float)v, o => ((BarcodeInfo)o).PPMSpecified, (o, v) => ((BarcodeInfo)o).PPMSpecified = v, () => default(float), () => default(float), null),
                new XmlMember("Any", XmlMemberKind.AnyElement, typeof(XmlElement[]), typeof(XmlElement), XmlValueKind.XmlElement, true, "", null, 3, false, o => ((BarcodeInfo)o).Any, (o, v) => ((BarcodeInfo)o).Any = (XmlElement[])v, null, null, () => new XmlElement[0], null, n => new XmlElement[n]),
                new XmlMember("AnyAttr", XmlMemberKind.AnyAttribute, typeof(XmlAttribute[]), typeof(XmlAttribute), XmlValueKind.XmlAttribute, true, "", null, 0, true, o => ((BarcodeInfo)o).AnyAttr, (o, v) => ((BarcodeInfo)o).AnyAttr = (XmlAttribute[])v, null, null, () => new XmlAttribute[0], null, n => new XmlAttribute[n])
        };
    }
}
