/*
 * Holds one preset tour from the ONVIF schema namespace and converts it to and from XML through
 * the XmlContract overrides below. Writing puts the token and any extra attributes on the element,
 * then emits Name, Status, AutoStart, StartingCondition, each TourSpot and Extension in that fixed
 * order, the same order as the Order values on the properties. Reading routes each attribute and
 * child element by local name and namespace into the backing fields, and grows the two arrays one
 * item at a time with reader.Append. EndXmlRead then passes both arrays to reader.Trim. A lazily
 * built, shared table of XmlMember descriptors exposes the same eight members with getters,
 * setters and factories.
 */
namespace SharpOnvifCommon.Onvif
{
    using System;
    using SharpOnvifCommon.Xml;
    
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.onvif.org/ver10/schema")]
    public class PresetTour : SharpOnvifCommon.Xml.XmlContract
    {
        
        private string nameField;
        
        /// <summary>
        /// Status and the other contract-typed fields stay null until their element is read, when
        /// ReadXmlElement creates each one through the factory lambda it passes to
        /// ReadElementObject.
        /// </summary>
        private PTZPresetTourStatus statusField;
        
        private bool autoStartField;
        
        private PTZPresetTourStartingCondition startingConditionField;
        
        /// <summary>
        /// Holds every tour spot read from repeated TourSpot elements; when it is null the writer
        /// skips the loop and emits no TourSpot element at all.
        /// </summary>
        private PTZPresetTourSpot[] tourSpotField;
        
        private PTZPresetTourExtension extensionField;
        
        private string tokenField;
        
        /// <summary>
        /// Gathers every attribute other than an unqualified token during reading, and
        /// WriteXmlAttributes hands the same array back to the writer after the token.
        /// </summary>
        private System.Xml.XmlAttribute[] anyAttrField;
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string Name
        {
            get
            {
                return this.nameField;
            }
            set
            {
                this.nameField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public PTZPresetTourStatus Status
        {
            get
            {
                return this.statusField;
            }
            set
            {
                this.statusField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public bool AutoStart
        {
            get
            {
                return this.autoStartField;
            }
            set
            {
                this.autoStartField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public PTZPresetTourStartingCondition StartingCondition
        {
            get
            {
                return this.startingConditionField;
            }
            set
            {
                this.startingConditionField = value;
            }
        }
        
        /// <summary>
        /// With XmlElementAttribute on an array, each item becomes its own TourSpot sibling element
        /// with no wrapping element, and the hand-written reader and writer below follow the same
        /// flat layout.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("TourSpot", Order=4)]
        public PTZPresetTourSpot[] TourSpot
        {
            get
            {
                return this.tourSpotField;
            }
            set
            {
                this.tourSpotField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public PTZPresetTourExtension Extension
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
        
        /// <summary>
        /// The lower-case token is an XML attribute, not an element, so it carries no Order and is
        /// written in WriteXmlAttributes rather than with the content.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string token
        {
            get
            {
                return this.tokenField;
            }
            set
            {
                this.tokenField = value;
            }
        }
        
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
        /// This name and namespace identify the contract as the schema type PresetTour and match
        /// the XmlTypeAttribute namespace above.
        /// </summary>
        protected override string XmlTypeName => "PresetTour";
        protected override string XmlTypeNamespace => "http://www.onvif.org/ver10/schema";

        protected override void WriteXmlAttributes(IXmlWriter writer)
        {
            // Passes null as the namespace so token is written unqualified, matching
            // ReadXmlAttribute, which accepts token only with an empty namespace.
            writer.WriteAttributeString((string)null, "token", tokenField);
            writer.WriteAnyAttributes(anyAttrField);
        }

        protected override void WriteXmlContent(IXmlWriter writer)
        {
            // Elements go out in the schema sequence 0 to 5. Status, StartingCondition, each
            // TourSpot and Extension also pass their schema type name and namespace to
            // WriteElement.
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "Name", nameField);
            writer.WriteElement("http://www.onvif.org/ver10/schema", "Status", statusField, "http://www.onvif.org/ver10/schema", "PTZPresetTourStatus");
            // AutoStart is a non-nullable bool, so it always has a value, which is converted with
            // writer.ToXml and written; false is written like any other value.
            writer.WriteElementString("http://www.onvif.org/ver10/schema", "AutoStart", writer.ToXml(autoStartField));
            writer.WriteElement("http://www.onvif.org/ver10/schema", "StartingCondition", startingConditionField, "http://www.onvif.org/ver10/schema", "PTZPresetTourStartingCondition");
            // A null array writes nothing, and an empty array also writes nothing, because the
            // loop runs zero times.
            if (tourSpotField != null)
            {
                for (int index = 0; index < tourSpotField.Length; index++)
                    writer.WriteElement("http://www.onvif.org/ver10/schema", "TourSpot", tourSpotField[index], "http://www.onvif.org/ver10/schema", "PTZPresetTourSpot");
            }
            writer.WriteElement("http://www.onvif.org/ver10/schema", "Extension", extensionField, "http://www.onvif.org/ver10/schema", "PTZPresetTourExtension");
        }

        protected override bool ReadXmlAttribute(IXmlReader reader)
        {
            // Only a token without a namespace fills tokenField. A token in any other namespace
            // falls through to the extra-attribute list like every other attribute.
            if (reader.LocalName == "token" && string.IsNullOrEmpty(reader.NamespaceUri))
            {
                tokenField = reader.AttributeValue;
                return true;
            }
            // Returns true for every attribute, so none is ever reported back as unhandled.
            reader.Append(ref anyAttrField, reader.ReadAnyAttribute());
            return true;
        }

        protected override bool ReadXmlElement(IXmlReader reader)
        {
            // Each case checks the namespace after matching the local name. A mismatch breaks out
            // of the switch to the final return false, so a Name in a foreign namespace is
            // reported as not consumed instead of overwriting nameField.
            switch (reader.LocalName)
            {
                case "Name":
                    if (reader.NamespaceUri != "http://www.onvif.org/ver10/schema")
                        break;
                    nameField = reader.ReadElementText();
                    return true;
                case "Status":
                    if (reader.NamespaceUri != "http://www.onvif.org/ver10/schema")
                        break;
                    statusField = reader.ReadElementObject<PTZPresetTourStatus>(() => new PTZPresetTourStatus());
                    return true;
                case "AutoStart":
                    if (reader.NamespaceUri != "http://www.onvif.org/ver10/schema")
                        break;
                    // The text is converted by reader.ToBoolean. A repeated AutoStart element just
                    // overwrites the earlier value, as repeats of the other single-valued elements
                    // do.
                    autoStartField = reader.ToBoolean(reader.ReadElementText());
                    return true;
                case "StartingCondition":
                    if (reader.NamespaceUri != "http://www.onvif.org/ver10/schema")
                        break;
                    startingConditionField = reader.ReadElementObject<PTZPresetTourStartingCondition>(() => new PTZPresetTourStartingCondition());
                    return true;
                case "TourSpot":
                    if (reader.NamespaceUri != "http://www.onvif.org/ver10/schema")
                        break;
                    // TourSpot is the only repeatable element. Each occurrence is read as a new
                    // PTZPresetTourSpot and passed to Append on tourSpotField, so three TourSpot
                    // children go through Append three times.
                    reader.Append(ref tourSpotField, reader.ReadElementObject<PTZPresetTourSpot>(() => new PTZPresetTourSpot()));
                    return true;
                case "Extension":
                    if (reader.NamespaceUri != "http://www.onvif.org/ver10/schema")
                        break;
                    extensionField = reader.ReadElementObject<PTZPresetTourExtension>(() => new PTZPresetTourExtension());
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Runs reader.Trim on the two arrays that Append built up while reading; the single-valued
        /// fields need no final step.
        /// </summary>
        protected override void EndXmlRead(IXmlReader reader)
        {
            reader.Trim(ref tourSpotField);
            reader.Trim(ref anyAttrField);
        }

        private static XmlMember[] s_xmlMembers;
        /// <summary>
        /// EnsureInitialized builds the table on the first call and stores it in the static field.
        /// If threads race, BuildXmlMembers may run more than once, but every caller gets the one
        /// stored array, shared by all instances.
        /// </summary>
        public static System.Collections.Generic.IReadOnlyList<XmlMember> GetXmlMembers() => System.Threading.LazyInitializer.EnsureInitialized<XmlMember[]>(ref s_xmlMembers, BuildXmlMembers);
        public override System.Collections.Generic.IReadOnlyList<XmlMember> XmlMembers => GetXmlMembers();
        public override XmlContract CreateXmlInstance() => new PresetTour();
        /// <summary>
        /// Eight descriptors: six elements with order indexes 0 to 5 matching the Order attributes,
        /// then the token attribute and the AnyAttr wildcard, both with index 0. TourSpot and
        /// AnyAttr give both the array and the item type, plus an n =&gt; new T[n] factory. The
        /// contract members and AutoStart supply default factories, while the string members supply
        /// none.
        /// </summary>
        private static XmlMember[] BuildXmlMembers() => new XmlMember[8]
        {
            new XmlMember(nameof (Name), XmlMemberKind.Element, typeof (string), typeof (string), XmlValueKind.Primitive, false, "Name", "http://www.onvif.org/ver10/schema", 0, true, o => (object) ((PresetTour) o).Name, (o, v) => ((PresetTour) o).Name = (string) v, (Func<object>) null, (Func<object>) null, (Func<object>) null, (Func<object>) null, (Func<int, Array>) null, (Action<Array>) null, (Func<XmlContract>) null, (Func<string>) null),
            new XmlMember(nameof (Status), XmlMemberKind.Element, typeof (PTZPresetTourStatus), typeof (PTZPresetTourStatus), XmlValueKind.Contract, false, "Status", "http://www.onvif.org/ver10/schema", 1, false, o => (object) ((PresetTour) o).Status, (o, v) => ((PresetTour) o).Status = (PTZPresetTourStatus) v, (Func<object>) null, (Func<object>) null, (Func<object>) (() => (object) new PTZPresetTourStatus()), (Func<object>) (() => (object) new PTZPresetTourStatus()), (Func<int, Array>) null, (Action<Array>) null, (Func<XmlContract>) null, (Func<string>) null),
            new XmlMember(nameof (AutoStart), XmlMemberKind.Element, typeof (bool), typeof (bool), XmlValueKind.Primitive, false, "AutoStart", "http://www.onvif.org/ver10/schema", 2, false, o => (object) ((PresetTour) o).AutoStart, (o, v) => ((PresetTour) o).AutoStart = (bool) v, (Func<object>) null, (Func<object>) null, (Func<object>) (() => (object) false), (Func<object>) (() => (object) false), (Func<int, Array>) null, (Action<Array>) null, (Func<XmlContract>) null, (Func<string>) null),
            new XmlMember(nameof (StartingCondition), XmlMemberKind.Element, typeof (PTZPresetTourStartingCondition), typeof (PTZPresetTourStartingCondition), XmlValueKind.Contract, false, "StartingCondition", "http://www.onvif.org/ver10/schema", 3, false, o => (object) ((PresetTour) o).StartingCondition, (o, v) => ((PresetTour) o).StartingCondition = (PTZPresetTourStartingCondition) v, (Func<object>) null, (Func<object>) null, (Func<object>) (() => (object) new PTZPresetTourStartingCondition()), (Func<object>) (() => (object) new PTZPresetTourStartingCondition()), (Func<int, Array>) null, (Action<Array>) null, (Func<XmlContract>) null, (Func<string>) null),
            new XmlMember(nameof (TourSpot), XmlMemberKind.Element, typeof (PTZPresetTourSpot[]), typeof (PTZPresetTourSpot), XmlValueKind.Contract, true, "TourSpot", "http://www.onvif.org/ver10/schema", 4, true, o => (object) ((PresetTour) o).TourSpot, (o, v) => ((PresetTour) o).TourSpot = (PTZPresetTourSpot[]) v, (Func<object>) null, (Func<object>) null, (Func<object>) (() => (object) new PTZPresetTourSpot[0]), (Func<object>) (() => (object) new PTZPresetTourSpot()), (Func<int, Array>) (n => (Array) new PTZPresetTourSpot[n]), (Action<Array>) null, (Func<XmlContract>) null, (Func<string>) null),
            new XmlMember(nameof (Extension), XmlMemberKind.Element, typeof (PTZPresetTourExtension), typeof (PTZPresetTourExtension), XmlValueKind.Contract, false, "Extension", "http://www.onvif.org/ver10/schema", 5, true, o => (object) ((PresetTour) o).Extension, (o, v) => ((PresetTour) o).Extension = (PTZPresetTourExtension) v, (Func<object>) null, (Func<object>) null, (Func<object>) (() => (object) new PTZPresetTourExtension()), (Func<object>) (() => (object) new PTZPresetTourExtension()), (Func<int, Array>) null, (Action<Array>) null, (Func<XmlContract>) null, (Func<string>) null),
            new XmlMember(nameof (token), XmlMemberKind.Attribute, typeof (string), typeof (string), XmlValueKind.Primitive, false, "token", (string) null, 0, true, o => (object) ((PresetTour) o).token, (o, v) => ((PresetTour) o).token = (string) v, (Func<object>) null, (Func<object>) null, (Func<object>) null, (Func<object>) null, (Func<int, Array>) null, (Action<Array>) null, (Func<XmlContract>) null, (Func<string>) null),
            new XmlMember(nameof (AnyAttr), XmlMemberKind.AnyAttribute, typeof (System.Xml.XmlAttribute[]), typeof (System.Xml.XmlAttribute), XmlValueKind.XmlAttribute, true, "", (string) null, 0, true, o => (object) ((PresetTour) o).AnyAttr, (o, v) => ((PresetTour) o).AnyAttr = (System.Xml.XmlAttribute[]) v, (Func<object>) null, (Func<object>) null, (Func<object>) (() => (object) new System.Xml.XmlAttribute[0]), (Func<object>) null, (Func<int, Array>) (n => (Array) new System.Xml.XmlAttribute[n]), (Action<Array>) null, (Func<XmlContract>) null, (Func<string>) null)
        };
    }
}
