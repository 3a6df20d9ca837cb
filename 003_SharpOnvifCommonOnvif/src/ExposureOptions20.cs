/*
 * Holds the exposure option ranges of the ONVIF ver10 schema type ExposureOptions20 and moves them
 * to and from XML through the XmlContract hooks it overrides. WriteXmlContent emits up to eleven
 * kinds of child element in the sequence given by the Order values 0 to 10. ReadXmlElement fills
 * one field for each matching child element. EndXmlRead runs after the children are read to finish
 * the two enum arrays. GetXmlMembers exposes a lazily built, shared table that describes the same
 * members with getters, setters and factories, so generic code can read and set each member
 * through delegates.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Xml.Serialization;
using SharpOnvifCommon.Xml;

namespace SharpOnvifCommon.Onvif
{
    /// <remarks/>
    [XmlType(Namespace="http://www.onvif.org/ver10/schema")]
    public class ExposureOptions20 : XmlContract
    {
        /// <summary>
        /// Filled one entry at a time while reading, because Mode may repeat; null means no Mode
        /// element was read or set, and then no Mode element is written.
        /// </summary>
        private ExposureMode[] modeField;

        /// <summary>
        /// Built the same way as modeField, from repeated Priority elements.
        /// </summary>
        private ExposurePriority[] priorityField;

        /// <summary>
        /// Each FloatRange field holds one optional child element and is replaced, not merged, when
        /// its element is read again.
        /// </summary>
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
        /// Shared by all instances; it stays null until GetXmlMembers first runs.
        /// </summary>
        private static XmlMember[] s_xmlMembers;

        /// <remarks/>
        [XmlElement("Mode", Order=0)]
        public ExposureMode[] Mode
        {
            get
            {
                return this.modeField;
            }
            set
            {
                this.modeField = value;
            }
        }

        /// <remarks/>
        [XmlElement("Priority", Order=1)]
        public ExposurePriority[] Priority
        {
            get
            {
                return this.priorityField;
            }
            set
            {
                this.priorityField = value;
            }
        }

        /// <remarks/>
        [XmlElement(Order=2)]
        public FloatRange MinExposureTime
        {
            get
            {
                return this.minExposureTimeField;
            }
            set
            {
                this.minExposureTimeField = value;
            }
        }

        /// <remarks/>
        [XmlElement(Order=3)]
        public FloatRange MaxExposureTime
        {
            get
            {
                return this.maxExposureTimeField;
            }
            set
            {
                this.maxExposureTimeField = value;
            }
        }

        /// <remarks/>
        [XmlElement(Order=4)]
        public FloatRange MinGain
        {
            get
            {
                return this.minGainField;
            }
            set
            {
                this.minGainField = value;
            }
        }

        /// <remarks/>
        [XmlElement(Order=5)]
        public FloatRange MaxGain
        {
            get
            {
                return this.maxGainField;
            }
            set
            {
                this.maxGainField = value;
            }
        }

        /// <remarks/>
        [XmlElement(Order=6)]
        public FloatRange MinIris
        {
            get
            {
                return this.minIrisField;
            }
            set
            {
                this.minIrisField = value;
            }
        }

        /// <remarks/>
        [XmlElement(Order=7)]
        public FloatRange MaxIris
        {
            get
            {
                return this.maxIrisField;
            }
            set
            {
                this.maxIrisField = value;
            }
        }

        /// <remarks/>
        [XmlElement(Order=8)]
        public FloatRange ExposureTime
        {
            get
            {
                return this.exposureTimeField;
            }
            set
            {
                this.exposureTimeField = value;
            }
        }

        /// <remarks/>
        [XmlElement(Order=9)]
        public FloatRange Gain
        {
            get
            {
                return this.gainField;
            }
            set
            {
                this.gainField = value;
            }
        }

        /// <remarks/>
        [XmlElement(Order=10)]
        public FloatRange Iris
        {
            get
            {
                return this.irisField;
            }
            set
            {
                this.irisField = value;
            }
        }

        /// <summary>
        /// Name and namespace of the schema type reported to the XmlContract base; they match the
        /// XmlType attribute on the class.
        /// </summary>
        protected override string XmlTypeName => "ExposureOptions20";
        protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

        /// <summary>
        /// Writes the children in schema order: all Mode entries, then all Priority entries, then
        /// the nine FloatRange elements, following Order values 0 to 10. Reordering these calls
        /// would put elements out of the sequence the Order attributes declare.
        /// </summary>
        protected override void WriteXmlContent(IXmlWriter writer)
        {
            // A null or empty array writes nothing; an array holding three modes writes three Mode
            // elements in array order, each converted to text by EnumXml.ToXml.
            if (this.modeField != null) { for (int i = 0; i < this.modeField.Length; i++) { writer.WriteElementString("http://www.onvif.org/ver10/schema", "Mode", EnumXml.ToXml(this.modeField[i])); } }
            if (this.priorityField != null) { for (int i = 0; i < this.priorityField.Length; i++) { writer.WriteElementString("http://www.onvif.org/ver10/schema", "Priority", EnumXml.ToXml(this.priorityField[i])); } }
            // Each FloatRange field is passed to writer.WriteElement together with its type name
            // and namespace, whatever its value, including null.
            writer.WriteElement("http://www.onvif.org/ver10/schema", "MinExposureTime", this.minExposureTimeField, "http://www.onvif.org/ver10/schema", "FloatRange");
            writer.WriteElement("http://www.onvif.org/ver10/schema", "MaxExposureTime", this.maxExposureTimeField, "http://www.onvif.org/ver10/schema", "FloatRange");
            writer.WriteElement("http://www.onvif.org/ver10/schema", "MinGain", this.minGainField, "http://www.onvif.org/ver10/schema", "FloatRange");
            writer.WriteElement("http://www.onvif.org/ver10/schema", "MaxGain", this.maxGainField, "http://www.onvif.org/ver10/schema", "FloatRange");
            writer.WriteElement("http://www.onvif.org/ver10/schema", "MinIris", this.minIrisField, "http://www.onvif.org/ver10/schema", "FloatRange");
            writer.WriteElement("http://www.onvif.org/ver10/schema", "MaxIris", this.maxIrisField, "http://www.onvif.org/ver10/schema", "FloatRange");
            writer.WriteElement("http://www.onvif.org/ver10/schema", "ExposureTime", this.exposureTimeField, "http://www.onvif.org/ver10/schema", "FloatRange");
            writer.WriteElement("http://www.onvif.org/ver10/schema", "Gain", this.gainField, "http://www.onvif.org/ver10/schema", "FloatRange");
            writer.WriteElement("http://www.onvif.org/ver10/schema", "Iris", this.irisField, "http://www.onvif.org/ver10/schema", "FloatRange");
        }

        /// <summary>
        /// Called with the reader on a child element. It returns true when it consumed the element
        /// and false to leave the element unhandled for the caller. Each case accepts its local
        /// name only in the ver10 schema namespace.
        /// </summary>
        protected override bool ReadXmlElement(IXmlReader reader)
        {
            switch (reader.LocalName)
            {
                case "Mode":
                    // True only when NamespaceUri equals the ONVIF schema namespace; a Mode
                    // element in any other namespace falls through to break, and the method
                    // returns false.
                    if (!(reader.NamespaceUri != "http://www.onvif.org/ver10/schema"))
                    {
                        // Appends one parsed value, so repeated Mode elements accumulate; the
                        // field is passed by ref so Append can replace the array.
                        reader.Append(ref this.modeField, EnumXml.ParseExposureMode(reader.ReadElementText()));
                        return true;
                    }
                    break;
                case "Priority":
                    if (!(reader.NamespaceUri != "http://www.onvif.org/ver10/schema"))
                    {
                        // Same accumulation as Mode, with the text parsed by
                        // EnumXml.ParseExposurePriority.
                        reader.Append(ref this.priorityField, EnumXml.ParseExposurePriority(reader.ReadElementText()));
                        return true;
                    }
                    break;
                case "MinExposureTime":
                    if (!(reader.NamespaceUri != "http://www.onvif.org/ver10/schema"))
                    {
                        // ReadElementObject gets a factory for the FloatRange it fills; the result
                        // overwrites any earlier value, so if MinExposureTime appears twice, the
                        // last one is kept.
                        this.minExposureTimeField = reader.ReadElementObject(() => new FloatRange());
                        return true;
                    }
                    break;
                case "MaxExposureTime":
                    if (!(reader.NamespaceUri != "http://www.onvif.org/ver10/schema"))
                    {
                        this.maxExposureTimeField = reader.ReadElementObject(() => new FloatRange());
                        return true;
                    }
                    break;
                case "MinGain":
                    if (!(reader.NamespaceUri != "http://www.onvif.org/ver10/schema"))
                    {
                        this.minGainField = reader.ReadElementObject(() => new FloatRange());
                        return true;
                    }
                    break;
                case "MaxGain":
                    if (!(reader.NamespaceUri != "http://www.onvif.org/ver10/schema"))
                    {
                        this.maxGainField = reader.ReadElementObject(() => new FloatRange());
                        return true;
                    }
                    break;
                case "MinIris":
                    if (!(reader.NamespaceUri != "http://www.onvif.org/ver10/schema"))
                    {
                        this.minIrisField = reader.ReadElementObject(() => new FloatRange());
                        return true;
                    }
                    break;
                case "MaxIris":
                    if (!(reader.NamespaceUri != "http://www.onvif.org/ver10/schema"))
                    {
                        this.maxIrisField = reader.ReadElementObject(() => new FloatRange());
                        return true;
                    }
                    break;
                case "ExposureTime":
                    if (!(reader.NamespaceUri != "http://www.onvif.org/ver10/schema"))
                    {
                        this.exposureTimeField = reader.ReadElementObject(() => new FloatRange());
                        return true;
                    }
                    break;
                case "Gain":
                    if (!(reader.NamespaceUri != "http://www.onvif.org/ver10/schema"))
                    {
                        this.gainField = reader.ReadElementObject(() => new FloatRange());
                        return true;
                    }
                    break;
                case "Iris":
                    if (!(reader.NamespaceUri != "http://www.onvif.org/ver10/schema"))
                    {
                        this.irisField = reader.ReadElementObject(() => new FloatRange());
                        return true;
                    }
                    break;
            }
            // Reached for unknown local names and for known names in the wrong namespace.
            return false;
        }

        /// <summary>
        /// Runs after the element's children are read. Only the two arrays built by Append are
        /// passed to Trim; the FloatRange fields are assigned whole and need no finishing.
        /// </summary>
        protected override void EndXmlRead(IXmlReader reader)
        {
            reader.Trim(ref this.modeField);
            reader.Trim(ref this.priorityField);
        }

        /// <summary>
        /// The ?? returns the cached table without a call once it is built. On first use
        /// EnsureInitialized stores a single array; under a race BuildXmlMembers may run more than
        /// once, but only one result is kept and returned to all callers.
        /// </summary>
        public static IReadOnlyList<XmlMember> GetXmlMembers() => s_xmlMembers ?? LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);
        /// <summary>
        /// Instance view of the same shared table, so every ExposureOptions20 reports one member
        /// list.
        /// </summary>
        public override IReadOnlyList<XmlMember> XmlMembers => GetXmlMembers();
        /// <summary>
        /// Creates a fresh, empty instance of this type for code that holds only an XmlContract.
        /// </summary>
        public override XmlContract CreateXmlInstance() => new ExposureOptions20();

        /// <summary>
        /// Entries follow the same order as the Order attributes, and each entry repeats its index
        /// from 0 to 10. The flag after XmlValueKind is true only for the array members Mode and
        /// Priority. Only those two entries get a factory that builds an array of length n and a
        /// factory listing all enum values. The getters and setters cast the object to
        /// ExposureOptions20, so passing any other type throws InvalidCastException.
        /// </summary>
        private static XmlMember[] BuildXmlMembers() => new XmlMember[]
        {
            new XmlMember("Mode", XmlMemberKind.Element, typeof(ExposureMode[]), typeof(ExposureMode), XmlValueKind.Enum, true, "Mode", "http://www.onvif.org/ver10/schema", 0, false, o => ((ExposureOptions20)o).Mode, (o, v) => ((ExposureOptions20)o).Mode = (ExposureMode[])v, null, null, () => new ExposureMode[0], () => ExposureMode.AUTO, n => new ExposureMode[n], () => EnumXml.ValuesOfExposureMode(), null, null),
            new XmlMember("Priority", XmlMemberKind.Element, typeof(ExposurePriority[]), typeof(ExposurePriority), XmlValueKind.Enum, true, "Priority", "http://www.onvif.org/ver10/schema", 1, true, o => ((ExposureOptions20)o).Priority, (o, v) => ((ExposureOptions20)o).Priority = (ExposurePriority[])v, null, null, () => new ExposurePriority[0], () => ExposurePriority.LowNoise, n => new ExposurePriority[n], () => EnumXml.ValuesOfExposurePriority(), null, null),
            new XmlMember("MinExposureTime", XmlMemberKind.Element, typeof(FloatRange), typeof(FloatRange), XmlValueKind.Contract, false, "MinExposureTime", "http://www.onvif.org/ver10/schema", 2, true, o => ((ExposureOptions20)o).MinExposureTime, (o, v) => ((ExposureOptions20)o).MinExposureTime = (FloatRange)v, null, null, () => new FloatRange(), () => new FloatRange(), null, null, null, null),
            new XmlMember("MaxExposureTime", XmlMemberKind.Element, typeof(FloatRange), typeof(FloatRange), XmlValueKind.Contract, false, "MaxExposureTime", "http://www.onvif.org/ver10/schema", 3, true, o => ((ExposureOptions20)o).MaxExposureTime, (o, v) => ((ExposureOptions20)o).MaxExposureTime = (FloatRange)v, null, null, () => new FloatRange(), () => new FloatRange(), null, null, null, null),
            new XmlMember("MinGain", XmlMemberKind.Element, typeof(FloatRange), typeof(FloatRange), XmlValueKind.Contract, false, "MinGain", "http://www.onvif.org/ver10/schema", 4, true, o => ((ExposureOptions20)o).MinGain, (o, v) => ((ExposureOptions20)o).MinGain = (FloatRange)v, null, null, () => new FloatRange(), () => new FloatRange(), null, null, null, null),
            new XmlMember("MaxGain", XmlMemberKind.Element, typeof(FloatRange), typeof(FloatRange), XmlValueKind.Contract, false, "MaxGain", "http://www.onvif.org/ver10/schema", 5, true, o => ((ExposureOptions20)o).MaxGain, (o, v) => ((ExposureOptions20)o).MaxGain = (FloatRange)v, null, null, () => new FloatRange(), () => new FloatRange(), null, null, null, null),
            new XmlMember("MinIris", XmlMemberKind.Element, typeof(FloatRange), typeof(FloatRange), XmlValueKind.Contract, false, "MinIris", "http://www.onvif.org/ver10/schema", 6, true, o => ((ExposureOptions20)o).MinIris, (o, v) => ((ExposureOptions20)o).MinIris = (FloatRange)v, null, null, () => new FloatRange(), () => new FloatRange(), null, null, null, null),
            new XmlMember("MaxIris", XmlMemberKind.Element, typeof(FloatRange), typeof(FloatRange), XmlValueKind.Contract, false, "MaxIris", "http://www.onvif.org/ver10/schema", 7, true, o => ((ExposureOptions20)o).MaxIris, (o, v) => ((ExposureOptions20)o).MaxIris = (FloatRange)v, null, null, () => new FloatRange(), () => new FloatRange(), null, null, null, null),
            new XmlMember("ExposureTime", XmlMemberKind.Element, typeof(FloatRange), typeof(FloatRange), XmlValueKind.Contract, false, "ExposureTime", "http://www.onvif.org/ver10/schema", 8, true, o => ((ExposureOptions20)o).ExposureTime, (o, v) => ((ExposureOptions20)o).ExposureTime = (FloatRange)v, null, null, () => new FloatRange(), () => new FloatRange(), null, null, null, null),
            new XmlMember("Gain", XmlMemberKind.Element, typeof(FloatRange), typeof(FloatRange), XmlValueKind.Contract, false, "Gain", "http://www.onvif.org/ver10/schema", 9, true, o => ((ExposureOptions20)o).Gain, (o, v) => ((ExposureOptions20)o).Gain = (FloatRange)v, null, null, () => new FloatRange(), () => new FloatRange(), null, null, null, null),
            new XmlMember("Iris", XmlMemberKind.Element, typeof(FloatRange), typeof(FloatRange), XmlValueKind.Contract, false, "Iris", "http://www.onvif.org/ver10/schema", 10, true, o => ((ExposureOptions20)o).Iris, (o, v) => ((ExposureOptions20)o).Iris = (FloatRange)v, null, null, () => new FloatRange(), () => new FloatRange(), null, null, null, null),
        };
    }
}
