/*
 * Maps a set of ONVIF schema PTZ types to and from XML by hand, with each class overriding the
 * same hooks of its XmlContract base. Writing goes through WriteXmlAttributes, then
 * WriteXmlContent, which emits child elements in a fixed order. Reading goes through
 * ReadXmlAttribute and ReadXmlElement, called once per attribute or child element and dispatching
 * on local name plus namespace, and then EndXmlRead runs Trim on each array that Append built up
 * one item at a time. Optional values use a paired Specified flag: reading sets the flag, and
 * writing emits the value only when the flag is true. Open-content arrays (Any, AnyAttr) collect
 * whatever the class does not recognise, so those parts round-trip.
 */
namespace SharpOnvifCommon.Onvif
{
    using System;
    using System.Xml.Schema;
    using System.Xml.Serialization;
    using System.Linq;
    using SharpOnvifCommon.Xml;

    /// <summary>
    /// Pure open-content wrapper: it has no typed members, so every child element goes into Any on
    /// read and comes back out from Any on write.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public class PTZConfigurationOptions2 : XmlContract
    {

        private System.Xml.XmlElement[] anyField;

        [System.Xml.Serialization.XmlAnyElementAttribute(Namespace="http://www.onvif.org/ver10/schema", Order=0)]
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
        /// <summary>
        /// XmlTypeName and XmlTypeNamespace give the name and namespace that the base uses for this
        /// type; every class here follows the same pattern with its own name.
        /// </summary>
        protected override string XmlTypeName => nameof(PTZConfigurationOptions2);
        protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

        protected override void WriteXmlContent(IXmlWriter writer)
        {
            writer.WriteAny(this.anyField);
        }

        /// <summary>
        /// Accepts every child element whatever its name or namespace, so it always returns true;
        /// the Namespace given in the attribute above is not checked here.
        /// </summary>
        protected override bool ReadXmlElement(IXmlReader reader)
        {
            reader.Append(ref this.anyField, reader.ReadAnyElement());
            return true;
        }

        /// <summary>
        /// Append grows anyField one element at a time during the read, and this hook runs Trim on
        /// it once the read finishes.
        /// </summary>
        protected override void EndXmlRead(IXmlReader reader)
        {
            reader.Trim(ref this.anyField);
        }
    }

    /// <summary>
    /// Status and Position are required booleans that are always written, even when false, while
    /// FieldOfView is optional and hangs on its Specified flag.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public class PTZFilter : XmlContract
    {

        private bool statusField;

        private bool positionField;

        private bool fieldOfViewField;

        /// <summary>
        /// Tracks whether FieldOfView was present. Setting FieldOfView alone does not set this, so
        /// a caller must also set FieldOfViewSpecified = true or the element is left out on write.
        /// </summary>
        private bool fieldOfViewFieldSpecified;

        private System.Xml.XmlAttribute[] anyAttrField;

        [System.Xml.Serialization.XmlElement(Order=0)]
        public bool Status
        {
            get
            {
                return this.statusField;
            }
            set
            {
                this.statusField = value;
            }
        }

        [System.Xml.Serialization.XmlElement(Order=1)]
        public bool Position
        {
            get
            {
                return this.positionField;
            }
            set
            {
                this.positionField = value;
            }
        }

        [System.Xml.Serialization.XmlElement(Order=2)]
        public bool FieldOfView
        {
            get
            {
                return this.fieldOfViewField;
            }
            set
            {
                this.fieldOfViewField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool FieldOfViewSpecified
        {
            get
            {
                return this.fieldOfViewFieldSpecified;
            }
            set
            {
                this.fieldOfViewFieldSpecified = value;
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
        protected override string XmlTypeName => nameof(PTZFilter);
        protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

        protected override void WriteXmlAttributes(IXmlWriter writer)
        {
            writer.WriteAnyAttributes(this.anyAttrField);
        }

        /// <summary>
        /// Element order is fixed as Status, Position, FieldOfView whatever order was read; for
        /// example Status = true, Position = false, FieldOfViewSpecified = false writes only the
        /// first two elements.
        /// </summary>
        protected override void WriteXmlContent(IXmlWriter writer)
        {
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "Status", writer.ToXml(this.statusField));
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "Position", writer.ToXml(this.positionField));
            if (this.fieldOfViewFieldSpecified)
            {
                writer.WriteElementString("http://www.onvif.org/ver10/schema", "FieldOfView", writer.ToXml(this.fieldOfViewField));
            }
        }
        /// <summary>
        /// This class has no named attributes, so every attribute is kept in AnyAttr and the method
        /// always returns true.
        /// </summary>
        protected override bool ReadXmlAttribute(IXmlReader reader)
        {
            reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
            return true;
        }

        /// <summary>
        /// Each known element is matched only in the ONVIF schema namespace; an element with the
        /// same local name in another namespace falls to the default branch. A repeated element
        /// overwrites the earlier value, so the last one wins.
        /// </summary>
        protected override bool ReadXmlElement(IXmlReader reader)
        {
            switch (reader.LocalName)
            {
                case "Status" when reader.NamespaceUri == "http://www.onvif.org/ver10/schema":
                    this.statusField = reader.ToBoolean(reader.ReadElementText());
                    return true;
                case "Position" when reader.NamespaceUri == "http://www.onvif.org/ver10/schema":
                    this.positionField = reader.ToBoolean(reader.ReadElementText());
                    return true;
                // Only this optional member flips its Specified flag on read, so a document that
                // omits FieldOfView leaves FieldOfViewSpecified false and the element stays absent
                // on the next write.
                case "FieldOfView" when reader.NamespaceUri == "http://www.onvif.org/ver10/schema":
                    this.fieldOfViewField = reader.ToBoolean(reader.ReadElementText());
                    this.fieldOfViewFieldSpecified = true;
                    return true;
                // Unknown child elements are reported as not handled instead of being stored,
                // since this class has no Any element array.
                default:
                    return false;
            }
        }

        /// <summary>
        /// Only the attribute array needs trimming here, because unknown elements are never
        /// collected.
        /// </summary>
        protected override void EndXmlRead(IXmlReader reader)
        {
            reader.Trim(ref this.anyAttrField);
        }
    }

    /// <summary>
    /// Both members are optional enum values with Specified flags. There is no attribute handling
    /// or open content, so unknown attributes and elements are not kept by this class.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public class PTZMoveStatus : XmlContract
    {

        private MoveStatus panTiltField;

        private bool panTiltFieldSpecified;

        private MoveStatus zoomField;

        private bool zoomFieldSpecified;

        [System.Xml.Serialization.XmlElement(Order=0)]
        public MoveStatus PanTilt
        {
            get
            {
                return this.panTiltField;
            }
            set
            {
                this.panTiltField = value;
            }
        }

        /// <summary>
        /// Must be set to true with PanTilt for the value to be written, because a default
        /// MoveStatus cannot be told apart from "absent" by the value alone.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool PanTiltSpecified
        {
            get
            {
                return this.panTiltFieldSpecified;
            }
            set
            {
                this.panTiltFieldSpecified = value;
            }
        }

        [System.Xml.Serialization.XmlElement(Order=1)]
        public MoveStatus Zoom
        {
            get
            {
                return this.zoomField;
            }
            set
            {
                this.zoomField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ZoomSpecified
        {
            get
            {
                return this.zoomFieldSpecified;
            }
            set
            {
                this.zoomFieldSpecified = value;
            }
        }
        protected override string XmlTypeName => nameof(PTZMoveStatus);
        protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

        /// <summary>
        /// Enums pass through EnumXml in both directions. For example, a document holding only
        /// &lt;Zoom&gt; reads back with ZoomSpecified true and PanTiltSpecified false, and writes
        /// out again with Zoom alone.
        /// </summary>
        protected override void WriteXmlContent(IXmlWriter writer)
        {
            if (this.panTiltFieldSpecified)
            {
                writer.WriteElementString("http://www.onvif.org/ver10/schema", "PanTilt", EnumXml.ToXml(this.panTiltField));
            }
            if (this.zoomFieldSpecified)
            {
                writer.WriteElementString("http://www.onvif.org/ver10/schema", "Zoom", EnumXml.ToXml(this.zoomField));
            }
        }

        /// <summary>
        /// Parsing goes through EnumXml.ParseMoveStatus; how it treats text outside the known
        /// values is decided there.
        /// </summary>
        protected override bool ReadXmlElement(IXmlReader reader)
        {
            switch (reader.LocalName)
            {
                case "PanTilt" when reader.NamespaceUri == "http://www.onvif.org/ver10/schema":
                    this.panTiltField = EnumXml.ParseMoveStatus(reader.ReadElementText());
                    this.panTiltFieldSpecified = true;
                    return true;
                case "Zoom" when reader.NamespaceUri == "http://www.onvif.org/ver10/schema":
                    this.zoomField = EnumXml.ParseMoveStatus(reader.ReadElementText());
                    this.zoomFieldSpecified = true;
                    return true;
                // Anything other than PanTilt or Zoom in the schema namespace is reported as not
                // handled.
                default:
                    return false;
            }
        }
    }

    /// <summary>
    /// Extends DeviceEntity and chains to it on every hook, so the base's attributes and content
    /// come before this type's own. Two optional attributes use Specified flags, and
    /// AuxiliaryCommands is a repeated element held as a string array.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public class PTZNode : DeviceEntity
    {

        private string nameField;

        private PTZSpaces supportedPTZSpacesField;

        private int maximumNumberOfPresetsField;

        private bool homeSupportedField;

        /// <summary>
        /// Holds one string per &lt;AuxiliaryCommands&gt; element, in document order; null means
        /// none were read or set.
        /// </summary>
        private string[] auxiliaryCommandsField;

        private PTZNodeExtension extensionField;

        private bool fixedHomePositionField;

        /// <summary>
        /// Set on read when the FixedHomePosition attribute is seen, and checked on write; assign
        /// it yourself when setting FixedHomePosition in code.
        /// </summary>
        private bool fixedHomePositionFieldSpecified;

        private bool geoMoveField;

        private bool geoMoveFieldSpecified;

        /// <summary>
        /// Collects attributes that neither this class nor DeviceEntity recognises.
        /// </summary>
        private System.Xml.XmlAttribute[] anyAttrField;

        [System.Xml.Serialization.XmlElement(Order=0)]
        public string Name
        {
            get
            {
                return this.nameField;
            }
            set
            {
                this.nameField = value;
            }
        }

        [System.Xml.Serialization.XmlElement(Order=1)]
        public PTZSpaces SupportedPTZSpaces
        {
            get
            {
                return this.supportedPTZSpacesField;
            }
            set
            {
                this.supportedPTZSpacesField = value;
            }
        }

        [System.Xml.Serialization.XmlElement(Order=2)]
        public int MaximumNumberOfPresets
        {
            get
            {
                return this.maximumNumberOfPresetsField;
            }
            set
            {
                this.maximumNumberOfPresetsField = value;
            }
        }

        [System.Xml.Serialization.XmlElement(Order=3)]
        public bool HomeSupported
        {
            get
            {
                return this.homeSupportedField;
            }
            set
            {
                this.homeSupportedField = value;
            }
        }

        [System.Xml.Serialization.XmlElement("AuxiliaryCommands", Order=4)]
        public string[] AuxiliaryCommands
        {
            get
            {
                return this.auxiliaryCommandsField;
            }
            set
            {
                this.auxiliaryCommandsField = value;
            }
        }

        [System.Xml.Serialization.XmlElement(Order=5)]
        public PTZNodeExtension Extension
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

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool FixedHomePosition
        {
            get
            {
                return this.fixedHomePositionField;
            }
            set
            {
                this.fixedHomePositionField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool FixedHomePositionSpecified
        {
            get
            {
                return this.fixedHomePositionFieldSpecified;
            }
            set
            {
                this.fixedHomePositionFieldSpecified = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool GeoMove
        {
            get
            {
                return this.geoMoveField;
            }
            set
            {
                this.geoMoveField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool GeoMoveSpecified
        {
            get
            {
                return this.geoMoveFieldSpecified;
            }
            set
            {
                this.geoMoveFieldSpecified = value;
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
        protected override string XmlTypeName => nameof(PTZNode);
        protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

        /// <summary>
        /// Base attributes go first, then the two optional flags, then AnyAttr. Both named
        /// attributes are written with a null namespace, to match the empty-namespace check used
        /// when reading them.
        /// </summary>
        protected override void WriteXmlAttributes(IXmlWriter writer)
        {
            base.WriteXmlAttributes(writer);
            if (this.fixedHomePositionFieldSpecified)
            {
                writer.WriteAttributeString(null, "FixedHomePosition", writer.ToXml(this.fixedHomePositionField));
            }
            if (this.geoMoveFieldSpecified)
            {
                writer.WriteAttributeString(null, "GeoMove", writer.ToXml(this.geoMoveField));
            }
            // Open attributes go last, so attributes captured on read come back out alongside the
            // named ones.
            writer.WriteAnyAttributes(this.anyAttrField);
        }

        /// <summary>
        /// Calls the base first so the DeviceEntity content comes ahead of Name; moving this call
        /// would change the element order in the output.
        /// </summary>
        protected override void WriteXmlContent(IXmlWriter writer)
        {
            base.WriteXmlContent(writer);
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "Name", this.nameField);
            writer.WriteElement("http://www.onvif.org/ver10/schema", "SupportedPTZSpaces", this.supportedPTZSpacesField, "http://www.onvif.org/ver10/schema", nameof(PTZSpaces));
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "MaximumNumberOfPresets", writer.ToXml(this.maximumNumberOfPresetsField));
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "HomeSupported", writer.ToXml(this.homeSupportedField));
            // A null array writes nothing, and each entry becomes its own element. For example,
            // ["a", "b", "c"] gives three <AuxiliaryCommands> siblings, and reading those back
            // rebuilds the same three-item array.
            if ((this.auxiliaryCommandsField != null))
            {
                for (int c = 0; (c < this.auxiliaryCommandsField.Length); c += 1)
                {
                    writer.WriteElementString("http://www.onvif.org/ver10/schema", "AuxiliaryCommands", this.auxiliaryCommandsField[c]);
                }
            }
            writer.WriteElement("http://www.onvif.org/ver10/schema", "Extension", this.extensionField, "http://www.onvif.org/ver10/schema", nameof(PTZNodeExtension));
        }
        /// <summary>
        /// The named attributes are matched only when they carry no namespace. Anything else goes
        /// to DeviceEntity first and, if the base declines it, into AnyAttr, so this method always
        /// returns true.
        /// </summary>
        protected override bool ReadXmlAttribute(IXmlReader reader)
        {
            switch (reader.LocalName)
            {
                // For example, FixedHomePosition="true" without a prefix sets the value and its
                // flag. The same local name in another namespace skips this case and ends up in
                // the base or in AnyAttr.
                case "FixedHomePosition" when string.IsNullOrEmpty(reader.NamespaceUri):
                    this.fixedHomePositionField = reader.ToBoolean(reader.AttributeValue);
                    this.fixedHomePositionFieldSpecified = true;
                    return true;
                case "GeoMove" when string.IsNullOrEmpty(reader.NamespaceUri):
                    this.geoMoveField = reader.ToBoolean(reader.AttributeValue);
                    this.geoMoveFieldSpecified = true;
                    return true;
                default:
                    // The base gets first refusal, so attributes it owns are not also copied into
                    // AnyAttr.
                    if (base.ReadXmlAttribute(reader))
                    {
                        return true;
                    }
                    reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
                    return true;
            }
        }

        /// <summary>
        /// Typed children are matched only in the ONVIF schema namespace, and anything else is
        /// handed to DeviceEntity. A repeated single-valued element, such as a second Name,
        /// replaces the earlier value.
        /// </summary>
        protected override bool ReadXmlElement(IXmlReader reader)
        {
            switch (reader.LocalName)
            {
                case "Name" when reader.NamespaceUri == "http://www.onvif.org/ver10/schema":
                    this.nameField = reader.ReadElementText();
                    return true;
                case "SupportedPTZSpaces" when reader.NamespaceUri == "http://www.onvif.org/ver10/schema":
                    this.supportedPTZSpacesField = reader.ReadElementObject(() => new PTZSpaces());
                    return true;
                case "MaximumNumberOfPresets" when reader.NamespaceUri == "http://www.onvif.org/ver10/schema":
                    // ToInt32 turns the element text into the preset limit; how it handles text
                    // that is not an integer is decided by the reader.
                    this.maximumNumberOfPresetsField = reader.ToInt32(reader.ReadElementText());
                    return true;
                case "HomeSupported" when reader.NamespaceUri == "http://www.onvif.org/ver10/schema":
                    this.homeSupportedField = reader.ToBoolean(reader.ReadElementText());
                    return true;
                // Each occurrence is appended rather than assigned, which is how the repeated
                // element builds up the array.
                case "AuxiliaryCommands" when reader.NamespaceUri == "http://www.onvif.org/ver10/schema":
                    reader.Append(ref this.auxiliaryCommandsField, reader.ReadElementText());
                    return true;
                case "Extension" when reader.NamespaceUri == "http://www.onvif.org/ver10/schema":
                    this.extensionField = reader.ReadElementObject(() => new PTZNodeExtension());
                    return true;
                default:
                    return base.ReadXmlElement(reader);
            }
        }

        /// <summary>
        /// Lets the base finish its own read first, then trims the two arrays this class filled
        /// through Append.
        /// </summary>
        protected override void EndXmlRead(IXmlReader reader)
        {
            base.EndXmlRead(reader);
            reader.Trim(ref this.auxiliaryCommandsField);
            reader.Trim(ref this.anyAttrField);
        }
    }

    /// <summary>
    /// Open content comes first here and the default read branch has no namespace check, so every
    /// unknown child in any namespace lands in Any.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public class PTZNodeExtension : XmlContract
    {

        private System.Xml.XmlElement[] anyField;

        private PTZPresetTourSupported supportedPresetTourField;

        private PTZNodeExtension2 extensionField;

        [System.Xml.Serialization.XmlAnyElementAttribute(Order=0)]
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

        [System.Xml.Serialization.XmlElement(Order=1)]
        public PTZPresetTourSupported SupportedPresetTour
        {
            get
            {
                return this.supportedPresetTourField;
            }
            set
            {
                this.supportedPresetTourField = value;
            }
        }

        [System.Xml.Serialization.XmlElement(Order=2)]
        public PTZNodeExtension2 Extension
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
        protected override string XmlTypeName => nameof(PTZNodeExtension);
        protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

        /// <summary>
        /// On write, Any elements always come before SupportedPresetTour and Extension, so elements
        /// that were read in a different position are moved to the front.
        /// </summary>
        protected override void WriteXmlContent(IXmlWriter writer)
        {
            writer.WriteAny(this.anyField);
            writer.WriteElement("http://www.onvif.org/ver10/schema", "SupportedPresetTour", this.supportedPresetTourField, "http://www.onvif.org/ver10/schema", nameof(PTZPresetTourSupported));
            writer.WriteElement("http://www.onvif.org/ver10/schema", "Extension", this.extensionField, "http://www.onvif.org/ver10/schema", nameof(PTZNodeExtension2));
        }

        /// <summary>
        /// SupportedPresetTour and Extension are matched only in the schema namespace; any other
        /// child, including those names in another namespace, goes into Any, so this method always
        /// returns true.
        /// </summary>
        protected override bool ReadXmlElement(IXmlReader reader)
        {
            switch (reader.LocalName)
            {
                case "SupportedPresetTour" when reader.NamespaceUri == "http://www.onvif.org/ver10/schema":
                    this.supportedPresetTourField = reader.ReadElementObject(() => new PTZPresetTourSupported());
                    return true;
                case "Extension" when reader.NamespaceUri == "http://www.onvif.org/ver10/schema":
                    this.extensionField = reader.ReadElementObject(() => new PTZNodeExtension2());
                    return true;
                default:
                    reader.Append(ref this.anyField, reader.ReadAnyElement());
                    return true;
            }
        }

        protected override void EndXmlRead(IXmlReader reader)
        {
            reader.Trim(ref this.anyField);
        }
    }

    /// <summary>
    /// Second-level extension point that carries no typed members, only the Any element array.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public class PTZNodeExtension2 : XmlContract
    {

        private System.Xml.XmlElement[] anyField;

        [System.Xml.Serialization.XmlAnyElementAttribute(Namespace="http://www.onvif.org/ver10/schema", Order=0)]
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
        protected override string XmlTypeName => nameof(PTZNodeExtension2);
        protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

        protected override void WriteXmlContent(IXmlWriter writer)
        {
            writer.WriteAny(this.anyField);
        }

        /// <summary>
        /// Takes every child element regardless of namespace and always reports it handled.
        /// </summary>
        protected override bool ReadXmlElement(IXmlReader reader)
        {
            reader.Append(ref this.anyField, reader.ReadAnyElement());
            return true;
        }

        protected override void EndXmlRead(IXmlReader reader)
        {
            reader.Trim(ref this.anyField);
        }
    }

    /// <summary>
    /// Describes a PTZ range by two vectors and a flag. Unknown elements and attributes are both
    /// kept, and the unknown elements are written after the typed ones.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public class PTZPositionFilter : XmlContract
    {

        /// <summary>
        /// Read as a nested PTZVector object built through ReadElementObject; a repeated
        /// MinPosition replaces the earlier one.
        /// </summary>
        private PTZVector minPositionField;

        private PTZVector maxPositionField;

        private bool enterOrExitField;

        private System.Xml.XmlElement[] anyField;

        private System.Xml.XmlAttribute[] anyAttrField;

        [System.Xml.Serialization.XmlElement(Order=0)]
        public PTZVector MinPosition
        {
            get
            {
                return this.minPositionField;
            }
            set
            {
                this.minPositionField = value;
            }
        }

        [System.Xml.Serialization.XmlElement(Order=1)]
        public PTZVector MaxPosition
        {
            get
            {
                return this.maxPositionField;
            }
            set
            {
                this.maxPositionField = value;
            }
        }

        [System.Xml.Serialization.XmlElement(Order=2)]
        public bool EnterOrExit
        {
            get
            {
                return this.enterOrExitField;
            }
            set
            {
                this.enterOrExitField = value;
            }
        }

        [System.Xml.Serialization.XmlAnyElementAttribute(Order=3)]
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
        protected override string XmlTypeName => nameof(PTZPositionFilter);
        protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

        protected override void WriteXmlAttributes(IXmlWriter writer)
        {
            writer.WriteAnyAttributes(this.anyAttrField);
        }

        /// <summary>
        /// Typed elements come first in a fixed order and Any comes last; EnterOrExit is always
        /// written, even when false.
        /// </summary>
        protected override void WriteXmlContent(IXmlWriter writer)
        {
            writer.WriteElement("http://www.onvif.org/ver10/schema", "MinPosition", this.minPositionField, "http://www.onvif.org/ver10/schema", nameof(PTZVector));
            writer.WriteElement("http://www.onvif.org/ver10/schema", "MaxPosition", this.maxPositionField, "http://www.onvif.org/ver10/schema", nameof(PTZVector));
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "EnterOrExit", writer.ToXml(this.enterOrExitField));
            writer.WriteAny(this.anyField);
        }

        protected override bool ReadXmlAttribute(IXmlReader reader)
        {
            reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
            return true;
        }

        /// <summary>
        /// Matches the three typed children in the schema namespace and stores every other child in
        /// Any, so it always returns true.
        /// </summary>
        protected override bool ReadXmlElement(IXmlReader reader)
        {
            switch (reader.LocalName)
            {
                case "MinPosition" when reader.NamespaceUri == "http://www.onvif.org/ver10/schema":
                    this.minPositionField = reader.ReadElementObject(() => new PTZVector());
                    return true;
                case "MaxPosition" when reader.NamespaceUri == "http://www.onvif.org/ver10/schema":
                    this.maxPositionField = reader.ReadElementObject(() => new PTZVector());
                    return true;
                case "EnterOrExit" when reader.NamespaceUri == "http://www.onvif.org/ver10/schema":
                    this.enterOrExitField = reader.ToBoolean(reader.ReadElementText());
                    return true;
                default:
                    reader.Append(ref this.anyField, reader.ReadAnyElement());
                    return true;
            }
        }

        /// <summary>
        /// Both open-content arrays were grown by Append during the read, so both are trimmed here.
        /// </summary>
        protected override void EndXmlRead(IXmlReader reader)
        {
            reader.Trim(ref this.anyField);
            reader.Trim(ref this.anyAttrField);
        }
    }

    /// <summary>
    /// The preset's identity travels as the unqualified token attribute, while Name and PTZPosition
    /// are child elements; unknown attributes are kept but unknown elements are not.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public class PTZPreset : XmlContract
    {

        private string nameField;

        private PTZVector pTZPositionField;

        private string tokenField;

        private System.Xml.XmlAttribute[] anyAttrField;

        [System.Xml.Serialization.XmlElement(Order=0)]
        public string Name
        {
            get
            {
                return this.nameField;
            }
            set
            {
                this.nameField = value;
            }
        }

        [System.Xml.Serialization.XmlElement(Order=1)]
        public PTZVector PTZPosition
        {
            get
            {
                return this.pTZPositionField;
            }
            set
            {
                this.pTZPositionField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string token
        {
            get
            {
                return this.tokenField;
            }
            set
            {
                this.tokenField = value;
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
        protected override string XmlTypeName => nameof(PTZPreset);
        protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

        /// <summary>
        /// token is written first with a null namespace, matching the read check, which accepts
        /// token only when it carries no namespace.
        /// </summary>
        protected override void WriteXmlAttributes(IXmlWriter writer)
        {
            writer.WriteAttributeString(null, "token", this.tokenField);
            writer.WriteAnyAttributes(this.anyAttrField);
        }

        protected override void WriteXmlContent(IXmlWriter writer)
        {
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "Name", this.nameField);
            writer.WriteElement("http://www.onvif.org/ver10/schema", "PTZPosition", this.pTZPositionField, "http://www.onvif.org/ver10/schema", nameof(PTZVector));
        }

        /// <summary>
        /// Only an unqualified token fills the token property; a token in some namespace is kept in
        /// AnyAttr like any other foreign attribute, so this always returns true.
        /// </summary>
        protected override bool ReadXmlAttribute(IXmlReader reader)
        {
            if (reader.LocalName == "token" && string.IsNullOrEmpty(reader.NamespaceUri))
            {
                this.tokenField = reader.AttributeValue;
                return true;
            }
            reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
            return true;
        }

        /// <summary>
        /// A second Name or PTZPosition replaces the first.
        /// </summary>
        protected override bool ReadXmlElement(IXmlReader reader)
        {
            switch (reader.LocalName)
            {
                case "Name" when reader.NamespaceUri == "http://www.onvif.org/ver10/schema":
                    this.nameField = reader.ReadElementText();
                    return true;
                case "PTZPosition" when reader.NamespaceUri == "http://www.onvif.org/ver10/schema":
                    this.pTZPositionField = reader.ReadElementObject(() => new PTZVector());
                    return true;
                // Unrecognised child elements are reported as not handled, since this class has no
                // Any element array to hold them.
                default:
                    return false;
            }
        }

        protected override void EndXmlRead(IXmlReader reader)
        {
            reader.Trim(ref this.anyAttrField);
        }
    }

    /// <summary>
    /// Extension wrapper made only of open content; every child element is stored and written back
    /// unchanged in order.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public class PTZPresetTourExtension : XmlContract
    {

        private System.Xml.XmlElement[] anyField;

        [System.Xml.Serialization.XmlAnyElementAttribute(Order=0)]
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
        protected override string XmlTypeName => nameof(PTZPresetTourExtension);
        protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

        protected override void WriteXmlContent(IXmlWriter writer)
        {
            writer.WriteAny(this.anyField);
        }

        /// <summary>
        /// Has no namespace or name filter, so this always returns true.
        /// </summary>
        protected override bool ReadXmlElement(IXmlReader reader)
        {
            reader.Append(ref this.anyField, reader.ReadAnyElement());
            return true;
        }

        protected override void EndXmlRead(IXmlReader reader)
        {
            reader.Trim(ref this.anyField);
        }
    }

    /// <summary>
    /// Groups a boolean with two nested option objects. Like PTZPositionFilter, it puts unknown
    /// elements after the typed ones on write and keeps unknown attributes in AnyAttr.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public class PTZPresetTourOptions : XmlContract
    {

        private bool autoStartField;

        private PTZPresetTourStartingConditionOptions startingConditionField;

        private PTZPresetTourSpotOptions tourSpotField;

        private System.Xml.XmlElement[] anyField;

        private System.Xml.XmlAttribute[] anyAttrField;

        [System.Xml.Serialization.XmlElement(Order=0)]
        public bool AutoStart
        {
            get
            {
                return this.autoStartField;
            }
            set
            {
                this.autoStartField = value;
            }
        }

        [System.Xml.Serialization.XmlElement(Order=1)]
        public PTZPresetTourStartingConditionOptions StartingCondition
        {
            get
            {
                return this.startingConditionField;
            }
            set
            {
                this.startingConditionField = value;
            }
        }

        [System.Xml.Serialization.XmlElement(Order=2)]
        public PTZPresetTourSpotOptions TourSpot
        {
            get
            {
                return this.tourSpotField;
            }
            set
            {
                this.tourSpotField = value;
            }
        }

        [System.Xml.Serialization.XmlAnyElementAttribute(Order=3)]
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
        protected override string XmlTypeName => nameof(PTZPresetTourOptions);
        protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

        protected override void WriteXmlAttributes(IXmlWriter writer)
        {
            writer.WriteAnyAttributes(this.anyAttrField);
        }

        /// <summary>
        /// AutoStart is always written, even when false; the two nested objects go through
        /// WriteElement with their schema type names, and Any comes last.
        /// </summary>
        protected override void WriteXmlContent(IXmlWriter writer)
        {
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "AutoStart", writer.ToXml(this.autoStartField));
            writer.WriteElement("http://www.onvif.org/ver10/schema", "StartingCondition", this.startingConditionField, "http://www.onvif.org/ver10/schema", nameof(PTZPresetTourStartingConditionOptions));
            writer.WriteElement("http://www.onvif.org/ver10/schema", "TourSpot", this.tourSpotField, "http://www.onvif.org/ver10/schema", nameof(PTZPresetTourSpotOptions));
            writer.WriteAny(this.anyField);
        }

        protected override bool ReadXmlAttribute(IXmlReader reader)
        {
            reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
            return true;
        }

        /// <summary>
        /// Nested options are built through ReadElementObject with a new instance per element, so a
        /// repeated StartingCondition or TourSpot replaces the earlier object.
        /// </summary>
        protected override bool ReadXmlElement(IXmlReader reader)
        {
            switch (reader.LocalName)
            {
                case "AutoStart" when reader.NamespaceUri == "http://www.onvif.org/ver10/schema":
                    this.autoStartField = reader.ToBoolean(reader.ReadElementText());
                    return true;
                case "StartingCondition" when reader.NamespaceUri == "http://www.onvif.org/ver10/schema":
                    this.startingConditionField = reader.ReadElementObject(() => new PTZPresetTourStartingConditionOptions());
                    return true;
                case "TourSpot" when reader.NamespaceUri == "http://www.onvif.org/ver10/schema":
                    this.tourSpotField = reader.ReadElementObject(() => new PTZPresetTourSpotOptions());
                    return true;
                // Any other child, including a known name in a foreign namespace, is kept in Any,
                // so this method never reports an element as unhandled.
                default:
                    reader.Append(ref this.anyField, reader.ReadAnyElement());
                    return true;
            }
        }

        /// <summary>
        /// Trims both arrays filled through Append during the read.
        /// </summary>
        protected override void EndXmlRead(IXmlReader reader)
        {
            reader.Trim(ref this.anyField);
            reader.Trim(ref this.anyAttrField);
        }
    }
}
