/*
 * Models a tone compensation setting: a mode string, an optional float level and an optional
 * extension, plus any extra attributes, serialized in the ONVIF schema namespace. The Level
 * element is tied to LevelSpecified: writing emits Level only while the flag is set, and reading a
 * Level element sets the flag, so the pair survives a read followed by a write. All attributes are
 * collected into AnyAttr, while child elements are matched by name and namespace and any others
 * are refused. EndXmlRead settles AnyAttr after reading, and the static member table mirrors the
 * four members.
 */
namespace SharpOnvifCommon.Onvif
{
    using System;
    using System.Collections.Generic;
    using System.Threading;
    using System.Xml;
    using System.Xml.Serialization;
    using SharpOnvifCommon.Xml;

    /// <remarks/>
    [XmlType(Namespace="http://www.onvif.org/ver10/schema")]
    public class ToneCompensation : XmlContract
    {

        private string modeField;

        /// <summary>
        /// Only meaningful while levelFieldSpecified is true; a value of 0 with the flag false
        /// means no Level appears in the XML.
        /// </summary>
        private float levelField;

        /// <summary>
        /// Set by the reader when a Level element is parsed. Callers that assign Level must also
        /// set LevelSpecified for the value to be written.
        /// </summary>
        private bool levelFieldSpecified;

        private ToneCompensationExtension extensionField;

        private XmlAttribute[] anyAttrField;

        /// <remarks/>
        [XmlElement(Order=0)]
        public string Mode
        {
            get
            {
                return this.modeField;
            }
            set
            {
                this.modeField = value;
            }
        }

        /// <remarks/>
        [XmlElement(Order=1)]
        public float Level
        {
            get
            {
                return this.levelField;
            }
            set
            {
                this.levelField = value;
            }
        }

        /// <remarks/>
        [XmlIgnore()]
        public bool LevelSpecified
        {
            get
            {
                return this.levelFieldSpecified;
            }
            set
            {
                this.levelFieldSpecified = value;
            }
        }

        /// <remarks/>
        [XmlElement(Order=2)]
        public ToneCompensationExtension Extension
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

        /// <remarks/>
        [XmlAnyAttribute()]
        public XmlAttribute[] AnyAttr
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

        protected override string XmlTypeName { get { return "ToneCompensation"; } }
        protected override string XmlTypeNamespace { get { return "http://www.onvif.org/ver10/schema"; } }
        protected override void WriteXmlAttributes(IXmlWriter writer)
        {
            writer.WriteAnyAttributes(this.anyAttrField);
        }
        protected override void WriteXmlContent(IXmlWriter writer)
        {
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "Mode", this.modeField);
            // Example: Level = 0.75 with LevelSpecified false writes no Level element. Setting the
            // flag writes it, using the writer's ToXml text for the float.
            if (this.levelFieldSpecified) writer.WriteElementString("http://www.onvif.org/ver10/schema", "Level", writer.ToXml(this.levelField));
            // Unlike Level, Extension has no flag here, so whatever WriteElement does with a null
            // value applies.
            writer.WriteElement("http://www.onvif.org/ver10/schema", "Extension", this.extensionField, "http://www.onvif.org/ver10/schema", "ToneCompensationExtension");
        }

        protected override bool ReadXmlAttribute(IXmlReader reader)
        {
            reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute()); return true;
        }
        protected override bool ReadXmlElement(IXmlReader reader)
        {
            // Mode and Extension are assigned directly, so a repeated element replaces the earlier
            // value. Level also sets its flag. A known name in another namespace falls out of the
            // switch to return false.
            switch (reader.LocalName) { case "Mode": if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema") { this.modeField = reader.ReadElementText(); return true; } break; case "Level": if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema") { this.levelField = reader.ToSingle(reader.ReadElementText()); this.levelFieldSpecified = true; return true; } break; case "Extension": if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema") { this.extensionField = reader.ReadElementObject(() => new ToneCompensationExtension()); return true; } break; }
            return false;
        }
        protected override void EndXmlRead(IXmlReader reader)
        {
            // Only AnyAttr is trimmed, because this type collects no extra elements.
            reader.Trim(ref this.anyAttrField);
        }
        private static XmlMember[] s_xmlMembers;
        public static IReadOnlyList<XmlMember> GetXmlMembers() { return s_xmlMembers ??= LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers); }
        public override IReadOnlyList<XmlMember> XmlMembers { get { return GetXmlMembers(); } }
        public override XmlContract CreateXmlInstance() { return new ToneCompensation(); }
        /// <summary>
        /// Level is the only entry given getter and setter delegates for its Specified flag; the
        /// other entries pass null in those positions.
        /// </summary>
        private static XmlMember[] BuildXmlMembers() { return new XmlMember[] { new XmlMember("Mode", XmlMemberKind.Element, typeof(string), typeof(string), XmlValueKind.Primitive, false, "Mode", "http://www.onvif.org/ver10/schema", 0, false, o => ((ToneCompensation)o).Mode, (o, v) => ((ToneCompensation)o).Mode = (string)v), new XmlMember("Level", XmlMemberKind.Element, typeof(float), typeof(float), XmlValueKind.Primitive, false, "Level", "http://www.onvif.org/ver10/schema", 1, true, o => ((ToneCompensation)o).Level, (o, v) => ((ToneCompensation)o).Level = (float)v, o => ((ToneCompensation)o).LevelSpecified, (o, v) => ((ToneCompensation)o).LevelSpecified = v, () => 0f, () => 0f), new XmlMember("Extension", XmlMemberKind.Element, typeof(ToneCompensationExtension), typeof(ToneCompensationExtension), XmlValueKind.Contract, false, "Extension", "http://www.onvif.org/ver10/schema", 2, true, o => ((ToneCompensation)o).Extension, (o, v) => ((ToneCompensation)o).Extension = (ToneCompensationExtension)v, null, null, () => new ToneCompensationExtension(), () => new ToneCompensationExtension()), new XmlMember("AnyAttr", XmlMemberKind.AnyAttribute, typeof(XmlAttribute[]), typeof(XmlAttribute), XmlValueKind.XmlAttribute, true, "", null, 0, true, o => ((ToneCompensation)o).AnyAttr, (o, v) => ((ToneCompensation)o).AnyAttr = (XmlAttribute[])v, null, null, () => new XmlAttribute[0], null, n => new XmlAttribute[n]) }; }
    }
}
