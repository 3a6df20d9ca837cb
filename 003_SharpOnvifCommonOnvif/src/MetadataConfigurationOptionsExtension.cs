/*
 * Holds the extension block of the ONVIF metadata configuration options: a repeated
 * CompressionType text element and a nested MetadataConfigurationOptionsExtension2. ReadXmlElement
 * appends the text of each CompressionType element to an array and reads Extension as an object.
 * EndXmlRead passes that array to reader.Trim. WriteXmlContent writes one CompressionType element
 * per array entry and then Extension, and a lazily built XmlMember table describes the same two
 * members.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Xml;
using System.Xml.Serialization;
using SharpOnvifCommon.Xml;

#pragma warning disable 1591

namespace SharpOnvifCommon.Onvif
{
    [XmlType(Namespace="http://www.onvif.org/ver10/schema")]
    public class MetadataConfigurationOptionsExtension : XmlContract
    {
        /// <summary>
        /// Null until the first CompressionType element is read or the property is set.
        /// </summary>
        private string[] compressionTypeField;
        private MetadataConfigurationOptionsExtension2 extensionField;

        [XmlElement("CompressionType", Order=0)]
        public string[] CompressionType {
            get {
                return this.compressionTypeField;
            }
            set {
                this.compressionTypeField = value;
            }
        }

        [XmlElement(Order=1)]
        public MetadataConfigurationOptionsExtension2 Extension {
            get {
                return this.extensionField;
            }
            set {
                this.extensionField = value;
            }
        }
    
        protected override string XmlTypeName { get { return @"MetadataConfigurationOptionsExtension"; } }

        protected override string XmlTypeNamespace { get { return @"http://www.onvif.org/ver10/schema"; } }
        
        protected override void WriteXmlContent(IXmlWriter writer)
        {
            // A null array writes no CompressionType elements. An array of three strings writes
            // three sibling elements in array order.
            if (this.compressionTypeField != null)
            {
                for (int i = 0; i < this.compressionTypeField.Length; i++)
                {
                    writer.WriteElementString(@"http://www.onvif.org/ver10/schema", @"CompressionType", this.compressionTypeField[i]);
                }
            }
            writer.WriteElement(@"http://www.onvif.org/ver10/schema", @"Extension", this.extensionField, @"http://www.onvif.org/ver10/schema", @"MetadataConfigurationOptionsExtension2");
        }

        /// <summary>
        /// Any other element name, or a known name outside the ONVIF schema namespace, makes this
        /// method return false. Unlike MetadataConfigurationOptions, this type has no Any array and
        /// keeps nothing from such elements.
        /// </summary>
        protected override bool ReadXmlElement(IXmlReader reader)
        {
            switch (reader.LocalName)
            {
                case @"CompressionType":
                    if (reader.NamespaceUri == @"http://www.onvif.org/ver10/schema")
                    {
                        // Each matching element adds one string, so repeated CompressionType
                        // elements accumulate instead of replacing each other.
                        reader.Append(ref this.compressionTypeField, reader.ReadElementText());
                        return true;
                    }
                    break;
                case @"Extension":
                    if (reader.NamespaceUri == @"http://www.onvif.org/ver10/schema")
                    {
                        this.extensionField = reader.ReadElementObject(() => new MetadataConfigurationOptionsExtension2());
                        return true;
                    }
                    break;
            }
            return false;
        }

        /// <summary>
        /// Only the CompressionType array grows through Append, so it is the only one passed to
        /// Trim.
        /// </summary>
        protected override void EndXmlRead(IXmlReader reader)
        {
            reader.Trim(ref this.compressionTypeField);
        }

        public static IReadOnlyList<XmlMember> GetXmlMembers()
        {
            // Builds the table once through LazyInitializer.EnsureInitialized and shares it across
            // all instances.
            return s_xmlMembers ?? System.Threading.LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);
        }

        public override IReadOnlyList<XmlMember> XmlMembers => GetXmlMembers();

        public override XmlContract CreateXmlInstance() => new MetadataConfigurationOptionsExtension();

        private static XmlMember[] s_xmlMembers;

        private static XmlMember[] BuildXmlMembers()
        {
            // CompressionType is described as repeated string items with an n => new string[n]
            // array factory, while Extension is described as a contract with its own instance
            // factories.
            return new XmlMember[]
            {
                new XmlMember(nameof(CompressionType), XmlMemberKind.Element, typeof(string[]), typeof(string), XmlValueKind.Primitive, true, "CompressionType", "http://www.onvif.org/ver10/schema", 0, true, o => ((MetadataConfigurationOptionsExtension)o).CompressionType, (o, v) => ((MetadataConfigurationOptionsExtension)o).CompressionType = (string[])v, null, null, () => new string[0], null, n => new string[n], null, null, null),
                new XmlMember(nameof(Extension), XmlMemberKind.Element, typeof(MetadataConfigurationOptionsExtension2), typeof(MetadataConfigurationOptionsExtension2), XmlValueKind.Contract, false, "Extension", "http://www.onvif.org/ver10/schema", 1, true, o => ((MetadataConfigurationOptionsExtension)o).Extension, (o, v) => ((MetadataConfigurationOptionsExtension)o).Extension = (MetadataConfigurationOptionsExtension2)v, null, null, () => new MetadataConfigurationOptionsExtension2(), () => new MetadataConfigurationOptionsExtension2(), null, null, null, null),
            };
        }
    }
}

#pragma warning restore 1591
