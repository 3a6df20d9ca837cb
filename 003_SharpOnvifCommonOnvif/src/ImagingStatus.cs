/*
 * Reports imaging status as an optional FocusStatus element plus lists of extra child elements and
 * extra attributes. Attributes go through WriteXmlAttributes and ReadXmlAttribute, and every
 * attribute read is appended to AnyAttr. Elements go through WriteXmlContent and ReadXmlElement:
 * FocusStatus is matched by name and namespace, and every other child is appended to Any.
 * EndXmlRead trims both lists after reading.
 */
#pragma warning disable 1591
#pragma warning disable CS0108

namespace SharpOnvifCommon.Onvif
{
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public class ImagingStatus : SharpOnvifCommon.Xml.XmlContract {

        private FocusStatus focusStatusField;

        private System.Xml.XmlElement[] anyField;

        /// <summary>
        /// Collects every attribute on the element, because ReadXmlAttribute claims each one
        /// without checking its name.
        /// </summary>
        private System.Xml.XmlAttribute[] anyAttrField;

        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public FocusStatus FocusStatus {
            get {
                return this.focusStatusField;
            }
            set {
                this.focusStatusField = value;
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

        protected override string XmlTypeName {
            get {
                return "ImagingStatus";
            }
        }

        protected override string XmlTypeNamespace {
            get {
                return "http://www.onvif.org/ver10/schema";
            }
        }

        /// <summary>
        /// Attributes are written through a separate hook from content, so AnyAttr is written as
        /// attributes, not as child elements.
        /// </summary>
        protected override void WriteXmlAttributes(SharpOnvifCommon.Xml.IXmlWriter writer)
        {
            writer.WriteAnyAttributes(this.anyAttrField);
        }

        protected override void WriteXmlContent(SharpOnvifCommon.Xml.IXmlWriter writer)
        {
            // FocusStatus is written before the extra elements, which matches Order 0 and 1.
            writer.WriteElement("http://www.onvif.org/ver10/schema", "FocusStatus", this.focusStatusField, "http://www.onvif.org/ver10/schema", "FocusStatus");
            writer.WriteAny(this.anyField);
        }

        protected override bool ReadXmlAttribute(SharpOnvifCommon.Xml.IXmlReader reader)
        {
            // No attribute is treated as known, so every attribute read ends up here and the
            // method always returns true.
            reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
            return true;
        }

        protected override bool ReadXmlElement(SharpOnvifCommon.Xml.IXmlReader reader)
        {
            if (reader.LocalName == "FocusStatus" && !(reader.NamespaceUri != "http://www.onvif.org/ver10/schema")) {
                this.focusStatusField = reader.ReadElementObject<FocusStatus>(() => new FocusStatus());
                return true;
            }
            // Every child other than FocusStatus in the schema namespace is kept here, so the
            // method always returns true.
            reader.Append(ref this.anyField, reader.ReadAnyElement());
            return true;
        }

        protected override void EndXmlRead(SharpOnvifCommon.Xml.IXmlReader reader)
        {
            // Append fills both lists during reading, so both are trimmed here.
            reader.Trim(ref this.anyField);
            reader.Trim(ref this.anyAttrField);
        }

        public static System.Collections.Generic.IReadOnlyList<SharpOnvifCommon.Xml.XmlMember> GetXmlMembers()
        {
            return s_xmlMembers ?? (s_xmlMembers = System.Threading.LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers));
        }

        public override System.Collections.Generic.IReadOnlyList<SharpOnvifCommon.Xml.XmlMember> XmlMembers {
            get {
                return GetXmlMembers();
            }
        }

        public override SharpOnvifCommon.Xml.XmlContract CreateXmlInstance()
        {
            return new ImagingStatus();
        }

		            private static SharpOnvifCommon.Xml.XmlMember[] s_xmlMembers;
		private static SharpOnvifCommon.Xml.XmlMember[] BuildXmlMembers()
        {
            // AnyAttr has index 0, as FocusStatus does, while Any has index 1. AnyAttr's kind is
            // AnyAttribute rather than an element kind, and it supplies empty-array and
            // sized-array factories like Any.
            return new SharpOnvifCommon.Xml.XmlMember[] {
                new SharpOnvifCommon.Xml.XmlMember("FocusStatus", SharpOnvifCommon.Xml.XmlMemberKind.Element, typeof(FocusStatus), typeof(FocusStatus), SharpOnvifCommon.Xml.XmlValueKind.Contract, false, "FocusStatus", "http://www.onvif.org/ver10/schema", 0, false, o => ((ImagingStatus)o).FocusStatus, (o, v) => ((ImagingStatus)o).FocusStatus = (FocusStatus)v, null, null, () => new FocusStatus(), () => new FocusStatus(), null, null, null, null),
                new SharpOnvifCommon.Xml.XmlMember("Any", SharpOnvifCommon.Xml.XmlMemberKind.AnyElement, typeof(System.Xml.XmlElement[]), typeof(System.Xml.XmlElement), SharpOnvifCommon.Xml.XmlValueKind.XmlElement, true, "", null, 1, false, o => ((ImagingStatus)o).Any, (o, v) => ((ImagingStatus)o).Any = (System.Xml.XmlElement[])v, null, null, () => new System.Xml.XmlElement[0], null, n => new System.Xml.XmlElement[n], null, null, null),
                new SharpOnvifCommon.Xml.XmlMember("AnyAttr", SharpOnvifCommon.Xml.XmlMemberKind.AnyAttribute, typeof(System.Xml.XmlAttribute[]), typeof(System.Xml.XmlAttribute), SharpOnvifCommon.Xml.XmlValueKind.XmlAttribute, true, "", null, 0, true, o => ((ImagingStatus)o).AnyAttr, (o, v) => ((ImagingStatus)o).AnyAttr = (System.Xml.XmlAttribute[])v, null, null, () => new System.Xml.XmlAttribute[0], null, n => new System.Xml.XmlAttribute[n], null, null, null),};
        }
    }
}
#pragma warning restore 1591
