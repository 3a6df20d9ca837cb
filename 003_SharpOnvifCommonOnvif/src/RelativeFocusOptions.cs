/*
 * Holds the allowed ranges for a relative focus move in the ONVIF schema namespace, one FloatRange
 * for Distance and one for Speed. Both children are contract objects rather than primitives.
 * Writing hands each one to WriteElement with the FloatRange type name and namespace, and reading
 * builds a new FloatRange for each element through a factory passed to ReadElementObject. Neither
 * child has a Specified flag, so output does not depend on any flag. A static XmlMember table
 * describes both elements for metadata-driven code.
 */
namespace SharpOnvifCommon.Onvif {
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public class RelativeFocusOptions : global::SharpOnvifCommon.Xml.XmlContract {
        
        /// <summary>
        /// This stays null on a new instance until a Distance element is read or a caller assigns a
        /// range.
        /// </summary>
        private FloatRange distanceField;
        
        private FloatRange speedField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public FloatRange Distance {
            get {
                return this.distanceField;
            }
            set {
                this.distanceField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public FloatRange Speed {
            get {
                return this.speedField;
            }
            set {
                this.speedField = value;
            }
        }

        private static global::SharpOnvifCommon.Xml.XmlMember[] s_xmlMembers;

        protected override string XmlTypeName {
            get { return "RelativeFocusOptions"; }
        }

        protected override string XmlTypeNamespace {
            get { return "http://www.onvif.org/ver10/schema"; }
        }

        protected override void WriteXmlContent(global::SharpOnvifCommon.Xml.IXmlWriter writer) {
            // Both elements are written on every call, in the order Distance then Speed, matching
            // Order 0 and 1. The element name differs from the FloatRange type name passed
            // alongside it.
            writer.WriteElement(@"http://www.onvif.org/ver10/schema", @"Distance", this.distanceField, @"http://www.onvif.org/ver10/schema", "FloatRange");
            writer.WriteElement(@"http://www.onvif.org/ver10/schema", @"Speed", this.speedField, @"http://www.onvif.org/ver10/schema", "FloatRange");
        }

        protected override bool ReadXmlElement(global::SharpOnvifCommon.Xml.IXmlReader reader) {
            switch (reader.LocalName) {
                case "Distance" when reader.NamespaceUri == "http://www.onvif.org/ver10/schema":
                    // The factory gives each element its own new FloatRange. If Distance appears
                    // twice, the second read replaces the first.
                    this.distanceField = reader.ReadElementObject(() => new FloatRange());
                    return true;
                case "Speed" when reader.NamespaceUri == "http://www.onvif.org/ver10/schema":
                    // Speed is read the same way as Distance, with no flag to set, because this
                    // class tracks no Specified state.
                    this.speedField = reader.ReadElementObject(() => new FloatRange());
                    return true;
            }
            // Elements with other names, or with these names in another namespace, are not
            // consumed and are reported with false.
            return false;
        }

        public static global::System.Collections.Generic.IReadOnlyList<global::SharpOnvifCommon.Xml.XmlMember> GetXmlMembers() {
            // The table is built on first use and then shared. The ??= avoids calling
            // LazyInitializer again once it is set.
            return s_xmlMembers ??= global::System.Threading.LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);
        }

        public override global::System.Collections.Generic.IReadOnlyList<global::SharpOnvifCommon.Xml.XmlMember> XmlMembers => GetXmlMembers();

        public override global::SharpOnvifCommon.Xml.XmlContract CreateXmlInstance() => new RelativeFocusOptions();

        private static global::SharpOnvifCommon.Xml.XmlMember[] BuildXmlMembers() {
            // Both entries use XmlValueKind.Contract, and their factories create a fresh
            // FloatRange rather than a primitive default. The setters cast to FloatRange, so any
            // other type throws InvalidCastException.
            return new global::SharpOnvifCommon.Xml.XmlMember[] {
    new global::SharpOnvifCommon.Xml.XmlMember("Distance", global::SharpOnvifCommon.Xml.XmlMemberKind.Element, typeof(global::SharpOnvifCommon.Onvif.FloatRange), typeof(global::SharpOnvifCommon.Onvif.FloatRange), global::SharpOnvifCommon.Xml.XmlValueKind.Contract, false, "Distance", @"http://www.onvif.org/ver10/schema", 0, false, o => ((RelativeFocusOptions)o).Distance, (o, v) => ((RelativeFocusOptions)o).Distance = (global::SharpOnvifCommon.Onvif.FloatRange)v, default, default, () => new global::SharpOnvifCommon.Onvif.FloatRange(), () => new global::SharpOnvifCommon.Onvif.FloatRange()),
    new global::SharpOnvifCommon.Xml.XmlMember("Speed", global::SharpOnvifCommon.Xml.XmlMemberKind.Element, typeof(global::SharpOnvifCommon.Onvif.FloatRange), typeof(global::SharpOnvifCommon.Onvif.FloatRange), global::SharpOnvifCommon.Xml.XmlValueKind.Contract, false, "Speed", @"http://www.onvif.org/ver10/schema", 1, false, o => ((RelativeFocusOptions)o).Speed, (o, v) => ((RelativeFocusOptions)o).Speed = (global::SharpOnvifCommon.Onvif.FloatRange)v, default, default, () => new global::SharpOnvifCommon.Onvif.FloatRange(), () => new global::SharpOnvifCommon.Onvif.FloatRange()),
            };
        }
    }
}
