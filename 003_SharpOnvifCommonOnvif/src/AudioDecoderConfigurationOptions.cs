/*
 * Holds the decoding options a device reports: AACDecOptions, G711DecOptions, G726DecOptions and
 * an Extension, each a nested contract read and written as a child element. Writing puts AnyAttr
 * on the start tag, then the four children in Order 0 to 3. Reading fills a field for each
 * recognised child in the schema namespace and captures every attribute into AnyAttr. There is no
 * Any array here, unlike AudioDecoder2Options, so unrecognised child elements are not stored but
 * reported back as unhandled.
 */
using System;
using System.Collections.Generic;
using SharpOnvifCommon.Xml;

namespace SharpOnvifCommon.Onvif
{
    [System.Xml.Serialization.XmlType(Namespace="http://www.onvif.org/ver10/schema")]
    public class AudioDecoderConfigurationOptions : SharpOnvifCommon.Xml.XmlContract
    {
        
        protected override string XmlTypeName { get { return "AudioDecoderConfigurationOptions"; } }
        protected override string XmlTypeNamespace { get { return "http://www.onvif.org/ver10/schema"; } }
    
        /// <summary>
        /// Null until an AACDecOptions element is read or the property is set; the same holds for
        /// the three fields below.
        /// </summary>
        private AACDecOptions aACDecOptionsField;
        
        private G711DecOptions g711DecOptionsField;
        
        private G726DecOptions g726DecOptionsField;

        private AudioDecoderConfigurationOptionsExtension extensionField;
        
        /// <summary>
        /// Receives every attribute on the element, since the type declares none by name.
        /// </summary>
        private System.Xml.XmlAttribute[] anyAttrField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public AACDecOptions AACDecOptions
        {
            get
            {
                return this.aACDecOptionsField;
            }
            set
            {
                this.aACDecOptionsField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public G711DecOptions G711DecOptions
        {
            get
            {
                return this.g711DecOptionsField;
            }
            set
            {
                this.g711DecOptionsField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public G726DecOptions G726DecOptions
        {
            get
            {
                return this.g726DecOptionsField;
            }
            set
            {
                this.g726DecOptionsField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public AudioDecoderConfigurationOptionsExtension Extension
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

        protected override void WriteXmlContent(SharpOnvifCommon.Xml.IXmlWriter writer)
        {
            // Each child is written with its element name and its XML type name; the three option
            // elements share one name for both, while Extension is typed
            // AudioDecoderConfigurationOptionsExtension.
            writer.WriteElement("http://www.onvif.org/ver10/schema", "AACDecOptions", this.aACDecOptionsField, "http://www.onvif.org/ver10/schema", "AACDecOptions");
            writer.WriteElement("http://www.onvif.org/ver10/schema", "G711DecOptions", this.g711DecOptionsField, "http://www.onvif.org/ver10/schema", "G711DecOptions");
            writer.WriteElement("http://www.onvif.org/ver10/schema", "G726DecOptions", this.g726DecOptionsField, "http://www.onvif.org/ver10/schema", "G726DecOptions");
            // No WriteAny call follows, because this type has no field that holds extra elements.
            writer.WriteElement("http://www.onvif.org/ver10/schema", "Extension", this.extensionField, "http://www.onvif.org/ver10/schema", "AudioDecoderConfigurationOptionsExtension");
        }

        protected override bool ReadXmlAttribute(SharpOnvifCommon.Xml.IXmlReader reader)
        {
            // All attributes land in anyAttrField and are reported as handled.
            reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
            return true;
        }

        protected override bool ReadXmlElement(SharpOnvifCommon.Xml.IXmlReader reader)
        {
            // A known local name in a foreign namespace breaks out to the final return false,
            // exactly like an unknown name.
            switch (reader.LocalName)
            {
                case "AACDecOptions":
                    if (reader.NamespaceUri != "http://www.onvif.org/ver10/schema")
                    {
                        break;
                    }
                    // ReadElementObject receives a factory for a new AACDecOptions, and the result
                    // replaces any earlier value, so a repeated element keeps only the last one;
                    // the three cases below behave the same way.
                    this.aACDecOptionsField = reader.ReadElementObject(()=>new AACDecOptions());
                    return true;
                case "G711DecOptions":
                    if (reader.NamespaceUri != "http://www.onvif.org/ver10/schema")
                    {
                        break;
                    }
                    this.g711DecOptionsField = reader.ReadElementObject(()=>new G711DecOptions());
                    return true;
                case "G726DecOptions":
                    if (reader.NamespaceUri != "http://www.onvif.org/ver10/schema")
                    {
                        break;
                    }
                    this.g726DecOptionsField = reader.ReadElementObject(()=>new G726DecOptions());
                    return true;
                case "Extension":
                    if (reader.NamespaceUri != "http://www.onvif.org/ver10/schema")
                    {
                        break;
                    }
                    this.extensionField = reader.ReadElementObject(()=>new AudioDecoderConfigurationOptionsExtension());
                    return true;
            }
            // Returning false marks the element as not consumed; AudioDecoderConfiguration shows
            // the same convention, where a false from the base sends the element to Any.
            return false;
        }

        protected override void EndXmlRead(SharpOnvifCommon.Xml.IXmlReader reader)
        {
            // Only the attribute array is passed to reader.Trim; the four contract fields are
            // single objects.
            reader.Trim(ref this.anyAttrField);
        }
        
        /// <summary>
        /// Cached member table shared by all instances; it is null until GetXmlMembers first runs.
        /// </summary>
        private static XmlMember[] s_xmlMembers;
        
        public static IReadOnlyList<XmlMember> GetXmlMembers()
        {
            // The table is built by BuildXmlMembers only while the field is null, and the one
            // stored array is returned on every later call.
            return System.Threading.LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);
        }
        
        public override IReadOnlyList<XmlMember> XmlMembers { get { return GetXmlMembers(); } }
        
        public override XmlContract CreateXmlInstance() { return new AudioDecoderConfigurationOptions(); }
        
        /// <summary>
        /// The four contract members carry Order 0 to 3 and two factories each that create an empty
        /// instance of their type; AnyAttr is the only array member and the only one given an array
        /// factory.
        /// </summary>
        private static XmlMember[] BuildXmlMembers()
        {
            return new XmlMember[] {
                new XmlMember(nameof(AACDecOptions), XmlMemberKind.Element, typeof(AACDecOptions), typeof(AACDecOptions), XmlValueKind.Contract, false, "AACDecOptions", "http://www.onvif.org/ver10/schema", 0, true, o => ((AudioDecoderConfigurationOptions)o).AACDecOptions, (o,v) => ((AudioDecoderConfigurationOptions)o).AACDecOptions = (AACDecOptions)v, null, null, () => new AACDecOptions(), () => new AACDecOptions())
                ,new XmlMember(nameof(G711DecOptions), XmlMemberKind.Element, typeof(G711DecOptions), typeof(G711DecOptions), XmlValueKind.Contract, false, "G711DecOptions", "http://www.onvif.org/ver10/schema", 1, true, o => ((AudioDecoderConfigurationOptions)o).G711DecOptions, (o,v) => ((AudioDecoderConfigurationOptions)o).G711DecOptions = (G711DecOptions)v, null, null, () => new G711DecOptions(), () => new G711DecOptions())
                ,new XmlMember(nameof(G726DecOptions), XmlMemberKind.Element, typeof(G726DecOptions), typeof(G726DecOptions), XmlValueKind.Contract, false, "G726DecOptions", "http://www.onvif.org/ver10/schema", 2, true, o => ((AudioDecoderConfigurationOptions)o).G726DecOptions, (o,v) => ((AudioDecoderConfigurationOptions)o).G726DecOptions = (G726DecOptions)v, null, null, () => new G726DecOptions(), () => new G726DecOptions())
                ,new XmlMember(nameof(Extension), XmlMemberKind.Element, typeof(AudioDecoderConfigurationOptionsExtension), typeof(AudioDecoderConfigurationOptionsExtension), XmlValueKind.Contract, false, "Extension", "http://www.onvif.org/ver10/schema", 3, true, o => ((AudioDecoderConfigurationOptions)o).Extension, (o,v) => ((AudioDecoderConfigurationOptions)o).Extension = (AudioDecoderConfigurationOptionsExtension)v, null, null, () => new AudioDecoderConfigurationOptionsExtension(), () => new AudioDecoderConfigurationOptionsExtension())
                ,new XmlMember(nameof(AnyAttr), XmlMemberKind.AnyAttribute, typeof(System.Xml.XmlAttribute[]), typeof(System.Xml.XmlAttribute), XmlValueKind.XmlAttribute, true, "", null, 0, true, o => ((AudioDecoderConfigurationOptions)o).AnyAttr, (o,v) => ((AudioDecoderConfigurationOptions)o).AnyAttr = (System.Xml.XmlAttribute[])v, null, null, () => new System.Xml.XmlAttribute[0], null, n => new System.Xml.XmlAttribute[n])
            };
        }
    }
}
