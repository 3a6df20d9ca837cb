/*
 * Wraps a list of AudioEncoderConfigurationOption objects, one per Options child element, plus any
 * extra attributes, and reads and writes them as XML in the ONVIF schema namespace. Writing hands
 * each option to its own XmlContract serialization, while reading creates a new option for each
 * matching element and appends it. EndXmlRead then trims the resulting arrays.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;
using SharpOnvifCommon.Xml;

namespace SharpOnvifCommon.Onvif
{
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.onvif.org/ver10/schema")]
    public class AudioEncoderConfigurationOptions : XmlContract
    {

        /// <summary>
        /// Null and empty both produce no Options elements on write.
        /// </summary>
        private AudioEncoderConfigurationOption[] optionsField;

        private System.Xml.XmlAttribute[] anyAttrField;

        [System.Xml.Serialization.XmlElementAttribute("Options", Order=0)]
        public AudioEncoderConfigurationOption[] Options
        {
            get
            {
                return this.optionsField;
            }
            set
            {
                this.optionsField = value;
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

        protected override string XmlTypeName { get { return "AudioEncoderConfigurationOptions"; } }
        protected override string XmlTypeNamespace { get { return "http://www.onvif.org/ver10/schema"; } }

        protected override void WriteXmlAttributes(IXmlWriter writer)
        {
            writer.WriteAnyAttributes(this.anyAttrField);
        }

        protected override void WriteXmlContent(IXmlWriter writer)
        {
            // Options are written as repeated sibling elements with no wrapper, unlike the Items
            // lists inside each option; the extra namespace and type name arguments identify
            // AudioEncoderConfigurationOption as the schema type of each element's contents.
            if (this.optionsField != null) { for (int i = 0; i < this.optionsField.Length; i++) writer.WriteElement("http://www.onvif.org/ver10/schema", "Options", this.optionsField[i], "http://www.onvif.org/ver10/schema", "AudioEncoderConfigurationOption"); }
        }

        protected override bool ReadXmlAttribute(IXmlReader reader)
        {
            // All attributes are captured, since this type has no named attributes.
            reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute()); return true;
        }

        protected override bool ReadXmlElement(IXmlReader reader)
        {
            switch (reader.LocalName)
            {
                case "Options":
                    if (reader.NamespaceUri != "http://www.onvif.org/ver10/schema") break;
                    // Each Options element is read into a new instance supplied by the factory
                    // lambda and then appended, so the options keep their document order.
                    reader.Append(ref this.optionsField, reader.ReadElementObject<AudioEncoderConfigurationOption>(() => new AudioEncoderConfigurationOption())); return true;
            }
            // Unlike the option type, there is no anyField here, so unrecognised elements,
            // including Options in another namespace, are reported as not handled and left to the
            // caller.
            return false;
        }

        protected override void EndXmlRead(IXmlReader reader)
        {
            reader.Trim(ref this.optionsField);
            reader.Trim(ref this.anyAttrField);
        }

        private static XmlMember[] s_xmlMembers;
        /// <summary>
        /// Member metadata is built once and cached; the Options entry is marked as a contract type
        /// whose default when missing is an empty array.
        /// </summary>
        public static IReadOnlyList<XmlMember> GetXmlMembers() => s_xmlMembers ??= BuildXmlMembers();
        public override IReadOnlyList<XmlMember> XmlMembers => GetXmlMembers();
        public override XmlContract CreateXmlInstance() => new AudioEncoderConfigurationOptions();

        private static XmlMember[] BuildXmlMembers() => new XmlMember[]
        {
            new XmlMember("Options", XmlMemberKind.Element, typeof(AudioEncoderConfigurationOption[]), typeof(AudioEncoderConfigurationOption), XmlValueKind.Contract, useDefaultWhenMissing: true, elementName: "Options", ns: "http://www.onvif.org/ver10/schema", order: 0, true, getValue: o => ((AudioEncoderConfigurationOptions)o).Options, setValue: (o, v) => ((AudioEncoderConfigurationOptions)o).Options = (AudioEncoderConfigurationOption[])v, defaultValue:  () => Array.Empty<AudioEncoderConfigurationOption>(), zeroValue:  () => new AudioEncoderConfigurationOption(), createArray: n => new AudioEncoderConfigurationOption[n]),
            new XmlMember("AnyAttr", XmlMemberKind.AnyAttribute, typeof(System.Xml.XmlAttribute[]), typeof(System.Xml.XmlAttribute), XmlValueKind.XmlAttribute, useDefaultWhenMissing: true, elementName: "", ns: null, order: 0, true, getValue: o => ((AudioEncoderConfigurationOptions)o).AnyAttr, setValue: (o, v) => ((AudioEncoderConfigurationOptions)o).AnyAttr = (System.Xml.XmlAttribute[])v, defaultValue: () => Array.Empty<System.Xml.XmlAttribute>(), createArray: n => new System.Xml.XmlAttribute[n]),
        };
    }
}
