namespace SharpOnvifCommon.Onvif
{
    using SharpOnvifCommon.Xml;
    using System;
    using System.Collections.Generic;
    using System.Threading;
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver20/analytics/humanbody")]
    public partial class BodyMetric : XmlContract {
        
        private int heightField;

        private bool heightFieldSpecified;
        
        private string bodyShapeField;
        
        private System.Xml.XmlElement[] anyField;
        
        private System.Xml.XmlAttribute[] anyAttrField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public int Height {
            get {
                return this.heightField;
            }
            set {
                this.heightField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool HeightSpecified {
            get {
                return this.heightFieldSpecified;
            }
            set {
                this.heightFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string BodyShape {
            get {
                return this.bodyShapeField;
            }
            set {
                this.bodyShapeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAnyElementAttribute(Order=2)]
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


        protected override string XmlTypeName {
            get {
                return "BodyMetric";
            }
        }

        protected override string XmlTypeNamespace {
            get {
                return "http://www.onvif.org/ver20/analytics/humanbody";
            }
        }

        protected override void WriteXmlAttributes(IXmlWriter writer) {
            writer.WriteAnyAttributes(this.anyAttrField);
        }

        protected override void WriteXmlContent(IXmlWriter writer) {
            if ((this.heightFieldSpecified == true)) {
                writer.WriteElementString("http://www.onvif.org/ver20/analytics/humanbody", "Height", writer.ToXml(this.heightField));
            }
            writer.WriteElementString("http://www.onvif.org/ver20/analytics/humanbody", "BodyShape", this.bodyShapeField);
            writer.WriteAny(this.anyField);
        }

        protected override bool ReadXmlAttribute(IXmlReader reader) {
            reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
            return true;
        }

        protected override bool ReadXmlElement(IXmlReader reader) {
            switch (reader.LocalName) {
                case "Height":
                if ((reader.NamespaceUri == "http://www.onvif.org/ver20/analytics/humanbody")) {
                    this.heightField = reader.ToInt32(reader.ReadElementText());
                    this.heightFieldSpecified = true;
                    return true;
                }
                break;
                case "BodyShape":
                if ((reader.NamespaceUri == "http://www.onvif.org/ver20/analytics/humanbody")) {
                    this.bodyShapeField = reader.ReadElementText();
                    return true;
                }
                break;
            }
            reader.Append(ref this.anyField, reader.ReadAnyElement());
            return true;
        }

        protected override void EndXmlRead(IXmlReader reader) {
            reader.Trim(ref this.anyField);
            reader.Trim(ref this.anyAttrField);
        }


        private static XmlMember[]? s_xmlMembers;


        public static IReadOnlyList<XmlMember> GetXmlMembers() {
            var __res = s_xmlMembers;
            return (__res is not null) ? __res : LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers)!;
        }


        public override IReadOnlyList<XmlMember> XmlMembers => GetXmlMembers();


        public override XmlContract CreateXmlInstance() {
            return new BodyMetric();
        }


        private static XmlMember[] BuildXmlMembers() {
            XmlMember[] xmlMembers = [
                new XmlMember("Height", XmlMemberKind.Element, typeof(int), typeof(int), XmlValueKind.Primitive, false, "Height", "http://www.onvif.org/ver20/analytics/humanbody", 0, true, o => ((BodyMetric)o).Height, (o, v) => ((BodyMetric)o).Height = (int)v!, o => ((BodyMetric)o).HeightSpecified, (o, v) => ((BodyMetric)o).HeightSpecified = v, () => 0, () => 0, null, null, null, null),
                new XmlMember("BodyShape", XmlMemberKind.Element, typeof(string), typeof(string), XmlValueKind.Primitive, false, "BodyShape", "http://www.onvif.org/ver20/analytics/humanbody", 1, true, o => ((BodyMetric)o).BodyShape, (o, v) => ((BodyMetric)o).BodyShape = (string?)v, null, null, null, null, null, null, null, null),
                new XmlMember("Any", XmlMemberKind.AnyElement, typeof(System.Xml.XmlElement[]), typeof(System.Xml.XmlElement), XmlValueKind.XmlElement, true, "", null, 2, false, o => ((BodyMetric)o).Any, (o, v) => ((BodyMetric)o).Any = (System.Xml.XmlElement[]?)v, null, null, () => new System.Xml.XmlElement[0], null, n => new System.Xml.XmlElement[n], null, null, null),
                new XmlMember("AnyAttr", XmlMemberKind.AnyAttribute, typeof(System.Xml.XmlAttribute[]), typeof(System.Xml.XmlAttribute), XmlValueKind.XmlAttribute, true, "", null, 0, true, o => ((BodyMetric)o).AnyAttr, (o, v) => ((BodyMetric)o).AnyAttr = (System.Xml.XmlAttribute[]?)v, null, null, () => new System.Xml.XmlAttribute[0], null, n => new System.Xml.XmlAttribute[n], null, null, null)];
            return xmlMembers;
        }
    }
}
