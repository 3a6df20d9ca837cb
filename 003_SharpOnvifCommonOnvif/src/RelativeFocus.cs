/*
 * Carries a relative focus move in the ONVIF schema namespace: a Distance that is always present
 * and an optional Speed, both floats. Speed follows the Specified pattern. The separate
 * SpeedSpecified flag, not the value, decides whether Speed is written, and reading a Speed
 * element sets that flag. Child elements are matched on local name and namespace together, and any
 * unmatched element is reported back by returning false. A static XmlMember table lists the same
 * two elements with their order and the flag accessors.
 */
namespace SharpOnvifCommon.Onvif {
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public class RelativeFocus : global::SharpOnvifCommon.Xml.XmlContract {
        
        private float distanceField;
        
        private float speedField;
        
        /// <summary>
        /// This must be true for Speed to be written. The Speed setter never touches it, so setting
        /// Speed to 0.5 alone still leaves Speed out of the output.
        /// </summary>
        private bool speedFieldSpecified;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public float Distance {
            get {
                return this.distanceField;
            }
            set {
                this.distanceField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public float Speed {
            get {
                return this.speedField;
            }
            set {
                this.speedField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool SpeedSpecified {
            get {
                return this.speedFieldSpecified;
            }
            set {
                this.speedFieldSpecified = value;
            }
        }

        private static global::SharpOnvifCommon.Xml.XmlMember[] s_xmlMembers;

        protected override string XmlTypeName {
            get { return "RelativeFocus"; }
        }

        protected override string XmlTypeNamespace {
            get { return "http://www.onvif.org/ver10/schema"; }
        }

        protected override void WriteXmlContent(global::SharpOnvifCommon.Xml.IXmlWriter writer) {
            // Distance has no Specified flag, so it is written on every call, even when it holds
            // the default 0.
            writer.WriteElementString(@"http://www.onvif.org/ver10/schema", @"Distance", writer.ToXml(this.distanceField));
            if (this.speedFieldSpecified) {
                writer.WriteElementString(@"http://www.onvif.org/ver10/schema", @"Speed", writer.ToXml(this.speedField));
            }
        }

        protected override bool ReadXmlElement(global::SharpOnvifCommon.Xml.IXmlReader reader) {
            switch (reader.LocalName) {
                // The when guard ties the match to the namespace. A Distance element in another
                // namespace skips both cases and returns false, leaving the field unchanged.
                case "Distance" when reader.NamespaceUri == "http://www.onvif.org/ver10/schema":
                    this.distanceField = reader.ToSingle(reader.ReadElementText());
                    return true;
                case "Speed" when reader.NamespaceUri == "http://www.onvif.org/ver10/schema":
                    this.speedField = reader.ToSingle(reader.ReadElementText());
                    // Setting the flag here means a read-then-write round trip keeps Speed.
                    // Without it, a parsed Speed would be dropped on output.
                    this.speedFieldSpecified = true;
                    return true;
            }
            // False tells the caller that this element was not consumed here.
            return false;
        }

        public static global::System.Collections.Generic.IReadOnlyList<global::SharpOnvifCommon.Xml.XmlMember> GetXmlMembers() {
            // This is the lazy, shared table pattern: BuildXmlMembers may run more than once under
            // a race, but only one array is stored and returned.
            return s_xmlMembers ??= global::System.Threading.LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);
        }

        public override global::System.Collections.Generic.IReadOnlyList<global::SharpOnvifCommon.Xml.XmlMember> XmlMembers => GetXmlMembers();

        public override global::SharpOnvifCommon.Xml.XmlContract CreateXmlInstance() => new RelativeFocus();

        private static global::SharpOnvifCommon.Xml.XmlMember[] BuildXmlMembers() {
            // Order values 0 and 1 match the XmlElementAttribute orders. Only the Speed entry
            // passes lambdas that read and write SpeedSpecified. The Distance entry passes default
            // in those slots, having no flag.
            return new global::SharpOnvifCommon.Xml.XmlMember[] {
    new global::SharpOnvifCommon.Xml.XmlMember("Distance", global::SharpOnvifCommon.Xml.XmlMemberKind.Element, typeof(float), typeof(float), global::SharpOnvifCommon.Xml.XmlValueKind.Primitive, false, "Distance", @"http://www.onvif.org/ver10/schema", 0, false, o => ((RelativeFocus)o).Distance, (o, v) => ((RelativeFocus)o).Distance = (float)v, default, default, () => default(float), () => default(float)),
    new global::SharpOnvifCommon.Xml.XmlMember("Speed", global::SharpOnvifCommon.Xml.XmlMemberKind.Element, typeof(float), typeof(float), global::SharpOnvifCommon.Xml.XmlValueKind.Primitive, false, "Speed", @"http://www.onvif.org/ver10/schema", 1, true, o => ((RelativeFocus)o).Speed, (o, v) => ((RelativeFocus)o).Speed = (float)v, o => ((RelativeFocus)o).SpeedSpecified, (o, v) => ((RelativeFocus)o).SpeedSpecified = v, () => default(float), () => default(float)),
            };
        }
    }
}
