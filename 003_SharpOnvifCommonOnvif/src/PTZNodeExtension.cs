/*
 * Serializes PTZNodeExtension, an extension point holding an optional SupportedPresetTour element,
 * a further nested Extension, and any other child elements kept as raw XmlElement objects. Reading
 * sends the two known names in the ONVIF schema namespace to typed objects and everything else to
 * anyField. EndXmlRead trims that array once reading is done. Writing emits the raw elements
 * first, then the two typed children.
 */
using SharpOnvifCommon.Xml;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Xml;
using System.Xml.Serialization;

namespace SharpOnvifCommon.Onvif
{
    [System.Xml.Serialization.XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class PTZNodeExtension : XmlContract {
        
        /// <summary>
        /// Holds every child element not matched as SupportedPresetTour or Extension in the schema
        /// namespace.
        /// </summary>
        private XmlElement[] anyField;
        
        private PTZPresetTourSupported supportedPresetTourField;
        
        private PTZNodeExtension2 extensionField;

        private static XmlMember[] s_xmlMembers;

        [System.Xml.Serialization.XmlAnyElement(Order = 0)]
        public XmlElement[] Any {
            get {
                return this.anyField;
            }
            set {
                this.anyField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElement(Order = 1)]
        public PTZPresetTourSupported SupportedPresetTour {
            get {
                return this.supportedPresetTourField;
            }
            set {
                this.supportedPresetTourField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElement(Order = 2)]
        public PTZNodeExtension2 Extension {
            get {
                return this.extensionField;
            }
            set {
                this.extensionField = value;
            }
        }

        protected override string XmlTypeName {
            get { return "PTZNodeExtension"; }
        }

        protected override string XmlTypeNamespace {
            get { return "http://www.onvif.org/ver10/schema"; }
        }

        /// <summary>
        /// Raw elements are always written before the typed children, whatever their position in
        /// the input, which follows Order 0 for Any.
        /// </summary>
        protected override void WriteXmlContent(IXmlWriter writer) {
            writer.WriteAny(this.anyField);
            writer.WriteElement("http://www.onvif.org/ver10/schema", "SupportedPresetTour", this.supportedPresetTourField, "http://www.onvif.org/ver10/schema", "PTZPresetTourSupported");
            writer.WriteElement("http://www.onvif.org/ver10/schema", "Extension", this.extensionField, "http://www.onvif.org/ver10/schema", "PTZNodeExtension2");
        }

        /// <summary>
        /// There is no fallback to the base class and no false return. A known name in a foreign
        /// namespace breaks out of the switch and, like any unknown element, is captured whole in
        /// anyField. Example: an Extension element in another namespace ends up in Any, not in the
        /// Extension property.
        /// </summary>
        protected override bool ReadXmlElement(IXmlReader reader) {
            switch (reader.LocalName) {
                case "SupportedPresetTour":
                    if (reader.NamespaceUri != "http://www.onvif.org/ver10/schema") break;
                    this.supportedPresetTourField = reader.ReadElementObject<PTZPresetTourSupported>(() => new PTZPresetTourSupported());
                    return true;
                case "Extension":
                    if (reader.NamespaceUri != "http://www.onvif.org/ver10/schema") break;
                    this.extensionField = reader.ReadElementObject<PTZNodeExtension2>(() => new PTZNodeExtension2());
                    return true;
            }
            reader.Append(ref this.anyField, reader.ReadAnyElement());
            return true;
        }

        /// <summary>
        /// Trims the array that Append grew while child elements were read.
        /// </summary>
        protected override void EndXmlRead(IXmlReader reader) {
            reader.Trim(ref this.anyField);
        }

        /// <summary>
        /// Builds the member table on first use and caches it in s_xmlMembers for all instances.
        /// </summary>
        public static IReadOnlyList<XmlMember> GetXmlMembers() {
            return LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);
        }

        public override IReadOnlyList<XmlMember> XmlMembers {
            get { return GetXmlMembers(); }
        }

        public override XmlContract CreateXmlInstance() {
            return new PTZNodeExtension();
        }

        /// <summary>
        /// Lists the three members with orders 0 to 2. The table is returned as is, with no base
        /// list combined in.
        /// </summary>
        private static XmlMember[] BuildXmlMembers() {
            return new XmlMember[] {
                new XmlMember("Any", XmlMemberKind.AnyElement, typeof(XmlElement[]), typeof(XmlElement), XmlValueKind.XmlElement, array: true, elementName: "", elementNamespace: default!, elementOrder: 0, obj: false, getter: obj => ((PTZNodeExtension)obj).Any, setter: (obj, value) => ((PTZNodeExtension)obj).Any = (XmlElement[])value, defaultIfEmpty: () => Array.Empty<XmlElement>(), createEmptyArray: static len => new XmlElement[len]),
                new XmlMember("SupportedPresetTour", XmlMemberKind.Element, typeof(PTZPresetTourSupported), typeof(PTZPresetTourSupported), XmlValueKind.Contract, array: false, elementName: "SupportedPresetTour", elementNamespace: "http://www.onvif.org/ver10/schema", elementOrder: 1, obj: true, getter: obj => ((PTZNodeExtension)obj).SupportedPresetTour, setter: (obj, value) => ((PTZNodeExtension)obj).SupportedPresetTour = (PTZPresetTourSupported)value, defaultIfEmpty: () => new PTZPresetTourSupported(), defaultIfMissing: () => new PTZPresetTourSupported()),
                new XmlMember("Extension", XmlMemberKind.Element, typeof(PTZNodeExtension2), typeof(PTZNodeExtension2), XmlValueKind.Contract, array: false, elementName: "Extension", elementNamespace: "http://www.onvif.org/ver10/schema", elementOrder: 2, obj: true, getter: obj => ((PTZNodeExtension)obj).Extension, setter: (obj, value) => ((PTZNodeExtension)obj).Extension = (PTZNodeExtension2)value, defaultIfEmpty: () => new PTZNodeExtension2(), defaultIfMissing: () => new PTZNodeExtension2()),
            };
        }
    }
}
