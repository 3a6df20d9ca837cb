/*
 * Maps a bool element named Level, plus any extra elements and attributes, to and from XML. The
 * write order is: extra attributes, then Level, then the extra elements, which follows Order 0 and
 * 1 on the properties. On read, attributes go to ReadXmlAttribute and child elements go to
 * ReadXmlElement, which sends anything other than a schema-namespace Level into Any. EndXmlRead
 * then passes both extension arrays to reader.Trim. The static member table lists the same three
 * members for code that works through XmlMembers.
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
    public partial class NoiseReductionOptions : XmlContract {
        #region fields
    
        /// <summary>
        /// Defaults to false. Because only ReadXmlElement and the setter change it, input with no
        /// Level element reads the same as an explicit false.
        /// </summary>
        private bool levelField;
    
        /// <summary>
        /// Collects every child element other than a schema-namespace Level.
        /// </summary>
        private System.Xml.XmlElement[] anyField;
    
        /// <summary>
        /// Collects every attribute, since ReadXmlAttribute claims them all.
        /// </summary>
        private System.Xml.XmlAttribute[] anyAttrField;
        #endregion
    
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public bool Level {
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

        protected override string XmlTypeName => "NoiseReductionOptions";

        protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

        protected override void WriteXmlAttributes(IXmlWriter writer) {
            writer.WriteAnyAttributes(this.anyAttrField);
        }

        protected override void WriteXmlContent(IXmlWriter writer) {
            // Level is written every time, false included. ToXml supplies the text form of the
            // bool before WriteElementString.
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "Level", writer.ToXml(this.levelField));
            writer.WriteAny(this.anyField);
        }

        /// <summary>
        /// No attribute is matched by name. Each one is appended to anyAttrField, so the method
        /// always returns true.
        /// </summary>
        protected override bool ReadXmlAttribute(IXmlReader reader) {
            reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
            return true;
        }

        protected override bool ReadXmlElement(IXmlReader reader) {
            // The negated inequality means the namespace must equal the schema namespace. A Level
            // in any other namespace is passed on to the Any list below.
            if (reader.LocalName == "Level" && !(reader.NamespaceUri != "http://www.onvif.org/ver10/schema")) {
                // ToBoolean converts the element text. If Level appears twice, the last value read
                // is the one kept.
                this.levelField = reader.ToBoolean(reader.ReadElementText());
                return true;
            }
            // Reached for every other element, so each child ends up either in levelField or in
            // anyField.
            reader.Append(ref this.anyField, reader.ReadAnyElement());
            return true;
        }

        /// <summary>
        /// Called after the last attribute and child have been read, so Trim works on the finished
        /// arrays.
        /// </summary>
        protected override void EndXmlRead(IXmlReader reader) {
            reader.Trim(ref this.anyField);
            reader.Trim(ref this.anyAttrField);
        }

        static volatile XmlMember[] s_xmlMembers;
        /// <summary>
        /// Built once. The ?? fast path skips LazyInitializer after the first call, and
        /// EnsureInitialized makes racing threads share a single published array.
        /// </summary>
        public static System.Collections.Generic.IReadOnlyList<XmlMember> GetXmlMembers()
            => s_xmlMembers ?? LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);
        public override System.Collections.Generic.IReadOnlyList<XmlMember> XmlMembers
            => GetXmlMembers();
        public override XmlContract CreateXmlInstance() => new NoiseReductionOptions();
        /// <summary>
        /// The Level setter unboxes to bool, so a boxed string such as "true" throws
        /// InvalidCastException. The Any and AnyAttr entries supply factories for an empty array
        /// and for an array of length n.
        /// </summary>
        static XmlMember[] BuildXmlMembers() => new XmlMember[] {
            new XmlMember(
                "Level",
                XmlMemberKind.Element,
                typeof(bool),
                typeof(bool),
                XmlValueKind.Primitive,
                false,
                "Level",
                "http://www.onvif.org/ver10/schema",
                0,
                false,
                o => ((NoiseReductionOptions)o).Level,
                (o, v) => ((NoiseReductionOptions)o).Level = (bool)v,
                null,
                null,
                () => false,
                () => default(bool),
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
                o => ((NoiseReductionOptions)o).Any,
                (o, v) => ((NoiseReductionOptions)o).Any = (XmlElement[])v,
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
                o => ((NoiseReductionOptions)o).AnyAttr,
                (o, v) => ((NoiseReductionOptions)o).AnyAttr = (XmlAttribute[])v,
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
