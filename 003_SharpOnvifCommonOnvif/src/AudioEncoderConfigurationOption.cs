/*
 * Holds one audio encoding together with the bitrates and sample rates offered for it, and moves
 * that data to and from XML in the ONVIF schema namespace. WriteXmlContent emits Encoding,
 * BitrateList, SampleRateList and then any captured extra elements, in the order given by the
 * Order values on the properties. ReadXmlElement and ReadXmlAttribute fill the same backing fields
 * one child or attribute at a time, and EndXmlRead finishes by trimming each array. The static
 * member table built in BuildXmlMembers describes the same five members for code that works from
 * metadata rather than from these overrides.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;
using SharpOnvifCommon.Xml;

namespace SharpOnvifCommon.Onvif
{
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.onvif.org/ver10/schema")]
    public class AudioEncoderConfigurationOption : XmlContract
    {

        private AudioEncoding encodingField;

        /// <summary>
        /// Bitrates for this encoding; null means no BitrateList element is written, while an empty
        /// array still writes an empty wrapper.
        /// </summary>
        private int[] bitrateListField;

        private int[] sampleRateListField;

        /// <summary>
        /// Child elements that ReadXmlElement did not recognise, kept and written back by WriteAny
        /// after the known elements.
        /// </summary>
        private System.Xml.XmlElement[] anyField;

        /// <summary>
        /// Every attribute on the element lands here, since this type declares no attributes of its
        /// own.
        /// </summary>
        private System.Xml.XmlAttribute[] anyAttrField;

        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public AudioEncoding Encoding
        {
            get
            {
                return this.encodingField;
            }
            set
            {
                this.encodingField = value;
            }
        }

        /// <summary>
        /// Serialized as a BitrateList wrapper holding one Items element per value, so {32, 64}
        /// becomes BitrateList containing Items 32 and Items 64.
        /// </summary>
        [System.Xml.Serialization.XmlArrayAttribute(Order=1)]
        [System.Xml.Serialization.XmlArrayItemAttribute("Items", IsNullable=false)]
        public int[] BitrateList
        {
            get
            {
                return this.bitrateListField;
            }
            set
            {
                this.bitrateListField = value;
            }
        }

        [System.Xml.Serialization.XmlArrayAttribute(Order=2)]
        [System.Xml.Serialization.XmlArrayItemAttribute("Items", IsNullable=false)]
        public int[] SampleRateList
        {
            get
            {
                return this.sampleRateListField;
            }
            set
            {
                this.sampleRateListField = value;
            }
        }

        [System.Xml.Serialization.XmlAnyElementAttribute(Order=3)]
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

        protected override string XmlTypeName { get { return "AudioEncoderConfigurationOption"; } }
        protected override string XmlTypeNamespace { get { return "http://www.onvif.org/ver10/schema"; } }

        protected override void WriteXmlAttributes(IXmlWriter writer)
        {
            writer.WriteAnyAttributes(this.anyAttrField);
        }

        protected override void WriteXmlContent(IXmlWriter writer)
        {
            // Encoding is written unconditionally, so even a freshly created instance emits
            // whatever value the field holds, converted by EnumXml.ToXml.
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "Encoding", EnumXml.ToXml(this.encodingField));

            // The null check decides whether the wrapper appears at all; the loop inside writes
            // each value as text through writer.ToXml.
            if (this.bitrateListField != null)
            {
                writer.WriteStartElement("http://www.onvif.org/ver10/schema", "BitrateList");
                for (int i = 0; i < this.bitrateListField.Length; i++) writer.WriteElementString("http://www.onvif.org/ver10/schema", "Items", writer.ToXml(this.bitrateListField[i]));
                writer.WriteEndElement();
            }

            if (this.sampleRateListField != null)
            {
                writer.WriteStartElement("http://www.onvif.org/ver10/schema", "SampleRateList");
                for (int i = 0; i < this.sampleRateListField.Length; i++) writer.WriteElementString("http://www.onvif.org/ver10/schema", "Items", writer.ToXml(this.sampleRateListField[i]));
                writer.WriteEndElement();
            }

            // Captured unknown elements go last, after the schema-ordered ones.
            writer.WriteAny(this.anyField);
        }

        protected override bool ReadXmlAttribute(IXmlReader reader)
        {
            // Every attribute is accepted and appended, so this method always reports it as
            // handled.
            reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute()); return true;
        }

        protected override bool ReadXmlElement(IXmlReader reader)
        {
            switch (reader.LocalName)
            {
                case "Encoding":
                    // A matching local name in another namespace breaks out of the switch and is
                    // stored as an unknown element below instead.
                    if (reader.NamespaceUri != "http://www.onvif.org/ver10/schema") break;
                    this.encodingField = EnumXml.ParseAudioEncoding(reader.ReadElementText()); return true;
                case "BitrateList":
                    if (reader.NamespaceUri != "http://www.onvif.org/ver10/schema") break;
                    // Each Items child inside the wrapper is parsed as an Int32 and appended, so
                    // the values keep their document order.
                    reader.ReadWrappedArray("http://www.onvif.org/ver10/schema", "Items", () => reader.Append(ref this.bitrateListField, reader.ToInt32(reader.ReadElementText()))); return true;
                case "SampleRateList":
                    if (reader.NamespaceUri != "http://www.onvif.org/ver10/schema") break;
                    reader.ReadWrappedArray("http://www.onvif.org/ver10/schema", "Items", () => reader.Append(ref this.sampleRateListField, reader.ToInt32(reader.ReadElementText()))); return true;
            }
            // Returning true here means no child element is ever left unhandled; anything
            // unmatched, including known names in a foreign namespace, is stored in anyField.
            reader.Append(ref this.anyField, reader.ReadAnyElement()); return true;
        }

        /// <summary>
        /// Runs after all attributes and children are read; each of the four arrays built up by
        /// Append is passed to Trim here.
        /// </summary>
        protected override void EndXmlRead(IXmlReader reader)
        {
            reader.Trim(ref this.bitrateListField);
            reader.Trim(ref this.sampleRateListField);
            reader.Trim(ref this.anyField);
            reader.Trim(ref this.anyAttrField);
        }

        private static XmlMember[] s_xmlMembers;
        /// <summary>
        /// The member table is built on first use and cached in s_xmlMembers; XmlMembers and every
        /// later call return that same array.
        /// </summary>
        public static IReadOnlyList<XmlMember> GetXmlMembers() => s_xmlMembers ??= BuildXmlMembers();
        public override IReadOnlyList<XmlMember> XmlMembers => GetXmlMembers();
        public override XmlContract CreateXmlInstance() => new AudioEncoderConfigurationOption();

        /// <summary>
        /// Each entry pairs a member with its element name, namespace, order and typed getter and
        /// setter; the list and Any entries use empty arrays as defaults when missing, and Encoding
        /// defaults to G711.
        /// </summary>
        private static XmlMember[] BuildXmlMembers() => new XmlMember[]
        {
            new XmlMember("Encoding", XmlMemberKind.Element, typeof(AudioEncoding), typeof(AudioEncoding), XmlValueKind.Enum, false, elementName: "Encoding", ns: "http://www.onvif.org/ver10/schema", order: 0, getValue: o => ((AudioEncoderConfigurationOption)o).Encoding, setValue: (o, v) => ((AudioEncoderConfigurationOption)o).Encoding = (AudioEncoding)v, defaultValue: () => AudioEncoding.G711, zeroValue: () => AudioEncoding.G711, valuesOfEnum: () => EnumXml.ValuesOfAudioEncoding()),
            new XmlMember("BitrateList", XmlMemberKind.Element, typeof(int[]), typeof(int), XmlValueKind.Primitive, useDefaultWhenMissing: true, elementName: "BitrateList", ns: "http://www.onvif.org/ver10/schema", order: 1, getValue: o => ((AudioEncoderConfigurationOption)o).BitrateList, setValue: (o, v) => ((AudioEncoderConfigurationOption)o).BitrateList = (int[])v, defaultValue: () => Array.Empty<int>(), zeroValue: () => default(int), createArray: n => new int[n]),
            new XmlMember("SampleRateList", XmlMemberKind.Element, typeof(int[]), typeof(int), XmlValueKind.Primitive, useDefaultWhenMissing: true, elementName: "SampleRateList", ns: "http://www.onvif.org/ver10/schema", order: 2, getValue: o => ((AudioEncoderConfigurationOption)o).SampleRateList, setValue: (o, v) => ((AudioEncoderConfigurationOption)o).SampleRateList = (int[])v, defaultValue: () => Array.Empty<int>(), zeroValue: () => default(int), createArray: n => new int[n]),
            new XmlMember("Any", XmlMemberKind.AnyElement, typeof(System.Xml.XmlElement[]), typeof(System.Xml.XmlElement), XmlValueKind.XmlElement, useDefaultWhenMissing: true, order: 3, getValue: o => ((AudioEncoderConfigurationOption)o).Any, setValue: (o, v) => ((AudioEncoderConfigurationOption)o).Any = (System.Xml.XmlElement[])v, defaultValue:  () => Array.Empty<System.Xml.XmlElement>(), createArray: n => new System.Xml.XmlElement[n]),
            new XmlMember("AnyAttr", XmlMemberKind.AnyAttribute, typeof(System.Xml.XmlAttribute[]), typeof(System.Xml.XmlAttribute), XmlValueKind.XmlAttribute, useDefaultWhenMissing: true, elementName: "", ns: null, order: 0, true, getValue: o => ((AudioEncoderConfigurationOption)o).AnyAttr, setValue: (o, v) => ((AudioEncoderConfigurationOption)o).AnyAttr = (System.Xml.XmlAttribute[])v, defaultValue: () => Array.Empty<System.Xml.XmlAttribute>(), createArray: n => new System.Xml.XmlAttribute[n]),
        };
    }
}
