/*
 * Holds eight repeatable lists of space descriptions, an optional Extension and any foreign
 * attributes for the PTZSpaces schema type, and maps them to and from XML. The three absolute,
 * relative and continuous pan/tilt lists use Space2DDescription, while the zoom lists and both
 * speed lists use Space1DDescription. On read, ReadXmlAttribute and ReadXmlElement run once per
 * attribute or child and append into the array fields, and EndXmlRead then hands every array to
 * the reader's Trim. WriteXmlAttributes and WriteXmlContent emit the same data back, with elements
 * in schema order. GetXmlMembers offers a cached descriptor list for generic access to the same
 * fields.
 */
namespace SharpOnvifCommon.Onvif
{
    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public class PTZSpaces : SharpOnvifCommon.Xml.XmlContract
    {
        
        /// <summary>
        /// Each array field stays null when its element never appears in the input, and on write
        /// each entry becomes one sibling element with the field's element name.
        /// </summary>
        private Space2DDescription[] absolutePanTiltPositionSpaceField;
        
        private Space1DDescription[] absoluteZoomPositionSpaceField;
        
        private Space2DDescription[] relativePanTiltTranslationSpaceField;
        
        private Space1DDescription[] relativeZoomTranslationSpaceField;
        
        private Space2DDescription[] continuousPanTiltVelocitySpaceField;
        
        private Space1DDescription[] continuousZoomVelocitySpaceField;
        
        /// <summary>
        /// Typed one-dimensional like the zoom fields, unlike the three other pan/tilt fields,
        /// which are Space2DDescription.
        /// </summary>
        private Space1DDescription[] panTiltSpeedSpaceField;
        
        private Space1DDescription[] zoomSpeedSpaceField;
        
        /// <summary>
        /// A single object rather than an array, so a repeated Extension element on read replaces
        /// the earlier value instead of accumulating.
        /// </summary>
        private PTZSpacesExtension extensionField;
        
        /// <summary>
        /// Collects every attribute on the PTZSpaces element, because ReadXmlAttribute claims all
        /// of them; the type has no named attributes.
        /// </summary>
        private System.Xml.XmlAttribute[] anyAttrField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("AbsolutePanTiltPositionSpace", Order=0)]
        public Space2DDescription[] AbsolutePanTiltPositionSpace
        {
            get
            {
                return this.absolutePanTiltPositionSpaceField;
            }
            // The setter keeps the caller's array reference, so later changes to that array show
            // up in what WriteXmlContent emits.
            set
            {
                this.absolutePanTiltPositionSpaceField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("AbsoluteZoomPositionSpace", Order=1)]
        public Space1DDescription[] AbsoluteZoomPositionSpace
        {
            get
            {
                return this.absoluteZoomPositionSpaceField;
            }
            set
            {
                this.absoluteZoomPositionSpaceField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("RelativePanTiltTranslationSpace", Order=2)]
        public Space2DDescription[] RelativePanTiltTranslationSpace
        {
            get
            {
                return this.relativePanTiltTranslationSpaceField;
            }
            set
            {
                this.relativePanTiltTranslationSpaceField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("RelativeZoomTranslationSpace", Order=3)]
        public Space1DDescription[] RelativeZoomTranslationSpace
        {
            get
            {
                return this.relativeZoomTranslationSpaceField;
            }
            set
            {
                this.relativeZoomTranslationSpaceField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("ContinuousPanTiltVelocitySpace", Order=4)]
        public Space2DDescription[] ContinuousPanTiltVelocitySpace
        {
            get
            {
                return this.continuousPanTiltVelocitySpaceField;
            }
            set
            {
                this.continuousPanTiltVelocitySpaceField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("ContinuousZoomVelocitySpace", Order=5)]
        public Space1DDescription[] ContinuousZoomVelocitySpace
        {
            get
            {
                return this.continuousZoomVelocitySpaceField;
            }
            set
            {
                this.continuousZoomVelocitySpaceField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("PanTiltSpeedSpace", Order=6)]
        public Space1DDescription[] PanTiltSpeedSpace
        {
            get
            {
                return this.panTiltSpeedSpaceField;
            }
            set
            {
                this.panTiltSpeedSpaceField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("ZoomSpeedSpace", Order=7)]
        public Space1DDescription[] ZoomSpeedSpace
        {
            get
            {
                return this.zoomSpeedSpaceField;
            }
            set
            {
                this.zoomSpeedSpaceField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=8)]
        public PTZSpacesExtension Extension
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
        
        /// <remarks/>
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
        /// Descriptor cache shared by all PTZSpaces instances; it is null until GetXmlMembers first
        /// runs.
        /// </summary>
        private static SharpOnvifCommon.Xml.XmlMember[] s_xmlMembers;

        /// <summary>
        /// Schema type name and namespace this contract reports to XmlContract.
        /// </summary>
        protected override string XmlTypeName => "PTZSpaces";

        protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

        /// <summary>
        /// Writes back all attributes held in anyAttrField, including those captured during a read;
        /// this class writes no attributes of its own.
        /// </summary>
        protected override void WriteXmlAttributes(SharpOnvifCommon.Xml.IXmlWriter writer)
        {
            writer.WriteAnyAttributes(this.anyAttrField);
        }

        /// <summary>
        /// Emits children in the schema's Order 0 to 8 sequence no matter what order they were read
        /// in. Each array is written one element per entry, so a ZoomSpeedSpace array with two
        /// entries produces two sibling ZoomSpeedSpace elements. The trailing type name passed to
        /// WriteElement is the item type: Space2DDescription for the pan/tilt lists and
        /// Space1DDescription for the rest.
        /// </summary>
        protected override void WriteXmlContent(SharpOnvifCommon.Xml.IXmlWriter writer)
        {
            // A null array is skipped and writes nothing; an empty array also writes nothing,
            // because the loop body never runs.
            if (this.absolutePanTiltPositionSpaceField != null) {
                for (int i = 0; (i < this.absolutePanTiltPositionSpaceField.Length); i = (i + 1)) {
                    writer.WriteElement("http://www.onvif.org/ver10/schema", "AbsolutePanTiltPositionSpace", this.absolutePanTiltPositionSpaceField[i], "http://www.onvif.org/ver10/schema", "Space2DDescription");
                }
            }
            if (this.absoluteZoomPositionSpaceField != null) {
                for (int i = 0; (i < this.absoluteZoomPositionSpaceField.Length); i = (i + 1)) {
                    writer.WriteElement("http://www.onvif.org/ver10/schema", "AbsoluteZoomPositionSpace", this.absoluteZoomPositionSpaceField[i], "http://www.onvif.org/ver10/schema", "Space1DDescription");
                }
            }
            if (this.relativePanTiltTranslationSpaceField != null) {
                for (int i = 0; (i < this.relativePanTiltTranslationSpaceField.Length); i = (i + 1)) {
                    writer.WriteElement("http://www.onvif.org/ver10/schema", "RelativePanTiltTranslationSpace", this.relativePanTiltTranslationSpaceField[i], "http://www.onvif.org/ver10/schema", "Space2DDescription");
                }
            }
            if (this.relativeZoomTranslationSpaceField != null) {
                for (int i = 0; (i < this.relativeZoomTranslationSpaceField.Length); i = (i + 1)) {
                    writer.WriteElement("http://www.onvif.org/ver10/schema", "RelativeZoomTranslationSpace", this.relativeZoomTranslationSpaceField[i], "http://www.onvif.org/ver10/schema", "Space1DDescription");
                }
            }
            if (this.continuousPanTiltVelocitySpaceField != null) {
                for (int i = 0; (i < this.continuousPanTiltVelocitySpaceField.Length); i = (i + 1)) {
                    writer.WriteElement("http://www.onvif.org/ver10/schema", "ContinuousPanTiltVelocitySpace", this.continuousPanTiltVelocitySpaceField[i], "http://www.onvif.org/ver10/schema", "Space2DDescription");
                }
            }
            if (this.continuousZoomVelocitySpaceField != null) {
                for (int i = 0; (i < this.continuousZoomVelocitySpaceField.Length); i = (i + 1)) {
                    writer.WriteElement("http://www.onvif.org/ver10/schema", "ContinuousZoomVelocitySpace", this.continuousZoomVelocitySpaceField[i], "http://www.onvif.org/ver10/schema", "Space1DDescription");
                }
            }
            if (this.panTiltSpeedSpaceField != null) {
                for (int i = 0; (i < this.panTiltSpeedSpaceField.Length); i = (i + 1)) {
                    writer.WriteElement("http://www.onvif.org/ver10/schema", "PanTiltSpeedSpace", this.panTiltSpeedSpaceField[i], "http://www.onvif.org/ver10/schema", "Space1DDescription");
                }
            }
            if (this.zoomSpeedSpaceField != null) {
                for (int i = 0; (i < this.zoomSpeedSpaceField.Length); i = (i + 1)) {
                    writer.WriteElement("http://www.onvif.org/ver10/schema", "ZoomSpeedSpace", this.zoomSpeedSpaceField[i], "http://www.onvif.org/ver10/schema", "Space1DDescription");
                }
            }
            // Extension comes last, at Order 8, and is passed to WriteElement without the null
            // check used for the arrays.
            writer.WriteElement("http://www.onvif.org/ver10/schema", "Extension", this.extensionField, "http://www.onvif.org/ver10/schema", "PTZSpacesExtension");
        }

        /// <summary>
        /// Every attribute, whatever its name or namespace, is appended to anyAttrField, and the
        /// method always returns true.
        /// </summary>
        protected override bool ReadXmlAttribute(SharpOnvifCommon.Xml.IXmlReader reader)
        {
            reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
            return true;
        }

        /// <summary>
        /// Matches on local name first and then requires the ONVIF schema namespace. A known name
        /// in another namespace falls through its break to return false, and so does any unknown
        /// name. The arrays accept their elements in any order and any number, appending in
        /// document order. For example, reading AbsolutePanTiltPositionSpace, ZoomSpeedSpace,
        /// AbsolutePanTiltPositionSpace leaves two entries in the first array and one in the last.
        /// </summary>
        protected override bool ReadXmlElement(SharpOnvifCommon.Xml.IXmlReader reader)
        {
            switch (reader.LocalName) {
                case "AbsolutePanTiltPositionSpace":
                    // The namespace test is an exact string comparison against the schema URI.
                    if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema")) {
                        // ReadElementObject gets a factory so it can create the Space2DDescription
                        // to fill; the field is passed by reference so Append can replace the
                        // array with a longer one.
                        reader.Append(ref this.absolutePanTiltPositionSpaceField, reader.ReadElementObject<Space2DDescription>(() => new Space2DDescription()));
                        return true;
                    }
                    break;
                // The zoom lists read Space1DDescription objects through the same append pattern.
                case "AbsoluteZoomPositionSpace":
                    if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema")) {
                        reader.Append(ref this.absoluteZoomPositionSpaceField, reader.ReadElementObject<Space1DDescription>(() => new Space1DDescription()));
                        return true;
                    }
                    break;
                case "RelativePanTiltTranslationSpace":
                    if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema")) {
                        reader.Append(ref this.relativePanTiltTranslationSpaceField, reader.ReadElementObject<Space2DDescription>(() => new Space2DDescription()));
                        return true;
                    }
                    break;
                case "RelativeZoomTranslationSpace":
                    if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema")) {
                        reader.Append(ref this.relativeZoomTranslationSpaceField, reader.ReadElementObject<Space1DDescription>(() => new Space1DDescription()));
                        return true;
                    }
                    break;
                case "ContinuousPanTiltVelocitySpace":
                    if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema")) {
                        reader.Append(ref this.continuousPanTiltVelocitySpaceField, reader.ReadElementObject<Space2DDescription>(() => new Space2DDescription()));
                        return true;
                    }
                    break;
                case "ContinuousZoomVelocitySpace":
                    if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema")) {
                        reader.Append(ref this.continuousZoomVelocitySpaceField, reader.ReadElementObject<Space1DDescription>(() => new Space1DDescription()));
                        return true;
                    }
                    break;
                // PanTiltSpeedSpace reads Space1DDescription, matching its one-dimensional field
                // type despite the pan/tilt name.
                case "PanTiltSpeedSpace":
                    if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema")) {
                        reader.Append(ref this.panTiltSpeedSpaceField, reader.ReadElementObject<Space1DDescription>(() => new Space1DDescription()));
                        return true;
                    }
                    break;
                case "ZoomSpeedSpace":
                    if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema")) {
                        reader.Append(ref this.zoomSpeedSpaceField, reader.ReadElementObject<Space1DDescription>(() => new Space1DDescription()));
                        return true;
                    }
                    break;
                case "Extension":
                    if ((reader.NamespaceUri == "http://www.onvif.org/ver10/schema")) {
                        // Assigned rather than appended, so the last Extension element read is the
                        // one kept.
                        this.extensionField = reader.ReadElementObject<PTZSpacesExtension>(() => new PTZSpacesExtension());
                        return true;
                    }
                    break;
            }
            // False tells the caller that this type did not take the element.
            return false;
        }

        /// <summary>
        /// Runs once after all attributes and children have been read. Each array built through
        /// Append is passed by reference to Trim, so the reader may swap in a final array.
        /// extensionField is not included because it is a single object.
        /// </summary>
        protected override void EndXmlRead(SharpOnvifCommon.Xml.IXmlReader reader)
        {
            reader.Trim(ref this.absolutePanTiltPositionSpaceField);
            reader.Trim(ref this.absoluteZoomPositionSpaceField);
            reader.Trim(ref this.relativePanTiltTranslationSpaceField);
            reader.Trim(ref this.relativeZoomTranslationSpaceField);
            reader.Trim(ref this.continuousPanTiltVelocitySpaceField);
            reader.Trim(ref this.continuousZoomVelocitySpaceField);
            reader.Trim(ref this.panTiltSpeedSpaceField);
            reader.Trim(ref this.zoomSpeedSpaceField);
            // AnyAttr is passed to Trim as well, because ReadXmlAttribute also fills it through
            // Append.
            reader.Trim(ref this.anyAttrField);
        }

        /// <summary>
        /// Instance access to the same static list that GetXmlMembers returns, so every PTZSpaces
        /// object shares one descriptor array.
        /// </summary>
        public override System.Collections.Generic.IReadOnlyList<SharpOnvifCommon.Xml.XmlMember> XmlMembers => GetXmlMembers();

        /// <summary>
        /// LazyInitializer fills s_xmlMembers through BuildXmlMembers on the first call. If two
        /// threads race, both may build an array, but only one is kept and returned to both.
        /// </summary>
        public static System.Collections.Generic.IReadOnlyList<SharpOnvifCommon.Xml.XmlMember> GetXmlMembers() => 
            System.Threading.LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);

        /// <summary>
        /// Returns a new, empty PTZSpaces with every field null, not a copy of this instance.
        /// </summary>
        public override SharpOnvifCommon.Xml.XmlContract CreateXmlInstance() => new PTZSpaces();

        /// <summary>
        /// Lists nine descriptors: the eight arrays at Order 0 to 7, Extension at 8, and AnyAttr as
        /// an attribute member with order 0. Each descriptor carries its element name and
        /// namespace, getter and setter delegates that cast the contract to PTZSpaces, and
        /// factories for an empty array, a new item and an array of length n. Extension has no
        /// sized-array factory because isArray is false. The delegates go through the public
        /// properties, so they see the same fields that the read and write methods use.
        /// </summary>
        private static SharpOnvifCommon.Xml.XmlMember[] BuildXmlMembers() => new SharpOnvifCommon.Xml.XmlMember[] { new SharpOnvifCommon.Xml.XmlMember("AbsolutePanTiltPositionSpace", SharpOnvifCommon.Xml.XmlMemberKind.Element, typeof(Space2DDescription[]), typeof(Space2DDescription), SharpOnvifCommon.Xml.XmlValueKind.Contract, isArray: true, "AbsolutePanTiltPositionSpace", "http://www.onvif.org/ver10/schema", 0, true, (SharpOnvifCommon.Xml.XmlContract o) => ((PTZSpaces)o).AbsolutePanTiltPositionSpace, delegate (SharpOnvifCommon.Xml.XmlContract o, object value) { ((PTZSpaces)o).AbsolutePanTiltPositionSpace = (Space2DDescription[])value; }, null, null, () => new Space2DDescription[0], () => new Space2DDescription(), (int n) => new Space2DDescription[n], null, null, null), new SharpOnvifCommon.Xml.XmlMember("AbsoluteZoomPositionSpace", SharpOnvifCommon.Xml.XmlMemberKind.Element, typeof(Space1DDescription[]), typeof(Space1DDescription), SharpOnvifCommon.Xml.XmlValueKind.Contract, isArray: true, "AbsoluteZoomPositionSpace", "http://www.onvif.org/ver10/schema", 1, true, (SharpOnvifCommon.Xml.XmlContract o) => ((PTZSpaces)o).AbsoluteZoomPositionSpace, delegate (SharpOnvifCommon.Xml.XmlContract o, object value) { ((PTZSpaces)o).AbsoluteZoomPositionSpace = (Space1DDescription[])value; }, null, null, () => new Space1DDescription[0], () => new Space1DDescription(), (int n) => new Space1DDescription[n], null, null, null), new SharpOnvifCommon.Xml.XmlMember("RelativePanTiltTranslationSpace", SharpOnvifCommon.Xml.XmlMemberKind.Element, typeof(Space2DDescription[]), typeof(Space2DDescription), SharpOnvifCommon.Xml.XmlValueKind.Contract, isArray: true, "RelativePanTiltTranslationSpace", "http://www.onvif.org/ver10/schema", 2, true, (SharpOnvifCommon.Xml.XmlContract o) => ((PTZSpaces)o).RelativePanTiltTranslationSpace, delegate (SharpOnvifCommon.Xml.XmlContract o, object value) { ((PTZSpaces)o).RelativePanTiltTranslationSpace = (Space2DDescription[])value; }, null, null, () => new Space2DDescription[0], () => new Space2DDescription(), (int n) => new Space2DDescription[n], null, null, null), new SharpOnvifCommon.Xml.XmlMember("RelativeZoomTranslationSpace", SharpOnvifCommon.Xml.XmlMemberKind.Element, typeof(Space1DDescription[]), typeof(Space1DDescription), SharpOnvifCommon.Xml.XmlValueKind.Contract, isArray: true, "RelativeZoomTranslationSpace", "http://www.onvif.org/ver10/schema", 3, true, (SharpOnvifCommon.Xml.XmlContract o) => ((PTZSpaces)o).RelativeZoomTranslationSpace, delegate (SharpOnvifCommon.Xml.XmlContract o, object value) { ((PTZSpaces)o).RelativeZoomTranslationSpace = (Space1DDescription[])value; }, null, null, () => new Space1DDescription[0], () => new Space1DDescription(), (int n) => new Space1DDescription[n], null, null, null), new SharpOnvifCommon.Xml.XmlMember("ContinuousPanTiltVelocitySpace", SharpOnvifCommon.Xml.XmlMemberKind.Element, typeof(Space2DDescription[]), typeof(Space2DDescription), SharpOnvifCommon.Xml.XmlValueKind.Contract, isArray: true, "ContinuousPanTiltVelocitySpace", "http://www.onvif.org/ver10/schema", 4, true, (SharpOnvifCommon.Xml.XmlContract o) => ((PTZSpaces)o).ContinuousPanTiltVelocitySpace, delegate (SharpOnvifCommon.Xml.XmlContract o, object value) { ((PTZSpaces)o).ContinuousPanTiltVelocitySpace = (Space2DDescription[])value; }, null, null, () => new Space2DDescription[0], () => new Space2DDescription(), (int n) => new Space2DDescription[n], null, null, null), new SharpOnvifCommon.Xml.XmlMember("ContinuousZoomVelocitySpace", SharpOnvifCommon.Xml.XmlMemberKind.Element, typeof(Space1DDescription[]), typeof(Space1DDescription), SharpOnvifCommon.Xml.XmlValueKind.Contract, isArray: true, "ContinuousZoomVelocitySpace", "http://www.onvif.org/ver10/schema", 5, true, (SharpOnvifCommon.Xml.XmlContract o) => ((PTZSpaces)o).ContinuousZoomVelocitySpace, delegate (SharpOnvifCommon.Xml.XmlContract o, object value) { ((PTZSpaces)o).ContinuousZoomVelocitySpace = (Space1DDescription[])value; }, null, null, () => new Space1DDescription[0], () => new Space1DDescription(), (int n) => new Space1DDescription[n], null, null, null), new SharpOnvifCommon.Xml.XmlMember("PanTiltSpeedSpace", SharpOnvifCommon.Xml.XmlMemberKind.Element, typeof(Space1DDescription[]), typeof(Space1DDescription), SharpOnvifCommon.Xml.XmlValueKind.Contract, isArray: true, "PanTiltSpeedSpace", "http://www.onvif.org/ver10/schema", 6, true, (SharpOnvifCommon.Xml.XmlContract o) => ((PTZSpaces)o).PanTiltSpeedSpace, delegate (SharpOnvifCommon.Xml.XmlContract o, object value) { ((PTZSpaces)o).PanTiltSpeedSpace = (Space1DDescription[])value; }, null, null, () => new Space1DDescription[0], () => new Space1DDescription(), (int n) => new Space1DDescription[n], null, null, null), new SharpOnvifCommon.Xml.XmlMember("ZoomSpeedSpace", SharpOnvifCommon.Xml.XmlMemberKind.Element, typeof(Space1DDescription[]), typeof(Space1DDescription), SharpOnvifCommon.Xml.XmlValueKind.Contract, isArray: true, "ZoomSpeedSpace", "http://www.onvif.org/ver10/schema", 7, true, (SharpOnvifCommon.Xml.XmlContract o) => ((PTZSpaces)o).ZoomSpeedSpace, delegate (SharpOnvifCommon.Xml.XmlContract o, object value) { ((PTZSpaces)o).ZoomSpeedSpace = (Space1DDescription[])value; }, null, null, () => new Space1DDescription[0], () => new Space1DDescription(), (int n) => new Space1DDescription[n], null, null, null), new SharpOnvifCommon.Xml.XmlMember("Extension", SharpOnvifCommon.Xml.XmlMemberKind.Element, typeof(PTZSpacesExtension), typeof(PTZSpacesExtension), SharpOnvifCommon.Xml.XmlValueKind.Contract, isArray: false, "Extension", "http://www.onvif.org/ver10/schema", 8, true, (SharpOnvifCommon.Xml.XmlContract o) => ((PTZSpaces)o).Extension, delegate (SharpOnvifCommon.Xml.XmlContract o, object value) { ((PTZSpaces)o).Extension = (PTZSpacesExtension)value; }, null, null, () => new PTZSpacesExtension(), () => new PTZSpacesExtension(), null, null, null, null), new SharpOnvifCommon.Xml.XmlMember("AnyAttr", SharpOnvifCommon.Xml.XmlMemberKind.AnyAttribute, typeof(System.Xml.XmlAttribute[]), typeof(System.Xml.XmlAttribute), SharpOnvifCommon.Xml.XmlValueKind.XmlAttribute, isArray: true, null, null, 0, true, (SharpOnvifCommon.Xml.XmlContract o) => ((PTZSpaces)o).AnyAttr, delegate (SharpOnvifCommon.Xml.XmlContract o, object value) { ((PTZSpaces)o).AnyAttr = (System.Xml.XmlAttribute[])value; }, null, null, () => new System.Xml.XmlAttribute[0], null, (int n) => new System.Xml.XmlAttribute[n], null, null, null) };
    }
}
