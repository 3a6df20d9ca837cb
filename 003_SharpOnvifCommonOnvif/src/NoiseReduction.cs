/*
 * Maps one float element named Level, plus any extra elements and attributes, to and from XML.
 * Writing emits the extra attributes first, then Level, then the extra elements, matching Order 0
 * and 1 on the properties. Reading routes each attribute through ReadXmlAttribute and each child
 * element through ReadXmlElement, and EndXmlRead passes both extension arrays to reader.Trim at
 * the end. The static member table mirrors the same three members for table-driven code.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Xml;
using System.Xml.Serialization;
using SharpOnvifCommon.Xml;

namespace SharpOnvifCommon.Onvif
{
    [System.Xml.Serialization.XmlType(Namespace="http://www.onvif.org/ver10/schema")]
    public partial class NoiseReduction : XmlContract {
        #region fields
    
        /// <summary>
        /// Stays 0 when the input has no Level element, because only ReadXmlElement and the setter
        /// assign it.
        /// </summary>
        private float levelField;
    
        /// <summary>
        /// Collects every child element that is not a schema-namespace Level.
        /// </summary>
        private System.Xml.XmlElement[] anyField;
    
        /// <summary>
        /// Collects every attribute on the element, since ReadXmlAttribute keeps them all.
        /// </summary>
        private System.Xml.XmlAttribute[] anyAttrField;
        #endregion
    
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public float Level {
            get {
                return this.levelField;
            }
            set {
                this.levelField = value;
            }
        }
    
        [System.Xml.Serialization.XmlAnyElementAttribute(Order=1)]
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

        protected override string XmlTypeName => "NoiseReduction";

        protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

        protected override void WriteXmlAttributes(IXmlWriter writer) {
            writer.WriteAnyAttributes(this.anyAttrField);
        }

        /// <summary>
        /// Level is written even when it is 0, because a float has no unset state here. ToXml turns
        /// the value into text before WriteElementString receives it.
        /// </summary>
        protected override void WriteXmlContent(IXmlWriter writer) {
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "Level", writer.ToXml(this.levelField));
            writer.WriteAny(this.anyField);
        }

        /// <summary>
        /// Every attribute, whatever its name, is kept in anyAttrField, so this always returns
        /// true.
        /// </summary>
        protected override bool ReadXmlAttribute(IXmlReader reader) {
            reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
            return true;
        }

        /// <summary>
        /// The double negation is the same as NamespaceUri equal to the schema namespace. For
        /// example, a Level element in another namespace skips this branch and ends up in Any.
        /// </summary>
        protected override bool ReadXmlElement(IXmlReader reader) {
            if (reader.LocalName == "Level" && !(reader.NamespaceUri != "http://www.onvif.org/ver10/schema")) {
                // A second schema-namespace Level overwrites the earlier value instead of being
                // added to Any.
                this.levelField = reader.ToSingle(reader.ReadElementText());
                return true;
            }
            // Every element not taken above lands here, so this method never rejects a child
            // element.
            reader.Append(ref this.anyField, reader.ReadAnyElement());
            return true;
        }

        /// <summary>
        /// Runs once after all attributes and children are read, so Trim sees both complete arrays.
        /// </summary>
        protected override void EndXmlRead(IXmlReader reader) {
            reader.Trim(ref this.anyField);
            reader.Trim(ref this.anyAttrField);
        }

        static volatile XmlMember[] s_xmlMembers;
        /// <summary>
        /// The table is built on first request. After that the ?? avoids LazyInitializer, and if
        /// threads race only one array from BuildXmlMembers is published to all callers.
        /// </summary>
        public static System.Collections.Generic.IReadOnlyList<XmlMember> GetXmlMembers()
            => s_xmlMembers ?? LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);
        public override System.Collections.Generic.IReadOnlyList<XmlMember> XmlMembers
            => GetXmlMembers();
        public override XmlContract CreateXmlInstance() => new NoiseReduction();
        /// <summary>
        /// The 0 and 1 values match the Order on Level and Any, while AnyAttr, which has no Order,
        /// uses 0. The lambdas cast to NoiseReduction, and the Level setter unboxes to float, so a
        /// boxed double passed as v throws InvalidCastException.
        /// </summary>
        static XmlMember[] BuildXmlMembers() => new XmlMember[] {
            new XmlMember(
                "Level",
                XmlMemberKind.Element,
                typeof(float),
                typeof(float),
                XmlValueKind.Primitive,
                false,
                "Level",
                "http://www.onvif.org/ver10/schema",
                0,
                false,
                o => ((NoiseReduction)o).Level,
                (o, v) => ((NoiseReduction)o).Level = (float)v,
                null,
                null,
                () => (float)0,
                () => default(float),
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
                1,
                false,
                o => ((NoiseReduction)o).Any,
                (o, v) => ((NoiseReduction)o).Any = (XmlElement[])v,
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
                o => ((NoiseReduction)o).AnyAttr,
                (o, v) => ((NoiseReduction)o).AnyAttr = (XmlAttribute[])v,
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
