/*
 * Describes the choices available for a preset-tour starting condition and maps them to and from
 * ONVIF XML. RecurringTime and RecurringDuration are nested IntRange and DurationRange objects,
 * Direction is a repeated element gathered into an array, and Extension is a nested options
 * extension. None of these members has a Specified flag. The type declares no named attributes, so
 * every attribute goes into AnyAttr. After reading, EndXmlRead calls Trim on both arrays that the
 * readers grew with Append.
 */
namespace SharpOnvifCommon.Onvif
{
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public class PTZPresetTourStartingConditionOptions : SharpOnvifCommon.Xml.XmlContract
    {

        private IntRange recurringTimeField;

        private DurationRange recurringDurationField;

        /// <summary>
        /// Each entry is written as its own Direction element, so a null or empty array produces no
        /// Direction elements at all.
        /// </summary>
        private PTZPresetTourDirection[] directionField;

        private PTZPresetTourStartingConditionOptionsExtension extensionField;

        /// <summary>
        /// Receives every attribute on the element, since ReadXmlAttribute matches no names.
        /// </summary>
        private System.Xml.XmlAttribute[] anyAttrField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public IntRange RecurringTime
        {
            get
            {
                return this.recurringTimeField;
            }
            set
            {
                this.recurringTimeField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public DurationRange RecurringDuration
        {
            get
            {
                return this.recurringDurationField;
            }
            set
            {
                this.recurringDurationField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Direction", Order=2)]
        public PTZPresetTourDirection[] Direction
        {
            get
            {
                return this.directionField;
            }
            set
            {
                this.directionField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public PTZPresetTourStartingConditionOptionsExtension Extension
        {
            get
            {
                return this.extensionField;
            }
            set
            {
                this.extensionField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAnyAttributeAttribute()]
        public System.Xml.XmlAttribute[] AnyAttr
        {
            get
            {
                return this.anyAttrField;
            }
            set
            {
                this.anyAttrField = value;
            }
        }

        protected override string XmlTypeName
        {
            get
            {
                return "PTZPresetTourStartingConditionOptions";
            }
        }

        protected override string XmlTypeNamespace
        {
            get
            {
                return "http://www.onvif.org/ver10/schema";
            }
        }

        /// <summary>
        /// Only the collected extra attributes are written, because this type has no named
        /// attribute of its own.
        /// </summary>
        protected override void WriteXmlAttributes(SharpOnvifCommon.Xml.IXmlWriter writer)
        {
            writer.WriteAnyAttributes(this.anyAttrField);
        }

        /// <summary>
        /// Element order RecurringTime, RecurringDuration, Direction, Extension follows Order 0 to
        /// 3 on the properties and in BuildXmlMembers.
        /// </summary>
        protected override void WriteXmlContent(SharpOnvifCommon.Xml.IXmlWriter writer)
        {
            // The nested range objects are passed together with their schema type names, IntRange
            // and DurationRange.
            writer.WriteElement("http://www.onvif.org/ver10/schema", "RecurringTime", this.recurringTimeField, "http://www.onvif.org/ver10/schema", "IntRange");
            writer.WriteElement("http://www.onvif.org/ver10/schema", "RecurringDuration", this.recurringDurationField, "http://www.onvif.org/ver10/schema", "DurationRange");
            // The null check guards the loop; an array of length 2 yields two sibling Direction
            // elements, in array order.
            if ((this.directionField != null)) {
                for (int i = 0; (i < this.directionField.Length); i = (i + 1)) {
                    writer.WriteElementString("http://www.onvif.org/ver10/schema", "Direction", EnumXml.ToXml(this.directionField[i]));
                }
            }
            writer.WriteElement("http://www.onvif.org/ver10/schema", "Extension", this.extensionField, "http://www.onvif.org/ver10/schema", "PTZPresetTourStartingConditionOptionsExtension");
        }

        /// <summary>
        /// Returns true for every attribute and stores each one in anyAttrField.
        /// </summary>
        protected override bool ReadXmlAttribute(SharpOnvifCommon.Xml.IXmlReader reader)
        {
            reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
            return true;
        }

        /// <summary>
        /// Matches on local name and the schema namespace; any other element returns false.
        /// </summary>
        protected override bool ReadXmlElement(SharpOnvifCommon.Xml.IXmlReader reader)
        {
            if (((reader.LocalName == "RecurringTime") 
                        && (reader.NamespaceUri == "http://www.onvif.org/ver10/schema"))) {
                this.recurringTimeField = reader.ReadElementObject<IntRange>(() => new IntRange());
                return true;
            }
            if (((reader.LocalName == "RecurringDuration") 
                        && (reader.NamespaceUri == "http://www.onvif.org/ver10/schema"))) {
                this.recurringDurationField = reader.ReadElementObject<DurationRange>(() => new DurationRange());
                return true;
            }
            if (((reader.LocalName == "Direction") 
                        && (reader.NamespaceUri == "http://www.onvif.org/ver10/schema"))) {
                // Each Direction element adds one parsed value, so three Direction elements in the
                // input give three entries once EndXmlRead has run Trim.
                reader.Append(ref this.directionField, EnumXml.ParsePTZPresetTourDirection(reader.ReadElementText()));
                return true;
            }
            if (((reader.LocalName == "Extension") 
                        && (reader.NamespaceUri == "http://www.onvif.org/ver10/schema"))) {
                this.extensionField = reader.ReadElementObject<PTZPresetTourStartingConditionOptionsExtension>(() => new PTZPresetTourStartingConditionOptionsExtension());
                return true;
            }
            return false;
        }

        /// <summary>
        /// Both Append-grown arrays are trimmed here. The nested range and extension objects are
        /// not touched, because ReadElementObject reads each of them whole.
        /// </summary>
        protected override void EndXmlRead(SharpOnvifCommon.Xml.IXmlReader reader)
        {
            reader.Trim(ref this.directionField);
            reader.Trim(ref this.anyAttrField);
        }

        private static SharpOnvifCommon.Xml.XmlMember[] s_xmlMembers;

        /// <summary>
        /// Same lazy, shared caching as in PTZPresetTourStartingCondition: the fast path skips
        /// EnsureInitialized once the table exists.
        /// </summary>
        public static System.Collections.Generic.IReadOnlyList<SharpOnvifCommon.Xml.XmlMember> GetXmlMembers()
        {
            SharpOnvifCommon.Xml.XmlMember[] members = PTZPresetTourStartingConditionOptions.s_xmlMembers;
            if ((members is null)) {
                members = System.Threading.LazyInitializer.EnsureInitialized(ref PTZPresetTourStartingConditionOptions.s_xmlMembers, PTZPresetTourStartingConditionOptions.BuildXmlMembers);
            }
            return members;
        }

        public override System.Collections.Generic.IReadOnlyList<SharpOnvifCommon.Xml.XmlMember> XmlMembers
        {
            get
            {
                return PTZPresetTourStartingConditionOptions.GetXmlMembers();
            }
        }

        /// <summary>
        /// Lets code that holds only an XmlContract create a new, empty options object of this
        /// type.
        /// </summary>
        public override SharpOnvifCommon.Xml.XmlContract CreateXmlInstance()
        {
            return new PTZPresetTourStartingConditionOptions();
        }

        /// <summary>
        /// The Direction entry differs from its single-valued form in the condition type. Its
        /// declared type is the enum array and its item type the enum, and the flag after the value
        /// kind is true, as it is for AnyAttr. It supplies an empty array, Forward as the item
        /// value and n =&gt; new PTZPresetTourDirection[n]. The range and extension entries supply
        /// new-instance factories and no Specified accessors.
        /// </summary>
        private static SharpOnvifCommon.Xml.XmlMember[] BuildXmlMembers()
        {
            return new SharpOnvifCommon.Xml.XmlMember[] {
                        new SharpOnvifCommon.Xml.XmlMember("RecurringTime", SharpOnvifCommon.Xml.XmlMemberKind.Element, typeof(IntRange), typeof(IntRange), SharpOnvifCommon.Xml.XmlValueKind.Contract, false, "RecurringTime", "http://www.onvif.org/ver10/schema", 0, true, o => ((PTZPresetTourStartingConditionOptions)o).RecurringTime, (o, v) => ((PTZPresetTourStartingConditionOptions)o).RecurringTime = ((IntRange)v), null, null, () => new IntRange(), () => new IntRange(), null, null, null, null),
                        new SharpOnvifCommon.Xml.XmlMember("RecurringDuration", SharpOnvifCommon.Xml.XmlMemberKind.Element, typeof(DurationRange), typeof(DurationRange), SharpOnvifCommon.Xml.XmlValueKind.Contract, false, "RecurringDuration", "http://www.onvif.org/ver10/schema", 1, true, o => ((PTZPresetTourStartingConditionOptions)o).RecurringDuration, (o, v) => ((PTZPresetTourStartingConditionOptions)o).RecurringDuration = ((DurationRange)v), null, null, () => new DurationRange(), () => new DurationRange(), null, null, null, null),
                        new SharpOnvifCommon.Xml.XmlMember("Direction", SharpOnvifCommon.Xml.XmlMemberKind.Element, typeof(PTZPresetTourDirection[]), typeof(PTZPresetTourDirection), SharpOnvifCommon.Xml.XmlValueKind.Enum, true, "Direction", "http://www.onvif.org/ver10/schema", 2, true, o => ((PTZPresetTourStartingConditionOptions)o).Direction, (o, v) => ((PTZPresetTourStartingConditionOptions)o).Direction = ((PTZPresetTourDirection[])v), null, null, () => new PTZPresetTourDirection[0], () => PTZPresetTourDirection.Forward, n => new PTZPresetTourDirection[n], () => EnumXml.ValuesOfPTZPresetTourDirection(), null, null),
                        new SharpOnvifCommon.Xml.XmlMember("Extension", SharpOnvifCommon.Xml.XmlMemberKind.Element, typeof(PTZPresetTourStartingConditionOptionsExtension), typeof(PTZPresetTourStartingConditionOptionsExtension), SharpOnvifCommon.Xml.XmlValueKind.Contract, false, "Extension", "http://www.onvif.org/ver10/schema", 3, true, o => ((PTZPresetTourStartingConditionOptions)o).Extension, (o, v) => ((PTZPresetTourStartingConditionOptions)o).Extension = ((PTZPresetTourStartingConditionOptionsExtension)v), null, null, () => new PTZPresetTourStartingConditionOptionsExtension(), () => new PTZPresetTourStartingConditionOptionsExtension(), null, null, null, null),
                        new SharpOnvifCommon.Xml.XmlMember("AnyAttr", SharpOnvifCommon.Xml.XmlMemberKind.AnyAttribute, typeof(System.Xml.XmlAttribute[]), typeof(System.Xml.XmlAttribute), SharpOnvifCommon.Xml.XmlValueKind.XmlAttribute, true, "", null, 0, true, o => ((PTZPresetTourStartingConditionOptions)o).AnyAttr, (o, v) => ((PTZPresetTourStartingConditionOptions)o).AnyAttr = ((System.Xml.XmlAttribute[])v), null, null, () => new System.Xml.XmlAttribute[0], null, n => new System.Xml.XmlAttribute[n], null, null, null)};
        }
    }
}
