/*
 * Maps an ONVIF Rectangle, four float edges held as unqualified XML attributes, to and from XML
 * through XmlContract hooks. Writing emits all four attributes in bottom, top, right, left order,
 * converting each float with writer.ToXml. Reading converts attribute text with reader.ToSingle
 * and stores it in the matching field. A lazily built XmlMember table describes the same four
 * attributes.
 */
#pragma warning disable CS0108, CS8618

namespace SharpOnvifCommon.Onvif
{
    using SharpOnvifCommon.Xml;
    using System;
    using System.Collections.Generic;
    using System.Threading;
    using System.Xml;
    using System.Xml.Serialization;

    /// <summary>
    /// Has no child elements. In a new instance, an edge missing from the input stays at the float
    /// default of 0.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public class Rectangle : XmlContract {
        
        private float bottomField;
        
        private float topField;
        
        private float rightField;
        
        private float leftField;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public float bottom {
            get {
                return this.bottomField;
            }
            set {
                this.bottomField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public float top {
            get {
                return this.topField;
            }
            set {
                this.topField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public float right {
            get {
                return this.rightField;
            }
            set {
                this.rightField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public float left {
            get {
                return this.leftField;
            }
            set {
                this.leftField = value;
            }
        }

        private static XmlMember[]? s_xmlMembers;

        protected override string XmlTypeName {
            get { return "Rectangle"; }
        }

        protected override string XmlTypeNamespace {
            get { return "http://www.onvif.org/ver10/schema"; }
        }

        /// <summary>
        /// All four attributes are written every time, so a rectangle read with missing edges is
        /// written back with those edges as 0.
        /// </summary>
        protected override void WriteXmlAttributes(IXmlWriter writer) {
            writer.WriteAttributeString(null, "bottom", writer.ToXml(this.bottomField));
            writer.WriteAttributeString(null, "top", writer.ToXml(this.topField));
            writer.WriteAttributeString(null, "right", writer.ToXml(this.rightField));
            writer.WriteAttributeString(null, "left", writer.ToXml(this.leftField));
        }

        /// <summary>
        /// Accepts only bottom, top, right and left with no namespace. Any other attribute, or one
        /// of these names in a namespace, returns false and is not stored, because this type keeps
        /// no wildcard array.
        /// </summary>
        protected override bool ReadXmlAttribute(IXmlReader reader) {
            switch (reader.LocalName) {
                case "bottom":
                    // IsNullOrEmpty treats both a null and an empty namespace URI as unqualified,
                    // the form plain XML attributes take.
                    if (string.IsNullOrEmpty(reader.NamespaceUri)) {
                        this.bottomField = reader.ToSingle(reader.AttributeValue);
                        return true;
                    }
                    else {
                        return false;
                    }
                case "top":
                    if (string.IsNullOrEmpty(reader.NamespaceUri)) {
                        this.topField = reader.ToSingle(reader.AttributeValue);
                        return true;
                    }
                    else {
                        return false;
                    }
                case "right":
                    if (string.IsNullOrEmpty(reader.NamespaceUri)) {
                        this.rightField = reader.ToSingle(reader.AttributeValue);
                        return true;
                    }
                    else {
                        return false;
                    }
                case "left":
                    if (string.IsNullOrEmpty(reader.NamespaceUri)) {
                        this.leftField = reader.ToSingle(reader.AttributeValue);
                        return true;
                    }
                    else {
                        return false;
                    }
                default: {
                    return false;
                }
            }
        }

        /// <summary>
        /// The same lazily initialised, thread-shared member cache used by the other XmlContract
        /// types.
        /// </summary>
        public static System.Collections.Generic.IReadOnlyList<XmlMember> GetXmlMembers() => s_xmlMembers ??= LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);

        public override System.Collections.Generic.IReadOnlyList<XmlMember> XmlMembers {
            get { return GetXmlMembers(); }
        }

        public override XmlContract CreateXmlInstance() {
            return (new Rectangle());
        }

        /// <summary>
        /// Attribute entries all carry order 0, since attributes have no element order. Each
        /// supplies 0f from both default factories, matching an unset float field.
        /// </summary>
        private static XmlMember[] BuildXmlMembers() => [
            new XmlMember("bottom", XmlMemberKind.Attribute, typeof(float), typeof(float), XmlValueKind.Primitive, false, "bottom", null, 0, false, o => ((Rectangle)o).bottom, (o, v) => ((Rectangle)o).bottom = (float)v!, default, default, () => (float)0f, () => (float)0f),
            new XmlMember("top", XmlMemberKind.Attribute, typeof(float), typeof(float), XmlValueKind.Primitive, false, "top", null, 0, false, o => ((Rectangle)o).top, (o, v) => ((Rectangle)o).top = (float)v!, default, default, () => (float)0f, () => (float)0f),
            new XmlMember("right", XmlMemberKind.Attribute, typeof(float), typeof(float), XmlValueKind.Primitive, false, "right", null, 0, false, o => ((Rectangle)o).right, (o, v) => ((Rectangle)o).right = (float)v!, default, default, () => (float)0f, () => (float)0f),
            new XmlMember("left", XmlMemberKind.Attribute, typeof(float), typeof(float), XmlValueKind.Primitive, false, "left", null, 0, false, o => ((Rectangle)o).left, (o, v) => ((Rectangle)o).left = (float)v!, default, default, () => (float)0f, () => (float)0f),
        ];
    }
}
