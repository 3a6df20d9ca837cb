/*
 * Maps the ONVIF exposure-options XML element to a .NET object and back. The element holds two
 * repeated enum lists, Mode and Priority, and nine FloatRange ranges. WriteXmlContent emits the
 * elements in schema order. During a read, ReadXmlElement is called once per child element, and
 * EndXmlRead runs after the last one. Mode and Priority values are added one at a time through
 * reader.Append, and reader.Trim is applied at the end, while each range is assigned whole. A
 * lazily built XmlMember table, shared by all instances, describes the same eleven members with
 * getters, setters and factories for code that works on contracts generically.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using SharpOnvifCommon.Xml;

namespace SharpOnvifCommon.Onvif
{
    /// <summary>
    /// The namespace here and the string returned by XmlTypeNamespace are the same; editing one
    /// without the other would make the serializer attribute and this contract's own reader and
    /// writer disagree.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public class ExposureOptions : SharpOnvifCommon.Xml.XmlContract
    {

        /// <summary>
        /// May be null; a null Mode or Priority array writes no elements at all, and on read each
        /// array starts from its current value and grows one entry per matching element.
        /// </summary>
        private ExposureMode[] modeField;
        private ExposurePriority[] priorityField;
        /// <summary>
        /// Each range field holds at most one element's value; a repeated element on read
        /// overwrites the earlier value, so the last one in the document wins.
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
        /// The Order values 0 to 10 match both the write sequence in WriteXmlContent and the order
        /// index given to each XmlMember in BuildXmlMembers; reordering one place means reordering
        /// all three.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("Mode", Order=0)]
        public ExposureMode[] Mode
        {
            get
            {
                return this.modeField;
            }
            // Stores the caller's array reference as is, so later changes the caller makes to that
            // array are seen by this object.
            set
            {
                this.modeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("Priority", Order=1)]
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
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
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
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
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
        
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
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
        
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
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
        
        [System.Xml.Serialization.XmlElementAttribute(Order=6)]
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
        
        [System.Xml.Serialization.XmlElementAttribute(Order=7)]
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
        
        [System.Xml.Serialization.XmlElementAttribute(Order=8)]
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
        
        [System.Xml.Serialization.XmlElementAttribute(Order=9)]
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
        
        [System.Xml.Serialization.XmlElementAttribute(Order=10)]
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
        /// Name and namespace of the XML type, used by the base contract when it needs to identify
        /// this type.
        /// </summary>
        protected override string XmlTypeName { get { return "ExposureOptions"; } }
        protected override string XmlTypeNamespace { get { return "http://www.onvif.org/ver10/schema"; } }

        /// <summary>
        /// Writes children in schema order: all Mode values, then all Priority values, then the
        /// nine ranges from MinExposureTime to Iris. For example, a Mode array of length 2 produces
        /// two consecutive Mode elements, and an empty or null array produces none.
        /// </summary>
        protected override void WriteXmlContent(IXmlWriter writer)
        {
            if (this.modeField != null)
            {
                for (int __i = 0; __i < this.modeField.Length; __i++)
                {
                    // Enum values go out as element text via EnumXml.ToXml, which is the text the
                    // matching EnumXml.Parse method reads back.
                    writer.WriteElementString("http://www.onvif.org/ver10/schema", "Mode", EnumXml.ToXml(this.modeField[__i]));
                }
            }
            if (this.priorityField != null)
            {
                for (int __i = 0; __i < this.priorityField.Length; __i++)
                {
                    writer.WriteElementString("http://www.onvif.org/ver10/schema", "Priority", EnumXml.ToXml(this.priorityField[__i]));
                }
            }
            // Every range is written with its element name plus the FloatRange type name and
            // namespace; what appears for a null range is left to the writer's WriteElement.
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
        /// Returns true when the current child element was recognised and consumed. It returns
        /// false for any other local name, or for a known local name in a different namespace,
        /// leaving that element to the caller.
        /// </summary>
        protected override bool ReadXmlElement(IXmlReader reader)
        {
            switch (reader.LocalName)
            {
                // A namespace mismatch breaks out of the switch to the final return false, so a
                // Mode element from another namespace is not read as an exposure mode.
                case "Mode": if (reader.NamespaceUri != "http://www.onvif.org/ver10/schema") break;
                    // Each Mode element adds a single parsed value. Reading Mode elements with
                    // AUTO and then another mode appends both, in document order, to the existing
                    // array.
                    reader.Append(ref this.modeField, EnumXml.ParseExposureMode(reader.ReadElementText()));
                    return true;
                case "Priority": if (reader.NamespaceUri != "http://www.onvif.org/ver10/schema") break;
                    reader.Append(ref this.priorityField, EnumXml.ParseExposurePriority(reader.ReadElementText()));
                    return true;
                case "MinExposureTime": if (reader.NamespaceUri != "http://www.onvif.org/ver10/schema") break;
                    // The factory lambda supplies the empty FloatRange that ReadElementObject
                    // fills from the element's content.
                    this.minExposureTimeField = reader.ReadElementObject<FloatRange>(() => new FloatRange());
                    return true;
                case "MaxExposureTime": if (reader.NamespaceUri != "http://www.onvif.org/ver10/schema") break;
                    this.maxExposureTimeField = reader.ReadElementObject<FloatRange>(() => new FloatRange());
                    return true;
                case "MinGain": if (reader.NamespaceUri != "http://www.onvif.org/ver10/schema") break;
                    this.minGainField = reader.ReadElementObject<FloatRange>(() => new FloatRange());
                    return true;
                case "MaxGain": if (reader.NamespaceUri != "http://www.onvif.org/ver10/schema") break;
                    this.maxGainField = reader.ReadElementObject<FloatRange>(() => new FloatRange());
                    return true;
                case "MinIris": if (reader.NamespaceUri != "http://www.onvif.org/ver10/schema") break;
                    this.minIrisField = reader.ReadElementObject<FloatRange>(() => new FloatRange());
                    return true;
                case "MaxIris": if (reader.NamespaceUri != "http://www.onvif.org/ver10/schema") break;
                    this.maxIrisField = reader.ReadElementObject<FloatRange>(() => new FloatRange());
                    return true;
                case "ExposureTime": if (reader.NamespaceUri != "http://www.onvif.org/ver10/schema") break;
                    this.exposureTimeField = reader.ReadElementObject<FloatRange>(() => new FloatRange());
                    return true;
                case "Gain": if (reader.NamespaceUri != "http://www.onvif.org/ver10/schema") break;
                    this.gainField = reader.ReadElementObject<FloatRange>(() => new FloatRange());
                    return true;
                case "Iris": if (reader.NamespaceUri != "http://www.onvif.org/ver10/schema") break;
                    this.irisField = reader.ReadElementObject<FloatRange>(() => new FloatRange());
                    return true;
            }
            // Reached for unknown names and for every namespace mismatch above.
            return false;
        }

        /// <summary>
        /// Runs once after all children are read, handing both arrays built through Append back to
        /// the reader by reference. The range fields need no final step because each is assigned
        /// whole.
        /// </summary>
        protected override void EndXmlRead(IXmlReader reader)
        {
            reader.Trim(ref this.modeField);
            reader.Trim(ref this.priorityField);
        }

        /// <summary>
        /// Null until the first call to GetXmlMembers; after that it holds the one shared member
        /// table.
        /// </summary>
        private static XmlMember[] s_xmlMembers;

        /// <summary>
        /// LazyInitializer.EnsureInitialized is thread-safe. If threads race, BuildXmlMembers may
        /// run more than once, but only one array is stored, and every caller gets that same array.
        /// </summary>
        public static IReadOnlyList<XmlMember> GetXmlMembers() => LazyInitializer.EnsureInitialized(ref s_xmlMembers, BuildXmlMembers);

        /// <summary>
        /// Every instance returns the same static table, so per-instance metadata cannot differ.
        /// </summary>
        public override IReadOnlyList<XmlMember> XmlMembers => GetXmlMembers();

        /// <summary>
        /// Gives generic contract code a fresh, empty ExposureOptions to fill, without needing the
        /// concrete type at compile time.
        /// </summary>
        public override XmlContract CreateXmlInstance() => new ExposureOptions();

        /// <summary>
        /// Builds one XmlMember per property, in the same 0 to 10 order as the Order attributes.
        /// The two array members use XmlValueKind.Enum with the flag after it set to true. They
        /// also supply an empty-array factory, a default value (AUTO for Mode, LowNoise for
        /// Priority), a sized-array factory and the list of allowed enum values from EnumXml. The
        /// nine ranges use XmlValueKind.Contract with the flag set to false and supply new
        /// FloatRange instances as their factories. Each getter and setter casts the XmlContract
        /// argument to ExposureOptions, so these entries only work on instances of this class.
        /// </summary>
        private static XmlMember[] BuildXmlMembers()
        {
            return new XmlMember[] { new XmlMember("Mode", XmlMemberKind.Element, typeof(ExposureMode[]), typeof(ExposureMode), XmlValueKind.Enum, true, "Mode", "http://www.onvif.org/ver10/schema", 0, false, (XmlContract o) => ((ExposureOptions)o).Mode, (XmlContract o, object v) => ((ExposureOptions)o).Mode = (ExposureMode[])v, null, null, () => new ExposureMode[0], () => ExposureMode.AUTO, (int n) => new ExposureMode[n], () => EnumXml.ValuesOfExposureMode(), null, null), new XmlMember("Priority", XmlMemberKind.Element, typeof(ExposurePriority[]), typeof(ExposurePriority), XmlValueKind.Enum, true, "Priority", "http://www.onvif.org/ver10/schema", 1, false, (XmlContract o) => ((ExposureOptions)o).Priority, (XmlContract o, object v) => ((ExposureOptions)o).Priority = (ExposurePriority[])v, null, null, () => new ExposurePriority[0], () => ExposurePriority.LowNoise, (int n) => new ExposurePriority[n], () => EnumXml.ValuesOfExposurePriority(), null, null), new XmlMember("MinExposureTime", XmlMemberKind.Element, typeof(FloatRange), typeof(FloatRange), XmlValueKind.Contract, false, "MinExposureTime", "http://www.onvif.org/ver10/schema", 2, false, (XmlContract o) => ((ExposureOptions)o).MinExposureTime, (XmlContract o, object v) => ((ExposureOptions)o).MinExposureTime = (FloatRange)v, null, null, () => new FloatRange(), () => new FloatRange(), null, null, null, null), new XmlMember("MaxExposureTime", XmlMemberKind.Element, typeof(FloatRange), typeof(FloatRange), XmlValueKind.Contract, false, "MaxExposureTime", "http://www.onvif.org/ver10/schema", 3, false, (XmlContract o) => ((ExposureOptions)o).MaxExposureTime, (XmlContract o, object v) => ((ExposureOptions)o).MaxExposureTime = (FloatRange)v, null, null, () => new FloatRange(), () => new FloatRange(), null, null, null, null), new XmlMember("MinGain", XmlMemberKind.Element, typeof(FloatRange), typeof(FloatRange), XmlValueKind.Contract, false, "MinGain", "http://www.onvif.org/ver10/schema", 4, false, (XmlContract o) => ((ExposureOptions)o).MinGain, (XmlContract o, object v) => ((ExposureOptions)o).MinGain = (FloatRange)v, null, null, () => new FloatRange(), () => new FloatRange(), null, null, null, null), new XmlMember("MaxGain", XmlMemberKind.Element, typeof(FloatRange), typeof(FloatRange), XmlValueKind.Contract, false, "MaxGain", "http://www.onvif.org/ver10/schema", 5, false, (XmlContract o) => ((ExposureOptions)o).MaxGain, (XmlContract o, object v) => ((ExposureOptions)o).MaxGain = (FloatRange)v, null, null, () => new FloatRange(), () => new FloatRange(), null, null, null, null), new XmlMember("MinIris", XmlMemberKind.Element, typeof(FloatRange), typeof(FloatRange), XmlValueKind.Contract, false, "MinIris", "http://www.onvif.org/ver10/schema", 6, false, (XmlContract o) => ((ExposureOptions)o).MinIris, (XmlContract o, object v) => ((ExposureOptions)o).MinIris = (FloatRange)v, null, null, () => new FloatRange(), () => new FloatRange(), null, null, null, null), new XmlMember("MaxIris", XmlMemberKind.Element, typeof(FloatRange), typeof(FloatRange), XmlValueKind.Contract, false, "MaxIris", "http://www.onvif.org/ver10/schema", 7, false, (XmlContract o) => ((ExposureOptions)o).MaxIris, (XmlContract o, object v) => ((ExposureOptions)o).MaxIris = (FloatRange)v, null, null, () => new FloatRange(), () => new FloatRange(), null, null, null, null), new XmlMember("ExposureTime", XmlMemberKind.Element, typeof(FloatRange), typeof(FloatRange), XmlValueKind.Contract, false, "ExposureTime", "http://www.onvif.org/ver10/schema", 8, false, (XmlContract o) => ((ExposureOptions)o).ExposureTime, (XmlContract o, object v) => ((ExposureOptions)o).ExposureTime = (FloatRange)v, null, null, () => new FloatRange(), () => new FloatRange(), null, null, null, null), new XmlMember("Gain", XmlMemberKind.Element, typeof(FloatRange), typeof(FloatRange), XmlValueKind.Contract, false, "Gain", "http://www.onvif.org/ver10/schema", 9, false, (XmlContract o) => ((ExposureOptions)o).Gain, (XmlContract o, object v) => ((ExposureOptions)o).Gain = (FloatRange)v, null, null, () => new FloatRange(), () => new FloatRange(), null, null, null, null), new XmlMember("Iris", XmlMemberKind.Element, typeof(FloatRange), typeof(FloatRange), XmlValueKind.Contract, false, "Iris", "http://www.onvif.org/ver10/schema", 10, false, (XmlContract o) => ((ExposureOptions)o).Iris, (XmlContract o, object v) => ((ExposureOptions)o).Iris = (FloatRange)v, null, null, () => new FloatRange(), () => new FloatRange(), null, null, null, null) };
        }
    }
}
