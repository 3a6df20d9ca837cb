/*
 * Maps the ONVIF PTZNode schema type to and from XML as a subtype of DeviceEntity. It does this
 * twice over: with hand-written read and write overrides, and with a member table that describes
 * the same layout. Writing runs the base attributes and content first, then this type's own
 * attributes and elements in schema order. Reading dispatches on the reader's local name and
 * namespace, falls back to DeviceEntity, and ends in EndXmlRead, which trims the arrays that
 * Append grew. The Specified flags link both directions: reading an optional attribute sets its
 * flag, and writing emits that attribute only while the flag is true.
 */
using SharpOnvifCommon.Xml;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Xml;

namespace SharpOnvifCommon.Onvif
{
    [System.Xml.Serialization.XmlType(Namespace = "http://www.onvif.org/ver10/schema")]
    public class PTZNode : DeviceEntity {
        
        private string nameField;
        
        private PTZSpaces supportedPTZSpacesField;
        
        private int maximumNumberOfPresetsField;
        
        private bool homeSupportedField;
        
        private string[] auxiliaryCommandsField;
        
        private PTZNodeExtension extensionField;
        
        private bool fixedHomePositionField;
        
        /// <summary>
        /// Set when FixedHomePosition was read from XML or set by a caller; while false, the
        /// attribute is left out on write even if fixedHomePositionField is true.
        /// </summary>
        private bool fixedHomePositionFieldSpecified;
        
        private bool geoMoveField;
        
        /// <summary>
        /// Same role for GeoMove: it decides whether that attribute is written at all.
        /// </summary>
        private bool geoMoveFieldSpecified;
        
        /// <summary>
        /// Collects attributes that neither this class nor DeviceEntity claims, so
        /// WriteXmlAttributes can emit them again through WriteAnyAttributes.
        /// </summary>
        private System.Xml.XmlAttribute[] anyAttrField;

        /// <summary>
        /// Member table shared by every PTZNode instance; it stays null until GetXmlMembers first
        /// runs.
        /// </summary>
        private static XmlMember[] s_xmlMembers;
        
        [System.Xml.Serialization.XmlElement(Order = 0)]
        public string Name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElement(Order = 1)]
        public PTZSpaces SupportedPTZSpaces {
            get {
                return this.supportedPTZSpacesField;
            }
            set {
                this.supportedPTZSpacesField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElement(Order = 2)]
        public int MaximumNumberOfPresets {
            get {
                return this.maximumNumberOfPresetsField;
            }
            set {
                this.maximumNumberOfPresetsField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElement(Order = 3)]
        public bool HomeSupported {
            get {
                return this.homeSupportedField;
            }
            set {
                this.homeSupportedField = value;
            }
        }
        
        /// <summary>
        /// Each array entry maps to its own repeated AuxiliaryCommands element, not to a wrapper
        /// element holding them all.
        /// </summary>
        [System.Xml.Serialization.XmlElement("AuxiliaryCommands", Order = 4)]
        public string[] AuxiliaryCommands {
            get {
                return this.auxiliaryCommandsField;
            }
            set {
                this.auxiliaryCommandsField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElement(Order = 5)]
        public PTZNodeExtension Extension {
            get {
                return this.extensionField;
            }
            set {
                this.extensionField = value;
            }
        }
        
        /// <summary>
        /// Optional attribute; it is serialized only when FixedHomePositionSpecified is true, which
        /// follows the XmlSerializer Specified convention.
        /// </summary>
        [System.Xml.Serialization.XmlAttribute()]
        public bool FixedHomePosition {
            get {
                return this.fixedHomePositionField;
            }
            set {
                this.fixedHomePositionField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnore()]
        public bool FixedHomePositionSpecified {
            get {
                return this.fixedHomePositionFieldSpecified;
            }
            set {
                this.fixedHomePositionFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttribute()]
        public bool GeoMove {
            get {
                return this.geoMoveField;
            }
            set {
                this.geoMoveField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnore()]
        public bool GeoMoveSpecified {
            get {
                return this.geoMoveFieldSpecified;
            }
            set {
                this.geoMoveFieldSpecified = value;
            }
        }
        
        /// <summary>
        /// Receives any attribute not bound to a named property.
        /// </summary>
        [System.Xml.Serialization.XmlAnyAttribute()]
        public System.Xml.XmlAttribute[] AnyAttr {
            get {
                return this.anyAttrField;
            }
            set {
                this.anyAttrField = value;
            }
        }

        /// <summary>
        /// This name and the namespace below identify the contract as PTZNode in the same ONVIF
        /// schema namespace given on the XmlType attribute.
        /// </summary>
        protected override string XmlTypeName {
            get { return "PTZNode"; }
        }

        protected override string XmlTypeNamespace {
            get { return "http://www.onvif.org/ver10/schema"; }
        }

        /// <summary>
        /// Base attributes are written before this type's own. The two boolean attributes are
        /// emitted only when their Specified flags are set, so an explicit false stays distinct
        /// from an absent attribute. Extra attributes from anyAttrField go last.
        /// </summary>
        protected override void WriteXmlAttributes(IXmlWriter writer) {
            base.WriteXmlAttributes(writer);
            if (this.fixedHomePositionFieldSpecified) {
                writer.WriteAttributeString((string)null, "FixedHomePosition", writer.ToXml(this.fixedHomePositionField));
            }
            if (this.geoMoveFieldSpecified) {
                writer.WriteAttributeString((string)null, "GeoMove", writer.ToXml(this.geoMoveField));
            }
            writer.WriteAnyAttributes(this.anyAttrField);
        }

        /// <summary>
        /// Writes base content first, then the elements in the order of the XmlElement Order values
        /// 0 to 5. MaximumNumberOfPresets and HomeSupported are always written, even at 0 or false.
        /// AuxiliaryCommands writes nothing when its array is null.
        /// </summary>
        protected override void WriteXmlContent(IXmlWriter writer) {
            base.WriteXmlContent(writer);
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "Name", this.nameField);
            writer.WriteElement("http://www.onvif.org/ver10/schema", "SupportedPTZSpaces", this.supportedPTZSpacesField, "http://www.onvif.org/ver10/schema", "PTZSpaces");
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "MaximumNumberOfPresets", writer.ToXml(this.maximumNumberOfPresetsField));
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "HomeSupported", writer.ToXml(this.homeSupportedField));
            // Example: an array of two strings produces two AuxiliaryCommands elements, one per
            // entry, in array order.
            if ((this.auxiliaryCommandsField != null)) {
                int i = 0;
                for (; (i < this.auxiliaryCommandsField.Length); i = (i + 1)) {
                    writer.WriteElementString("http://www.onvif.org/ver10/schema", "AuxiliaryCommands", this.auxiliaryCommandsField[i]);
                }
            }
            writer.WriteElement("http://www.onvif.org/ver10/schema", "Extension", this.extensionField, "http://www.onvif.org/ver10/schema", "PTZNodeExtension");
        }

        /// <summary>
        /// Claims FixedHomePosition or GeoMove only when the attribute has no namespace, and
        /// records its presence through the Specified flag. Any other attribute goes to
        /// DeviceEntity; if the base declines it, the attribute is appended to anyAttrField. This
        /// method therefore always returns true.
        /// </summary>
        protected override bool ReadXmlAttribute(IXmlReader reader) {
            switch (reader.LocalName) {
                case "FixedHomePosition":
                    // An attribute with the same local name in some other namespace skips this
                    // branch and lands in anyAttrField, unless the base class takes it.
                    if ((string.IsNullOrEmpty(reader.NamespaceUri) == true)) {
                        this.fixedHomePositionField = reader.ToBoolean(reader.AttributeValue);
                        this.fixedHomePositionFieldSpecified = true;
                        return true;
                    }
                    break;
                case "GeoMove":
                    if ((string.IsNullOrEmpty(reader.NamespaceUri) == true)) {
                        this.geoMoveField = reader.ToBoolean(reader.AttributeValue);
                        this.geoMoveFieldSpecified = true;
                        return true;
                    }
                    break;
            }
            if (base.ReadXmlAttribute(reader)) {
                return true;
            }
            reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
            return true;
        }

        /// <summary>
        /// Matches children by local name and requires the ONVIF schema namespace. A matching name
        /// in another namespace breaks out of the switch and is offered to DeviceEntity. If neither
        /// claims the element, the method returns false and leaves it to the caller, unlike the
        /// attribute path, which keeps every unknown attribute.
        /// </summary>
        protected override bool ReadXmlElement(IXmlReader reader) {
            switch (reader.LocalName) {
                case "Name":
                    if (reader.NamespaceUri != "http://www.onvif.org/ver10/schema") break;
                    this.nameField = reader.ReadElementText();
                    return true;
                case "SupportedPTZSpaces":
                    if (reader.NamespaceUri != "http://www.onvif.org/ver10/schema") break;
                    this.supportedPTZSpacesField = reader.ReadElementObject<PTZSpaces>(() => new PTZSpaces());
                    return true;
                case "MaximumNumberOfPresets":
                    if (reader.NamespaceUri != "http://www.onvif.org/ver10/schema") break;
                    this.maximumNumberOfPresetsField = reader.ToInt32(reader.ReadElementText());
                    return true;
                case "HomeSupported":
                    if (reader.NamespaceUri != "http://www.onvif.org/ver10/schema") break;
                    this.homeSupportedField = reader.ToBoolean(reader.ReadElementText());
                    return true;
                // Repeated AuxiliaryCommands elements accumulate: each one appends its text, so
                // three such elements give three entries.
                case "AuxiliaryCommands":
                    if (reader.NamespaceUri != "http://www.onvif.org/ver10/schema") break;
                    reader.Append(ref this.auxiliaryCommandsField, reader.ReadElementText());
                    return true;
                case "Extension":
                    if (reader.NamespaceUri != "http://www.onvif.org/ver10/schema") break;
                    this.extensionField = reader.ReadElementObject<PTZNodeExtension>(() => new PTZNodeExtension());
                    return true;
            }
            if (base.ReadXmlElement(reader)) {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Finishes the base first. Trim is then applied to both fields filled by Append, once
        /// every repeated element and extra attribute has been seen.
        /// </summary>
        protected override void EndXmlRead(IXmlReader reader) {
            base.EndXmlRead(reader);
            reader.Trim(ref this.auxiliaryCommandsField);
            reader.Trim(ref this.anyAttrField);
        }

        /// <summary>
        /// LazyInitializer builds the table on the first call and stores it in s_xmlMembers. If
        /// threads race, BuildXmlMembers may run more than once, but every caller receives the
        /// single array that was stored.
        /// </summary>
        public static IReadOnlyList<XmlMember> GetXmlMembers() {
            return LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);
        }

        /// <summary>
        /// Instance access to the same static table, so all PTZNode objects share one member list.
        /// </summary>
        public override IReadOnlyList<XmlMember> XmlMembers {
            get { return GetXmlMembers(); }
        }

        /// <summary>
        /// Factory that returns a new, empty PTZNode; none of this instance's data is carried over.
        /// </summary>
        public override XmlContract CreateXmlInstance() {
            return new PTZNode();
        }

        /// <summary>
        /// Describes each serialized member: its XML kind, CLR and item types, element name,
        /// namespace, order, accessors and default factories. It mirrors what the hand-written read
        /// and write overrides do.
        /// </summary>
        private static XmlMember[] BuildXmlMembers() {
            // Element entries carry orders 0 to 5, as on the properties. The two attribute entries
            // also carry Specified accessors, and the array entries supply createEmptyArray.
            // Attribute entries have no namespace, matching the empty-namespace check in
            // ReadXmlAttribute.
            XmlMember[] members = new XmlMember[] {
                new XmlMember("Name", XmlMemberKind.Element, typeof(string), typeof(string), XmlValueKind.Primitive, false, "Name", "http://www.onvif.org/ver10/schema", 0, obj: true, getter: obj => ((PTZNode)obj).Name, setter: (obj, value) => ((PTZNode)obj).Name = (string)value),
                new XmlMember("SupportedPTZSpaces", XmlMemberKind.Element, typeof(PTZSpaces), typeof(PTZSpaces), XmlValueKind.Contract, array: false, elementName: "SupportedPTZSpaces", elementNamespace: "http://www.onvif.org/ver10/schema", elementOrder: 1, obj: false, getter: obj => ((PTZNode)obj).SupportedPTZSpaces, setter: (obj, value) => ((PTZNode)obj).SupportedPTZSpaces = (PTZSpaces)value, defaultIfEmpty: () => new PTZSpaces(), defaultIfMissing: () => new PTZSpaces()),
                new XmlMember("MaximumNumberOfPresets", XmlMemberKind.Element, typeof(int), typeof(int), XmlValueKind.Primitive, array: false, elementName: "MaximumNumberOfPresets", elementNamespace: "http://www.onvif.org/ver10/schema", elementOrder: 2, obj: false, getter: obj => ((PTZNode)obj).MaximumNumberOfPresets, setter: (obj, value) => ((PTZNode)obj).MaximumNumberOfPresets = (int)value, defaultIfEmpty: () => 0, defaultIfMissing: () => 0),
                new XmlMember("HomeSupported", XmlMemberKind.Element, typeof(bool), typeof(bool), XmlValueKind.Primitive, array: false, elementName: "HomeSupported", elementNamespace: "http://www.onvif.org/ver10/schema", elementOrder: 3, obj: false, getter: obj => ((PTZNode)obj).HomeSupported, setter: (obj, value) => ((PTZNode)obj).HomeSupported = (bool)value, defaultIfEmpty: () => false, defaultIfMissing: () => false),
                new XmlMember("AuxiliaryCommands", XmlMemberKind.Element, typeof(string[]), typeof(string), XmlValueKind.Primitive, array: true, elementName: "AuxiliaryCommands", elementNamespace: "http://www.onvif.org/ver10/schema", elementOrder: 4, obj: true, getter: obj => ((PTZNode)obj).AuxiliaryCommands, setter: (obj, value) => ((PTZNode)obj).AuxiliaryCommands = (string[])value, defaultIfEmpty: () => Array.Empty<string>(), createEmptyArray: static len => new string[len]),
                new XmlMember("Extension", XmlMemberKind.Element, typeof(PTZNodeExtension), typeof(PTZNodeExtension), XmlValueKind.Contract, array: false, elementName: "Extension", elementNamespace: "http://www.onvif.org/ver10/schema", elementOrder: 5, obj: true, getter: obj => ((PTZNode)obj).Extension, setter: (obj, value) => ((PTZNode)obj).Extension = (PTZNodeExtension)value, defaultIfEmpty: () => new PTZNodeExtension(), defaultIfMissing: () => new PTZNodeExtension()),
                new XmlMember("FixedHomePosition", XmlMemberKind.Attribute, typeof(bool), typeof(bool), XmlValueKind.Primitive, array: false, elementName: "FixedHomePosition", elementNamespace: default!, elementOrder: 0, obj: true, getter: obj => ((PTZNode)obj).FixedHomePosition, setter: (obj, value) => ((PTZNode)obj).FixedHomePosition = (bool)value, getterSpecified: obj => ((PTZNode)obj).FixedHomePositionSpecified, setterSpecified: (obj, value) => ((PTZNode)obj).FixedHomePositionSpecified = (bool)value, defaultIfEmpty: () => false, defaultIfMissing: () => false),
                new XmlMember("GeoMove", XmlMemberKind.Attribute, typeof(bool), typeof(bool), XmlValueKind.Primitive, array: false, elementName: "GeoMove", elementNamespace: default!, elementOrder: 0, obj: true, getter: obj => ((PTZNode)obj).GeoMove, setter: (obj, value) => ((PTZNode)obj).GeoMove = (bool)value, getterSpecified: obj => ((PTZNode)obj).GeoMoveSpecified, setterSpecified: (obj, value) => ((PTZNode)obj).GeoMoveSpecified = (bool)value, defaultIfEmpty: () => false, defaultIfMissing: () => false),
                new XmlMember("AnyAttr", XmlMemberKind.AnyAttribute, typeof(XmlAttribute[]), typeof(XmlAttribute), XmlValueKind.XmlAttribute, array: true, elementName: "", elementNamespace: default!, elementOrder: 0, obj: true, getter: obj => ((PTZNode)obj).AnyAttr, setter: (obj, value) => ((PTZNode)obj).AnyAttr = (XmlAttribute[])value, defaultIfEmpty: () => Array.Empty<XmlAttribute>(), createEmptyArray: static len => new XmlAttribute[len]),
            };
            // DeviceEntity's members come first in the combined list, matching the base-first
            // order used when writing.
            return XmlMember.Combine(DeviceEntity.GetXmlMembers(), members);
        }
    }
}
