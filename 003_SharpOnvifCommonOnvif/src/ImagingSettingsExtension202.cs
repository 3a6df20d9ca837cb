/*
 * Carries a repeated list of IrCutFilterAutoAdjustment objects and an optional nested
 * ImagingSettingsExtension203. Writing emits one IrCutFilterAutoAdjustment element per array
 * entry, with no wrapper element, followed by Extension. Reading appends each matching
 * IrCutFilterAutoAdjustment child to the array and sets Extension. There is no catch-all member,
 * so unrecognised children get false, and EndXmlRead trims the array once reading ends.
 */
#pragma warning disable 1591
#pragma warning disable CS0108

namespace SharpOnvifCommon.Onvif
{
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public class ImagingSettingsExtension202 : SharpOnvifCommon.Xml.XmlContract {

        /// <summary>
        /// This is a repeated member: three sibling IrCutFilterAutoAdjustment elements in the input
        /// lead to three Append calls into this one array.
        /// </summary>
        private IrCutFilterAutoAdjustment[] irCutFilterAutoAdjustmentField;

        private ImagingSettingsExtension203 extensionField;

        [System.Xml.Serialization.XmlElementAttribute("IrCutFilterAutoAdjustment", Order=0)]
        public IrCutFilterAutoAdjustment[] IrCutFilterAutoAdjustment {
            get {
                return this.irCutFilterAutoAdjustmentField;
            }
            set {
                this.irCutFilterAutoAdjustmentField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public ImagingSettingsExtension203 Extension {
            get {
                return this.extensionField;
            }
            set {
                this.extensionField = value;
            }
        }

        protected override string XmlTypeName {
            get {
                return "ImagingSettingsExtension202";
            }
        }

        protected override string XmlTypeNamespace {
            get {
                return "http://www.onvif.org/ver10/schema";
            }
        }

        protected override void WriteXmlContent(SharpOnvifCommon.Xml.IXmlWriter writer)
        {
            // A null array writes nothing, and an empty array also writes nothing because the loop
            // runs zero times.
            if (this.irCutFilterAutoAdjustmentField != null) {
                for (int i0 = 0; i0 < this.irCutFilterAutoAdjustmentField.Length; i0++) {
                    writer.WriteElement("http://www.onvif.org/ver10/schema", "IrCutFilterAutoAdjustment", this.irCutFilterAutoAdjustmentField[i0], "http://www.onvif.org/ver10/schema", "IrCutFilterAutoAdjustment");
                }
            }
            writer.WriteElement("http://www.onvif.org/ver10/schema", "Extension", this.extensionField, "http://www.onvif.org/ver10/schema", "ImagingSettingsExtension203");
        }

        /// <summary>
        /// Each IrCutFilterAutoAdjustment occurrence is added rather than replacing the array.
        /// Extension is single-valued, so the last one read wins.
        /// </summary>
        protected override bool ReadXmlElement(SharpOnvifCommon.Xml.IXmlReader reader)
        {
            if (reader.LocalName == "IrCutFilterAutoAdjustment" && !(reader.NamespaceUri != "http://www.onvif.org/ver10/schema")) {
                reader.Append(ref this.irCutFilterAutoAdjustmentField, reader.ReadElementObject<IrCutFilterAutoAdjustment>(() => new IrCutFilterAutoAdjustment()));
                return true;
            }
            if (reader.LocalName == "Extension" && !(reader.NamespaceUri != "http://www.onvif.org/ver10/schema")) {
                this.extensionField = reader.ReadElementObject<ImagingSettingsExtension203>(() => new ImagingSettingsExtension203());
                return true;
            }
            // This method does not claim children with other names, or with known names in another
            // namespace.
            return false;
        }

        protected override void EndXmlRead(SharpOnvifCommon.Xml.IXmlReader reader)
        {
            // Only the array needs trimming, since Extension is a single reference.
            reader.Trim(ref this.irCutFilterAutoAdjustmentField);
        }

        public static System.Collections.Generic.IReadOnlyList<SharpOnvifCommon.Xml.XmlMember> GetXmlMembers()
        {
            // This is a lazily built descriptor table, cached in a static field and shared by
            // every instance of this type.
            return s_xmlMembers ?? (s_xmlMembers = System.Threading.LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers));
        }

        public override System.Collections.Generic.IReadOnlyList<SharpOnvifCommon.Xml.XmlMember> XmlMembers {
            get {
                return GetXmlMembers();
            }
        }

        public override SharpOnvifCommon.Xml.XmlContract CreateXmlInstance()
        {
            return new ImagingSettingsExtension202();
        }

		            private static SharpOnvifCommon.Xml.XmlMember[] s_xmlMembers;
		private static SharpOnvifCommon.Xml.XmlMember[] BuildXmlMembers()
        {
            // IrCutFilterAutoAdjustment is the only array member. It supplies an empty-array
            // factory, an item factory and n => new IrCutFilterAutoAdjustment[n], while Extension
            // supplies only object factories.
            return new SharpOnvifCommon.Xml.XmlMember[] {
                new SharpOnvifCommon.Xml.XmlMember("IrCutFilterAutoAdjustment", SharpOnvifCommon.Xml.XmlMemberKind.Element, typeof(IrCutFilterAutoAdjustment[]), typeof(IrCutFilterAutoAdjustment), SharpOnvifCommon.Xml.XmlValueKind.Contract, true, "IrCutFilterAutoAdjustment", "http://www.onvif.org/ver10/schema", 0, true, o => ((ImagingSettingsExtension202)o).IrCutFilterAutoAdjustment, (o, v) => ((ImagingSettingsExtension202)o).IrCutFilterAutoAdjustment = (IrCutFilterAutoAdjustment[])v, null, null, () => new IrCutFilterAutoAdjustment[0], () => new IrCutFilterAutoAdjustment(), n => new IrCutFilterAutoAdjustment[n], null, null, null),
                new SharpOnvifCommon.Xml.XmlMember("Extension", SharpOnvifCommon.Xml.XmlMemberKind.Element, typeof(ImagingSettingsExtension203), typeof(ImagingSettingsExtension203), SharpOnvifCommon.Xml.XmlValueKind.Contract, false, "Extension", "http://www.onvif.org/ver10/schema", 1, true, o => ((ImagingSettingsExtension202)o).Extension, (o, v) => ((ImagingSettingsExtension202)o).Extension = (ImagingSettingsExtension203)v, null, null, () => new ImagingSettingsExtension203(), () => new ImagingSettingsExtension203(), null, null, null, null),};
        }
    }
}
#pragma warning restore 1591
