/*
 * Maps the ONVIF ExposureOptions20 schema type to and from XML by hand through the XmlContract
 * hooks, while the XmlSerializer attributes describe the same shape. WriteXmlContent writes every
 * Mode and Priority value as a text element, then nine FloatRange children in the sequence their
 * Order values give. ReadXmlElement handles one child element at a time, keyed on its local name,
 * and claims only names it lists in the ONVIF schema namespace. EndXmlRead then calls Trim on the
 * two arrays that Append grew while reading.
 */
namespace SharpOnvifCommon.Onvif
{
    using SharpOnvifCommon.Xml;
    using System;
    using System.Xml.Serialization;

    /// <summary>
    /// Mode and Priority may repeat. Each FloatRange member appears at most once and stays null
    /// when its element was absent from the XML that was read.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public class ExposureOptions20 : Xml.XmlContract {

        /// <summary>
        /// Gets one value per Mode element from Append during reading. It is null when no Mode
        /// element was read, and a null value makes WriteXmlContent skip the Mode loop.
        /// </summary>
        private ExposureMode[] modeField;

        private ExposurePriority[] priorityField;

        private FloatRange minExposureTimeField;

        private FloatRange maxExposureTimeField;

        private FloatRange minGainField;

        private FloatRange maxGainField;

        private FloatRange minIrisField;

        private FloatRange maxIrisField;

        private FloatRange exposureTimeField;

        private FloatRange gainField;

        private FloatRange irisField;

        /// <summary>
        /// Mode and Priority use Order 0 and 1, and the ranges use 2 to 10, matching the sequence
        /// in WriteXmlContent; change both together when reordering.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("Mode", Order=0)]
        public ExposureMode[] Mode {
            get {
                return this.modeField;
            }
            set {
                this.modeField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("Priority", Order=1)]
        public ExposurePriority[] Priority {
            get {
                return this.priorityField;
            }
            set {
                this.priorityField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public FloatRange MinExposureTime {
            get {
                return this.minExposureTimeField;
            }
            set {
                this.minExposureTimeField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public FloatRange MaxExposureTime {
            get {
                return this.maxExposureTimeField;
            }
            set {
                this.maxExposureTimeField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public FloatRange MinGain {
            get {
                return this.minGainField;
            }
            set {
                this.minGainField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public FloatRange MaxGain {
            get {
                return this.maxGainField;
            }
            set {
                this.maxGainField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=6)]
        public FloatRange MinIris {
            get {
                return this.minIrisField;
            }
            set {
                this.minIrisField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=7)]
        public FloatRange MaxIris {
            get {
                return this.maxIrisField;
            }
            set {
                this.maxIrisField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=8)]
        public FloatRange ExposureTime {
            get {
                return this.exposureTimeField;
            }
            set {
                this.exposureTimeField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=9)]
        public FloatRange Gain {
            get {
                return this.gainField;
            }
            set {
                this.gainField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=10)]
        public FloatRange Iris {
            get {
                return this.irisField;
            }
            set {
                this.irisField = value;
            }
        }

        /// <summary>
        /// XmlTypeName and XmlTypeNamespace give the schema type identity of this contract, in the
        /// same namespace every child element here is written and checked in.
        /// </summary>
        protected override string XmlTypeName {
            get {
                return "ExposureOptions20";
            }
        }

        protected override string XmlTypeNamespace {
            get {
                return "http://www.onvif.org/ver10/schema";
            }
        }

        protected override void WriteXmlContent(IXmlWriter writer) {
            // A null array writes nothing. An array of three values writes three sibling Mode
            // elements, each converted by EnumXml.ToXml, with no wrapper element around them.
            if (this.modeField != null) {
                for (int i = 0; (i < this.modeField.Length); i = (i + 1)) {
                    writer.WriteElementString(@"http://www.onvif.org/ver10/schema", @"Mode", EnumXml.ToXml(this.modeField[i]));
                }
            }
            if (this.priorityField != null) {
                for (int i = 0; (i < this.priorityField.Length); i = (i + 1)) {
                    writer.WriteElementString(@"http://www.onvif.org/ver10/schema", @"Priority", EnumXml.ToXml(this.priorityField[i]));
                }
            }
            // Each range is written with its element name plus the type name FloatRange in the
            // ONVIF schema namespace; this method makes no null check, so a null range goes
            // straight to WriteElement.
            writer.WriteElement(@"http://www.onvif.org/ver10/schema", @"MinExposureTime", this.minExposureTimeField, @"http://www.onvif.org/ver10/schema", @"FloatRange");
            writer.WriteElement(@"http://www.onvif.org/ver10/schema", @"MaxExposureTime", this.maxExposureTimeField, @"http://www.onvif.org/ver10/schema", @"FloatRange");
            writer.WriteElement(@"http://www.onvif.org/ver10/schema", @"MinGain", this.minGainField, @"http://www.onvif.org/ver10/schema", @"FloatRange");
            writer.WriteElement(@"http://www.onvif.org/ver10/schema", @"MaxGain", this.maxGainField, @"http://www.onvif.org/ver10/schema", @"FloatRange");
            writer.WriteElement(@"http://www.onvif.org/ver10/schema", @"MinIris", this.minIrisField, @"http://www.onvif.org/ver10/schema", @"FloatRange");
            writer.WriteElement(@"http://www.onvif.org/ver10/schema", @"MaxIris", this.maxIrisField, @"http://www.onvif.org/ver10/schema", @"FloatRange");
            writer.WriteElement(@"http://www.onvif.org/ver10/schema", @"ExposureTime", this.exposureTimeField, @"http://www.onvif.org/ver10/schema", @"FloatRange");
            writer.WriteElement(@"http://www.onvif.org/ver10/schema", @"Gain", this.gainField, @"http://www.onvif.org/ver10/schema", @"FloatRange");
            writer.WriteElement(@"http://www.onvif.org/ver10/schema", @"Iris", this.irisField, @"http://www.onvif.org/ver10/schema", @"FloatRange");
        }

        protected override bool ReadXmlElement(IXmlReader reader) {
            // Dispatch is on local name first, then namespace. A Mode element from any other
            // namespace returns false without being read, as does any unlisted name, and the
            // caller deals with it.
            switch (reader.LocalName) {
                case "Mode":
                    if ((reader.NamespaceUri != "http://www.onvif.org/ver10/schema")) {
                        return false;
                    }
                    // Each Mode element adds one entry, so repeated Mode elements build up in the
                    // order they are read rather than overwriting each other.
                    reader.Append(ref this.modeField, EnumXml.ParseExposureMode(reader.ReadElementText()));
                    return true;
                case "Priority":
                    if ((reader.NamespaceUri != "http://www.onvif.org/ver10/schema")) {
                        return false;
                    }
                    reader.Append(ref this.priorityField, EnumXml.ParseExposurePriority(reader.ReadElementText()));
                    return true;
                case "MinExposureTime":
                    if ((reader.NamespaceUri != "http://www.onvif.org/ver10/schema")) {
                        return false;
                    }
                    // Single ranges overwrite: if MinExposureTime appears twice, the later
                    // FloatRange replaces the earlier one. The lambda gives ReadElementObject a
                    // way to create the FloatRange instance.
                    this.minExposureTimeField = reader.ReadElementObject(() => new FloatRange());
                    return true;
                case "MaxExposureTime":
                    if ((reader.NamespaceUri != "http://www.onvif.org/ver10/schema")) {
                        return false;
                    }
                    this.maxExposureTimeField = reader.ReadElementObject(() => new FloatRange());
                    return true;
                case "MinGain":
                    if ((reader.NamespaceUri != "http://www.onvif.org/ver10/schema")) {
                        return false;
                    }
                    this.minGainField = reader.ReadElementObject(() => new FloatRange());
                    return true;
                case "MaxGain":
                    if ((reader.NamespaceUri != "http://www.onvif.org/ver10/schema")) {
                        return false;
                    }
                    this.maxGainField = reader.ReadElementObject(() => new FloatRange());
                    return true;
                case "MinIris":
                    if ((reader.NamespaceUri != "http://www.onvif.org/ver10/schema")) {
                        return false;
                    }
                    this.minIrisField = reader.ReadElementObject(() => new FloatRange());
                    return true;
                case "MaxIris":
                    if ((reader.NamespaceUri != "http://www.onvif.org/ver10/schema")) {
                        return false;
                    }
                    this.maxIrisField = reader.ReadElementObject(() => new FloatRange());
                    return true;
                case "ExposureTime":
                    if ((reader.NamespaceUri != "http://www.onvif.org/ver10/schema")) {
                        return false;
                    }
                    this.exposureTimeField = reader.ReadElementObject(() => new FloatRange());
                    return true;
                case "Gain":
                    if ((reader.NamespaceUri != "http://www.onvif.org/ver10/schema")) {
                        return false;
                    }
                    this.gainField = reader.ReadElementObject(() => new FloatRange());
                    return true;
                case "Iris":
                    if ((reader.NamespaceUri != "http://www.onvif.org/ver10/schema")) {
                        return false;
                    }
                    this.irisField = reader.ReadElementObject(() => new FloatRange());
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Calls Trim on both arrays that Append built. In each class here, every array filled with
        /// Append is passed to Trim in EndXmlRead; keep that pairing for any new repeated field.
        /// </summary>
        protected override void EndXmlRead(IXmlReader reader) {
            reader.Trim(ref this.modeField);
            reader.Trim(ref this.priorityField);
        }
    }
}
