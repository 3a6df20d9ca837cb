/*
 * Holds a Distance range and a Speed range in the ONVIF schema namespace, each a FloatRange
 * contract object. Its fields, hooks and member table match RelativeFocusOptions line for line,
 * and only the class name and the XmlTypeName it reports differ. Writing always emits both
 * children, in order, typed as FloatRange. Reading accepts only those two names in the schema
 * namespace, each parsed into a new FloatRange, and returns false for anything else.
 */
namespace SharpOnvifCommon.Onvif {
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public class RelativeFocusOptions20 : global::SharpOnvifCommon.Xml.XmlContract {
        
        /// <summary>
        /// This is null on a new instance. It is set either by a caller or by a Distance element
        /// during a read.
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
            // This name is reported for the type itself, while each child is written under the
            // FloatRange type name.
            get { return "RelativeFocusOptions20"; }
        }

        protected override string XmlTypeNamespace {
            get { return "http://www.onvif.org/ver10/schema"; }
        }

        protected override void WriteXmlContent(global::SharpOnvifCommon.Xml.IXmlWriter writer) {
            // There is no condition here, so both children go out on every write, Distance before
            // Speed, whatever values the fields hold.
            writer.WriteElement(@"http://www.onvif.org/ver10/schema", @"Distance", this.distanceField, @"http://www.onvif.org/ver10/schema", "FloatRange");
            writer.WriteElement(@"http://www.onvif.org/ver10/schema", @"Speed", this.speedField, @"http://www.onvif.org/ver10/schema", "FloatRange");
        }

        protected override bool ReadXmlElement(global::SharpOnvifCommon.Xml.IXmlReader reader) {
            switch (reader.LocalName) {
                case "Distance" when reader.NamespaceUri == "http://www.onvif.org/ver10/schema":
                    // Each read calls the factory for a new FloatRange, so an earlier range object
                    // is replaced, not updated in place.
                    this.distanceField = reader.ReadElementObject(() => new FloatRange());
                    return true;
                case "Speed" when reader.NamespaceUri == "http://www.onvif.org/ver10/schema":
                    this.speedField = reader.ReadElementObject(() => new FloatRange());
                    return true;
            }
            // Returning false lets the caller handle elements that this class does not recognise,
            // such as a Speed element in another namespace.
            return false;
        }

        public static global::System.Collections.Generic.IReadOnlyList<global::SharpOnvifCommon.Xml.XmlMember> GetXmlMembers() {
            // The array is built lazily, and ??= skips the initializer once it is set. Under a
            // race, EnsureInitialized keeps a single stored array.
            return s_xmlMembers ??= global::System.Threading.LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);
        }

        public override global::System.Collections.Generic.IReadOnlyList<global::SharpOnvifCommon.Xml.XmlMember> XmlMembers => GetXmlMembers();

        public override global::SharpOnvifCommon.Xml.XmlContract CreateXmlInstance() => new RelativeFocusOptions20();

        private static global::SharpOnvifCommon.Xml.XmlMember[] BuildXmlMembers() {
            // Entries mirror the properties with orders 0 and 1, and neither has Specified
            // accessors. The default slots stay empty because neither element has a flag.
            return new global::SharpOnvifCommon.Xml.XmlMember[] {
    new global::SharpOnvifCommon.Xml.XmlMember("Distance", global::SharpOnvifCommon.Xml.XmlMemberKind.Element, typeof(global::SharpOnvifCommon.Onvif.FloatRange), typeof(global::SharpOnvifCommon.Onvif.FloatRange), global::SharpOnvifCommon.Xml.XmlValueKind.Contract, false, "Distance", @"http://www.onvif.org/ver10/schema", 0, false, o => ((RelativeFocusOptions20)o).Distance, (o, v) => ((RelativeFocusOptions20)o).Distance = (global::SharpOnvifCommon.Onvif.FloatRange)v, default, default, () => new global::SharpOnvifCommon.Onvif.FloatRange(), () => new global::SharpOnvifCommon.Onvif.FloatRange()),
    new global::SharpOnvifCommon.Xml.XmlMember("Speed", global::SharpOnvifCommon.Xml.XmlMemberKind.Element, typeof(global::SharpOnvifCommon.Onvif.FloatRange), typeof(global::SharpOnvifCommon.Onvif.FloatRange), global::SharpOnvifCommon.Xml.XmlValueKind.Contract, false, "Speed", @"http://www.onvif.org/ver10/schema", 1, false, o => ((RelativeFocusOptions20)o).Speed, (o, v) => ((RelativeFocusOptions20)o).Speed = (global::SharpOnvifCommon.Onvif.FloatRange)v, default, default, () => new global::SharpOnvifCommon.Onvif.FloatRange(), () => new global::SharpOnvifCommon.Onvif.FloatRange()),
            };
        }
    }
}
