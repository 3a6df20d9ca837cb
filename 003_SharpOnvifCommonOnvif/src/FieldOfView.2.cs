/*
 * Carries a pair of float angles as XML attributes on a FieldOfView element in the ONVIF schema
 * namespace, rather than as child elements. Writing always emits both attributes, and reading
 * accepts them only when they carry no namespace.
 */
namespace SharpOnvifCommon.Onvif {
    using SharpOnvifCommon.Xml;
    
    
    /// <summary>
    /// Describes the horizontal and vertical field of view. Field of view is measured in degrees.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public class FieldOfView : XmlContract {
        
        /// <summary>
        /// Defaults to 0 as a value type, and that 0 is still written as hfov="0" when the property
        /// was never set.
        /// </summary>
        private float hfovField;
        
        private float vfovField;
        
        /// <summary>
        /// Horizontal field of view.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public float hfov {
            get {
                return this.hfovField;
            }
            set {
                this.hfovField = value;
            }
        }
        
        /// <summary>
        /// Vertical field of view.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public float vfov {
            get {
                return this.vfovField;
            }
            set {
                this.vfovField = value;
            }
        }
        
        protected override string XmlTypeName { get { return "FieldOfView"; } }
        protected override string XmlTypeNamespace { get { return "http://www.onvif.org/ver10/schema"; } }
        
        protected override void WriteXmlAttributes(IXmlWriter writer) {
            // Both attributes are written with a null namespace so they match the empty-namespace
            // test in ReadXmlAttribute; writing them qualified would make that method reject them
            // on the way back in.
            writer.WriteAttributeString(null, "hfov", writer.ToXml(this.hfovField));
            writer.WriteAttributeString(null, "vfov", writer.ToXml(this.vfovField));
        }
        
        /// <summary>
        /// Returns true only for an unqualified hfov or vfov. A prefixed attribute such as x:hfov,
        /// or any other name, falls through to return false and leaves both fields unchanged. A
        /// repeated attribute overwrites the earlier value.
        /// </summary>
        protected override bool ReadXmlAttribute(IXmlReader reader) {
            switch (reader.LocalName) {
                case "hfov":
                if (string.IsNullOrEmpty(reader.NamespaceUri)) {
                    this.hfovField = reader.ToSingle(reader.AttributeValue);
                    return true;
                }
                break;
                case "vfov":
                if (string.IsNullOrEmpty(reader.NamespaceUri)) {
                    this.vfovField = reader.ToSingle(reader.AttributeValue);
                    return true;
                }
                break;
            }
            return false;
        }
    }
}
