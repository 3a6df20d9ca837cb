/*
 * Maps the ONVIF schema type VideoOutputConfiguration to and from XML on top of
 * ConfigurationEntity. It adds an OutputToken element, keeps any other child elements in Any and
 * any other attributes in AnyAttr, so that unknown content is read into these arrays rather than
 * lost. Both the read and write methods let the base act first and then handle this type's
 * members. A static XmlMember table, built once and merged after the base table, describes the
 * same three members for table-driven code.
 */
using SharpOnvifCommon.Xml;

namespace SharpOnvifCommon.Onvif
{
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public class VideoOutputConfiguration : ConfigurationEntity
    {
        /// <summary>
        /// Text of the OutputToken element. WriteXmlContent writes it after the base content and
        /// before the captured Any elements.
        /// </summary>
        private string outputTokenField;
        /// <summary>
        /// Child elements not matched as OutputToken and not claimed by the base, kept so
        /// WriteXmlContent can write them after OutputToken.
        /// </summary>
        private System.Xml.XmlElement[] anyField;
        private System.Xml.XmlAttribute[] anyAttrField;

        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string OutputToken
        {
            get
            {
                return this.outputTokenField;
            }
            set
            {
                this.outputTokenField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAnyElementAttribute(Order=1)]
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

        protected override string XmlTypeName
        {
            get
            {
                return "VideoOutputConfiguration";
            }
        }

        protected override string XmlTypeNamespace
        {
            get
            {
                return "http://www.onvif.org/ver10/schema";
            }
        }
            
        protected override void WriteXmlAttributes(IXmlWriter writer)
        {
            // Inherited attributes are written before the extra attributes captured in
            // anyAttrField.
            base.WriteXmlAttributes(writer);
            writer.WriteAnyAttributes(anyAttrField);
        }

        protected override void WriteXmlContent(IXmlWriter writer)
        {
            base.WriteXmlContent(writer);
            // OutputToken is written after the base content and before the captured elements,
            // matching its Order 0 ahead of Any at Order 1.
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "OutputToken", outputTokenField);
            writer.WriteAny(anyField);
        }

        protected override bool ReadXmlAttribute(IXmlReader reader)
        {
            // The base tries each attribute first. Any attribute it rejects is appended to
            // anyAttrField, so no attribute is reported as unhandled.
            if (base.ReadXmlAttribute(reader)) return true;
            reader.Append(ref anyAttrField, reader.ReadAnyAttribute());
            return true;
        }

        protected override bool ReadXmlElement(IXmlReader reader)
        {
            // Both the local name and the namespace must match. An OutputToken in any other
            // namespace falls through to the base and then to Any.
            if (reader.LocalName == "OutputToken" && reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
            {
                outputTokenField = reader.ReadElementText();
                return true;
            }
            // The base must be asked before the catch-all below. Otherwise inherited elements
            // would be swallowed into anyField and never reach their own fields.
            if (base.ReadXmlElement(reader)) return true;
            // Everything left over is stored in anyField, so this method always returns true and
            // unknown elements are kept rather than rejected.
            reader.Append(ref anyField, reader.ReadAnyElement());
            return true;
        }

        protected override void EndXmlRead(IXmlReader reader)
        {
            base.EndXmlRead(reader);
            // Both captured arrays go to Trim by reference after the base finishes, so the reader
            // may replace either of them.
            reader.Trim(ref anyField);
            reader.Trim(ref anyAttrField);
        }

        private static XmlMember[]? s_xmlMembers;

        public static System.Collections.Generic.IReadOnlyList<XmlMember> GetXmlMembers()
        {
            // Cached table with a lock-free first build. LazyInitializer may run BuildXmlMembers
            // more than once under a race, but every caller gets the one array that was stored.
            return s_xmlMembers ??= System.Threading.LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers)!;
        }

        public override System.Collections.Generic.IReadOnlyList<XmlMember> XmlMembers => GetXmlMembers();

        /// <summary>
        /// Returns a new, empty VideoOutputConfiguration for code that creates objects through an
        /// XmlContract reference.
        /// </summary>
        public override XmlContract CreateXmlInstance()
        {
            return new global::SharpOnvifCommon.Onvif.VideoOutputConfiguration();
        }

        private static XmlMember[] BuildXmlMembers()
        {
            // Entries for OutputToken, Any and AnyAttr. The array entries supply newArray and an
            // empty-array default.
            var ownMembers = new XmlMember[]
            {
                new XmlMember(
                    memberName: "OutputToken",
                    memberKind: XmlMemberKind.Element,
                    memberType: typeof(string),
                    itemType: typeof(string),
                    valueKind: XmlValueKind.Primitive,
                    isMultiple: false,
                    xmlName: "OutputToken",
                    xmlNamespace: "http://www.onvif.org/ver10/schema",
                    order: 0,
                    isIgnorable: false,
                    getValue: o => ((global::SharpOnvifCommon.Onvif.VideoOutputConfiguration)o).OutputToken,
                    setValue: (o, v) => ((global::SharpOnvifCommon.Onvif.VideoOutputConfiguration)o).OutputToken = (string)v!,
                    getItemCount: null,
                    resetItemCount: null,
                    defaultValue: null,
                    createInstance: null,
                    createItemInstance: null,
                    newArray: null,
                    copyItems: null,
                    resetItems: null),
                new XmlMember(
                    memberName: "Any",
                    memberKind: XmlMemberKind.AnyElement,
                    memberType: typeof(System.Xml.XmlElement[]),
                    itemType: typeof(System.Xml.XmlElement),
                    valueKind: XmlValueKind.XmlElement,
                    isMultiple: true,
                    xmlName: "",
                    xmlNamespace: null,
                    order: 1,
                    isIgnorable: false,
                    getValue: o => ((global::SharpOnvifCommon.Onvif.VideoOutputConfiguration)o).Any,
                    setValue: (o, v) => ((global::SharpOnvifCommon.Onvif.VideoOutputConfiguration)o).Any = (System.Xml.XmlElement[])v!,
                    getItemCount: null,
                    resetItemCount: null,
                    defaultValue: () => new System.Xml.XmlElement[0],
                    createInstance: null,
                    createItemInstance: null,
                    newArray: n => new System.Xml.XmlElement[n],
                    copyItems: null,
                    resetItems: null),
                new XmlMember(
                    memberName: "AnyAttr",
                    memberKind: XmlMemberKind.AnyAttribute,
                    memberType: typeof(System.Xml.XmlAttribute[]),
                    itemType: typeof(System.Xml.XmlAttribute),
                    valueKind: XmlValueKind.XmlAttribute,
                    isMultiple: true,
                    xmlName: "",
                    xmlNamespace: null,
                    order: 0,
                    isIgnorable: true,
                    getValue: o => ((global::SharpOnvifCommon.Onvif.VideoOutputConfiguration)o).AnyAttr,
                    setValue: (o, v) => ((global::SharpOnvifCommon.Onvif.VideoOutputConfiguration)o).AnyAttr = (System.Xml.XmlAttribute[])v!,
                    getItemCount: null,
                    resetItemCount: null,
                    defaultValue: () => new System.Xml.XmlAttribute[0],
                    createInstance: null,
                    createItemInstance: null,
                    newArray: n => new System.Xml.XmlAttribute[n],
                    copyItems: null,
                    resetItems: null),
            };
            // The ConfigurationEntity table is combined with these entries, so the result covers
            // inherited members too.
            return XmlMember.Combine(ConfigurationEntity.GetXmlMembers(), ownMembers);
        }
    }
}
