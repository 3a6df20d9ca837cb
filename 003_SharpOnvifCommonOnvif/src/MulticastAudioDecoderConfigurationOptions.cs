/*
 * Maps an ONVIF schema record of multicast audio decoder options to and from XML by hand. These
 * methods are overrides, so the XmlContract base drives the calls. Writing goes through
 * WriteXmlAttributes and then WriteXmlContent. Reading calls ReadXmlAttribute and ReadXmlElement
 * once per node, then EndXmlRead once at the end. Any element or attribute the class does not
 * recognise is kept in the Any or AnyAttr array, so it can be written back out. A static, lazily
 * built XmlMember table describes the same six members through getters, setters and factories.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Xml;
using System.Xml.Serialization;
using SharpOnvifCommon.Xml;

namespace SharpOnvifCommon.Onvif
{
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class MulticastAudioDecoderConfigurationOptions : XmlContract
    {
        private AudioDecoder2Options encodingOptionsField;

        private IntRange priorityRangeField;

        private string[] audioOutputTokensField;

        /// <summary>
        /// Holds every child element that ReadXmlElement did not match by both local name and
        /// schema namespace, in document order.
        /// </summary>
        private XmlElement[] anyField;

        private string[] secureStreamingProtocolAlgorithmsField;

        /// <summary>
        /// Holds every attribute other than an unqualified SecureStreamingProtocolAlgorithms.
        /// </summary>
        private XmlAttribute[] anyAttrField;

        /// <summary>
        /// Shared by all instances and filled once by GetXmlMembers; it stays null until the first
        /// call.
        /// </summary>
        private static XmlMember[] s_xmlMembers;


        [XmlElement(Order = 0)]
        public AudioDecoder2Options EncodingOptions
        {
            get
            {
                return encodingOptionsField;
            }
            set
            {
                encodingOptionsField = value;
            }
        }


        [XmlElement(Order = 1)]
        public IntRange PriorityRange
        {
            get
            {
                return priorityRangeField;
            }
            set
            {
                priorityRangeField = value;
            }
        }


        [XmlElement(Order = 2)]
        public string[] AudioOutputTokens
        {
            get
            {
                return audioOutputTokensField;
            }
            set
            {
                audioOutputTokensField = value;
            }
        }


        [XmlAnyElement(Order = 3)]
        public XmlElement[] Any
        {
            get
            {
                return anyField;
            }
            set
            {
                anyField = value;
            }
        }


        [XmlAttribute]
        public string[] SecureStreamingProtocolAlgorithms
        {
            get
            {
                return secureStreamingProtocolAlgorithmsField;
            }
            set
            {
                secureStreamingProtocolAlgorithmsField = value;
            }
        }


        [XmlAnyAttribute]
        public XmlAttribute[] AnyAttr
        {
            get
            {
                return anyAttrField;
            }
            set
            {
                anyAttrField = value;
            }
        }

        /// <summary>
        /// The XML type name and namespace the base class uses for this contract; both must match
        /// the schema type.
        /// </summary>
        protected override string XmlTypeName => "MulticastAudioDecoderConfigurationOptions";
        protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

        /// <summary>
        /// The known attribute is written before the pass-through ones, so it comes first on the
        /// element.
        /// </summary>
        protected override void WriteXmlAttributes(IXmlWriter writer)
        {
            writer.WriteAttributeString(null, "SecureStreamingProtocolAlgorithms", writer.JoinList(secureStreamingProtocolAlgorithmsField));
            writer.WriteAnyAttributes(anyAttrField);
        }

        /// <summary>
        /// Writes elements in the same order as the Order values 0 to 3 on the properties, ending
        /// with the pass-through elements.
        /// </summary>
        protected override void WriteXmlContent(IXmlWriter writer)
        {
            writer.WriteElement("http://www.onvif.org/ver10/schema", "EncodingOptions", encodingOptionsField, "http://www.onvif.org/ver10/schema", "AudioDecoder2Options");
            writer.WriteElement("http://www.onvif.org/ver10/schema", "PriorityRange", priorityRangeField, "http://www.onvif.org/ver10/schema", "IntRange");
            // The whole token array goes into a single AudioOutputTokens element as one joined
            // string, not one element per token.
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "AudioOutputTokens", writer.JoinList(audioOutputTokensField));
            writer.WriteAny(anyField);
        }

        /// <summary>
        /// Always returns true, because every attribute is consumed: the known one goes into its
        /// field and any other goes into AnyAttr.
        /// </summary>
        protected override bool ReadXmlAttribute(IXmlReader reader)
        {
            // Only an attribute with no namespace counts as the known one; a namespaced attribute
            // with this local name falls through to AnyAttr.
            if (reader.LocalName == "SecureStreamingProtocolAlgorithms" && string.IsNullOrEmpty(reader.NamespaceUri))
            {
                // SplitList reverses the JoinList used on write, so the array round-trips through
                // one attribute string.
                secureStreamingProtocolAlgorithmsField = reader.SplitList(reader.AttributeValue);
                return true;
            }
            reader.Append(ref anyAttrField, reader.ReadAnyAttribute());
            return true;
        }

        /// <summary>
        /// Always returns true. An element that matches a known name but not the schema namespace
        /// breaks out of the switch and is stored as unknown.
        /// </summary>
        protected override bool ReadXmlElement(IXmlReader reader)
        {
            switch (reader.LocalName)
            {
                case "EncodingOptions":
                    // For example, an EncodingOptions element in another namespace reaches the
                    // fallback below and ends up in Any, so encodingOptionsField keeps its earlier
                    // value.
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
                    {
                        encodingOptionsField = reader.ReadElementObject<AudioDecoder2Options>(() => new AudioDecoder2Options());
                        return true;
                    }
                    break;
                case "PriorityRange":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
                    {
                        priorityRangeField = reader.ReadElementObject<IntRange>(() => new IntRange());
                        return true;
                    }
                    break;
                case "AudioOutputTokens":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
                    {
                        // Reads the element's text and splits it into tokens, mirroring the single
                        // joined element written by WriteXmlContent.
                        audioOutputTokensField = reader.SplitList(reader.ReadElementText());
                        return true;
                    }
                    break;
            }
            // Keeps unknown content by appending it to anyField, so unrecognised extensions
            // survive a read and write cycle.
            reader.Append(ref anyField, reader.ReadAnyElement());
            return true;
        }

        /// <summary>
        /// Runs once after all Append calls, handing both catch-all arrays to reader.Trim before
        /// the object is used.
        /// </summary>
        protected override void EndXmlRead(IXmlReader reader)
        {
            reader.Trim(ref anyField);
            reader.Trim(ref anyAttrField);
        }

        /// <summary>
        /// The null check skips the library call once the cache is set.
        /// LazyInitializer.EnsureInitialized then publishes only one array, even if several threads
        /// race and build more than once.
        /// </summary>
        public static IReadOnlyList<XmlMember> GetXmlMembers() => s_xmlMembers ?? LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);

        public override IReadOnlyList<XmlMember> XmlMembers => GetXmlMembers();

        public override XmlContract CreateXmlInstance() => new MulticastAudioDecoderConfigurationOptions();

        /// <summary>
        /// Entries follow the declared properties. The integer after each namespace matches the
        /// property's Order value, and the two attribute entries carry 0. Only the Any and AnyAttr
        /// entries supply empty-array and sized-array factories.
        /// </summary>
        private static XmlMember[] BuildXmlMembers()
        {
            return new XmlMember[]
            {
                new XmlMember("EncodingOptions", XmlMemberKind.Element, typeof(AudioDecoder2Options), typeof(AudioDecoder2Options), XmlValueKind.Contract, false, "EncodingOptions", "http://www.onvif.org/ver10/schema", 0, false, o => ((MulticastAudioDecoderConfigurationOptions)o).EncodingOptions, (o, v) => ((MulticastAudioDecoderConfigurationOptions)o).EncodingOptions = (AudioDecoder2Options)v, null, null, () => new AudioDecoder2Options(), () => new AudioDecoder2Options(), null, null, null, null),
                new XmlMember("PriorityRange", XmlMemberKind.Element, typeof(IntRange), typeof(IntRange), XmlValueKind.Contract, false, "PriorityRange", "http://www.onvif.org/ver10/schema", 1, false, o => ((MulticastAudioDecoderConfigurationOptions)o).PriorityRange, (o, v) => ((MulticastAudioDecoderConfigurationOptions)o).PriorityRange = (IntRange)v, null, null, () => new IntRange(), () => new IntRange(), null, null, null, null),
                new XmlMember("AudioOutputTokens", XmlMemberKind.Element, typeof(string[]), typeof(string[]), XmlValueKind.Primitive, false, "AudioOutputTokens", "http://www.onvif.org/ver10/schema", 2, true, o => ((MulticastAudioDecoderConfigurationOptions)o).AudioOutputTokens, (o, v) => ((MulticastAudioDecoderConfigurationOptions)o).AudioOutputTokens = (string[])v, null, null, null, null, null, null, null, null),
                new XmlMember("Any", XmlMemberKind.AnyElement, typeof(XmlElement[]), typeof(XmlElement), XmlValueKind.XmlElement, true, "", null, 3, false, o => ((MulticastAudioDecoderConfigurationOptions)o).Any, (o, v) => ((MulticastAudioDecoderConfigurationOptions)o).Any = (XmlElement[])v, null, null, () => new XmlElement[0], null, n => new XmlElement[n], null, null, null),
                new XmlMember("SecureStreamingProtocolAlgorithms", XmlMemberKind.Attribute, typeof(string[]), typeof(string[]), XmlValueKind.Primitive, false, "SecureStreamingProtocolAlgorithms", null, 0, true, o => ((MulticastAudioDecoderConfigurationOptions)o).SecureStreamingProtocolAlgorithms, (o, v) => ((MulticastAudioDecoderConfigurationOptions)o).SecureStreamingProtocolAlgorithms = (string[])v, null, null, null, null, null, null, null, null),
                new XmlMember("AnyAttr", XmlMemberKind.AnyAttribute, typeof(XmlAttribute[]), typeof(XmlAttribute), XmlValueKind.XmlAttribute, true, "", null, 0, true, o => ((MulticastAudioDecoderConfigurationOptions)o).AnyAttr, (o, v) => ((MulticastAudioDecoderConfigurationOptions)o).AnyAttr = (XmlAttribute[])v, null, null, () => new XmlAttribute[0], null, n => new XmlAttribute[n], null, null, null),
            };
        }
    }
}
