/*
 * Maps one analytics frame to and from XML. Its child elements are PTZ status, a transformation,
 * repeated objects, an object tree, an extension, a scene image reference or inline image bytes,
 * and repeated aspect-ratio transformations. It also has UtcTime, Colorspace and Source
 * attributes. The base calls the attribute overrides for the attribute side and the element
 * overrides for child content. Anything not recognised is kept in AnyAttr or Any so that it
 * survives a round trip. Repeated elements build up across ReadXmlElement calls through Append,
 * and EndXmlRead finalises all four such arrays after the last child.
 */
using SharpOnvifCommon.Xml;
using System;
using System.CodeDom.Compiler;
using System.Xml;
using System.Xml.Serialization;

namespace SharpOnvifCommon.Onvif {
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public class Frame : XmlContract {
        
        private PTZStatus pTZStatusField;
        
        private Transformation transformationField;
        
        /// <summary>
        /// One entry per Object element, in document order. It is null if none were read.
        /// </summary>
        private OnvifObject[] objectField;
        
        private ObjectTree objectTreeField;
        
        private FrameExtension extensionField;
        
        private string sceneImageRefField;
        
        /// <summary>
        /// Holds the inline image as bytes. The conversion to and from element text is done by
        /// writer.ToXml and reader.ToByteArray.
        /// </summary>
        private byte[] sceneImageField;
        
        private AspectRatioTransformation[] aspectRatioTransformationField;
        
        /// <summary>
        /// Catches child elements that match none of the named branches in ReadXmlElement, and is
        /// written back after all named elements.
        /// </summary>
        private System.Xml.XmlElement[] anyField;
        
        /// <summary>
        /// This is a value type: without a UtcTime attribute it keeps default(DateTime), and it is
        /// still written out as an attribute.
        /// </summary>
        private System.DateTime utcTimeField;
        
        private string colorspaceField;
        
        private string sourceField;
        
        /// <summary>
        /// Receives any attribute other than unqualified UtcTime, Colorspace or Source.
        /// </summary>
        private System.Xml.XmlAttribute[] anyAttrField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public PTZStatus PTZStatus
        {
            get
            {
                return this.pTZStatusField;
            }
            set
            {
                this.pTZStatusField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public Transformation Transformation
        {
            get
            {
                return this.transformationField;
            }
            set
            {
                this.transformationField = value;
            }
        }

        /// <summary>
        /// The element name is Object even though the C# type is OnvifObject. The string given here
        /// and in the read and write code decides the XML name.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("Object", Order=2)]
        public OnvifObject[] Object
        {
            get
            {
                return this.objectField;
            }
            set
            {
                this.objectField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public ObjectTree ObjectTree
        {
            get
            {
                return this.objectTreeField;
            }
            set
            {
                this.objectTreeField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public FrameExtension Extension
        {
            get
            {
                return this.extensionField;
            }
            set
            {
                this.extensionField = value;
            }
        }

        /// <summary>
        /// The anyURI data type affects only the XmlSerializer attribute metadata. The custom read
        /// and write code handles the value as plain text.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Order=5, DataType="anyURI")]
        public string SceneImageRef
        {
            get
            {
                return this.sceneImageRefField;
            }
            set
            {
                this.sceneImageRefField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=6)]
        public byte[] SceneImage
        {
            get
            {
                return this.sceneImageField;
            }
            set
            {
                this.sceneImageField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("AspectRatioTransformation", Order=7)]
        public AspectRatioTransformation[] AspectRatioTransformation
        {
            get
            {
                return this.aspectRatioTransformationField;
            }
            set
            {
                this.aspectRatioTransformationField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAnyElementAttribute(Order=8)]
        public System.Xml.XmlElement[] Any
        {
            get
            {
                return this.anyField;
            }
            set
            {
                this.anyField = value;
            }
        }
        
        /// <summary>
        /// These three named attributes are unqualified, so they are matched and written with no
        /// namespace.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public System.DateTime UtcTime
        {
            get
            {
                return this.utcTimeField;
            }
            set
            {
                this.utcTimeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Colorspace
        {
            get
            {
                return this.colorspaceField;
            }
            set
            {
                this.colorspaceField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Source
        {
            get
            {
                return this.sourceField;
            }
            set
            {
                this.sourceField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAnyAttributeAttribute()]
        public System.Xml.XmlAttribute[] AnyAttr
        {
            get
            {
                return this.anyAttrField;
            }
            set
            {
                this.anyAttrField = value;
            }
        }
        
        protected override string XmlTypeName {
            get {
                return "Frame";
            }
        }
        
        protected override string XmlTypeNamespace {
            get {
                return "http://www.onvif.org/ver10/schema";
            }
        }
        
        /// <summary>
        /// A null namespace writes the attribute without a prefix, which matches the
        /// empty-namespace test in ReadXmlAttribute. UtcTime is written whether or not it was ever
        /// set.
        /// </summary>
        protected override void WriteXmlAttributes(IXmlWriter writer) {
            writer.WriteAttributeString(null, "UtcTime", writer.ToXml(this.utcTimeField));
            writer.WriteAttributeString(null, "Colorspace", this.colorspaceField);
            writer.WriteAttributeString(null, "Source", this.sourceField);
            // Captured extra attributes follow the three named ones.
            writer.WriteAnyAttributes(this.anyAttrField);
        }
        
        /// <summary>
        /// Elements are written in the order of their Order values 0 to 8. The two repeated groups
        /// are written in place, between the single-valued elements around them.
        /// </summary>
        protected override void WriteXmlContent(IXmlWriter writer) {
            writer.WriteElement("http://www.onvif.org/ver10/schema", "PTZStatus", this.pTZStatusField, "http://www.onvif.org/ver10/schema", "PTZStatus");
            writer.WriteElement("http://www.onvif.org/ver10/schema", "Transformation", this.transformationField, "http://www.onvif.org/ver10/schema", "Transformation");
            // A null or empty object array writes no Object elements.
            if ((this.objectField != null)) {
                int c = 0;
                for (; (c < this.objectField.Length); c = (c + 1)) {
                    // Each object is written with the schema type name Object, not the C# class
                    // name.
                    writer.WriteElement("http://www.onvif.org/ver10/schema", "Object", this.objectField[c], "http://www.onvif.org/ver10/schema", "Object");
                }
            }
            writer.WriteElement("http://www.onvif.org/ver10/schema", "ObjectTree", this.objectTreeField, "http://www.onvif.org/ver10/schema", "ObjectTree");
            writer.WriteElement("http://www.onvif.org/ver10/schema", "Extension", this.extensionField, "http://www.onvif.org/ver10/schema", "FrameExtension");
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "SceneImageRef", this.sceneImageRefField);
            // SceneImageRef and SceneImage are both written whenever set. This code does not make
            // them exclusive of each other.
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "SceneImage", writer.ToXml(this.sceneImageField));
            // Aspect-ratio transformations come after SceneImage and before Any. Each array entry
            // gets its own element.
            if ((this.aspectRatioTransformationField != null)) {
                int c = 0;
                for (; (c < this.aspectRatioTransformationField.Length); c = (c + 1)) {
                    writer.WriteElement("http://www.onvif.org/ver10/schema", "AspectRatioTransformation", this.aspectRatioTransformationField[c], "http://www.onvif.org/ver10/schema", "AspectRatioTransformation");
                }
            }
            // Unknown elements captured during reading go last, matching Order 8.
            writer.WriteAny(this.anyField);
        }
        
        /// <summary>
        /// A named attribute matches only with an empty or null namespace. For example, a Source
        /// attribute carrying a namespace fails all three tests and ends up in AnyAttr.
        /// </summary>
        protected override bool ReadXmlAttribute(IXmlReader reader) {
            if (((reader.LocalName == "UtcTime") 
                        && string.IsNullOrEmpty(reader.NamespaceUri))) {
                // The attribute text is turned into a DateTime by the reader. A missing attribute
                // never reaches this line, so the field keeps its default.
                this.utcTimeField = reader.ToDateTime(reader.AttributeValue);
                return true;
            }
            else {
                if (((reader.LocalName == "Colorspace") 
                            && string.IsNullOrEmpty(reader.NamespaceUri))) {
                    this.colorspaceField = reader.AttributeValue;
                    return true;
                }
                else {
                    if (((reader.LocalName == "Source") 
                                && string.IsNullOrEmpty(reader.NamespaceUri))) {
                        this.sourceField = reader.AttributeValue;
                        return true;
                    }
                }
            }
            // Every attribute not matched above is kept, and the method always returns true.
            reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
            return true;
        }
        
        /// <summary>
        /// The branches test local name plus schema namespace. Single-valued elements are assigned,
        /// so a later duplicate wins. Object and AspectRatioTransformation are appended instead.
        /// </summary>
        protected override bool ReadXmlElement(IXmlReader reader) {
            if (((reader.LocalName == "PTZStatus") 
                        && (reader.NamespaceUri == "http://www.onvif.org/ver10/schema"))) {
                this.pTZStatusField = reader.ReadElementObject<PTZStatus>(() => new PTZStatus());
                return true;
            }
            else {
                if (((reader.LocalName == "Transformation") 
                            && (reader.NamespaceUri == "http://www.onvif.org/ver10/schema"))) {
                    this.transformationField = reader.ReadElementObject<Transformation>(() => new Transformation());
                    return true;
                }
                else {
                    if (((reader.LocalName == "Object") 
                                && (reader.NamespaceUri == "http://www.onvif.org/ver10/schema"))) {
                        // Each Object element is parsed into a new OnvifObject and added through
                        // Append. For example, three Object children yield three entries in
                        // document order.
                        reader.Append(ref this.objectField, reader.ReadElementObject<OnvifObject>(() => new OnvifObject()));
                        return true;
                    }
                    else {
                        if (((reader.LocalName == "ObjectTree") 
                                    && (reader.NamespaceUri == "http://www.onvif.org/ver10/schema"))) {
                            this.objectTreeField = reader.ReadElementObject<ObjectTree>(() => new ObjectTree());
                            return true;
                        }
                        else {
                            if (((reader.LocalName == "Extension") 
                                        && (reader.NamespaceUri == "http://www.onvif.org/ver10/schema"))) {
                                this.extensionField = reader.ReadElementObject<FrameExtension>(() => new FrameExtension());
                                return true;
                            }
                            else {
                                if (((reader.LocalName == "SceneImageRef") 
                                            && (reader.NamespaceUri == "http://www.onvif.org/ver10/schema"))) {
                                    this.sceneImageRefField = reader.ReadElementText();
                                    return true;
                                }
                                else {
                                    if (((reader.LocalName == "SceneImage") 
                                                && (reader.NamespaceUri == "http://www.onvif.org/ver10/schema"))) {
                                        // The element text is converted to bytes by the reader
                                        // before being stored.
                                        this.sceneImageField = reader.ToByteArray(reader.ReadElementText());
                                        return true;
                                    }
                                    else {
                                        if (((reader.LocalName == "AspectRatioTransformation") 
                                                    && (reader.NamespaceUri == "http://www.onvif.org/ver10/schema"))) {
                                            // Works like Object: each element adds one parsed
                                            // entry instead of replacing the array.
                                            reader.Append(ref this.aspectRatioTransformationField, reader.ReadElementObject<AspectRatioTransformation>(() => new AspectRatioTransformation()));
                                            return true;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            // Any child element matched by none of the branches, including a known name in another
            // namespace, is kept in Any and reported as handled.
            reader.Append(ref this.anyField, reader.ReadAnyElement());
            return true;
        }
        
        /// <summary>
        /// Each of the four arrays filled through Append is passed to Trim once all content has
        /// been read.
        /// </summary>
        protected override void EndXmlRead(IXmlReader reader) {
            reader.Trim(ref this.objectField);
            reader.Trim(ref this.aspectRatioTransformationField);
            reader.Trim(ref this.anyField);
            reader.Trim(ref this.anyAttrField);
        }
    }
}
