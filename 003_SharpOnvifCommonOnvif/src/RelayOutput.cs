/*
 * Maps the ONVIF RelayOutput schema type to and from XML on top of DeviceEntity. It adds a
 * Properties settings element and open-ended extension elements and attributes. Writing and
 * reading both call the DeviceEntity step first, so inherited content comes before Properties and
 * inherited members are claimed before anything reaches the extension arrays. Elements and
 * attributes that neither type recognizes are kept in Any and AnyAttr rather than rejected. A
 * static member table, built once and shared by all instances, describes the same members for
 * callers that work from metadata.
 */
namespace SharpOnvifCommon.Onvif
{
    using System;
    using System.CodeDom.Compiler;
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using System.Threading;
    using System.Xml;
    using System.Xml.Serialization;


    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.onvif.org/ver10/schema")]
    public class RelayOutput : DeviceEntity
    {

        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public RelayOutputSettings Properties {
            get {
                return this.propertiesField;
            }
            set {
                this.propertiesField = value;
            }
        }

        [System.Xml.Serialization.XmlAnyElementAttribute(Order=1)]
        public System.Xml.XmlElement[] Any {
            get {
                return this.anyField;
            }
            set {
                this.anyField = value;
            }
        }

        [System.Xml.Serialization.XmlAnyAttributeAttribute()]
        public System.Xml.XmlAttribute[] AnyAttr {
            get {
                return this.anyAttrField;
            }
            set {
                this.anyAttrField = value;
            }
        }
        /// <summary>
        /// Null until it is set or read; it is passed to WriteElement as it is on output.
        /// </summary>
        private RelayOutputSettings propertiesField;
        private System.Xml.XmlElement[] anyField;
        private System.Xml.XmlAttribute[] anyAttrField;
        protected override string XmlTypeName { get { return "RelayOutput"; } }
        protected override string XmlTypeNamespace { get { return "http://www.onvif.org/ver10/schema"; } }
        protected override void WriteXmlAttributes(Xml.IXmlWriter writer)
        {
            base.WriteXmlAttributes(writer);
            writer.WriteAnyAttributes(anyAttrField);
        }
        protected override void WriteXmlContent(Xml.IXmlWriter writer)
        {
            // The base content is written first so DeviceEntity's elements come before Properties,
            // and Any comes last, matching Order 0 and 1 on the properties.
            base.WriteXmlContent(writer);
            writer.WriteElement("http://www.onvif.org/ver10/schema", "Properties", propertiesField, "http://www.onvif.org/ver10/schema", "RelayOutputSettings");
            writer.WriteAny(anyField);
        }
        protected override bool ReadXmlAttribute(Xml.IXmlReader reader)
        {
            // Attributes the base type recognizes are consumed there. Every other attribute is
            // appended to anyAttrField, and true is returned either way, so no attribute is
            // reported as unhandled.
            if (base.ReadXmlAttribute(reader)) return true;
            reader.Append(ref anyAttrField, reader.ReadAnyAttribute());
            return true;
        }
        protected override bool ReadXmlElement(Xml.IXmlReader reader)
        {
            switch (reader.LocalName)
            {
                // The guard needs the schema namespace as well as the local name, so a Properties
                // element in another namespace falls to the default branch.
                case "Properties" when reader.NamespaceUri == "http://www.onvif.org/ver10/schema": propertiesField = reader.ReadElementObject<RelayOutputSettings>(() => new RelayOutputSettings()); return true;
                default:
                    // Elements are offered to DeviceEntity before the fallback, so only elements
                    // that neither type knows are appended to anyField.
                    if (base.ReadXmlElement(reader)) return true;
                    reader.Append(ref anyField, reader.ReadAnyElement());
                    return true;
            }
        }
        protected override void EndXmlRead(Xml.IXmlReader reader)
        {
            // The base finishes its own read first. Then both extension arrays go to the reader's
            // Trim by ref, which lets it replace them.
            base.EndXmlRead(reader);
            reader.Trim(ref anyField);
            reader.Trim(ref anyAttrField);
        }

        private static Xml.XmlMember[]? s_xmlMembers;
        /// <summary>
        /// The ?? returns the cached table without locking. Only while s_xmlMembers is still null
        /// does LazyInitializer.EnsureInitialized run BuildXmlMembers and store a single array.
        /// </summary>
        public static IReadOnlyList<Xml.XmlMember> GetXmlMembers() => s_xmlMembers ?? LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers)!;
        public override IReadOnlyList<SharpOnvifCommon.Xml.XmlMember> XmlMembers => GetXmlMembers();
        public override SharpOnvifCommon.Xml.XmlContract CreateXmlInstance() => new RelayOutput();
        /// <summary>
        /// Combines DeviceEntity's members with this type's three, so the table covers inherited
        /// members as well.
        /// </summary>
        private static Xml.XmlMember[] BuildXmlMembers() => Xml.XmlMember.Combine(DeviceEntity.GetXmlMembers(), new Xml.XmlMember[]
        {
            new SharpOnvifCommon.Xml.XmlMember("Properties", SharpOnvifCommon.Xml.XmlMemberKind.Element, typeof(RelayOutputSettings), typeof(RelayOutputSettings), SharpOnvifCommon.Xml.XmlValueKind.Contract,
                false, "Properties", "http://www.onvif.org/ver10/schema", 0, false, o => { return ((RelayOutput)o).Properties; }, (o, v) => { ((RelayOutput)o).Properties = (RelayOutputSettings)v; }, null, null, () => new RelayOutputSettings(), () => new RelayOutputSettings(), null, null, null, null),
            new SharpOnvifCommon.Xml.XmlMember("Any", SharpOnvifCommon.Xml.XmlMemberKind.AnyElement, typeof(System.Xml.XmlElement[]), typeof(System.Xml.XmlElement), SharpOnvifCommon.Xml.XmlValueKind.XmlElement,
                true, "", null, 1, false, o => { return ((RelayOutput)o).Any; }, (o, v) => { ((RelayOutput)o).Any = (System.Xml.XmlElement[])v; }, null, null, () => new System.Xml.XmlElement[] { }, null, n => new System.Xml.XmlElement[n], null, null, null),
            new SharpOnvifCommon.Xml.XmlMember("AnyAttr", SharpOnvifCommon.Xml.XmlMemberKind.AnyAttribute, typeof(System.Xml.XmlAttribute[]), typeof(System.Xml.XmlAttribute), SharpOnvifCommon.Xml.XmlValueKind.XmlAttribute,
                true, "", null, 0, true, o => { return ((RelayOutput)o).AnyAttr; }, (o, v) => { ((RelayOutput)o).AnyAttr = (System.Xml.XmlAttribute[])v; }, null, null, () => new System.Xml.XmlAttribute[] { }, null, n => new System.Xml.XmlAttribute[n], null, null, null),
        });
    }
}
