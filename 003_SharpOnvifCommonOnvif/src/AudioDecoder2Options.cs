/*
 * Holds one audio decoder's capabilities in the ONVIF schema namespace and moves them to and from
 * XML through the XmlContract hooks. The capabilities are an encoding, bitrate and sample-rate
 * lists, and an optional RTP payload type. Writing emits the captured attributes first, then the
 * elements in Order 0 to 4, with unrecognised elements last. Reading routes each child element by
 * local name and namespace into a field and diverts everything unmatched into Any. EndXmlRead then
 * passes every array built with reader.Append to reader.Trim. A static XmlMember table, built
 * once, describes the same members for generic access.
 */
using System;
using System.Collections.Generic;
using SharpOnvifCommon.Xml;

namespace SharpOnvifCommon.Onvif
{
    [System.Xml.Serialization.XmlType(Namespace="http://www.onvif.org/ver10/schema")]
    public class AudioDecoder2Options : SharpOnvifCommon.Xml.XmlContract
    {
        
        protected override string XmlTypeName { get { return "AudioDecoder2Options"; } }
        protected override string XmlTypeNamespace { get { return "http://www.onvif.org/ver10/schema"; } }
    
        private string encodingField;
        
        private int[] bitrateListField;
        
        private int[] sampleRateListField;
        
        /// <summary>
        /// Holds the payload type only; whether it is written depends on
        /// rTPPayloadTypeFieldSpecified, because an int has no null to mark that it is absent.
        /// </summary>
        private int rTPPayloadTypeField;
        
        /// <summary>
        /// Stays false until a caller sets RTPPayloadTypeSpecified or ReadXmlElement reads an
        /// RTPPayloadType element; while false, the value is left out of the output even if it is
        /// nonzero.
        /// </summary>
        private bool rTPPayloadTypeFieldSpecified;
        
        /// <summary>
        /// Collects child elements that ReadXmlElement does not claim, including ones with a known
        /// local name but a different namespace, so they can be written back after the known
        /// elements.
        /// </summary>
        private System.Xml.XmlElement[] anyField;
        
        /// <summary>
        /// Receives every attribute on the element, since this type declares no named attributes of
        /// its own.
        /// </summary>
        private System.Xml.XmlAttribute[] anyAttrField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string Encoding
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
        /// Serialized as a BitrateList wrapper with one Items child per entry; for example {64,
        /// 128} gives a wrapper holding two Items elements, "64" and "128".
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
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public int RTPPayloadType
        {
            get
            {
                return this.rTPPayloadTypeField;
            }
            set
            {
                this.rTPPayloadTypeField = value;
            }
        }
        
        /// <summary>
        /// Never written to XML itself; it only gates whether RTPPayloadType appears, so setting
        /// RTPPayloadType = 96 without setting this to true writes nothing for the payload type.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool RTPPayloadTypeSpecified
        {
            get
            {
                return this.rTPPayloadTypeFieldSpecified;
            }
            set
            {
                this.rTPPayloadTypeFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlAnyElementAttribute(Order=4)]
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

        protected override void WriteXmlAttributes(SharpOnvifCommon.Xml.IXmlWriter writer)
        {
            writer.WriteAnyAttributes(this.anyAttrField);
        }

        /// <summary>
        /// Emits elements in the same sequence as the Order values 0 to 4 declared on the
        /// properties, so read and written documents keep one element order.
        /// </summary>
        protected override void WriteXmlContent(SharpOnvifCommon.Xml.IXmlWriter writer)
        {
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "Encoding", this.encodingField);
            // A null list writes no wrapper at all, while an empty array writes an empty
            // BitrateList element, so null and empty stay distinct on output; SampleRateList below
            // follows the same rule.
            if ((this.bitrateListField != null))
            {
                writer.WriteStartElement("http://www.onvif.org/ver10/schema", "BitrateList");
                for (System.Int32 i = 0; (i < this.bitrateListField.Length); i = (i + 1))
                {
                    // Each int is turned into text by writer.ToXml before it is written as an
                    // Items element.
                    writer.WriteElementString("http://www.onvif.org/ver10/schema", "Items", writer.ToXml(this.bitrateListField[i]));
                }
                writer.WriteEndElement();
            }
            if ((this.sampleRateListField != null))
            {
                writer.WriteStartElement("http://www.onvif.org/ver10/schema", "SampleRateList");
                for (System.Int32 i = 0; (i < this.sampleRateListField.Length); i = (i + 1))
                {
                    writer.WriteElementString("http://www.onvif.org/ver10/schema", "Items", writer.ToXml(this.sampleRateListField[i]));
                }
                writer.WriteEndElement();
            }
            if (this.rTPPayloadTypeFieldSpecified)
            {
                writer.WriteElementString("http://www.onvif.org/ver10/schema", "RTPPayloadType", writer.ToXml(this.rTPPayloadTypeField));
            }
            // Elements captured in Any while reading go last, after all known elements.
            writer.WriteAny(this.anyField);
        }

        protected override bool ReadXmlAttribute(SharpOnvifCommon.Xml.IXmlReader reader)
        {
            // Every attribute is appended to anyAttrField and reported as handled.
            reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
            return true;
        }

        protected override bool ReadXmlElement(SharpOnvifCommon.Xml.IXmlReader reader)
        {
            // A match needs both the local name and the schema namespace; a name match in another
            // namespace breaks out of the switch and ends up in Any instead of a typed field.
            switch (reader.LocalName)
            {
                case "Encoding":
                    if (reader.NamespaceUri != "http://www.onvif.org/ver10/schema")
                    {
                        break;
                    }
                    this.encodingField = reader.ReadElementText();
                    return true;
                case "BitrateList":
                    if (reader.NamespaceUri != "http://www.onvif.org/ver10/schema")
                    {
                        break;
                    }
                    // The callback appends each parsed Items value to bitrateListField, so the
                    // field grows by one entry per item instead of being assigned once.
                    reader.ReadWrappedArray("http://www.onvif.org/ver10/schema", "Items", ()=>
                    {
                        reader.Append(ref this.bitrateListField, reader.ToInt32(reader.ReadElementText()));
                    });
                    return true;
                case "SampleRateList":
                    if (reader.NamespaceUri != "http://www.onvif.org/ver10/schema")
                    {
                        break;
                    }
                    reader.ReadWrappedArray("http://www.onvif.org/ver10/schema", "Items", ()=>
                    {
                        reader.Append(ref this.sampleRateListField, reader.ToInt32(reader.ReadElementText()));
                    });
                    return true;
                case "RTPPayloadType":
                    if (reader.NamespaceUri != "http://www.onvif.org/ver10/schema")
                    {
                        break;
                    }
                    this.rTPPayloadTypeField = reader.ToInt32(reader.ReadElementText());
                    // Marks the value as present so a later write emits it again, keeping a
                    // read-then-write round trip intact.
                    this.rTPPayloadTypeFieldSpecified = true;
                    return true;
            }
            // Any element not consumed above, whether its name is known or not, is kept in Any, so
            // this method always returns true.
            reader.Append(ref this.anyField, reader.ReadAnyElement());
            return true;
        }

        /// <summary>
        /// Runs after all attributes and elements have been read; each array filled through
        /// reader.Append is passed to reader.Trim, while the scalar fields need no final step.
        /// </summary>
        protected override void EndXmlRead(SharpOnvifCommon.Xml.IXmlReader reader)
        {
            reader.Trim(ref this.bitrateListField);
            reader.Trim(ref this.sampleRateListField);
            reader.Trim(ref this.anyField);
            reader.Trim(ref this.anyAttrField);
        }
        
        /// <summary>
        /// Cached member table shared by all instances; it is null until GetXmlMembers first runs.
        /// </summary>
        private static XmlMember[] s_xmlMembers;
        
        public static IReadOnlyList<XmlMember> GetXmlMembers()
        {
            // LazyInitializer.EnsureInitialized calls BuildXmlMembers only while the field is
            // null; if threads race, the builder can run more than once, but only one array is
            // stored and returned to every caller.
            return System.Threading.LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);
        }
        
        public override IReadOnlyList<XmlMember> XmlMembers { get { return GetXmlMembers(); } }
        
        public override XmlContract CreateXmlInstance() { return new AudioDecoder2Options(); }
        
        /// <summary>
        /// Lists each member with the element name, namespace and Order index used by the
        /// attributes above. The two int arrays also get factories such as n =&gt; new int[n]. Only
        /// RTPPayloadType is given a getter and setter for its Specified flag.
        /// </summary>
        private static XmlMember[] BuildXmlMembers()
        {
            return new XmlMember[] {
                new XmlMember(nameof(Encoding), XmlMemberKind.Element, typeof(string), typeof(string), XmlValueKind.Primitive, false, "Encoding", "http://www.onvif.org/ver10/schema", 0, false, o => ((AudioDecoder2Options)o).Encoding, (o,v) => ((AudioDecoder2Options)o).Encoding = (string)v)
                ,new XmlMember(nameof(BitrateList), XmlMemberKind.Element, typeof(int[]), typeof(int), XmlValueKind.Primitive, true, "BitrateList", "http://www.onvif.org/ver10/schema", 1, false, o => ((AudioDecoder2Options)o).BitrateList, (o,v) => ((AudioDecoder2Options)o).BitrateList = (int[])v, null, null, () => Array.Empty<int>(), () => (object)default(int), n => new int[n])
                ,new XmlMember(nameof(SampleRateList), XmlMemberKind.Element, typeof(int[]), typeof(int), XmlValueKind.Primitive, true, "SampleRateList", "http://www.onvif.org/ver10/schema", 2, false, o => ((AudioDecoder2Options)o).SampleRateList, (o,v) => ((AudioDecoder2Options)o).SampleRateList = (int[])v, null, null, () => Array.Empty<int>(), () => (object)default(int), n => new int[n])
                ,new XmlMember(nameof(RTPPayloadType), XmlMemberKind.Element, typeof(int), typeof(int), XmlValueKind.Primitive, false, nameof(RTPPayloadType), "http://www.onvif.org/ver10/schema", 3, true, o => (object)((AudioDecoder2Options)o).RTPPayloadType, (o,v) => ((AudioDecoder2Options)o).RTPPayloadType = (int)v,o => ((AudioDecoder2Options)o).RTPPayloadTypeSpecified, (o,v) => ((AudioDecoder2Options)o).RTPPayloadTypeSpecified = v, () => default(int), () => default(int))
                ,new XmlMember(nameof(Any), XmlMemberKind.AnyElement, typeof(System.Xml.XmlElement[]), typeof(System.Xml.XmlElement), XmlValueKind.XmlElement, true, "", null, 4, false, o => ((AudioDecoder2Options)o).Any, (o,v) => ((AudioDecoder2Options)o).Any = (System.Xml.XmlElement[])v, null, null, () => new System.Xml.XmlElement[0], null, n => new System.Xml.XmlElement[n])
                ,new XmlMember(nameof(AnyAttr), XmlMemberKind.AnyAttribute, typeof(System.Xml.XmlAttribute[]), typeof(System.Xml.XmlAttribute), XmlValueKind.XmlAttribute, true, "", null, 0, true, o => ((AudioDecoder2Options)o).AnyAttr, (o,v) => ((AudioDecoder2Options)o).AnyAttr = (System.Xml.XmlAttribute[])v, null, null, () => new System.Xml.XmlAttribute[0], null, n => new System.Xml.XmlAttribute[n])
            };
        }
    }
}
