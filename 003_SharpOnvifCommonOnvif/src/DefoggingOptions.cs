/*
 * Maps ONVIF DefoggingOptions to and from XML: the list of supported Mode strings, a boolean for
 * whether Level is supported, and open extension content. Mode is a repeated element. Writing
 * emits one Mode element per array entry, and reading appends each one, so the array order follows
 * the document order. Unmatched elements collect in Any and unknown attributes in AnyAttr.
 * EndXmlRead trims all three arrays that reading appended to. The static XmlMember table marks
 * Mode as an array member whose element type is string.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Xml;
using SharpOnvifCommon.Xml;
using Re = System.Xml.Serialization;

namespace SharpOnvifCommon.Onvif
{
    /// <summary>
    ///Options of Defogging settings.
    /// </summary>
    [Re.XmlType(Namespace="http://www.onvif.org/ver10/schema")]
    public class DefoggingOptions : XmlContract {
        
        /// <summary>
        /// Null and empty arrays both produce no Mode elements on write.
        /// </summary>
        private string[] modeField;

        /// <summary>
        /// Unlike Defogging.Level, this is a bool with no Specified flag, so it is always written,
        /// as false when it was never set.
        /// </summary>
        private bool levelField;

        private System.Xml.XmlElement[] anyField;

        private System.Xml.XmlAttribute[] anyAttrField;

        [Re.XmlElementAttribute("Mode", Order=0)]
        public string[] Mode {
            get {
                return this.modeField;
            }
            set {
                this.modeField = value;
            }
        }
        
        [Re.XmlElementAttribute(Order=1)]
        public bool Level {
            get {
                return this.levelField;
            }
            set {
                this.levelField = value;
            }
        }

        [Re.XmlAnyElementAttribute(Order=2)]
        public System.Xml.XmlElement[] Any {
            get {
                return this.anyField;
            }
            set {
                this.anyField = value;
            }
        }

        [Re.XmlAnyAttributeAttribute()]
        public System.Xml.XmlAttribute[] AnyAttr {
            get {
                return this.anyAttrField;
            }
            set {
                this.anyAttrField = value;
            }
        }

        #region XmlContract

        protected override string XmlTypeName => "DefoggingOptions";
        protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

        protected override void WriteXmlAttributes(IXmlWriter writer)
        {
            writer.WriteAnyAttributes(this.anyAttrField);
        }

        protected override void WriteXmlContent(IXmlWriter writer)
        {
            if ((this.modeField != null)) {
                // Example: Mode = {"A", "B"} writes two sibling Mode elements, "A" first and then
                // "B".
                for (int i = 0; (i < this.modeField.Length); i = (i + 1)) {
                    writer.WriteElementString("http://www.onvif.org/ver10/schema", "Mode", this.modeField[i]);
                }
            }
            // Level comes after all Mode elements and before Any, following Order 0, 1, 2.
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "Level", writer.ToXml(this.levelField));
            writer.WriteAny(this.anyField);
        }

        protected override bool ReadXmlAttribute(IXmlReader reader)
        {
            reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
            return true;
        }

        protected override bool ReadXmlElement(IXmlReader reader)
        {
            switch (reader.LocalName) {
            case "Mode" when reader.NamespaceUri == "http://www.onvif.org/ver10/schema":
                // Each Mode element adds one entry instead of replacing the array, so two Mode
                // elements read back as a two-entry array.
                reader.Append(ref this.modeField, reader.ReadElementText());
                return true;
            case "Level" when reader.NamespaceUri == "http://www.onvif.org/ver10/schema":
                // ToBoolean parses the element text. A repeated Level element overwrites the
                // earlier value.
                this.levelField = reader.ToBoolean(reader.ReadElementText());
                return true;
            default:
                // This also catches Mode or Level elements from other namespaces, since the guards
                // above require the ONVIF schema namespace.
                reader.Append(ref this.anyField, reader.ReadAnyElement());
                return true;
            }
        }

        protected override void EndXmlRead(IXmlReader reader)
        {
            // Trims each array grown by Append, including modeField, after the last element has
            // been read.
            reader.Trim(ref this.modeField);
            reader.Trim(ref this.anyField);
            reader.Trim(ref this.anyAttrField);
        }
        #endregion

        #region XML metadata

        private static XmlMember[] s_xmlMembers;

        public static IReadOnlyList<XmlMember> GetXmlMembers()
        {
            // Builds the table on the first call and returns the cached array after that.
            return s_xmlMembers ?? LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);
        }

        public override IReadOnlyList<XmlMember> XmlMembers => GetXmlMembers();

        public override XmlContract CreateXmlInstance()
        {
            return new DefoggingOptions();
        }

        private static XmlMember[] BuildXmlMembers()
        {
            // Named arguments supply getEmpty and createArray for the three array members and
            // createNew for Level. Mode's createArray builds the string[] that its setter casts
            // to.
            return
        [
            new XmlMember("Mode", XmlMemberKind.Element, typeof(string[]), typeof(string), XmlValueKind.Primitive, true, "Mode", "http://www.onvif.org/ver10/schema", 0, false,
                        o => ((DefoggingOptions)o).Mode, (o, v) => ((DefoggingOptions)o).Mode = (string[])v, null, null, getEmpty: () => new string[0], createArray: n => new string[n]),
            new XmlMember("Level", XmlMemberKind.Element, typeof(bool), typeof(bool), XmlValueKind.Primitive, false, "Level", "http://www.onvif.org/ver10/schema", 1, false,
                        o => ((DefoggingOptions)o).Level, (o, v) => ((DefoggingOptions)o).Level = (bool)v, getEmpty: () => false, createNew: () => false),
            new XmlMember("Any", XmlMemberKind.AnyElement, typeof(System.Xml.XmlElement[]), typeof(System.Xml.XmlElement), XmlValueKind.XmlElement, true, "", null, 2, false,
                        o => ((DefoggingOptions)o).Any, (o, v) => ((DefoggingOptions)o).Any = (System.Xml.XmlElement[])v, null, null, getEmpty: () => new System.Xml.XmlElement[0], createArray: n => new System.Xml.XmlElement[n]),
            new XmlMember("AnyAttr", XmlMemberKind.AnyAttribute, typeof(System.Xml.XmlAttribute[]), typeof(System.Xml.XmlAttribute), XmlValueKind.XmlAttribute, true, "", null, 0, true,
                        o => ((DefoggingOptions)o).AnyAttr, (o, v) => ((DefoggingOptions)o).AnyAttr = (System.Xml.XmlAttribute[])v, null, null, getEmpty: () => new System.Xml.XmlAttribute[0], createArray: n => new System.Xml.XmlAttribute[n])
        ];
        }
        #endregion
    }
}
