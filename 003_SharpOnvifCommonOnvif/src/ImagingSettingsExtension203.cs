/*
 * Holds four optional single objects, ToneCompensation, Defogging, NoiseReduction and a nested
 * ImagingSettingsExtension204, and converts them to and from elements in the schema namespace.
 * WriteXmlContent writes them in that fixed order, which matches Order 0 to 3. ReadXmlElement
 * matches each child by local name and namespace into the matching field. With no array and no
 * catch-all member, EndXmlRead is not overridden and unknown children get false.
 */
#pragma warning disable 1591
#pragma warning disable CS0108

namespace SharpOnvifCommon.Onvif
{
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public class ImagingSettingsExtension203 : SharpOnvifCommon.Xml.XmlContract {

        /// <summary>
        /// Each of the four fields is a single reference. It stays null until the matching element
        /// is read or a caller sets it.
        /// </summary>
        private ToneCompensation toneCompensationField;

        private Defogging defoggingField;

        private NoiseReduction noiseReductionField;

        private ImagingSettingsExtension204 extensionField;

        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public ToneCompensation ToneCompensation {
            get {
                return this.toneCompensationField;
            }
            set {
                this.toneCompensationField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public Defogging Defogging {
            get {
                return this.defoggingField;
            }
            set {
                this.defoggingField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public NoiseReduction NoiseReduction {
            get {
                return this.noiseReductionField;
            }
            set {
                this.noiseReductionField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public ImagingSettingsExtension204 Extension {
            get {
                return this.extensionField;
            }
            set {
                this.extensionField = value;
            }
        }

        protected override string XmlTypeName {
            get {
                return "ImagingSettingsExtension203";
            }
        }

        protected override string XmlTypeNamespace {
            get {
                return "http://www.onvif.org/ver10/schema";
            }
        }

        /// <summary>
        /// The order of these four calls fixes the element sequence. The last argument names the
        /// schema type written for each element; for Extension that is ImagingSettingsExtension204
        /// rather than the element name.
        /// </summary>
        protected override void WriteXmlContent(SharpOnvifCommon.Xml.IXmlWriter writer)
        {
            writer.WriteElement("http://www.onvif.org/ver10/schema", "ToneCompensation", this.toneCompensationField, "http://www.onvif.org/ver10/schema", "ToneCompensation");
            writer.WriteElement("http://www.onvif.org/ver10/schema", "Defogging", this.defoggingField, "http://www.onvif.org/ver10/schema", "Defogging");
            writer.WriteElement("http://www.onvif.org/ver10/schema", "NoiseReduction", this.noiseReductionField, "http://www.onvif.org/ver10/schema", "NoiseReduction");
            writer.WriteElement("http://www.onvif.org/ver10/schema", "Extension", this.extensionField, "http://www.onvif.org/ver10/schema", "ImagingSettingsExtension204");
        }

        /// <summary>
        /// Each test needs an exact local name, so at most one can match and input order does not
        /// matter here. A repeated element overwrites the value read before it.
        /// </summary>
        protected override bool ReadXmlElement(SharpOnvifCommon.Xml.IXmlReader reader)
        {
            if (reader.LocalName == "ToneCompensation" && !(reader.NamespaceUri != "http://www.onvif.org/ver10/schema")) {
                this.toneCompensationField = reader.ReadElementObject<ToneCompensation>(() => new ToneCompensation());
                return true;
            }
            if (reader.LocalName == "Defogging" && !(reader.NamespaceUri != "http://www.onvif.org/ver10/schema")) {
                this.defoggingField = reader.ReadElementObject<Defogging>(() => new Defogging());
                return true;
            }
            if (reader.LocalName == "NoiseReduction" && !(reader.NamespaceUri != "http://www.onvif.org/ver10/schema")) {
                this.noiseReductionField = reader.ReadElementObject<NoiseReduction>(() => new NoiseReduction());
                return true;
            }
            // Extension points to ImagingSettingsExtension204, which stores only arbitrary
            // elements.
            if (reader.LocalName == "Extension" && !(reader.NamespaceUri != "http://www.onvif.org/ver10/schema")) {
                this.extensionField = reader.ReadElementObject<ImagingSettingsExtension204>(() => new ImagingSettingsExtension204());
                return true;
            }
            // An element with a known name but a different namespace also ends up here.
            return false;
        }

        public static System.Collections.Generic.IReadOnlyList<SharpOnvifCommon.Xml.XmlMember> GetXmlMembers()
        {
            // Once the array is set, the ?? skips the LazyInitializer call entirely.
            return s_xmlMembers ?? (s_xmlMembers = System.Threading.LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers));
        }

        public override System.Collections.Generic.IReadOnlyList<SharpOnvifCommon.Xml.XmlMember> XmlMembers {
            get {
                return GetXmlMembers();
            }
        }

        /// <summary>
        /// Returns a new instance with all four fields null.
        /// </summary>
        public override SharpOnvifCommon.Xml.XmlContract CreateXmlInstance()
        {
            return new ImagingSettingsExtension203();
        }

		            private static SharpOnvifCommon.Xml.XmlMember[] s_xmlMembers;
		private static SharpOnvifCommon.Xml.XmlMember[] BuildXmlMembers()
        {
            // Indices 0 to 3 follow the same order as WriteXmlContent, so a new member must be
            // added in step with both.
            return new SharpOnvifCommon.Xml.XmlMember[] {
                new SharpOnvifCommon.Xml.XmlMember("ToneCompensation", SharpOnvifCommon.Xml.XmlMemberKind.Element, typeof(ToneCompensation), typeof(ToneCompensation), SharpOnvifCommon.Xml.XmlValueKind.Contract, false, "ToneCompensation", "http://www.onvif.org/ver10/schema", 0, true, o => ((ImagingSettingsExtension203)o).ToneCompensation, (o, v) => ((ImagingSettingsExtension203)o).ToneCompensation = (ToneCompensation)v, null, null, () => new ToneCompensation(), () => new ToneCompensation(), null, null, null, null),
                new SharpOnvifCommon.Xml.XmlMember("Defogging", SharpOnvifCommon.Xml.XmlMemberKind.Element, typeof(Defogging), typeof(Defogging), SharpOnvifCommon.Xml.XmlValueKind.Contract, false, "Defogging", "http://www.onvif.org/ver10/schema", 1, true, o => ((ImagingSettingsExtension203)o).Defogging, (o, v) => ((ImagingSettingsExtension203)o).Defogging = (Defogging)v, null, null, () => new Defogging(), () => new Defogging(), null, null, null, null),
                new SharpOnvifCommon.Xml.XmlMember("NoiseReduction", SharpOnvifCommon.Xml.XmlMemberKind.Element, typeof(NoiseReduction), typeof(NoiseReduction), SharpOnvifCommon.Xml.XmlValueKind.Contract, false, "NoiseReduction", "http://www.onvif.org/ver10/schema", 2, true, o => ((ImagingSettingsExtension203)o).NoiseReduction, (o, v) => ((ImagingSettingsExtension203)o).NoiseReduction = (NoiseReduction)v, null, null, () => new NoiseReduction(), () => new NoiseReduction(), null, null, null, null),
                new SharpOnvifCommon.Xml.XmlMember("Extension", SharpOnvifCommon.Xml.XmlMemberKind.Element, typeof(ImagingSettingsExtension204), typeof(ImagingSettingsExtension204), SharpOnvifCommon.Xml.XmlValueKind.Contract, false, "Extension", "http://www.onvif.org/ver10/schema", 3, true, o => ((ImagingSettingsExtension203)o).Extension, (o, v) => ((ImagingSettingsExtension203)o).Extension = (ImagingSettingsExtension204)v, null, null, () => new ImagingSettingsExtension204(), () => new ImagingSettingsExtension204(), null, null, null, null),};
        }
    }
}
#pragma warning restore 1591
