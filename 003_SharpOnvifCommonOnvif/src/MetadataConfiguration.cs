/*
 * Maps the ONVIF schema type MetadataConfiguration, and a separate open-ended extension type, to
 * and from XML through the project's IXmlWriter and IXmlReader. Writing runs WriteXmlAttributes
 * and then WriteXmlContent. Each calls the ConfigurationEntity base first, so inherited attributes
 * and elements come before this type's own. Reading hands each attribute or child element to
 * ReadXmlAttribute or ReadXmlElement; these claim known names, then offer the node to the base,
 * and otherwise keep it in the Any or AnyAttr arrays, which EndXmlRead finishes once reading ends.
 * A lazily built static XmlMember table describes the same members for code that works from
 * metadata instead of these overrides.
 */
using System;
using System.Security;
using System.Collections.Generic;
using System.Net.Security;
using System.Threading;
using System.Xml;
using System.Xml.Serialization;
using System.Linq;
using System.Security.Cryptography;
using SharpOnvifCommon.Xml;

namespace SharpOnvifCommon.Onvif
{
    /// <summary>
    /// The XmlType namespace, the XmlTypeNamespace override and every namespace literal passed to
    /// the writer and reader name the same ONVIF schema. ReadXmlElement compares namespaces by
    /// exact string equality, so changing one literal without the others stops written elements
    /// from being recognised when they are read back.
    /// </summary>
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class MetadataConfiguration : ConfigurationEntity
    {
        private PTZFilter pTZStatusField;
        private EventSubscription eventsField;
        private bool analyticsField;
        /// <summary>
        /// Decides whether the Analytics element is written at all. ReadXmlElement sets it whenever
        /// the element arrives, so a value read as false is still written back.
        /// </summary>
        private bool analyticsFieldSpecified;
        private MulticastConfiguration multicastField;
        /// <summary>
        /// Holds the xs:duration text exactly as read or assigned, for example "PT60S". Nothing in
        /// this class parses or checks it.
        /// </summary>
        private string sessionTimeoutField;
        /// <summary>
        /// Collects child elements that neither this class nor ConfigurationEntity claims, so
        /// unrecognised content survives a read-then-write cycle.
        /// </summary>
        private System.Xml.XmlElement[] anyField;
        private AnalyticsEngineConfiguration analyticsEngineConfigurationField;
        private SensorDataFilter sensorDataField;
        private MetadataConfigurationExtension extensionField;
        private string compressionTypeField;
        private bool geoLocationField;
        /// <summary>
        /// Like analyticsFieldSpecified, this flag and shapePolygonFieldSpecified decide whether
        /// their attribute is written, and ReadXmlAttribute sets them when the attribute is read.
        /// </summary>
        private bool geoLocationFieldSpecified;
        private bool shapePolygonField;
        private bool shapePolygonFieldSpecified;
        private string secureStreamingProtocolAlgorithmField;
        /// <summary>
        /// Receives every attribute that matches no own name and that the base declines, including
        /// an own name that carries a namespace prefix.
        /// </summary>
        private System.Xml.XmlAttribute[] anyAttrField;
        /// <summary>
        /// Per-type cache of the member table, shared by all instances. It stays null until
        /// GetXmlMembers first runs.
        /// </summary>
        private static XmlMember[] s_xmlMembers;

        [XmlElement(Order = 0)]
        public PTZFilter PTZStatus
        {
            get
            {
                return this.pTZStatusField;
            }
            set
            {
                this.pTZStatusField = value;
            }
        }

        [XmlElement(Order = 1)]
        public EventSubscription Events
        {
            get
            {
                return this.eventsField;
            }
            set
            {
                this.eventsField = value;
            }
        }

        /// <summary>
        /// Assigning Analytics alone does not put it in the output; AnalyticsSpecified must also be
        /// true.
        /// </summary>
        [XmlElement(Order = 2)]
        public bool Analytics
        {
            get
            {
                return this.analyticsField;
            }
            set
            {
                this.analyticsField = value;
            }
        }

        [XmlIgnore]
        public bool AnalyticsSpecified
        {
            get
            {
                return this.analyticsFieldSpecified;
            }
            set
            {
                this.analyticsFieldSpecified = value;
            }
        }

        [XmlElement(Order = 3)]
        public MulticastConfiguration Multicast
        {
            get
            {
                return this.multicastField;
            }
            set
            {
                this.multicastField = value;
            }
        }

        /// <summary>
        /// WriteXmlContent passes this string to the writer unchanged and does not format it as a
        /// duration.
        /// </summary>
        [XmlElement(Order = 4, DataType = "duration")]
        public string SessionTimeout
        {
            get
            {
                return this.sessionTimeoutField;
            }
            set
            {
                this.sessionTimeoutField = value;
            }
        }

        /// <summary>
        /// Any sits at Order 5, between SessionTimeout and AnalyticsEngineConfiguration, and
        /// WriteXmlContent writes it at that same position.
        /// </summary>
        [XmlAnyElement(Order = 5)]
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

        [XmlElement(Order = 6)]
        public AnalyticsEngineConfiguration AnalyticsEngineConfiguration
        {
            get
            {
                return this.analyticsEngineConfigurationField;
            }
            set
            {
                this.analyticsEngineConfigurationField = value;
            }
        }

        [XmlElement(Order = 7)]
        public SensorDataFilter SensorData
        {
            get
            {
                return this.sensorDataField;
            }
            set
            {
                this.sensorDataField = value;
            }
        }

        [XmlElement(Order = 8)]
        public MetadataConfigurationExtension Extension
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

        /// <summary>
        /// CompressionType has no Specified flag; WriteXmlAttributes hands it to the writer on
        /// every call.
        /// </summary>
        [XmlAttribute]
        public string CompressionType
        {
            get
            {
                return this.compressionTypeField;
            }
            set
            {
                this.compressionTypeField = value;
            }
        }

        /// <summary>
        /// Written only while GeoLocationSpecified is true.
        /// </summary>
        [XmlAttribute]
        public bool GeoLocation
        {
            get
            {
                return this.geoLocationField;
            }
            set
            {
                this.geoLocationField = value;
            }
        }

        [XmlIgnore]
        public bool GeoLocationSpecified
        {
            get
            {
                return this.geoLocationFieldSpecified;
            }
            set
            {
                this.geoLocationFieldSpecified = value;
            }
        }

        /// <summary>
        /// Written only while ShapePolygonSpecified is true.
        /// </summary>
        [XmlAttribute]
        public bool ShapePolygon
        {
            get
            {
                return this.shapePolygonField;
            }
            set
            {
                this.shapePolygonField = value;
            }
        }

        [XmlIgnore]
        public bool ShapePolygonSpecified
        {
            get
            {
                return this.shapePolygonFieldSpecified;
            }
            set
            {
                this.shapePolygonFieldSpecified = value;
            }
        }

        [XmlAttribute]
        public string SecureStreamingProtocolAlgorithm
        {
            get
            {
                return this.secureStreamingProtocolAlgorithmField;
            }
            set
            {
                this.secureStreamingProtocolAlgorithmField = value;
            }
        }

        /// <summary>
        /// Extra attributes are written after all named ones.
        /// </summary>
        [XmlAnyAttribute]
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

        /// <summary>
        /// XmlTypeName and XmlTypeNamespace return this schema type's name and namespace as
        /// constants.
        /// </summary>
        protected override string XmlTypeName
        {
            get { return "MetadataConfiguration"; }
        }
        protected override string XmlTypeNamespace
        {
            get { return "http://www.onvif.org/ver10/schema"; }
        }
        /// <summary>
        /// Writes the base attributes first, then the four own attributes in fixed order, then
        /// whatever AnyAttr holds. The two bool attributes are skipped unless their Specified flag
        /// is set. The two string attributes are passed every time, and how a null value is handled
        /// is left to IXmlWriter.
        /// </summary>
        protected override void WriteXmlAttributes(IXmlWriter writer)
        {
            base.WriteXmlAttributes(writer);
            writer.WriteAttributeString(null, "CompressionType", compressionTypeField);
            // Example: with GeoLocation = true and GeoLocationSpecified = false, nothing is
            // written; with the flag set, GeoLocation is written with the text from
            // writer.ToXml(true).
            if (geoLocationFieldSpecified)
            {
                writer.WriteAttributeString(null, "GeoLocation", writer.ToXml(geoLocationField));
            }
            if (shapePolygonFieldSpecified)
            {
                writer.WriteAttributeString(null, "ShapePolygon", writer.ToXml(shapePolygonField));
            }
            writer.WriteAttributeString(null, "SecureStreamingProtocolAlgorithm", secureStreamingProtocolAlgorithmField);
            writer.WriteAnyAttributes(anyAttrField);
        }
        /// <summary>
        /// The element order here follows the schema sequence given by the Order values 0 to 8 and
        /// must stay in step with them. ConfigurationEntity's elements are written before all of
        /// these.
        /// </summary>
        protected override void WriteXmlContent(IXmlWriter writer)
        {
            base.WriteXmlContent(writer);
            writer.WriteElement("http://www.onvif.org/ver10/schema", "PTZStatus", pTZStatusField, "http://www.onvif.org/ver10/schema", "PTZFilter");
            writer.WriteElement("http://www.onvif.org/ver10/schema", "Events", eventsField, "http://www.onvif.org/ver10/schema", "EventSubscription");
            // Analytics is the only element here that is guarded by a flag; the others are handed
            // to the writer whatever their value.
            if (analyticsFieldSpecified)
            {
                writer.WriteElementString("http://www.onvif.org/ver10/schema", "Analytics", writer.ToXml(analyticsField));
            }
            writer.WriteElement("http://www.onvif.org/ver10/schema", "Multicast", multicastField, "http://www.onvif.org/ver10/schema", "MulticastConfiguration");
            // SessionTimeout is written as plain element text, just as ReadXmlElement reads it.
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "SessionTimeout", sessionTimeoutField);
            // Unclaimed elements kept from a read go back out at Order 5, so they sit between
            // SessionTimeout and AnalyticsEngineConfiguration.
            writer.WriteAny(anyField);
            writer.WriteElement("http://www.onvif.org/ver10/schema", "AnalyticsEngineConfiguration", analyticsEngineConfigurationField, "http://www.onvif.org/ver10/schema", "AnalyticsEngineConfiguration");
            writer.WriteElement("http://www.onvif.org/ver10/schema", "SensorData", sensorDataField, "http://www.onvif.org/ver10/schema", "SensorDataFilter");
            writer.WriteElement("http://www.onvif.org/ver10/schema", "Extension", extensionField, "http://www.onvif.org/ver10/schema", "MetadataConfigurationExtension");
        }
        /// <summary>
        /// Claims an attribute only when its local name matches and its namespace is empty, because
        /// these attributes are unqualified. A prefixed GeoLocation, for example, passes its case,
        /// reaches the base and, if the base declines, ends up in AnyAttr. The method returns true
        /// for every attribute it is given.
        /// </summary>
        protected override bool ReadXmlAttribute(IXmlReader reader)
        {
            switch (reader.LocalName)
            {
                case "CompressionType": if (string.IsNullOrEmpty(reader.NamespaceUri))
                {
                    compressionTypeField = reader.AttributeValue;
                    return true;
                }
                break;
                case "GeoLocation": if (string.IsNullOrEmpty(reader.NamespaceUri))
                {
                    // The Specified flag is set together with the value, so an attribute read as
                    // "false" is still written back out.
                    geoLocationField = reader.ToBoolean(reader.AttributeValue); geoLocationFieldSpecified = true;
                    return true;
                }
                break;
                case "ShapePolygon": if (string.IsNullOrEmpty(reader.NamespaceUri))
                {
                    shapePolygonField = reader.ToBoolean(reader.AttributeValue); shapePolygonFieldSpecified = true;
                    return true;
                }
                break;
                case "SecureStreamingProtocolAlgorithm": if (string.IsNullOrEmpty(reader.NamespaceUri))
                {
                    secureStreamingProtocolAlgorithmField = reader.AttributeValue;
                    return true;
                }
                break;
            }
            // The base is asked only after the own names, so an unqualified own name is never
            // offered to ConfigurationEntity.
            if (base.ReadXmlAttribute(reader)) return true;
            // reader.Append adds the attribute to anyAttrField through the ref parameter, and
            // EndXmlRead later passes the same field to Trim.
            reader.Append(ref anyAttrField, reader.ReadAnyAttribute());
            return true;
        }
        /// <summary>
        /// Matches on local name and the exact ONVIF namespace. Complex children are built by
        /// ReadElementObject, with a delegate that creates an instance of the concrete type;
        /// Analytics and SessionTimeout are read as element text.
        /// </summary>
        protected override bool ReadXmlElement(IXmlReader reader)
        {
            switch (reader.LocalName)
            {
                case "PTZStatus": if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
                    {
                        pTZStatusField = reader.ReadElementObject<PTZFilter>(delegate () { return new PTZFilter(); }); return true;
                    }
                    break;
                case "Events": if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
                    {
                        eventsField = reader.ReadElementObject<EventSubscription>(delegate () { return new EventSubscription(); }); return true;
                    }
                    break;
                case "Analytics": if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
                    {
                        // Example: <Analytics>true</Analytics> in the ONVIF namespace gives
                        // analyticsField = ToBoolean("true") and sets the flag, so WriteXmlContent
                        // emits the element again.
                        analyticsField = reader.ToBoolean(reader.ReadElementText()); analyticsFieldSpecified = true; return true;
                    }
                    break;
                case "Multicast": if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
                    {
                        multicastField = reader.ReadElementObject<MulticastConfiguration>(delegate () { return new MulticastConfiguration(); }); return true;
                    }
                    break;
                case "SessionTimeout": if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
                    {
                        // The text is stored as read; a malformed duration is not detected here.
                        sessionTimeoutField = reader.ReadElementText(); return true;
                    }
                    break;
                case "AnalyticsEngineConfiguration": if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
                    {
                        analyticsEngineConfigurationField = reader.ReadElementObject<AnalyticsEngineConfiguration>(delegate () { return new AnalyticsEngineConfiguration(); }); return true;
                    }
                    break;
                case "SensorData": if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
                    {
                        sensorDataField = reader.ReadElementObject<SensorDataFilter>(delegate () { return new SensorDataFilter(); }); return true;
                    }
                    break;
                case "Extension": if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
                    {
                        extensionField = reader.ReadElementObject<MetadataConfigurationExtension>(delegate () { return new MetadataConfigurationExtension(); }); return true;
                    }
                    break;
            }
            // An element not claimed above or by the base is kept in Any, including a known local
            // name from another namespace. The method therefore returns true for every element.
            if (base.ReadXmlElement(reader)) return true;
            reader.Append(ref anyField, reader.ReadAnyElement());
            return true;
        }
        /// <summary>
        /// Runs after the last node has been read. The base finishes first, then both open-ended
        /// arrays go to reader.Trim, which pairs with the Append calls made while reading.
        /// </summary>
        protected override void EndXmlRead(IXmlReader reader)
        {
            base.EndXmlRead(reader);
            reader.Trim(ref anyField);
            reader.Trim(ref anyAttrField);
        }

        /// <summary>
        /// Reads the cache once into a local and calls LazyInitializer only while it is still null,
        /// so later calls skip that call entirely. EnsureInitialized can let BuildXmlMembers run on
        /// several threads at once but stores a single array, so every caller then sees the same
        /// instance.
        /// </summary>
        public static IReadOnlyList<XmlMember> GetXmlMembers()
        {
            XmlMember[] members = s_xmlMembers;
            if (members == null)
            {
                members = LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);
            }

            return members;
        }

        /// <summary>
        /// Instance access to the same static table that GetXmlMembers returns.
        /// </summary>
        public override IReadOnlyList<XmlMember> XmlMembers
        {
            get { return GetXmlMembers(); }
        }

        /// <summary>
        /// Returns a new empty instance in which all Specified flags are false and all references
        /// are null.
        /// </summary>
        public override XmlContract CreateXmlInstance()
        {
            return new MetadataConfiguration();
        }

        /// <summary>
        /// Lists this type's members in property order. Each entry has getter and setter lambdas
        /// that cast the object and the boxed value to the concrete types. The three bool members
        /// also pass accessors for their Specified property; the other entries pass null in those
        /// places. Element entries carry the same order numbers 0 to 8 as their XmlElement
        /// attributes, and attribute entries use 0.
        /// </summary>
        private static XmlMember[] BuildXmlMembers()
        {
            var members = new[] {
                new XmlMember("PTZStatus", XmlMemberKind.Element, typeof(PTZFilter), typeof(PTZFilter), XmlValueKind.Contract, false, "PTZStatus", "http://www.onvif.org/ver10/schema", 0, true, o => ((MetadataConfiguration)o).PTZStatus, (o, v) => ((MetadataConfiguration)o).PTZStatus = (PTZFilter)v, null, null, () => new PTZFilter(), () => new PTZFilter(), null, null, null, null),
                new XmlMember("Events", XmlMemberKind.Element, typeof(EventSubscription), typeof(EventSubscription), XmlValueKind.Contract, false, "Events", "http://www.onvif.org/ver10/schema", 1, true, o => ((MetadataConfiguration)o).Events, (o, v) => ((MetadataConfiguration)o).Events = (EventSubscription)v, null, null, () => new EventSubscription(), () => new EventSubscription(), null, null, null, null),
                new XmlMember("Analytics", XmlMemberKind.Element, typeof(bool), typeof(bool), XmlValueKind.Primitive, false, "Analytics", "http://www.onvif.org/ver10/schema", 2, true, o => ((MetadataConfiguration)o).Analytics, (o, v) => ((MetadataConfiguration)o).Analytics = (bool)v, o => ((MetadataConfiguration)o).AnalyticsSpecified, (o, v) => ((MetadataConfiguration)o).AnalyticsSpecified = v, () => false, () => false, null, null, null, null),
                new XmlMember("Multicast", XmlMemberKind.Element, typeof(MulticastConfiguration), typeof(MulticastConfiguration), XmlValueKind.Contract, false, "Multicast", "http://www.onvif.org/ver10/schema", 3, false, o => ((MetadataConfiguration)o).Multicast, (o, v) => ((MetadataConfiguration)o).Multicast = (MulticastConfiguration)v, null, null, () => new MulticastConfiguration(), () => new MulticastConfiguration(), null, null, null, null),
                new XmlMember("SessionTimeout", XmlMemberKind.Element, typeof(string), typeof(string), XmlValueKind.Primitive, false, "SessionTimeout", "http://www.onvif.org/ver10/schema", 4, false, o => ((MetadataConfiguration)o).SessionTimeout, (o, v) => ((MetadataConfiguration)o).SessionTimeout = (string)v, null, null, null, null, null, null, null, null),
                new XmlMember("Any", XmlMemberKind.AnyElement, typeof(System.Xml.XmlElement[]), typeof(System.Xml.XmlElement), XmlValueKind.XmlElement, true, "", null, 5, false, o => ((MetadataConfiguration)o).Any, (o, v) => ((MetadataConfiguration)o).Any = (System.Xml.XmlElement[])v, null, null, () => new System.Xml.XmlElement[] { }, null, n => new System.Xml.XmlElement[n], null, null, null),
                new XmlMember("AnalyticsEngineConfiguration", XmlMemberKind.Element, typeof(AnalyticsEngineConfiguration), typeof(AnalyticsEngineConfiguration), XmlValueKind.Contract, false, "AnalyticsEngineConfiguration", "http://www.onvif.org/ver10/schema", 6, true, o => ((MetadataConfiguration)o).AnalyticsEngineConfiguration, (o, v) => ((MetadataConfiguration)o).AnalyticsEngineConfiguration = (AnalyticsEngineConfiguration)v, null, null, () => new AnalyticsEngineConfiguration(), () => new AnalyticsEngineConfiguration(), null, null, null, null),
                new XmlMember("SensorData", XmlMemberKind.Element, typeof(SensorDataFilter), typeof(SensorDataFilter), XmlValueKind.Contract, false, "SensorData", "http://www.onvif.org/ver10/schema", 7, true, o => ((MetadataConfiguration)o).SensorData, (o, v) => ((MetadataConfiguration)o).SensorData = (SensorDataFilter)v, null, null, () => new SensorDataFilter(), () => new SensorDataFilter(), null, null, null, null),
                new XmlMember("Extension", XmlMemberKind.Element, typeof(MetadataConfigurationExtension), typeof(MetadataConfigurationExtension), XmlValueKind.Contract, false, "Extension", "http://www.onvif.org/ver10/schema", 8, true, o => ((MetadataConfiguration)o).Extension, (o, v) => ((MetadataConfiguration)o).Extension = (MetadataConfigurationExtension)v, null, null, () => new MetadataConfigurationExtension(), () => new MetadataConfigurationExtension(), null, null, null, null),
                new XmlMember("CompressionType", XmlMemberKind.Attribute, typeof(string), typeof(string), XmlValueKind.Primitive, false, "CompressionType", null, 0, true, o => ((MetadataConfiguration)o).CompressionType, (o, v) => ((MetadataConfiguration)o).CompressionType = (string)v, null, null, null, null, null, null, null, null),
                new XmlMember("GeoLocation", XmlMemberKind.Attribute, typeof(bool), typeof(bool), XmlValueKind.Primitive, false, "GeoLocation", null, 0, true, o => ((MetadataConfiguration)o).GeoLocation, (o, v) => ((MetadataConfiguration)o).GeoLocation = (bool)v, o => ((MetadataConfiguration)o).GeoLocationSpecified, (o, v) => ((MetadataConfiguration)o).GeoLocationSpecified = v, () => false, () => false, null, null, null, null),
                new XmlMember("ShapePolygon", XmlMemberKind.Attribute, typeof(bool), typeof(bool), XmlValueKind.Primitive, false, "ShapePolygon", null, 0, true, o => ((MetadataConfiguration)o).ShapePolygon, (o, v) => ((MetadataConfiguration)o).ShapePolygon = (bool)v, o => ((MetadataConfiguration)o).ShapePolygonSpecified, (o, v) => ((MetadataConfiguration)o).ShapePolygonSpecified = v, () => false, () => false, null, null, null, null),
                new XmlMember("SecureStreamingProtocolAlgorithm", XmlMemberKind.Attribute, typeof(string), typeof(string), XmlValueKind.Primitive, false, "SecureStreamingProtocolAlgorithm", null, 0, true, o => ((MetadataConfiguration)o).SecureStreamingProtocolAlgorithm, (o, v) => ((MetadataConfiguration)o).SecureStreamingProtocolAlgorithm = (string)v, null, null, null, null, null, null, null, null),
                new XmlMember("AnyAttr", XmlMemberKind.AnyAttribute, typeof(System.Xml.XmlAttribute[]), typeof(System.Xml.XmlAttribute), XmlValueKind.XmlAttribute, true, "", null, 0, true, o => ((MetadataConfiguration)o).AnyAttr, (o, v) => ((MetadataConfiguration)o).AnyAttr = (System.Xml.XmlAttribute[])v, null, null, () => new System.Xml.XmlAttribute[] { }, null, n => new System.Xml.XmlAttribute[n], null, null, null),
            };
            // XmlMember.Combine joins ConfigurationEntity's table with these entries, so the
            // result also describes the inherited members.
            return XmlMember.Combine(ConfigurationEntity.GetXmlMembers(), members);
        }
    }

    /// <summary>
    /// Open container whose only content is arbitrary child elements, which are kept in Any and
    /// written back as they came.
    /// </summary>
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class MetadataConfigurationExtension : XmlContract
    {
        /// <summary>
        /// Every child element read into this object ends up here, since no element name is handled
        /// on its own.
        /// </summary>
        private System.Xml.XmlElement[] anyField;
        private static XmlMember[] s_xmlMembers;

        /// <summary>
        /// The attribute names the ONVIF namespace, but ReadXmlElement below accepts children from
        /// any namespace.
        /// </summary>
        [XmlAnyElement(Namespace = "http://www.onvif.org/ver10/schema", Order = 0)]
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

        protected override string XmlTypeName
        {
            get { return "MetadataConfigurationExtension"; }
        }
        protected override string XmlTypeNamespace
        {
            get { return "http://www.onvif.org/ver10/schema"; }
        }
        /// <summary>
        /// Writes the kept elements and nothing else; this type has no named elements or attributes
        /// of its own.
        /// </summary>
        protected override void WriteXmlContent(IXmlWriter writer)
        {
            writer.WriteAny(anyField);
        }
        /// <summary>
        /// Every child element, whatever its name or namespace, is appended to Any, and true is
        /// returned for each one.
        /// </summary>
        protected override bool ReadXmlElement(IXmlReader reader)
        {
            reader.Append(ref anyField, reader.ReadAnyElement());
            return true;
        }
        /// <summary>
        /// Passes Any to reader.Trim once reading ends, pairing with the Append calls made in
        /// ReadXmlElement.
        /// </summary>
        protected override void EndXmlRead(IXmlReader reader)
        {
            reader.Trim(ref anyField);
        }

        /// <summary>
        /// Same lazy, thread-safe caching as MetadataConfiguration.GetXmlMembers, but with this
        /// type's own static field.
        /// </summary>
        public static IReadOnlyList<XmlMember> GetXmlMembers()
        {
            XmlMember[] members = s_xmlMembers;
            if (members == null)
            {
                members = LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);
            }

            return members;
        }

        public override IReadOnlyList<XmlMember> XmlMembers
        {
            get { return GetXmlMembers(); }
        }

        /// <summary>
        /// Returns a new instance whose Any is null until elements are read or assigned.
        /// </summary>
        public override XmlContract CreateXmlInstance()
        {
            return new MetadataConfigurationExtension();
        }

        /// <summary>
        /// Unlike MetadataConfiguration's table, this one is returned without combining any base
        /// table, so it lists the Any member alone.
        /// </summary>
        private static XmlMember[] BuildXmlMembers()
        {
            return new[] {
                new XmlMember("Any", XmlMemberKind.AnyElement, typeof(System.Xml.XmlElement[]), typeof(System.Xml.XmlElement), XmlValueKind.XmlElement, true, "", null, 0, false, o => ((MetadataConfigurationExtension)o).Any, (o, v) => ((MetadataConfigurationExtension)o).Any = (System.Xml.XmlElement[])v, null, null, () => new System.Xml.XmlElement[] { }, null, n => new System.Xml.XmlElement[n], null, null, null),
            };
        }
    }
}
