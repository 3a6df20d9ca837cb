/*
 * Maps ONVIF Defogging settings to and from XML: a Mode string, an optional float Level and an
 * optional DefoggingExtension child. Level has a separate LevelSpecified flag. Reading sets the
 * flag when a Level element arrives, and writing emits Level only while the flag is true, so the
 * value and the flag must be set together. Unknown child elements are not collected:
 * ReadXmlElement returns false for them. Unknown attributes still accumulate in AnyAttr and are
 * trimmed in EndXmlRead. A lazily built static XmlMember table, shared by all instances, exposes
 * the same members, including the Level flag accessors.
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
    ///Defogging settings.
    /// </summary>
    [Re.XmlType(Namespace="http://www.onvif.org/ver10/schema")]
    public class Defogging : XmlContract {
        
        private string modeField;

        /// <summary>
        /// Meaningful only while levelFieldSpecified is true. A value of 0 is a valid level and
        /// cannot by itself signal that Level is absent.
        /// </summary>
        private float levelField;

        /// <summary>
        /// Records whether Level is present, since a float cannot be null.
        /// </summary>
        private bool levelFieldSpecified;

        private DefoggingExtension extensionField;

        private System.Xml.XmlAttribute[] anyAttrField;

        [Re.XmlElementAttribute(Order=0)]
        public string Mode {
            get {
                return this.modeField;
            }
            set {
                this.modeField = value;
            }
        }
        
        [Re.XmlElementAttribute(Order=1)]
        public float Level {
            get {
                return this.levelField;
            }
            set {
                this.levelField = value;
            }
        }
        
        /// <summary>
        /// Marked XmlIgnore so the flag itself never appears as an element.
        /// </summary>
        [Re.XmlIgnoreAttribute()]
        public bool LevelSpecified {
            get {
                return this.levelFieldSpecified;
            }
            set {
                this.levelFieldSpecified = value;
            }
        }
        
        [Re.XmlElementAttribute(Order=2)]
        public DefoggingExtension Extension {
            get {
                return this.extensionField;
            }
            set {
                this.extensionField = value;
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

        protected override string XmlTypeName => "Defogging";
        protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

        protected override void WriteXmlAttributes(IXmlWriter writer)
        {
            writer.WriteAnyAttributes(this.anyAttrField);
        }

        protected override void WriteXmlContent(IXmlWriter writer)
        {
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "Mode", this.modeField);
            // Example: setting Level = 0.5 without LevelSpecified = true writes Mode and Extension
            // but no Level element. Setting both writes a Level element with 0.5.
            if ((this.levelFieldSpecified == true)) {
                writer.WriteElementString("http://www.onvif.org/ver10/schema", "Level", writer.ToXml(this.levelField));
            }
            // Extension is written last, after Level, following Order 2 on the property. The
            // DefoggingExtension type name and namespace are passed along with the element name.
            writer.WriteElement("http://www.onvif.org/ver10/schema", "Extension", this.extensionField, "http://www.onvif.org/ver10/schema", "DefoggingExtension");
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
                this.modeField = reader.ReadElementText();
                return true;
            case "Level" when reader.NamespaceUri == "http://www.onvif.org/ver10/schema":
                // Setting the flag here is what lets a read-then-write round trip keep the Level
                // element.
                this.levelField = reader.ToSingle(reader.ReadElementText());
                this.levelFieldSpecified = true;
                return true;
            case "Extension" when reader.NamespaceUri == "http://www.onvif.org/ver10/schema":
                // The factory supplies the new instance that the nested element's content is read
                // into.
                this.extensionField = reader.ReadElementObject(() => new DefoggingExtension());
                return true;
            default:
                // Returning false reports the element as not handled by this type, so unknown
                // children are not stored anywhere in this object.
                return false;
            }
        }

        protected override void EndXmlRead(IXmlReader reader)
        {
            // Only AnyAttr needs trimming, because it is the only array appended to during
            // reading.
            reader.Trim(ref this.anyAttrField);
        }
        #endregion

        #region XML metadata

        private static XmlMember[] s_xmlMembers;

        public static IReadOnlyList<XmlMember> GetXmlMembers()
        {
            // Builds the table on the first call and returns the cached array on every later call.
            return s_xmlMembers ?? LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);
        }

        public override IReadOnlyList<XmlMember> XmlMembers => GetXmlMembers();

        public override XmlContract CreateXmlInstance()
        {
            return new Defogging();
        }

        private static XmlMember[] BuildXmlMembers()
        {
            // Level is the only entry given Specified accessors, which ties the metadata to
            // LevelSpecified the same way the Write and Read overrides use it. The factories for
            // Extension create a new DefoggingExtension.
            return
        [
            new XmlMember("Mode", XmlMemberKind.Element, typeof(string), typeof(string), XmlValueKind.Primitive, false, "Mode", "http://www.onvif.org/ver10/schema", 0, false,
                        o => ((Defogging)o).Mode, (o, v) => ((Defogging)o).Mode = (string)v),
            new XmlMember("Level", XmlMemberKind.Element, typeof(float), typeof(float), XmlValueKind.Primitive, false, "Level", "http://www.onvif.org/ver10/schema", 1, true, o => ((Defogging)o).Level, (o, v) => ((Defogging)o).Level = (float)v, o => ((Defogging)o).LevelSpecified, (o, v) => ((Defogging)o).LevelSpecified = v, () => 0f, () => 0f),
            new XmlMember("Extension", XmlMemberKind.Element, typeof(DefoggingExtension), typeof(DefoggingExtension), XmlValueKind.Contract, false, "Extension", "http://www.onvif.org/ver10/schema", 2, true, o => ((Defogging)o).Extension, (o, v) => ((Defogging)o).Extension = (DefoggingExtension)v, null, null, () => new DefoggingExtension(), () => new DefoggingExtension()),
            new XmlMember("AnyAttr", XmlMemberKind.AnyAttribute, typeof(System.Xml.XmlAttribute[]), typeof(System.Xml.XmlAttribute), XmlValueKind.XmlAttribute, true, "", null, 0, true, o => ((Defogging)o).AnyAttr, (o, v) => ((Defogging)o).AnyAttr = (System.Xml.XmlAttribute[])v, null, null, () => new System.Xml.XmlAttribute[0], null, n => new System.Xml.XmlAttribute[n])
        ];
        }
        #endregion
    }
}
