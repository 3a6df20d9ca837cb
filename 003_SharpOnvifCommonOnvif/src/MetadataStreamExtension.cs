/*
 * Reads and writes the ONVIF MetadataStreamExtension type by hand. It holds an optional
 * AudioAnalyticsStream child, an optional nested Extension child and any other child elements. For
 * output, the base class calls WriteXmlContent, which writes the wildcard elements first and then
 * the two named children. For input, ReadXmlElement is called once per child element and routes it
 * either to a named field or to the wildcard array, and EndXmlRead runs after the children are
 * read. A static member table, built on first use and shared by every instance, describes the same
 * three members with getters, setters and factories for code that works from metadata instead of
 * these overrides.
 */
namespace SharpOnvifCommon.Onvif
{
    using System;
    using System.Collections.Generic;
    using System.Threading;
    using System.Xml;
    using System.Xml.Serialization;
    using SharpOnvifCommon.Xml;

    [XmlType(Namespace="http://www.onvif.org/ver10/schema")]
    public class MetadataStreamExtension : XmlContract
    {
        /// <summary>
        /// Collects every child element that ReadXmlElement does not route to a named field; it
        /// starts null.
        /// </summary>
        private System.Xml.XmlElement[] anyField;
        private AudioAnalyticsStream audioAnalyticsStreamField;
        private MetadataStreamExtension2 extensionField;

        /// <summary>
        /// Shared by all instances; stays null until the first GetXmlMembers call fills it.
        /// </summary>
        private static XmlMember[] s_xmlMembers;

        [XmlAnyElement(Order=0)]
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

        [XmlElement(Order=1)]
        public AudioAnalyticsStream AudioAnalyticsStream
        {
            get
            {
                return this.audioAnalyticsStreamField;
            }
            set
            {
                this.audioAnalyticsStreamField = value;
            }
        }

        [XmlElement(Order=2)]
        public MetadataStreamExtension2 Extension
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

        protected override string XmlTypeName { get { return "MetadataStreamExtension"; } }
        protected override string XmlTypeNamespace { get { return "http://www.onvif.org/ver10/schema"; } }

        /// <summary>
        /// Output order follows the Order values 0, 1, 2 on the properties, so wildcard elements
        /// are written ahead of AudioAnalyticsStream and Extension even if they came after them in
        /// the input. Each WriteElement call passes the element name and namespace, then the schema
        /// type name and namespace.
        /// </summary>
        protected override void WriteXmlContent(IXmlWriter writer)
        {
            writer.WriteAny(this.anyField);
            writer.WriteElement("http://www.onvif.org/ver10/schema", "AudioAnalyticsStream", this.audioAnalyticsStreamField, "http://www.onvif.org/ver10/schema", "AudioAnalyticsStream");
            writer.WriteElement("http://www.onvif.org/ver10/schema", "Extension", this.extensionField, "http://www.onvif.org/ver10/schema", "MetadataStreamExtension2");
        }

        protected override bool ReadXmlElement(IXmlReader reader)
        {
            // A child is matched on local name first and namespace second. When the name matches
            // but the namespace does not, the case breaks out of the switch and the element is
            // kept as a wildcard. For example, Extension in the ONVIF schema namespace becomes a
            // MetadataStreamExtension2, while Extension in any other namespace lands in Any.
            string __localName = reader.LocalName;
            switch (__localName)
            {
                case "AudioAnalyticsStream":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
                    {
                        // The factory lets ReadElementObject build the nested contract; a second
                        // AudioAnalyticsStream element replaces the first instead of adding to it.
                        this.audioAnalyticsStreamField = reader.ReadElementObject<AudioAnalyticsStream>(() => new AudioAnalyticsStream());
                        return true;
                    }
                    break;
                case "Extension":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
                    {
                        // Same pattern for the nested extension; the last matching Extension
                        // element read wins.
                        this.extensionField = reader.ReadElementObject<MetadataStreamExtension2>(() => new MetadataStreamExtension2());
                        return true;
                    }
                    break;
            }

            // Reached by every child not consumed above, so ReadXmlElement returns true for every
            // child element.
            reader.Append(ref this.anyField, reader.ReadAnyElement());
            return true;
        }

        protected override void EndXmlRead(IXmlReader reader)
        {
            // Only the element array is trimmed here, passed by reference so Trim can replace it.
            reader.Trim(ref this.anyField);
        }

        public static IReadOnlyList<XmlMember> GetXmlMembers()
        {
            // EnsureInitialized keeps the first array stored; if threads race, BuildXmlMembers may
            // run more than once, but every caller gets the same stored array.
            return LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);
        }

        public override IReadOnlyList<XmlMember> XmlMembers
        {
            // Instance access to the static table, so no instance holds its own copy.
            get { return GetXmlMembers(); }
        }

        public override XmlContract CreateXmlInstance()
        {
            // Returns a new instance with every field null, not a copy of this one.
            return new MetadataStreamExtension();
        }

        private static XmlMember[] BuildXmlMembers()
        {
            // Lists one entry per property in Any, AudioAnalyticsStream, Extension order, and the
            // number after the namespace argument equals each property's Order value. Each getter
            // and setter casts its object to MetadataStreamExtension, so an entry applies only to
            // instances of this type. The two named entries supply factories that build empty
            // child objects, and the Any entry supplies an empty-array factory and a sized-array
            // factory.
            return new XmlMember[] {
                new XmlMember("Any", XmlMemberKind.AnyElement, typeof(System.Xml.XmlElement[]), typeof(System.Xml.XmlElement), XmlValueKind.XmlElement, true, "", null, 0, false, o => ((MetadataStreamExtension)o).Any, (o, v) => ((MetadataStreamExtension)o).Any = (System.Xml.XmlElement[])v, null, null, () => new System.Xml.XmlElement[0], null, n => new System.Xml.XmlElement[n], null, null, null),
                new XmlMember("AudioAnalyticsStream", XmlMemberKind.Element, typeof(AudioAnalyticsStream), typeof(AudioAnalyticsStream), XmlValueKind.Contract, false, "AudioAnalyticsStream", "http://www.onvif.org/ver10/schema", 1, true, o => ((MetadataStreamExtension)o).AudioAnalyticsStream, (o, v) => ((MetadataStreamExtension)o).AudioAnalyticsStream = (AudioAnalyticsStream)v, null, null, () => new AudioAnalyticsStream(), () => new AudioAnalyticsStream(), null, null, null, null),
                new XmlMember("Extension", XmlMemberKind.Element, typeof(MetadataStreamExtension2), typeof(MetadataStreamExtension2), XmlValueKind.Contract, false, "Extension", "http://www.onvif.org/ver10/schema", 2, true, o => ((MetadataStreamExtension)o).Extension, (o, v) => ((MetadataStreamExtension)o).Extension = (MetadataStreamExtension2)v, null, null, () => new MetadataStreamExtension2(), () => new MetadataStreamExtension2(), null, null, null, null)
            };
        }
    }
}
