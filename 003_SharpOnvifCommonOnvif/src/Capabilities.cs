/*
 * Models the ONVIF schema's Capabilities element as seven optional child capability objects plus a
 * wildcard attribute array, and converts it to and from XML through the XmlContract override
 * hooks. Writing emits the wildcard attributes, then the child elements in schema order. Reading
 * accepts every attribute into the wildcard array, matches child elements by local name and
 * namespace, and parses each match into a fresh object. The array is trimmed once reading ends. A
 * lazily built member table, shared by all instances, describes the same layout to generic code.
 */
using SharpOnvifCommon.Xml;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Xml.Serialization;
using System.Xml;

namespace SharpOnvifCommon.Onvif
{
    /// <summary>
    /// The XmlType namespace here and XmlTypeNamespace below are the same string; the two must be
    /// changed together or the two serialization paths will disagree.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public class Capabilities : XmlContract
    {
        /// <summary>
        /// The hand-written read and write methods use these backing fields directly, not the
        /// properties.
        /// </summary>
        private AnalyticsCapabilities analyticsField;
        private DeviceCapabilities deviceField;
        private EventCapabilities eventsField;
        private ImagingCapabilities imagingField;
        private MediaCapabilities mediaField;
        private PTZCapabilities pTZField;
        private CapabilitiesExtension extensionField;

        /// <summary>
        /// Collects attributes that have no dedicated property; ReadXmlAttribute adds to it one
        /// attribute at a time and EndXmlRead finalizes it.
        /// </summary>
        private System.Xml.XmlAttribute[] anyAttrField;

        /// <summary>
        /// Order values 0 through 6 match the call order in WriteXmlContent and the order indexes
        /// in BuildXmlMembers, so a reorder has to touch all three places.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public AnalyticsCapabilities Analytics {
            get {
                return this.analyticsField;
            }
            set {
                this.analyticsField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public DeviceCapabilities Device {
            get {
                return this.deviceField;
            }
            set {
                this.deviceField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public EventCapabilities Events {
            get {
                return this.eventsField;
            }
            set {
                this.eventsField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public ImagingCapabilities Imaging {
            get {
                return this.imagingField;
            }
            set {
                this.imagingField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public MediaCapabilities Media {
            get {
                return this.mediaField;
            }
            set {
                this.mediaField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public PTZCapabilities PTZ {
            get {
                return this.pTZField;
            }
            set {
                this.pTZField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=6)]
        public CapabilitiesExtension Extension {
            get {
                return this.extensionField;
            }
            set {
                this.extensionField = value;
            }
        }

        /// <summary>
        /// Gathers unmatched attributes when the type goes through XmlSerializer instead of the
        /// custom contract.
        /// </summary>
        [System.Xml.Serialization.XmlAnyAttributeAttribute()]
        public System.Xml.XmlAttribute[] AnyAttr {
            get {
                return this.anyAttrField;
            }
            set {
                this.anyAttrField = value;
            }
        }
        
        #region XmlContract

        /// <summary>
        /// Element name and namespace this contract reports for itself; both must match the schema
        /// type.
        /// </summary>
        protected override string XmlTypeName => "Capabilities";
        protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

        /// <summary>
        /// Only the wildcard array is written as attributes, because every other member is an
        /// element.
        /// </summary>
        protected override void WriteXmlAttributes(IXmlWriter writer)
        {
            writer.WriteAnyAttributes(anyAttrField);
        }

        /// <summary>
        /// Each call passes the element name, then the field, then the namespace and name of the
        /// child's schema type, for example Media with MediaCapabilities. The call sequence fixes
        /// the order of the child elements in the output.
        /// </summary>
        protected override void WriteXmlContent(IXmlWriter writer)
        {
            writer.WriteElement("http://www.onvif.org/ver10/schema", "Analytics", analyticsField, "http://www.onvif.org/ver10/schema", "AnalyticsCapabilities");
            writer.WriteElement("http://www.onvif.org/ver10/schema", "Device", deviceField, "http://www.onvif.org/ver10/schema", "DeviceCapabilities");
            writer.WriteElement("http://www.onvif.org/ver10/schema", "Events", eventsField, "http://www.onvif.org/ver10/schema", "EventCapabilities");
            writer.WriteElement("http://www.onvif.org/ver10/schema", "Imaging", imagingField, "http://www.onvif.org/ver10/schema", "ImagingCapabilities");
            writer.WriteElement("http://www.onvif.org/ver10/schema", "Media", mediaField, "http://www.onvif.org/ver10/schema", "MediaCapabilities");
            writer.WriteElement("http://www.onvif.org/ver10/schema", "PTZ", pTZField, "http://www.onvif.org/ver10/schema", "PTZCapabilities");
            writer.WriteElement("http://www.onvif.org/ver10/schema", "Extension", extensionField, "http://www.onvif.org/ver10/schema", "CapabilitiesExtension");
        }

        /// <summary>
        /// Returns true for every attribute, so none is reported as unhandled; each one is appended
        /// to anyAttrField, whatever its name or namespace.
        /// </summary>
        protected override bool ReadXmlAttribute(IXmlReader reader)
        {
            reader.Append(ref anyAttrField, reader.ReadAnyAttribute());
            return true;
        }

        /// <summary>
        /// Matches on local name first, then namespace. For example, Media in the ONVIF schema
        /// namespace is read into a new MediaCapabilities and returns true. Media in any other
        /// namespace hits break and returns false, which tells the caller the element was not
        /// consumed. A repeated element replaces the earlier value, so the last one wins.
        /// </summary>
        protected override bool ReadXmlElement(IXmlReader reader)
        {
            switch (reader.LocalName)
            {
                case "Analytics":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
                    {
                        analyticsField = reader.ReadElementObject(() => new AnalyticsCapabilities());
                        return true;
                    }
                    break;
                case "Device":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
                    {
                        deviceField = reader.ReadElementObject(() => new DeviceCapabilities());
                        return true;
                    }
                    break;
                case "Events":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
                    {
                        eventsField = reader.ReadElementObject(() => new EventCapabilities());
                        return true;
                    }
                    break;
                case "Imaging":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
                    {
                        imagingField = reader.ReadElementObject(() => new ImagingCapabilities());
                        return true;
                    }
                    break;
                case "Media":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
                    {
                        mediaField = reader.ReadElementObject(() => new MediaCapabilities());
                        return true;
                    }
                    break;
                case "PTZ":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
                    {
                        pTZField = reader.ReadElementObject(() => new PTZCapabilities());
                        return true;
                    }
                    break;
                case "Extension":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema")
                    {
                        extensionField = reader.ReadElementObject(() => new CapabilitiesExtension());
                        return true;
                    }
                    break;
            }

            return false;
        }

        /// <summary>
        /// Runs after all attributes and elements are read, so the array grown by Append is
        /// finalized only once.
        /// </summary>
        protected override void EndXmlRead(IXmlReader reader)
        {
            reader.Trim(ref anyAttrField);
        }

        /// <summary>
        /// Static cache shared by all instances; it stays null until the first call to
        /// GetXmlMembers.
        /// </summary>
        private static XmlMember[]? s_xmlMembers;
        /// <summary>
        /// The ??= check skips the initializer once the cache is set. If threads race,
        /// LazyInitializer.EnsureInitialized may run BuildXmlMembers more than once but stores and
        /// returns a single array. The new modifier hides the base class's static of the same name.
        /// </summary>
        public static new IReadOnlyList<XmlMember> GetXmlMembers() => s_xmlMembers ??= LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);
        /// <summary>
        /// Routes the instance property to the static cache, so every instance returns the same
        /// array.
        /// </summary>
        public override IReadOnlyList<XmlMember> XmlMembers => GetXmlMembers();
        /// <summary>
        /// Supplies an empty Capabilities for generic code that needs a new object to fill.
        /// </summary>
        public override XmlContract CreateXmlInstance() => new Capabilities();
        /// <summary>
        /// Builds one descriptor per property, in the same order the XML uses. Each element entry
        /// pairs the property with its element name, the schema namespace and an order index from 0
        /// to 6. It also carries getter and setter delegates that cast the untyped object to
        /// Capabilities, and two factories that create an empty child.
        /// </summary>
        private static XmlMember[] BuildXmlMembers()
        {
            // A single constant keeps the namespace identical across all seven element
            // descriptors.
            const string schema = "http://www.onvif.org/ver10/schema";

            // The final AnyAttr entry differs from the element entries. Its kind is AnyAttribute,
            // its name is empty and its namespace is null, and its boolean flag is true where the
            // element entries pass false. Its first factory returns an empty XmlAttribute array.
            // Its extra last delegate allocates an array of a requested length, for example 3
            // gives new XmlAttribute[3].
            return new[]
            {
                new XmlMember(nameof(Analytics), XmlMemberKind.Element, typeof(AnalyticsCapabilities), typeof(AnalyticsCapabilities), XmlValueKind.Contract, false, "Analytics", schema, 0, required: true, getter: o => ((Capabilities)o).Analytics, setter: (o, v) => ((Capabilities)o).Analytics = (AnalyticsCapabilities)v, null, null, () => new AnalyticsCapabilities(), () => new AnalyticsCapabilities()),
                new XmlMember(nameof(Device), XmlMemberKind.Element, typeof(DeviceCapabilities), typeof(DeviceCapabilities), XmlValueKind.Contract, false, "Device", schema, 1, required: true, getter: o => ((Capabilities)o).Device, setter: (o, v) => ((Capabilities)o).Device = (DeviceCapabilities)v, null, null, () => new DeviceCapabilities(), () => new DeviceCapabilities()),
                new XmlMember(nameof(Events), XmlMemberKind.Element, typeof(EventCapabilities), typeof(EventCapabilities), XmlValueKind.Contract, false, "Events", schema, 2, required: true, getter: o => ((Capabilities)o).Events, setter: (o, v) => ((Capabilities)o).Events = (EventCapabilities)v, null, null, () => new EventCapabilities(), () => new EventCapabilities()),
                new XmlMember(nameof(Imaging), XmlMemberKind.Element, typeof(ImagingCapabilities), typeof(ImagingCapabilities), XmlValueKind.Contract, false, "Imaging", schema, 3, required: true, getter: o => ((Capabilities)o).Imaging, setter: (o, v) => ((Capabilities)o).Imaging = (ImagingCapabilities)v, null, null, () => new ImagingCapabilities(), () => new ImagingCapabilities()),
                new XmlMember(nameof(Media), XmlMemberKind.Element, typeof(MediaCapabilities), typeof(MediaCapabilities), XmlValueKind.Contract, false, "Media", schema, 4, required: true, getter: o => ((Capabilities)o).Media, setter: (o, v) => ((Capabilities)o).Media = (MediaCapabilities)v, null, null, () => new MediaCapabilities(), () => new MediaCapabilities()),
                new XmlMember(nameof(PTZ), XmlMemberKind.Element, typeof(PTZCapabilities), typeof(PTZCapabilities), XmlValueKind.Contract, false, "PTZ", schema, 5, required: true, getter: o => ((Capabilities)o).PTZ, setter: (o, v) => ((Capabilities)o).PTZ = (PTZCapabilities)v, null, null, () => new PTZCapabilities(), () => new PTZCapabilities()),
                new XmlMember(nameof(Extension), XmlMemberKind.Element, typeof(CapabilitiesExtension), typeof(CapabilitiesExtension), XmlValueKind.Contract, false, "Extension", schema, 6, required: true, getter: o => ((Capabilities)o).Extension, setter: (o, v) => ((Capabilities)o).Extension = (CapabilitiesExtension)v, null, null, () => new CapabilitiesExtension(), () => new CapabilitiesExtension()),
                new XmlMember(nameof(AnyAttr), XmlMemberKind.AnyAttribute, typeof(XmlAttribute[]), typeof(XmlAttribute), XmlValueKind.XmlAttribute, true, "", null, 0, required: true, getter: o => ((Capabilities)o).AnyAttr, setter: (o, v) => ((Capabilities)o).AnyAttr = (XmlAttribute[])v, null, null, () => Array.Empty<XmlAttribute>(), null, n => new XmlAttribute[n]),
            };
        }

        
        #endregion
    }
}
