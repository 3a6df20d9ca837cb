namespace SharpOnvifCommon.Onvif
{
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public class PTZConfiguration : ConfigurationEntity
    {
        private string nodeTokenField;

        private string defaultAbsolutePantTiltPositionSpaceField;

        private string defaultAbsoluteZoomPositionSpaceField;

        private string defaultRelativePanTiltTranslationSpaceField;

        private string defaultRelativeZoomTranslationSpaceField;

        private string defaultContinuousPanTiltVelocitySpaceField;

        private string defaultContinuousZoomVelocitySpaceField;

        private PTZSpeed defaultPTZSpeedField;

        private string defaultPTZTimeoutField;

        private PanTiltLimits panTiltLimitsField;

        private ZoomLimits zoomLimitsField;

        private PTZConfigurationExtension extensionField;

        private int moveRampField;

        private bool moveRampFieldSpecified;

        private int presetRampField;

        private bool presetRampFieldSpecified;

        private int presetTourRampField;

        private bool presetTourRampFieldSpecified;

        private System.Xml.XmlAttribute[] anyAttrField;

        private static SharpOnvifCommon.Xml.XmlMember[] s_xmlMembers;

        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string NodeToken
        {
            get
            {
                return this.nodeTokenField;
            }
            set
            {
                this.nodeTokenField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1, DataType="anyURI")]
        public string DefaultAbsolutePantTiltPositionSpace
        {
            get
            {
                return this.defaultAbsolutePantTiltPositionSpaceField;
            }
            set
            {
                this.defaultAbsolutePantTiltPositionSpaceField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2, DataType="anyURI")]
        public string DefaultAbsoluteZoomPositionSpace
        {
            get
            {
                return this.defaultAbsoluteZoomPositionSpaceField;
            }
            set
            {
                this.defaultAbsoluteZoomPositionSpaceField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3, DataType="anyURI")]
        public string DefaultRelativePanTiltTranslationSpace
        {
            get
            {
                return this.defaultRelativePanTiltTranslationSpaceField;
            }
            set
            {
                this.defaultRelativePanTiltTranslationSpaceField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=4, DataType="anyURI")]
        public string DefaultRelativeZoomTranslationSpace
        {
            get
            {
                return this.defaultRelativeZoomTranslationSpaceField;
            }
            set
            {
                this.defaultRelativeZoomTranslationSpaceField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=5, DataType="anyURI")]
        public string DefaultContinuousPanTiltVelocitySpace
        {
            get
            {
                return this.defaultContinuousPanTiltVelocitySpaceField;
            }
            set
            {
                this.defaultContinuousPanTiltVelocitySpaceField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=6, DataType="anyURI")]
        public string DefaultContinuousZoomVelocitySpace
        {
            get
            {
                return this.defaultContinuousZoomVelocitySpaceField;
            }
            set
            {
                this.defaultContinuousZoomVelocitySpaceField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=7)]
        public PTZSpeed DefaultPTZSpeed
        {
            get
            {
                return this.defaultPTZSpeedField;
            }
            set
            {
                this.defaultPTZSpeedField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=8, DataType="duration")]
        public string DefaultPTZTimeout
        {
            get
            {
                return this.defaultPTZTimeoutField;
            }
            set
            {
                this.defaultPTZTimeoutField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=9)]
        public PanTiltLimits PanTiltLimits
        {
            get
            {
                return this.panTiltLimitsField;
            }
            set
            {
                this.panTiltLimitsField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=10)]
        public ZoomLimits ZoomLimits
        {
            get
            {
                return this.zoomLimitsField;
            }
            set
            {
                this.zoomLimitsField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=11)]
        public PTZConfigurationExtension Extension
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
        public int MoveRamp
        {
            get
            {
                return this.moveRampField;
            }
            set
            {
                this.moveRampField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool MoveRampSpecified
        {
            get
            {
                return this.moveRampFieldSpecified;
            }
            set
            {
                this.moveRampFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int PresetRamp
        {
            get
            {
                return this.presetRampField;
            }
            set
            {
                this.presetRampField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool PresetRampSpecified
        {
            get
            {
                return this.presetRampFieldSpecified;
            }
            set
            {
                this.presetRampFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int PresetTourRamp
        {
            get
            {
                return this.presetTourRampField;
            }
            set
            {
                this.presetTourRampField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool PresetTourRampSpecified
        {
            get
            {
                return this.presetTourRampFieldSpecified;
            }
            set
            {
                this.presetTourRampFieldSpecified = value;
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

        /// <summary>
        /// Gets the member XML metadata for this type.
        /// </summary>
        public static System.Collections.Generic.IReadOnlyList<SharpOnvifCommon.Xml.XmlMember> GetXmlMembers() {
            System.Collections.Generic.IReadOnlyList<SharpOnvifCommon.Xml.XmlMember>
                obj = s_xmlMembers;
            
            if (obj is null) {
                obj = System.Threading.LazyInitializer.EnsureInitialized(
                    ref s_xmlMembers,
                    BuildXmlMembers);
            }

            return obj;
        }

        /// <summary>
        /// Gets the member XML metadata for this type.
        /// </summary>
        public override System.Collections.Generic.IReadOnlyList<SharpOnvifCommon.Xml.XmlMember>
            XmlMembers => GetXmlMembers();

        /// <summary>
        /// Creates a new instance for automatic XML deserialization.
        /// </summary>
        public override SharpOnvifCommon.Xml.XmlContract CreateXmlInstance() {
            return new PTZConfiguration();
        }

        /// <summary>
        /// Builds the member XML metadata for this type.
        /// </summary>
        private static SharpOnvifCommon.Xml.XmlMember[] BuildXmlMembers() {
            SharpOnvifCommon.Xml.XmlMember[] members = new SharpOnvifCommon.Xml.XmlMember[] {
                new SharpOnvifCommon.Xml.XmlMember(
                    "NodeToken",
                    SharpOnvifCommon.Xml.XmlMemberKind.Element,
                    typeof(string),
                    typeof(string),
                    SharpOnvifCommon.Xml.XmlValueKind.Primitive,
                    false,
                    "NodeToken",
                    "http://www.onvif.org/ver10/schema",
                    0,
                    false,
                    o => ((PTZConfiguration)o).NodeToken,
                    (o, v) => ((PTZConfiguration)o).NodeToken = (string)v,
                    null, null, null, null, null, null, null, null),
                new SharpOnvifCommon.Xml.XmlMember(
                    "DefaultAbsolutePantTiltPositionSpace",
                    SharpOnvifCommon.Xml.XmlMemberKind.Element,
                    typeof(string),
                    typeof(string),
                    SharpOnvifCommon.Xml.XmlValueKind.Primitive,
                    false,
                    "DefaultAbsolutePantTiltPositionSpace",
                    "http://www.onvif.org/ver10/schema",
                    1,
                    true,
                    o => ((PTZConfiguration)o).DefaultAbsolutePantTiltPositionSpace,
                    (o, v) => ((PTZConfiguration)o).DefaultAbsolutePantTiltPositionSpace = (string)v,
                    null, null, null, null, null, null, null, null),
                new SharpOnvifCommon.Xml.XmlMember(
                    "DefaultAbsoluteZoomPositionSpace",
                    SharpOnvifCommon.Xml.XmlMemberKind.Element,
                    typeof(string),
                    typeof(string),
                    SharpOnvifCommon.Xml.XmlValueKind.Primitive,
                    false,
                    "DefaultAbsoluteZoomPositionSpace",
                    "http://www.onvif.org/ver10/schema",
                    2,
                    true,
                    o => ((PTZConfiguration)o).DefaultAbsoluteZoomPositionSpace,
                    (o, v) => ((PTZConfiguration)o).DefaultAbsoluteZoomPositionSpace = (string)v,
                    null, null, null, null, null, null, null, null),
                new SharpOnvifCommon.Xml.XmlMember(
                    "DefaultRelativePanTiltTranslationSpace",
                    SharpOnvifCommon.Xml.XmlMemberKind.Element,
                    typeof(string),
                    typeof(string),
                    SharpOnvifCommon.Xml.XmlValueKind.Primitive,
                    false,
                    "DefaultRelativePanTiltTranslationSpace",
                    "http://www.onvif.org/ver10/schema",
                    3,
                    true,
                    o => ((PTZConfiguration)o).DefaultRelativePanTiltTranslationSpace,
                    (o, v) => ((PTZConfiguration)o).DefaultRelativePanTiltTranslationSpace = (string)v,
                    null, null, null, null, null, null, null, null),
                new SharpOnvifCommon.Xml.XmlMember(
                    "DefaultRelativeZoomTranslationSpace",
                    SharpOnvifCommon.Xml.XmlMemberKind.Element,
                    typeof(string),
                    typeof(string),
                    SharpOnvifCommon.Xml.XmlValueKind.Primitive,
                    false,
                    "DefaultRelativeZoomTranslationSpace",
                    "http://www.onvif.org/ver10/schema",
                    4,
                    true,
                    o => ((PTZConfiguration)o).DefaultRelativeZoomTranslationSpace,
                    (o, v) => ((PTZConfiguration)o).DefaultRelativeZoomTranslationSpace = (string)v,
                    null, null, null, null, null, null, null, null),
                new SharpOnvifCommon.Xml.XmlMember(
                    "DefaultContinuousPanTiltVelocitySpace",
                    SharpOnvifCommon.Xml.XmlMemberKind.Element,
                    typeof(string),
                    typeof(string),
                    SharpOnvifCommon.Xml.XmlValueKind.Primitive,
                    false,
                    "DefaultContinuousPanTiltVelocitySpace",
                    "http://www.onvif.org/ver10/schema",
                    5,
                    true,
                    o => ((PTZConfiguration)o).DefaultContinuousPanTiltVelocitySpace,
                    (o, v) => ((PTZConfiguration)o).DefaultContinuousPanTiltVelocitySpace = (string)v,
                    null, null, null, null, null, null, null, null),
                new SharpOnvifCommon.Xml.XmlMember(
                    "DefaultContinuousZoomVelocitySpace",
                    SharpOnvifCommon.Xml.XmlMemberKind.Element,
                    typeof(string),
                    typeof(string),
                    SharpOnvifCommon.Xml.XmlValueKind.Primitive,
                    false,
                    "DefaultContinuousZoomVelocitySpace",
                    "http://www.onvif.org/ver10/schema",
                    6,
                    true,
                    o => ((PTZConfiguration)o).DefaultContinuousZoomVelocitySpace,
                    (o, v) => ((PTZConfiguration)o).DefaultContinuousZoomVelocitySpace = (string)v,
                    null, null, null, null, null, null, null, null),
                new SharpOnvifCommon.Xml.XmlMember(
                    "DefaultPTZSpeed",
                    SharpOnvifCommon.Xml.XmlMemberKind.Element,
                    typeof(PTZSpeed),
                    typeof(PTZSpeed),
                    SharpOnvifCommon.Xml.XmlValueKind.Contract,
                    false,
                    "DefaultPTZSpeed",
                    "http://www.onvif.org/ver10/schema",
                    7,
                    true,
                    o => ((PTZConfiguration)o).DefaultPTZSpeed,
                    (o, v) => ((PTZConfiguration)o).DefaultPTZSpeed = (PTZSpeed)v,
                    null,
                    null,
                    () => new PTZSpeed(),
                    () => new PTZSpeed(),
                    null, null, null, null),
                new SharpOnvifCommon.Xml.XmlMember(
                    "DefaultPTZTimeout",
                    SharpOnvifCommon.Xml.XmlMemberKind.Element,
                    typeof(string),
                    typeof(string),
                    SharpOnvifCommon.Xml.XmlValueKind.Primitive,
                    false,
                    "DefaultPTZTimeout",
                    "http://www.onvif.org/ver10/schema",
                    8,
                    true,
                    o => ((PTZConfiguration)o).DefaultPTZTimeout,
                    (o, v) => ((PTZConfiguration)o).DefaultPTZTimeout = (string)v,
                    null, null, null, null, null, null, null, null),
                new SharpOnvifCommon.Xml.XmlMember(
                    "PanTiltLimits",
                    SharpOnvifCommon.Xml.XmlMemberKind.Element,
                    typeof(PanTiltLimits),
                    typeof(PanTiltLimits),
                    SharpOnvifCommon.Xml.XmlValueKind.Contract,
                    false,
                    "PanTiltLimits",
                    "http://www.onvif.org/ver10/schema",
                    9,
                    true,
                    o => ((PTZConfiguration)o).PanTiltLimits,
                    (o, v) => ((PTZConfiguration)o).PanTiltLimits = (PanTiltLimits)v,
                    null,
                    null,
                    () => new PanTiltLimits(),
                    () => new PanTiltLimits(),
                    null, null, null, null),
                new SharpOnvifCommon.Xml.XmlMember(
                    "ZoomLimits",
                    SharpOnvifCommon.Xml.XmlMemberKind.Element,
                    typeof(ZoomLimits),
                    typeof(ZoomLimits),
                    SharpOnvifCommon.Xml.XmlValueKind.Contract,
                    false,
                    "ZoomLimits",
                    "http://www.onvif.org/ver10/schema",
                    10,
                    true,
                    o => ((PTZConfiguration)o).ZoomLimits,
                    (o, v) => ((PTZConfiguration)o).ZoomLimits = (ZoomLimits)v,
                    null,
                    null,
                    () => new ZoomLimits(),
                    () => new ZoomLimits(),
                    null, null, null, null),
                new SharpOnvifCommon.Xml.XmlMember(
                    "Extension",
                    SharpOnvifCommon.Xml.XmlMemberKind.Element,
                    typeof(PTZConfigurationExtension),
                    typeof(PTZConfigurationExtension),
                    SharpOnvifCommon.Xml.XmlValueKind.Contract,
                    false,
                    "Extension",
                    "http://www.onvif.org/ver10/schema",
                    11,
                    true,
                    o => ((PTZConfiguration)o).Extension,
                    (o, v) => ((PTZConfiguration)o).Extension = (PTZConfigurationExtension)v,
                    null,
                    null,
                    () => new PTZConfigurationExtension(),
                    () => new PTZConfigurationExtension(),
                    null, null, null, null),
                new SharpOnvifCommon.Xml.XmlMember(
                    "MoveRamp",
                    SharpOnvifCommon.Xml.XmlMemberKind.Attribute,
                    typeof(int),
                    typeof(int),
                    SharpOnvifCommon.Xml.XmlValueKind.Primitive,
                    false,
                    "MoveRamp",
                    null,
                    0,
                    true,
                    o => ((PTZConfiguration)o).MoveRamp,
                    (o, v) => ((PTZConfiguration)o).MoveRamp = (int)v,
                    o => ((PTZConfiguration)o).MoveRampSpecified,
                    (o, v) => ((PTZConfiguration)o).MoveRampSpecified = v,
                    () => 0,
                    () => 0,
                    null, null, null, null),
                new SharpOnvifCommon.Xml.XmlMember(
                    "PresetRamp",
                    SharpOnvifCommon.Xml.XmlMemberKind.Attribute,
                    typeof(int),
                    typeof(int),
                    SharpOnvifCommon.Xml.XmlValueKind.Primitive,
                    false,
                    "PresetRamp",
                    null,
                    0,
                    true,
                    o => ((PTZConfiguration)o).PresetRamp,
                    (o, v) => ((PTZConfiguration)o).PresetRamp = (int)v,
                    o => ((PTZConfiguration)o).PresetRampSpecified,
                    (o, v) => ((PTZConfiguration)o).PresetRampSpecified = v,
                    () => 0,
                    () => 0,
                    null, null, null, null),
                new SharpOnvifCommon.Xml.XmlMember(
                    "PresetTourRamp",
                    SharpOnvifCommon.Xml.XmlMemberKind.Attribute,
                    typeof(int),
                    typeof(int),
                    SharpOnvifCommon.Xml.XmlValueKind.Primitive,
                    false,
                    "PresetTourRamp",
                    null,
                    0,
                    true,
                    o => ((PTZConfiguration)o).PresetTourRamp,
                    (o, v) => ((PTZConfiguration)o).PresetTourRamp = (int)v,
                    o => ((PTZConfiguration)o).PresetTourRampSpecified,
                    (o, v) => ((PTZConfiguration)o).PresetTourRampSpecified = v,
                    () => 0,
                    () => 0,
                    null, null, null, null),
                new SharpOnvifCommon.Xml.XmlMember(
                    "AnyAttr",
                    SharpOnvifCommon.Xml.XmlMemberKind.AnyAttribute,
                    typeof(System.Xml.XmlAttribute[]),
                    typeof(System.Xml.XmlAttribute),
                    SharpOnvifCommon.Xml.XmlValueKind.XmlAttribute,
                    true,
                    "",
                    null,
                    0,
                    true,
                    o => ((PTZConfiguration)o).AnyAttr,
                    (o, v) => ((PTZConfiguration)o).AnyAttr = (System.Xml.XmlAttribute[])v,
                    null,
                    null,
                    () => new System.Xml.XmlAttribute[0],
                    null,
                    n => new System.Xml.XmlAttribute[n],
                    null, null, null),
            };

            return SharpOnvifCommon.Xml.XmlMember.Combine(
                ConfigurationEntity.GetXmlMembers(),
                members);
        }

        /// <summary>
        /// The local name of the XML type.
        /// </summary>
        protected override string XmlTypeName =>
            "PTZConfiguration";

        /// <summary>
        /// The namespace URI of the XML type.
        /// </summary>
        protected override string XmlTypeNamespace =>
            "http://www.onvif.org/ver10/schema";

        /// <summary>
        /// Writes this contract's XML attributes.
        /// </summary>
        protected override void WriteXmlAttributes(SharpOnvifCommon.Xml.IXmlWriter writer) {
            base.WriteXmlAttributes(writer);

        if (moveRampFieldSpecified) {
            writer.WriteAttributeString(
                null,
                "MoveRamp",
                writer.ToXml(moveRampField));
        }

        if (presetRampFieldSpecified) {
            writer.WriteAttributeString(
                null,
                "PresetRamp",
                writer.ToXml(presetRampField));
        }

        if (presetTourRampFieldSpecified) {
            writer.WriteAttributeString(
                null,
                "PresetTourRamp",
                writer.ToXml(presetTourRampField));
        }

            writer.WriteAnyAttributes(anyAttrField);
        }

        /// <summary>
        /// Writes this contract's XML content.
        /// </summary>
        protected override void WriteXmlContent(
            SharpOnvifCommon.Xml.IXmlWriter writer) {
            base.WriteXmlContent(writer);

        writer.WriteElementString(
            "http://www.onvif.org/ver10/schema",
            "NodeToken",
            nodeTokenField);

        writer.WriteElementString(
            "http://www.onvif.org/ver10/schema",
            "DefaultAbsolutePantTiltPositionSpace",
            defaultAbsolutePantTiltPositionSpaceField);

        writer.WriteElementString(
            "http://www.onvif.org/ver10/schema",
            "DefaultAbsoluteZoomPositionSpace",
            defaultAbsoluteZoomPositionSpaceField);

        writer.WriteElementString(
            "http://www.onvif.org/ver10/schema",
            "DefaultRelativePanTiltTranslationSpace",
            defaultRelativePanTiltTranslationSpaceField);

        writer.WriteElementString(
            "http://www.onvif.org/ver10/schema",
            "DefaultRelativeZoomTranslationSpace",
            defaultRelativeZoomTranslationSpaceField);

        writer.WriteElementString(
            "http://www.onvif.org/ver10/schema",
            "DefaultContinuousPanTiltVelocitySpace",
            defaultContinuousPanTiltVelocitySpaceField);

        writer.WriteElementString(
            "http://www.onvif.org/ver10/schema",
            "DefaultContinuousZoomVelocitySpace",
            defaultContinuousZoomVelocitySpaceField);

        writer.WriteElement(
            "http://www.onvif.org/ver10/schema",
            "DefaultPTZSpeed",
            defaultPTZSpeedField,
            "http://www.onvif.org/ver10/schema",
            "PTZSpeed");

        writer.WriteElementString(
            "http://www.onvif.org/ver10/schema",
            "DefaultPTZTimeout",
            defaultPTZTimeoutField);

        writer.WriteElement(
            "http://www.onvif.org/ver10/schema",
            "PanTiltLimits",
            panTiltLimitsField,
            "http://www.onvif.org/ver10/schema",
            "PanTiltLimits");

        writer.WriteElement(
            "http://www.onvif.org/ver10/schema",
            "ZoomLimits",
            zoomLimitsField,
            "http://www.onvif.org/ver10/schema",
            "ZoomLimits");

        writer.WriteElement(
            "http://www.onvif.org/ver10/schema",
            "Extension",
            extensionField,
            "http://www.onvif.org/ver10/schema",
            "PTZConfigurationExtension");
        }

        /// <summary>
        /// Reads an XML attribute into this contract.
        /// </summary>
        protected override bool ReadXmlAttribute(SharpOnvifCommon.Xml.IXmlReader reader) {
            switch (reader.LocalName) {
            case "MoveRamp":
        if (string.IsNullOrEmpty(reader.NamespaceUri)) {
            moveRampField = reader.ToInt32(
                reader.AttributeValue);
            moveRampFieldSpecified = true;
            return true;
        }
            break;
            case "PresetRamp":
        if (string.IsNullOrEmpty(reader.NamespaceUri)) {
            presetRampField = reader.ToInt32(
                reader.AttributeValue);
            presetRampFieldSpecified = true;
            return true;
        }
            break;
            case "PresetTourRamp":
        if (string.IsNullOrEmpty(reader.NamespaceUri)) {
            presetTourRampField = reader.ToInt32(
                reader.AttributeValue);
            presetTourRampFieldSpecified = true;
            return true;
        }
            break;
            }

            if (base.ReadXmlAttribute(reader)) {
                return true;
            }

            reader.Append(
                ref anyAttrField,
                reader.ReadAnyAttribute());

            return true;
        }

        /// <summary>
        /// Reads an XML element into this contract.
        /// </summary>
        protected override bool ReadXmlElement(
            SharpOnvifCommon.Xml.IXmlReader reader) {
            switch (reader.LocalName) {
            case "NodeToken":
        if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema") {
            nodeTokenField = reader.ReadElementText();
            return true;
        }
            break;
            case "DefaultAbsolutePantTiltPositionSpace":
        if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema") {
            defaultAbsolutePantTiltPositionSpaceField = reader.ReadElementText();
            return true;
        }
            break;
            case "DefaultAbsoluteZoomPositionSpace":
        if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema") {
            defaultAbsoluteZoomPositionSpaceField = reader.ReadElementText();
            return true;
        }
            break;
            case "DefaultRelativePanTiltTranslationSpace":
        if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema") {
            defaultRelativePanTiltTranslationSpaceField = reader.ReadElementText();
            return true;
        }
            break;
            case "DefaultRelativeZoomTranslationSpace":
        if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema") {
            defaultRelativeZoomTranslationSpaceField = reader.ReadElementText();
            return true;
        }
            break;
            case "DefaultContinuousPanTiltVelocitySpace":
        if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema") {
            defaultContinuousPanTiltVelocitySpaceField = reader.ReadElementText();
            return true;
        }
            break;
            case "DefaultContinuousZoomVelocitySpace":
        if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema") {
            defaultContinuousZoomVelocitySpaceField = reader.ReadElementText();
            return true;
        }
            break;
            case "DefaultPTZSpeed":
        if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema") {
            defaultPTZSpeedField = reader.ReadElementObject(
                () => new PTZSpeed());
            return true;
        }
            break;
            case "DefaultPTZTimeout":
        if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema") {
            defaultPTZTimeoutField = reader.ReadElementText();
            return true;
        }
            break;
            case "PanTiltLimits":
        if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema") {
            panTiltLimitsField = reader.ReadElementObject(
                () => new PanTiltLimits());
            return true;
        }
            break;
            case "ZoomLimits":
        if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema") {
            zoomLimitsField = reader.ReadElementObject(
                () => new ZoomLimits());
            return true;
        }
            break;
            case "Extension":
        if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema") {
            extensionField = reader.ReadElementObject(
                () => new PTZConfigurationExtension());
            return true;
        }
            break;
            }

            if (base.ReadXmlElement(reader)) {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Completes automatic XML deserialization.
        /// </summary>
        protected override void EndXmlRead(
            SharpOnvifCommon.Xml.IXmlReader reader) {
            base.EndXmlRead(reader);
            reader.Trim(ref anyAttrField);
        }
    }
}
