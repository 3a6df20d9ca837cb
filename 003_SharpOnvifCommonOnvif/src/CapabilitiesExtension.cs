/*
 * Maps the ONVIF schema types CapabilitiesExtension and CapabilitiesExtension2 to and from XML
 * through the XmlContract base. CapabilitiesExtension holds eight optional capability children
 * plus a catch-all element array. WriteXmlContent emits them in the 0–8 sequence that the Order
 * attributes declare. ReadXmlElement routes each incoming child by local name and namespace, sends
 * anything unmatched to the catch-all, and EndXmlRead then Trims that array. Each class also
 * exposes a static XmlMember table, built lazily, that describes the same members with getters,
 * setters and factories and is shared by all instances.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Xml;
using System.Xml.Serialization;
using SharpOnvifCommon.Xml;

namespace SharpOnvifCommon.Onvif
{
    /// <remarks/>
    [XmlType(Namespace="http://www.onvif.org/ver10/schema")]
    public class CapabilitiesExtension : XmlContract
    {
        /// <summary>
        /// Collects child elements that ReadXmlElement could not match to a named member.
        /// reader.Append grows it one element at a time, and WriteXmlContent writes it back first,
        /// ahead of DeviceIO.
        /// </summary>
        private XmlElement[] anyField;

        private DeviceIOCapabilities deviceIOField;

        private DisplayCapabilities displayField;

        private RecordingCapabilities recordingField;

        private SearchCapabilities searchField;

        private ReplayCapabilities replayField;

        private ReceiverCapabilities receiverField;

        private AnalyticsDeviceCapabilities analyticsDeviceField;

        private CapabilitiesExtension2 extensionsField;

        /// <summary>
        /// Per-type cache of the member table, shared by every instance. It stays null until the
        /// first GetXmlMembers call fills it.
        /// </summary>
        private static XmlMember[] s_xmlMembers;

        /// <remarks/>
        [XmlAnyElement(Order=0)]
        public XmlElement[] Any {
            get {
                return this.anyField;
            }
            set {
                this.anyField = value;
            }
        }
        
        /// <remarks/>
        [XmlElement(Order=1)]
        public DeviceIOCapabilities DeviceIO {
            get {
                return this.deviceIOField;
            }
            set {
                this.deviceIOField = value;
            }
        }
        
        /// <remarks/>
        [XmlElement(Order=2)]
        public DisplayCapabilities Display {
            get {
                return this.displayField;
            }
            set {
                this.displayField = value;
            }
        }
        
        /// <remarks/>
        [XmlElement(Order=3)]
        public RecordingCapabilities Recording {
            get {
                return this.recordingField;
            }
            set {
                this.recordingField = value;
            }
        }
        
        /// <remarks/>
        [XmlElement(Order=4)]
        public SearchCapabilities Search {
            get {
                return this.searchField;
            }
            set {
                this.searchField = value;
            }
        }
        
        /// <remarks/>
        [XmlElement(Order=5)]
        public ReplayCapabilities Replay {
            get {
                return this.replayField;
            }
            set {
                this.replayField = value;
            }
        }
        
        /// <remarks/>
        [XmlElement(Order=6)]
        public ReceiverCapabilities Receiver {
            get {
                return this.receiverField;
            }
            set {
                this.receiverField = value;
            }
        }
        
        /// <remarks/>
        [XmlElement(Order=7)]
        public AnalyticsDeviceCapabilities AnalyticsDevice {
            get {
                return this.analyticsDeviceField;
            }
            set {
                this.analyticsDeviceField = value;
            }
        }
        
        /// <remarks/>
        [XmlElement(Order=8)]
        public CapabilitiesExtension2 Extensions {
            get {
                return this.extensionsField;
            }
            set {
                this.extensionsField = value;
            }
        }

        protected override string XmlTypeName => "CapabilitiesExtension";

        protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

        protected override void WriteXmlContent(IXmlWriter writer)
        {
            // Any is written first to match Order=0. An unknown element that was read after, say,
            // Recording therefore comes out before DeviceIO on the next write, not where it first
            // appeared.
            writer.WriteAny(anyField);
            // The named children follow Order 1–8, DeviceIO through Extensions. Keep this sequence
            // in step with the Order attributes and with the indexes in BuildXmlMembers. Each
            // child is written in the schema namespace together with its schema type name.
            writer.WriteElement("http://www.onvif.org/ver10/schema", "DeviceIO", deviceIOField, "http://www.onvif.org/ver10/schema", "DeviceIOCapabilities");
            writer.WriteElement("http://www.onvif.org/ver10/schema", "Display", displayField, "http://www.onvif.org/ver10/schema", "DisplayCapabilities");
            writer.WriteElement("http://www.onvif.org/ver10/schema", "Recording", recordingField, "http://www.onvif.org/ver10/schema", "RecordingCapabilities");
            writer.WriteElement("http://www.onvif.org/ver10/schema", "Search", searchField, "http://www.onvif.org/ver10/schema", "SearchCapabilities");
            writer.WriteElement("http://www.onvif.org/ver10/schema", "Replay", replayField, "http://www.onvif.org/ver10/schema", "ReplayCapabilities");
            writer.WriteElement("http://www.onvif.org/ver10/schema", "Receiver", receiverField, "http://www.onvif.org/ver10/schema", "ReceiverCapabilities");
            writer.WriteElement("http://www.onvif.org/ver10/schema", "AnalyticsDevice", analyticsDeviceField, "http://www.onvif.org/ver10/schema", "AnalyticsDeviceCapabilities");
            writer.WriteElement("http://www.onvif.org/ver10/schema", "Extensions", extensionsField, "http://www.onvif.org/ver10/schema", "CapabilitiesExtension2");
        }
        protected override bool ReadXmlElement(IXmlReader reader)
        {
            // A match needs both the local name and the namespace. A DeviceIO element in the ver10
            // schema namespace fills deviceIOField, while a DeviceIO from any other namespace
            // fails its when guard and drops to the catch-all below. Children are accepted in any
            // order, and a repeated name overwrites the value read earlier.
            switch (reader.LocalName)
            {
                case "DeviceIO" when reader.NamespaceUri == "http://www.onvif.org/ver10/schema":
                    // The reader builds the child from the supplied factory, and the returned
                    // object replaces any earlier DeviceIO value.
                    deviceIOField = reader.ReadElementObject(() => new DeviceIOCapabilities());
                    return true;
                case "Display" when reader.NamespaceUri == "http://www.onvif.org/ver10/schema":
                    displayField = reader.ReadElementObject(() => new DisplayCapabilities());
                    return true;
                case "Recording" when reader.NamespaceUri == "http://www.onvif.org/ver10/schema":
                    recordingField = reader.ReadElementObject(() => new RecordingCapabilities());
                    return true;
                case "Search" when reader.NamespaceUri == "http://www.onvif.org/ver10/schema":
                    searchField = reader.ReadElementObject(() => new SearchCapabilities());
                    return true;
                case "Replay" when reader.NamespaceUri == "http://www.onvif.org/ver10/schema":
                    replayField = reader.ReadElementObject(() => new ReplayCapabilities());
                    return true;
                case "Receiver" when reader.NamespaceUri == "http://www.onvif.org/ver10/schema":
                    receiverField = reader.ReadElementObject(() => new ReceiverCapabilities());
                    return true;
                case "AnalyticsDevice" when reader.NamespaceUri == "http://www.onvif.org/ver10/schema":
                    analyticsDeviceField = reader.ReadElementObject(() => new AnalyticsDeviceCapabilities());
                    return true;
                case "Extensions" when reader.NamespaceUri == "http://www.onvif.org/ver10/schema":
                    extensionsField = reader.ReadElementObject(() => new CapabilitiesExtension2());
                    return true;
            }
            // Every element left unmatched is appended here. As a result, the method returns true
            // on all paths and never leaves a child unclaimed.
            reader.Append(ref anyField, reader.ReadAnyElement());
            return true;
        }
        protected override void EndXmlRead(IXmlReader reader)
        {
            // Runs after the last child has been appended. Trim takes the field by ref, so it may
            // replace the array that the Append calls built.
            reader.Trim(ref anyField);
        }

        public static IReadOnlyList<XmlMember> GetXmlMembers()
        {
            // Once the cache is set, the ?? skips LazyInitializer entirely. On first use,
            // EnsureInitialized calls BuildXmlMembers and publishes the result atomically.
            // Concurrent first callers may each build a table, but all of them get back the one
            // stored array.
            return s_xmlMembers ?? LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);
        }

        /// <summary>
        /// Every instance returns the single shared static table instead of building its own.
        /// </summary>
        public override IReadOnlyList<XmlMember> XmlMembers => GetXmlMembers();

        /// <summary>
        /// Returns a new CapabilitiesExtension with every field null.
        /// </summary>
        public override XmlContract CreateXmlInstance() => new CapabilitiesExtension();

        private static XmlMember[] BuildXmlMembers()
        {
            // There is one entry per property in Order sequence: Any at index 0, then DeviceIO
            // through Extensions at 1–8, matching the XmlElement Order attributes. The accessor
            // lambdas cast their object argument to CapabilitiesExtension, so using an entry on an
            // object of another type throws InvalidCastException. The Any entry's array factories
            // return an empty array or an array of length n.
            return
            [
                new XmlMember("Any", XmlMemberKind.AnyElement, typeof(XmlElement[]), typeof(XmlElement), XmlValueKind.XmlElement, true, "",
                    null, 0, false, (o) => ((CapabilitiesExtension)o).Any, (o, v) => ((CapabilitiesExtension)o).Any = (XmlElement[])v,
                    null, null, () => new XmlElement[0], null, (n) => new XmlElement[n]),
                new XmlMember("DeviceIO", XmlMemberKind.Element, typeof(DeviceIOCapabilities), typeof(DeviceIOCapabilities), XmlValueKind.Contract, false, "DeviceIO", "http://www.onvif.org/ver10/schema", 1, true,
                    (o) => ((CapabilitiesExtension)o).DeviceIO, (o, v) => ((CapabilitiesExtension)o).DeviceIO = (DeviceIOCapabilities)v,
                    null, null, () => new DeviceIOCapabilities(), () => new DeviceIOCapabilities()),
                new XmlMember("Display", XmlMemberKind.Element, typeof(DisplayCapabilities), typeof(DisplayCapabilities), XmlValueKind.Contract, false, "Display", "http://www.onvif.org/ver10/schema", 2, true,
                    (o) => ((CapabilitiesExtension)o).Display, (o, v) => ((CapabilitiesExtension)o).Display = (DisplayCapabilities)v,
                    null, null, () => new DisplayCapabilities(), () => new DisplayCapabilities()),
                new XmlMember("Recording", XmlMemberKind.Element, typeof(RecordingCapabilities), typeof(RecordingCapabilities), XmlValueKind.Contract, false, "Recording", "http://www.onvif.org/ver10/schema", 3, true,
                    (o) => ((CapabilitiesExtension)o).Recording, (o, v) => ((CapabilitiesExtension)o).Recording = (RecordingCapabilities)v,
                    null, null, () => new RecordingCapabilities(), () => new RecordingCapabilities()),
                new XmlMember("Search", XmlMemberKind.Element, typeof(SearchCapabilities), typeof(SearchCapabilities), XmlValueKind.Contract, false, "Search", "http://www.onvif.org/ver10/schema", 4, true,
                    (o) => ((CapabilitiesExtension)o).Search, (o, v) => ((CapabilitiesExtension)o).Search = (SearchCapabilities)v,
                    null, null, () => new SearchCapabilities(), () => new SearchCapabilities()),
                new XmlMember("Replay", XmlMemberKind.Element, typeof(ReplayCapabilities), typeof(ReplayCapabilities), XmlValueKind.Contract, false, "Replay", "http://www.onvif.org/ver10/schema", 5, true,
                    (o) => ((CapabilitiesExtension)o).Replay, (o, v) => ((CapabilitiesExtension)o).Replay = (ReplayCapabilities)v,
                    null, null, () => new ReplayCapabilities(), () => new ReplayCapabilities()),
                new XmlMember("Receiver", XmlMemberKind.Element, typeof(ReceiverCapabilities), typeof(ReceiverCapabilities), XmlValueKind.Contract, false, "Receiver", "http://www.onvif.org/ver10/schema", 6, true,
                    (o) => ((CapabilitiesExtension)o).Receiver, (o, v) => ((CapabilitiesExtension)o).Receiver = (ReceiverCapabilities)v,
                    null, null, () => new ReceiverCapabilities(), () => new ReceiverCapabilities()),
                new XmlMember("AnalyticsDevice", XmlMemberKind.Element, typeof(AnalyticsDeviceCapabilities), typeof(AnalyticsDeviceCapabilities), XmlValueKind.Contract, false, "AnalyticsDevice", "http://www.onvif.org/ver10/schema", 7, true,
                    (o) => ((CapabilitiesExtension)o).AnalyticsDevice, (o, v) => ((CapabilitiesExtension)o).AnalyticsDevice = (AnalyticsDeviceCapabilities)v,
                    null, null, () => new AnalyticsDeviceCapabilities(), () => new AnalyticsDeviceCapabilities()),
                new XmlMember("Extensions", XmlMemberKind.Element, typeof(CapabilitiesExtension2), typeof(CapabilitiesExtension2), XmlValueKind.Contract, false, "Extensions", "http://www.onvif.org/ver10/schema", 8, true,
                    (o) => ((CapabilitiesExtension)o).Extensions, (o, v) => ((CapabilitiesExtension)o).Extensions = (CapabilitiesExtension2)v,
                    null, null, () => new CapabilitiesExtension2(), () => new CapabilitiesExtension2())
            ];
        }
    }

    /// <summary>
    /// CapabilitiesExtension2 has no named children, so everything read into it goes to the
    /// catch-all array.
    /// </summary>
    [XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class CapabilitiesExtension2 : XmlContract
    {

        /// <summary>
        /// Holds every child element read into this type, in the order the Append calls added them.
        /// </summary>
        private XmlElement[] anyField;

        private static XmlMember[] s_xmlMembers;

        /// <remarks/>
        [XmlAnyElement(Namespace = "http://www.onvif.org/ver10/schema", Order = 0)]
        public XmlElement[] Any {
            get {
                return this.anyField;
            }
            set {
                this.anyField = value;
            }
        }

        protected override string XmlTypeName => "CapabilitiesExtension2";

        protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

        protected override void WriteXmlContent(IXmlWriter writer)
        {
            // Writes only the catch-all contents; an instance with no elements gives the writer a
            // null array.
            writer.WriteAny(anyField);
        }
        protected override bool ReadXmlElement(IXmlReader reader)
        {
            // Appends each child element without checking its name or namespace, and always
            // returns true.
            reader.Append(ref anyField, reader.ReadAnyElement());
            return true;
        }
        protected override void EndXmlRead(IXmlReader reader)
        {
            // The same post-read Trim as in CapabilitiesExtension, applied once all children have
            // been appended.
            reader.Trim(ref anyField);
        }

        public static IReadOnlyList<XmlMember> GetXmlMembers()
        {
            // Uses the same lazy caching as CapabilitiesExtension.GetXmlMembers but with its own
            // static field, so the two types keep separate tables.
            return s_xmlMembers ?? LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);
        }

        public override IReadOnlyList<XmlMember> XmlMembers => GetXmlMembers();

        /// <summary>
        /// Returns a new instance whose catch-all array is null.
        /// </summary>
        public override XmlContract CreateXmlInstance() => new CapabilitiesExtension2();

        private static XmlMember[] BuildXmlMembers()
        {
            // The table has a single Any entry at index 0. Its factories give an empty array or
            // one of a requested length n.
            return
            [
                new XmlMember("Any", XmlMemberKind.AnyElement, typeof(XmlElement[]), typeof(XmlElement), XmlValueKind.XmlElement, true, "",
                    null, 0, false, (o) => ((CapabilitiesExtension2)o).Any, (o, v) => ((CapabilitiesExtension2)o).Any = (XmlElement[])v,
                    null, null, () => new XmlElement[0], null, (n) => new XmlElement[n])
            ];
        }
    }
}
