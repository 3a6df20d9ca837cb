/*
 * Maps a scene orientation setting to and from XML in the ver10 schema namespace: a Mode enum and
 * an Orientation string, both written on every call to WriteXmlContent. It keeps no extra elements
 * or attributes, so ReadXmlElement returns false for anything other than Mode or Orientation in
 * that namespace and leaves it to the caller. Member metadata is built once and shared by all
 * instances.
 */
namespace SharpOnvifCommon.Onvif
{
    using System;
    using System.Collections.Generic;
    using System.Xml;
    using System.Xml.Serialization;

    using SharpOnvifCommon.Xml;

    [XmlType(Namespace="http://www.onvif.org/ver10/schema")]
    public class SceneOrientation : XmlContract {
        
        private SceneOrientationMode modeField;
        
        private string orientationField;

        [XmlElement(Order=0)]
        public SceneOrientationMode Mode {
            get {
                return this.modeField;
            }
            set {
                this.modeField = value;
            }
        }

        [XmlElement(Order=1)]
        public string Orientation {
            get {
                return this.orientationField;
            }
            set {
                this.orientationField = value;
            }
        }

        protected override string XmlTypeName { get { return "SceneOrientation"; } }

        protected override string XmlTypeNamespace { get { return "http://www.onvif.org/ver10/schema"; } }
        
        protected override void WriteXmlContent(IXmlWriter writer) {
            // Mode has no presence flag, so an instance whose Mode was never set writes the enum's
            // default value, turned into text by EnumXml.ToXml.
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "Mode", EnumXml.ToXml(this.Mode));
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "Orientation", this.Orientation);
        }

        protected override bool ReadXmlElement(IXmlReader reader) {
            switch (reader.LocalName) {
                case "Mode":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema") {
                        // Text-to-enum conversion is delegated to
                        // EnumXml.ParseSceneOrientationMode, which decides how an unknown value is
                        // treated.
                        this.modeField = EnumXml.ParseSceneOrientationMode(reader.ReadElementText()); return true;
                    }
                    break;
                case "Orientation":
                    if (reader.NamespaceUri == "http://www.onvif.org/ver10/schema") {
                        this.orientationField = reader.ReadElementText(); return true;
                    }
                    break;
            }
            // Also reached for a Mode or Orientation element from another namespace, because the
            // failed namespace test breaks out of the switch.
            return false;
        }

        private static XmlMember[] s_xmlMembers;

        public static IReadOnlyList<XmlMember> GetXmlMembers() {
            // Built on first use and then reused by every instance through XmlMembers.
            return s_xmlMembers ?? System.Threading.LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);
        }

        public override IReadOnlyList<XmlMember> XmlMembers => GetXmlMembers();

        public override XmlContract CreateXmlInstance() => new SceneOrientation();

        private static XmlMember[] BuildXmlMembers() {
            // Mode's entry supplies factories returning SceneOrientationMode.MANUAL and a lambda
            // listing EnumXml.ValuesOfSceneOrientationMode(); Orientation's entry passes null in
            // those positions.
            return new XmlMember[] {
                new XmlMember("Mode", XmlMemberKind.Element, typeof(SceneOrientationMode), typeof(SceneOrientationMode), XmlValueKind.Enum, false, "Mode", "http://www.onvif.org/ver10/schema", 0, false, o => ((SceneOrientation)o).Mode, (o,v) => ((SceneOrientation)o).Mode = (SceneOrientationMode)v, null, null, () => SceneOrientationMode.MANUAL, () => SceneOrientationMode.MANUAL, null, () => EnumXml.ValuesOfSceneOrientationMode(), null, null),
                new XmlMember("Orientation", XmlMemberKind.Element, typeof(string), typeof(string), XmlValueKind.Primitive, false, "Orientation", "http://www.onvif.org/ver10/schema", 1, true, o => ((SceneOrientation)o).Orientation, (o,v) => ((SceneOrientation)o).Orientation = (string)v, null, null, null, null, null, null, null, null),
            };
        }
    }
}
