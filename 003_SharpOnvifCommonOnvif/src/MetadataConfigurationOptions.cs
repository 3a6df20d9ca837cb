/*
 * Holds the ONVIF schema's metadata configuration options and moves them to and from XML through
 * the IXmlReader and IXmlWriter hooks of XmlContract. Reading sets known attributes and child
 * elements by local name and namespace. Every unmatched attribute or element is stored in the
 * AnyAttr or Any array, and EndXmlRead passes both arrays to reader.Trim. Writing emits the two
 * optional attributes only when their Specified flags are set, and writes child elements in the
 * order given by the properties' Order values. A lazily built, shared XmlMember table describes
 * the same members as data.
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
    public class MetadataConfigurationOptions : XmlContract
    {
        /// <summary>
        /// Null unless the element was read or the property was set; WriteElement receives it as it
        /// is.
        /// </summary>
        private PTZStatusFilterOptions pTZStatusFilterOptionsField;
        private SensorDataFilterOptions sensorDataFilterOptionsField;
        /// <summary>
        /// Collects the child elements that ReadXmlElement did not match, and writes them back
        /// between SensorDataFilterOptions and Extension.
        /// </summary>
        private System.Xml.XmlElement[] anyField;
        private MetadataConfigurationOptionsExtension extensionField;
        /// <summary>
        /// The value and its presence flag travel together: reading sets both, but writing checks
        /// only the flag.
        /// </summary>
        private bool geoLocationField;
        private bool geoLocationFieldSpecified;
        /// <summary>
        /// A parsed 0 still counts as present, because the flag and not the value decides whether
        /// the attribute is written.
        /// </summary>
        private int maxContentFilterSizeField;
        private bool maxContentFilterSizeFieldSpecified;
        /// <summary>
        /// This attribute has no presence flag, so WriteXmlAttributes passes it to JoinList on
        /// every write, including when it is null.
        /// </summary>
        private string[] secureStreamingProtocolAlgorithmsField;
        /// <summary>
        /// Gathers the attributes that ReadXmlAttribute did not match, including known names that
        /// carry a namespace.
        /// </summary>
        private System.Xml.XmlAttribute[] anyAttrField;

        [XmlElement(Order=0)]
        public PTZStatusFilterOptions PTZStatusFilterOptions {
            get {
                return this.pTZStatusFilterOptionsField;
            }
            set {
                this.pTZStatusFilterOptionsField = value;
            }
        }

        [XmlElement(Order=1)]
        public SensorDataFilterOptions SensorDataFilterOptions {
            get {
                return this.sensorDataFilterOptionsField;
            }
            set {
                this.sensorDataFilterOptionsField = value;
            }
        }

        [XmlAnyElementAttribute(Order=2)]
        public System.Xml.XmlElement[] Any {
            get {
                return this.anyField;
            }
            set {
                this.anyField = value;
            }
        }

        [XmlElement(Order=3)]
        public MetadataConfigurationOptionsExtension Extension {
            get {
                return this.extensionField;
            }
            set {
                this.extensionField = value;
            }
        }

        [XmlAttribute]
        public bool GeoLocation {
            get {
                return this.geoLocationField;
            }
            set {
                this.geoLocationField = value;
            }
        }

        [XmlIgnore]
        public bool GeoLocationSpecified {
            get {
                return this.geoLocationFieldSpecified;
            }
            set {
                this.geoLocationFieldSpecified = value;
            }
        }

        [XmlAttribute]
        public int MaxContentFilterSize {
            get {
                return this.maxContentFilterSizeField;
            }
            set {
                this.maxContentFilterSizeField = value;
            }
        }

        [XmlIgnore]
        public bool MaxContentFilterSizeSpecified {
            get {
                return this.maxContentFilterSizeFieldSpecified;
            }
            set {
                this.maxContentFilterSizeFieldSpecified = value;
            }
        }

        [XmlAttribute]
        public string[] SecureStreamingProtocolAlgorithms {
            get {
                return this.secureStreamingProtocolAlgorithmsField;
            }
            set {
                this.secureStreamingProtocolAlgorithmsField = value;
            }
        }

        [XmlAnyAttribute]
        public System.Xml.XmlAttribute[] AnyAttr {
            get {
                return this.anyAttrField;
            }
            set {
                this.anyAttrField = value;
            }
        }
    
        protected override string XmlTypeName { get { return @"MetadataConfigurationOptions"; } }

        protected override string XmlTypeNamespace { get { return @"http://www.onvif.org/ver10/schema"; } }
        
        /// <summary>
        /// Optional attributes depend on their Specified flags. For example, GeoLocation = true
        /// with GeoLocationSpecified = false writes no GeoLocation attribute. MaxContentFilterSize
        /// = 0 with its flag set writes the attribute with the value 0.
        /// </summary>
        protected override void WriteXmlAttributes(IXmlWriter writer)
        {
            if (this.geoLocationFieldSpecified)
            {
                writer.WriteAttributeString(null, @"GeoLocation", writer.ToXml(this.geoLocationField));
            }
            if (this.maxContentFilterSizeFieldSpecified)
            {
                writer.WriteAttributeString(null, @"MaxContentFilterSize", writer.ToXml(this.maxContentFilterSizeField));
            }
            // This attribute is written unconditionally, so what appears for a null array depends
            // on JoinList.
            writer.WriteAttributeString(null, @"SecureStreamingProtocolAlgorithms", writer.JoinList(this.secureStreamingProtocolAlgorithmsField));
            // Attributes kept in AnyAttr from a read are written back after the known ones.
            writer.WriteAnyAttributes(this.anyAttrField);
        }
    
        /// <summary>
        /// The element order here follows Order 0 to 3 on the properties, so reordering these lines
        /// would change the order of elements in the output.
        /// </summary>
        protected override void WriteXmlContent(IXmlWriter writer)
        {
            writer.WriteElement(@"http://www.onvif.org/ver10/schema", @"PTZStatusFilterOptions", this.pTZStatusFilterOptionsField, @"http://www.onvif.org/ver10/schema", @"PTZStatusFilterOptions");
            writer.WriteElement(@"http://www.onvif.org/ver10/schema", @"SensorDataFilterOptions", this.sensorDataFilterOptionsField, @"http://www.onvif.org/ver10/schema", @"SensorDataFilterOptions");
            // Foreign elements go between SensorDataFilterOptions and Extension, where the Any
            // property's Order=2 places them.
            writer.WriteAny(this.anyField);
            writer.WriteElement(@"http://www.onvif.org/ver10/schema", @"Extension", this.extensionField, @"http://www.onvif.org/ver10/schema", @"MetadataConfigurationOptionsExtension");
        }
    
        /// <summary>
        /// Matches attributes by local name and requires an empty namespace. A known name with a
        /// namespace, or an unknown name, breaks out of the switch and is appended to AnyAttr, so
        /// the method returns true for every attribute.
        /// </summary>
        protected override bool ReadXmlAttribute(IXmlReader reader)
        {
            switch (reader.LocalName)
            {
                case @"GeoLocation":
                    if (string.IsNullOrEmpty(reader.NamespaceUri))
                    {
                        this.geoLocationField = reader.ToBoolean(reader.AttributeValue);
                        // Setting the flag along with the value means that reading and then
                        // writing the object emits the attribute again.
                        this.geoLocationFieldSpecified = true;
                        return true;
                    }
                    break;
                case @"MaxContentFilterSize":
                    if (string.IsNullOrEmpty(reader.NamespaceUri))
                    {
                        this.maxContentFilterSizeField = reader.ToInt32(reader.AttributeValue);
                        this.maxContentFilterSizeFieldSpecified = true;
                        return true;
                    }
                    break;
                case @"SecureStreamingProtocolAlgorithms":
                    if (string.IsNullOrEmpty(reader.NamespaceUri))
                    {
                        // Stores the result of SplitList on the raw attribute text, and no
                        // presence flag is involved.
                        this.secureStreamingProtocolAlgorithmsField = reader.SplitList(reader.AttributeValue);
                        return true;
                    }
                    break;
            }
            reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
            return true;
        }

        /// <summary>
        /// Typed fields are filled only from elements in the ONVIF schema namespace. Everything
        /// else, including a matching name in another namespace, is read as raw XML into Any, so
        /// the method returns true for every element.
        /// </summary>
        protected override bool ReadXmlElement(IXmlReader reader)
        {
            switch (reader.LocalName)
            {
                case @"PTZStatusFilterOptions":
                    if (reader.NamespaceUri == @"http://www.onvif.org/ver10/schema")
                    {
                        // The factory lambda gives ReadElementObject a new PTZStatusFilterOptions
                        // to fill from this element.
                        this.pTZStatusFilterOptionsField = reader.ReadElementObject(() => new PTZStatusFilterOptions());
                        return true;
                    }
                    break;
                case @"SensorDataFilterOptions":
                    if (reader.NamespaceUri == @"http://www.onvif.org/ver10/schema")
                    {
                        this.sensorDataFilterOptionsField = reader.ReadElementObject(() => new SensorDataFilterOptions());
                        return true;
                    }
                    break;
                case @"Extension":
                    if (reader.NamespaceUri == @"http://www.onvif.org/ver10/schema")
                    {
                        this.extensionField = reader.ReadElementObject(() => new MetadataConfigurationOptionsExtension());
                        return true;
                    }
                    break;
            }
            reader.Append(ref this.anyField, reader.ReadAnyElement());
            return true;
        }

        /// <summary>
        /// Only the two catch-all arrays grow through Append during a read, so only those two are
        /// passed to Trim.
        /// </summary>
        protected override void EndXmlRead(IXmlReader reader)
        {
            reader.Trim(ref this.anyField);
            reader.Trim(ref this.anyAttrField);
        }

        /// <summary>
        /// The fast path returns the cached table. On the first call,
        /// LazyInitializer.EnsureInitialized publishes one table to all threads. Under a race,
        /// BuildXmlMembers may run more than once, but only one result is kept.
        /// </summary>
        public static IReadOnlyList<XmlMember> GetXmlMembers()
        {
            return s_xmlMembers ?? System.Threading.LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);
        }

        /// <summary>
        /// Every instance returns the same shared table instead of building its own.
        /// </summary>
        public override IReadOnlyList<XmlMember> XmlMembers => GetXmlMembers();

        /// <summary>
        /// Creates an empty instance of this exact type, with reference fields null, flags false
        /// and the integer 0.
        /// </summary>
        public override XmlContract CreateXmlInstance() => new MetadataConfigurationOptions();

        /// <summary>
        /// Null until the first call to GetXmlMembers, and assigned only through EnsureInitialized.
        /// </summary>
        private static XmlMember[] s_xmlMembers;

        /// <summary>
        /// Builds one entry per serialized property. The four element entries carry order values 0
        /// to 3, matching the Order values on the properties, and the four attribute entries carry
        /// 0. Only the GeoLocation and MaxContentFilterSize entries get Specified getter and setter
        /// lambdas, matching the two properties that have presence flags.
        /// </summary>
        private static XmlMember[] BuildXmlMembers()
        {
            return new XmlMember[]
            {
                new XmlMember(nameof(PTZStatusFilterOptions), XmlMemberKind.Element, typeof(PTZStatusFilterOptions), typeof(PTZStatusFilterOptions), XmlValueKind.Contract, false, "PTZStatusFilterOptions", "http://www.onvif.org/ver10/schema", 0, false, o => ((MetadataConfigurationOptions)o).PTZStatusFilterOptions, (o, v) => ((MetadataConfigurationOptions)o).PTZStatusFilterOptions = (PTZStatusFilterOptions)v, null, null, () => new PTZStatusFilterOptions(), () => new PTZStatusFilterOptions(), null, null, null, null),
                new XmlMember(nameof(SensorDataFilterOptions), XmlMemberKind.Element, typeof(SensorDataFilterOptions), typeof(SensorDataFilterOptions), XmlValueKind.Contract, false, "SensorDataFilterOptions", "http://www.onvif.org/ver10/schema", 1, true, o => ((MetadataConfigurationOptions)o).SensorDataFilterOptions, (o, v) => ((MetadataConfigurationOptions)o).SensorDataFilterOptions = (SensorDataFilterOptions)v, null, null, () => new SensorDataFilterOptions(), () => new SensorDataFilterOptions(), null, null, null, null),
                new XmlMember(nameof(Any), XmlMemberKind.AnyElement, typeof(System.Xml.XmlElement[]), typeof(System.Xml.XmlElement), XmlValueKind.XmlElement, true, "", null, 2, false, o => ((MetadataConfigurationOptions)o).Any, (o, v) => ((MetadataConfigurationOptions)o).Any = (System.Xml.XmlElement[])v, null, null, () => new System.Xml.XmlElement[0], null, n => new System.Xml.XmlElement[n], null, null, null),
                new XmlMember(nameof(Extension), XmlMemberKind.Element, typeof(MetadataConfigurationOptionsExtension), typeof(MetadataConfigurationOptionsExtension), XmlValueKind.Contract, false, "Extension", "http://www.onvif.org/ver10/schema", 3, true, o => ((MetadataConfigurationOptions)o).Extension, (o, v) => ((MetadataConfigurationOptions)o).Extension = (MetadataConfigurationOptionsExtension)v, null, null, () => new MetadataConfigurationOptionsExtension(), () => new MetadataConfigurationOptionsExtension(), null, null, null, null),
                new XmlMember(nameof(GeoLocation), XmlMemberKind.Attribute, typeof(bool), typeof(bool), XmlValueKind.Primitive, false, "GeoLocation", null, 0, true, o => ((MetadataConfigurationOptions)o).GeoLocation, (o, v) => ((MetadataConfigurationOptions)o).GeoLocation = (bool)v, o => ((MetadataConfigurationOptions)o).GeoLocationSpecified, (o, v) => ((MetadataConfigurationOptions)o).GeoLocationSpecified = v, () => false, () => false, null, null, null, null),
                new XmlMember(nameof(MaxContentFilterSize), XmlMemberKind.Attribute, typeof(int), typeof(int), XmlValueKind.Primitive, false, "MaxContentFilterSize", null, 0, true, o => ((MetadataConfigurationOptions)o).MaxContentFilterSize, (o, v) => ((MetadataConfigurationOptions)o).MaxContentFilterSize = (int)v, o => ((MetadataConfigurationOptions)o).MaxContentFilterSizeSpecified, (o, v) => ((MetadataConfigurationOptions)o).MaxContentFilterSizeSpecified = v, () => 0, () => 0, null, null, null, null),
                new XmlMember(nameof(SecureStreamingProtocolAlgorithms), XmlMemberKind.Attribute, typeof(string[]), typeof(string[]), XmlValueKind.Primitive, false, "SecureStreamingProtocolAlgorithms", null, 0, true, o => ((MetadataConfigurationOptions)o).SecureStreamingProtocolAlgorithms, (o, v) => ((MetadataConfigurationOptions)o).SecureStreamingProtocolAlgorithms = (string[])v, null, null, null, null, null, null, null, null),
                new XmlMember(nameof(AnyAttr), XmlMemberKind.AnyAttribute, typeof(System.Xml.XmlAttribute[]), typeof(System.Xml.XmlAttribute), XmlValueKind.XmlAttribute, true, "", null, 0, true, o => ((MetadataConfigurationOptions)o).AnyAttr, (o, v) => ((MetadataConfigurationOptions)o).AnyAttr = (System.Xml.XmlAttribute[])v, null, null, () => new System.Xml.XmlAttribute[0], null, n => new System.Xml.XmlAttribute[n], null, null, null),
            };
        }
    }
}

#pragma warning restore 1591
