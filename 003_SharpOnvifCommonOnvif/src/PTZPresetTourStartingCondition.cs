/*
 * Holds the starting condition of a PTZ preset tour and converts it to and from XML in the ONVIF
 * schema namespace, using hand-written write and read overrides rather than reflection. Three
 * value-type members, RecurringTime, Direction and the RandomPresetOrder attribute, each pair with
 * a bool Specified flag. The writers emit such a member only when its flag is set, and the readers
 * set the flag whenever they parse one. Attributes other than an unqualified RandomPresetOrder are
 * gathered into AnyAttr while reading, and EndXmlRead then calls Trim on that array. A lazily
 * built XmlMember table, shared by all instances, describes the same members with getters, setters
 * and factories.
 */
namespace SharpOnvifCommon.Onvif
{
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.onvif.org/ver10/schema")]
    public class PTZPresetTourStartingCondition : SharpOnvifCommon.Xml.XmlContract
    {

        /// <summary>
        /// Carries a value only while recurringTimeFieldSpecified is true; a default 0 with the
        /// flag false is left out of the output.
        /// </summary>
        private int recurringTimeField;

        /// <summary>
        /// Set by the RecurringTimeSpecified setter or by ReadXmlElement; a caller who assigns
        /// RecurringTime must also set this, or WriteXmlContent skips the element.
        /// </summary>
        private bool recurringTimeFieldSpecified;

        /// <summary>
        /// Holds the raw text of an xs:duration value, for example "PT30S", passed through unparsed
        /// when reading and when writing.
        /// </summary>
        private string recurringDurationField;

        private PTZPresetTourDirection directionField;

        /// <summary>
        /// Gates the Direction element the same way recurringTimeFieldSpecified gates
        /// RecurringTime.
        /// </summary>
        private bool directionFieldSpecified;

        private PTZPresetTourStartingConditionExtension extensionField;

        /// <summary>
        /// Serialized as an XML attribute, not an element, and written only while
        /// randomPresetOrderFieldSpecified is true.
        /// </summary>
        private bool randomPresetOrderField;

        private bool randomPresetOrderFieldSpecified;

        /// <summary>
        /// Receives every attribute that ReadXmlAttribute does not match by name, so
        /// WriteXmlAttributes can write them back.
        /// </summary>
        private System.Xml.XmlAttribute[] anyAttrField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public int RecurringTime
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
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool RecurringTimeSpecified
        {
            get
            {
                return this.recurringTimeFieldSpecified;
            }
            set
            {
                this.recurringTimeFieldSpecified = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=1, DataType="duration")]
        public string RecurringDuration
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
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public PTZPresetTourDirection Direction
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
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DirectionSpecified
        {
            get
            {
                return this.directionFieldSpecified;
            }
            set
            {
                this.directionFieldSpecified = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public PTZPresetTourStartingConditionExtension Extension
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
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool RandomPresetOrder
        {
            get
            {
                return this.randomPresetOrderField;
            }
            set
            {
                this.randomPresetOrderField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool RandomPresetOrderSpecified
        {
            get
            {
                return this.randomPresetOrderFieldSpecified;
            }
            set
            {
                this.randomPresetOrderFieldSpecified = value;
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

        /// <summary>
        /// Returns the schema type name, which is the same as the class name that XmlTypeAttribute
        /// registers in the namespace below.
        /// </summary>
        protected override string XmlTypeName
        {
            get
            {
                return "PTZPresetTourStartingCondition";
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
        /// Writes RandomPresetOrder first and the collected extra attributes after it.
        /// </summary>
        protected override void WriteXmlAttributes(SharpOnvifCommon.Xml.IXmlWriter writer)
        {
            if (this.randomPresetOrderFieldSpecified) {
                // Passing a null namespace writes the attribute unqualified, which is the only
                // form ReadXmlAttribute matches back into this field.
                writer.WriteAttributeString(null, "RandomPresetOrder", writer.ToXml(this.randomPresetOrderField));
            }
            writer.WriteAnyAttributes(this.anyAttrField);
        }

        /// <summary>
        /// Emits the child elements in the order RecurringTime, RecurringDuration, Direction,
        /// Extension, matching Order 0 to 3 on the properties and in BuildXmlMembers; reordering
        /// these calls would change the element sequence.
        /// </summary>
        protected override void WriteXmlContent(SharpOnvifCommon.Xml.IXmlWriter writer)
        {
            if (this.recurringTimeFieldSpecified) {
                writer.WriteElementString("http://www.onvif.org/ver10/schema", "RecurringTime", writer.ToXml(this.recurringTimeField));
            }
            // RecurringDuration has no Specified flag, so this call is made on every write
            // whatever the field holds.
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "RecurringDuration", this.recurringDurationField);
            if (this.directionFieldSpecified) {
                // EnumXml.ToXml is the counterpart of EnumXml.ParsePTZPresetTourDirection in
                // ReadXmlElement, so a written value reads back to the same enum member.
                writer.WriteElementString("http://www.onvif.org/ver10/schema", "Direction", EnumXml.ToXml(this.directionField));
            }
            // The last two arguments name the schema type of the nested object, matching the
            // XmlTypeName of PTZPresetTourStartingConditionExtension.
            writer.WriteElement("http://www.onvif.org/ver10/schema", "Extension", this.extensionField, "http://www.onvif.org/ver10/schema", "PTZPresetTourStartingConditionExtension");
        }

        /// <summary>
        /// Returns true for every attribute. A matching RandomPresetOrder is parsed into its field
        /// and all others are appended to anyAttrField, so no attribute is left unhandled.
        /// </summary>
        protected override bool ReadXmlAttribute(SharpOnvifCommon.Xml.IXmlReader reader)
        {
            // Requires an empty namespace, so a RandomPresetOrder attribute qualified with any
            // namespace falls through to the AnyAttr collection.
            if (((reader.LocalName == "RandomPresetOrder") 
                        && string.IsNullOrEmpty(reader.NamespaceUri))) {
                this.randomPresetOrderField = reader.ToBoolean(reader.AttributeValue);
                this.randomPresetOrderFieldSpecified = true;
                return true;
            }
            // Append takes the field by ref so it can replace the array as it grows; EndXmlRead
            // later calls Trim on the same field.
            reader.Append(ref this.anyAttrField, reader.ReadAnyAttribute());
            return true;
        }

        /// <summary>
        /// Matches on both local name and namespace URI, so an element with the right name in
        /// another namespace is not taken. Any element not matched here returns false, leaving it
        /// to the caller.
        /// </summary>
        protected override bool ReadXmlElement(SharpOnvifCommon.Xml.IXmlReader reader)
        {
            if (((reader.LocalName == "RecurringTime") 
                        && (reader.NamespaceUri == "http://www.onvif.org/ver10/schema"))) {
                // For element text "3" this stores 3 and marks RecurringTime as specified, so a
                // later write emits it again.
                this.recurringTimeField = reader.ToInt32(reader.ReadElementText());
                this.recurringTimeFieldSpecified = true;
                return true;
            }
            if (((reader.LocalName == "RecurringDuration") 
                        && (reader.NamespaceUri == "http://www.onvif.org/ver10/schema"))) {
                // Stored as read, with no duration parsing, so the text round-trips unchanged.
                this.recurringDurationField = reader.ReadElementText();
                return true;
            }
            if (((reader.LocalName == "Direction") 
                        && (reader.NamespaceUri == "http://www.onvif.org/ver10/schema"))) {
                this.directionField = EnumXml.ParsePTZPresetTourDirection(reader.ReadElementText());
                this.directionFieldSpecified = true;
                return true;
            }
            if (((reader.LocalName == "Extension") 
                        && (reader.NamespaceUri == "http://www.onvif.org/ver10/schema"))) {
                // The factory lambda creates the nested object that ReadElementObject fills from
                // the element.
                this.extensionField = reader.ReadElementObject<PTZPresetTourStartingConditionExtension>(() => new PTZPresetTourStartingConditionExtension());
                return true;
            }
            return false;
        }

        /// <summary>
        /// Runs after all attributes and elements have been read, so Trim sees the array only once
        /// every Append call has finished.
        /// </summary>
        protected override void EndXmlRead(SharpOnvifCommon.Xml.IXmlReader reader)
        {
            reader.Trim(ref this.anyAttrField);
        }

        /// <summary>
        /// Static and shared by all instances; it stays null until the first GetXmlMembers call
        /// fills it.
        /// </summary>
        private static SharpOnvifCommon.Xml.XmlMember[] s_xmlMembers;

        /// <summary>
        /// Reads the cached array first and calls LazyInitializer.EnsureInitialized only while it
        /// is null. If several threads make the first call at once, BuildXmlMembers may run more
        /// than once, but only one array is stored and every caller gets that one.
        /// </summary>
        public static System.Collections.Generic.IReadOnlyList<SharpOnvifCommon.Xml.XmlMember> GetXmlMembers()
        {
            SharpOnvifCommon.Xml.XmlMember[] members = PTZPresetTourStartingCondition.s_xmlMembers;
            if ((members is null)) {
                members = System.Threading.LazyInitializer.EnsureInitialized(ref PTZPresetTourStartingCondition.s_xmlMembers, PTZPresetTourStartingCondition.BuildXmlMembers);
            }
            return members;
        }

        /// <summary>
        /// Gives instance-level access to the same static table, so every object of this type
        /// returns the same list.
        /// </summary>
        public override System.Collections.Generic.IReadOnlyList<SharpOnvifCommon.Xml.XmlMember> XmlMembers
        {
            get
            {
                return PTZPresetTourStartingCondition.GetXmlMembers();
            }
        }

        /// <summary>
        /// Lets code that holds only an XmlContract create a new, empty object of this exact type.
        /// </summary>
        public override SharpOnvifCommon.Xml.XmlContract CreateXmlInstance()
        {
            return new PTZPresetTourStartingCondition();
        }

        /// <summary>
        /// Builds one XmlMember per property, in declaration order. The element entries carry
        /// orders 0 to 3 and the schema namespace, while the two attribute entries use order 0 and
        /// a null namespace, in line with ReadXmlAttribute. Only RecurringTime, Direction and
        /// RandomPresetOrder get Specified getters and setters, one pair per flag. Direction has
        /// Forward in both factory slots plus EnumXml.ValuesOfPTZPresetTourDirection, and AnyAttr
        /// has an empty-array factory and a sized-array factory.
        /// </summary>
        private static SharpOnvifCommon.Xml.XmlMember[] BuildXmlMembers()
        {
            return new SharpOnvifCommon.Xml.XmlMember[] {
                        new SharpOnvifCommon.Xml.XmlMember("RecurringTime", SharpOnvifCommon.Xml.XmlMemberKind.Element, typeof(int), typeof(int), SharpOnvifCommon.Xml.XmlValueKind.Primitive, false, "RecurringTime", "http://www.onvif.org/ver10/schema", 0, true, o => ((PTZPresetTourStartingCondition)o).RecurringTime, (o, v) => ((PTZPresetTourStartingCondition)o).RecurringTime = ((int)v), o => ((PTZPresetTourStartingCondition)o).RecurringTimeSpecified, (o, v) => ((PTZPresetTourStartingCondition)o).RecurringTimeSpecified = v, () => 0, () => 0, null, null, null, null),
                        new SharpOnvifCommon.Xml.XmlMember("RecurringDuration", SharpOnvifCommon.Xml.XmlMemberKind.Element, typeof(string), typeof(string), SharpOnvifCommon.Xml.XmlValueKind.Primitive, false, "RecurringDuration", "http://www.onvif.org/ver10/schema", 1, true, o => ((PTZPresetTourStartingCondition)o).RecurringDuration, (o, v) => ((PTZPresetTourStartingCondition)o).RecurringDuration = ((string)v), null, null, null, null, null, null, null, null),
                        new SharpOnvifCommon.Xml.XmlMember("Direction", SharpOnvifCommon.Xml.XmlMemberKind.Element, typeof(PTZPresetTourDirection), typeof(PTZPresetTourDirection), SharpOnvifCommon.Xml.XmlValueKind.Enum, false, "Direction", "http://www.onvif.org/ver10/schema", 2, true, o => ((PTZPresetTourStartingCondition)o).Direction, (o, v) => ((PTZPresetTourStartingCondition)o).Direction = ((PTZPresetTourDirection)v), o => ((PTZPresetTourStartingCondition)o).DirectionSpecified, (o, v) => ((PTZPresetTourStartingCondition)o).DirectionSpecified = v, () => PTZPresetTourDirection.Forward, () => PTZPresetTourDirection.Forward, null, () => EnumXml.ValuesOfPTZPresetTourDirection(), null, null),
                        new SharpOnvifCommon.Xml.XmlMember("Extension", SharpOnvifCommon.Xml.XmlMemberKind.Element, typeof(PTZPresetTourStartingConditionExtension), typeof(PTZPresetTourStartingConditionExtension), SharpOnvifCommon.Xml.XmlValueKind.Contract, false, "Extension", "http://www.onvif.org/ver10/schema", 3, true, o => ((PTZPresetTourStartingCondition)o).Extension, (o, v) => ((PTZPresetTourStartingCondition)o).Extension = ((PTZPresetTourStartingConditionExtension)v), null, null, () => new PTZPresetTourStartingConditionExtension(), () => new PTZPresetTourStartingConditionExtension(), null, null, null, null),
                        new SharpOnvifCommon.Xml.XmlMember("RandomPresetOrder", SharpOnvifCommon.Xml.XmlMemberKind.Attribute, typeof(bool), typeof(bool), SharpOnvifCommon.Xml.XmlValueKind.Primitive, false, "RandomPresetOrder", null, 0, true, o => ((PTZPresetTourStartingCondition)o).RandomPresetOrder, (o, v) => ((PTZPresetTourStartingCondition)o).RandomPresetOrder = ((bool)v), o => ((PTZPresetTourStartingCondition)o).RandomPresetOrderSpecified, (o, v) => ((PTZPresetTourStartingCondition)o).RandomPresetOrderSpecified = v, () => false, () => false, null, null, null, null),
                        new SharpOnvifCommon.Xml.XmlMember("AnyAttr", SharpOnvifCommon.Xml.XmlMemberKind.AnyAttribute, typeof(System.Xml.XmlAttribute[]), typeof(System.Xml.XmlAttribute), SharpOnvifCommon.Xml.XmlValueKind.XmlAttribute, true, "", null, 0, true, o => ((PTZPresetTourStartingCondition)o).AnyAttr, (o, v) => ((PTZPresetTourStartingCondition)o).AnyAttr = ((System.Xml.XmlAttribute[])v), null, null, () => new System.Xml.XmlAttribute[0], null, n => new System.Xml.XmlAttribute[n], null, null, null)};
        }
    }
}
