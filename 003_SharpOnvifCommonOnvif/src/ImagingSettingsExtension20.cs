/*
 * Maps one imaging settings extension element to three fields and back: a list of unrecognised
 * child elements, an ImageStabilization object and a nested ImagingSettingsExtension202. Writing
 * emits them in the order Any, ImageStabilization, Extension. Reading sends each child to a field
 * by its local name and namespace, and any child it does not match is kept in Any, so no child is
 * rejected. After reading, EndXmlRead trims the Any array. BuildXmlMembers describes the same
 * three members, and GetXmlMembers and XmlMembers return that list.
 */
#pragma warning disable 1591
#pragma warning disable CS0108

namespace SharpOnvifCommon.Onvif
{
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public class ImagingSettingsExtension20 : SharpOnvifCommon.Xml.XmlContract {

        /// <summary>
        /// Holds the child elements that match neither known member; it starts null and is grown
        /// only by reader.Append in ReadXmlElement, unless a caller sets it.
        /// </summary>
        private System.Xml.XmlElement[] anyField;

        private ImageStabilization imageStabilizationField;

        private ImagingSettingsExtension202 extensionField;

        [System.Xml.Serialization.XmlAnyElementAttribute(Order=0)]
        public System.Xml.XmlElement[] Any {
            get {
                return this.anyField;
            }
            set {
                this.anyField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public ImageStabilization ImageStabilization {
            get {
                return this.imageStabilizationField;
            }
            set {
                this.imageStabilizationField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public ImagingSettingsExtension202 Extension {
            get {
                return this.extensionField;
            }
            set {
                this.extensionField = value;
            }
        }

        protected override string XmlTypeName {
            get {
                return "ImagingSettingsExtension20";
            }
        }

        protected override string XmlTypeNamespace {
            get {
                return "http://www.onvif.org/ver10/schema";
            }
        }

        /// <summary>
        /// Emits content in a fixed order that matches Order 0, 1 and 2 on the properties;
        /// reordering these calls changes the element sequence. The nested Extension is written
        /// under the ImagingSettingsExtension202 type name.
        /// </summary>
        protected override void WriteXmlContent(SharpOnvifCommon.Xml.IXmlWriter writer)
        {
            writer.WriteAny(this.anyField);
            writer.WriteElement("http://www.onvif.org/ver10/schema", "ImageStabilization", this.imageStabilizationField, "http://www.onvif.org/ver10/schema", "ImageStabilization");
            writer.WriteElement("http://www.onvif.org/ver10/schema", "Extension", this.extensionField, "http://www.onvif.org/ver10/schema", "ImagingSettingsExtension202");
        }

        /// <summary>
        /// Called once per child element. A known member is single-valued, so a second
        /// ImageStabilization element replaces the first rather than being added.
        /// </summary>
        protected override bool ReadXmlElement(SharpOnvifCommon.Xml.IXmlReader reader)
        {
            // The negated inequality is an equality test, so an ImageStabilization element from
            // another namespace falls through to the Any list.
            if (reader.LocalName == "ImageStabilization" && !(reader.NamespaceUri != "http://www.onvif.org/ver10/schema")) {
                this.imageStabilizationField = reader.ReadElementObject<ImageStabilization>(() => new ImageStabilization());
                return true;
            }
            if (reader.LocalName == "Extension" && !(reader.NamespaceUri != "http://www.onvif.org/ver10/schema")) {
                this.extensionField = reader.ReadElementObject<ImagingSettingsExtension202>(() => new ImagingSettingsExtension202());
                return true;
            }
            // Every unmatched child is consumed here, so this method always returns true.
            reader.Append(ref this.anyField, reader.ReadAnyElement());
            return true;
        }

        /// <summary>
        /// Trim runs on the same field that Append grows above, so both must name the same array.
        /// </summary>
        protected override void EndXmlRead(SharpOnvifCommon.Xml.IXmlReader reader)
        {
            reader.Trim(ref this.anyField);
        }

        public static System.Collections.Generic.IReadOnlyList<SharpOnvifCommon.Xml.XmlMember> GetXmlMembers()
        {
            // The ?? returns the cached array once it is set. Otherwise LazyInitializer builds it
            // with BuildXmlMembers and publishes one instance even when threads race, though the
            // builder may run more than once.
            return s_xmlMembers ?? (s_xmlMembers = System.Threading.LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers));
        }

        public override System.Collections.Generic.IReadOnlyList<SharpOnvifCommon.Xml.XmlMember> XmlMembers {
            get {
                return GetXmlMembers();
            }
        }

        public override SharpOnvifCommon.Xml.XmlContract CreateXmlInstance()
        {
            return new ImagingSettingsExtension20();
        }

		            private static SharpOnvifCommon.Xml.XmlMember[] s_xmlMembers;
		private static SharpOnvifCommon.Xml.XmlMember[] BuildXmlMembers()
        {
            // Gives one descriptor per property with indices 0 to 2. Only the Any entry passes an
            // empty-array factory and n => new XmlElement[n]; the single-object entries leave
            // those slots null.
            return new SharpOnvifCommon.Xml.XmlMember[] {
                new SharpOnvifCommon.Xml.XmlMember("Any", SharpOnvifCommon.Xml.XmlMemberKind.AnyElement, typeof(System.Xml.XmlElement[]), typeof(System.Xml.XmlElement), SharpOnvifCommon.Xml.XmlValueKind.XmlElement, true, "", null, 0, false, o => ((ImagingSettingsExtension20)o).Any, (o, v) => ((ImagingSettingsExtension20)o).Any = (System.Xml.XmlElement[])v, null, null, () => new System.Xml.XmlElement[0], null, n => new System.Xml.XmlElement[n], null, null, null),
                new SharpOnvifCommon.Xml.XmlMember("ImageStabilization", SharpOnvifCommon.Xml.XmlMemberKind.Element, typeof(ImageStabilization), typeof(ImageStabilization), SharpOnvifCommon.Xml.XmlValueKind.Contract, false, "ImageStabilization", "http://www.onvif.org/ver10/schema", 1, true, o => ((ImagingSettingsExtension20)o).ImageStabilization, (o, v) => ((ImagingSettingsExtension20)o).ImageStabilization = (ImageStabilization)v, null, null, () => new ImageStabilization(), () => new ImageStabilization(), null, null, null, null),
                new SharpOnvifCommon.Xml.XmlMember("Extension", SharpOnvifCommon.Xml.XmlMemberKind.Element, typeof(ImagingSettingsExtension202), typeof(ImagingSettingsExtension202), SharpOnvifCommon.Xml.XmlValueKind.Contract, false, "Extension", "http://www.onvif.org/ver10/schema", 2, true, o => ((ImagingSettingsExtension20)o).Extension, (o, v) => ((ImagingSettingsExtension20)o).Extension = (ImagingSettingsExtension202)v, null, null, () => new ImagingSettingsExtension202(), () => new ImagingSettingsExtension202(), null, null, null, null),};
        }
    }
}
#pragma warning restore 1591
